using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The outcome of writing one item. TransactionStatus holds the protocol's own response code.
    /// </summary>
    [Serializable]
    public class WriteResult
    {
        public WriteResult() { }

        public WriteResult(string name, StatusCode statusCode, DiagnosticInformation diagnosticInfo)
        {
            Name = name;
            StatusCode = statusCode;
            DiagnosticInfo = diagnosticInfo;
        }

        public string Name { get; set; }

        public StatusCode StatusCode { get; set; }

        public DiagnosticInformation DiagnosticInfo { get; set; }

        public int TransactionStatus { get; set; }

        /// <summary>
        /// True when the status code has the Bad severity bit set.
        /// </summary>
        public bool IsStatusBad()
        {
            return ((uint)StatusCode & 0xC0000000) == (uint)StatusCode.Bad;
        }
    }
}
