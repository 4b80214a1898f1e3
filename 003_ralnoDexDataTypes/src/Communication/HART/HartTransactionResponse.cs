using System;

namespace ralnoDex.DataTypes.Communication.HART
{
    /// <summary>
    /// A HART reply: the two status bytes in Status and the data field after them.
    /// </summary>
    [Serializable]
    public class HartTransactionResponse : TransactionResponse
    {
        public int CommandNumber { get; set; }

        public HartStatus Status { get; set; }

        public byte[] CommunicationData { get; set; }
    }
}
