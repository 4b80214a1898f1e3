/*
 * Wraps a string as a DataValue tagged DataType.String; a null string is passed on as it is.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class StringValue : DataValue
    {
        public StringValue(string value) : base(DataType.String, value) { }
    }
}
