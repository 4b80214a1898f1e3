using System;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// A range whose bounds are values of type T (a missing bound is null).
    /// </summary>
    [Serializable]
    public class Range<T>
    {
        public Range(DataValue minValue, DataValue maxValue)
        {
            MinValue = minValue;
            MaxValue = maxValue;
        }

        public DataValue MinValue { get; set; }

        public DataValue MaxValue { get; set; }
    }

    [Serializable]
    public class RangeValue<T> : DataValue
    {
        public RangeValue() : base(DataType.Range, null) { }

        public RangeValue(Range<T> value) : base(DataType.Range, value) { }
    }
}
