/*
 * Configuration element with minValue and maxValue kept as strings; nothing here parses them or
 * checks their order.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class RangeDefinition : ConfigurationElement
    {
        [ConfigXMLField("minValue")]
        public string MinValue { get; set; }

        [ConfigXMLField("maxValue")]
        public string MaxValue { get; set; }
    }
}
