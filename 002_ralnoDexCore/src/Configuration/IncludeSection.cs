/*
 * Handles a section that lists other configuration files, passing the path attribute of each
 * include element to the configuration's Load. Each load runs to completion before the next
 * include is read, so the included files are processed in document order.
 */
using ralnoDex.Core.Util;
namespace ralnoDex.Core.Configuration
{
    public class IncludeSection:Section
    {
        public IncludeSection(string name,IConfiguration configuration,Log.ILogger logger):base(name,configuration,logger)
        {}

        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

            if (configXmlReader == null)
            {
                _Log.Error("IncludeSection :: Process : Failed to process, Argument is null",Log.LogType.Application);
                return;
            }
            if (_Configuration != null)
            {
                while (configXmlReader.Read())
                {
                    if (configXmlReader.IsStartElement() && configXmlReader.Name == "include")
                    {
                        // A missing path attribute yields null, which is passed on to Load
                        // unchanged.
                        string filepath = configXmlReader.GetAttribute("path");
                        _Configuration.Load(filepath);                        
                    }
                }
            }
            else
            {
                _Log.Error("IncludeSection :: Process : _Configuration is null, Failed to load the Section.",Log.LogType.Application);
            }
        }
    }
}
