using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The top two bits give the severity: 00 is Good, 01 (0x40000000) is Uncertain and 10
    /// (0x80000000) is Bad. Test (code &amp; 0xC0000000) to get the severity class. The next 16
    /// bits hold the specific condition.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public enum StatusCode : uint
    {
        /// <summary>
        /// Good is 0, so a zero value and an unset StatusCode both mean Good.
        /// </summary>
        [EnumMemberAttribute()]
        Good = 0x00000000,
        [EnumMemberAttribute()]
        Uncertain = 0x40000000,
        [EnumMemberAttribute()]
        Bad = 0x80000000,
        /// <summary>
        /// OR-ing with Good changes nothing: 0 | 0x00960000 = 0x00960000. The full code therefore
        /// equals the literal on the right.
        /// </summary>
        [EnumMemberAttribute()]
        GoodLocalOverride = Good | 0x00960000,
        [EnumMemberAttribute()]
        GoodEdited = Good | 0x00DC0000,
        [EnumMemberAttribute()]
        GoodPostActionFailed = Good | 0x00DD0000,
        [EnumMemberAttribute()]
        Good_DependentValueChanged = Good | 0x00E00000,

        /// <summary>
        /// The literal already has the Bad bit set, so the OR leaves it unchanged: 0x80000000 |
        /// 0x80290000 = 0x80290000.
        /// </summary>
        [EnumMemberAttribute()]
        Bad_AlreadyLocked = Bad | 0x80290000,
        [EnumMemberAttribute()]
        Bad_AttributeInvalid = Bad | 0x80350000,
        [EnumMemberAttribute()]
        Bad_ConfigurationError = Bad | 0x80890000,
        [EnumMemberAttribute()]
        Bad_DeviceFailure = Bad | 0x808B0000,
        /// <summary>
        /// The members are not in numeric order. Check for duplicate values across the whole list
        /// before adding a code.
        /// </summary>
        [EnumMemberAttribute()]
        Bad_IndexRangeInvalid = Bad | 0x80360000,
        [EnumMemberAttribute()]
        Bad_InvalidState = Bad | 0x80AF0000,
        [EnumMemberAttribute()]
        Bad_MaxAgeInvalid = Bad | 0x80700000,
        [EnumMemberAttribute()]
        Bad_NodeInvalid = Bad | 0x80330000,
        [EnumMemberAttribute()]
        Bad_NotConnected = Bad | 0x808A0000,
        [EnumMemberAttribute()]
        Bad_NothingToDo = Bad | 0x800F0000,
        [EnumMemberAttribute()]
        Bad_NotReadable = Bad | 0x803A0000,
        [EnumMemberAttribute()]
        Bad_NotSupported = Bad | 0x803D0000,
        [EnumMemberAttribute()]
        Bad_NotWritable = Bad | 0x803B0000,
        [EnumMemberAttribute()]
        Bad_OutOfRange = Bad | 0x803C0000,
        [EnumMemberAttribute()]
        Bad_OutOfService = Bad | 0x808D0000,
        [EnumMemberAttribute()]
        Bad_SensorFailure = Bad | 0x808C0000,
        [EnumMemberAttribute()]
        Bad_SubscriptionIdInvalid = Bad | 0x80280000,
        [EnumMemberAttribute()]
        Bad_Timeout = Bad | 0x80850000,
        [EnumMemberAttribute()]
        Bad_TooManyOperations = Bad | 0x80100000,
        [EnumMemberAttribute()]
        Bad_TooManySubscriptions = Bad | 0x80770000,
        [EnumMemberAttribute()]
        Bad_TypeMismatch = Bad | 0x80740000,
        [EnumMemberAttribute()]
        Bad_UnexpectedError = Bad | 0x80010000,
        [EnumMemberAttribute()]
        Bad_UserAccessDenied = Bad | 0x801F0000,
        [EnumMemberAttribute()]
        Bad_WaitingForInitialData = Bad | 0x80320000,
        [EnumMemberAttribute()]
        Bad_RequestCancelled = Bad | 0x805A0000,

        /// <summary>
        /// As with Bad, the literal already includes the Uncertain bit: 0x40000000 | 0x408F0000 =
        /// 0x408F0000.
        /// </summary>
        [EnumMemberAttribute()]
        Uncertain_NoCommunicationLastValue = Uncertain | 0x408F0000,
        [EnumMemberAttribute()]
        Uncertain_LastUsableValue = Uncertain | 0x40900000,
        [EnumMemberAttribute()]
        Uncertain_SubstituteValue = Uncertain | 0x40910000,
        [EnumMemberAttribute()]
        Uncertain_InitialValue = Uncertain | 0x40920000,
        [EnumMemberAttribute()]
        Uncertain_SensorNotAccurate = Uncertain | 0x40930000,
        [EnumMemberAttribute()]
        Uncertain_EngineeringUnitsExceeded = Uncertain | 0x40940000,
        [EnumMemberAttribute()]
        Uncertain_Subnormal = Uncertain | 0x40950000,
        [EnumMemberAttribute()]
        Uncertain_DominantValueChanged = Uncertain | 0x40DE0000,
        /// <summary>
        /// The Bad and Uncertain variants use neighbouring condition numbers (0xDE to 0xE3), so
        /// each one must keep its own severity prefix.
        /// </summary>
        [EnumMemberAttribute()]
        Bad_DominantValueChanged = Bad | 0x80E10000,
        [EnumMemberAttribute()]
        Uncertain_DependentValueChanged = Uncertain | 0x40E20000,
        [EnumMemberAttribute()]
        Bad_DependentValueChanged = Bad | 0x80E30000
    }
}
