/*
 * Wraps one EnumEntry as an Enumerator DataValue, whose typed Value reads and writes the object
 * stored in the base.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// One enumeration entry; Value is typed here.
    /// </summary>
    [Serializable]
    public class EnumValue : DataValue
    {
        public EnumValue() : base(DataType.Enumerator, null) { }

        public EnumValue(EnumEntry value) : base(DataType.Enumerator, value) { }

        public new EnumEntry Value
        {
            // Null passes this cast; a non-EnumEntry object set through the base Value throws
            // InvalidCastException here.
            get { return (EnumEntry)base.Value; }
            set { base.Value = value; }
        }
    }
}
