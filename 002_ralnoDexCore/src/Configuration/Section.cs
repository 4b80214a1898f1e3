/*
 * Abstract base for configuration sections: a named element that keeps the owning configuration
 * and a logger, and parses its own XML in Process.
 */
using System;

namespace ralnoDex.Core.Configuration
{
    public abstract class Section : ConfigurationElement
    {
        [NonSerialized]
        protected IConfiguration _Configuration;

        public abstract void Process(ConfigXmlReader reader);

        [NonSerialized]
        protected Log.ILogger _Log = null;

        public Section(string name,IConfiguration configuration,Log.ILogger logger):base(name)
        {
            _Log = logger;
            _Configuration = configuration;
        }
    }
}
