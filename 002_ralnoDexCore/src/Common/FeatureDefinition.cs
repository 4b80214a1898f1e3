using System;
using ralnoDex.Core.Configuration;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// FeatureDefinition is used to group the feature specific configuration information
    /// like for PidFactoryScreen, the variables that need to be read and written to support the PID
    /// functionality etc.
    /// </summary>
    [Serializable]
    public class FeatureDefinition : ConfigurationElement
    {
        /// <summary>
        /// No default is set, so this stays null when the XML leaves instanceType out.
        /// </summary>
        [ConfigXMLField("instanceType")]
        public string InstanceType { get; set; }
    }
}
