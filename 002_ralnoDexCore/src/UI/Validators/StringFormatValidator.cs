using System.Text.RegularExpressions;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// This class represents string format validator type
    /// </summary>
    public class StringFormatValidator : ValidatorBase
    {
        #region Fields

        //String Format Validator Definition
        private FormatValidatorDefinition _FormatValidatorDefn = null;

        #endregion

        #region Properties

        /// <summary>
        /// Definition object getter/setter
        /// </summary>
        public override ValidatorDefinition Definition
        {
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
        /// Initializes StringFormatValidatorDefinition, device object and IFlogger.
        /// </summary>
        /// <param name="validatorDef">FormatValidatorDefinition</param>
        /// <param name="device">Device</param>
        /// <param name="logger">Logger</param>
        public StringFormatValidator(ValidatorDefinition validatorDef, IDeviceModel device, ILogger logger)
            : base(validatorDef, device, logger)
        {
            // Kept only if it is a FormatValidatorDefinition; IsValid switches on its Format.
            _FormatValidatorDefn = validatorDef as FormatValidatorDefinition;
        }

        #endregion

        #region IValidator Methods

        /// <summary>
        /// Subscribable validator items.As format validator has no subscribable items returns null.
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
        /// As format validator does not any values to update, as format validator does not have subscribble items.
        /// </summary>
        /// <param name="readResults">DpiList of ReadResult</param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            //logic to update validator values
            //for supported validators update the code with required items
        }

        /// <summary>
        /// Check whether the input value is valid or not.
        /// </summary>
        /// <param name="value">input value should be a string</param>
        /// <returns>true, if the input value confirmd to the format specified in the definition otherwise false.</returns>
        public override bool IsValid(object value)
        {
            bool isValid = false;

            if (value == null)
            {
                _Log.Error("StringFormatValidator::isValid: Failed to validate. value is Null", LogType.Application);
                return isValid;
            }

            // Any object is checked through its ToString text.
            string strValue = value.ToString();

            // Format names match exactly and case-sensitively; an unknown or null format matches
            // no case and leaves the result false.
            switch (_FormatValidatorDefn.Format)
            {
                case "alphanumeric":
                    {
                        // Every pattern ends in *, so an empty string passes for each known
                        // format.
                        Regex isValidRegex = new Regex("^[a-zA-Z0-9]*$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;

                case "numeric":
                    {
                        // Digits only; a sign, a space or a decimal point fails.
                        Regex isValidRegex = new Regex("^([0-9]*)$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;

                case "alphabetic":
                    {
                        Regex isValidRegex = new Regex("^([a-zA-Z]*)$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;
                case "packedascii":
                    {
                        // ASCII letters, digits, underscore and any non-word character match; .NET
                        // counts non-ASCII letters as word characters, so those fail. The ascii
                        // case uses the same pattern.
                        Regex isValidRegex = new Regex("^[a-zA-Z0-9_\\s\\.\\W+]*$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;
                case "ascii":
                    {
                        Regex isValidRegex = new Regex("^[a-zA-Z0-9_\\s\\.\\W+]*$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;
                case "visible":
                    {
                        // \/-9 is a range from slash to nine, so slash and the digits pass along
                        // with ASCII letters and hyphen; spaces fail.
                        Regex isValidRegex = new Regex("^[a-zA-Z\\/-9\\-]*$");
                        isValid = isValidRegex.IsMatch(strValue);
                    }
                    break;
            }
            

            return isValid;
        }

        #endregion
    }
}
