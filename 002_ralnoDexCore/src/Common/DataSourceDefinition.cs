/*
 * Holds a data source's configuration path and type, its unique-id type name, and integer read,
 * write and retry delays, all mapped from XML attributes; each delay is 0 until configuration sets
 * it.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class DataSourceDefinition : ConfigurationElement
    {
        [ConfigXMLField("configurationPath")]
        public string ConfigurationPath { set; get; }

        [ConfigXMLField("configurationType")]
        public string ConfigurationType { set; get; }

        [ConfigXMLField("uniqueIdType")]
        public string UniqueIdType { set; get; }

        [ConfigXMLField("readDelay")]
        public int ReadDelay { set; get; }

        [ConfigXMLField("writeDelay")]
        public int WriteDelay { set; get; }

        [ConfigXMLField("retryDelay")]
        public int RetryDelay { set; get; }
    }
}
