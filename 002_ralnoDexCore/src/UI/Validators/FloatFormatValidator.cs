using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Localization;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// Checks how many digits appear before and after the decimal point against a Format such as
    /// "2.3f". No device values are read.
    /// </summary>
    public class FloatFormatValidator : ValidatorBase
    {
        /// <summary>
        /// Gets and sets the Float format validator definition
        /// </summary>
        public override ValidatorDefinition Definition 
        {
            get { return _FormatValidatorDefn; }
            set
            {
                _FormatValidatorDefn = value as FormatValidatorDefinition;
            }
        }

        private FormatValidatorDefinition _FormatValidatorDefn = null; //Keeps Float format values from definition "Format"

        /// <summary>
        /// Parameterised Constructor
        /// </summary>
        public FloatFormatValidator(ValidatorDefinition validatorDefn, IDeviceModel device,ILogger logger)
            : base(validatorDefn, device, logger)
        {
            _FormatValidatorDefn = validatorDefn as FormatValidatorDefinition;
        }

        /// <summary>
        /// Gets the float format validator items
        /// </summary>
        /// <returns></returns>
        public override DpiList<ReadSpecifier> GetValidatorItems()
        {
            return null;
        }

        /// <summary>
        /// Sets the Float format validator values
        /// </summary>
        /// <param name="readResults"></param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            // do nothing.
        }

        /// <summary>
        /// Decides the current value is valid or not.
        /// </summary>
        /// <param name="value"></param>
        /// <returns>bool</returns>
        public override bool IsValid(object value)
        {
            var isValid = false;
            if (null == value)
            {
                _Log.Error("FloatFormatValidator::isValid: Failed to validate. value is Null", LogType.Application);
                return isValid;
            }

            // The trimmed text is parsed with '.' as the decimal point, whatever the culture.
            string currentValue = value.ToString().Trim();
            float cv = 0.0f;
            if (!float.TryParse(currentValue, NumberStyles.Float, CultureInfo.InvariantCulture, out cv))
            {
                _Log.Error(string.Format("FloatFormatValidator::isValid: Failed to validate. Value {0} is not able to convert to float type", currentValue), LogType.Application);
                return isValid;
            }

            if (null == _FormatValidatorDefn) //nothing to validate
            {
               _Log.Error(string.Format("FloatFormatValidator::isValid: Failed to validate. Format Validator Definition is Null for Value {0}", currentValue), LogType.Application);
                return isValid;
            }

            if (string.IsNullOrEmpty(_FormatValidatorDefn.Format))
            {
                _Log.Debug(string.Format("FloatFormatValidator::isValid: Failed to validate. Float Format is Empty for Value {0}", currentValue), LogType.Application);
                return isValid;
            }

            //Parse test value always from definition format,
            //Suppose current value is 123. need to match this with format.
            //first split accoding to decimal(".") and type=> 123 becomes "123." (no digit after it)
            string textBoxFloatString = cv.ToString(CultureInfo.InvariantCulture);
            if (!textBoxFloatString.Contains('.'))
            {
                textBoxFloatString += ".";
            }
            
            // Format must contain a '.', because index 1 of the split is read below.
            string[] floatValueSplitArray = _FormatValidatorDefn.Format.Split('.'); //Format looks like value1.value2 where value1 means before decimal and value2 means after decimal

            //Now that expression is "value1.valuye2F" use regular expression to validate. 
            // ex: validator format = 2.3f matches string test = (var).(var)F where var in maximum between length 2 character long and 3 character long
            // we need to convert ffcode to C# regular expression
            // 1. "2.3f" indicates 2 numbers before decimal and 3 after so we need to make sure only this many numbers after converting to regular expression
            // 2. Add raw default exp and form Regular expression
            // 3. Validate the expression

            string[] splitArray = textBoxFloatString.Split('.');
            string beforeDecimal = splitArray[0];
            string afterDecimal = splitArray[1];

            string beforeDecimalExpression = floatValueSplitArray[0];
            string afterDecimalExpression = floatValueSplitArray[1];

            // Strips the type suffix. For example, "2.3f" gives limits "2" and "3".
            afterDecimalExpression = afterDecimalExpression.TrimEnd('f','F');
           string refString = "^[-+]?[0-9]{0," + beforeDecimalExpression + "}(\\\\.[0-9]{0," + afterDecimalExpression + "}?)|(\\\\.)?$";
            Regex regex = new Regex(refString);

            //this gives decision point whether test string is acceptable by matching the rule. It cannot decide whether the number falls in range
            //Match is about numbers among some length before and After decimal
            isValid = regex.IsMatch(value.ToString());

            // check if the result is in bounds.
            if (!isValid)
            {
                _Log.Debug(string.Format("FloatFormatValidator::isValid: Validation Failed.Value {0} is not matching with Float Expression", currentValue), LogType.Application);
                return isValid;
            }

            int beforeDecimalint = 0, afterDecimalInt = 0;
            //Parse integerVlaue from matching indexes
            isValid=int.TryParse(beforeDecimalExpression, out beforeDecimalint);
            if (!isValid)
            {
                _Log.Error(string.Format("FloatFormatValidator::isValid: Failed to validate. Paring the value failed for the value{0}",currentValue), LogType.Application);
                return isValid;
            }
            //Parse integerVlaue from matching indexes
            isValid=int.TryParse(afterDecimalExpression, out afterDecimalInt);
            if (!isValid)
            {
                _Log.Error(string.Format("FloatFormatValidator::isValid: Failed to validate. Paring the value failed for the value{0}", currentValue), LogType.Application);
                return isValid;
            }

            //Check whether test string before decimal is in range by comparing with parsed integer; a sign is no digit
            isValid = (beforeDecimal.TrimStart('-', '+').Count() <= beforeDecimalint) ? true : false;
            //Not nessciary to check the righr hand side of decimal. Escape
            if (!isValid)
            {
                return isValid;
            }

            //Check whether test string after decimal is in range by comparing with parsed integer
            isValid = (afterDecimal.Count() <= afterDecimalInt) ? true : false;
            if (!isValid)
            {
                return isValid;
            }

            return isValid;
        }
    }
}
