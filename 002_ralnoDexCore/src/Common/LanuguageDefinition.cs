/*
 * Configuration element whose only own attribute is an id string.
 */
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    public class LanuguageDefinition : ConfigurationElement
    {
        [ConfigXMLField("id")]
        public string ID { get; set; }
    }
}
