using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.FF
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://fieldbus.org/2012/fdi/profile/foundation")]
    public class TransferResultDataType
    {
        [XmlAttribute(DataType = "hexBinary", AttributeName = "DATA")]
        public byte[] Data { get; set; }
    }
}
