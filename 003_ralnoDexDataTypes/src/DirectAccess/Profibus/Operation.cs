using System;

namespace ralnoDex.DataTypes.DirectAccess.Profibus
{
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://PI/2012/FDI/PROFILE/PROFIBUS")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute()]
    public enum Operation
    {
        READ,
        WRITE
    }
}
