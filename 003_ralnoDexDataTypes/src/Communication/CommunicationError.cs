using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes.Communication
{
    /// <summary>
    /// Why a transfer failed, with the channel's code and text; InnerError holds the device's own code.
    /// </summary>
    [Serializable]
    [DataContract]
    public class CommunicationError
    {
        [DataMember]
        public CommunicationErrors Error { get; set; }

        [DataMember]
        public string ErrorCode { get; set; }

        [DataMember]
        public string ErrorDescriptor { get; set; }

        [DataMember]
        public CommunicationError InnerError { get; set; }
    }
}
