using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Localization;
using ralnoDex.DataTypes;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// Checks against the fixed MinValue and MaxValue of the definition. It reads nothing from the
    /// device, so GetValidatorItems returns null and UpdateValues ignores its input.
    /// </summary>
    public class FloatRangeValidator : ValidatorBase
    {
        /// <summary>
        /// Gets the float range validator definition
        /// </summary>
        public override ValidatorDefinition Definition 
        {
            get { return _RangeValidatorDefn; }
            set
            {
                 _RangeValidatorDefn = value as RangeValidatorDefinition;
            }
        }

        private RangeValidatorDefinition _RangeValidatorDefn = null;  //Keeps minValue and MaxValue

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        public FloatRangeValidator(ValidatorDefinition validatorDefn, IDeviceModel device, ILogger logger)
            : base(validatorDefn, device, logger)
        {
            // A definition of another type leaves this null. IsValid dereferences it, so the
            // definition must be a RangeValidatorDefinition.
            _RangeValidatorDefn = validatorDefn as RangeValidatorDefinition;
        }

        /// <summary>
        /// Gets the float range validator items
        /// </summary>
        /// <returns></returns>
        public override DpiList<ReadSpecifier> GetValidatorItems()
        {
            return null;
        }

        /// <summary>
        /// Sets the float range validator values
        /// </summary>
        /// <param name="readResults"></param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            // do nothing.
        }

        /// <summary>
        /// Decides the float range validator current value is valid or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            var isValid = false;
            if (null == value)
            {
              _Log.Error("StringFormatValidator::isValid: Failed to validate. value is Null", LogType.Application);
              return isValid;
            }

            float currentValue = 0.0f;
            // Parsing uses the current culture, so "1,5" and "1.5" are read according to the
            // user's locale.
            if (!float.TryParse(value.ToString(), out currentValue))
            {
                _Log.Error(string.Format("StringFormatValidator::isValid: Failed to validate. Value {0} is not able to convert to float type", value.ToString()), LogType.Application);
                return isValid;
            }
            
            // For example, with MinValue 0 and MaxValue 100, the input "50" is passed to
            // ValueComparer with those two bounds.
            isValid = ValueComparer.IsValueWithInRange(
                currentValue, _RangeValidatorDefn.MinValue, _RangeValidatorDefn.MaxValue);
            return isValid;
        }
    }
}
