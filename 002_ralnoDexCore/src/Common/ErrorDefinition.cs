/*
 * Configuration element for an error entry: an integer code, a classification string and a
 * messageID string, with no logic beyond these attributes.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class ErrorDefinition : ConfigurationElement
    {
        [ConfigXMLField("code")]
        public int Code { get; set; }

        [ConfigXMLField("classification")]
        public string Classification { get; set; }

        [ConfigXMLField("messageID")]
        public string MessageID { get; set; }

    }
}
