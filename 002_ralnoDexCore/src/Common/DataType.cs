/*
 * Names each supported data type as a plain string so types can be stored and matched as text;
 * DPIUtility.GetDataType and ValueComparer switch on these same spellings, so a renamed value
 * stops matching there.
 */
namespace ralnoDex.Core.Common
{
    public class DataType
    {
        public const string Bool = "Bool";
        public const string Byte = "Byte";
        public const string Int8 = "Int8";
        public const string Int16 = "Int16";
        public const string Int24 = "Int24";
        public const string Int32 = "Int32";
        public const string Int64 = "Int64";
        public const string UInt8 = "UInt8";
        public const string UInt16 = "UInt16";
        public const string UInt24 = "UInt24";
        public const string UInt32 = "UInt32";
        public const string UInt64 = "UInt64";
        public const string Float = "Float";
        public const string Double = "Double";
        public const string Packed = "Packed";
        public const string String = "String";
        public const string Date = "Date";
        /// <summary>
        /// DateTime has no case in DPIUtility.GetDataType, so it maps to UNSUPPORTED there, unlike
        /// Date, Time and TimeValue.
        /// </summary>
        public const string DateTime = "DateTime";
        public const string Time = "Time";
        public const string TimeValue = "TimeValue";
        public const string HexDecimal = "HexDecimal";
        public const string Bit = "Bit";
        public const string TimeDifference = "TimeDifference";
    }
}
