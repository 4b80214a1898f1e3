/*
 * Wraps one DataValue that DataSource keeps per parameter name in its read cache.
 */
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.Core.Cache
{
    /// <summary>
    /// A cached parameter value.
    /// </summary>
    public class CacheParameter
    {
        public CacheParameter(DataValue value)
        {
            Value = value;
        }

        public DataValue Value { get; private set; }
    }
}
