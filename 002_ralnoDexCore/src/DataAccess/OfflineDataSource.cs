/*
 * Serves reads and writes by forwarding each named item, one at a time, to an offline
 * communication channel. Initialize first runs the base setup and then seeds the offline store by
 * writing each upload item's configured default value through the same Write routine. The request
 * overloads unpack a DPIReadRequest or DPIWriteRequest, run the item loop, and complete the
 * request's async operation with the collected results. The channel is disposed along with the
 * data source.
 */
using ralnoDex.Core.Common;
using ralnoDex.Core.Communication;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;

namespace ralnoDex.Core.DataAccess
{
    public class OfflineDataSource : DataSource
    {
        /// <summary>
        /// Property to hold Communication channel 
        /// </summary>
        private IOfflineCommunicationChannel _CommunicationChannel;

        /// <summary>
        /// Constructor for OfflineDataSource
        /// </summary>
        /// <param name="communicationChannel">Offline Communication Channel</param>
        /// <param name="container"></param>
        /// <param name="log"></param>
        public OfflineDataSource(IOfflineCommunicationChannel communicationChannel, IDPIContainer container, ILogger log)
            : base(container, log)
        {
            _CommunicationChannel = communicationChannel;
        }

        /// <summary>
        /// Initialize the DataSource.
        /// </summary>
        /// <param name="configFilePath"></param>
        /// <returns></returns>
        public override bool Initialize(string configFilePath)
        {
            // Base initialization runs first; if it fails, no default values are loaded.
            bool ret = base.Initialize(configFilePath);
            if (!ret)
            {
                _Logger.Error("OfflineDataSource::Initialize:DataSource initialize failed, return false", LogType.Application);
                return false;
            }
            // Seeding defaults is part of initialization. LoadDefaultConfiguration returning
            // false, including when the configuration has no upload items, makes Initialize return
            // false.
            ret = LoadDefaultConfiguration();
            if (!ret)
            {
                _Logger.Error("OfflineDataSource::Initialize:Failed to load the default value to offline dataSet, return false", LogType.Application);
                return false;
            }
            return ret;
        }

        /// <summary>
        /// Read the request data using offline channel.
        /// </summary>
        /// <param name="readRequest"></param>
        protected override void Read(DPIReadRequest readRequest)
        {
            // Both the specifier list and the async operation are required. If either is null, the
            // method logs and returns without calling Complete.
            if (readRequest.ReadSpecifiers == null || readRequest.AsyncResult == null)
            {
                _Logger.Error("OfflineDataSource::Read:Invalid Arguments received, failed to read the parameter", LogType.Application);
                return;
            }
            DpiList<ReadResult> readResult;
            // Runs the item-by-item read loop, then Complete hands the collected list to whoever
            // waits on the request's async operation.
            Read(readRequest.Context, readRequest.ReadSpecifiers, out readResult);
            (readRequest.AsyncResult as DpiAsyncOperation<DpiList<ReadResult>>).Complete(readResult);
        }

        /// <summary>
        /// Write the request data using offline channel.
        /// </summary>
        /// <param name="writeRequest"></param>
        protected override void Write(DPIWriteRequest writeRequest)
        {
            if (writeRequest.WriteSpecifiers == null || writeRequest.AsyncResult == null)
            {
                _Logger.Error("OfflineDataSource::Read:Invalid Arguments received, failed to write the parameter", LogType.Application);
                return;
            }
            DpiList<WriteResult> writeResult;
            // Runs the item-by-item write loop, then Complete hands the collected write results to
            // whoever waits on the request's async operation.
            Write(writeRequest.Context, writeRequest.WriteSpecifiers, out writeResult);
            (writeRequest.AsyncResult as DpiAsyncOperation<DpiList<WriteResult>>).Complete(writeResult);
        }
        /// <summary>
        /// Read the values of the params using offline channel.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="itemsToRead"></param>
        /// <param name="values"></param>
        protected void Read(OperationContext context, DpiList<ReadSpecifier> itemsToRead, out DpiList<ReadResult> values)
        {
            // The out list is created before any check, so a null itemsToRead gives the caller an
            // empty list rather than null.
            values = new DpiList<ReadResult>();
            if (itemsToRead == null)
            {
                _Logger.Error("OfflineDataSource:Read: No upload items found in FDA Configuration to read.", LogType.Application);
                return;
            }

            // EndRead is called right after BeginRead with no callback, so items are read one
            // after another and the method returns only after every read is done.
            foreach (ReadSpecifier readSpecifier in itemsToRead)
            {
                // Skipped specifiers add no result entry, so the output can be shorter than the
                // input: three specifiers, one of them null, yield two results.
                if (readSpecifier == null || string.IsNullOrEmpty(readSpecifier.Name))
                    continue;

                // Async call to offline channel to read the respective parameter
                System.IAsyncResult result = _CommunicationChannel.BeginRead(readSpecifier, null, null);

                // Get the response
                ReadResult readResult = _CommunicationChannel.EndRead(result);

                // Add to read results
                values.Add(readResult);
            }
        }

        /// <summary>
        /// Write the values of the params using offline channel
        /// </summary>
        /// <param name="context"></param>
        /// <param name="itemsToWrite"></param>
        /// <param name="results"></param>
        protected void Write(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, out DpiList<WriteResult> results)
        {
            // As in Read, the out list exists before the null check, so a null itemsToWrite gives
            // an empty result list.
            results = new DpiList<WriteResult>();
            int index = 0;

            if (itemsToWrite == null)
            {
                _Logger.Error("OfflineDataSource::Write: No upload items found in FDA Configuration to write.", LogType.Application);
                return;
            }

            // Each item is written on its own, with EndWrite called right after BeginWrite, so
            // writes complete in input order.
            foreach (WriteSpecifier writeSpecifier in itemsToWrite)
            {
                // A null or unnamed entry is skipped, as in Read.
                if ((writeSpecifier == null) || string.IsNullOrEmpty(writeSpecifier.Name))
                    continue;

                // This Good result is only kept for the null-value case; for every other item, the
                // channel's own result is added instead.
                WriteResult writeResult = new WriteResult(writeSpecifier.Name, StatusCode.Good, null);
                index++;

                // A specifier with no value is reported as Bad and never sent to the channel. For
                // example, items A with value 5 and B with a null value give the channel's result
                // for A, then a Bad result for B, in that order.
                if (writeSpecifier.Value == null)
                {
                    writeResult.StatusCode = StatusCode.Bad;
                    results.Add(writeResult);
                    continue;
                }

                // Async call to offline channel to write the parameter
                System.IAsyncResult result = _CommunicationChannel.BeginWrite(writeSpecifier, null, null);

                // Get the response
                WriteResult itemWriteResult = _CommunicationChannel.EndWrite(result);

                // Add to the write results
                results.Add(itemWriteResult);
            }
        }

        /// <summary>
        /// Load the default values of the upload items into the offline data set.
        /// </summary>
        /// <returns></returns>
        protected bool LoadDefaultConfiguration()
        {
            // Default values come from the FDA configuration, so without it there is nothing to
            // seed and initialization fails.
            if (_FDAConfiguration == null)
            {
                _Logger.Error("OfflineDataSource::LoadDefaultConfiguration: Failed to Load default configuration. FDA Configuration object is null.", LogType.Application);
                return false;
            }
            
            // A null list is logged at Info level but still returns false, which makes Initialize
            // fail.
            DpiList<ReadSpecifier> uploadItems = _FDAConfiguration.GetUploadItems();
            if (uploadItems == null)
            {
                _Logger.Info("OfflineDataSource::LoadDefaultConfiguration: No upload items found in FDA Configuration. No default data is updated for offline database", LogType.Application);
                return false;
            }
            DpiList<WriteSpecifier> writeSpecifierList = new DpiList<WriteSpecifier>();
            DpiList<WriteResult> writeResults = new DpiList<WriteResult>();
            foreach (ReadSpecifier readSpecifier in uploadItems)
            {
                if (readSpecifier == null)
                    continue;
                if (string.IsNullOrEmpty(readSpecifier.Name))
                    continue;
                // Items without a definition are logged and skipped; items whose definition has an
                // empty default value are skipped without logging.
                Common.VariableDefinition varDef = _FDAConfiguration.GetVariableDefinition(readSpecifier.Name);
                if (varDef == null)
                {
                    _Logger.Error(string.Format("OfflineDataSource::LoadDefaultConfiguration: FDAVariable definition is not found for the item {0}", readSpecifier.Name), LogType.Application);
                    continue;
                }
                if (string.IsNullOrEmpty(varDef.DefaultValue))
                    continue;
                // The default is held as a string in the definition and is converted to a
                // DataValue of the definition's data type before writing.
                DataValue dataValue = DataValue.GetDataValue(DPIUtility.GetDataType(varDef.DataType), varDef.DefaultValue);
                WriteSpecifier writeSpecifier = new WriteSpecifier(readSpecifier.Name, dataValue);
                writeSpecifierList.Add(writeSpecifier);
            }
            //Call the write routine
            OperationContext context = new OperationContext();
            context.OperationMode = Common.OperationMode.Offline;
            // The defaults go through the same Write loop used for requests, with an offline
            // context. The per-item results are not inspected, so true is returned even if some
            // writes came back Bad.
            Write(context, writeSpecifierList, out writeResults);
            return true;
        }

        /// <summary>
        /// Dispose
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The channel is disposed and released only on explicit disposal; the base class is
            // disposed in either case.
            if (disposing)
            {
                _CommunicationChannel.Dispose();
                _CommunicationChannel = null;
            }

            base.Dispose(disposing);
        }
    }
}
