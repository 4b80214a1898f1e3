/*
 * Carries one pushed change: the value with its status, its source and server timestamps, the
 * handle of the subscribed item and any error details. Every property is set only by the
 * constructor and cannot be changed from outside the class afterwards.
 */
using System;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// A changed value pushed by a subscription, for the item with ClientHandle.
    /// </summary>
    [Serializable]
    public class NotificationData
    {
        public NotificationData(DataValue value, StatusCode statusCode, DateTime sourceTimestamp, DateTime serverTimestamp, uint clientHandle, DiagnosticInformation innerErrorInfo)
        {
            Value = value;
            StatusCode = statusCode;
            SourceTimestamp = sourceTimestamp;
            ServerTimestamp = serverTimestamp;
            ClientHandle = clientHandle;
            InnerErrorInfo = innerErrorInfo;
        }

        public DataValue Value { get; private set; }

        public StatusCode StatusCode { get; private set; }

        public DateTime SourceTimestamp { get; private set; }

        public DateTime ServerTimestamp { get; private set; }

        /// <summary>
        /// This is the ClientHandle given in the SubscribeItemSpecifier, so a listener can tell
        /// which subscribed item changed.
        /// </summary>
        public uint ClientHandle { get; private set; }

        public DiagnosticInformation InnerErrorInfo { get; private set; }
    }
}
