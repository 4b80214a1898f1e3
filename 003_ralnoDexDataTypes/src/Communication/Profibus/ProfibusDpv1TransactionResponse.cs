using System;

namespace ralnoDex.DataTypes.Communication.Profibus
{
    /// <summary>
    /// A PROFIBUS DP-V1 reply; ErrorCode holds the response codes as hex text.
    /// </summary>
    [Serializable]
    public class ProfibusDpv1TransactionResponse : TransactionResponse
    {
        public byte[] CommunicationData { get; set; }

        public string ErrorCode { get; set; }
    }
}
