// Stands in for the DTM framework's package description (uFdiDtm.Common.PackageInfo with its catalog item and
// instance info, uFdiDtm.Common.LicenseType): the data contract the UI connector hands to the device UI.
using System.Runtime.Serialization;
using uFdiDtm.Common.DataDictionaries;

namespace uFdiDtm.Common
{
    /// <summary>Licence of the DTM instance, as the framework was given it.</summary>
    public enum LicenseType
    {
        TRIAL,
        FULL
    }

    [DataContract]
    public class PackageInfo
    {
        [DataMember]
        public CatalogItem CatalogItem { get; set; }

        [DataMember]
        public InstanceInfo InstanceInfo { get; set; }
    }
}

namespace uFdiDtm.Common.DataDictionaries
{
    [DataContract]
    public class CatalogItem
    {
        /// <summary>Name of the package's folder under the DTM's Package folder.</summary>
        [DataMember]
        public string PackageId { get; set; }
    }

    [DataContract]
    public class InstanceInfo
    {
        [DataMember]
        public LicenseType LicenseType { get; set; }
    }
}
