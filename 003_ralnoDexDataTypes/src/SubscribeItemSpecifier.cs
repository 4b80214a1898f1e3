using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// One item of a subscription. The ClientHandle comes back in each NotificationData.
    /// </summary>
    [Serializable]
    public class SubscribeItemSpecifier
    {
        public SubscribeItemSpecifier(DpiNodeSpecifier node, AttributeType attributeType, uint clientHandle, uint samplingInterval)
        {
            Node = node;
            AttributeType = attributeType;
            ClientHandle = clientHandle;
            SamplingInterval = samplingInterval;
        }

        public DpiNodeSpecifier Node { get; set; }

        public AttributeType AttributeType { get; set; }

        public uint ClientHandle { get; set; }

        public uint SamplingInterval { get; set; }
    }
}
