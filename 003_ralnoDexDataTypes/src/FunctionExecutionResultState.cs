using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Cancel is 0, so a result that was never set reads as Cancel and not as Fail.
    /// </summary>
    [DataContractAttribute]
    public enum FunctionExecutionResultState
    {
        /// <summary>
        /// The function execution was cancelled
        /// </summary>
        [EnumMemberAttribute()]
        Cancel = 0,
        /// <summary>
        /// The function executed with success
        /// </summary>
        [EnumMemberAttribute()]
        Success = 1,
        /// <summary>
        /// The function executed with failures
        /// </summary>
        [EnumMemberAttribute()]
        Fail = 2
    }
}
