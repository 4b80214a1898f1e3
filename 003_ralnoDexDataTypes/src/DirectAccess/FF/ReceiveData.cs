using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.FF
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://fieldbus.org/2012/fdi/profile/foundation")]
    [XmlRoot(Namespace = "http://fieldbus.org/2012/fdi/profile/foundation", IsNullable = false)]
    public class ReceiveData : TransferResultDataType
    {
        public ResponseCode ResponseCode { get; set; }
    }
}
