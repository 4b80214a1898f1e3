/*
 * Holds type names read from configuration XML attributes for a channel's provider, device finder,
 * the finder's data source and that source's configuration path, and the device connector; the
 * class only stores these strings and resolves none of them.
 */
using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
     [Serializable]
    public class ChannelDefinition : ConfigurationElement
    {
        [ConfigXMLField("providerType")]
        public string ProviderType
        { set; get; }

        [ConfigXMLField("deviceFinderType")]
        public string DeviceFinderType { set; get; }

        [ConfigXMLField("deviceFinderDataSourceConfigurationPath")]
        public string DeviceFinderDataSourceConfigurationPath { set; get; }

        [ConfigXMLField("deviceFinderDataSourceType")]
        public string DeviceFinderDataSourceType { set; get; }

        [ConfigXMLField("deviceConnectorType")]
        public string DeviceConnectorType { set; get; }     
    }
}
