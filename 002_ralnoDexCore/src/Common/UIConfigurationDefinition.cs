/*
 * Holds the paths and type names of the UI configuration and the FDA configuration, plus resource
 * dictionary and theme strings, all plain strings mapped from XML attributes and null until set;
 * nothing here loads or checks them.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class UIConfigurationDefinition : ConfigurationElement
    {
        [ConfigXMLField("uiConfigurationPath")]
        public string UIConfigurationPath { set; get; }

        [ConfigXMLField("uiConfigurationType")]
        public string UIConfigurationType { set; get; }

        [ConfigXMLField("fdaConfigurationPath")]
        public string FDAConfigurationPath { set; get; }

        [ConfigXMLField("fdaConfigurationType")]
        public string FDAConfigurationType { set; get; }

        [ConfigXMLField("resourceDictionary")]
        public string ResourceDictionary { set; get; }

        [ConfigXMLField("theme")]
        public string Theme { set; get; }
    }
}
