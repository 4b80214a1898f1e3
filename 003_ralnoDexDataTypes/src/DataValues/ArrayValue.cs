using System;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// An array of elements of type T; without elements the value is null.
    /// </summary>
    [Serializable]
    public class ArrayValue<T> : DataValue
    {
        public ArrayValue() : base(DataType.Array, null) { }

        public ArrayValue(T[] value) : base(DataType.Array, value) { }
    }
}
