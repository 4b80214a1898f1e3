/*
 * A named formatter that lists the items it reads, takes their read results through UpdateValues,
 * formats a value with a display format string, and raises an event when its values change.
 */
using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;
using System;

namespace ralnoDex.Core.Formatters
{
    public interface IFormatter : IDisposable
    {
        string Name { get; }
        DpiList<ReadSpecifier> GetFormatterItems();
        void UpdateValues(DpiList<ReadResult> readResults);
        string Format(object value, string displayFormat);
        event FormatterValueChangedDelegate FormatterValueChanged;
    }
}
