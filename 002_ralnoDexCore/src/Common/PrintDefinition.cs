/*
 * Print configuration elements. PrintDefinition carries the id that
 * FDADeviceConfiguration.GetPrintDefinition matches against, while PrintGroupDefinition and
 * PrintItemDefinition each carry only an includeIf string.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class PrintDefinition : ConfigurationElement
    {
        [ConfigXMLField("id")]
        public string ID { get; set; }


    }

    [Serializable]
    public class PrintGroupDefinition : ConfigurationElement
    {
        [ConfigXMLField("includeIf")]
        public string IncludeIf { get; set; }
    }

    [Serializable]
    public class PrintItemDefinition : ConfigurationElement
    {
        [ConfigXMLField("includeIf")]
        public string IncludeIf { get; set; }
    }
}
