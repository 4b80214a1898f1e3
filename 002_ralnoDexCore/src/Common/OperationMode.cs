using System.Runtime.Serialization;

namespace ralnoDex.Core.Common
{
    /// <summary>
    /// The OperationMode enum indicates, the operation done against the database or device. 
    /// </summary>
    [DataContract]
    public enum OperationMode
    {
        /// <summary>
        /// Transaction is done upon database (offline) mode.
        /// </summary>
        [EnumMember]
        Offline,

        /// <summary>
        /// Transaction is done upon device (online) mode
        /// </summary>
        [EnumMember]
        Online,

        // Names other parts use for device (online) access.
        Interactive = Online,
        Auto = Online,
        Synchronous = Online,
        SINGLEVARIABLE = Online
    }
}
