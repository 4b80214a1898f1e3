/*
 * Connects the generic data source to a HART device. Read and write requests are grouped by the
 * configured HART command that carries each item. Each command's transactions are packed, sent
 * over the online communication channel and awaited one at a time, and the unpacked parameters are
 * scaled and written into per-item results and the cache. Initialize must run first: it loads the
 * command configuration and, when a configuration change parameter is defined, starts a repeating
 * timer. Each tick sends command 0 on a background delegate and clears the cache when the polled
 * change counter differs from the value seen on the previous poll.
 */
namespace ralnoDex.HART
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Timers;
    using ralnoDex.Core;
    using ralnoDex.Core.Common;
    using ralnoDex.Core.Communication;
    using ralnoDex.Core.Configuration;
    using ralnoDex.Core.DataAccess;
    using ralnoDex.Core.Log;
    using ralnoDex.Core.Util;
    using ralnoDex.DataTypes;
    using ralnoDex.DataTypes.Communication;
    using ralnoDex.DataTypes.Communication.HART;
    using ralnoDex.DataTypes.DataValues;
    using Timer = System.Timers.Timer;

    /// <summary>
    /// Defines the <see cref="HartDataSource" />
    /// </summary>
    public class HartDataSource : DataSource
    {
        #region Private Fields
        /// <summary>
        /// Command definitions loaded by Initialize: it maps item names to command names, returns
        /// commands by name or number, and supplies the change counter parameter. It stays null
        /// until Initialize builds it, and Dispose sets it back to null.
        /// </summary>
        private HartCommandConfiguration _Configuration;

        /// <summary>
        /// Defines the _configTimer
        /// </summary>
        private Timer _ConfigTimer = null;

        /// <summary>
        /// Defines the _configChangeParam
        /// </summary>
        private DpiList<ReadSpecifier> _ConfigChangeParam = null;

        /// <summary>
        /// Defines the _communicationChannel
        /// </summary>
        private IOnlineCommunicationChannel _CommunicationChannel;

        /// <summary>
        /// Defines the _changeCounterMap
        /// </summary>
        private DpiList<Parameter> _ChangeCounterMap;

        /// <summary>
        /// Defines the DEVICE_STATUS
        /// </summary>
        private const string DEVICE_STATUS = "device_status";

        /// <summary>
        /// Receives the progress of Read, per command sent.
        /// </summary>
        public IProgress<ProgressReportModel> progressModel;
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="HartDataSource"/> class.
        /// </summary>
        /// <param name="communicationChannel">The communicationChannel<see cref="IOnlineCommunicationChannel"/></param>
        /// <param name="container">The container<see cref="IDPIContainer"/></param>
        /// <param name="logger">The logger<see cref="ILogger"/></param>
        public HartDataSource(IOnlineCommunicationChannel communicationChannel, IDPIContainer container, ILogger logger)
            : base(container, logger)
        {
            // From here on this data source owns the channel: Dispose disposes it along with the
            // configuration and the timer.
            _CommunicationChannel = communicationChannel;
            // Starts empty. The first change counter poll that unpacks with Good status adds the
            // counter parameter, and later polls compare against that entry and overwrite it.
            _ChangeCounterMap = new DpiList<Parameter>();
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// Initializes the dataSource
        /// </summary>
        /// <param name="configFilePath">The configFilePath<see cref="string"/></param>
        /// <returns>The <see cref="bool"/></returns>
        public override bool Initialize(string configFilePath)
        {
            // Base initialization runs first; if it fails, nothing HART-specific is loaded and
            // false is returned.
            var result = base.Initialize(configFilePath);
            if (!result)
            {
                return result;
            }

            // The configuration receives this data source, the FDA configuration, the type loader
            // and the logger, and then reads its command definitions from the same file path given
            // to the base.
            this._Configuration = new HartCommandConfiguration(this, this._FDAConfiguration, this._TypeLoader, this._Logger);
            result = this._Configuration.Load(configFilePath);
            if (!result)
            {
                this._Logger.Error($"HartDataSource::Initialize:Failed to load the HartConfiguration from the path {configFilePath}", LogType.FileOnly);
                return false;
            }

            // Initialize is reached only after Load has succeeded; a failed load returns false
            // before the configuration is prepared.
            this._Configuration.Initialize();

            // Without a change counter parameter the source still counts as initialized. Result is
            // true here, but no timer is created, so polling never clears the cache.
            ConfigChangeParameter changeCounterParameter = this._Configuration?.GetDeviceConfigurationChangeParameter();

            if (changeCounterParameter == null)
            {
                this._Logger.Error("HartDataSource::Initialize:Failed to send the ChangeCounter Request, device configuration parameters is not defined", LogType.FileOnly);
                return result;
            }

            // creating a readable counter parameter
            this._ConfigChangeParam = new DpiList<ReadSpecifier>();
            // Exactly one specifier is added, so _ConfigChangeParam[0] in SendChangeCounterRequest
            // names the change counter.
            this._ConfigChangeParam.Add(new ReadSpecifier() { Name = changeCounterParameter.Name });

            this._ConfigTimer = new Timer();
            this._ConfigTimer.Elapsed += this.OnConfigTimerElapased;
            // MonitorInterval is taken as seconds: 30 gives 30000 ms, and 0 falls back to 300000
            // ms, which is five minutes. A System.Timers.Timer repeats by default, so the poll
            // runs on every interval until Dispose.
            this._ConfigTimer.Interval = changeCounterParameter.MonitorInterval == 0 ? 300000 : changeCounterParameter.MonitorInterval * 1000; // Interval in milliseconds
            // Enabling starts the countdown. Elapsed is raised on a thread-pool thread, so a poll
            // can run at the same time as a Read or Write on another thread.
            this._ConfigTimer.Enabled = true;

            return result;
        }

        /// <summary>
        /// The OnConfigTimerElapased
        /// </summary>
        /// <param name="sender">The sender<see cref="object"/></param>
        /// <param name="e">The events<see cref="ElapsedEventArgs"/></param>
        private void OnConfigTimerElapased(object sender, ElapsedEventArgs e)
        {
            // The tick only starts the poll. SendChangeCounterRequest hands the work to a delegate
            // invoked asynchronously and returns at once.
            this.SendChangeCounterRequest();
        }

        /// <summary>
        /// The Read
        /// </summary>
        /// <param name="readRequest">The readRequest<see cref="DPIReadRequest"/></param>
        protected override void Read(DPIReadRequest readRequest)
        {
            // An empty but non-null specifier list passes this check and goes through the normal
            // path, ending with default results and no device traffic.
            if (readRequest == null || readRequest.ReadSpecifiers == null)
            {
                this._Logger.Error("HartDataSource::Read:Failed to process the read request, input argument is null or invalid", LogType.FileOnly);
                (readRequest.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>).Complete(null);
                return;
            }

            // The specifier list is passed by ref to the base helper that builds the default
            // results. Those results are filled in below and handed to Complete in the finally
            // block.
            var lstReadItems = readRequest.ReadSpecifiers;
            var readResults = this.GetDefaultReadResults(ref lstReadItems);
            try
            {
                // Only items the cache does not serve (missing or not cacheable) are grouped into
                // commands and sent to the device. Cached items are filled into readResults here.
                var lstUnCachedItems = this.ValidateCache(readRequest.ReadSpecifiers, ref readResults);

                // The map key is a command name and its value the distinct item names that command
                // carries. For example, items A and B on command "3" and C on "1" give {"3": [A,
                // B], "1": [C]}. Only uncached items go in, so a fully cached request yields an
                // empty map and no transactions.
                Dictionary<string, List<string>> readCmdMap = this.GetReadCommandMap(lstUnCachedItems);

                if (readCmdMap == null)
                {
                    this._Logger.Error("HartDataSource::Read:Failed to get command information for request items, unable to process the request", LogType.FileOnly);
                    // Returning inside try still runs the finally block, so the caller gets the
                    // default results and progress still reaches 100.
                    return;
                }
                DpiList<ReadResult> transactionResults = new DpiList<ReadResult>();
                int commandsDone = 0;

                foreach (string cmdName in readCmdMap.Keys)
                {
                    // Progress is reported before each command, and skipped commands count too.
                    // With 4 commands it reports 0, 25, 50 and 75, and the finally block adds 100.
                    // Integer division truncates, so 3 commands give 0, 33 and 66.
                    this.progressModel?.Report(new ProgressReportModel { PercentageComplete = commandsDone++ * 100 / readCmdMap.Count });

                    // Check command name is null or empty
                    if (string.IsNullOrEmpty(cmdName))
                    {
                        continue;
                    }

                    // Get map item details from the dictionary
                    var itemList = readCmdMap[cmdName];
                    // Only HartCommand instances are processed, because the transaction collection
                    // and the command number come from that type.
                    var command = this._Configuration?.GetCommand(cmdName);
                    if (command == null || !(command is HartCommand))
                    {
                        this._Logger.Error($"HartDataSource::Read:Command configuration is not avilable, failed to process the item for the command {command}", LogType.FileOnly);
                        continue;
                    }

                    HartCommand readCommand = command as HartCommand;

                    HartTransactionRequest readTransaction = new HartTransactionRequest();
                    // One request object and one Id serve every transaction of this command. Each
                    // pass overwrites CommunicationData, and each response must carry this same
                    // Id.
                    readTransaction.Id = Guid.NewGuid().ToString();
                    // A command can consist of several transactions. Each one is packed, sent and
                    // checked on its own, and a failure skips only that transaction.
                    var transactionCollection = readCommand.GetTransactionCollection();

                    foreach (var transaction in transactionCollection)
                    {
                        if (transaction == null)
                        {
                            continue;
                        }

                        // Pack receives the whole uncached list, not just this command's itemList,
                        // and takes from it what the transaction needs. A null result skips the
                        // transaction without marking any result.
                        readTransaction.CommunicationData = command.Pack(transaction, lstUnCachedItems);
                        if (readTransaction.CommunicationData == null)
                        {
                            continue;
                        }

                        readTransaction.CommandNumber = readCommand.CommandNumber;

                        if (this._CommunicationChannel == null)
                        {
                            continue;
                        }

                        // The completion callback is empty because EndTransaction below blocks
                        // until the response arrives, so transactions go out strictly one after
                        // another.
                        var transactionResult = this._CommunicationChannel?.BeginTransaction(readTransaction, result => { });

                        // Blocking Transaction
                        TransactionResponse response = this._CommunicationChannel?.EndTransaction(transactionResult);

                        if (response == null)
                        {
                            this._Logger.Error("HartDataSource::Read: Failed. Transaction response is invalid or null", LogType.FileOnly);
                            continue;
                        }

                        // A response with another Id belongs to some other request. The items of
                        // this transaction are marked BadConfigurationError instead of being
                        // filled from that data.
                        if (response.Id != readTransaction.Id)
                        {
                            // If transaction response Id is not same as transaction request Id, return Bad StatusCode
                            this._Logger.Error($"HartDataSource::Read:Transaction Response Id is not matches with transaction Request, return Bad StatusCode", LogType.FileOnly);
                            this.UpdateReadResultsWithStatus(StatusCodes.BadConfigurationError, string.Empty, "Transaction Response Id is not matches with transaction Request", ref readResults, itemList, transaction);
                            continue;
                        }

                        // CommDriverWarning does not count as a failure here: such a response is
                        // still unpacked and its values used.
                        if (response.ErrorInformation != null && response.ErrorInformation.Error != CommunicationErrors.CommDriverWarning)
                        {
                            // If any error occurred in transaction response, return Bad StatusCode
                            this._Logger.Error($"HartDataSource::Read:Command {command} execution fail, return error information", LogType.FileOnly);

                            // The response's ErrorCode and ErrorDescriptor become the diagnostic
                            // code and text of each affected result.
                            this.UpdateReadResultsWithStatus(StatusCodes.BadOther, response.ErrorInformation.ErrorCode, response.ErrorInformation.ErrorDescriptor, ref readResults, itemList, transaction);
                            continue;
                        }

                        if (!(response is HartTransactionResponse))
                        {
                            // if transaction response is other than hart Transaction
                            this._Logger.Error($"HartDataSource::ExecuteReadRequest:Command {command} execution fail, Invalid Transaction Response Received", LogType.FileOnly);
                            // A response of any other type cannot be unpacked as HART, so the
                            // items of this transaction get BadParserConfigError.
                            this.UpdateReadResultsWithStatus(StatusCodes.BadParserConfigError, string.Empty, "Invalid Transaction Response Received", ref readResults, itemList, transaction);
                            continue;
                        }

                        HartTransactionResponse hartresponse = response as HartTransactionResponse;

                        // Get Parameter details from transaction response
                        DpiList<Parameter> responses;
                        string errorInfo = string.Empty;
                        string errorCode = string.Empty;
                        // Unpack turns the raw response into named parameters and reports its own
                        // status, error code and text. These become the diagnostics of the
                        // affected results when the status is not Good.
                        StatusCode conversionStatus = command.Unpack(response, out responses, out errorCode, out errorInfo);

                        if (conversionStatus != StatusCodes.Good)
                        {
                            this.UpdateReadResultsWithStatus(StatusCodes.Bad, errorCode, errorInfo, ref readResults, itemList, transaction);
                            continue;
                        }
                        else if (responses == null)
                        {
                            this._Logger.Error($"HartDataSource::Read:Command {command} execution fail, Invalid Transaction Response Received, Data Conversion failed", LogType.FileOnly);
                            this.UpdateReadResultsWithStatus(StatusCodes.BadOther, string.Empty, "Invalid Transaction Response Received", ref readResults, itemList, transaction);
                            this.UpdateReadResults(StatusCodes.BadConfigurationError, hartresponse, responses, ref readResults, transaction);
                            continue;
                        }

                        // Results are filled and the cache updated after each successful
                        // transaction, so values from earlier transactions are already cached even
                        // if a later one fails.
                        this.UpdateReadResults(StatusCodes.Good, hartresponse, responses, ref readResults, transaction);
                        this.UpdateCacheValues(readResults);
                    }
                }
            }
            finally
            {
                // The final 100% report and Complete run on every exit after the argument check,
                // including the early return and exceptions. Complete receives the results as far
                // as they were filled.
                this.progressModel?.Report(new ProgressReportModel { PercentageComplete = 100 });
                (readRequest?.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>).Complete(readResults);
            }
        }
        /// <summary>
        /// The Write
        /// </summary>
        /// <param name="writeRequest">The writeRequest<see cref="DPIWriteRequest"/></param>
        protected override void Write(DPIWriteRequest writeRequest)
        {
            // As in Read, an empty non-null specifier list passes and simply produces no commands.
            if (writeRequest == null || writeRequest.WriteSpecifiers == null)
            {
                this._Logger.Error("HartDataSource::Write:Failed to process the write request, input argument is null or invalid", LogType.FileOnly);
                (writeRequest.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>).Complete(null);
                return;
            }

            var lstWriteItems = writeRequest.WriteSpecifiers;
            // Default results are made before any value is scaled or sent; items that never reach
            // the device keep them.
            var writeResults = this.GetDefaultWriteResults(ref lstWriteItems);

            try
            {
                // Building the command map turns each specifier's shown value back into the device
                // value in place, so Pack sends the device value and UpdateCacheValues stores it.
                Dictionary<string, List<string>> writeCmdMap = this.GetWriteCommandMap(writeRequest.WriteSpecifiers);

                if (writeCmdMap == null)
                {
                    this._Logger.Error("HartDataSource::Write:Failed to get command information for request items, unable to process the request", LogType.FileOnly);
                    return;
                }
                DpiList<WriteResult> transactionResults = new DpiList<WriteResult>();

                // Unlike Read, Write reports no progress through progressModel.
                foreach (string cmdName in writeCmdMap.Keys)
                {

                    // Check command name is null or empty
                    if (string.IsNullOrEmpty(cmdName))
                    {
                        continue;
                    }

                    // Get map item details from the dictionary
                    var itemList = writeCmdMap[cmdName];
                    var command = this._Configuration?.GetCommand(cmdName);
                    if (command == null || !(command is HartCommand))
                    {
                        this._Logger.Error($"HartDataSource::Write:Command configuration is not avilable, failed to process the item for the command {command}", LogType.FileOnly);
                        continue;
                    }

                    HartCommand writeCommand = command as HartCommand;

                    HartTransactionRequest writeTransaction = new HartTransactionRequest();
                    writeTransaction.Id = Guid.NewGuid().ToString();
                    // The command number is set once here, since every transaction of this command
                    // reuses the same request object.
                    writeTransaction.CommandNumber = writeCommand.CommandNumber;
                    var transactionCollection = writeCommand.GetTransactionCollection();

                    foreach (var transaction in transactionCollection)
                    {
                        if (transaction == null)
                        {
                            continue;
                        }

                        // Pack gets the full specifier list, already turned into device values by
                        // GetWriteCommandMap, and takes the values for this transaction.
                        writeTransaction.CommunicationData = command.Pack(transaction, writeRequest.WriteSpecifiers);
                        if (writeTransaction.CommunicationData == null)
                        {
                            continue;
                        }

                        if (this._CommunicationChannel == null)
                        {
                            continue;
                        }

                        // Each write transaction is sent and awaited before the next one starts.
                        var transactionResult = this._CommunicationChannel?.BeginTransaction(writeTransaction, result => { });

                        // Blocking Transaction
                        TransactionResponse response = this._CommunicationChannel?.EndTransaction(transactionResult);

                        if (response == null)
                        {
                            this._Logger.Error("HartDataSource::Write: Failed. Transaction response is invalid or null", LogType.FileOnly);
                            continue;
                        }

                        // A mismatched Id marks the items of this transaction
                        // BadConfigurationError and leaves the cache unchanged.
                        if (response.Id != writeTransaction.Id)
                        {
                            // If transaction response Id is not same as transaction request Id, return Bad StatusCode
                            this._Logger.Error($"HartDataSource::Write:Transaction Response Id is not matches with transaction Request, return Bad StatusCode", LogType.FileOnly);
                            this.UpdateWriteResultsWithStatus(StatusCodes.BadConfigurationError, string.Empty, "Transaction Response Id is not matches with transaction Request", ref writeResults, itemList, transaction);
                            continue;
                        }

                        if (response.ErrorInformation != null && response.ErrorInformation.Error != CommunicationErrors.CommDriverWarning)
                        {
                            // If any error occurred in transaction response, return Bad StatusCode
                            this._Logger.Error($"HartDataSource::Write:Command {writeCommand.CommandNumber} execution fail, return error information", LogType.FileOnly);

                            // The driver's error code and descriptor become the diagnostics of the
                            // write results selected by the transaction's Request element.
                            this.UpdateWriteResultsWithStatus(StatusCodes.BadOther, response.ErrorInformation.ErrorCode, response.ErrorInformation.ErrorDescriptor, ref writeResults, itemList, transaction);
                            continue;
                        }

                        if (!(response is HartTransactionResponse))
                        {
                            // if transaction response is other than hart Transaction
                            this._Logger.Error($"HartDataSource::ExecuteReadRequest:Command {command} execution fail, Invalid Transaction Response Received", LogType.FileOnly);
                            this.UpdateWriteResultsWithStatus(StatusCodes.BadParserConfigError, string.Empty, "Invalid Transaction Response Received", ref writeResults, itemList, transaction);
                            continue;
                        }

                        HartTransactionResponse hartresponse = response as HartTransactionResponse;

                        // Get Parameter details from transaction response
                        DpiList<Parameter> responses;
                        string errorCode = string.Empty;
                        string errorInfo = string.Empty;
                        StatusCode conversionStatus = command.Unpack(response, out responses, out errorInfo, out errorCode);

                        if (conversionStatus != StatusCodes.Good)
                        {
                            this.UpdateWriteResultsWithStatus(StatusCodes.Bad, errorInfo, errorCode, ref writeResults, itemList, transaction);
                            continue;
                        }
                        else if (responses == null)
                        {
                            this._Logger.Error($"HartDataSource::Write:Command {writeCommand.CommandNumber} execution fail, Invalid Transaction Response Received, Data Conversion failed", LogType.FileOnly);
                            this.UpdateWriteResultsWithStatus(StatusCodes.BadOther, string.Empty, "Invalid Transaction Response Received", ref writeResults, itemList, transaction);
                            continue;
                        }

                        // The cache takes this command's request values only after the device has
                        // accepted the transaction. A failed write leaves the cache unchanged.
                        this.UpdateCacheValues(new DpiList<WriteSpecifier>(writeRequest.WriteSpecifiers.FindAll(w => w != null && itemList.Contains(w.Name))));
                        // Results are marked Good only after the cache update, using the
                        // transaction's Request element to pick which results to mark.
                        this.UpdateWriteResults(StatusCodes.Good, hartresponse, ref writeResults, transaction);
                    }
                }
            }
            finally
            {
                (writeRequest?.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>).Complete(writeResults);
            }
        }

        /// <summary>
        /// The Read
        /// </summary>
        /// <param name="itemsToRead">The itemsToRead<see cref="DpiList{ReadSpecifier}"/></param>
        /// <returns>The <see cref="DpiList{ReadResult}"/></returns>
        public DpiList<ReadResult> Read(DpiList<ReadSpecifier> itemsToRead)
        {
            // A null or empty list returns an empty list at once, with no request and no device
            // traffic.
            if (itemsToRead == null || itemsToRead.Count == 0)
            {
                return new DpiList<ReadResult>();
            }

            // Neither callback nor state is given, because the result is read back directly from
            // this operation once the synchronous Read has completed it.
            var asyncResult = new DpiAsyncOperation<DpiList<ReadResult>>(null, null);
            OperationContext context = new OperationContext();
            // High priority is set on the context that goes into the request.
            context.Priority = Priorities.High;

            DPIReadRequest readRequest = new DPIReadRequest(itemsToRead, context, null, asyncResult);
            if (readRequest == null)
            {
                this._Logger.Error("HartDataSource::Read:Failed to read the request parameters, unable to prepare the readRequest.", LogType.FileOnly);
                asyncResult.HandleException(new InvalidOperationException("ReadRequest is null"));
                return new DpiList<ReadResult>();
            }

            // The protected Read runs on the calling thread, sends the transactions itself and
            // calls Complete on asyncResult in its finally block. Result is therefore read only
            // after Complete has been called.
            this.Read(readRequest);

            return asyncResult.Result;
        }

        /// <summary>
        /// The Write
        /// </summary>
        /// <param name="itemsToWrite">The itemsToWrite<see cref="DpiList{WriteSpecifier}"/></param>
        /// <returns>The <see cref="DpiList{WriteResult}"/></returns>
        public DpiList<WriteResult> Write(DpiList<WriteSpecifier> itemsToWrite)
        {
            // A null or empty list returns an empty list without touching the device or scaling
            // anything.
            if (itemsToWrite == null || itemsToWrite.Count == 0)
            {
                return new DpiList<WriteResult>();
            }

            var asyncResult = new DpiAsyncOperation<DpiList<WriteResult>>(null, null);
            OperationContext context = new OperationContext();
            context.Priority = Priorities.High;

            DPIWriteRequest writeRequest = new DPIWriteRequest(itemsToWrite, context, null, asyncResult);
            if (writeRequest == null)
            {
                this._Logger.Error("HartDataSource::Write:Failed to read the request parameters, unable to prepare the Write Request.", LogType.FileOnly);
                asyncResult.HandleException(new InvalidOperationException("WriteRequest is null"));
                return new DpiList<WriteResult>();
            }

            // The protected Write runs synchronously and scales the values of itemsToWrite in
            // place before sending, so the caller's specifiers hold device values afterwards.
            this.Write(writeRequest);

            return asyncResult.Result;
        }

        /// <summary>
        /// The SendChangeCounterRequest
        /// </summary>
        protected override void SendChangeCounterRequest()
        {
            // The whole poll lives in this delegate so the timer thread returns at once. The bool
            // marks where the poll stopped, but the caller does not read it.
            Func<bool> sendCounterDelegate = () =>
            {
                // Command 0 is looked up by number. If the configuration lacks it, the poll ends
                // with false and the cache stays as it is.
                var cmdObj = this._Configuration?.GetCommandByNumber("0");

                if (cmdObj == null)
                {
                    return false;
                }

                // for read request only one transaction is needed
                HartCommand readCommand = cmdObj as HartCommand;
                HartTransactionRequest readTransaction = new HartTransactionRequest();
                readTransaction.Id = Guid.NewGuid().ToString();
                var transactionCollection = readCommand.GetTransactionCollection();

                // Only the first transaction of command 0 is used; the counter request is a single
                // exchange.
                var transaction = transactionCollection[0];

                if (transaction == null)
                {
                    return false;
                }

                // Pack gets only the change counter specifier built in Initialize.
                readTransaction.CommunicationData = cmdObj.Pack(transaction, this._ConfigChangeParam);
                if (readTransaction.CommunicationData == null)
                {
                    return false;
                }

                readTransaction.CommandNumber = readCommand.CommandNumber;

                if (this._CommunicationChannel == null)
                {
                    return false;
                }

                // The wait blocks the background thread running this delegate, not the timer.
                var transactionResult = this._CommunicationChannel?.BeginTransaction(readTransaction, result => { });

                // Blocking Transaction
                TransactionResponse response = this._CommunicationChannel?.EndTransaction(transactionResult);

                if (response == null)
                {
                    this._Logger.Error("HartDataSource::ExecuteReadRequest: Failed. Transaction response is invalid or null", LogType.FileOnly);
                    return false;
                }

                if (!(response is HartTransactionResponse))
                {
                    // if transaction response is other than hart Transaction
                    this._Logger.Error($"HartDataSource::ExecuteReadRequest:Command {cmdObj} execution fail, Invalid Transaction Response Received", LogType.FileOnly);
                    return false;
                }

                HartTransactionResponse hartResponse = response as HartTransactionResponse;

                // Get Parameter details from transaction response
                DpiList<Parameter> responses;
                string errorInfo = string.Empty;
                string errorCode = string.Empty;
                // A status other than Good ends the poll without touching the stored counter or
                // the cache.
                StatusCode conversionStatus = cmdObj.Unpack(response, out responses, out errorCode, out errorInfo);

                if (conversionStatus != StatusCodes.Good)
                {
                    return false;
                }

                foreach (var result in responses)
                {
                    if (result == null)
                    {
                        continue;
                    }

                    // Only parameters named like the change counter specifier are considered;
                    // other values returned by command 0 are ignored.
                    var readSpecifier = this._ConfigChangeParam.Find(I => I.Name.Equals(result.Name));

                    if (readSpecifier == null)
                    {
                        continue;
                    }

                    // Comparing with change counter cache value
                    int previousCounter = -1;
                    int currentCounter = -1;
                    // The stored entry is looked up by the single configured counter name.
                    var cacheParam = this._ChangeCounterMap.Find(R => R.Name.Equals(this._ConfigChangeParam[0].Name));
                    if (cacheParam == null)
                    {
                        // The first poll only records the counter, so startup never clears the
                        // cache. For example, a first value of 7 is stored and nothing else
                        // happens.
                        this._ChangeCounterMap.Add(result);
                        continue;
                    }
                    else
                    {
                        // The previous value is parsed before the stored entry is overwritten. If
                        // it does not parse as an int, the entry keeps its old value and this
                        // parameter is skipped.
                        if (!int.TryParse(cacheParam.Value.ToString(), out previousCounter))
                        {
                            continue;
                        }
                        // The stored counter is replaced before the comparison, so the next poll
                        // compares against this value.
                        cacheParam.Value = result.Value;
                        if (!int.TryParse(cacheParam.Value.ToString(), out currentCounter))
                        {
                            continue;
                        }
                    }

                    // Equal counters mean the device configuration is unchanged. For example, 7
                    // then 7 keeps the cache, while 7 then 8 clears it.
                    if (previousCounter == currentCounter)
                    {
                        continue;
                    }

                    // ClearCache is called once and the loop ends, since one detected change is
                    // enough to drop the cache.
                    this.ClearCache();
                    break;
                }

                return true;
            };

            // BeginInvoke starts the delegate asynchronously and returns at once. No EndInvoke
            // follows, so the bool result is not read here.
            sendCounterDelegate.BeginInvoke(null, null);
        }

        /// <summary>
        /// The GroupVariablesByCommand
        /// </summary>
        /// <param name="lstReadItems">The lstReadItems<see cref="List{ReadSpecifier}"/></param>
        /// <param name="operation">The operation<see cref="Operations"/></param>
        /// <returns>The <see cref="Dictionary{string, List{string}}"/></returns>
        public override Dictionary<string, List<string>> GroupVariablesByCommand(List<ReadSpecifier> lstReadItems, Operations operation)
        {
            // For the given operation, each item name goes under the name of the command that
            // carries it, duplicates collapse, and items without a command are logged and left
            // out. A null list yields an empty map, never null.
            Dictionary<string, List<string>> cmdMap = new Dictionary<string, List<string>>();

            if (lstReadItems == null)
            {
                return cmdMap;
            }

            foreach (var items in lstReadItems)
            {
                // The configuration check sits inside the loop: with no configuration the map
                // comes back empty at the first item, and an empty list never reaches the check.
                if (this._Configuration == null)
                {
                    return cmdMap;
                }

                string cmdName = this._Configuration?.GetCommandNameByItem(items.Name, operation);

                if (string.IsNullOrEmpty(cmdName))
                {
                    this._Logger.Error($"HartDataSource::GroupItemsByCommand:Command is not available for the item {items.Name}", LogType.FileOnly);
                    continue;
                }

                // A name already under the command is not added twice: [A, A, B], all on command
                // "3", gives {"3": [A, B]}.
                if (cmdMap.ContainsKey(cmdName))
                {
                    if (!cmdMap[cmdName].Contains(items.Name))
                    {
                        cmdMap[cmdName].Add(items.Name);
                    }
                }
                else
                {
                    var lstItems = new List<string>();
                    lstItems.Add(items.Name);
                    cmdMap.Add(cmdName, lstItems);
                }
            }

            return cmdMap;
        }
        #endregion

        #region private Methods

        /// <summary>
        /// The UpdateReadResultsWithStatus
        /// </summary>
        /// <param name="statusCode">The statusCode<see cref="StatusCode"/></param>
        /// <param name="errorCode">The errorCode<see cref="string"/></param>
        /// <param name="errorInfo">The errorInfo<see cref="string"/></param>
        /// <param name="readResults">The readResults<see cref="DpiList{ReadResult}"/></param>
        /// <param name="itemList">The itemList<see cref="List{string}"/></param>
        /// <param name="transaction">The transaction<see cref="IConfigurationElement"/></param>
        private void UpdateReadResultsWithStatus(StatusCode statusCode, string errorCode, string errorInfo, ref DpiList<ReadResult> readResults, List<string> itemList, IConfigurationElement transaction)
        {
            // The transaction's Reply element lists the parameters that transaction returns. With
            // children, only results named there and also in itemList are marked; without them,
            // every result in itemList is marked. For example, Reply children A and B with
            // itemList [A, C] marks only A, while no children marks A and C.
            var reply = transaction?.GetElement("Reply");

            if (reply == null || reply.Children == null || reply.Children.Count <= 0)
            {
                foreach (var readResult in readResults)
                {
                    // itemList.Find returns null when the name is absent, and IsNullOrEmpty then
                    // treats the result as not belonging to this command.
                    if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(readResult.Name))))
                    {
                        continue;
                    }
                    readResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                    readResult.StatusCode = statusCode;
                }
            }
            else
            {
                foreach (var requestParameter in reply.Children)
                {
                    if (requestParameter == null || requestParameter.Name == null)
                    {
                        continue;
                    }
                    // Results are matched by exact name; a Reply child with no matching result is
                    // ignored.
                    var readResult = readResults.Find(Item => Item != null && Item.Name != null && Item.Name.Equals(requestParameter.Name));

                    if (readResult == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(readResult.Name))))
                    {
                        continue;
                    }
                    readResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                    readResult.StatusCode = statusCode;
                }
            }
        }

        /// <summary>
        /// The UpdateWriteResultsWithStatus
        /// </summary>
        /// <param name="statusCode">The statusCode<see cref="StatusCode"/></param>
        /// <param name="errorCode">The errorCode<see cref="string"/></param>
        /// <param name="errorInfo">The errorInfo<see cref="string"/></param>
        /// <param name="writeResults">The writeResults<see cref="DpiList{WriteResult}"/></param>
        /// <param name="itemList">The itemList<see cref="List{string}"/></param>
        /// <param name="transaction">The transaction<see cref="IConfigurationElement"/></param>
        private void UpdateWriteResultsWithStatus(StatusCode statusCode, string errorCode, string errorInfo, ref DpiList<WriteResult> writeResults, List<string> itemList, IConfigurationElement transaction)
        {
            // Works like UpdateReadResultsWithStatus, except that the write transaction's Request
            // element names the parameters to mark.
            var request = transaction?.GetElement("Request");

            if (request == null || request.Children == null || request.Children.Count <= 0)
            {
                foreach (var writeResult in writeResults)
                {
                    if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(writeResult.Name))))
                    {
                        continue;
                    }
                    writeResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                    writeResult.StatusCode = statusCode;
                }
            }
            else
            {
                foreach (var requestParameter in request.Children)
                {
                    if (requestParameter == null || requestParameter.Name == null)
                    {
                        continue;
                    }

                    var writeResult = writeResults.Find(Item => Item != null && Item.Name != null && Item.Name.Equals(requestParameter.Name));

                    if (writeResult == null)
                    {
                        continue;
                    }

                    if (string.IsNullOrEmpty(itemList.Find(I => I.Equals(writeResult.Name))))
                    {
                        continue;
                    }
                    writeResult.DiagnosticInfo = new DiagnosticInformation(errorCode, new LocalizedText(errorInfo, string.Empty));
                    writeResult.StatusCode = statusCode;
                }
            }
        }

        /// <summary>
        /// The UpdateReadResults
        /// </summary>
        /// <param name="statusCode">The statusCode<see cref="StatusCode"/></param>
        /// <param name="transResponse">The transResponse<see cref="HartTransactionResponse"/></param>
        /// <param name="responses">The responses<see cref="DpiList{Parameter}"/></param>
        /// <param name="readResults">The readResults<see cref="DpiList{ReadResult}"/></param>
        /// <param name="transaction">The transaction<see cref="IConfigurationElement"/></param>
        private void UpdateReadResults(StatusCode statusCode, HartTransactionResponse transResponse, DpiList<Parameter> responses, ref DpiList<ReadResult> readResults, IConfigurationElement transaction)
        {
            // Fills results from the unpacked parameters. With Reply children, only results named
            // there are touched; without them, every result in readResults is set to statusCode,
            // whatever command it belongs to. Each touched result gets the command status and any
            // error information of the response, then a value if a parameter of the same name came
            // back.
            var reply = transaction?.GetElement("Reply");

            if (reply == null || reply.Children == null || reply.Children.Count <= 0)
            {
                foreach (var readResult in readResults)
                {
                    readResult.StatusCode = statusCode;

                    if (transResponse?.Status != null)
                    {
                        readResult.TransactionStatus = transResponse.Status.CommandStatus;
                    }

                    if (transResponse?.ErrorInformation != null)
                    {
                        // The error enum text becomes the diagnostic code, while the descriptor
                        // and code go into the localized text. A CommDriverWarning therefore stays
                        // visible on results that are otherwise Good.
                        readResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                    }

                    if (responses == null)
                    {
                        continue;
                    }

                    var result = responses.Find(R => R.Name.Equals(readResult.Name));
                    if (result == null)
                    {
                        continue;
                    }
                    // The raw device value is scaled first, then wrapped in a DataValue of the
                    // parameter's configured data type. For example, 20 with an Addition factor of
                    // 5 becomes 25.0 before conversion.
                    object value = this.CalculateScalingFactor(result.Name, result.Value);
                    readResult.Value = DataValue.GetDataValue(DPIUtility.GetDataType(result.DataType), value);
                }
            }
            else
            {
                foreach (var requestParameter in reply.Children)
                {
                    if (requestParameter == null || requestParameter.Name == null)
                    {
                        continue;
                    }

                    var readResult = readResults.Find(Item => Item != null && Item.Name != null && Item.Name.Equals(requestParameter.Name));

                    if (readResult == null)
                    {
                        continue;
                    }

                    readResult.StatusCode = statusCode;

                    if (transResponse?.Status != null)
                    {
                        readResult.TransactionStatus = transResponse.Status.CommandStatus;
                    }

                    if (transResponse?.ErrorInformation != null)
                    {
                        readResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                    }

                    if (responses == null)
                    {
                        continue;
                    }

                    var result = responses.Find(R => R.Name.Equals(readResult.Name));
                    if (result == null)
                    {
                        continue;
                    }
                    object value = this.CalculateScalingFactor(result.Name, result.Value);
                    readResult.Value = DataValue.GetDataValue(DPIUtility.GetDataType(result.DataType), value);
                }
            }
            // Runs after both branches, so after each successful transaction the cache holds the
            // device status of the latest response under DEVICE_STATUS.
            this.SetCacheParameter(DEVICE_STATUS, new IntValue(transResponse.Status.DeviceStatus));
        }

        /// <summary>
        /// The UpdateWriteResults
        /// </summary>
        /// <param name="statusCode">The statusCode<see cref="StatusCode"/></param>
        /// <param name="transResponse">The transResponse<see cref="HartTransactionResponse"/></param>
        /// <param name="writeResults">The writeResults<see cref="DpiList{WriteResult}"/></param>
        /// <param name="transaction">The transaction<see cref="IConfigurationElement"/></param>
        private void UpdateWriteResults(StatusCode statusCode, HartTransactionResponse transResponse, ref DpiList<WriteResult> writeResults, IConfigurationElement transaction)
        {
            // Marks write results the same way UpdateReadResults marks read results, but carries
            // no values back. The Request element selects the results, and without children every
            // result in writeResults is marked.
            var request = transaction?.GetElement("Request");

            if (request == null || request.Children == null || request.Children.Count <= 0)
            {
                foreach (var writeResult in writeResults)
                {
                    writeResult.StatusCode = statusCode;

                    if (transResponse?.Status != null)
                    {
                        writeResult.TransactionStatus = transResponse.Status.CommandStatus;
                    }

                    if (transResponse?.ErrorInformation != null)
                    {
                        writeResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                    }
                }
            }
            else
            {
                foreach (var requestParameter in request.Children)
                {
                    if (requestParameter == null || requestParameter.Name == null)
                    {
                        continue;
                    }
                    var writeResult = writeResults.Find(Item => Item != null && Item.Name != null && Item.Name.Equals(requestParameter.Name));

                    if (writeResult == null)
                    {
                        continue;
                    }

                    writeResult.StatusCode = statusCode;

                    if (transResponse?.Status != null)
                    {
                        writeResult.TransactionStatus = transResponse.Status.CommandStatus;
                    }

                    if (transResponse?.ErrorInformation != null)
                    {
                        writeResult.DiagnosticInfo = new DiagnosticInformation(transResponse.ErrorInformation.Error.ToString(), new LocalizedText(transResponse.ErrorInformation.ErrorDescriptor, transResponse.ErrorInformation.ErrorCode));
                    }
                }
            }

            // As in UpdateReadResults, the device status of this response replaces the cached
            // DEVICE_STATUS value.
            this.SetCacheParameter(DEVICE_STATUS, new IntValue(transResponse.Status.DeviceStatus));
        }

        /// <summary>
        /// The GetReadCommandMap
        /// </summary>
        /// <param name="readSpecifiers">The readSpecifiers<see cref="DpiList{ReadSpecifier}"/></param>
        /// <returns>The <see cref="Dictionary{string, List{string}}"/></returns>
        private Dictionary<string, List<string>> GetReadCommandMap(DpiList<ReadSpecifier> readSpecifiers)
        {
            // Null input gives null, which Read treats as a failure; an empty list gives an empty
            // map and no transactions.
            if (readSpecifiers == null)
            {
                this._Logger.Error("HartDataSource::GetReadCommandMap:Failed to prepare command map, input argument is invalid or null", LogType.FileOnly);
                return null;
            }

            Dictionary<string, List<string>> cmdMap = new Dictionary<string, List<string>>();

            foreach (var items in readSpecifiers)
            {
                if (items == null)
                {
                    continue;
                }

                // Items are looked up under Operations.Read. An item with no read command is
                // logged and left out, so its result keeps its default.
                string cmdName = this._Configuration?.GetCommandNameByItem(items.Name, Operations.Read);

                if (string.IsNullOrEmpty(cmdName))
                {
                    this._Logger.Error($"HartDataSource::GetReadCommandMap:Command is not available for the item {items.Name}", LogType.FileOnly);
                    continue;
                }

                if (cmdMap.ContainsKey(cmdName))
                {
                    var cmdList = cmdMap[cmdName];
                    if (cmdList == null || !cmdList.Contains(items.Name))
                    {
                        cmdList.Add(items.Name);
                    }
                }
                else
                {
                    var lstItems = new List<string>();
                    lstItems.Add(items.Name);
                    cmdMap.Add(cmdName, lstItems);
                }
            }

            return cmdMap;
        }

        /// <summary>
        /// The GetWriteCommandMap
        /// </summary>
        /// <param name="writeSpecifiers">The writeSpecifiers<see cref="DpiList{WriteSpecifier}"/></param>
        /// <returns>The <see cref="Dictionary{string, List{string}}"/></returns>
        private Dictionary<string, List<string>> GetWriteCommandMap(DpiList<WriteSpecifier> writeSpecifiers)
        {
            // Null input gives null, which Write treats as a failure; an empty list gives an empty
            // map.
            if (writeSpecifiers == null)
            {
                this._Logger.Error("HartDataSource::GetWriteCommandMap:Failed to prepare command map, input argument is invalid or null", LogType.FileOnly);
                return null;
            }

            Dictionary<string, List<string>> cmdMap = new Dictionary<string, List<string>>();

            foreach (var items in writeSpecifiers)
            {
                if (items == null)
                {
                    continue;
                }

                // The inverse scaling is applied in place to the caller's WriteSpecifier, turning
                // the shown value back into the device value. Sending the same list twice scales it twice.
                items.Value.Value = this.CalculateScalingFactor(items.Name, items.Value.Value, true);
                // The item is scaled before its command is looked up, so even an item with no
                // write command has its value converted in place.
                string cmdName = this._Configuration?.GetCommandNameByItem(items.Name, Operations.Write);

                if (string.IsNullOrEmpty(cmdName))
                {
                    this._Logger.Error($"HartDataSource::GetWriteCommandMap:Command is not available for the item {items.Name}", LogType.FileOnly);
                    continue;
                }

                if (cmdMap.ContainsKey(cmdName))
                {
                    var cmdList = cmdMap[cmdName];
                    if (cmdList == null || !cmdList.Contains(items.Name))
                    {
                        cmdList.Add(items.Name);
                    }
                }
                else
                {
                    var lstItems = new List<string>();
                    lstItems.Add(items.Name);
                    cmdMap.Add(cmdName, lstItems);
                }
            }

            return cmdMap;
        }

        /// <summary>
        /// The CalculateScalingFactor
        /// </summary>
        /// <param name="name">The name<see cref="string"/></param>
        /// <param name="value">The value<see cref="object"/></param>
        /// <returns>The <see cref="object"/></returns>
        protected object CalculateScalingFactor(string name, object value, bool inverse = false)
        {
            // The method scales a value by one configured operand, depending on the Operation. For
            // example, with Division and a factor of 10, 250 becomes 25.0, and with Subtraction
            // and a factor of 4, 20 becomes 16.0; inverse (for writes) undoes that. Values that
            // cannot be parsed, or have no factor, are returned unchanged.
            object calculatedFactor = null;
            // A missing name or FDA configuration returns the value untouched, the same outcome as
            // having no scaling.
            if (string.IsNullOrEmpty(name) || this._FDAConfiguration == null)
            {
                this._Logger.Error("HartDataSource::CalculateScalingFactor:Failed to calculate scaling factor, invalid arguments", LogType.FileOnly);
                return value;
            }
            // The variable definition supplies both the factor, as text, and the Operation that
            // says how to apply it.
            var variableDefn = this._FDAConfiguration.GetVariableDefinition(name);
            if (variableDefn == null || string.IsNullOrEmpty(variableDefn.ScalingFactor))
            {
                this._Logger.Debug($"HartDataSource::CalculateScalingFactor:No scaling factor found for variable {name}", LogType.FileOnly);
                return value;
            }
            double parameterValue = 0;
            // The value is parsed from its string form, so numbers and numeric strings both work;
            // any scaled result comes back as a double, even for integer input.
            bool result = double.TryParse(value.ToString(), out parameterValue);
            if (!result)
            {
                this._Logger.Error($"HartDataSource::CalculateScalingFactor:Failed to convert the parameter value for the parameter {name}", LogType.FileOnly);
                return value;
            }

            double scalingFactor = 0;
            // An unparsable factor text is logged and the value returned unscaled, as with a
            // missing factor.
            result = double.TryParse(variableDefn.ScalingFactor, out scalingFactor);
            if (!result)
            {
                this._Logger.Error($"HartDataSource::CalculateScalingFactor:Failed to convert the scalingFactor for the parameter {name}", LogType.FileOnly);
                return value;
            }
            // inverse reverses each operation for writes: with Multiplication and a factor of 2, a
            // read of 20 shows 40, and writing 40 sends 20. An Operation that matches none of the
            // four cases leaves calculatedFactor null, so null is returned.
            switch (variableDefn.Operation)
            {
                case Constants.Addition:
                    calculatedFactor = inverse ? parameterValue - scalingFactor : scalingFactor + parameterValue;
                    break;
                case Constants.Subtraction:
                    calculatedFactor = inverse ? parameterValue + scalingFactor : parameterValue - scalingFactor;
                    break;
                case Constants.Multiplication:
                    calculatedFactor = inverse ? parameterValue / scalingFactor : scalingFactor * parameterValue;
                    break;
                case Constants.Division:
                    calculatedFactor = inverse ? parameterValue * scalingFactor : parameterValue / scalingFactor;
                    break;
            }

            return calculatedFactor;
        }

        #endregion

        /// <summary>
        /// The Dispose
        /// </summary>
        /// <param name="isDisposable">The isDisposable<see cref="bool"/></param>
        protected override void Dispose(bool isDisposable)
        {
            // Members are released only when isDisposable is true; the base Dispose runs in either
            // case.
            if (isDisposable)
            {
                if (this._Configuration != null)
                {
                    this._Configuration.Dispose();
                    this._Configuration = null;
                }

                // The channel given to the constructor is disposed here as well, so it cannot be
                // reused after this data source is disposed.
                if (this._CommunicationChannel != null)
                {
                    this._CommunicationChannel.Dispose();
                    this._CommunicationChannel = null;
                }

                if (this._ConfigTimer != null)
                {
                    // The handler is detached before the timer is disposed, so the timer no longer
                    // references this instance.
                    this._ConfigTimer.Elapsed -= this.OnConfigTimerElapased;
                    this._ConfigTimer.Dispose();
                    this._ConfigTimer = null;
                }
            }
            base.Dispose(isDisposable);
        }
    }
}
