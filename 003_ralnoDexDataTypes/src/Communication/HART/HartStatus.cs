using System;

namespace ralnoDex.DataTypes.Communication.HART
{
    /// <summary>
    /// CommandStatus is the reply's response code (first byte), DeviceStatus the field device
    /// status (second byte). CommunicationStatus is set only when the reply is a communication
    /// error byte alone.
    /// </summary>
    [Serializable]
    public class HartStatus
    {
        public int CommandStatus { get; set; }

        public int DeviceStatus { get; set; }

        public int? CommunicationStatus { get; set; }
    }
}
