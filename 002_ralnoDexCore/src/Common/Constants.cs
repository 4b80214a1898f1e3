/*
 * Holds shared constants: a culture identifier, the message for a character that fails an input
 * mask, the not-a-number text, and string names for access and scope kinds and for the four
 * arithmetic operations.
 */
namespace ralnoDex.Core.Common
{
    public  class Constants
    {
        #region Constant
        /// <summary>
        /// Constant for english language
        /// </summary>
        public const int ENGLISH = 1033;

        public const string INVALID_DATA = "Character does not match input mask.";
        /// <summary>
        /// Value representing Not A number
        /// </summary>
        public const string NAN = "NaN";

        public const string ReadWrite = "ReadWrite";

        public const string Application = "Application";

        public const string Device = "Device";

        public const string Addition = "Addition";

        public const string Subtraction = "Subtraction";

        public const string Multiplication = "Multiplication";

        public const string Division = "Division";
        #endregion
    }
}
