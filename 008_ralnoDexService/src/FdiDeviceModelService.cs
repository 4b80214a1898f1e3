/*
 * Adapts the DPI-side device model interface onto an FDI host reached through IDeviceAccess,
 * converting specifiers and results between the two type sets in both directions. Browse and its
 * cancel pass straight to the host, and every failure is logged and rethrown as a plain Exception.
 * Subscriptions live in SubscriptionInfo objects keyed by a Guid; pending Begin handles and
 * finished subscription ids each map back to that Guid, so an End or an Unsubscribe call can find
 * its object. Read and write return a DpiAsyncOperation wrapper at once, do the host work on a
 * pool task, and keep the host's own handle in a weak table so a cancel can reach it. A write runs
 * inside a device lock that is entered before the host write and exited after it completes.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Fdi;
using Fdi.DeviceAccess;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.Core.Common;
using System.Threading.Tasks;
using ReadSpecifier = ralnoDex.DataTypes.ReadSpecifier;
using ReadResult = ralnoDex.DataTypes.ReadResult;
using WriteSpecifier = ralnoDex.DataTypes.WriteSpecifier;
using WriteResult = ralnoDex.DataTypes.WriteResult;

namespace ralnoDex.Service
{
    /// <summary>
    /// Implements IFdiDeviceModel over one host connection. The handle a Begin method returns must
    /// go back to the matching End or Cancel method on this same instance, because the handle maps
    /// live here.
    /// </summary>
    public class FdiDeviceModelService : IFdiDeviceModel, IDisposable
    {
        /// <summary>
        /// Host connection for every call. Each use goes through ?., so once Dispose has set it to
        /// null, the host calls are skipped rather than made.
        /// </summary>
        private IDeviceAccess _DeviceAccess;
        /// <summary>
        /// Logging sink. Each public method logs "(+)" on entry and "(-)" on a normal exit, so a
        /// missing "(-)" line in a log marks a call that threw.
        /// </summary>
        private ILogger _Log;

        /// <summary>
        /// Maps a pending subscribe or unsubscribe handle to the Guid of its SubscriptionInfo. An
        /// End call removes the entry. The dictionary is also the lock object that makes a Begin
        /// call finish mapping before an End call can look the handle up.
        /// </summary>
        private Dictionary<IAsyncResult, Guid> _AsyncStateMap;
        /// <summary>
        /// Holds each SubscriptionInfo by its Id. BeginSubscribe adds the entry, and EndUnsubcribe
        /// removes and disposes it.
        /// </summary>
        private Dictionary<Guid, SubscriptionInfo> _SubscriptionInfoMap;
        /// <summary>
        /// Maps the DpiSubscriptionId that EndSubscribe produces back to the Guid, which is the
        /// only way BeginUnsubscribe can reach the SubscriptionInfo.
        /// </summary>
        private Dictionary<DpiSubscriptionId, Guid> _SubscriptionIdMap;
        /// <summary>
        /// The host's own handle behind each wrapper that BeginRead or BeginWrite hands out, so
        /// that a cancel reaches the host's operation. An entry goes with its wrapper.
        /// </summary>
        private ConditionalWeakTable<IAsyncResult, IAsyncResult> _HostAsyncResultMap;

        /// <summary>
        /// Stores the host connection and logger as given, without null checks, and starts with all
        /// maps empty.
        /// </summary>
        public FdiDeviceModelService(IDeviceAccess deviceAccess, ILogger log)
        {
            //initialize
            _DeviceAccess = deviceAccess;
            _Log = log;

            _AsyncStateMap = new Dictionary<IAsyncResult, Guid>();
            _SubscriptionInfoMap = new Dictionary<Guid, SubscriptionInfo>();
            _SubscriptionIdMap = new Dictionary<DpiSubscriptionId, Guid>();
            _HostAsyncResultMap = new ConditionalWeakTable<IAsyncResult, IAsyncResult>();
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="nodeToBrowse"></param>
        /// <param name="asyncCallback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginBrowse(DpiNodeSpecifier nodeToBrowse, AsyncCallback asyncCallback, object asyncState)
        {
            IAsyncResult retVal = null;
            _Log?.Info("FdiDeviceModelService::(+) BeginBrowse");
            try
            {
                // Converts the DPI node to the FDI form before the host call. A conversion failure
                // lands in the catch blocks below, like any host failure.
                NodeSpecifier fdiNodeSpecifier = nodeToBrowse.ToFdiNodeSpecifier();
                // If the host connection or its device model is absent, no call is made and null
                // is returned as the handle.
                retVal = _DeviceAccess?.DeviceModel?.BeginBrowse(fdiNodeSpecifier, asyncCallback, asyncState);
            }
            catch (FdiInvalidNodeException ex)
            {
                _Log?.Exception("FdiDeviceModelService.BeginBrowse :: Exception is ", ex);
                // Every catch logs, then throws a new Exception built from the caught exception's
                // message and its InnerException. Callers therefore only ever see
                // System.Exception, not the FDI exception types.
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiUnexpectedErrorException ex)
            {
                _Log.Exception("FdiDeviceModelService.BeginBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.BeginBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            // Reached only when no exception was thrown.
            _Log?.Info("FdiDeviceModelService::(-) BeginBrowse");
            return retVal;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DpiList<DpiBrowseResult> EndBrowse(IAsyncResult asyncResult)
        {
            DpiList<DpiBrowseResult> returnValue = null;
            _Log?.Info("FdiDeviceModelService::(+) EndBrowse");

            try
            {
                // The handle must be one that BeginBrowse returned. It goes to the host unchanged,
                // because browse does not use a wrapper.
                var fdiBrowseResult = _DeviceAccess?.DeviceModel?.EndBrowse(asyncResult);
                // Turns the FDI browse result into the DPI list that is returned.
                returnValue = fdiBrowseResult.ToDpiBrowseResult();
            }
            catch (FdiInvalidNodeException ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiUnexpectedErrorException ex)
            {
                _Log.Exception("FdiDeviceModelService.EndBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiServiceResultException ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiTimeoutException ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            _Log?.Info("FdiDeviceModelService::(-) EndBrowse");
            return returnValue;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        public void CancelBrowse(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) CancelBrowse");

            try
            {
                // Passes the handle through untouched. This differs from CancelRead and
                // CancelWrite, which first swap their wrapper for the host's handle.
                _DeviceAccess?.DeviceModel?.CancelBrowse(asyncResult);
            }
            catch (FdiTimeoutException ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiUnexpectedErrorException ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelBrowse :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            _Log?.Info("FdiDeviceModelService::(-) CancelBrowse");
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="updateRate"></param>
        /// <param name="itemsToSubscribe"></param>
        /// <param name="dataChangeCallback"></param>
        /// <param name="asyncCallback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginSubscribe(uint updateRate, DpiList<SubscribeItemSpecifier> itemsToSubscribe,
            DpiDataChangeCallback dataChangeCallback, AsyncCallback asyncCallback, object asyncState)
        {
            _Log.Info("FdiDeviceModelService::(+) BeginSubscribe");
            IAsyncResult retVal = null;
            // Builds the subscription object outside the lock. It carries its own Id, the Guid
            // that keys it in the maps.
            var subInfo = new SubscriptionInfo(_DeviceAccess, _Log, updateRate, dataChangeCallback, itemsToSubscribe);
            // The subscribe completes on another thread, and its callback may call EndSubscribe at
            // once. The handle map stays locked until the handle is mapped, so that End call waits
            // for it.
            lock (_AsyncStateMap)
            {
                // The handle returned to the caller is the one SubscriptionInfo.BeginSubscribe
                // produces, so EndSubscribe must receive that same handle.
                retVal = subInfo?.BeginSubscribe(asyncCallback, asyncState);
                // The object is registered before its handle, so any EndSubscribe that finds the
                // handle also finds the object.
                AddSubscriptionInfo(subInfo.Id, subInfo);
                // AddAsyncResultId takes the same lock again, which Monitor allows on the thread
                // that already holds it. A null handle is not mapped.
                AddAsyncResultId(retVal, subInfo.Id);
            }
            _Log.Info("FdiDeviceModelService::(-) BeginSubscribe");
            return retVal;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DpiSubscriptionId EndSubscribe(IAsyncResult asyncResult)
        {
            _Log.Info("FdiDeviceModelService::(+) EndSubscribe");
            DpiSubscriptionId retVal = null;

            // Resolves the handle to the subscription Guid. A handle that is not mapped yields
            // Guid.Empty.
            var key = TryGetSubscriptionKey(asyncResult);
            // Yields null when no SubscriptionInfo is stored under the key.
            var subInfo = TryGetSubscriptionInfo(key);

            try
            {
                // Completes the host subscribe through the object that started it.
                retVal = subInfo.EndSubscribe(asyncResult);
                // Records the finished subscription id so BeginUnsubscribe can find this
                // subscription later. A null id is skipped, and an equal id already present makes
                // Dictionary.Add throw into the catch below.
                AddSubscriptionId(subInfo.DpiSubscriptionId, key);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndSubscribe :: Exception is ", ex);
                // Logged, then rethrown as a new Exception carrying the message and the inner
                // exception, the same shape the browse methods use.
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            finally
            {
                // The handle entry is dropped whether End succeeded or failed, so each subscribe
                // handle can be ended only once.
                RemoveAsyncResultId(asyncResult);
            }

            _Log?.Info("FdiDeviceModelService::(-) EndSubscribe");
            // Returns the id held by the SubscriptionInfo after its EndSubscribe, the same key
            // just added to the id map.
            return subInfo.DpiSubscriptionId;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="subscriptionId"></param>
        /// <param name="asyncCallback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginUnsubscribe(DpiSubscriptionId subscriptionId, AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info("FdiDeviceModelService::(+) BeginUnsubscribe");
            IAsyncResult retVal = null;
            // Looks up the subscription id from EndSubscribe. An unknown or null id yields
            // Guid.Empty.
            var subId = TryGetSubscriptionId(subscriptionId);
            // Finds the subscription object. Both lookups take their own locks and release them
            // before the lock below is taken.
            var subInfo = TryGetSubscriptionInfo(subId);
            // Locked as in BeginSubscribe, so an EndUnsubcribe from the callback waits for the
            // handle to be mapped.
            lock (_AsyncStateMap)
            {
                // The unsubscribe runs through the same SubscriptionInfo that subscribed, and its
                // handle is what the caller passes to EndUnsubcribe.
                retVal = subInfo?.BeginUnsubscribe(asyncCallback, asyncState);
                // Maps the unsubscribe handle to the same Guid that the subscribe used.
                AddAsyncResultId(retVal, subInfo.Id);
            }
            _Log?.Info("FdiDeviceModelService::(-) BeginUnsubscribe");
            return retVal;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public bool EndUnsubcribe(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) EndUnsubcribe");
            bool retVal = false;

            // Starts as Guid.Empty so that the finally block has a key even when the lookup
            // throws. RemoveSubscriptionInfo then finds nothing under it.
            var key = Guid.Empty;
            try
            {
                key = TryGetSubscriptionKey(asyncResult);
                var subInfo = TryGetSubscriptionInfo(key);
                // The result of the host unsubscribe, returned as this method's value.
                retVal = subInfo.EndUnsubcribe(asyncResult);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndSubscribe :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            finally
            {
                RemoveAsyncResultId(asyncResult);
                // Runs on success and failure alike. The SubscriptionInfo is disposed and leaves
                // the map, so a failed unsubscribe cannot be retried with the same subscription
                // id.
                RemoveSubscriptionInfo(key);
            }

            _Log?.Info("FdiDeviceModelService::(-) EndUnsubcribe");
            return retVal;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="context"></param>
        /// <param name="itemsToRead"></param>
        /// <param name="returnInnerErrorInfo"></param>
        /// <param name="maxAge"></param>
        /// <param name="asyncCallback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginRead(OperationContext context, DpiList<ReadSpecifier> itemsToRead, bool returnInnerErrorInfo, uint maxAge, AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info("FdiDeviceModelService::(+) BeginRead");
            // The wrapper is created first and returned to the caller at once. It is completed
            // later, either by Complete with the converted result or by HandleException.
            DpiAsyncOperation<DpiList<ReadResult>> dpiAsyncResult = new DpiAsyncOperation<DpiList<ReadResult>>(asyncCallback, asyncState);
            
            // Runs the conversion and the host BeginRead on a pool thread, and the task is not
            // awaited. Every failure inside is routed into the wrapper with HandleException, so
            // the caller learns of it through EndRead.
            Task task = Task.Run(() =>
            {
                try
                {
                    // The operation context is applied while converting the DPI specifiers. A
                    // conversion failure skips the host call and reaches the outer catches.
                    Fdi.FdiList<Fdi.DeviceAccess.ReadSpecifier> fdiReadSpecifiers = itemsToRead.ToFdiReadSpecifier(context);
                    
                    // The host's own IAsyncResult is kept against the wrapper the caller holds, so
                    // CancelRead can pass it to the host.
                    IAsyncResult tmpAsyncResult = _DeviceAccess?.DeviceModel?.BeginRead(fdiReadSpecifiers, returnInnerErrorInfo, maxAge, (asynchResult) =>
                    {
                        try
                        {
                            // Runs in the host's completion callback, so the host handle given to
                            // the callback is the one to end.
                            var deviceModelResolvedResult = _DeviceAccess?.DeviceModel?.EndRead(asynchResult);
                            // Converting data from FDI types to UIP datatypes
                            DpiList<ReadResult> finalResolvedReadResult = deviceModelResolvedResult.ToDpiReadResult(itemsToRead);

                            // Completing the UIP wrapper's async operation process first
                            if (finalResolvedReadResult == null)
                            {
                                // A conversion that yields null is treated as a failure of the
                                // whole read, not as an empty result.
                                _Log.Error("FdiDeviceModelService.BeginRead :: ReadResult is null");
                                // Fails the wrapper with a new Exception, which EndRead then meets
                                // instead of a result.
                                dpiAsyncResult.HandleException(new Exception("ReadResult is null"));
                            }
                            else
                                dpiAsyncResult?.Complete(finalResolvedReadResult);
                        }
                        catch (FdiMaxAgeInvalidException ex)
                        {
                            // These catches cover failures of the host EndRead and of the result
                            // conversion. All of them end in the wrapper, none in the host
                            // callback.
                            _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (FdiNothingToDoException ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (FdiTimeoutException ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (FdiUnexpectedErrorException ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (Exception ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                    }, null);
                    // Stored after the host BeginRead returns. Until this line runs, CancelRead
                    // finds no entry and hands the wrapper itself to the host. The table holds its
                    // entry only as long as the wrapper is alive.
                    _HostAsyncResultMap.Add(dpiAsyncResult, tmpAsyncResult);
                }
                catch (FdiMaxAgeInvalidException ex)
                {
                    // These catches cover failures in converting the specifiers or in starting the
                    // host read.
                    _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (FdiNothingToDoException ex)
                {
                    _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (FdiUnexpectedErrorException ex)
                {
                    _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                    dpiAsyncResult?.HandleException(ex);
                }
                catch (Exception ex)
                {
                    _Log?.Exception("FdiDeviceModelService.BeginRead :: Exception is ", ex);
                    dpiAsyncResult?.HandleException(ex);
                }
            });
            
            _Log?.Info("FdiDeviceModelService::(-) BeginRead");
            return dpiAsyncResult;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DpiList<ReadResult> EndRead(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) EndRead");
            DpiList<ReadResult> finalResolvedReadResult = null;

            try
            {
                // The handle must be the wrapper that BeginRead returned. Any other handle gives
                // null from this cast.
                var dpiReadAsyncResult = asyncResult as DpiAsyncOperation<DpiList<ReadResult>>;
                // Blocks the calling thread until the host callback or a catch block has completed
                // the wrapper.
                dpiReadAsyncResult.AsyncWaitHandle.WaitOne();
                // Reads what Complete or HandleException stored in the wrapper.
                finalResolvedReadResult = dpiReadAsyncResult.Result;
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndRead :: Exception is ", ex);
                // Rethrows the caught exception object itself, not a new wrapping Exception as
                // most other methods do.
                throw ex;
            }

            _Log?.Info("FdiDeviceModelService::(-) EndRead");
            return finalResolvedReadResult;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        public void CancelRead(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) CancelRead");
            try
            {
                // Swaps the BeginRead wrapper for the host's own handle. A handle not in the table
                // is passed on unchanged.
                _DeviceAccess?.DeviceModel?.CancelRead(GetHostAsyncResult(asyncResult));
            }
            catch (FdiUnexpectedErrorException ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelRead :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelRead :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            _Log?.Info("FdiDeviceModelService::(-) CancelRead");
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="context"></param>
        /// <param name="variablesToWrite"></param>
        /// <param name="returnInnerErrorInfo"></param>
        /// <param name="asyncCallback"></param>
        /// <param name="asyncState"></param>
        /// <returns></returns>
        public IAsyncResult BeginWrite(OperationContext context, DpiList<WriteSpecifier> variablesToWrite, bool returnInnerErrorInfo, AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info("FdiDeviceModelService::(+) BeginWrite");
            // Same pattern as BeginRead, with a device lock around the write. The steps are
            // convert, then init lock, then write, then exit lock.
            DpiAsyncOperation<DpiList<WriteResult>> dpiAsyncResult = new DpiAsyncOperation<DpiList<WriteResult>>(asyncCallback, asyncState);

            // The whole lock-and-write chain runs on a pool thread that nobody awaits. Its outcome
            // reaches the caller only through the wrapper.
            Task task = Task.Run(() =>
            {
                try
                {
                    // Converted before the lock is taken, so a conversion failure leaves no lock
                    // behind.
                    FdiList<Fdi.DeviceAccess.WriteSpecifier> convertedWriteVariables = variablesToWrite.ToFdiWriteSpecifier(context);
                    // Initialize lock.
                    NodeSpecifier lockNodeSpecifier = new NodeSpecifier(string.Empty, true);
                    // The lock is entered asynchronously. The host write starts only inside this
                    // callback, after EndInitLock has returned without throwing. The same
                    // lockNodeSpecifier object is later handed to BeginExitLock, so the enter and
                    // the exit name one node.
                    _DeviceAccess?.AccessControl?.BeginInitLock(lockNodeSpecifier, "", (result) =>
                    {
                        try
                        {
                            // Throws if the lock could not be taken. The write is then never
                            // started, and the failure is caught below and put into the wrapper.
                            _DeviceAccess?.AccessControl?.EndInitLock(result);
                            // The variables were converted before the lock was requested. Only the
                            // host call happens under the lock.
                            IAsyncResult tmpAsyncResult = _DeviceAccess?.DeviceModel?.BeginWrite(convertedWriteVariables, returnInnerErrorInfo, (callBack) =>
                            {
                                try
                                {
                                    // Runs in the host write's completion callback while the
                                    // device lock is still held.
                                    var deviceModelWriteResult = _DeviceAccess?.DeviceModel?.EndWrite(callBack);
                                    // Converting data from FDI types to UIP datatypes
                                    DpiList<WriteResult> finalResolvedWriteResult = deviceModelWriteResult.ToDpiWriteResult(variablesToWrite);

                                    // If finalResolvedWriteResult is null, it is an error condition and must throw specific error
                                    // Completing the UIP wrapper's async operation process first
                                    if (finalResolvedWriteResult == null)
                                    {
                                        // A conversion that yields null fails the whole write with
                                        // a new Exception, in the same way as the read path.
                                        _Log.Error("FdiDeviceModelService::BeginWrite: Write Result is null");
                                        dpiAsyncResult.HandleException(new Exception("Write Result is null"));
                                    }
                                    else
                                        dpiAsyncResult?.Complete(finalResolvedWriteResult);
                                }
                                catch (FdiLockRequiredException ex)
                                {
                                    // These catches cover the host EndWrite and the result
                                    // conversion, and each puts its exception into the wrapper.
                                    _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                                    dpiAsyncResult?.HandleException(ex);
                                }
                                catch (FdiNothingToDoException ex)
                                {
                                    _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                                    dpiAsyncResult?.HandleException(ex);
                                }
                                catch (FdiUnexpectedErrorException ex)
                                {
                                    _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                                    dpiAsyncResult?.HandleException(ex);
                                }
                                catch (FdiTimeoutException ex)
                                {
                                    _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                                    dpiAsyncResult?.HandleException(ex);
                                }
                                catch (Exception ex)
                                {
                                    _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                                    dpiAsyncResult?.HandleException(ex);
                                }
                                finally
                                {
                                    // Runs after every outcome of the write callback, so the lock
                                    // is released once the wrapper has been completed or failed.
                                    // The exit is started and ended in its own callback, and
                                    // nothing waits for it.
                                    _DeviceAccess?.AccessControl?.BeginExitLock(lockNodeSpecifier, exitLockResult =>
                                        {
                                            _DeviceAccess?.AccessControl?.EndExitLock(exitLockResult);
                                        }, null);
                                }
                            }, null);
                            // Same handle mapping as in BeginRead, made after the host BeginWrite
                            // returns and while the lock is held.
                            _HostAsyncResultMap.Add(dpiAsyncResult, tmpAsyncResult);
                        }
                        catch (FdiLockRequiredException ex)
                        {
                            // These catches cover EndInitLock and the start of the host write. The
                            // lock exit in the finally block above belongs only to the write
                            // callback and does not run here.
                            _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (FdiNothingToDoException ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (FdiUnexpectedErrorException ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                        catch (Exception ex)
                        {
                            _Log?.Exception("FdiDeviceModelService.BeginWrite :: Exception is ", ex);
                            dpiAsyncResult?.HandleException(ex);
                        }
                    }, null);
                }
                catch (Exception ex)
                {
                    // Covers a failure to convert the variables or to start BeginInitLock. No lock
                    // is held at that point.
                    _Log?.Exception("FdiDeviceModelService.BeginInitLock :: Exception is " + ex.ToString(), ex);
                    dpiAsyncResult?.HandleException(ex);
                }
            });
            
            _Log?.Info("FdiDeviceModelService::(-) BeginWrite");
            return dpiAsyncResult;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        /// <returns></returns>
        public DpiList<WriteResult> EndWrite(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) EndWrite");
            DpiList<WriteResult> finalResolvedWriteResult = null;

            try
            {
                // The handle must be the wrapper from BeginWrite.
                var dpiWriteAsyncResult = asyncResult as DpiAsyncOperation<DpiList<WriteResult>>;
                // Waits for the write callback or a catch block to complete the wrapper, which can
                // happen before the device lock has been released.
                dpiWriteAsyncResult.AsyncWaitHandle.WaitOne();
                finalResolvedWriteResult = dpiWriteAsyncResult.Result;
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.EndWrite :: Exception is ", ex);
                // Rethrows the caught object unchanged, as EndRead does.
                throw ex;
            }

            _Log?.Info("FdiDeviceModelService::(-) EndWrite");
            return finalResolvedWriteResult;
        }

        /// <summary>
        /// See description in IFdiDeviceModel.cs
        /// </summary>
        /// <param name="asyncResult"></param>
        public void CancelWrite(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiDeviceModelService::(+) CancelWrite");
            try
            {
                // Unwraps the BeginWrite wrapper to the host handle, the same way CancelRead does.
                _DeviceAccess?.DeviceModel?.CancelWrite(GetHostAsyncResult(asyncResult));
            }
            catch (FdiTimeoutException ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelWrite :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (FdiUnexpectedErrorException ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelWrite :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            catch (Exception ex)
            {
                _Log?.Exception("FdiDeviceModelService.CancelWrite :: Exception is ", ex);
                throw new Exception(ex?.Message, ex?.InnerException);
            }
            _Log?.Info("FdiDeviceModelService::(-) CancelWrite");
        }

        /// <summary>
        /// The host's handle behind a BeginRead or BeginWrite wrapper; any other handle is given
        /// back as it is.
        /// </summary>
        private IAsyncResult GetHostAsyncResult(IAsyncResult asyncResult)
        {
            // Example: a wrapper W from BeginRead stored against host handle H gives H. A browse
            // handle B that was never stored gives B. Null gives null. An entry whose stored value
            // is null also gives back the handle that was passed in.
            IAsyncResult hostAsyncResult = null;
            return asyncResult != null && _HostAsyncResultMap.TryGetValue(asyncResult, out hostAsyncResult) && hostAsyncResult != null ? hostAsyncResult : asyncResult;
        }

        /// <summary>
        /// A null handle is ignored. Otherwise Dictionary.Add throws ArgumentException if the same
        /// handle is already mapped.
        /// </summary>
        private void AddAsyncResultId(IAsyncResult key, Guid value)
        {
            if (key == null)
                return;

            lock (_AsyncStateMap)
            {
                _AsyncStateMap.Add(key, value);
            }
        }

        /// <summary>
        /// Does nothing for a null handle or one that is not mapped, so the finally blocks in the
        /// End methods can call it without checking first.
        /// </summary>
        private void RemoveAsyncResultId(IAsyncResult key)
        {
            if (key == null)
                return;

            lock (_AsyncStateMap)
            {
                if (_AsyncStateMap.ContainsKey(key))
                {
                    _AsyncStateMap.Remove(key);
                }
            }
        }

        /// <summary>
        /// Returns Guid.Empty when the handle is null or not mapped. Callers pass that value on to
        /// TryGetSubscriptionInfo without testing it.
        /// </summary>
        private Guid TryGetSubscriptionKey(IAsyncResult asyncResult)
        {
            Guid retVal = Guid.Empty;
            lock (_AsyncStateMap)
            {
                if (asyncResult != null && _AsyncStateMap.ContainsKey(asyncResult))
                {
                    retVal = _AsyncStateMap[asyncResult];
                }
            }
            return retVal;
        }

        /// <summary>
        /// Inserts the object, or replaces an object already stored under the same key. A replaced
        /// object is not disposed here.
        /// </summary>
        private void AddSubscriptionInfo(Guid key, SubscriptionInfo value)
        {
            bool retVal = false;
            lock (_SubscriptionInfoMap)
            {
                if (_SubscriptionInfoMap.ContainsKey(key))
                {
                    _SubscriptionInfoMap[key] = value; // update with new value
                }
                else
                {
                    _SubscriptionInfoMap.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Disposes the stored object before removing it. An absent key, such as Guid.Empty after a
        /// failed lookup, changes nothing.
        /// </summary>
        private void RemoveSubscriptionInfo(Guid key)
        {
            bool retVal = false;
            lock (_SubscriptionInfoMap)
            {
                if (_SubscriptionInfoMap.ContainsKey(key))
                {
                    var info = _SubscriptionInfoMap[key];
                    if (info != null)
                        info.Dispose();
                    _SubscriptionInfoMap.Remove(key);
                }
            }
        }

        /// <summary>
        /// Returns null when nothing is stored under the key.
        /// </summary>
        private SubscriptionInfo TryGetSubscriptionInfo(Guid subscriptionId)
        {
            SubscriptionInfo retVal = null;
            lock (_SubscriptionInfoMap)
            {
                _SubscriptionInfoMap.TryGetValue(subscriptionId, out retVal);
            }
            return retVal;
        }

        /// <summary>
        /// A null id is ignored. An equal id already present makes Add throw ArgumentException.
        /// </summary>
        private void AddSubscriptionId(DpiSubscriptionId key, Guid value)
        {
            if (key == null)
                return;

            lock (_SubscriptionIdMap)
            {
                _SubscriptionIdMap.Add(key, value);
            }
        }

        /// <summary>
        /// Does nothing for a null id or one not present.
        /// </summary>
        private void RemoveSubscriptionId(DpiSubscriptionId key)
        {
            if (key == null)
                return;

            lock (_SubscriptionIdMap)
            {
                if (_SubscriptionIdMap.ContainsKey(key))
                {
                    _SubscriptionIdMap.Remove(key);
                }
            }
        }

        /// <summary>
        /// Returns Guid.Empty for a null id or one that EndSubscribe never registered.
        /// </summary>
        private Guid TryGetSubscriptionId(DpiSubscriptionId subscriptionId)
        {
            Guid retVal = Guid.Empty;
            lock (_SubscriptionIdMap)
            {
                if (subscriptionId != null && _SubscriptionIdMap.ContainsKey(subscriptionId))
                {
                    retVal = _SubscriptionIdMap[subscriptionId];
                }
            }
            return retVal;
        }

        /// <summary>
        /// Public entry point for disposal. It does the same work as Dispose(true).
        /// </summary>
        public void Dispose()
        {
            Dispose(isDispose: true);
        }

        /// <summary>
        /// Only the true branch does anything. Clearing the maps drops their entries without
        /// disposing the SubscriptionInfo objects. _HostAsyncResultMap and _Log are left as they
        /// are.
        /// </summary>
        private void Dispose(bool isDispose)
        {
            if (isDispose)
            {
                // With the connection gone, the ?. chains in the public methods skip every host
                // call from here on.
                _DeviceAccess = null;

                if (_AsyncStateMap != null)
                {
                    _AsyncStateMap.Clear();
                }

                if (_SubscriptionInfoMap != null)
                {
                    _SubscriptionInfoMap.Clear();
                }

                if (_SubscriptionIdMap != null)
                {
                    _SubscriptionIdMap.Clear();
                }

                // The maps are set to null after being cleared, so any later call that locks or
                // reads them throws.
                _AsyncStateMap = null;
                _SubscriptionInfoMap = null;
                _SubscriptionIdMap = null;
            }
        }
    }
}
