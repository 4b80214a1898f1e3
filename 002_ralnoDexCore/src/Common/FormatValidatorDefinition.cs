/*
 * Validator definition adding a format string to the inherited error description.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class FormatValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("format")]
        public string Format { get; set; }
    }
}
