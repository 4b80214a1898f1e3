/*
 * Assigns fixed numeric codes to attribute kinds and marks the type for both binary and
 * data-contract serialization, so the codes and member names can pass between processes; a few
 * extra names at the end share codes with existing members.
 */
using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Codes are explicit and grouped in blocks (10s, 30, 100s, 130s), and source order does not
    /// set them, so a new member must pick a number that no other member already uses.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public enum AttributeType
    {
        /// <summary>
        /// Default value
        /// </summary>
        [EnumMemberAttribute()]
        None = 0,
        [EnumMemberAttribute()]
        Name = 10,
        [EnumMemberAttribute()]
        Label = 11,
        [EnumMemberAttribute()]
        Description = 12,        
        [EnumMemberAttribute()]
        LockedStatus = 30,
        [EnumMemberAttribute()]
        Value = 100,
        [EnumMemberAttribute()]
        DataType = 101,
        [EnumMemberAttribute()]
        ValueRank = 102,
        [EnumMemberAttribute()]
        ArrayDimensions = 103,
        [EnumMemberAttribute()]
        AccessRights = 105,
        [EnumMemberAttribute()]
        UserAccessRights = 106,
        [EnumMemberAttribute()]
        ScalingFactor = 107,
        [EnumMemberAttribute()]
        EURange = 111,
        [EnumMemberAttribute()]
        EngineeringUnits = 112,
        [EnumMemberAttribute()]
        EnumValues = 120,
        [EnumMemberAttribute()]
        CurrentLabel = 121,
        [EnumMemberAttribute()]
        OptionNames = 122,
        /// <summary>
        /// NodeId is 1, below Name's 10, although it is listed late; BrowsePath 13 and
        /// MinimumSamplingInterval 108 likewise fill gaps in earlier blocks.
        /// </summary>
        [EnumMemberAttribute()]
        NodeId = 1,
        [EnumMemberAttribute()]
        BrowsePath = 13,
        [EnumMemberAttribute()]
        MinimumSamplingInterval = 108,
        [EnumMemberAttribute()]
        Min = 113,
        [EnumMemberAttribute()]
        Max = 114,
        /// <summary>
        /// Subscription attributes.
        /// </summary>
        [EnumMemberAttribute()]
        RequestedSamplingInterval = 130,
        [EnumMemberAttribute()]
        Timestamp = 131,
        [EnumMemberAttribute()]
        ClientHandle = 132,
        [EnumMemberAttribute()]
        DiscardOldest = 133,
        [EnumMemberAttribute()]
        QueueSize = 134,

        // Other spellings the callers use for the same attributes.
        ItemName = Name,
        /// <summary>
        /// AccessLevel equals 105, and ToString on 105 may return either name.
        /// </summary>
        AccessLevel = AccessRights,
        UserAccessLevel = UserAccessRights,

    }
}
