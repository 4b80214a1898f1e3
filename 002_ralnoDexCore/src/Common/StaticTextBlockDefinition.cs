using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Definition of a static text cell (StaticTextBox): a control definition with a font weight.
    /// </summary>
    [Serializable]
    public class StaticTextBlockDefinition : ControlDefinition
    {
        /// <summary>
        /// "Normal", "SemiBold" or "Bold".
        /// </summary>
        [ConfigXMLField("fontWeight")]
        public string FontWeight { get; set; }
    }
}
