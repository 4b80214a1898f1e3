/*
 * Icon file names for the error, warning, edit, load and read status indicators.
 */
namespace ralnoDex.Core.Common
{
    public class StatusImages
    {
        public const string Error = "Error.ico";

        public const string Warning = "Warning.ico";

        public const string Edit = "Edit.ico";

        public const string Onload = "onload.ico";

        public const string Onread = "onread.ico";
    }
}
