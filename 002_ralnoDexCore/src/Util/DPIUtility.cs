/*
 * Formats numeric values as text and maps type names to a data type enum. FormatFloat first tries
 * a double parse with the caller's format string. It falls back to a float parse with a fixed
 * five-decimal format. Any exception is logged through a logger kept in a static field.
 */
#region Namespaces

using System;
using ralnoDex.DataTypes;
using ralnoDex.Core.Log;

#endregion

namespace ralnoDex.Core.Util
{
    public static class DPIUtility
    {
        #region Private Variables

        /// <summary>
        /// Shared by all callers: each FormatFloat call overwrites it, and the catch block logs to
        /// whichever logger was stored last.
        /// </summary>
        private static ILogger _Log = null;

        #endregion
        
        #region Public Methods

        /// <summary>
        /// Format a string according the format string
        /// </summary>
        /// <param name="value"></param>
        /// <param name="formatString"></param>
        /// <param name="logger"></param>
        /// <returns></returns>
        public static string FormatFloat(object value, string formatString, ILogger logger)
        {
            _Log = logger;
            try
            {
                // A null formatString throws here; the catch then logs the exception and returns
                // value.ToString().
                if (null != value && !string.IsNullOrEmpty(formatString.ToString()))
                {
                    string result = string.Empty;
                    double currentValue;
                    bool isDoubleParse = double.TryParse(value.ToString(), out currentValue);
                    if (isDoubleParse)
                    {
                        // Scientific notation appears in the default text for very small or very
                        // large magnitudes, for example 1E-05 or 1E+20.
                        if (currentValue.ToString().Contains("e") || currentValue.ToString().Contains("E"))
                        {
                            // Values in this band use the caller's format instead; the bounds are
                            // float literals widened to double.
                            if (currentValue >= 0.00001f && currentValue <= 0.00009f)
                            {
                                return string.Format("{0:" + formatString +"}", Math.Round(currentValue, 5));
                            }
                            // Other exponent values get nine decimals and a three-digit exponent,
                            // so 1E-07 becomes 1.000000000e-007.
                            result = currentValue.ToString("e9");
                        }
                        else
                        {
                            // Rounds to five decimals before formatting, so 3.14159265 with format
                            // 0.00 becomes 3.14159 and then 3.14.
                            result = string.Format("{0:" + formatString + "}", Math.Round(currentValue, 5));
                        }

                        return result;                    
                    }
                }

                // Reached when formatString is empty or the text does not parse as a double; here
                // the format is always five fixed decimals.
                if (null != value)
                {
                    float fValue;
                    Boolean isFloatParse = float.TryParse(value.ToString(), out fValue);
                    if (isFloatParse)
                    {
                        if (fValue.ToString().Contains("e") || fValue.ToString().Contains("E"))
                        {
                            if (fValue >= 0.00001f && fValue <= 0.00009f)
                            {
                                return string.Format("{0:0.00000}", Math.Round(Convert.ToDouble(fValue), 5));
                            }

                            return fValue.ToString("e9");
                        }
                        // Converts the original value, not fValue, so 2.5 gives 2.50000.
                        return string.Format( "{0:0.00000}", Math.Round(Convert.ToDouble(value), 5));
                    }
                    // Text that parses as neither number is returned unchanged.
                    return  value.ToString();
                }
                return null;
            }
            catch (Exception ex)
            {
                _Log.Exception("Error while formatting text", ex, LogType.Application);
            }
            return value != null ? value.ToString() : null;
        }

        /// <summary>
        /// Method of getting DPI DataType based on the string dataType Value
        /// </summary>
        /// <param> name="dataType"</param
        /// <returns></returns>
        public static DataType GetDataType(string dataType)
        {
            // Matching is exact and case-sensitive. Every signed width collapses to INT32 and
            // every unsigned width to UINT32. Null or any unlisted name, including DateTime, falls
            // to UNSUPPORTED.
            switch (dataType)
            {
                case "Bool":
                case "Bit":
                    return DataType.BOOL;
                case "Byte":
                    return DataType.BYTE;
                case "Int8":
                case "Int16":
                case "Int24":
                case "Int32":
                case "Int64":
                    return DataType.INT32;
                case "UInt8":
                case "UInt16":
                case "UInt24":
                case "UInt32":
                case "UInt64":
                    return DataType.UINT32;
                case "Float":
                    return DataType.FLOAT;
                case "Double":
                    return DataType.DOUBLE;
                case "String":
                case "Packed":
                case "HexDecimal":
                    return DataType.STRING;
                case "TimeDifference":
                case "TimeValue":
                case "Date":  
                case "Time":
                    return DataType.DATETIME;
                default:
                    return DataType.UNSUPPORTED;
            }
        }
        #endregion

    }
}
