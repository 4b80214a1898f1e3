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
            DpiList<ReadSpecifier> items = new DpiList<ReadSpecifier>() { readRequest };
            DpiAsyncOperation<ReadResult> operation = new DpiAsyncOperation<ReadResult>(asyncCallback, asyncState);
            Run(readRequest?.Name, operation, error => new ReadResult(new NullValue(), StatusCode.Bad, DateTime.Now, DateTime.Now, error) { Name = readRequest?.Name },
                done => _DeviceAccess.DeviceModel.BeginRead(items.ToFdiReadSpecifier(OfflineContext), true, 0,
                    hostResult => done(() => _DeviceAccess.DeviceModel.EndRead(hostResult).ToDpiReadResult(items).FirstOrDefault()), null));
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
            Run(writeRequest?.Name, operation, error => new WriteResult(writeRequest?.Name, StatusCode.Bad, error),
                done => _DeviceAccess.DeviceModel.BeginWrite(items.ToFdiWriteSpecifier(OfflineContext), true,
                    hostResult => done(() => _DeviceAccess.DeviceModel.EndWrite(hostResult).ToDpiWriteResult(items).FirstOrDefault()), null));
            return operation;
        }

        public WriteResult EndWrite(IAsyncResult asyncResult)
        {
            return End<WriteResult>(asyncResult);
        }

        /// <summary>
        /// Starts the host call; its callback hands over the function that ends it. The operation
        /// completes with the converted result, or with the Bad result when the host fails.
        /// </summary>
        private void Run<T>(string name, DpiAsyncOperation<T> operation, Func<DiagnosticInformation, T> badResult, Action<Action<Func<T>>> begin) where T : class
        {
            Action<Exception> fail = e =>
            {
                _Log?.Exception(string.Format("FdiOfflineCommunicationChannel::Run: Offline data set access failed for {0}", name), e, LogType.General);
                operation.Complete(badResult(new DiagnosticInformation(e.GetType().Name, new LocalizedText(e.Message, string.Empty))));
            };

            try
            {
                begin(end =>
                {
                    T result;
                    try
                    {
                        result = end();
                    }
                    catch (Exception e)
                    {
                        fail(e);
                        return;
                    }

                    operation.Complete(result ?? badResult(new DiagnosticInformation()));
                });
            }
            catch (Exception e)
            {
                fail(e);
            }
        }

        private static T End<T>(IAsyncResult asyncResult)
        {
            DpiAsyncOperation<T> operation = (DpiAsyncOperation<T>)asyncResult;
            operation.AsyncWaitHandle.WaitOne();
            return operation.Result;
        }

        #region ICommunicationChannel
        /// <summary>
        /// The offline data set is always there: like the online channel, nothing to enable.
        /// </summary>
        public IAsyncResult BeginEnableCommunication(ConnectRequest connectRequest, AsyncCallback asyncCallback, object asyncState)
        {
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
            _DeviceAccess = null;
        }
    }
}
