using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The part of an array item to read or write, from StartIndex to EndIndex.
    /// </summary>
    [Serializable]
    public class DpiArrayIndexRange
    {
        public DpiArrayIndexRange(int startIndex, int endIndex)
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public int StartIndex { get; set; }

        public int EndIndex { get; set; }
    }
}
