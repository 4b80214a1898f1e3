using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// One entry of an enumeration: its index and its label.
    /// </summary>
    [Serializable]
    public class EnumEntry
    {
        public EnumEntry(int index, LocalizedText label)
        {
            Index = index;
            Label = label;
        }

        public int Index { get; set; }

        public LocalizedText Label { get; set; }
    }
}
