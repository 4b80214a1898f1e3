using System;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes.DirectAccess.Profibus
{
    [XmlRootAttribute("receiveData", Namespace = "http://PI/2012/FDI/PROFILE/PROFIBUS", IsNullable = false)]
    [XmlType(Namespace = "http://PI/2012/FDI/PROFILE/PROFIBUS")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [System.SerializableAttribute]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public class ProfibusTransferResultData
    {
        [XmlAttribute(AttributeName = "REPLY", DataType = "hexBinary")]
        public byte[] Reply { get; set; }
        [XmlAttribute(AttributeName ="RESPONSE_CODES",DataType ="hexBinary")]
        public byte[] ResponseCodes { get; set; }
        
    }
}
