using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes.Communication
{
    /// <summary>
    /// Base of the protocol replies. Id is the Id of the request; ErrorInformation is null when the
    /// transfer went through. The data bytes are declared by each protocol's reply.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TransactionResponse
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public CommunicationError ErrorInformation { get; set; }
    }
}
