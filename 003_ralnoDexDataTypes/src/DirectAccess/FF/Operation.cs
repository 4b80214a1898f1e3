using System;

namespace ralnoDex.DataTypes.DirectAccess.FF
{
        [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://fieldbus.org/2012/fdi/profile/foundation")]
        [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
        [System.SerializableAttribute]
        public enum Operation
        {
            READ,
            WRITE,
            GETOD
        }
}
