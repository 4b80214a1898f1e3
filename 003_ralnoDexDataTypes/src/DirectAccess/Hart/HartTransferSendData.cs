using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.Hart
{
    [XmlRootAttribute("sendData", Namespace = "http://HCF/2012/FDI/PROFILE/HART", IsNullable = false)]
    [XmlType(Namespace = "http://HCF/2012/FDI/PROFILE/HART")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class HartTransferSendData
    {
        [XmlAttribute(AttributeName = "COMMAND")]
        public uint Command { get; set; }
        [XmlAttribute(AttributeName = "REQUEST", DataType = "hexBinary")]
        public byte[] Request { get; set; }
    }
}
