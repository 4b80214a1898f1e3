/*
 * Carries HART, FF H1 and Profibus DPV1 transactions over an FDI device access object.
 * BeginTransaction returns a DpiAsyncOperation at once and, on a pool thread, runs a chain of
 * callbacks: take the device lock, enter direct access, serialize the request, transfer it, parse
 * the reply, exit direct access, then release the lock. EndTransaction blocks on that operation's
 * wait handle and reads its Result. Each failure along the chain is logged and passed to the
 * operation through HandleException; ReleaseLock then unwinds direct access, the lock, or both,
 * depending on how far the chain got. Dispose drops the device access and logger references that
 * the callbacks read.
 */
using System;
using System.Threading.Tasks;
using System.Xml.Serialization;
using Fdi.DeviceAccess;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;
using ralnoDex.DataTypes.Communication.FF;
using ralnoDex.DataTypes.Communication.HART;
using ralnoDex.DataTypes.Communication.Profibus;
using ralnoDex.DataTypes.DirectAccess.FF;
using ralnoDex.DataTypes.DirectAccess.Hart;
using ralnoDex.DataTypes.DirectAccess.Profibus;

namespace ralnoDex.Service
{
    public class FdiCommunicationChannel : IOnlineCommunicationChannel, ICommunicationChannel, IDisposable
    {
        /// <summary>
        /// Gives AccessControl, used for the lock, and DirectAccess, used for the transfer; Dispose
        /// sets it to null, and callbacks that read it through ?. then skip those calls.
        /// </summary>
        private IDeviceAccess _DeviceAccess;
        private ILogger _Log;

        public FdiCommunicationChannel(IDeviceAccess deviceAccess, ILogger log)
        {
            _DeviceAccess = deviceAccess;
            _Log = log;
        }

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

        public IAsyncResult BeginTransaction(TransactionRequest transactionRequest, AsyncCallback asyncCallback, object asyncState)
        {
            _Log?.Info("FdiCommunicationChannel::(+) BeginTransaction", LogType.General);
            // This object is what the caller gets back and later passes to EndTransaction; the
            // callbacks below finish it with Complete or HandleException.
            DpiAsyncOperation<TransactionResponse> dpiAsyncResult = new DpiAsyncOperation<TransactionResponse>(asyncCallback, asyncState);
            // Task.Run lets BeginTransaction return before the lock is requested, so any exception
            // from the chain is handled inside this task and never reaches the caller of
            // BeginTransaction.
            Task.Run(() => 
            {
                try
                {
                    // Lock and direct access are both keyed by the request Id, so a null request
                    // throws here and is reported as a BeginInitLock failure; so does a channel
                    // already disposed, whose operation would otherwise never complete.
                    _DeviceAccess.AccessControl.BeginInitLock(new NodeSpecifier(String.Empty, true),
                                transactionRequest.Id, (lockresult) =>
                                {
                                    try
                                    {
                                        // EndInitLock raises a lock failure here; the catch at the
                                        // end of this callback reports it and calls
                                        // ReleaseLock(false).
                                        _DeviceAccess?.AccessControl?.EndInitLock(lockresult);
                                        String id = transactionRequest?.Id;
                                        _DeviceAccess?.DirectAccess?.BeginInitDirectAccess(id, (initCallback) =>
                                        {
                                            try
                                            {
                                                _DeviceAccess?.DirectAccess?.EndInitDirectAccess(initCallback);
                                                try
                                                {
                                                    // The request is serialized only once the lock and
                                                    // direct access are both held; an unsupported
                                                    // request type gives String.Empty, which is still
                                                    // passed to BeginTransfer.
                                                    String transferData = GetTransferData(transactionRequest);
                                                    _DeviceAccess.DirectAccess.BeginTransfer(transferData, (transferCallBack) =>
                                                    {
                                                    try
                                                    {
                                                        // EndTransfer returns the device reply as a
                                                        // serialized string, which ParseResponseData reads
                                                        // according to the request's type.
                                                        String result = _DeviceAccess?.DirectAccess?.EndTransfer(transferCallBack);
                                                        // An empty reply is reported to the operation here;
                                                        // ParseResponseData below turns the same empty
                                                        // string into a null response.
                                                        if (String.IsNullOrEmpty(result))
                                                        {
                                                            _Log?.Error("DirectAccess Transfere result is null", LogType.General);
                                                            dpiAsyncResult?.HandleException(new System.Exception("DirectAccess Transfere result is null"));
                                                        }
                                                        TransactionResponse response = ParseResponseData(result, transactionRequest);
                                                    try
                                                        {
                                                            // Direct access is exited before the reply is handed
                                                            // over, so Complete runs only after
                                                            // EndExitDirectAccess has returned or thrown.
                                                            _DeviceAccess.DirectAccess.BeginExitDirectAccess(false, (exitCallback) =>
                                                            {
                                                                try
                                                                {
                                                                    _DeviceAccess?.DirectAccess?.EndExitDirectAccess(exitCallback);
                                                                    // The caller is released first and the lock second;
                                                                    // the false argument skips exiting direct access,
                                                                    // which this callback has already done.
                                                                    dpiAsyncResult?.Complete(response);
                                                                    ReleaseLock(false);
                                                                }
                                                                catch (Exception ex)
                                                                {
                                                                    _Log?.Exception("FdiCommunicationChannel.EndExitDirectAccess:: Exception is ", ex, LogType.General);
                                                                    // If exiting direct access fails, the parsed reply
                                                                    // is still delivered, and the lock is released.
                                                                    dpiAsyncResult?.Complete(response);
                                                                    ReleaseLock(false);
                                                                }
                                                            }, null);
                                                        }
                                                        catch (Exception ex)
                                                        {
                                                            _Log?.Exception("FdiCommunicationChannel.BeginExitDirectAccess:: Exception is ", ex, LogType.General);
                                                            // If BeginExitDirectAccess throws synchronously, the
                                                            // parsed reply is still delivered and the lock is
                                                            // released, as in the callback above.
                                                            dpiAsyncResult?.Complete(response);
                                                            ReleaseLock(false);
                                                        }
                                                    }
                                                    catch (Exception ex)
                                                        {
                                                            // When a step fails after the lock is taken, the
                                                            // error goes to the caller, then direct access and
                                                            // the lock are released.
                                                            _Log?.Exception("FdiCommunicationChannel.EndTransfer:: Exception is ", ex, LogType.General);
                                                            dpiAsyncResult?.HandleException(ex);
                                                            ReleaseLock(true);
                                                        }
                                                    }, null);

                                                }
                                                catch (Exception ex)
                                                {
                                                    // This catches exceptions from GetTransferData and
                                                    // from the BeginTransfer call itself;
                                                    // ReleaseLock(true) leaves direct access before
                                                    // unlocking.
                                                    _Log?.Exception("FdiCommunicationChannel.BeginTransfer:: Exception is ", ex, LogType.General);
                                                    dpiAsyncResult?.HandleException(ex);
                                                    ReleaseLock(true);
                                                }
                                            }
                                            catch (Exception ex)
                                            {
                                                _Log?.Exception("FdiCommunicationChannel.EndInitDirectAccess:: Exception is ", ex, LogType.General);
                                                // Here ReleaseLock(false) skips exiting direct
                                                // access and only releases the lock.
                                                dpiAsyncResult?.HandleException(ex);
                                                ReleaseLock(false);
                                            }

                                        }, null);

                                    }
                                    catch (Exception ex)
                                    {
                                        // Reached when EndInitLock or BeginInitDirectAccess
                                        // throws; direct access is not exited on this path.
                                        _Log?.Exception("FdiCommunicationChannel.BeginInitDirectAccess:: Exception is ", ex, LogType.General);
                                        dpiAsyncResult?.HandleException(ex);
                                        ReleaseLock(false);
                                    }

                                }, null);
                }
                catch (Exception ex)
                {
                    // The later steps have their own handlers, so this path is reached when the
                    // BeginInitLock call throws; no ReleaseLock follows here.
                    _Log?.Exception("FdiCommunicationChannel.BeginInitLock:: Exception is ", ex, LogType.General);
                    dpiAsyncResult?.HandleException(ex);
                }
            });


            _Log?.Info("FdiCommunicationChannel::(-) BeginTransaction", LogType.General);
            // This is returned before any device work has finished; it has to be passed to
            // EndTransaction to get the response.
            return dpiAsyncResult;
        }

        public TransactionResponse EndTransaction(IAsyncResult asyncResult)
        {
            _Log?.Info("FdiCommunicationChannel::(+) EndTransaction", LogType.General);
            TransactionResponse result = null;
            try
            {
                // The argument must be the object that BeginTransaction returned; anything else
                // casts to null, so no wait takes place and null is returned.
                DpiAsyncOperation<TransactionResponse> operationResult = asyncResult as DpiAsyncOperation<TransactionResponse>;
                // Blocks the calling thread until the operation's wait handle is set by the
                // transaction chain.
                operationResult?.AsyncWaitHandle?.WaitOne();
                result = operationResult?.Result;
            }
            catch (Exception ex)
            {
                // If waiting or reading Result throws, the exception is logged and result is still
                // null, because it is assigned only after Result is read.
                _Log?.Exception("FdiCommunicationChannel.EndTransaction :: Exception is ", ex, LogType.General);
                return result;
            }
            _Log?.Info("FdiCommunicationChannel::(-) EndTransaction", LogType.General);
            return result;
        }

        public void CancelTransaction(IAsyncResult asyncResult)
        {
        }

        /// <summary>
        /// Releases the device lock, leaving direct access first when asked; a failure is only logged.
        /// </summary>
        private void ReleaseLock(bool exitDirectAccess)
        {
            try
            {
                // With true, the exit callback calls this method again with false, so the lock is
                // released after direct access ends, even when EndExitDirectAccess threw.
                if (exitDirectAccess)
                {
                    _DeviceAccess?.DirectAccess?.BeginExitDirectAccess(false, (exitCallback) =>
                    {
                        try
                        {
                            _DeviceAccess?.DirectAccess?.EndExitDirectAccess(exitCallback);
                        }
                        catch (Exception ex)
                        {
                            _Log?.Exception("FdiCommunicationChannel.EndExitDirectAccess:: Exception is ", ex, LogType.General);
                        }
                        ReleaseLock(false);
                    }, null);
                    // Returns here because the lock is released by the nested ReleaseLock(false)
                    // call, not on this pass.
                    return;
                }
                // Uses the same empty NodeSpecifier arguments as the BeginInitLock call in
                // BeginTransaction.
                _DeviceAccess?.AccessControl?.BeginExitLock(new NodeSpecifier(String.Empty, true), (unlockResult) =>
                {
                    try
                    {
                        _DeviceAccess?.AccessControl?.EndExitLock(unlockResult);
                    }
                    catch (Exception ex)
                    {
                        _Log?.Exception("FdiCommunicationChannel.EndExitLock:: Exception is ", ex, LogType.General);
                    }
                }, null);
            }
            catch (Exception ex)
            {
                // Catches only synchronous throws from the Begin calls; failures reported in the
                // callbacks are logged there.
                _Log?.Exception("FdiCommunicationChannel.ReleaseLock:: Exception is ", ex, LogType.General);
            }
        }

        /// <summary>
        /// Maps each supported request type to its own send-data class and serializes that with
        /// Serializer&lt;T&gt;; a null request or an unsupported type gives String.Empty.
        /// </summary>
        private string GetTransferData(TransactionRequest transactionRequest)
        {
            if(transactionRequest == null)
            {
                _Log?.Error("FdiCommunicationChannel::GetTransferData:Failed to get the tranfer data, arguments is null or invalid", LogType.General);
                return String.Empty;
            }

            String transferData = String.Empty;            

            // The type checks run in order HART, FF H1, Profibus, and the first match decides the
            // format.
            if (transactionRequest is HartTransactionRequest)
            {
                HartTransactionRequest request = transactionRequest as HartTransactionRequest;
                HartTransferSendData send = new HartTransferSendData()
                {
                    Command = (UInt32)request.CommandNumber,
                    Request = request.CommunicationData
                };

                transferData = Serializer<HartTransferSendData>.Serialize(send, null);
            }
            else if (transactionRequest is FFH1TransactionRequest)
            {
                FFH1TransactionRequest request = transactionRequest as FFH1TransactionRequest;
                FFTransferSendData send = new FFTransferSendData()
                {
                    OdIndex = request.Index,
                    OdSubIndex = request.SubIndex,
                    DATA = request.CommunicationData,
                    Operation = request.Operation
                };
                transferData = Serializer<FFTransferSendData>.Serialize(send, null);
            }
            else if (transactionRequest is ProfibusDpv1TransactionRequest)
            {
                ProfibusDpv1TransactionRequest request = transactionRequest as ProfibusDpv1TransactionRequest;

                // In an unchecked context these UInt16 casts keep only the low 16 bits of an
                // integer Slot or Index, so 65537 would become 1.
                ProfibusTransferSendData send = new ProfibusTransferSendData()
                {
                    Slot = (UInt16)request.Slot,
                    Index = (UInt16)request.Index,
                    Request = request.CommunicationData,
                    Operation = request.Operation,
                    
                };

                transferData = Serializer<ProfibusTransferSendData>.Serialize(send, null);
            }


            return transferData;
        }

        /// <summary>
        /// Sets the response Id to the request Id so the caller can match replies; an empty reply
        /// returns null, and one that fails to parse returns a response whose ErrorInformation holds
        /// the error.
        /// </summary>
        private TransactionResponse ParseResponseData(string result, TransactionRequest transactionRequest)
        {
            if (String.IsNullOrEmpty(result)) { return null; }

            TransactionResponse response = null;

            // The parser is chosen by the request type, not by the content of the reply; an
            // unrecognised type leaves response null.
            if (transactionRequest is HartTransactionRequest)
            {
                response = GetHARTResponse(result);
                if(response != null)
                {
                    response.Id = transactionRequest.Id;
                }
            }
            else if(transactionRequest is FFH1TransactionRequest)
            {
                response = GetFFResponse(result);
                if (response != null)
                {
                    response.Id = transactionRequest.Id;
                }
            }
            else if(transactionRequest is ProfibusDpv1TransactionRequest)
            {
                response = GetProfibusResponse(result);
                if (response != null)
                {
                    response.Id = transactionRequest.Id;
                }
            }


            return response;
        }

        private TransactionResponse GetProfibusResponse(string result)
        {
            // The response object is created before deserializing, so a parse failure returns a
            // response that carries the error, not null.
            ProfibusDpv1TransactionResponse commResponse = new ProfibusDpv1TransactionResponse();
            try
            {
                ProfibusTransferResultData response = Serializer<ProfibusTransferResultData>.Deserialize(result);
                // ResponseCodes is read even when response is null; that throws, and the catch
                // below records the error in ErrorInformation.
                if (response != null)
                {
                    commResponse.CommunicationData = response?.Reply;
                }
                if (response.ResponseCodes != null)
                {
                    // Response codes become an uppercase hex string with no separators: bytes
                    // {0x0A, 0xFF} give "0A-FF" from BitConverter and then "0AFF".
                    commResponse.ErrorCode = BitConverter.ToString(response.ResponseCodes).Replace("-", string.Empty);
                }

            }
            catch (Exception ex)
            {
                _Log?.Error("FdiCommunicationChannel::GetProfibusResponse:Exception occured " + ex.ToString(), LogType.General);
                commResponse.ErrorInformation = new CommunicationError { Error = CommunicationErrors.unknownError, ErrorDescriptor = ex.Message };
            }
            return commResponse;
        }

        /// <summary>
        /// Fills an FF H1 response from a ReceiveData reply; as in the Profibus parser, a parse
        /// failure returns the response with ErrorInformation set rather than null.
        /// </summary>
        private TransactionResponse GetFFResponse(string result)
        {
            FFH1TransactionResponse commResponse = new FFH1TransactionResponse();
            try
            {
                ReceiveData response = Serializer<ReceiveData>.Deserialize(result);
                if (response != null)
                {
                    if(response.Data != null)
                    {
                        // Data present sets ErrorCode to 0, but a ResponseCode read below then
                        // overwrites it with its ErrorClass.
                        commResponse.CommunicationData = response?.Data;
                        commResponse.ErrorCode = 0;
                    }
                    if(response?.ResponseCode != null)
                    {
                        commResponse.ErrorCode = (UInt32)response.ResponseCode.ErrorClass;
                        // Only a non-zero error class adds ErrorInformation, which holds
                        // TransferFailed, the additional description, and the additional code as
                        // an inner error.
                        if(commResponse.ErrorCode != 0)
                        {
                            commResponse.ErrorInformation = new CommunicationError
                            {
                                Error = CommunicationErrors.TransferFailed,
                                ErrorCode = response.ResponseCode.ErrorClass.ToString(),
                                ErrorDescriptor = response.ResponseCode.AdditionalDescription,
                                InnerError = new CommunicationError { ErrorCode = response.ResponseCode.AdditionalCode.ToString() }
                            };
                        }
                    }

                  

                }
                else
                {
                    // A null parse result is turned into an exception so that the catch fills
                    // ErrorInformation with unknownError.
                    throw new Exception("The reply could not be read.");
                }

            }
            catch (Exception ex)
            {
                _Log?.Error("FdiCommunicationChannel::GetFFResponse:Exception occured " + ex.ToString(), LogType.General);
                commResponse.ErrorInformation = new CommunicationError { Error = CommunicationErrors.unknownError, ErrorDescriptor = ex.Message };
            }
            return commResponse;           
        }

        private TransactionResponse GetHARTResponse(string result)
        {

            // Status is created up front so the Reply branches can set its fields without null
            // checks.
            HartTransactionResponse commResponse = new HartTransactionResponse()
            {
                Status = new HartStatus(),
            };

            try
            {
                HartTransferResultData response = Serializer<HartTransferResultData>.Deserialize(result);

                if (response != null)
                {
                    // A null Command throws on the cast; the exception is caught and the response
                    // comes back with the error.
                    commResponse.CommandNumber = (Int32)response?.Command;
                    // Reply layout: one byte is the communication status; two bytes are the
                    // command and device status; longer replies add the remaining bytes as data.
                    // An empty reply sets none of these.
                    if (response?.Reply != null)
                    {
                        if (response?.Reply?.Length == 2)
                        {
                            commResponse.Status.CommandStatus = (Int32)response?.Reply[0];
                            commResponse.Status.DeviceStatus = (Int32)response?.Reply[1];
                        }
                        // This if is separate from the length-2 check above, and a 2-byte reply
                        // matches neither branch of it.
                        if (response?.Reply?.Length == 1)
                        {
                            commResponse.Status.CommunicationStatus = (Int32)response?.Reply[0];
                        }
                        else if (response?.Reply?.Length > 2)
                        {
                            commResponse.Status.CommandStatus = (Int32)response?.Reply[0];
                            commResponse.Status.DeviceStatus = (Int32)response?.Reply[1];
                            // For example, Reply {0x00, 0x40, 0x12, 0x34} gives CommandStatus 0,
                            // DeviceStatus 64 and CommunicationData {0x12, 0x34}; this branch
                            // always has at least one data byte.
                            Byte[] commData = new Byte[response.Reply.Length - 2];
                            Array.Copy(response.Reply, 2, commData, 0, response.Reply.Length - 2);
                            commResponse.CommunicationData = commData;
                        }
                    }
                }
                else
                {
                    throw new Exception("The reply could not be read.");
                }

            }
            catch (Exception ex)
            {
                _Log?.Error("FdiCommunicationChannel::GetHARTResponse:Exception occured " + ex.ToString(), LogType.General);
                commResponse.ErrorInformation = new CommunicationError { Error = CommunicationErrors.unknownError, ErrorDescriptor = ex.Message };
            }
            return commResponse;
        }

    /// <summary>
    /// Only nulls the device access and logger references; a transaction still in flight then sees
    /// null in the calls that use ?. operators.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
    }

    private void Dispose(bool isDispose)
    {
        if(isDispose)
        {
            _DeviceAccess = null;
            _Log = null;
        }
    }
}
}
