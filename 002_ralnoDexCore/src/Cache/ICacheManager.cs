using System.Collections.Generic;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.Core.Cache
{
    /// <summary>
    /// Cache of parameter values. Setting a parameter returns false when it is
    /// not updated, and the clear overloads drop either everything or just the listed names.
    /// </summary>
    public interface ICacheManager
    {
        /// <summary>
        /// Used to get the cache parameter value for the corresponding parameter name 
        /// </summary>
        /// <param name="name">Parameter name to get the values of the parameter</param>
        /// <returns>Cache Parameter for the corresponding parameter in the cache</returns>
        CacheParameter GetCacheParameter(string name);

        /// <summary>
        /// Used to the update the cache parameter 
        /// </summary>
        /// <param name="name">Parameter name where its value needs to be updated</param>
        /// <param name="value">Value to be updated </param>
        /// <returns>True if the Cache Parameter is updated, else false</returns>
        bool SetCacheParameter(string name, DataValue value);

        /// <summary>
        /// To clear the cache
        /// </summary>
        void ClearCache();

        /// <summary>
        /// To clear the cached parameters based on the list of parameters passed
        /// </summary>
        /// <param name="parameters">list of parameters to be cleared</param>
        void ClearCache(List<string> parameters);
    }
}
