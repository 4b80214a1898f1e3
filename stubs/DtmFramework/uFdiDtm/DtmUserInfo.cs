// Stands in for the DTM framework's user data contract (uFdiDtm.DataContracts) that DtmInfo.UserInfo carries.
using Jigfdt.fdt100;

namespace uFdiDtm.DataContracts
{
    public class DtmUserInfo
    {
        public FDTUserInformation FDTUserInformation { get; set; }
    }
}
