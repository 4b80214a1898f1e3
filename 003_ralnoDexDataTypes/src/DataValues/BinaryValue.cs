using System;

namespace ralnoDex.DataTypes.DataValues
{
    /// <summary>
    /// Raw bytes; Value is typed here.
    /// </summary>
    [Serializable]
    public class BinaryValue : DataValue
    {
        public BinaryValue(byte[] value) : base(DataType.Binary, value) { }

        public new byte[] Value
        {
            get { return (byte[])base.Value; }
            set { base.Value = value; }
        }
    }
}
