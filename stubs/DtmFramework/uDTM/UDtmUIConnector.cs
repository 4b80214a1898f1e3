// Stands in for the DTM framework's UI connector (uDTM.Core2.IUDtmUIConnector2): the device UI asks it for the
// package instance information, which it returns as DataContract XML of the PackageInfo the framework was given.
using uFdi;
using uFdiDtm.Common;

namespace uDTM.Core2
{
    public interface IUDtmUIConnector2
    {
        string GetPackageInstanceInfo();
    }

    public class UDtmUIConnector : IUDtmUIConnector2
    {
        readonly PackageInfo _PackageInfo;

        public UDtmUIConnector(PackageInfo packageInfo)
        {
            _PackageInfo = packageInfo;
        }

        public string GetPackageInstanceInfo()
        {
            return _PackageInfo == null ? null : Utility.DataContractSerializer<PackageInfo>.Serialize(_PackageInfo);
        }
    }
}
