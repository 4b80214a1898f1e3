/*
 * Validator definition with string minValue and maxValue plus the inherited error description.
 * Neither bound is parsed or compared here.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class RangeValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("minValue")]
        public string MinValue { get; set; }

        [ConfigXMLField("maxValue")]
        public string MaxValue { get; set; }
    }
}
