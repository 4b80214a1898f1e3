using System.Diagnostics.CodeAnalysis;
using ralnoDex.Core.Configuration;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Interfaces
{
    /// <summary>
    /// Maps configured items and operations to named commands and to the parameter lists their
    /// transactions use. A name lookup is two steps: GetCommandNameByItem returns an empty string,
    /// not null, when nothing matches, so check for that before passing the result to GetCommand.
    /// Request and reply parameters are read from the same transaction element, one list for each
    /// direction.
    /// </summary>
    public interface ICommandConfiguration
    {
        /// <summary>
        /// Gets the command to be executed given its name. 
        /// </summary>
        /// <param name="commandName">The command name.</param>
        ICommand GetCommand(string commandName);

        /// <summary>
        /// Given an item name and operation, gets the command name that this operation should execute.
        /// If there is no data that matches the parameters an empty string is returned.
        /// </summary>
        /// <param name="itemName">Name of the item.</param>
        /// <param name="operation">The operation.</param>
        /// <returns>
        /// The command name.
        /// </returns>
        string GetCommandNameByItem(string itemName, Operations operation);

        /// <summary>
        /// Gets the list of request parameters that the specified transaction needs.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <returns>Gets the list.</returns>
        DpiList<Parameter> GetRequestParameters(IConfigurationElement transaction);
        
        /// <summary>
        /// Gets the list of the reply parameters that the transaction provides.
        /// </summary>
        /// <param name="transaction">The transaction.</param>
        /// <returns>Gets the list.</returns>
        DpiList<Parameter> GetReplyParameters(IConfigurationElement transaction);

        /// <summary>
        /// Gets the list of parameters that describes a configuration of a device.
        /// </summary>
        /// <returns>The list of parameters.</returns>
        DpiList<ReadSpecifier> GetDeviceConfigurationParameters();
    }
}
