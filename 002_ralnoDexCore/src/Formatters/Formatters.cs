/*
 * Turns device values into display strings. Each formatter derives from FormatterBase, which holds
 * the device, the definition and the logger. The four concrete formatters read no device data:
 * GetFormatterItems returns null and UpdateValues does nothing. In each of them a null value is
 * logged as an error and gives an empty string. DeviceDateTimeFormatter stands apart and
 * normalizes raw day, month and year integers.
 */
using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Subscription;
using ralnoDex.Core.UI;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// formatString is ignored; a value of 255 gives "0xFF".
    /// </summary>
    public class HexaFormatter : FormatterBase
    {
        public HexaFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger)
            : base(device, definition, logger)
        {
        }
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            return null;
        }

        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            return;
        }

        public override string Format(object value, string formatString)
        {
            string formattedString = string.Empty;
            if (value == null)
            {
                _Log.Error("HexaFormatter::Format: Failed to format." + "value is Null", LogType.Application);
                return formattedString;
            }

                formattedString = string.Format("0x{0:X}", value);
            

            return formattedString;
        }
    }
    public class IntFormatter : FormatterBase
    {
        public IntFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger)
            : base(device, definition, logger)
        {
        }
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            return null;
        }

        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            return;
        }

        public override string Format(object value, string formatString)
        {
            string formattedString = string.Empty;
            if (value == null)
            {
                _Log.Error("IntFormatter::Format: Failed to format." + "value is Null", LogType.Application);
                return formattedString;
            }

            // An empty formatString returns the value's default text without attempting the
            // integer parse.
            formattedString = value.ToString();
            if (string.IsNullOrEmpty(formatString))
            {
                formattedString = string.Format("{0}", value);
                _Log.Debug("IntFormatter::Format: Failed to format." + "FormatString is Empty, Returning a String without Formatting", LogType.Application);
                return formattedString;
            }
            int intValue = -1;
            // Parsing the text form accepts both boxed integers and numeric strings. Example: "42"
            // with "D4" gives "0042", while "4.5" fails to parse and is returned unchanged.
            if (!int.TryParse(value.ToString(), out intValue))
            {
                _Log.Error(string.Format("IntFormatter::Format: Failed to " + "format. Value {0} is not able to convert to integer type", value.ToString()), LogType.Application);

                return value.ToString();
            }

            formattedString = string.Format("{0:" + formatString + "}", intValue);


            return formattedString;
        }
    }
    /// <summary>
    /// formatString must be non-empty, but its contents are never used.
    /// </summary>
    public class RetryTimeFormatter : FormatterBase
    {
        public RetryTimeFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger)
            : base(device, definition, logger)
        {
        }
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            return null;
        }

        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            return;
        }

        public override string Format(object value, string formatString)
        {
            string formattedString = string.Empty;
            if (value == null)
            {
                _Log.Error("RetryTimeFormatter::Format: Failed to format." + "value is Null", LogType.Application);
                return formattedString;
            }

            formattedString = value.ToString();
            if (string.IsNullOrEmpty(formatString))
            {
                _Log.Debug("RetryTimeFormatter::Format: Failed to format." + "FormatString is Empty, Returning a String without Formatting", LogType.Application);
                return formattedString;
            }
            int intValue = -1;
            if (!int.TryParse(formattedString, out intValue))
            {
                _Log.Error(string.Format("RetryTimeFormatter::Format: Failed to format. Value {0} is not able to convert to integer type", formattedString), LogType.Application);
                return formattedString;
            }

            // Example: 32000 gives "1" and 16 gives "0.0005"; the decimal separator follows the
            // current culture.
            formattedString = (intValue * 0.00003125).ToString();


            return formattedString;
        }
    }
    public class StringFormatter : FormatterBase
    {
        public StringFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger)
            : base(device, definition, logger)
        {
        }
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            return null;
        }

        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            return;
        }

        public override string Format(object value, string formatString)
        {
            if (value == null)
            {
                _Log.Error("StringFormatter::Format: Failed to format." + "value is Null", LogType.Application);
                return string.Empty;
            }

            return value.ToString();
        }
    }

    /// <summary>
    /// Name comes from the definition, so a null definition leaves Name null.
    /// </summary>
    public abstract class FormatterBase : IFormatter
    {
        protected string _Name;
        protected FormatterValueChangedDelegate _FormatterValueChanged;

        public abstract DpiList<ReadSpecifier> GetFormatterItems();
        public abstract void UpdateValues(DpiList<ReadResult> readResults);
        public abstract string Format(object value, string formatString);

        public string Name
        {
            get { return _Name; }
        }

        public event FormatterValueChangedDelegate FormatterValueChanged
        {
            add
            {
                _FormatterValueChanged += value;
            }

            remove
            {
                _FormatterValueChanged -= value;
            }
        }
        protected ILogger _Log = null;
        protected IDeviceModel _Device = null;
        protected FormatterDefinition _Definition = null;
        public FormatterBase(IDeviceModel device, FormatterDefinition definition, ILogger logger)
        {
            _Device = device;
            _Definition = definition;
            _Name = _Definition?.Name; 
            _Log = logger;
        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose all resources.
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                _FormatterValueChanged = null;
                _Device = null;
                _Definition = null;
                _Log = null;
            }
        }
    }

    /// <summary>
    /// Not a FormatterBase; it works on plain integers and falls back to defaults for zero values.
    /// </summary>
    public class DeviceDateTimeFormatter
    {
        public int DayFormatter(object devicedayValue)
        {
             Guard.ArgumentNotNull(devicedayValue, "devicedayValue");
            int formattedDay = 1;
            int dayValue = -1;

            // int.TryParse sets dayValue to 0 on failure, so unparsable input returns 0, not the
            // initial -1.
            if (!int.TryParse(devicedayValue.ToString(), out dayValue))
            {
                return dayValue;
            }

            // Only 0 is mapped to 1; other values, including negatives or numbers above 31, pass
            // through, so "5" gives 5 and "0" gives 1.
            if (dayValue == 0)
                formattedDay = 1;
            else
                formattedDay = dayValue;

            return formattedDay;
        }
        public int MonthFormatter(object deviceMonthValue)
        {
            Guard.ArgumentNotNull(deviceMonthValue, "deviceMonthValue");
            int formattedMonth = 1;
            int monthValue = -1;

            if (!int.TryParse(deviceMonthValue.ToString(), out monthValue))
            {
                return monthValue;
            }

            // 0 and anything above 12 become 1, so "13" gives 1, while negative values pass
            // through unchanged.
            if (monthValue == 0 || monthValue > 12)
                formattedMonth = 1;
            else
                formattedMonth = monthValue;

            return formattedMonth;
        }
        public int YearFormatter(object deviceYearValue)
        {
            Guard.ArgumentNotNull(deviceYearValue, "deviceYearValue");
            int yearValue = -1;
            if (!int.TryParse(deviceYearValue.ToString(), out yearValue))
            {
                return yearValue;
            }

            // The parsed value is an offset from 1900: "123" gives 2023 and "99" gives 1999.
            int formattedYear = 1900;
            formattedYear += yearValue;

            return formattedYear;
        }
    }

}
