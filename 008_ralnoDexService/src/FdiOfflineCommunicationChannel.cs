/*
 * Adapts the host's list-based device model calls to a channel that handles one item per call.
 * Each Begin call wraps its single specifier in a one-item list and converts it with
 * OfflineContext. It then starts the host's asynchronous call. Both the host's completion callback
 * and any exception thrown while starting feed one DpiAsyncOperation, and the matching End call
 * blocks on it. Each failure completes that operation with a Bad result that carries the
 * exception's type name and message. The enable and disable calls do nothing and return null.
 */
using System;
using System.Linq;
using Fdi.DeviceAccess;
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;
using ralnoDex.DataTypes.DataValues;
using ReadResult = ralnoDex.DataTypes.ReadResult;
using ReadSpecifier = ralnoDex.DataTypes.ReadSpecifier;
using StatusCode = ralnoDex.DataTypes.StatusCode;
using WriteResult = ralnoDex.DataTypes.WriteResult;
using WriteSpecifier = ralnoDex.DataTypes.WriteSpecifier;

namespace ralnoDex.Service
{
    /// <summary>
    /// Channel to the FDI host's offline data set: one item per call, read and written through the
    /// host's device model with offline node specifiers. A failed call gives a Bad result for the item.
    /// </summary>
    public class FdiOfflineCommunicationChannel : IOfflineCommunicationChannel, IDisposable
    {
        /// <summary>
        /// Shared by every instance and every call; the code here sets only its OperationMode, to
        /// Offline, and never changes it afterwards.
        /// </summary>
        private static readonly OperationContext OfflineContext = new OperationContext() { OperationMode = OperationMode.Offline };
        private IDeviceAccess _DeviceAccess;
        private ILogger _Log;

        public FdiOfflineCommunicationChannel(IDeviceAccess deviceAccess, ILogger log)
        {
            _DeviceAccess = deviceAccess;
            _Log = log;
        }

        public IAsyncResult BeginRead(ReadSpecifier readRequest, AsyncCallback asyncCallback, object asyncState)
        {
            // The host takes lists, so the single request becomes a one-item list; the same list
            // is passed again to ToDpiReadResult together with the host's results.
            DpiList<ReadSpecifier> items = new DpiList<ReadSpecifier>() { readRequest };
            DpiAsyncOperation<ReadResult> operation = new DpiAsyncOperation<ReadResult>(asyncCallback, asyncState);
            // Used both by the catch around the start of the call and inside the host callback. It
            // logs the exception and completes the operation with a Bad result built from it.
            void Fail(Exception ex)
            {
                _Log?.Exception(string.Format("FdiOfflineCommunicationChannel::BeginRead: Offline data set access failed for {0}", readRequest?.Name), ex, LogType.General);
                operation.Complete(GetBadReadResult(readRequest, GetDiagnosticInformation(ex)));
            }
            // The operation completes with the converted result, or with a Bad result when the
            // host fails.
            try
            {
                // An exception thrown while starting the call is caught by the outer catch, while
                // exceptions from EndRead or from the conversion are caught inside the callback.
                _DeviceAccess.DeviceModel.BeginRead(items.ToFdiReadSpecifier(OfflineContext), true, 0, (hostResult) =>
                {
                    ReadResult result;
                    try
                    {
                        // FirstOrDefault gives null when the host returns no results; that case is
                        // handled below.
                        result = _DeviceAccess.DeviceModel.EndRead(hostResult).ToDpiReadResult(items).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        Fail(ex);
                        // Returning here keeps the callback from completing the operation a second
                        // time after Fail has already completed it.
                        return;
                    }
                    // A missing result becomes Bad with an empty DiagnosticInformation, so the
                    // caller gets no SymbolicId or text.
                    operation.Complete(result ?? GetBadReadResult(readRequest, new DiagnosticInformation()));
                }, null);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
            // The operation is returned even when Fail has already completed it; EndRead then
            // finds it complete.
            return operation;
        }

        public ReadResult EndRead(IAsyncResult asyncResult)
        {
            return End<ReadResult>(asyncResult);
        }

        public IAsyncResult BeginWrite(WriteSpecifier writeRequest, AsyncCallback asyncCallback, object asyncState)
        {
            DpiList<WriteSpecifier> items = new DpiList<WriteSpecifier>() { writeRequest };
            DpiAsyncOperation<WriteResult> operation = new DpiAsyncOperation<WriteResult>(asyncCallback, asyncState);
            void Fail(Exception ex)
            {
                _Log?.Exception(string.Format("FdiOfflineCommunicationChannel::BeginWrite: Offline data set access failed for {0}", writeRequest?.Name), ex, LogType.General);
                operation.Complete(GetBadWriteResult(writeRequest, GetDiagnosticInformation(ex)));
            }
            // The operation completes with the converted result, or with a Bad result when the
            // host fails.
            try
            {
                // Mirrors BeginRead: host exceptions and a missing result both become a Bad
                // WriteResult.
                _DeviceAccess.DeviceModel.BeginWrite(items.ToFdiWriteSpecifier(OfflineContext), true, (hostResult) =>
                {
                    WriteResult result;
                    try
                    {
                        result = _DeviceAccess.DeviceModel.EndWrite(hostResult).ToDpiWriteResult(items).FirstOrDefault();
                    }
                    catch (Exception ex)
                    {
                        Fail(ex);
                        return;
                    }
                    operation.Complete(result ?? GetBadWriteResult(writeRequest, new DiagnosticInformation()));
                }, null);
            }
            catch (Exception ex)
            {
                Fail(ex);
            }
            return operation;
        }

        public WriteResult EndWrite(IAsyncResult asyncResult)
        {
            return End<WriteResult>(asyncResult);
        }

        private static ReadResult GetBadReadResult(ReadSpecifier readRequest, DiagnosticInformation error)
        {
            // NullValue keeps Value non-null on failure. Both timestamps are the local time of the
            // failure, and a null request gives a null Name.
            return new ReadResult(new NullValue(), StatusCode.Bad, DateTime.Now, DateTime.Now, error) { Name = readRequest?.Name };
        }

        private static WriteResult GetBadWriteResult(WriteSpecifier writeRequest, DiagnosticInformation error)
        {
            return new WriteResult(writeRequest?.Name, StatusCode.Bad, error);
        }

        private static DiagnosticInformation GetDiagnosticInformation(Exception ex)
        {
            // The exception's type name becomes the SymbolicId and its message the text, with an
            // empty locale; for example, a TimeoutException gives the SymbolicId
            // "TimeoutException".
            return new DiagnosticInformation(ex.GetType().Name, new LocalizedText(ex.Message, string.Empty));
        }

        private static T End<T>(IAsyncResult asyncResult)
        {
            // The cast throws when asyncResult is not a DpiAsyncOperation of this result type.
            DpiAsyncOperation<T> operation = (DpiAsyncOperation<T>)asyncResult;
            // Blocks the caller until either the host callback or Fail completes the operation.
            operation.AsyncWaitHandle.WaitOne();
            return operation.Result;
        }

        #region ICommunicationChannel
        /// <summary>
        /// The offline data set is always there: like the online channel, nothing to enable.
        /// </summary>
        public IAsyncResult BeginEnableCommunication(ConnectRequest connectRequest, AsyncCallback asyncCallback, object asyncState)
        {
            // There is no operation here, so null is returned, and EndEnableCommunication returns
            // null as well.
            return null;
        }

        public ConnectResponse EndEnableCommunication(IAsyncResult asyncResult)
        {
            return null;
        }

        public IAsyncResult BeginDisableCommunication(DisconnectRequest disconnectRequest, AsyncCallback asyncCallback, object asyncState)
        {
            return null;
        }

        public DisconnectResponse EndDisableCommunication(IAsyncResult asyncResult)
        {
            return null;
        }
        #endregion

        public void Dispose()
        {
            // Only the host reference is dropped. After this, starting a call throws on the null
            // reference, and so does a pending callback when it calls EndRead or EndWrite. Fail
            // then completes that operation with a Bad result.
            _DeviceAccess = null;
        }
    }
}
