using System;

namespace ralnoDex.DataTypes.Communication.HART
{
    /// <summary>
    /// A HART command: its number and the request data field. Framing (preambles, address,
    /// byte count, checksum) is the channel's job.
    /// </summary>
    [Serializable]
    public class HartTransactionRequest : TransactionRequest
    {
        public int CommandNumber { get; set; }

        public byte[] CommunicationData { get; set; }
    }
}
