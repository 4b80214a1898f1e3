/*
 * Defines status codes as 32-bit unsigned values whose top two bits carry severity: Good is 0,
 * Uncertain sets bit 30 and Bad sets bit 31. Each specific code is its severity base OR'd with a
 * full constant, and masking any member with 0xC0000000 gives back its base.
 */
using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The uint backing lets constants with bit 31 set, such as 0x80000000, be enum values without
    /// the cast an int-backed enum would need.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public enum StatusCode : uint
    {
        [EnumMemberAttribute()]
        Good = 0x00000000,
        [EnumMemberAttribute()]
        Uncertain = 0x40000000,
        [EnumMemberAttribute()]
        Bad = 0x80000000,
        /// <summary>
        /// OR with Good, which is zero, changes nothing: Good | 0x00960000 is 0x00960000, and
        /// masking it with 0xC0000000 gives 0, so it reads as Good.
        /// </summary>
        [EnumMemberAttribute()]
        GoodLocalOverride = Good | 0x00960000,
        [EnumMemberAttribute()]
        GoodEdited = Good | 0x00DC0000,
        [EnumMemberAttribute()]
        GoodPostActionFailed = Good | 0x00DD0000,
        [EnumMemberAttribute()]
        GoodDependentValueChanged = Good | 0x00E00000,

        /// <summary>
        /// The OR adds nothing here because 0x80290000 already has bit 31 set; with a constant of
        /// 0x00290000 the OR would supply that bit, giving the same 0x80290000.
        /// </summary>
        [EnumMemberAttribute()]
        BadAlreadyLocked = Bad | 0x80290000,
        [EnumMemberAttribute()]
        BadAttributeIdInvalid = Bad | 0x80350000,
        [EnumMemberAttribute()]
        BadConfigurationError = Bad | 0x80890000,
        [EnumMemberAttribute()]
        BadDeviceFailure = Bad | 0x808B0000,
        [EnumMemberAttribute()]
        BadIndexRangeInvalid = Bad | 0x80360000,
        [EnumMemberAttribute()]
        BadInvalidState = Bad | 0x80AF0000,
        [EnumMemberAttribute()]
        BadMaxAgeInvalid = Bad | 0x80700000,
        [EnumMemberAttribute()]
        BadNodeIdInvalid = Bad | 0x80330000,
        [EnumMemberAttribute()]
        BadNotConnected = Bad | 0x808A0000,
        [EnumMemberAttribute()]
        BadNothingToDo = Bad | 0x800F0000,
        [EnumMemberAttribute()]
        BadNotReadable = Bad | 0x803A0000,
        [EnumMemberAttribute()]
        BadNotSupported = Bad | 0x803D0000,
        [EnumMemberAttribute()]
        BadNotWritable = Bad | 0x803B0000,
        [EnumMemberAttribute()]
        BadOutOfRange = Bad | 0x803C0000,
        [EnumMemberAttribute()]
        BadOutOfService = Bad | 0x808D0000,
        [EnumMemberAttribute()]
        BadSensorFailure = Bad | 0x808C0000,
        [EnumMemberAttribute()]
        BadSubscriptionIdInvalid = Bad | 0x80280000,
        [EnumMemberAttribute()]
        BadTimeout = Bad | 0x80850000,
        [EnumMemberAttribute()]
        BadTooManyOperations = Bad | 0x80100000,
        [EnumMemberAttribute()]
        BadTooManySubscriptions = Bad | 0x80770000,
        [EnumMemberAttribute()]
        BadTypeMismatch = Bad | 0x80740000,
        [EnumMemberAttribute()]
        BadUnexpectedError = Bad | 0x80010000,
        [EnumMemberAttribute()]
        BadUserAccessDenied = Bad | 0x801F0000,
        [EnumMemberAttribute()]
        BadWaitingForInitialData = Bad | 0x80320000,
        [EnumMemberAttribute()]
        BadRequestCancelled = Bad | 0x805A0000,

        [EnumMemberAttribute()]
        UncertainNoCommunicationLastUsableValue = Uncertain | 0x408F0000,
        [EnumMemberAttribute()]
        UncertainLastUsableValue = Uncertain | 0x40900000,
        [EnumMemberAttribute()]
        UncertainSubstituteValue = Uncertain | 0x40910000,
        [EnumMemberAttribute()]
        UncertainInitialValue = Uncertain | 0x40920000,
        [EnumMemberAttribute()]
        UncertainSensorNotAccurate = Uncertain | 0x40930000,
        [EnumMemberAttribute()]
        UncertainEngineeringUnitsExceeded = Uncertain | 0x40940000,
        [EnumMemberAttribute()]
        UncertainSubNormal = Uncertain | 0x40950000,
        [EnumMemberAttribute()]
        UncertainDominantValueChanged = Uncertain | 0x40DE0000,
        [EnumMemberAttribute()]
        BadDominantValueChanged = Bad | 0x80E10000,
        [EnumMemberAttribute()]
        UncertainDependentValueChanged = Uncertain | 0x40E20000,
        /// <summary>
        /// Paired Uncertain and Bad codes with the same name differ in more than severity:
        /// 0x40E20000 and 0x80E30000 also differ in the next byte, so swapping the top bits of one
        /// does not give the other.
        /// </summary>
        [EnumMemberAttribute()]
        BadDependentValueChanged = Bad | 0x80E30000,
        [EnumMemberAttribute()]
        BadArgumentsMissing = Bad | 0x80760000,
        [EnumMemberAttribute()]
        BadWriteNotSupported = Bad | 0x80730000,
        /// <summary>
        /// InvalidArgument and CommunicationError lack the Bad prefix but have bit 31 set, so a
        /// severity check classes them as Bad.
        /// </summary>
        [EnumMemberAttribute()]
        InvalidArgument = Bad | 0x80AB0000,
        [EnumMemberAttribute()]
        CommunicationError = Bad | 0x80050000,
        /// <summary>
        /// The codes below have no OPC UA counterpart; they take free Bad condition numbers.
        /// MinBad is the lowest Bad code, Bad itself.
        /// </summary>
        [EnumMemberAttribute()]
        CommandFailure = Bad | 0x80E40000,
        [EnumMemberAttribute()]
        BadOther = Bad | 0x80E50000,
        [EnumMemberAttribute()]
        BadParserConfigError = Bad | 0x80E60000,
        /// <summary>
        /// Every Bad member is at least 0x80000000 as a uint, and every Good or Uncertain member is
        /// below it, so code &gt;= MinBad tests for Bad. ToString on 0x80000000 may yield either
        /// Bad or MinBad.
        /// </summary>
        [EnumMemberAttribute()]
        MinBad = Bad
    }
}
