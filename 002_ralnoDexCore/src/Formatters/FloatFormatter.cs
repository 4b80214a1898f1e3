using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using System;
using System.Linq;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// Float formatter.
    /// </summary>
    public class FloatFormatter : FormatterBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the FloatFormatter class.
        /// </summary>
        /// <param name="definition">
        /// The definition.
        /// </param>
        /// <param name="logger">
        /// The logger.
        /// </param>
        public FloatFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger) : base(device, definition, logger)
        {

        }
        #endregion

        /// <summary>
        /// Get list of all the items as Read Specifier on which Float format  is operated
        /// </summary>
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            return null;
        }

        /// <summary>
        /// Update the Read Specifier items from DpiList<ReadResult> to the Float format
        /// </summary>
        /// <param name="readResults"> overridden actual  value provided</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {

        }

        /// <summary>
        /// To format the float formatter value based on the Format String
        /// </summary>
        /// <returns>formatted value</returns>
        /// <param name="value">Value needs to be formatted</param>
        /// <param name="formatString">Format needs to be applied on Value</param>
        public override string Format(object value, string formatString)
        {
            string formattedValue = string.Empty;
            int precision = 0;
            double decValue = 0.00;

            //Argument Validation
            if (value == null || string.IsNullOrEmpty(value.ToString()))
            {
                _Log.Error("FloatFormatter::Format: Failed to format.value is Null", LogType.Application);
                return formattedValue;
            }

            formattedValue = Convert.ToDouble(value).ToString("R");
            if (string.IsNullOrEmpty(formattedValue))
            {
                _Log.Debug($"FloatFormatter::Format: Failed to format. Formatted Value is empty, Returning a String without Formatting", LogType.Application);
                return formattedValue;
            }

            // Without a format string, the round-trip text is returned as is.
            if (string.IsNullOrEmpty(formatString))
            {
                _Log.Debug($"FloatFormatter::Format: Failed to format. FormatString is Empty, Returning a String without Formatting", LogType.Application);
                return formattedValue;
            }

            var flag = double.TryParse(formattedValue, out decValue);
            if (!flag)
            {
                _Log.Error($"FloatFormatter::Format: Failed to format. Value {formattedValue} is not able to convert to double type", LogType.Application);
                return formattedValue;
            }

            // precision counts the characters before the first '.' of the default text, sign
            // included. 1234.5 gives 4 and -1234.5 gives 5. For exponent text such as 1.25E-07 it
            // counts only the mantissa's leading part.
            var v1 = decValue.ToString().Split('.');
            precision = v1[0].Length;           

            //Value with exponent
            if (decValue.ToString().ToLower().Contains("e"))
            {
                // Inside this narrow range an exponent value still goes through the format string,
                // rounded to five places first. Any other exponent value is shown as e5, so
                // 1.25E-07 becomes 1.25000e-007.
                if (decValue >= 0.000009999999747378752 && decValue <= 0.00009000000136438757)
                {
                    formattedValue = string.Format("{0:" + formatString + "}", Math.Round(decValue, 5));
                }
                else
                {
                    //for values such as decValue->0.000000125 with string decValue.ToString() we get 1.25E-07 which cannot be formatted with format string mentioned. 
                    // 1.25E-07 is a perfectly valid value and has to be considered along with normal values
                    // so using new ToString("e") with id e5 to format the value accordingly.
                    formattedValue = decValue.ToString("e5");
                }
            }
            else if (!decValue.ToString().ToLower().Contains("e") && precision > 11 && precision < 16)
            {
                // Whole parts of 12 to 15 characters also switch to e5, so 123456789012.5 gives
                // 1.23457e+011. Shorter ones reach the last branch, where 3.14159265 with "0.00"
                // is rounded to 3.14159 and printed as 3.14.
                formattedValue = decValue.ToString("e5");
            }
            else
            {
                //Value without exponent
                formattedValue = string.Format("{0:" + formatString + "}", Math.Round(decValue, 5));
            }
            return formattedValue;
        }

        /// <summary>
        /// To format based on the precison of format string. value will be truncated based on format string precison
        /// </summary>
        /// <returns>formatted value</returns>
        /// <param name="value">Value needs to be formatted</param>
        /// <param name="formatString">Format needs to be applied on Value</param>
        private string Format(double value, string formatString)
        {
            string formattedValue = value.ToString();

            if (string.IsNullOrEmpty(formatString))
            {
                _Log.Error("FloatFormatter::Format: Failed to format. FormatString is Empty, Returning a String without Formatting", LogType.Application);
                return formattedValue;
            }

            int precision = GetPrecision(formatString);
            if (precision == -1)
            {
                _Log.Error("FloatFormatter::Format: Failed to get Precision. Precision value is not valid", LogType.Application);
                return formattedValue;
            }

            double truncatedValue = Truncate(value, precision);
            if (truncatedValue < 0)
            {
                _Log.Error("FloatFormatter::Format: Failed to truncate value and precision. Truncated Value is not valid", LogType.Application);
                return formattedValue;
            }

            formattedValue = string.Format("{0:" + formatString + "}", truncatedValue);
            if (string.IsNullOrEmpty(formattedValue))
            {
                _Log.Error("FloatFormatter::Format: Failed to format.Returning a String without Formatting", LogType.Application);
                return formattedValue;
            }

            return formattedValue;
        }

        /// <summary>
        /// To get the precision from Format String
        /// </summary>
        /// <returns>The precision.</returns>
        /// <param name="formatString">Format string.</param>
        private int GetPrecision(string formatString)
        {
            int precision = 0;

            if (string.IsNullOrEmpty(formatString))
            {
                _Log.Debug($"FloatFormatter::GetPrecision: Failed to get Precision for {formatString}, Format String is null or Empty", LogType.Application);
                return precision;
            }

            if (!formatString.Contains('.'))
            {
                _Log.Error($"FloatFormatter::GetPrecision: Failed to get Precision for {formatString}, Returning Zero", LogType.Application);
                return precision;
            }

            formatString = formatString.Trim();
            int index = formatString.IndexOf('.');
            formatString = formatString.Substring(index + 1, formatString.Length - (index + 1));
            precision = formatString.Length;

            return precision;
        }

        /// <summary>
        /// To truncate the value for specific precision
        /// </summary>
        /// <returns>value after truncation</returns>
        /// <param name="value">Value.</param>
        /// <param name="precision">Precision.</param>
        private double Truncate(double value, int precision)
        {
            if (value < 0 || precision == -1)
            {
                _Log.Error("FloatFormatter::Format: Failed to truncate value and precision. truncated Value and precision is not valid", LogType.Application);
                return 0;
            }

            double truncateValue = value;
            double fractionalValue = Math.Pow(10, precision);
            truncateValue = Math.Truncate(value * fractionalValue) / fractionalValue;

            return truncateValue;
        }
    }
}
