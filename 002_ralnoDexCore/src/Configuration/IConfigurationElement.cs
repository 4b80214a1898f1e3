using System;

namespace ralnoDex.Core.Configuration
{
    /// <summary>
    /// A node in the configuration tree. Children are read-only from outside and change only
    /// through the Add, Insert and Remove methods.
    /// </summary>
    public interface IConfigurationElement : IDisposable
    {
        string Name { get; }
        ReadOnlyObservableConfigurationElementCollection Children { get; }
        /// <summary>
        /// Parent and Depth are settable, so whoever moves an element must keep them consistent
        /// with its position in the tree.
        /// </summary>
        IConfigurationElement Parent { get; set; }
        int Depth { get; set; }
        /// <summary>
        /// The Insert* members say where a merged element goes among its siblings: before or after
        /// a named sibling, first, or last.
        /// </summary>
        string TypeOf { get; set; }
        string InsertBefore { get; set; }
        string InsertAfter { get; set; }
        bool InsertAtBeginning { get; set; }
        bool InsertAtEnd { get; set; }

        /// <summary>
        /// This method returns ConfigurationElement child by its name.
        /// </summary>
        /// <param name="elementName">Name of ConfigurationElement which suppose to be returned.</param>
        /// <returns>ConfigurationElement which got by its name or null if container doesn't contain that element.</returns>
        IConfigurationElement GetElement(string elementName);

        /// <summary>
        /// This method checks is current ConfigurationElement contains specific child by its name.
        /// </summary>
        /// <param name="elementName">Name of ConfigurationElement which suppose to be checked.</param>
        /// <returns><see langword="true"/> if current ConfigurationElement contains element with specific name, otherwise <see langword="false"/>.</returns>
        bool ContainsElement(string elementName);

        /// <summary>
        /// This method removes specific ConfigurationElement from current one.
        /// </summary>
        /// <param name="elementName">Name of ConfigurationElement which is suppose to be removed from container.</param>
        /// <returns><see langword="true"/> if the container did contain specific ConfigurationElement, otherwise <see langword="false"/>.</returns>
        /// <exception cref="InvalidConfigurationElementParamException">If <paramref name="elementName"/> parameter is null.</exception>
        bool RemoveElement(string elementName);

        /// <summary>
        /// This method removes specific ConfigurationElement from current one.
        /// </summary>
        /// <param name="configElement">ConfigurationElement which is suppose to be removed from container.</param>
        /// <returns><see langword="true"/> if the container did contain specific ConfigurationElement, otherwise <see langword="false"/>.</returns>
        /// <exception cref="InvalidConfigurationElementParamException">If <paramref name="configElement"/> parameter is null.</exception>
        bool RemoveElement(IConfigurationElement configElement);

        /// <summary>
        /// This method adds new ConfigurationElement into current one.
        /// </summary>
        /// <param name="configElement">ConfigurationElement which suppose to be added into container.</param>
        /// <returns><see langword="true"/> if the container did add new ConfigurationElement, otherwise <see langword="false"/>.</returns>
        /// <exception cref="InvalidConfigurationElementParamException">If <paramref name="configElement"/> parameter is null.</exception>
        /// <exception cref="DuplicateConfigurationElementException">If current ConfigurationElement already contains ConfigurationElement with specific name.</exception>
        bool AddElement(IConfigurationElement configElement);

        /// <summary>
        /// This method adds new ConfigurationElement into current one on specific index.
        /// </summary>
        /// <param name="index">Index on which new ConfigurationElement suppose to be placed.</param>
        /// <param name="configElement">ConfigurationElement which suppose to be added into container.</param>
        /// <returns><see langword="true"/> if the container did add new ConfigurationElement, otherwise <see langword="false"/>.</returns>
        /// <exception cref="IndexOutOfRangeException">If <paramref name="index"/> parameter is out of ConfigurationElements range.</exception>
        /// <exception cref="InvalidConfigurationElementParamException">If <paramref name="configElement"/> parameter is null.</exception>
        /// <exception cref="DuplicateConfigurationElementException">If current ConfigurationElement already contains ConfigurationElement with specific name.</exception>
        bool InsertElement(int index, IConfigurationElement configElement);

        /// <summary>
        /// This method removes ConfigurationElement from current one on specific index.
        /// </summary>
        /// <param name="position">Index of ConfigurationElement which suppose to be removed.</param>
        /// <returns><see langword="true"/> if the container did contain specific ConfigurationElement, otherwise <see langword="false"/>.</returns>
        /// <exception cref="IndexOutOfRangeException">If <paramref name="position"/> parameter is out of ConfigurationElements range.</exception>
        bool RemoveElement(int position);

        /// <summary>
        /// This method gets innner ConfigurationElements quantity.
        /// </summary>
        /// <returns>Innner ConfigurationElements quantity.</returns>
        int GetElementCount();
    }
}
