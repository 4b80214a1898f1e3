using System;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The outcome of reading one item. TransactionStatus holds the protocol's own response code.
    /// </summary>
    [Serializable]
    public class ReadResult
    {
        public ReadResult() { }

        public ReadResult(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, DiagnosticInformation diagnosticInfo)
        {
            Value = value;
            StatusCode = statusCode;
            SourceTimestamp = sourceTimestamp;
            ServerTimestamp = serverTimestamp;
            DiagnosticInfo = diagnosticInfo;
        }

        public string Name { get; set; }

        public DataValue Value { get; set; }

        public StatusCode StatusCode { get; set; }

        public DateTime SourceTimestamp { get; set; }

        public DateTime ServerTimestamp { get; set; }

        public DiagnosticInformation DiagnosticInfo { get; set; }

        public int TransactionStatus { get; set; }

        /// <summary>
        /// True when the status code has the Bad severity bit set.
        /// </summary>
        public bool IsStatusBad()
        {
            return ((uint)StatusCode & 0xC0000000) == (uint)StatusCode.Bad;
        }

        /// <summary>
        /// The plain value, or null when there is none.
        /// </summary>
        public object GetValue()
        {
            return Value?.Value;
        }
    }
}
