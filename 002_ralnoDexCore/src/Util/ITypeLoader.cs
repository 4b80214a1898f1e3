using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace ralnoDex.Core.Util
{
    /// <summary>
    /// Loads types from the package currently in use.
    /// </summary>
    [SuppressMessage("Microsoft.Naming", "CA1716:IdentifiersShouldNotMatchKeywords", MessageId = "package")]
    public interface ITypeLoader
    {
        /// <summary>
        /// Gets the package currently used by the loader.
        /// </summary>
        IDPIPackage Package { get; }

        /// <summary>
        /// Loads the type specified by the path.
        /// </summary>
        /// <param name="path">The path.</param>
        /// <returns></returns>
        Type LoadType(string path);
    }
}
