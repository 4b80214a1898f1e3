using System;
using System.Linq;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Data;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Formatters
{
    /// <summary>
    /// Dynamic precision formatter.
    /// Based on Variable precision value need to format the other variable value
    /// </summary>
    public class DynamicPrecisionFormatter : FormatterBase
    {
        #region Private_members

        /// <summary>
        /// Name of the precision variable, set by GetFormatterItems
        /// </summary>
        private string _PrecisionVariable = null;

        /// <summary>
        /// To get the Precision value
        /// </summary>
        private int _PrecisionVariableValue = -1;

        /// <summary>
        /// To get the Variable Section
        /// </summary>
        public string _VariableSection = "variableSection";
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the DynamicPrecisionFormatter class.
        /// </summary>
        /// <param name="definition">
        /// The definition of the formatter being created.
        /// </param>
        /// <param name="logger">
        /// The logger.
        /// </param>
        public DynamicPrecisionFormatter(IDeviceModel device, FormatterDefinition definition, ILogger logger) : base(device, definition, logger)
        {
        }
        #endregion
        /// <summary>
        /// Get list of all the precison Variable Specifier on which Formatter  is operated
        /// </summary>
        public override DpiList<ReadSpecifier> GetFormatterItems()
        {
            if (_Device == null || _Device.FDADeviceConfiguration == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::GetFormatterItems: Failed to initialize Precsion Formatter. Device or FDA Configuration object is Null", LogType.Application);
                // Null is returned here, but an empty list in the other failure cases; the manager
                // treats both as nothing to subscribe.
                return null;
            }

            DpiList<ReadSpecifier> precisionItems = new DpiList<ReadSpecifier>();

            // Get Variable Section
            Section variableSectionDefinition = _Device.FDADeviceConfiguration.GetSection(_VariableSection);
            if (variableSectionDefinition == null)
            {
                _Log.Error($"DynamicPrecisionFormatter :: GetFormatterItems : Variable Section is null", LogType.Application);
                return precisionItems;
            }

            //Get Variable Defintion based on formatter name
            var variableDefinitionElement = variableSectionDefinition.Children.Where(V => V is VariableDefinition ? ((V as VariableDefinition).Formatter.Equals(_Definition.Name)) : false).FirstOrDefault();
            // Only the first variable whose Formatter equals this formatter's name is used. Other
            // variables naming the same formatter add no items.
            if (variableDefinitionElement == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::GetFormatterItems:Unable to get the variable definition for the formatter Item {_Definition.Name} ", LogType.Application);
                return precisionItems;
            }

            VariableDefinition variableDefinition = variableDefinitionElement as VariableDefinition;
            if (variableDefinition == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::GetFormatterItems:Failed to initialize the formatter, ConfigurationElement is not a VariableDefintion", LogType.Application);
                return precisionItems;
            }

            var precisionVariable = variableDefinition.DynamicPrecision;
            if (string.IsNullOrEmpty(precisionVariable))
            {
                // A variable without DynamicPrecision yields an empty list, so no device read is
                // subscribed for it.
                return precisionItems;
            }

            //Create a readspecifier item and add to collection and return it 
            _PrecisionVariable = precisionVariable;
            precisionItems.Add(new ReadSpecifier(precisionVariable));

            return precisionItems;
        }

        /// <summary>
        /// Update the Read Specifier items from DpiList<ReadResult> to the Dynamic precision formatter
        /// It will find readresult containing the variable value and it will validate for valid response an assign it appropriate varible
        /// </summary>
        /// <param name="readResults"> overridden actual  value provided</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            if (readResults == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::UpdateValues:Failed to update the values, invalid input arguments", LogType.Application);
                return;
            }

            if (_PrecisionVariable == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::DynamicPrecisionFormatter:Failed to update the values, PrecisionVariable is Null", LogType.Application);
                return;
            }

            // Only the result named like the precision variable is used, and other results in the
            // list are ignored.
            ReadResult item = readResults.Find(R => R.Name.Equals(_PrecisionVariable));
            if (item == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::UpdateValues:Read Result doesn't contain a variable {_PrecisionVariable}", LogType.Application);
                return;
            }

            int tempValue = -1;
            // The device value must read as integer text, such as "2". "2.0" fails to parse and
            // leaves the stored precision unchanged.
            var flag = int.TryParse(item.GetValue().ToString(), out tempValue);
            if (!flag)
            {
                _Log.Error($"DynamicPrecisionFormatter::UpdateValues: Precision Value is not able to convert to integer type", LogType.Application);
                return;
            }

            // Listeners are told only when the precision really changes. The field starts at -1,
            // so the first valid read of any other value always notifies.
            if (_PrecisionVariableValue == tempValue)
            {
                return;
            }

            _PrecisionVariableValue = tempValue;

            //Formatter value as updated
            _FormatterValueChanged(_Name);
        }

        /// <summary>
        /// To format the precision value. Precison is based on the value of  precisionVariable value which is passed as format
        /// </summary>
        /// <returns>formatter value</returns>
        /// <param name="value">Value needs to be formatted</param>
        /// <param name="precisionVariable">Precision variable needs to be applied on Value</param>
        public override string Format(object value, string precisionVariable)
        {
            string formattedValue = string.Empty;

            if (value == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::Format:Failed to format dynamic precision variable. PrecisionVariable {precisionVariable} value is Null", LogType.Application);
                return formattedValue;
            }
            formattedValue = value.ToString();

            // The second argument only has to be non-empty. Its text does not choose the
            // precision, which comes from the precision variable's device value.
            if (string.IsNullOrEmpty(precisionVariable))
            {
                _Log.Debug($"DynamicPrecisionFormatter::Format: Failed to format dynamic precision variable. PrecisionVariable {precisionVariable} is Null or Empty", LogType.Application);
                return formattedValue;
            }

            if (_Device == null)
            {
                _Log.Error($"DynamicPrecisionFormatter::Format: Failed to format dynamic precision variable. Device object for variable {precisionVariable} is Null", LogType.Application);
                return formattedValue;
            }

            if (_Device != null)
            {
                // The precision value is the one UpdateValues last read from the device.
                if (_PrecisionVariable == null)
                {
                    _Log.Error($"DynamicPrecisionFormatter::Format: Failed to format. Unable to get the precisionVariable and value", LogType.Application);
                    return formattedValue;
                }
            }

            // For example, precision 2 gives "0.00", and the value then goes to FormatFloat with
            // that pattern.
            var precision = GetPrecision(_PrecisionVariableValue);
            if (string.IsNullOrEmpty(precision))
            {
                _Log.Error($"DynamicPrecisionFormatter::Format: Failed to to format dynamic precision variable. Format string for variable is Null or Empty", LogType.Application);
                return formattedValue;
            }

            formattedValue = DPIUtility.FormatFloat(value, precision, _Log);
            if (string.IsNullOrEmpty(formattedValue))
            {
                _Log.Error($"DynamicPrecisionFormatter::Format: Failed to to format dynamic precision variable. Unable to format dynamic precision value for variable {_PrecisionVariable}", LogType.Application);
                return formattedValue;
            }

            return formattedValue;
        }

        /// <summary>
        /// To get the dynamic precision value
        /// </summary>
        /// <returns>The precision.</returns>
        /// <param name="precisionValue">Precision value.</param>
        private string GetPrecision(int precisionValue)
        {
            // -1 is the starting value of _PrecisionVariableValue. It yields an empty pattern,
            // which makes Format return the raw value text.
            if (precisionValue == -1)
            {
                _Log.Error($"DynamicPrecisionFormatter::GetPrecision: Dynamic Precision value is not valid", LogType.Application);
                return string.Empty;
            }

            // Values 0 to 4 map to that many decimal places. Any other value, including 5 or more
            // and negatives other than -1, gets five places, so 7 gives "0.00000".
            var formatter = "0.00000";
            if (precisionValue == 0)
            {
                formatter = "0";
            }
            else if (precisionValue == 1)
            {
                formatter = "0.0";
            }
            else if (precisionValue == 2)
            {
                formatter = "0.00";
            }
            else if (precisionValue == 3)
            {
                formatter = "0.000";
            }
            else if (precisionValue == 4)
            {
                formatter = "0.0000";
            }
            else
            {
                formatter = "0.00000";
            }

            return formatter;
        }
    }
}
