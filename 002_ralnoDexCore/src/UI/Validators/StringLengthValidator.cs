using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This class represents string length validator type
    /// </summary>
    public class StringLengthValidator : ValidatorBase
    {
        #region Fields

        //String Length Validator Definition
        private LengthValidatorDefinition _LengthValidatorDefn = null;

        #endregion

        #region Properties

        /// <summary>
        /// Definition object getter/setter
        /// </summary>
        public override ValidatorDefinition Definition
        {
            get
            {
                return _LengthValidatorDefn;
            }
            set
            {
                // A definition of another type is stored as null rather than rejected.
                _LengthValidatorDefn = value as LengthValidatorDefinition;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes LengthValidatorDefinition, device object and IFlogger.
        /// </summary>
        /// <param name="validatorDefn">LengthValidatorDefinition</param>
        /// <param name="device">Device</param>
        /// <param name="logger">Logger</param>
        public StringLengthValidator(ValidatorDefinition validatorDefn, IDeviceModel device, ILogger logger)
            : base(validatorDefn, device, logger)
        {
            // Kept only if it is a LengthValidatorDefinition; IsValid reads MinLength and
            // MaxLength from this field.
            _LengthValidatorDefn = validatorDefn as LengthValidatorDefinition;
        }

        #endregion

        #region IValidator Methods

        /// <summary>
        /// Subscribable validator items.
        /// As length validator cannot have subscribable items returns null.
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
        /// As length validator cannot have values to update, as it does not have any subscribble items.
        /// </summary>
        /// <param name="readResults">DpiList of ReadResult</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            //logic to update validator values
            //for supported validators update the code with required items
        }

        /// <summary>
        /// Check whether the strValue strictly falls with in range mentioned in the definition.
        /// </summary>
        /// <param name="value">input value should be a valid string</param>
        /// <returns>true, if value complies to the Length specified in the definition otherwise false</returns>
        public override bool IsValid(object value)
        {
            // Starts false, so null input is invalid without consulting the bounds.
            bool isValid = false;

            if (value == null)
            {
                _Log.Error("StringLengthValidator::isValid: Failed to validate. value is Null", LogType.Application);
                return isValid;
            }

            // Length counts the UTF-16 chars of the ToString text, e.g. "abc" is 3; an empty
            // string is 0 and is checked like any other length.
            int strValueLength = value.ToString().Length;

            // ValueComparer decides whether MinLength and MaxLength themselves count as inside the
            // range.
            isValid = ValueComparer.IsValueWithInRange<int>(strValueLength, _LengthValidatorDefn.MinLength, _LengthValidatorDefn.MaxLength);

            return isValid;
        }

        #endregion
    }
}
