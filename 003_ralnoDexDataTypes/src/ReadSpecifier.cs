using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Names one item to read. The attribute read is the Value unless set otherwise.
    /// </summary>
    [Serializable]
    public class ReadSpecifier
    {
        public ReadSpecifier()
        {
            AttributeType = AttributeType.Value;
        }

        public ReadSpecifier(string name) : this()
        {
            Name = name;
        }

        public string Name { get; set; }

        public AttributeType AttributeType { get; set; }

        public DpiArrayIndexRange ArrayIndexRange { get; set; }
    }
}
