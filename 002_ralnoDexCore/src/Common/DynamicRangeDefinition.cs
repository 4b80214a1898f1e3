/*
 * Configuration element whose only own attribute is a variable name, tagged variableName.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class DynamicRangeDefinition : ConfigurationElement
    {
        [ConfigXMLField("variableName")]
        public string VariableName { get;  set; }
    }
}
