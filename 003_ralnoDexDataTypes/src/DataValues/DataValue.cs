using System;
using System.Globalization;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// A value with its DataType. Each kind has its own subclass.
    /// </summary>
    [Serializable]
    public abstract class DataValue
    {
        protected DataValue(DataType dataType, object value)
        {
            DataType = dataType;
            Value = value;
        }

        public DataType DataType { get; private set; }

        public object Value { get; set; }

        /// <summary>
        /// Turns configuration text or a decoded device value into the value class of dataType,
        /// using invariant culture ("12.5", "true", "2020-01-31"). Returns null when the value is
        /// null, does not fit the type, or the type has no value class here; writers report a null
        /// value as Bad.
        /// </summary>
        public static DataValue GetDataValue(DataType dataType, object value)
        {
            if (dataType == DataType.Null)
            {
                return new NullValue();
            }

            if (value == null)
            {
                return null;
            }

            CultureInfo culture = CultureInfo.InvariantCulture;
            try
            {
                switch (dataType)
                {
                    case DataType.Boolean: return new BooleanValue(Convert.ToBoolean(value, culture));
                    case DataType.Byte: return new ByteValue(Convert.ToByte(value, culture));
                    case DataType.SByte: return new SByteValue(Convert.ToSByte(value, culture));
                    case DataType.Int: return new IntValue(Convert.ToInt32(value, culture));
                    case DataType.UShort: return new UShortValue(Convert.ToUInt16(value, culture));
                    case DataType.UInt: return new UIntValue(Convert.ToUInt32(value, culture));
                    case DataType.Long: return new LongValue(Convert.ToInt64(value, culture));
                    case DataType.ULong: return new ULongValue(Convert.ToUInt64(value, culture));
                    case DataType.Float: return new FloatValue(Convert.ToSingle(value, culture));
                    case DataType.Double: return new DoubleValue(Convert.ToDouble(value, culture));
                    case DataType.String: return new StringValue(Convert.ToString(value, culture));
                    case DataType.DateTime: return new DateTimeValue(Convert.ToDateTime(value, culture));
                }
            }
            catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException)
            {
            }

            return null;
        }
    }
}
