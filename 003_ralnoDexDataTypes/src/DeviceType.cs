using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// One device type of the registry:
    /// &lt;DeviceType name=".."&gt;
    ///   &lt;PackageInfo fdaConfiguration=".." uiConfiguration=".." resourceDictionary=".." protocolConfiguration=".."/&gt;
    ///   &lt;DataSources&gt;&lt;DataSource name="online" type="Namespace.Type, Assembly"/&gt;&lt;/DataSources&gt;
    ///   &lt;SupportedLanguages&gt;&lt;Language code="1033" culture="en-US"/&gt;&lt;/SupportedLanguages&gt;
    /// &lt;/DeviceType&gt;
    /// The file names are names of files in the package.
    /// </summary>
    [Serializable]
    public class DeviceType
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlElement("PackageInfo")]
        public PackageInfo PacakgeInfo { get; set; }

        [XmlElement("DataSources")]
        public DataSources DataSources { get; set; }

        [XmlElement("SupportedLanguages")]
        public SupportedLanguages SupportedLanguages { get; set; }
    }

    /// <summary>
    /// The package files the device model loads.
    /// </summary>
    [Serializable]
    public class PackageInfo
    {
        [XmlAttribute("fdaConfiguration")]
        public string FdaConfiguration { get; set; }

        [XmlAttribute("uiConfiguration")]
        public string UIConfiguration { get; set; }

        [XmlAttribute("resourceDictionary")]
        public string ResourceDictionary { get; set; }

        [XmlAttribute("protocolConfiguration")]
        public string ProtocolConfiguration { get; set; }
    }

    [Serializable]
    public class DataSources
    {
        [XmlElement("DataSource")]
        public List<DataSourceType> DataSource { get; set; } = new List<DataSourceType>();
    }

    /// <summary>
    /// A data source by its role ("online" or "offline") and the type that implements it.
    /// </summary>
    [Serializable]
    public class DataSourceType
    {
        [XmlAttribute("name")]
        public string Name { get; set; }

        [XmlAttribute("type")]
        public string Type { get; set; }
    }

    [Serializable]
    public class SupportedLanguages
    {
        [XmlElement("Language")]
        public List<Language> Lanuguages { get; set; } = new List<Language>();
    }

    /// <summary>
    /// A language by its LCID as decimal text (Code) and its culture name.
    /// </summary>
    [Serializable]
    public class Language
    {
        [XmlAttribute("code")]
        public string Code { get; set; }

        [XmlAttribute("culture")]
        public string Culture { get; set; }
    }
}
