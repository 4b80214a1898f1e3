/*
 * Gives a DataValue tagged DataType.Null whose stored value is null.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// No value.
    /// </summary>
    [Serializable]
    public class NullValue : DataValue
    {
        public NullValue() : base(DataType.Null, null) { }
    }
}
