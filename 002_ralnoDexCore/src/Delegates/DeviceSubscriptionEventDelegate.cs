/*
 * Event handler signature carrying a sender and event arguments of read result items.
 */
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Delegates
{
    public delegate void DeviceSubscriptionEventDelegate(object sender, ReadResultItemsEventArgs eventArgs);
}
