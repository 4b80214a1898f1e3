/*
 * Validator definition with minLength and maxLength kept as strings. Nothing here parses them or
 * checks that the minimum is below the maximum.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class LengthValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("minLength")]
        public string MinLength { get; set; }

        [ConfigXMLField("maxLength")]
        public string MaxLength { get; set; }
    }
}
