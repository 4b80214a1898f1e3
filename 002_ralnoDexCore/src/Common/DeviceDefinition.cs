/*
 * Describes one device as a configuration element. Scalar attributes such as vendor, versions,
 * serial number and image path are properties tagged with ConfigXMLField names. The nested
 * DataSources, SupportedLanguages, VariableConfiguration and UIConfiguration children are looked
 * up by element name each time they are read. Every child accessor checks ContainsElement before
 * GetElement and casts with as, so it returns null both when the child is missing and when it is
 * of another type. GetDataSource builds on the DataSources accessor to find one named data source.
 */
using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    [Serializable]
    public class DeviceDefinition : ConfigurationElement
    {
        /// <summary>
        /// A new instance starts with IsSimulation set to true, so it counts as a simulation unless
        /// the value is later set to false.
        /// </summary>
        public DeviceDefinition()
        {
            this.IsSimulation = true;
        }
        /// <summary>
        /// Gets the device type attribute type and returns its value
        /// </summary>
        [ConfigXMLField("deviceType")]
        public string DeviceType { get; set; }

        [ConfigXMLField("simulation")]
        public bool IsSimulation { get; set; }

        [ConfigXMLField("minVersion")]
        public int MinVersion { get; set; }

        [ConfigXMLField("maxVersion")]
        public int MaxVersion { get; set; }

        [ConfigXMLField("version")]
        public string Version { get; set; }

        [ConfigXMLField("vendorCode")]
        public string VendorCode { get; set; }

        [ConfigXMLField("deviceTypeCode")]
        public string DeviceTypeCode { get; set; }

        [ConfigXMLField("vendor")]
        public string Vendor { get; set; }

        [ConfigXMLField("serialNumber")]
        public string SerialNumber { get; set; }

        [ConfigXMLField("imagePath")]
        public string ImagePath { get; set; }

        public DataSourcesDefinition DataSources
        {
            get {
                if (this.ContainsElement("DataSources")) {
                    return this.GetElement("DataSources") as DataSourcesDefinition;
                } else
                return null;
            }
        }

        public ConfigurationElement SupportedLanguages
        {
            get
            {
                if (this.ContainsElement("SupportedLanguages"))
                {
                    return this.GetElement("SupportedLanguages") as ConfigurationElement;
                }
                else
                    return null;
            }
        }


        /// <summary>
        /// Returns null when there is no DataSources child, no child with this name inside it, or a
        /// child that is not a DataSourceDefinition. Each use of DataSources below repeats the
        /// lookup by name.
        /// </summary>
        public DataSourceDefinition GetDataSource(string name)
        {
            ralnoDex.Core.Util.Guard.ArgumentNotNullOrEmptyString(name, "name");
            // DataSources is null when the element has no DataSources child, so this lookup checks
            // that the child exists first.
            if (this.DataSources != null && this.DataSources.ContainsElement(name)) return (this.DataSources.GetElement(name) as DataSourceDefinition);
            else
                return null;
        }

        public VariableConfigurationDefinition VariableConfigurationDefinition
        {
            get
            {
                if (this.ContainsElement("VariableConfiguration"))
                    return (this.GetElement("VariableConfiguration") as VariableConfigurationDefinition);
                else
                    return null;
            }
        }

        public UIConfigurationDefinition UIConfigurationDefinition
        {
            get
            {
                if (this.ContainsElement("UIConfiguration"))
                    return (this.GetElement("UIConfiguration") as UIConfigurationDefinition);
                else
                    return null;
            }
        }
    }
}
