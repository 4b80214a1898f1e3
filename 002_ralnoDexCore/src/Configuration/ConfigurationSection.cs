/*
 * Reads section declarations and creates a Section object for each one. For every section start
 * element it makes sure this section is registered. Then, if no section with the declared name
 * exists, it loads the class named by the type attribute through the configuration's type loader.
 * It builds that class with the name, the configuration and the logger, and adds it. Declarations
 * whose name is already registered are skipped, so the first declaration of a name wins.
 */
using System;

using ralnoDex.Core.Util; 
namespace ralnoDex.Core.Configuration
{
    public class ConfigurationSection:Section
    {
        public ConfigurationSection(string name,IConfiguration configuration,Log.ILogger logger):base(name,configuration,logger)
        {
            _Log = logger; 
        }

        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            if (configXmlReader == null)
            {
                _Log.Error("ConfigurationSection :: Process : Failed to process, argument is null",Log.LogType.Application);
                return;
            }
            while (configXmlReader.Read())
            {
                if (configXmlReader.IsStartElement() && configXmlReader.Name == "section")
                {
                    string name = configXmlReader.GetAttribute("name");
                    string type = configXmlReader.GetAttribute("type");
                    Section configurationSection=null;
                    if(_Configuration == null)
                    {
                        _Log.Error("ConfigurationSection :: Process : Load Configuration is null", Log.LogType.Application);                        
                        return;
                    }
                    // This check runs once per section element. After the first pass this section
                    // is registered, unless AddSection refused it.
                    if (_Configuration.HasSection(Name))
                    {
                        configurationSection = _Configuration.GetSection(Name);
                    }
                    else
                    {

                        configurationSection = this;
                        bool bSectionAdded = _Configuration.AddSection(configurationSection);
                        if (!bSectionAdded)
                        {
                            _Log.Error(string.Format("ConfigurationSection :: Process : Failed to add section {0} to configuration",configurationSection.Name), Log.LogType.Application);
                        }
                    }

                    //create each section here.
                    if (!_Configuration.HasSection(name))
                    {
                        if (_Configuration.TypeLoader != null)
                        {
                            // The lookup above uses the declared name attribute, not this
                            // section's own Name.
                            Type sectionType = _Configuration.TypeLoader.LoadType(type);
                            if (sectionType == null)
                            {
                                _Log.Error(string.Format("ConfigurationSection :: Process : Failed to load Class Type for the Type {0}", type), Log.LogType.Application);
                                // A type that cannot be loaded ends the whole pass, so later
                                // section declarations in the reader are not processed.
                                return;
                            }
                            try
                            {
                                // The class needs a public constructor taking a string, an
                                // IConfiguration and an ILogger, in that order, as the Section
                                // subclasses here do. A type that is not a Section gives null from
                                // the as-cast and is skipped without a log entry.
                                Section section = Activator.CreateInstance(sectionType, name, _Configuration,_Log) as Section;
                                if (section != null)
                                {
                                    bool bSectionAdded = _Configuration.AddSection(section);
                                    if(!bSectionAdded)
                                    {
                                        _Log.Error(string.Format("ConfigurationSection :: Process : Failed to add section {0} to configuration",section.Name), Log.LogType.Application);
                                    }
                                }
                            }
                            catch (Exception e)
                            {
                                // Constructor failures, including a missing matching constructor,
                                // are logged, and the loop goes on to the next declaration.
                                _Log.Exception("Failed to create instance for section ", e, Log.LogType.Application);
                            }
                        }
                        else
                        {
                            _Log.Error(string.Format("ConfigurationSection :: Process : Failed to load type, Type loader is null for the Configuration {0}",_Configuration),  Log.LogType.Application);
                        }
                    }
                }
            }
        }
    }
}
