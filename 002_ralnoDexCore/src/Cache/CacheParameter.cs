using System;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.Core.Cache
{
    /// <summary>
    /// A cached parameter value with the time it was stored and its max age.
    /// </summary>
    public class CacheParameter
    {
        public CacheParameter(DataValue value, TimeSpan maxAge)
        {
            Value = value;
            MaxAge = maxAge;
            Timestamp = DateTime.Now;
        }

        public DataValue Value { get; private set; }

        public TimeSpan MaxAge { get; private set; }

        public DateTime Timestamp { get; private set; }

        /// <summary>
        /// True once the value is older than MaxAge.
        /// </summary>
        public bool IsExpired
        {
            get { return DateTime.Now - Timestamp > MaxAge; }
        }
    }
}
