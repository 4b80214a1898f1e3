/*
 * Validator definition adding a dependsOn string to the inherited error description.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class DynamicRangeValidatorDefinition : ValidatorDefinition
    {
        [ConfigXMLField("dependsOn")]
        public string DependsOn { get;  set; }
    }
}
