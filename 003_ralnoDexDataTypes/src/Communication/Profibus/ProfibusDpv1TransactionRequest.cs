using System;

namespace ralnoDex.DataTypes.Communication.Profibus
{
    /// <summary>
    /// A PROFIBUS DP-V1 read or write of one slot and index.
    /// </summary>
    [Serializable]
    public class ProfibusDpv1TransactionRequest : TransactionRequest
    {
        public int Slot { get; set; }

        public int Index { get; set; }

        public byte[] CommunicationData { get; set; }

        public DirectAccess.Profibus.Operation Operation { get; set; }
    }
}
