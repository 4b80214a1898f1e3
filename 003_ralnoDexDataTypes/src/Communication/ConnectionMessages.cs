using System;

namespace ralnoDex.DataTypes.Communication
{
    /// <summary>
    /// Requests and replies of enabling and disabling a channel's communication.
    /// </summary>
    [Serializable]
    public class ConnectRequest
    {
    }

    [Serializable]
    public class ConnectResponse
    {
    }

    [Serializable]
    public class DisconnectRequest
    {
    }

    [Serializable]
    public class DisconnectResponse
    {
    }
}
