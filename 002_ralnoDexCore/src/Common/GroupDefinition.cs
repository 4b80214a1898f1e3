/*
 * Configuration element holding nine string defaults: DefaultPV1 to DefaultPV3, then
 * DefaultRow2Column1PV through DefaultRow3Column3PV, each named by row and column. All are plain
 * strings that stay null until set, and nothing here checks their content or relates one to
 * another.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class GroupDefinition : ConfigurationElement
    {
        [ConfigXMLField("defaultPV1")]
        public string DefaultPV1 { get; set; }

        [ConfigXMLField("defaultPV2")]
        public string DefaultPV2 { get; set; }

        [ConfigXMLField("defaultPV3")]
        public string DefaultPV3 { get; set; }

        [ConfigXMLField("defaultRow2Column1PV")]
        public string DefaultRow2Column1PV { get; set; }

        [ConfigXMLField("defaultRow2Column2PV")]
        public string DefaultRow2Column2PV { get; set; }

        [ConfigXMLField("defaultRow2Column3PV")]
        public string DefaultRow2Column3PV { get; set; }

        [ConfigXMLField("defaultRow3Column1PV")]
        public string DefaultRow3Column1PV { get; set; }

        [ConfigXMLField("defaultRow3Column2PV")]
        public string DefaultRow3Column2PV { get; set; }

        [ConfigXMLField("defaultRow3Column3PV")]
        public string DefaultRow3Column3PV { get; set; }
    }
}
