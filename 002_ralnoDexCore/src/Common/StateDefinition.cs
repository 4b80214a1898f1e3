/*
 * Configuration element for a state that carries only an integer priority, 0 until set.
 */
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    public class StateDefinition : ConfigurationElement
    {
        [ConfigXMLField("priority")]
        public int Priority
        { set; get; }
    }

   
 }
