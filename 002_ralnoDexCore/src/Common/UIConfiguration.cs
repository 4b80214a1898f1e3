using ralnoDex.Core.Log;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// The package's UI configuration (layouts, controls, menus), loaded like the FDA configuration.
    /// </summary>
    public class UIConfiguration : Configuration.Configuration
    {
        public UIConfiguration(ITypeLoader typeLoader, ILogger logger) : base(typeLoader, logger)
        {
        }
    }
}
