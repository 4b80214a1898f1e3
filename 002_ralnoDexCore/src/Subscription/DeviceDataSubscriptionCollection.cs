/*
 * Holds subscriptions keyed by their Name, so adding a second subscription with a name already
 * present throws ArgumentException. Disposing the collection unsubscribes and disposes each
 * non-null subscription, then empties the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ralnoDex.Core.Subscription
{
    public class DeviceDataSubscriptionCollection : KeyedCollection<String, IDeviceDataSubscription>, IDisposable
    {
        /// <summary>
        /// Extracts the subscription name from IDeviceSubscription 
        /// object instance by overriding the base functionlity.
        /// </summary>
        /// <param name="item">IDeviceSubscription object</param>
        /// <returns>Subscription Name</returns>
        protected override String GetKeyForItem(IDeviceDataSubscription item)
        {
            return item.Name;
        }

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposing)
            {
                IEnumerator<IDeviceDataSubscription> itemsEnum = this.GetEnumerator();
                while (itemsEnum.MoveNext())
                {
                    IDeviceDataSubscription subscription = itemsEnum.Current;
                    if (subscription != null)
                    {
                        // Unsubscribe runs before Dispose because the shown Dispose methods only
                        // clear items and the timer; Unsubscribe is what cancels a pending read or
                        // removes the server-side subscription.
                        subscription.Unsubscribe();
                        subscription.Dispose();
                        subscription = null;
                    }
                }
                // Clearing happens after the loop ends, because changing the collection
                // mid-enumeration would invalidate the enumerator.
                this.ClearItems();
            }
        }
        #endregion
    }
}
