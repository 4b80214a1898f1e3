using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The device registry (DeviceRegistry.xml) of a device package:
    /// &lt;DeviceTypes&gt;&lt;DeviceType name=".."&gt;...&lt;/DeviceType&gt;&lt;/DeviceTypes&gt;.
    /// </summary>
    [Serializable]
    [XmlRoot("DeviceTypes")]
    public class DeviceTypes
    {
        [XmlElement("DeviceType")]
        public List<DeviceType> Types { get; set; } = new List<DeviceType>();

        /// <summary>
        /// Reads the registry from its XML text; null when the text is not a registry.
        /// </summary>
        public static DeviceTypes Serialize(string xml)
        {
            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return new XmlSerializer(typeof(DeviceTypes)).Deserialize(reader) as DeviceTypes;
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// The device type with this name, or null.
        /// </summary>
        public DeviceType GetDeviceType(string deviceTypeName)
        {
            return Types.Find(T => T.Name == deviceTypeName);
        }
    }
}
