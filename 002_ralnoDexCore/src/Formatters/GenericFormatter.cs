using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// Generic formatter to handle Integer, String Handling
    /// </summary>
    public class GenericFormatter : FormatterBase
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GenericFormatter class.
        /// </summary>
        /// <param name="definition">
        /// The definition.
        /// </param>
        /// <param name="logger">
        /// The logger.
        /// </param>
        public GenericFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger) : base(device, definition,logger)
        {
        }
        #endregion

        /// <summary>
        /// Get list of all the items as Read Specifier on which Generic format  is operated
        /// </summary>
        /// <returns></returns>
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            // This formatter reads nothing from the device, and the manager skips formatters that
            // return null here.
            return null;
        }

        /// <summary>
        /// Update the Read Specifier items from DpiList<ReadResult> to the Generic format
        /// </summary>
        /// <param name="readResults"> overridden actual  value provided</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {

        }

        /// <summary>
        /// To format the Generic formatter value based on the Format String
        /// </summary>
        /// <returns>formatted value</returns>
        /// <param name="value">Value needs to be formatted</param>
        /// <param name="formatString">Format needs to be applied on Value</param>
        public override string Format(object value, string formatString)
        {
            string formattedvalue = string.Empty;

            if (value == null)
            {
                _Log.Error("GenericFormatter::Format: Failed to format.value is Null", LogType.Application);
                return formattedvalue;
            }

            // formatString is applied to formattable values such as integers; other values, and an
            // empty formatString, use the value's own ToString(). A null value gives an empty string.
            IFormattable formattable = value as IFormattable;
            formattedvalue = (formattable != null && !string.IsNullOrEmpty(formatString))
                ? formattable.ToString(formatString, null)
                : value.ToString();
            return formattedvalue;
        }
    }
}
