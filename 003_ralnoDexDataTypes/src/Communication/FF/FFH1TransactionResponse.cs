/*
 * Carries a transfer reply as raw bytes plus a numeric error code, both required data members; the
 * read and write reply types add nothing but their own type names.
 */
using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes.Communication.FF
{
    [Serializable]
    [DataContract]
    public class FFH1TransactionResponse : TransactionResponse
    {
        /// <summary>
        /// IsRequired makes deserialization fail when this member is absent.
        /// </summary>
        [DataMember(IsRequired = true)]
        public byte[] CommunicationData { get; set; }
        [DataMember(IsRequired = true)]
        public uint ErrorCode { get; set; }
    }


    [Serializable]
    [DataContract]
    public class FFH1ReadResponse : FFH1TransactionResponse
    { }

    [Serializable]
    [DataContract]
    public class FFH1WriteResponse : FFH1TransactionResponse
    { }
}
