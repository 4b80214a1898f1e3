using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// How far a long operation has got. TransactionId names the progress display it belongs to.
    /// </summary>
    [Serializable]
    public class ProgressInfo
    {
        public ProgressInfo(int percentComplete)
        {
            PercentComplete = percentComplete;
        }

        public int PercentComplete { get; set; }

        public string Message { get; set; }

        public Guid TransactionId { get; set; }
    }
}
