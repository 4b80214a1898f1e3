/*
 * Keeps the bit item's index, length and register, but Size reports Length times 8, so a length of
 * 2 gives a size of 16.
 */
using System;
using System.Xml.Serialization;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class ByteItemDefinition : BitItemDefinition
    {
        public override int Size
        {
            get
            {
                return Length * 8;
            }
        }
    }
}
