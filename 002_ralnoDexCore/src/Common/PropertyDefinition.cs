/*
 * Configuration element holding one string value through a backing field. The value stays null
 * until set and is stored without conversion.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class PropertyDefinition : ConfigurationElement
    {
        private string _Value;
        [ConfigXMLField("value")]
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
    }
}
