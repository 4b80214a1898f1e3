/*
 * Wraps a DateTime or a TimeSpan as a DataValue tagged DataType.DateTime or DataType.TimeSpan. The
 * DateTime keeps the Kind the caller gave it.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class DateTimeValue : DataValue
    {
        public DateTimeValue(DateTime value) : base(DataType.DateTime, value) { }
    }

    [Serializable]
    public class TimeSpanValue : DataValue
    {
        public TimeSpanValue(TimeSpan value) : base(DataType.TimeSpan, value) { }
    }
}
