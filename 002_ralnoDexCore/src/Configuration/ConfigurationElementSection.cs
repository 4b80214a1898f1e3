/*
 * Builds a tree of configuration elements from the XML below a section tag in one forward pass of
 * the reader. Process takes each start element deeper than the section, creates its node through
 * CreateElement, fills it through SetProperties, then hangs it under the nearest earlier node of
 * smaller depth. The section itself is the root of the tree. SetProperties is static and takes its
 * logger as an argument, so it needs no section instance.
 */
using System;
using System.Globalization;
using System.Reflection;
using ralnoDex.Core.Util;

namespace ralnoDex.Core.Configuration
{
    /// <summary>
    /// Section that turns every element below it into a definition node. The node class is the
    /// typeSection entry named by the tag (plain ConfigurationElement when there is none), each
    /// [ConfigXMLField] property is read from its attribute, and nesting follows XML depth.
    /// </summary>
    public class ConfigurationElementSection : Section
    {
        public ConfigurationElementSection(string name, IConfiguration configuration, Log.ILogger logger) : base(name, configuration, logger)
        {
        }

        public override void Process(ConfigXmlReader configXmlReader)
        {
            Guard.ArgumentNotNull(configXmlReader, "configXmlReader");
            Configuration configuration = _Configuration as Configuration;
            if (configXmlReader == null || configuration == null)
            {
                _Log.Error("ConfigurationElementSection :: Process : Failed to process, reader or configuration is null", Log.LogType.Application);
                return;
            }

            // The section's depth is the baseline: start tags at this depth or shallower are
            // skipped, and because the section is the root, every deeper element finds a parent.
            Depth = configXmlReader.Depth;
            // Holds the most recently attached node; together with the Parent links it acts as the
            // stack of open ancestors.
            IConfigurationElement parentConfigElement = this;
            while (configXmlReader.Read())
            {
                // The section's own tag is the element at the section depth.
                if (!configXmlReader.IsStartElement() || configXmlReader.Depth <= Depth)
                {
                    continue;
                }

                // The node is created before SetProperties so that the properties of the concrete
                // class are filled too.
                ConfigurationElement configElement = CreateElement(configuration, configXmlReader.Name);
                SetProperties(configElement, configXmlReader, _Log);
                // Without a name attribute the node is named after its tag.
                if (string.IsNullOrEmpty(configElement.Name))
                {
                    configElement.Name = configXmlReader.Name;
                }
                configElement.Depth = configXmlReader.Depth;
                // Initialize runs after the properties, name and depth are set, but before the
                // node has a parent.
                configElement.Initialize();

                // Walks up until a node of smaller depth is found. Example: section at depth 1,
                // then a at 2, b at 3, c at 2. For c the walk goes b(3), then a(2), then the
                // section(1), so c becomes a sibling of a.
                while (parentConfigElement != null && !(parentConfigElement.Depth < configElement.Depth))
                {
                    parentConfigElement = parentConfigElement.Parent;
                }
                configElement.Parent = parentConfigElement;
                parentConfigElement.AddElement(configElement);
                // The new node becomes the first candidate parent for the next element.
                parentConfigElement = configElement;
            }
        }

        private ConfigurationElement CreateElement(Configuration configuration, string tag)
        {
            Type type = configuration.GetConfigElementType(tag);
            if (type != null)
            {
                try
                {
                    // A registered type that is not a ConfigurationElement gives null here, and a
                    // plain ConfigurationElement is used instead.
                    ConfigurationElement element = Activator.CreateInstance(type) as ConfigurationElement;
                    if (element != null)
                    {
                        return element;
                    }
                }
                catch (Exception e)
                {
                    _Log.Exception(string.Format("ConfigurationElementSection :: CreateElement : Failed to create {0}", type), e, Log.LogType.Application);
                }
            }
            // An unknown tag, a failed creation and an incompatible type all end in a generic
            // node, so parsing goes on.
            return new ConfigurationElement();
        }

        /// <summary>
        /// Sets every [ConfigXMLField] property whose attribute is present and not empty, converted
        /// to the property's type. A value that does not convert is logged and the property kept.
        /// </summary>
        internal static void SetProperties(object element, ConfigXmlReader reader, Log.ILogger logger)
        {
            foreach (PropertyInfo propertyInfo in element.GetType().GetProperties())
            {
                ConfigXMLFieldAttribute[] fields = propertyInfo.GetCustomAttributes(typeof(ConfigXMLFieldAttribute), false) as ConfigXMLFieldAttribute[];
                // Read-only properties and properties without the attribute are skipped, and only
                // the first attribute is used.
                if (fields == null || fields.Length == 0 || !propertyInfo.CanWrite)
                {
                    continue;
                }
                string attribute = reader.GetAttribute(fields[0].Name);
                // A missing or empty attribute leaves the property at its current value.
                if (string.IsNullOrEmpty(attribute))
                {
                    continue;
                }
                try
                {
                    // The invariant culture makes "1.5" parse as one and a half for a double,
                    // whatever the machine's culture is. String properties get the text unchanged.
                    propertyInfo.SetValue(element, Convert.ChangeType(attribute, propertyInfo.PropertyType, CultureInfo.InvariantCulture), null);
                }
                catch (Exception e) when (e is FormatException || e is OverflowException || e is InvalidCastException)
                {
                    // Only conversion failures are caught here, and the property keeps its current
                    // value. Any other exception propagates out of Process.
                    logger.Error(string.Format("ConfigurationElementSection :: SetProperties : Invalid value '{0}' for {1} of {2}", attribute, fields[0].Name, reader.Name), Log.LogType.Application);
                }
            }
        }
    }
}
