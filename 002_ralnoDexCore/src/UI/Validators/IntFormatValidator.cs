using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Log;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This class represents int format validator type
    /// </summary>
    public class IntFormatValidator : ValidatorBase
    {
        #region Fields

        //Int Format Validator Definition
        private FormatValidatorDefinition _FormatValidatorDefn = null;

        #endregion

        #region Properties

        /// <summary>
        /// Definition object getter/setter
        /// </summary>
        public override ValidatorDefinition Definition
        {
            // Returns the definition only if it was a FormatValidatorDefinition; any other type
            // reads back as null.
            get
            {
                return _FormatValidatorDefn;
            }
            set
            {
                // A definition of another type is stored as null rather than rejected.
                _FormatValidatorDefn = value as FormatValidatorDefinition;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes FormatValidatorDefinition, device object and IFlogger.
        /// </summary>
        /// <param name="validatorDefn">FormatValidatorDefinition</param>
        /// <param name="device">Device</param>
        /// <param name="logger">Logger</param>
        public IntFormatValidator(ValidatorDefinition validatorDefn, IDeviceModel device, ILogger logger)
            : base(validatorDefn, device, logger)
        {
            // Kept only if it is a FormatValidatorDefinition; IsValid reads Format from this
            // field.
            _FormatValidatorDefn = validatorDefn as FormatValidatorDefinition;
        }

        #endregion

        #region IValidator Methods

        /// <summary>
        /// Subscribable validator items.
        /// As format validator as no subscribable items returns null.
        /// </summary>
        /// <returns>null</returns>
        public override DpiList<ReadSpecifier> GetValidatorItems()
        {
            //return the subscribable validator items to the validator manager
            //for supported validators update the code with required items
            return null;
        }

        /// <summary>
        /// Update the validator values.
        /// As format validator no values has to be updated, as format validator does not have any subscribble items.
        /// </summary>
        /// <param name="readResults">DpiList of ReadResult</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            //method to update validator values
            //for supported validators update the code with required items
        }

        /// <summary>
        /// Check whether the input value is valid
        /// </summary>
        /// <param name="value">input value should be an integer</param>
        /// <returns>true, if the input value is valid otherwise false </returns>
        public override bool IsValid(object value)
        {
            // Starts false, so every early return and an empty Format report the value as invalid.
            bool isValid = false;

            if (value == null)
            {
                _Log.Error("IntFormatValidator::isValid: Failed to validate. value is Null", LogType.Application);
                return isValid;
            }

            int intValue = -1;
            // The parse only proves the text is an int; the width check below measures the text,
            // not intValue.
            if (!int.TryParse(value.ToString(), out intValue))
            {
                _Log.Error(string.Format("IntFormatValidator::isValid: Failed to validate. Value {0} is not able to convert to integer type", value.ToString()), LogType.Application);
                return isValid;
            }

            // A leading sign does not count toward the width, so "-123" is measured as "123".
            string strValueString = value.ToString().TrimStart('+', '-');

            int strValueLength = strValueString.Length;

            if (!string.IsNullOrEmpty(_FormatValidatorDefn.Format))
            {
                // Strips the type letters from both ends of the format, e.g. "5d" or "5u" gives a
                // width of 5.
                string strWidthLimit = _FormatValidatorDefn.Format.Trim('d', 'u');

                int width = -1;
                if (!int.TryParse(strWidthLimit, out width))
                {
                    _Log.Error(string.Format("IntFormatValidator::isValid: Failed to validate. Value {0} is not able to convert to integer type", strWidthLimit), LogType.Application);
                    return isValid;
                }

                // Width is a maximum digit count: with "3d", "999" and "-999" pass and "1000"
                // fails.
                isValid = strValueLength > width ? false : true;

            }

            return isValid;
        }

        #endregion
    }
}
