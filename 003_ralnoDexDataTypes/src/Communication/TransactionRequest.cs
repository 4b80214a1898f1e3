using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes.Communication
{
    /// <summary>
    /// Base of the protocol requests sent through an online channel. The reply carries the same Id.
    /// </summary>
    [Serializable]
    [DataContract]
    public class TransactionRequest
    {
        [DataMember]
        public string Id { get; set; }
    }
}
