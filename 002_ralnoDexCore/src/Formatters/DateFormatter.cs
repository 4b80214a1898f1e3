using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using System;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// To format the Date formatter
    /// </summary>
    public class DateFormatter : FormatterBase
    {
        #region Constuctor
        /// <summary>
        /// Initializes a new instance of the <see cref="DateFormatter"/> class.
        /// </summary>
        /// <param name="definition">Date Formtter Definition</param>
        public DateFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger) : base(device, definition, logger)
        {
        }
        #endregion

        /// <summary>
        /// Get list of all the items as Read Specifier on which Date format  is operated
        /// </summary>
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            // No device values feed this formatter, and the manager skips it when subscribing.
            return null;
        }

        /// <summary>
        /// Update the Read Specifier items from DpiList<ReadResult> to the Date format
        /// </summary>
        /// <param name="readResults"> overridden actual  value provided</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
        }
        /// <summary>
        /// To format the Date formatter value based on the Format String
        /// </summary>
        /// <returns>formatted Date</returns>
        /// <param name="value">Value needs to be formatted</param>
        /// <param name="formatString">Format needs to be applied on Value</param>
        public override string Format(object value, string formatString)
        {
            string formattedvalue = string.Empty;

            //Argument validation
            if (value == null)
            {
                _Log.Error("DateFormatter::Format: Failed to format.value is Null", LogType.Application);
                return formattedvalue;
            }

            //Converting Value to string to format date.
            formattedvalue = value.ToString();
            
            // With no format string, the value's own text is returned and the case is logged at
            // Debug only.
            if (string.IsNullOrEmpty(formatString))
            {
                _Log.Debug("DateFormatter::Format: Failed to format. FormatString is Empty, Returning a String without Formatting", LogType.Application);
                return formattedvalue;
            }

            //Formatting Date
            DateTime value_DateTime;
            // DateTime.TryParse reads the text with the current culture, so a DateTime value
            // turned into text above parses back under the same culture. Text that does not parse
            // is returned unchanged.
            var flag = DateTime.TryParse(formattedvalue, out value_DateTime);
            if (flag)
            {
                // The pattern is applied with the current culture too. An invalid pattern makes
                // DateTime.ToString throw FormatException.
                formattedvalue = value_DateTime.ToString(formatString);
            }
            else
            {
                _Log.Error($"DateFormatter::Format: Failed to format. Value {formattedvalue} is not able to convert to DateTime type", LogType.Application);
                return formattedvalue;
            }

            return formattedvalue;
        }
    }
}
