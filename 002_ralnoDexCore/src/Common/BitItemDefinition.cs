/*
 * Describes a bit-level item read from configuration XML: an index, a length and a register name
 * come from attributes, Data holds any runtime object, and Size returns Length unchanged unless a
 * subclass rescales it.
 */
using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class BitItemDefinition : ConfigurationElement
    {
        [ConfigXMLField("index")]
        public int Index
        { set; get; }

        [ConfigXMLField("length")]
        public int Length
        { set; get; }

        [ConfigXMLField("register")]
        public string Register
        { set; get; }
               
        public Object Data
        { set; get; }

        public virtual int Size
        {
            get
            {
                return Length;
            }
        } 
    }
}
