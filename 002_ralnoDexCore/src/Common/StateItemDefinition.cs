/*
 * Configuration element that carries a single integer enumValue attribute, 0 until configuration
 * sets it.
 */
using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;


namespace ralnoDex.Core.Common
{
    [Serializable]
    public class StateItemDefinition : ConfigurationElement
    {
        [ConfigXMLField("enumValue")]
        public int EnumValue
        { set; get; }               
    }        
}
