/*
 * Wraps an EUInfo as a DataValue tagged DataType.EngineeringUnit.
 */
using System;

namespace ralnoDex.DataTypes.DataValues
{
    [Serializable]
    public class EUInfoValue : DataValue
    {
        public EUInfoValue(EUInfo value) : base(DataType.EngineeringUnit, value) { }
    }
}
