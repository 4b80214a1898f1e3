using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Why a running upload or download was stopped.
    /// </summary>
    [Serializable]
    public class AbortMessage
    {
        public AbortMessage(string message)
        {
            Message = message;
        }

        public string Message { get; set; }
    }
}
