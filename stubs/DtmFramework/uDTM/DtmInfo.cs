// Stands in for the DTM framework's DTM description (uDTM.Common.DtmInfo), its state machine states (uDTM.DTMState)
// and its data-set state names (uDTM.DataTypes.DtmDataState).
using System;
using uFdiDtm.DataContracts;

namespace uDTM.Common
{
    /// <summary>What the framework knows of the DTM instance: language, folders, names, state and user.</summary>
    public class DtmInfo
    {
        /// <summary>Culture identifier (LCID) of the DTM's language.</summary>
        public int LanguageID { get; set; }
        public string AppDataPath { get; set; }
        public string Name { get; set; }
        public string VendorName { get; set; }
        public DateTime Date { get; set; }
        public string Descriptor { get; set; }
        public DTMState StateMachine { get; set; }
        /// <summary>One of "default", "validModified", "invalidModified", "allDataLoaded", "zombie".</summary>
        public string DtmDataState { get; set; }
        public DtmUserInfo UserInfo { get; set; }
    }
}

namespace uDTM
{
    public enum DTMState
    {
        DTM_StateZombie,
        DTM_StateConfigured,
        DTM_StateImported,
        DTM_StateDevInfo,
        DTM_StateDCS,
        DTM_StateDS,
        DTM_StateConfiguring,
        DTM_StateConnecting,
        DTM_StateConnected,
        DTM_StateDisconnecting
    }
}

namespace uDTM.DataTypes
{
    public static class DtmDataState
    {
        public const string AllDataLoaded = "allDataLoaded";
    }
}
