/*
 * Numbers operation kinds from 0 to 4 and attaches a text form to each one through a Description
 * attribute, alongside its data-contract name.
 */
using System;
using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    [Serializable]
    [DataContractAttribute]
    public enum Operations
    {
        //need to update in clients and servers
        [EnumMemberAttribute()]
        [System.ComponentModel.DescriptionAttribute("ReadWrite")]
        Command = 0,
        [EnumMemberAttribute()]
        [System.ComponentModel.DescriptionAttribute("DATA_EXCHANGE")]
        DataExchange = 1,
        [EnumMemberAttribute()]
        [System.ComponentModel.DescriptionAttribute("Read")]
        Read = 2,
        [EnumMemberAttribute()]
        [System.ComponentModel.DescriptionAttribute("string")]
        String = 3,
        /// <summary>
        /// Write's description "ReadWrite" is also Command's, so mapping that text back to a member
        /// matches both.
        /// </summary>
        [EnumMemberAttribute()]
        [System.ComponentModel.DescriptionAttribute("ReadWrite")]
        Write = 4,
    }
}
