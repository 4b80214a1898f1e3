using System;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Names one item to write and the value to write.
    /// </summary>
    [Serializable]
    public class WriteSpecifier
    {
        public WriteSpecifier() { }

        public WriteSpecifier(string name, DataValue value)
        {
            Name = name;
            Value = value;
        }

        public string Name { get; set; }

        public DataValue Value { get; set; }

        public DpiArrayIndexRange ArrayIndexRange { get; set; }
    }
}
