using ralnoDex.DataTypes;

namespace ralnoDex.Core.Device
{
    /// <summary>
    /// Represents the method called when subscribed data changes.
    /// </summary>
    /// <param name="subscribeId">Identifier of the subscription.</param>
    /// <param name="changeNotificationData">Changed data of the subscribed items.</param>
    public delegate void DpiDataChangeCallback(DpiSubscriptionId subscribeId, DpiList<NotificationData> changeNotificationData);
}
