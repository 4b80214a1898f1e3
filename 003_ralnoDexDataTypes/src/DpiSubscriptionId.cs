using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Names a live subscription. Two ids are equal only when they are the same object, so two
    /// subscriptions at the same rate stay apart as dictionary keys.
    /// </summary>
    [Serializable]
    public class DpiSubscriptionId
    {
        public DpiSubscriptionId(double revisedUpdateRate)
        {
            RevisedUpdateRate = revisedUpdateRate;
        }

        public double RevisedUpdateRate { get; private set; }
    }
}
