/*
 * Root configuration that keeps named sections as child elements and fills them from XML files
 * read through the type loader's package. Load fetches the file text and makes sure a
 * configSections section exists. It then walks the XML and hands the inner content of each element
 * whose name matches a registered section to that section's Process method. HasSection,
 * GetSection, AddSection and RemoveSection are thin wrappers over the inherited element store, and
 * GetConfigElementType resolves an element name to a Type through the typeSection. The set of
 * loaded file names guards against loading the same file twice and is dropped on Dispose.
 */
using System;
using System.Collections.Specialized;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.Configuration
{
    public class Configuration : ConfigurationElement, IConfiguration, IDisposable
    {
        /// <summary>
        /// Gets the type loader.
        /// </summary>
        /// <value>The type loader.</value>
        public ITypeLoader TypeLoader
        {
            get { return _TypeLoader; }
        }
        // A list of already loaded configuration files. This is to avoid multiple loading of the same file.
        protected StringCollection _LoadedConfigFilesCollection = null;
        protected ILogger _Log = null;
        protected ITypeLoader _TypeLoader = null;

        /// <summary>
        /// The loaded-file list is created here, so Load can be called straight after construction.
        /// The logger is dereferenced without a null check throughout the class, so it must not be
        /// null.
        /// </summary>
        public Configuration(ITypeLoader typeLoader, ILogger logger)
        {
            _Log = logger;
            _TypeLoader = typeLoader;
            _LoadedConfigFilesCollection = new StringCollection();
            
        }

        #region Public Methods
        /// <summary>
        /// Determines whether the given section exists
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns>
        ///   <c>true</c> if the specified section name has section; otherwise, <c>false</c>.
        /// </returns>
        public bool HasSection(string sectionName)
        {
            // An empty name is logged and answered with false. Otherwise the answer is whether any
            // child element with this name exists, whether or not that child is a Section.
            bool result = false;
            if (string.IsNullOrEmpty(sectionName))
            {
                _Log.Error(String.Format("{0}", "Configuration :: HasSection : Failed to check condition for section name " + sectionName + ", Argument is null"), LogType.Application);
                return result;
            }
            result = ContainsElement(sectionName);                            
            return result;
        }

        /// <summary>
        /// Gets the section.
        /// </summary>
        /// <param name="sectionName">Name of the section.</param>
        /// <returns></returns>
        public Section GetSection(string sectionName)
        {
            // Returns null for an empty name, for a name with no child, and for a child that is
            // not a Section, since the lookup casts with as.
            Section section = null;
            if (string.IsNullOrEmpty(sectionName))
            {
                _Log.Error(string.Format("{0}{1}{2}", "Configuration :: GetSection : Failed to get section for ", sectionName, ", Argument is null"), LogType.Application);                
                return section;
            }
            section = GetElement(sectionName) as Section;          
            return section;
        }

        /// <summary>
        /// Adds the section.
        /// </summary>
        /// <param name="section">The section.</param>
        /// <returns></returns>
        public bool AddSection(Section section)
        {
            // The result is whatever AddElement reports, so a false return means the base element
            // store did not accept the section.
            Guard.ArgumentNotNull(section, "section");
            bool result = false;
            if (section == null)
            {
                _Log.Error(String.Format("{0}{1}{2}", "Configuration :: GetSection : Failed to add section for ", section?.Name, ", Argument is null"), LogType.Application);
                return result;
            }
            result = AddElement(section);          
            return result;
        }

        /// <summary>
        /// Returns false for a null section.
        /// </summary>
        public bool RemoveSection(Section section)
        {
            Guard.ArgumentNotNull(section, "section");
            bool result = false;
            if (section == null)
            {
                _Log.Error(String.Format("{0}{1}{2}", "Configuration :: RemoveSection : Failed to remove section for ", section?.Name, ", Argument is null"), LogType.Application);
                return result;
            }
            result = RemoveElement(section);           
            return result;           
        }

        /// <summary>
        /// Returns false for an empty name or a name that is not a section.
        /// </summary>
        public bool RemoveSection(string sectionName)
        {
            Guard.StringNotNullOrEmpty(sectionName, "sectionName");
            bool result = false;
            if (string.IsNullOrEmpty(sectionName))
            {
                _Log.Error(String.Format("{0}{1}{2}", "Configuration :: RemoveSection : Failed to remove section for ", sectionName, ", Argument is null"), LogType.Application);
                return result;
            }
            result = RemoveElement(sectionName);           
            return result;            
        }

        /// <summary>
        /// Loads the specified file into the DPI core configuration
        /// </summary>
        /// <param name="configResource"></param>
        public virtual bool Load(string configResource)
        {
            if (string.IsNullOrEmpty(configResource))
            {
                _Log.Error("Configuration::Load: Load failed. Configuarion filename is Empty or null", LogType.Application);
                
                return false;
            }            

            // A name seen before returns true without reading anything, so repeated Load calls for
            // the same file are harmless. The name is only recorded after a full pass, so a load
            // that failed earlier can be retried.
            if (_LoadedConfigFilesCollection.Contains(configResource))
            {
                _Log.Debug(String.Format("{0}{1}{2}", "Configuration::Load: Load is failed since the configuration file ", configResource, " is already loaded "), LogType.Application);                
                return true;
            }

            // Both the type loader and its package are required because the XML text comes from
            // Package.GetFileContent. A null or empty text is then treated as a failed load.
            if (_TypeLoader == null || TypeLoader.Package == null)
            {
                _Log.Error(string.Format("{0}{1}{2}", "Configuration::Load: Load configuration file ", configResource, " is failed. typeloader or package objects are not set to an instance of an object."), LogType.Application);                
                return false;
            }

            string xmlContent = TypeLoader.Package.GetFileContent(configResource);
            if (string.IsNullOrEmpty(xmlContent))
            {
                _Log.Error(string.Format("{0}{1}{2}", "Configuration::Load: Load configuration file ", configResource, " is failed. Unable to get the file content from the package"), LogType.Application);
                return false;
            }
            
            int lineNumber = 0;
            _Log.Debug(string.Format("{0}{1}{2}", "Configuration::Load: Begin loading the configuration file ", configResource, ""), LogType.Application);
            using (ConfigXmlReader reader = new ConfigXmlReader(xmlContent, configResource, lineNumber, _Log))
            {
                // configSections is registered before the pass so that an element of that name in
                // this file is recognised by the HasSection check below. On later loads it already
                // exists and is left as is.
                if (!HasSection("configSections"))
                {
                    ConfigurationSection configSection = new ConfigurationSection("configSections", this, _Log);
                    if (configSection != null)
                    {
                        bool bResult = AddSection(configSection);
                        if (!bResult)
                        {
                            _Log.Error(String.Format("{0}{1}{2}", "Configuration :: Load : Failed to add section ", configSection.Name, " to configuration"), LogType.Application);
                        }
                    }
                }

                // Note: read each child element and process it.                
                bool readNext = true;
                // readNext decides whether the loop advances. Normally Read moves to the next
                // node, but after a section has been processed the reader already sits on the
                // following node, so the loop examines that node without calling Read. For
                // example, with two adjacent sections A and B, calling Read after A would step
                // over B's start element.
                while (!readNext || reader.Read())
                {
                    readNext = true;
                    // Only start elements whose name is a registered section are processed; every
                    // other node is passed over without a log entry.
                    if (reader.IsStartElement() && HasSection(reader.Name))
                    {
                        string sectionName = reader.Name;
                        using (ConfigXmlReader innerReader = reader.GetInnerXmlConfigReader())
                        {
                            // A null inner reader is logged and readNext stays true, so the outer
                            // reader continues with its own Read.
                            if (innerReader != null)
                            {
                                // The reader has already moved past the section element.
                                readNext = false;
                                Section section = GetSection(sectionName);
                                if (section != null)
                                {
                                    section.Process(innerReader);
                                }
                                else
                                {
                                    _Log.Error(string.Format("{0}{1}{2}{3}{4}", "Configuration::Load: Failed to load section ", sectionName, " for the configuration file ", configResource, ""), LogType.Application);
                                }
                            }
                            else
                            {
                                _Log.Error(string.Format("{0}{1}", "Configuration::Load: Failed to load Config Xml Reader for the section ", sectionName), LogType.Application);
                            }
                        }

                    }
                }

                // The file counts as loaded after the pass even if some sections failed to
                // process, since those failures are only logged. The check at the start compares
                // against configResource, so repeat detection relies on reader.Filename matching
                // that name.
                _LoadedConfigFilesCollection.Add(reader.Filename);
            }
            
            _Log.Debug(string.Format("{0}{1}{2}", "Configuration::Load: End loading the configuration file ", configResource, ""), LogType.Application);

            xmlContent = null;
            GC.Collect();
            return true;
        }

        /// <summary>
        /// Gets the type of the config element.
        /// </summary>
        /// <param name="elementName">Name of the element.</param>
        /// <returns></returns>
        public Type GetConfigElementType(string elementName)
        {
            Type configElementType = null;
            Guard.StringNotNullOrEmpty(elementName, "elementName");
            if (string.IsNullOrEmpty(elementName))
            {
                _Log.Error("Configuration :: GetConfigElementType : Failed to get Configuration Element Type, Argument is null", LogType.Application); 
            }
            // Returns null when typeSection is missing or has no entry of this name. A missing
            // typeSection also triggers Debug.Assert, which only acts in debug builds.
            Section typeSection = GetSection(@"typeSection");
            if (typeSection == null)
            {
                _Log.Error(string.Format("{0}{1}", "Configuration :: GetConfigElementType : Failed to get Configuration Element Type, error getting typeSection for the elementName ", elementName), LogType.Application);               
                System.Diagnostics.Debug.Assert(false, elementName + "Not found");
            }
            if (typeSection != null && typeSection.ContainsElement(elementName))
            {
                ConfigurationElement element = typeSection.GetElement(elementName) as ConfigurationElement;
                // The type section loaded each entry's type when it was read; only an entry
                // without that type is loaded again.
                configElementType = (element as ElementTypeDefinition)?.TargetType ?? TypeLoader.LoadType(element.Type);
            }
            return configElementType;
        }
        #endregion

        #region Protected Methods
        /// <summary>
        /// Clears and releases the list of loaded file names before the base disposal. Afterwards
        /// the list is null, so Load must not be called on a disposed configuration.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose of managed objects
                if (_LoadedConfigFilesCollection != null)
                {
                    _LoadedConfigFilesCollection.Clear();
                    _LoadedConfigFilesCollection = null;
                }
            }

            base.Dispose(disposing);
        }
        #endregion Protected Methods
    }
}
