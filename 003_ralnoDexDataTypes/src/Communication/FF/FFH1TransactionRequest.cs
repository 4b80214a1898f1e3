using System;

namespace ralnoDex.DataTypes.Communication.FF
{
    /// <summary>
    /// An FF H1 object-dictionary access. Operation is the direct-access operation sent as is.
    /// </summary>
    [Serializable]
    public class FFH1TransactionRequest : TransactionRequest
    {
        public uint Index { get; set; }

        public uint SubIndex { get; set; }

        public byte[] CommunicationData { get; set; }

        public DirectAccess.FF.Operation Operation { get; set; }
    }
}
