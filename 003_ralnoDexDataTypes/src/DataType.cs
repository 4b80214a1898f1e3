using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The numbers 0 to 14 give the primitive kinds and 15 to 24 give the composite and
    /// FDI-specific kinds. Null is 0, so a DataType field that was never assigned reads as Null
    /// rather than as a real type.
    /// </summary>
    [Serializable]
    [DataContractAttribute]
    public enum DataType
    {
        /// <summary>
        /// Abstract base type.
        /// </summary>
        [EnumMemberAttribute()]
        Null = 0,

        /// <summary>
        /// The value is an IEEE/ANSI single point floating point value. 
        /// </summary>
        [EnumMemberAttribute()]
        Float = 1,
        /// <summary>
        /// The value is an IEEE/ANSI double point floating point value. 
        /// </summary>
        [EnumMemberAttribute()]
        Double = 2,
        /// <summary>
        /// The value is unsigned 8-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        Byte = 3,
        /// <summary>
        /// The value is signed 8-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        SByte = 4,
        /// <summary>
        /// The value is signed 32-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        Int = 5,
        /// <summary>
        /// The value is signed 16-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        Short = 6,
        /// <summary>
        /// The value is signed 64-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        Long = 7,
        /// <summary>
        /// The value is unsigned 16-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        UShort = 8,
        /// <summary>
        /// The value is unsigned 32-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        UInt = 9,
        /// <summary>
        /// The value is unsigned 64-bit integer. 
        /// </summary>
        [EnumMemberAttribute()]
        ULong = 10,
        /// <summary>
        /// DateTime
        /// </summary>
        [EnumMemberAttribute()]
        DateTime = 11,
        /// <summary>
        /// TimeSpan
        /// </summary>
        [EnumMemberAttribute()]        
        TimeSpan = 12,

        /// <summary>
        /// The value is a UTF-8 encoded string. 
        /// </summary>
        [EnumMemberAttribute()]
        String = 13,
        /// <summary>
        /// The value is an binary data.
        /// </summary>
        [EnumMemberAttribute()]
        Binary = 14,
        /// <summary>
        /// From here on the members are serialized by name like the rest. Adding members at the end
        /// keeps the existing numbers stable for peers that store or compare the integer values.
        /// </summary>
        [EnumMemberAttribute()]
        Enumerator = 15,
        [EnumMemberAttribute()]
        Boolean = 16,
        [EnumMemberAttribute()]
        Array = 17,
        [EnumMemberAttribute()]
        Range = 18,
        [EnumMemberAttribute()]
        AccessRights = 19,
        [EnumMemberAttribute()]
        EngineeringUnit = 20,
        [EnumMemberAttribute()]
        LocalizedText = 21,
        [EnumMemberAttribute()]
        TimeValue = 22,
        [EnumMemberAttribute()]
        TimeDifference = 23,
        [EnumMemberAttribute()]
        Time = 24,
        /// <summary>
        /// A device data type with no DataValue kind (DPIUtility.GetDataType).
        /// </summary>
        [EnumMemberAttribute()]
        UNSUPPORTED = 25,

        // Other spellings the callers use for the same kinds.
        BOOL = Boolean,
        BYTE = Byte,
        INT32 = Int,
        UINT32 = UInt,
        FLOAT = Float,
        DOUBLE = Double,
        STRING = String,
        DATETIME = DateTime,
        AccessRight = AccessRights,
        EUInfo = EngineeringUnit,
        Enum = Enumerator
    }
}
