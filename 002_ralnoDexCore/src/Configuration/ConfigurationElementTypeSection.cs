/*
 * Parses a section whose body is a list of add elements, each describing a type definition, into a
 * tree of ElementTypeDefinition objects under this section. Process registers the section with the
 * configuration when no section of that name exists, records the reader depth, and then calls
 * ProcessDataItems. That method reads to the end of the reader and copies the
 * ConfigXMLField-marked attributes onto each new element. It then resolves the type name through
 * the configuration's type loader and uses reader depth to pick the parent among the elements
 * already placed.
 */
using System;
using System.Diagnostics;
using System.Reflection;
using ralnoDex.Core.Util; 
namespace ralnoDex.Core.Configuration
{
    public class ConfigurationElementTypeSection:Section
    {
        public ConfigurationElementTypeSection(string name,IConfiguration configuration,Log.ILogger logger):base(name,configuration,logger)
        {
            _Log = logger; 
        }

        private void ProcessDataItems(IConfigurationElement parentConfigElement,ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(parentConfigElement, "parentConfigElement");
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");

            if(parentConfigElement == null || configXmlReader == null)
            {
                _Log.Error("ConfigurationElementTypeSection :: ProcessDataItems : Failed to process data Items, argument is null", Log.LogType.Application);                
                return;
            }

            // Reading goes on until the reader is exhausted, so any later XML in the same reader
            // is consumed here as well.
            while (configXmlReader.Read())
            {
                if (configXmlReader.IsStartElement() && configXmlReader.Name == "add")
                {
                    string typeOf = configXmlReader.GetAttribute("typeof");

                    // Only add elements whose typeof is "type" are built. Any other value,
                    // including a missing attribute, is logged and skipped.
                    if (!"type".Equals(typeOf))
                    {
                        Debug.Assert(false, "Invalid type for property");                        
                        _Log.Error(string.Format("ConfigurationElementTypeSection :: ProcessDataItems : Failed to process the data item for the type {0} ", typeOf), Log.LogType.Application);
                    }
                    else
                    {
                        ElementTypeDefinition configElement = new ElementTypeDefinition();
                        //set parent to this new config element                        
                        configElement.Parent = parentConfigElement;

                        Type type = configElement.GetType();
                        if(type != null)
                        {
                            // Each public property carrying ConfigXMLField is filled from the XML
                            // attribute it names. Missing or empty attributes leave the
                            // constructor's defaults in place.
                            PropertyInfo[] properties = type.GetProperties();
                            if(properties != null)
                            {
                                foreach (PropertyInfo propertyInfo in properties)
                                {
                                    object[] objectAttributes =  propertyInfo.GetCustomAttributes(typeof(ConfigXMLFieldAttribute),false);
                                    ConfigXMLFieldAttribute[] configXMLFieldAttributes = objectAttributes as ConfigXMLFieldAttribute[];
                                    if (configXMLFieldAttributes != null && configXMLFieldAttributes.Length != 0)
                                    {
                                        string name = configXMLFieldAttributes[0].Name;
                                        string attribute= configXmlReader.GetAttribute(name);
                                        // Convert.ChangeType with the invariant culture turns
                                        // insertAtEnd="true" into a bool. An unparsable value such
                                        // as "yes" throws, and nothing here catches it.
                                        if(!string.IsNullOrEmpty( attribute))
                                        {
                                            // Converted to the property's type (the insertAt* flags are bool).
                                            propertyInfo.SetValue(configElement, Convert.ChangeType(attribute, propertyInfo.PropertyType, System.Globalization.CultureInfo.InvariantCulture), null);
                                        }
                                    }
                                }
                            }
                        }

                        bool isTypeLoaderValid = _Configuration != null && _Configuration.TypeLoader != null;
                        if(isTypeLoaderValid)
                        {
                            // The resolved Type is stored next to the type name read from the
                            // attribute.
                            configElement.TargetType = _Configuration.TypeLoader.LoadType(configElement.Type);
                        }
                        else
                        {
                            _Log.Error(string.Format("ConfigurationElementTypeSection::ProcessDataItems: Failed to set target type for the data item {0}. Configuration or Typeloader are null",configElement.Name), Log.LogType.Application);                         
                        }
                        
                        // This is the reader depth of the add element, which can be compared with
                        // the section's own depth set in Process.
                        configElement.Depth = configXmlReader.Depth;

                        //Update parent until depth is met
                        //this will take care of bubbling up the input data items.
                        //parent is added here, if depth is less , else sibling is added.
                        while (parentConfigElement != null && !(parentConfigElement.Depth < configElement.Depth))
                        {
                            // Example: with the section at depth 1, a first add at depth 2 goes
                            // under the section and becomes the parent. A nested add at depth 3
                            // goes under that element. A following add at depth 2 climbs past the
                            // depth-2 element to the section and becomes its sibling.
                            parentConfigElement = parentConfigElement.Parent;
                        }

                        // An earlier item with the same name under the chosen parent is removed
                        // first, so AddElement sees no duplicate and the new definition starts
                        // without the old one's children.
                        if (parentConfigElement.ContainsElement(configElement.Name))
                        {
                            parentConfigElement.RemoveElement(configElement.Name);                             
                        }

                        parentConfigElement.AddElement(configElement);
                        
                        // The new element becomes the candidate parent for the next item, which is
                        // how nesting is detected.
                        parentConfigElement = configElement;
                    }
                }

            }
        }
 
        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            Section element = null;
            if (configXmlReader == null)
            {                
                _Log.Error("ConfigurationElementTypeSection :: Process : Failed to process, argument is null",Log.LogType.Application);
                return;
            }
            if (_Configuration == null)
            {
                _Log.Error("ConfigurationElementTypeSection :: Process : Failed to process the file, Configuration is null", Log.LogType.Application);                
                return;
            }
            // A section already registered under this name is kept, and this instance is not
            // added. Data items are still read into this instance.
            if (_Configuration.HasSection(Name))
            {
                element = _Configuration.GetSection(Name);
            }
            else
            {

                element = this;
                bool bSectionAdded = _Configuration.AddSection(element);
                if (!bSectionAdded)
                {
                    _Log.Error(string.Format("ConfigurationElementTypeSection :: Process : Failed to add section {0} to configuration", element.Name), Log.LogType.Application);
                }
            }
                        
            // Depth must be set before ProcessDataItems, because the parent-climbing loop compares
            // item depths against it.
            Depth = configXmlReader.Depth;
            ProcessDataItems(this, configXmlReader);
        }
    }
}
