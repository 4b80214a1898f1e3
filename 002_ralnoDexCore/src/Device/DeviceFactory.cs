/*
 * Builds a DeviceModel for one named device type. It creates a logger, a DPI container, a package
 * and a type loader, and registers them in the container. It then loads the package, parses its
 * DeviceRegistry.xml and picks the device type by name. Next it loads that type's FDA
 * configuration and picks a culture string. The container is passed into the new model. A failed
 * package load, an empty registry, a failed parse or an unknown type name returns null, while FDA
 * and language problems are only logged.
 */
using System;
using System.IO;
using System.Reflection;
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Interfaces;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Device
{
    public class DeviceFactory
    {
        /// <summary>
        /// The cultureCode is matched as its decimal string against each Language.Code, so 1031
        /// looks for Code "1031". A null communicationChannel selects the DeviceModel constructor
        /// that takes no channel.
        /// </summary>
        public static DeviceModel CreateDeviceModel(uint cultureCode,
                                                    string deviceTypeName,
                                                    AssemblyPackageInformation packageInfo,
                                                    ICommunicationChannel communicationChannel,
                                                    IFrameUi frameUi,
                                                    IFdiDeviceModel fdideviceModel)
        {
            // CodeBase is a URI; its local path gives the directory used for logging, with no
            // "file:\" prefix left on it.
            string currentExePath = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().GetName().CodeBase).LocalPath);

            ILogger logger = new Logger("DPI", currentExePath);

            IDPIContainer container = new DPIContainer(logger);

            IDPIPackage package = new DPIPackage(packageInfo, logger);

            ITypeLoader _typeLoader = new TypeLoader(package, logger);

            // The logger and package registered here are the same instances given to the
            // constructors above. The container also registers itself, so all four objects are in
            // it before the package is loaded.
            container.RegisterInstanceWithLifetimeManager(container);
            container.RegisterInstanceWithLifetimeManager(logger);
            container.RegisterInstanceWithLifetimeManager(package);
            container.RegisterInstanceWithLifetimeManager(_typeLoader);

            bool packageLoadResult = package.Load();
            if (!packageLoadResult)
            {
                logger.Error("DeviceFactory::CreateDevice: Failed to Load the Package, return null", LogType.Application);
                return null;
            }

            string deviceRegistryContent = package.GetFileContent("DeviceRegistry.xml");
            if (string.IsNullOrEmpty(deviceRegistryContent))
            {
                logger.Error("DeviceFactory::CreateDevice:Failed to get the device registry content from the configuration, return null", LogType.Application);
                return null;
            }

            //Now we have the device registry content, lets pass to the Serializer to get the devicetype section.
            DeviceTypes deviceTypes = DeviceTypes.Serialize(deviceRegistryContent);
            // A null result from Serialize is taken to mean the registry text could not be parsed.
            if (deviceTypes == null)
            {
                logger.Error("DeviceFactory::CreateDevice:Failed to serialize the device registry configuration, return null", LogType.Application);
                return null;
            }

            //Get the selected device regitry content.
            DeviceType selecteddevType = deviceTypes.GetDeviceType(deviceTypeName);
            if (selecteddevType == null)
            {
                logger.Error($"DeviceFactory::CreateDevice:No device type definition found in Device Registry for DTM {deviceTypeName}, returning false", LogType.Application);
                return null;
            }

            // The FDA configuration is built from the device type's package info. If Load fails,
            // this is only logged, and the object is still registered and creation continues.
            FDADeviceConfiguration fdaConfiguration = new FDADeviceConfiguration(_typeLoader, logger);
            bool fdaConfiglresult = fdaConfiguration.Load(selecteddevType.PacakgeInfo.FdaConfiguration);
            if (!fdaConfiglresult)
            {
                logger.Error($"DeviceFactory::CreateDevice:Failed to Load the FDADeviceConfiguration for Device Type {deviceTypeName}", LogType.Application);
            }

            container.RegisterInstanceWithLifetimeManager<FDADeviceConfiguration>(fdaConfiguration);

            // This check only logs. Execution goes on, and the null-conditional chain below then
            // yields a null language instead of throwing.
            if (selecteddevType?.SupportedLanguages == null || selecteddevType.SupportedLanguages.Lanuguages == null)
            {
                logger.Error($"DeviceFactory::CreateDevice:Unable to get the supported language for device {deviceTypeName}, returning false", LogType.Application);
            }

            string selectedLanguage = "en-US"; //default
            // For example, cultureCode 1031 with a Language whose Code is "1031" and whose Culture
            // is "de-DE" gives "de-DE". With no match, the default "en-US" stays.
            Language supportlanguage = selecteddevType?.SupportedLanguages?.Lanuguages?.Find((L) => L.Code.Equals(cultureCode.ToString()));
            if (supportlanguage == null || supportlanguage.Culture == null)
            {
                logger.Error($"DeviceFactory::CreateDevice:Unable to get the supported language for device {deviceTypeName}, returning false", LogType.Application);
            }
            // Falls back to "en-US" when no language matches or the match has no Culture.
            selectedLanguage = supportlanguage?.Culture ?? selectedLanguage;

            DeviceModel deviceModel;
            // The constructor with a channel is used only when a channel was supplied.
            if (communicationChannel == null)
            {
                deviceModel = new DeviceModel(selecteddevType, fdideviceModel, container, selectedLanguage, frameUi);
            }
            else
            {
                deviceModel = new DeviceModel(selecteddevType, fdideviceModel, container, communicationChannel, selectedLanguage, frameUi);
            }


            if (deviceModel == null)
            {
                logger.Error($"DeviceFactory::CreateDevice:Failed to create the deviceModel for device Type {deviceTypeName}", LogType.Application);
                return null;
            }

            // The model is returned even when the FDA configuration or the language lookup failed
            // above.
            return deviceModel;
        }
    }
}
