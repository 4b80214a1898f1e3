using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Log;
using ralnoDex.Core.Device;
using ralnoDex.DataTypes;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This class represents int range validator type
    /// </summary>
    public class IntRangeValidator : ValidatorBase
    {
        #region Fields

        //Int Range Validator Definition
        private RangeValidatorDefinition _RangeValidatorDefn = null;

        #endregion

        #region Properties

        /// <summary>
        /// Definition object getter/setter
        /// </summary>
        public override ValidatorDefinition Definition
        {
            get
            {
                return _RangeValidatorDefn;
            }
            set
            {
                // A definition of another type is stored as null rather than rejected.
                _RangeValidatorDefn = value as RangeValidatorDefinition;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes RangeValidatorDefinition, device object and IFlogger.
        /// </summary>
        /// <param name="validatorDefn">RangeValidatorDefinition</param>
        /// <param name="device">Device</param>
        /// <param name="logger">Logger</param>
        public IntRangeValidator(ValidatorDefinition validatorDefn, IDeviceModel device, ILogger logger)
            : base(validatorDefn, device, logger)
        {
            // Kept only if it is a RangeValidatorDefinition; IsValid reads MinValue and MaxValue
            // from this field.
            _RangeValidatorDefn = validatorDefn as RangeValidatorDefinition;
        }

        #endregion

        #region IValidator Methods

        /// <summary>
        /// Subscribable validator items.
        /// As range validator as no subscribable items returns null.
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
        /// As range validator has not values to be updated, as it does not have any subscribble items.
        /// </summary>
        /// <param name="readResults">DpiList of ReadResult</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            //method to update validator values
            //for supported validators update the code with required items
        }

        /// <summary>
        /// Check whether the input value is valid or not.
        /// </summary>
        /// <param name="value">input value should be an integer</param>
        /// <returns>true, if the input falls with the in the range specified in the definition otherwise false.</returns>
        public override bool IsValid(object value)
        {
            // Starts false, so null or unparsable input is reported as invalid.
            bool isValid = false;

            if (value == null)
            {
                _Log.Error("IntRangeValidator::isValid: Failed to validate. value is Null", LogType.Application);
                return isValid;
            }

            int intValue = -1;
            // The text must parse as an int first, so a value outside int range fails here even
            // when MinValue and MaxValue would allow it.
            if (!int.TryParse(value.ToString(), out intValue))
            {
                _Log.Error(string.Format("IntRangeValidator::isValid: Failed to validate. Value {0} is not able to convert to integer type", value.ToString()), LogType.Application);
                return isValid;
            }

            // Widened to long to compare against the definition bounds; ValueComparer decides
            // whether the bounds themselves count as inside.
            isValid = ValueComparer.IsValueWithInRange<long>((long)intValue, _RangeValidatorDefn.MinValue, _RangeValidatorDefn.MaxValue);

            return isValid;
        }

        #endregion
    }
}
