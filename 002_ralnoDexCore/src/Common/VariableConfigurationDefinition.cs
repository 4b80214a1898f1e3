/*
 * Holds only the FDA configuration path and type name, as strings mapped from XML attributes; it
 * loads nothing itself.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class VariableConfigurationDefinition : ConfigurationElement
    {
        [ConfigXMLField("fdaConfigurationPath")]
        public string FDAConfigurationPath { set; get; }

        [ConfigXMLField("fdaConfigurationType")]
        public string FDAConfigurationType { set; get; }
    }
}
