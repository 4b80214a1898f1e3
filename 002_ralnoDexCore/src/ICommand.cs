using System;
using ralnoDex.Core.Configuration;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;

namespace ralnoDex.Core
{
    /// <summary>
    /// A device command that packs variables into request bytes and unpacks the device's response.
    /// </summary>
    public interface ICommand : IDisposable
    {
        /// <summary>
        /// Gets or sets the Name
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Pack to byte format using FDA Variables and its Definition based on command.
        /// </summary>
        /// <param name="configurationElement">ConfigurationElement defines the command reference element in PluginConfig.xml file.</param>
        /// <param name="readSpecifiers">ReadSpecifiers contains the variable name(i.e. id), length of the item and flag specifies it is live variable from FDA side.</param>
        /// <returns>It returns byte array after packing, it would use in command request to device.</returns>
        byte[] Pack(IConfigurationElement configurationElement, DpiList<ReadSpecifier> readSpecifiers);

        /// <summary>
        /// Pack to byte format using FDA Variables and its Definition based on command.
        /// </summary>
        /// <param name="configurationElement">ConfigurationElement defines the command reference element in PluginConfig.xml file.</param>
        /// <param name="writeSpecifiers">ReadSpecifiers contains the variable name(i.e. id), value to write and flag specifies it is live variable from FDA side.</param>
        /// <returns>It returns byte array after packing, it would use in command request to device.</returns>
        byte[] Pack(IConfigurationElement configurationElement, DpiList<WriteSpecifier> writeSpecifiers);

        /// <summary>
        /// Unpack and update the FDA variables based on command according to the definition.
        /// </summary>
        /// <param name="response">Response returned from device.</param>
        /// <param name="responseParameter">List of response parameters returned from device.</param>
        /// <param name="errorCode">The error code of the response.</param>
        /// <param name="errorInfo">The error info of the response.</param>
        /// <returns>Returns StatusCode and also writes the error code and info in logger.</returns>
        StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> responseParameter, out string errorCode, out string errorInfo);
    }
}
