/*
 * Parameterless handler type for the IFormatterManager.FormattersReadComplete event.
 */
namespace ralnoDex.Core.Delegates
{
    public delegate void FormattersReadCompleteDelegate();
}
