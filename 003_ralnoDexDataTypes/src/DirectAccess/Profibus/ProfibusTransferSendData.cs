using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.Profibus
{
    [XmlRootAttribute("sendData", Namespace = "http://PI/2012/FDI/PROFILE/PROFIBUS", IsNullable = false)]
    [XmlType(Namespace = "http://PI/2012/FDI/PROFILE/PROFIBUS")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProfibusTransferSendData
    {
        [XmlAttribute("OPERATION")]
        public Operation Operation { get; set; }
        [XmlAttribute("SLOT")]
        public ushort Slot { get; set; }
        [XmlAttribute("INDEX")]
        public ushort Index { get; set; }
        [XmlAttribute(AttributeName = "REQUEST", DataType = "hexBinary")]
        public byte[] Request { get; set; }
    }
}
