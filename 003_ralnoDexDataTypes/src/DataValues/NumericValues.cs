/*
 * Wraps each .NET numeric type in its own DataValue subclass. Each constructor passes its number
 * unchanged to the DataValue base constructor, together with the DataType tag of the same name.
 * That tag is what tells readers which type the stored object holds.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class ByteValue : DataValue
    {
        public ByteValue(byte value) : base(DataType.Byte, value) { }
    }

    [Serializable]
    public class SByteValue : DataValue
    {
        public SByteValue(sbyte value) : base(DataType.SByte, value) { }
    }

    [Serializable]
    public class IntValue : DataValue
    {
        public IntValue(int value) : base(DataType.Int, value) { }
    }

    [Serializable]
    public class UShortValue : DataValue
    {
        public UShortValue(ushort value) : base(DataType.UShort, value) { }
    }

    [Serializable]
    public class UIntValue : DataValue
    {
        public UIntValue(uint value) : base(DataType.UInt, value) { }
    }

    [Serializable]
    public class LongValue : DataValue
    {
        public LongValue(long value) : base(DataType.Long, value) { }
    }

    [Serializable]
    public class ULongValue : DataValue
    {
        public ULongValue(ulong value) : base(DataType.ULong, value) { }
    }

    [Serializable]
    public class FloatValue : DataValue
    {
        /// <summary>
        /// The float is stored as a float and is not widened to double, so its tag stays
        /// DataType.Float.
        /// </summary>
        public FloatValue(float value) : base(DataType.Float, value) { }
    }

    [Serializable]
    public class DoubleValue : DataValue
    {
        public DoubleValue(double value) : base(DataType.Double, value) { }
    }
}
