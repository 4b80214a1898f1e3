using System.Runtime.Serialization;

namespace ralnoDex.DataTypes
{
    //need to update in clients and servers
    [DataContractAttribute]
    public enum CommunicationErrors
    {
        /// <summary>
        /// This value indicate that the operation was aborted by infrastructure
        /// </summary>
        [EnumMemberAttribute()]
        abort = 0,
        /// <summary>
        /// This value indicate that the operation was currently not available, try it again after some time.
        /// </summary>
        [EnumMemberAttribute()]
        busy = 1,
        /// <summary>
        /// This value indicates that the communication reference passed as a argument to the function is no longer valid.
        /// Normally this is an internal error, but the DTM has to check the value.
        /// </summary>
        [EnumMemberAttribute()]
        invalidCommunicationReference = 2,
        /// <summary>
        /// The the communication path (stack) is interrupted. This could be a cable break, power cycle on a device.
        /// </summary>
        [EnumMemberAttribute()]
        noConnection = 3,
        /// <summary>
        /// This value indicates that resource of the communication infrastructure are exhausted, for example there are no resources for an additional "parallel communication.
        /// </summary>
        [EnumMemberAttribute()]
        noParallelServices = 4,
        /// <summary>
        /// Abortion method called without a pending request
        /// </summary>
        [EnumMemberAttribute()]
        noPendingRequest = 5,
        /// <summary>
        /// This is an unexpected error and the basis for the communication infrastructure does not know what really happens
        /// </summary>
        [EnumMemberAttribute()]
        unknownError = 6,
        /// <summary>
        /// This value occurs in case of timeout
        /// </summary>
        [EnumMemberAttribute()]
        timeout = 7,
        /// <summary>
        /// DTM specific error
        /// </summary>
        [EnumMemberAttribute()]
        dtmSpecific = 8,
        /// <summary>
        /// Server and client version are incompatible
        /// </summary>
        [EnumMemberAttribute()]
        notSupportedFeature = 9,
        /// <summary>
        /// Success is noError, which is 11, not 0. A field that was never set holds 0 and so reads
        /// as abort. Set the result explicitly rather than relying on the default. Any change here
        /// must be made on both the client and the server.
        /// </summary>
        [EnumMemberAttribute()]
        sequenceTimeExpired = 10,
        /// <summary>
        /// Communication was successfull
        /// </summary>
        [EnumMemberAttribute()]
        noError = 11,
        /// <summary>
        /// The driver reports a warning; the transfer itself delivered a reply.
        /// </summary>
        [EnumMemberAttribute()]
        CommDriverWarning = 12,
        /// <summary>
        /// The device answered the transfer with an error.
        /// </summary>
        [EnumMemberAttribute()]
        TransferFailed = 13
    };
}
