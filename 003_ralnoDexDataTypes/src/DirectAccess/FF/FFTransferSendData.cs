using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.FF
{
    [XmlRootAttribute("sendData", Namespace = "http://fieldbus.org/2012/fdi/profile/foundation", IsNullable = false)]
    [XmlType(Namespace = "http://fieldbus.org/2012/fdi/profile/foundation")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class FFTransferSendData
    {
        [XmlAttribute("OPERATION")]
        public Operation Operation { get; set; }
        [XmlAttribute("OD_INDEX")]
        public uint OdIndex { get; set; }
        [XmlAttribute("OD_SUB_INDEX")]
        public uint OdSubIndex { get; set; }
        [XmlAttribute(DataType = "hexBinary")]
        public byte[] DATA { get; set; }
    }
}
