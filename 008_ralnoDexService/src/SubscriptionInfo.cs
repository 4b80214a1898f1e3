/*
 * Wraps one device subscription in Begin/End pairs of asynchronous operations. BeginSubscribe
 * creates a subscription on the device model at the given update rate and then subscribes the
 * requested items to it; BeginUnsubscribe removes those items and deletes the subscription. Each
 * Begin method returns a DpiAsyncOperation at once, runs its chain of device calls on a
 * thread-pool task, and finishes that operation from the innermost callback through Complete or
 * HandleException; the matching End method blocks on the operation's wait handle and returns its
 * result. The ids and subscribe results stored by the subscribe chain are what the unsubscribe
 * chain and the cleanup helper read. Data-change notifications are converted and forwarded to the
 * constructor's callback, and Dispose only clears local state without any device call.
 */
using System;
using System.Threading.Tasks;
using Fdi;
using Fdi.DeviceAccess;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Service
{
    /// <summary>
    /// One instance covers one subscription's lifetime. The properties below are written from
    /// device-model callback threads and read later by BeginUnsubscribe, so a subscribe must have
    /// completed before unsubscribe is started.
    /// </summary>
    class SubscriptionInfo :IDisposable
    {
        /// <summary>
        /// Passed unchanged to BeginCreateSubscription as the subscription's update rate; no range
        /// check is made here.
        /// </summary>
        private uint _UpdateRate;
        /// <summary>
        /// Requested items, converted to device monitored-item specifiers only when the subscribe
        /// task runs, not in the constructor.
        /// </summary>
        private DpiList<SubscribeItemSpecifier> _ItemsToSubscribe;
        private IDeviceAccess _DeviceAccess;
        private ILogger _Log;
        /// <summary>
        /// Receives every data change after OnDataChangeCallback has converted the subscription id
        /// and notification values.
        /// </summary>
        private DpiDataChangeCallback _DataChangeCallback;

        /// <summary>
        /// Fresh per instance, so it tells this wrapper apart before any device id exists; Dispose
        /// resets it to Guid.Empty.
        /// </summary>
        internal Guid Id { get; private set; }

        /// <summary>
        /// Converted form of FdiSubscriptionId, returned by EndSubscribe and set only once the
        /// device id has converted successfully; BeginSubscribe clears it first.
        /// </summary>
        public DpiSubscriptionId DpiSubscriptionId { get; private set; }

        /// <summary>
        /// Device-side id from EndCreateSubscription; BeginSubscribe, BeginUnsubscribe and
        /// DeleteCreatedSubscription all pass it back to the device model.
        /// </summary>
        public SubscriptionId FdiSubscriptionId { get; private set; }

        /// <summary>
        /// Per-item results of the device subscribe; BeginUnsubscribe turns them into the
        /// monitored-item ids it removes.
        /// </summary>
        public FdiList<SubscribeResult> SubscribeResult { get; private set; }


        /// <summary>
        /// Only stores its arguments and makes a new Id; nothing touches the device until
        /// BeginSubscribe is called.
        /// </summary>
        public SubscriptionInfo(IDeviceAccess deviceAccess, ILogger log, uint updateRate,
            DpiDataChangeCallback dataChangeCallback, DpiList<SubscribeItemSpecifier> itemsToSubscribe)
        {
            _DeviceAccess = deviceAccess;
            _Log = log;
            _UpdateRate = updateRate;
            _ItemsToSubscribe = itemsToSubscribe;
            Id = Guid.NewGuid();
            _DataChangeCallback = dataChangeCallback;

        }

        /// <summary>
        /// Returns immediately. Progress runs in two device steps, create subscription and then
        /// subscribe items, each finishing in its own callback, and the returned operation is
        /// completed only by the innermost success path or failed by whichever step throws or
        /// returns null.
        /// </summary>
        internal IAsyncResult BeginSubscribe(AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(BeginSubscribe), LogType.FileOnly);

            // This one object is captured by every nested callback, so each path can finish the
            // same operation that EndSubscribe waits on.
            DpiAsyncOperation<DpiSubscriptionId> dpiAsyncResult
                        = new DpiAsyncOperation<DpiSubscriptionId>(asyncCallback, asyncState);
            // Cleared so a result left from an earlier call is not mistaken for this one while the
            // new chain is still running.
            DpiSubscriptionId = null;

            // Moves the device calls off the caller's thread; exceptions thrown synchronously
            // inside it are caught by the outer handlers and never reach the caller.
            Task.Run(() =>
             {
                 try
                 {
                     // Converted before the subscription is created, so a failure here reaches the
                     // outer handlers while nothing exists on the device yet.
                     FdiList<MonitoredItemSpecifier> fdiSubscribeItemSpecifier = _ItemsToSubscribe.ToFdiSubscribeItemSpecifier();
                     // OnDataChangeCallback is registered at creation, so notifications can start
                     // arriving as soon as the device model chooses to send them.
                     Object obj = _DeviceAccess.DeviceModel.BeginCreateSubscription(_UpdateRate, new DataChangeCallback(OnDataChangeCallback),
                         new AsyncCallback(callBack =>
                     {
                         try
                         {
                             // Either this call throws, landing in the handlers further down
                             // without any cleanup, or it yields the id that every later step and
                             // the deletion helper depend on.
                             FdiSubscriptionId = _DeviceAccess?.DeviceModel?.EndCreateSubscription(callBack);
                             // A null id means there is no device subscription to delete, so the
                             // operation is simply failed.
                             if (FdiSubscriptionId == null)
                             {
                                 _Log?.Error(nameof(SubscriptionInfo) + "::" + nameof(BeginSubscribe) + ":" + nameof(FdiSubscriptionId) + "" + " is " + "null", LogType.FileOnly);
                                 dpiAsyncResult?.HandleException(new Exception(nameof(FdiSubscriptionId) + "" + " is " + "null"));
                                 return;
                             }
                             _Log.Info(nameof(SubscriptionInfo) + "::" + " BeginUnsubscribe" + ": " + "SubscriptionId" + " is created" + "=" + FdiSubscriptionId?.ToString(), LogType.FileOnly);
                             // Assigned to the property before the check below, so on failure the
                             // property holds null and EndSubscribe has nothing stale to return.
                             DpiSubscriptionId = FdiSubscriptionId.ToDpiSubscriptionId();
                             // If the id cannot be converted, the chain stops at this point and
                             // the device-side subscription that already exists is deleted.
                             if (DpiSubscriptionId == null)
                             {
                                 _Log?.Error(nameof(SubscriptionInfo) + "::" + nameof(BeginSubscribe) + ":" + " Invalid " + nameof(FdiSubscriptionId), LogType.FileOnly);
                                 DeleteCreatedSubscription();
                                 dpiAsyncResult?.HandleException(new Exception("Invalid " + nameof(FdiSubscriptionId)));
                                 return;
                             }
                             try
                             {
                                 // The false argument and the item specifiers prepared before
                                 // creation go to the device here; a synchronous throw from this
                                 // call is handled by the catches just below it, which delete the
                                 // created subscription.
                                 IAsyncResult asyncResult = _DeviceAccess?.DeviceModel?.BeginSubscribe(FdiSubscriptionId, fdiSubscribeItemSpecifier, false,
                       new AsyncCallback(resultCallback =>
                       {
                           //Subscribe resutls
                           bool subscribed = false;

                           try
                           {
                               // Stored before checking for null so BeginUnsubscribe can later
                               // read the per-item results of a successful subscribe.
                               SubscribeResult = _DeviceAccess?.DeviceModel?.EndSubscribe(resultCallback);

                               if (SubscribeResult == null)
                               {
                                   _Log?.Error(nameof(SubscriptionInfo) + "::" + nameof(BeginSubscribe) + ":" + nameof(SubscribeResult) + "" + " is " + "null", LogType.FileOnly);
                                   dpiAsyncResult.HandleException(new Exception(nameof(SubscribeResult) + "" + " is " + "null"));
                                   return;
                               }
                               // Set before Complete so the finally block does not delete a
                               // subscription the caller is about to receive.
                               subscribed = true;
                               // Only success path of the whole chain: the converted id becomes
                               // the Result that EndSubscribe returns.
                               dpiAsyncResult?.Complete(DpiSubscriptionId);
                           }
                           catch (FdiInvalidSubscriptionIdException ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           catch (FdiNothingToDoException ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           catch (FdiUnexpectedErrorException ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           catch (FdiTooManyOperationsException ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           catch (FdiTimeoutException ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           catch (Exception ex)
                           {
                               _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                               dpiAsyncResult?.HandleException(ex);
                           }
                           finally
                           {
                               // Every path but success, the null result's return included,
                               // deletes the subscription that was created.
                               if (!subscribed)
                               {
                                   DeleteCreatedSubscription();
                               }
                           }

                       }), null);
                             }
                             catch (FdiInvalidSubscriptionIdException ex)
                             {
                                 // Failures raised while starting the item subscribe happen after
                                 // creation succeeded, so each handler here first removes the
                                 // device subscription, then fails the operation.
                                 _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                                 DeleteCreatedSubscription();
                                 dpiAsyncResult?.HandleException(ex);
                                 return;

                             }
                             catch (FdiNothingToDoException ex)
                             {
                                 _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                                 DeleteCreatedSubscription();
                                 dpiAsyncResult?.HandleException(ex);
                                 return;
                             }
                             catch (FdiUnexpectedErrorException ex)
                             {
                                 _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                                 DeleteCreatedSubscription();
                                 dpiAsyncResult?.HandleException(ex);
                                 return;
                             }
                             catch (Exception ex)
                             {
                                 _Log?.Error("Exception occured during Subscribe" + ex?.Message, LogType.FileOnly);
                                 DeleteCreatedSubscription();
                                 dpiAsyncResult?.HandleException(ex);
                                 return;
                             }

                         }
                         catch (FdiTooManySubscriptionsException ex)
                         {
                             // These handlers cover the create-subscription callback:
                             // EndCreateSubscription failing, or anything else thrown in this
                             // callback outside the inner subscribe handlers; none of them deletes
                             // anything.
                             _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                             dpiAsyncResult?.HandleException(ex);
                         }
                         catch (FdiUnexpectedErrorException ex)
                         {
                             _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                             dpiAsyncResult?.HandleException(ex);
                         }
                         catch (FdiTimeoutException ex)
                         {
                             _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                             dpiAsyncResult?.HandleException(ex);
                         }
                         catch (Exception ex)
                         {
                             _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                             dpiAsyncResult?.HandleException(ex);
                         }

                     }), null);
                 }
                 catch (FdiTooManySubscriptionsException ex)
                 {
                     // Reached when the item conversion or BeginCreateSubscription throws
                     // synchronously inside the task, before any device subscription exists.
                     _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                     dpiAsyncResult?.HandleException(ex);
                 }
                 catch (FdiUnexpectedErrorException ex)
                 {
                     _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                     dpiAsyncResult?.HandleException(ex);
                 }
                 catch (Exception ex)
                 {
                     _Log?.Error("Exeception occure during create subscription" + ex?.Message, LogType.FileOnly);
                     dpiAsyncResult?.HandleException(ex);
                 }

             });

            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(-) " + nameof(BeginSubscribe), LogType.FileOnly);

            // The operation is usually still pending here; callers pass it to EndSubscribe.
            return dpiAsyncResult;
        }

        /// <summary>
        /// Blocks the calling thread until the subscribe chain has completed or failed, then
        /// returns the stored id.
        /// </summary>
        internal DpiSubscriptionId EndSubscribe(IAsyncResult asyncResult)
        {
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(BeginSubscribe), LogType.FileOnly);
            DpiSubscriptionId subscriptionId = null;
            try
            {
                // Expects the object returned by BeginSubscribe; the cast uses as, so a different
                // IAsyncResult gives null and the next line throws into the catch.
                DpiAsyncOperation<DpiSubscriptionId> result = asyncResult as DpiAsyncOperation<DpiSubscriptionId>;
                result.AsyncWaitHandle.WaitOne();
                subscriptionId = result.Result;
            }
            catch (Exception ex)
            {
                _Log?.Exception(nameof(SubscriptionInfo) + "." + nameof(EndSubscribe) + " :: Exception is ",
                    ex, LogType.FileOnly);
                // Rethrows as a plain Exception with the caught message and inner exception, so
                // the original exception type is not passed on to the caller.
                throw new Exception(ex?.Message,ex?.InnerException);
            }
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(BeginSubscribe), LogType.FileOnly);

            return subscriptionId;

        }

        /// <summary>
        /// Mirrors BeginSubscribe in reverse: it removes the monitored items first and deletes the
        /// subscription only after that removal returns a list, completing the operation with true
        /// only when the deletion finishes too.
        /// </summary>
        internal IAsyncResult BeginUnsubscribe(AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(BeginUnsubscribe), LogType.FileOnly);

            DpiAsyncOperation<Boolean> dpiAsyncResult
            = new DpiAsyncOperation<Boolean>(asyncCallback, asyncState);

            // Runs on the thread pool, so the caller gets the pending operation back before any
            // device call is made.
            Task.Run(()=> {
                try
                {
                    // Reads SubscribeResult left by a completed subscribe; Dispose sets it to
                    // null, so unsubscribe must come before Dispose.
                    FdiList<MonitoredItemId> monitoredItemIds = SubscribeResult.ToFdiMonitoredItemId();
                    // FdiSubscriptionId must still be the id created by BeginSubscribe; Dispose
                    // also clears it.
                    IAsyncResult asyncResult = _DeviceAccess.DeviceModel.BeginUnsubscribe(FdiSubscriptionId, monitoredItemIds,
                        new AsyncCallback(unsubScribeCallback =>
                        {
                            //unsubscribe call back handling
                            try
                            {
                                // Only a null list is treated as failure; the individual
                                // unsubscribe results are not inspected before deletion goes
                                // ahead.
                                FdiList<UnsubscribeResult> fdiUnsubcribeList = _DeviceAccess?.DeviceModel?.EndUnsubscribe(unsubScribeCallback);
                                if (fdiUnsubcribeList == null)
                                {
                                    _Log.Error(nameof(SubscriptionInfo) + "::" + nameof(BeginUnsubscribe) + ":" + "unsubscribeResult" + "" + " is " + "null", LogType.FileOnly);
                                    dpiAsyncResult.HandleException(new Exception("unsubscribeResult" + "" + " is " + "null"));
                                    return;
                                }
                                else
                                {
                                    try
                                    {
                                        // Deletion is started from inside the unsubscribe
                                        // callback, so it runs only after the items have been
                                        // removed.
                                        IAsyncResult deleteSubscription =_DeviceAccess?.DeviceModel?.BeginDeleteSubscription(FdiSubscriptionId,
                                            new AsyncCallback(deleteSubscribeCallBack =>
                                            {
                                                try
                                                {
                                                    _DeviceAccess?.DeviceModel?.EndDeleteSubscription(deleteSubscribeCallBack);
                                                    // The only place the unsubscribe operation is
                                                    // completed; every shown path either passes true
                                                    // here or fails the operation.
                                                    dpiAsyncResult?.Complete(true);
                                                }
                                                catch (FdiInvalidSubscriptionIdException ex)
                                                {
                                                    _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                                    dpiAsyncResult?.HandleException(ex);
                                                }
                                                catch (FdiUnexpectedErrorException ex)
                                                {
                                                    _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                                    dpiAsyncResult?.HandleException(ex);
                                                }
                                                catch (FdiServiceResultException ex)
                                                {
                                                    _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                                    dpiAsyncResult?.HandleException(ex);
                                                }
                                                catch (FdiTimeoutException ex)
                                                {
                                                    _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                                    dpiAsyncResult?.HandleException(ex);
                                                }
                                                catch (Exception ex)
                                                {
                                                    _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                                    dpiAsyncResult?.HandleException(ex);
                                                }
                                            }), null);
                                    }
                                    catch (FdiInvalidSubscriptionIdException ex)
                                    {
                                        // Catches a synchronous throw from
                                        // BeginDeleteSubscription; the items are already
                                        // unsubscribed at this point, but the operation still
                                        // fails.
                                        _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                        dpiAsyncResult?.HandleException(ex);
                                        return;
                                    }
                                    catch (FdiUnexpectedErrorException ex)
                                    {
                                        _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                        dpiAsyncResult?.HandleException(ex);
                                        return;
                                    }
                                    catch (Exception ex)
                                    {
                                        _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                                        dpiAsyncResult?.HandleException(ex);
                                        return;
                                    }
                                }
                            }
                            catch (FdiInvalidSubscriptionIdException ex)
                            {
                                // These handlers cover EndUnsubscribe throwing, or anything else
                                // thrown in this callback outside the inner deletion handlers.
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }
                            catch (FdiNothingToDoException ex)
                            {
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }
                            catch (FdiUnexpectedErrorException ex)
                            {
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }
                            catch (FdiServiceResultException ex)
                            {
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }
                            catch (FdiTimeoutException ex)
                            {
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }
                            catch (Exception ex)
                            {
                                _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                                dpiAsyncResult?.HandleException(ex);
                            }

                        }), null);
                }
                catch (FdiInvalidSubscriptionIdException ex)
                {
                    // Reached when converting SubscribeResult or starting BeginUnsubscribe throws
                    // synchronously inside the task.
                    _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (FdiNothingToDoException ex)
                {
                    _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (FdiUnexpectedErrorException ex)
                {
                    _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (Exception ex)
                {
                    _Log?.Error("Exeception occure during Unsubscribe" + ex?.Message, LogType.FileOnly);
                    dpiAsyncResult?.HandleException(ex);
                }

            });
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(-) " + nameof(BeginUnsubscribe), LogType.FileOnly);

            return dpiAsyncResult;
        }

        /// <summary>
        /// Blocks until the unsubscribe-and-delete chain has finished and returns its Boolean
        /// result, which the shown chain only ever sets to true.
        /// </summary>
        internal bool EndUnsubcribe(IAsyncResult asyncResult)
        {
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(EndUnsubcribe), LogType.FileOnly);

            bool bResult=false;
            try
            {
                DpiAsyncOperation<Boolean> result = asyncResult as DpiAsyncOperation<Boolean>;
                // Waits without a timeout, so the caller stays blocked until one of the callbacks
                // completes or fails the operation.
                result.AsyncWaitHandle.WaitOne();
                bResult = result.Result;
            }
            catch (Exception ex)
            {
                _Log?.Exception(nameof(SubscriptionInfo) + "." + nameof(EndUnsubcribe) + " :: Exception is ",
                    ex, LogType.FileOnly);
                throw new Exception(ex?.Message,ex?.InnerException);
            }
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(-) " + nameof(EndUnsubcribe), LogType.FileOnly);

            return bResult;
        }

        /// <summary>
        /// Registered with the device at creation. Each notification is converted from device types
        /// to the caller's types and forwarded on the device model's calling thread.
        /// </summary>
        private void OnDataChangeCallback(SubscriptionId subscriptionId, FdiList<ChangeNotificationData> values)
        {
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(+) " + nameof(OnDataChangeCallback), LogType.FileOnly);
            try
            {
                DpiSubscriptionId dpiSubscriptionId = subscriptionId.ToDpiSubscriptionId();
                DpiList<NotificationData> notificationData = values.ToDpiNotificationData();
                // Runs the caller's handler synchronously, so a slow handler delays the return to
                // the device model.
                _DataChangeCallback(dpiSubscriptionId, notificationData);
            }
            catch (Exception ex)
            {
                _Log?.Exception(nameof(SubscriptionInfo) + "." + nameof(OnDataChangeCallback) + " :: Exception is ",
                    ex, LogType.FileOnly);
                // Errors from conversion or from the caller's handler are logged and rethrown to
                // the device model as a plain Exception.
                throw new Exception(ex?.Message,ex?.InnerException);
            }
            _Log?.Info(nameof(SubscriptionInfo) + "::" + "(-) " + nameof(OnDataChangeCallback), LogType.FileOnly);

        }

        /// <summary>
        /// Deletes the device-side subscription when the subscribe chain fails after it was
        /// created. Errors are only logged.
        /// </summary>
        private void DeleteCreatedSubscription()
        {
            // Outer catch covers a synchronous throw from BeginDeleteSubscription; the inner one
            // covers EndDeleteSubscription.
            try
            {
                // Uses whatever FdiSubscriptionId holds at call time, and it is called only after
                // that id was set to a non-null value.
                _DeviceAccess?.DeviceModel?.BeginDeleteSubscription(FdiSubscriptionId,
                    new AsyncCallback(deleteCallBack =>
                    {
                        try
                        {
                            _DeviceAccess?.DeviceModel?.EndDeleteSubscription(deleteCallBack);
                        }
                        catch (Exception ex)
                        {
                            _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
                        }
                    }), null);
            }
            catch (Exception ex)
            {
                _Log?.Error("Exeception occure during DeleteSubscription" + ex?.Message, LogType.FileOnly);
            }
        }

        /// <summary>
        /// Only frees local state: no unsubscribe or device deletion runs here, so BeginUnsubscribe
        /// has to run first.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Only the true branch does anything, and Dispose always passes true.
        /// </summary>
        private void Dispose(bool isDispose)
        {
            if (isDispose)
            {
                // After this, Id, both subscription ids and the subscribe results are empty, and
                // any later BeginUnsubscribe call would read these cleared values.
                Id = Guid.Empty;
                DpiSubscriptionId = null;
                FdiSubscriptionId = null;
                // Cleared before being set to null, so the item list and the results list are
                // emptied as well as released by this object.
                _ItemsToSubscribe?.Clear();
                SubscribeResult?.Clear();
                _ItemsToSubscribe = null;
                SubscribeResult = null;
            }
        }

    }


}
