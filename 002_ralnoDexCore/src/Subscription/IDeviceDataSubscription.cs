/*
 * Declares a named, disposable device data subscription holding read specifiers, an interval, a
 * priority and an operation mode; Subscribe and Unsubscribe start and stop it, and results arrive
 * through DeviceSubscriptionEvent.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Subscription
{
    /// <summary>
    /// An interface for device data subscriptions.
    /// </summary>
    public interface IDeviceDataSubscription : IDisposable
    {
        string Name { get; }
        float SubscriptionInterval { get; }
        bool IsActive { get; }
        Priorities Priority { get; set; }
        OperationMode OperationMode { get; set; }

        void Subscribe();
        void Unsubscribe();

        void AddItem(ReadSpecifier item);
        void AddItems(DpiList<ReadSpecifier> items);

        /// <summary>
        /// Items are added as whole read specifiers but removed and looked up by item name.
        /// </summary>
        void RemoveItem(string itemName);
        bool ContainsItem(string itemName);

        event DeviceSubscriptionEventDelegate DeviceSubscriptionEvent;

        string ToString();

        DpiList<ReadSpecifier> GetItems();
    }
}
