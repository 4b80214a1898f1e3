/*
 * Declares two configuration elements that only carry attributes. DtmVersionInformation holds
 * vendor, version, descriptor and date as plain strings, and ExportItemDefinition holds an id;
 * neither adds logic of its own.
 */
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [System.Serializable]
    public class DtmVersionInformation : ConfigurationElement
    {
        [ConfigXMLField("vendor")]
        public string Vendor { get; set; }
        [ConfigXMLField("version")]
        public string Version { get; set; }
        [ConfigXMLField("descriptor")]
        public string Descriptor { get; set; }
        [ConfigXMLField("date")]
        public string Date { get; set; }
    }

    public class ExportItemDefinition : ConfigurationElement
    {
        [ConfigXMLField("id")]
        public string ID { get; set; }
    }
}
