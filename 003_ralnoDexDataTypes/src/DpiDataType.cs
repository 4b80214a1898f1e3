using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Base of the serializable data items (ralnoDex.Core.Parameter).
    /// </summary>
    [Serializable]
    public class DpiDataType<T>
    {
    }
}
