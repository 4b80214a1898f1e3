/*
 * Handler type for formatter change events; receives the name of the changed formatter.
 */
namespace ralnoDex.Core.Delegates
{
    public delegate void FormatterValueChangedDelegate(string formatterName);
}
