using System;
using System.Collections.Generic;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The list type of the device interfaces. It is a List, so it can be passed where a List is
    /// expected.
    /// </summary>
    [Serializable]
    public class DpiList<T> : List<T>
    {
        public DpiList() { }

        public DpiList(IEnumerable<T> items) : base(items) { }
    }
}
