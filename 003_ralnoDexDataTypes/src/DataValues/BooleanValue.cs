/*
 * Wraps a bool as a DataValue tagged DataType.Boolean.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class BooleanValue : DataValue
    {
        /// <summary>
        /// GetDataValue builds this from invariant text such as "true".
        /// </summary>
        public BooleanValue(bool value) : base(DataType.Boolean, value) { }
    }
}
