/*
 * Wraps a LocalizedText as a DataValue tagged DataType.LocalizedText; the parameterless
 * constructor stores null.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class LocalizedTextValue : DataValue
    {
        public LocalizedTextValue() : base(DataType.LocalizedText, null) { }

        public LocalizedTextValue(LocalizedText value) : base(DataType.LocalizedText, value) { }
    }
}
