using System;
using System.Collections.Generic;
using System.Linq;
using ralnoDex.Core;
using ralnoDex.Core.Log;
using ralnoDex.Core.DataAccess;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication.HART;
using ralnoDex.Core.Configuration;
using ralnoDex.DataTypes.Communication;

namespace ralnoDex.HART
{
    /// <summary>
    /// HartCommand Holds the command definition for a command and provides methods to Pack and unPack the data to generate the request string and extract the response data from the transaction response.
    /// </summary>
    public class HartCommand : Command
    {
        #region Variables

        /// <summary>
        /// Holds the command definition for a command.
        /// </summary>
        protected HartCommandDefinition _CommandDefinition;

        public ushort CommandNumber
        {
            get { return _CommandNumber; }
            set { _CommandNumber = value; }
        }

        /// <summary>
        /// Holds command number for a command.
        /// </summary>
        protected ushort _CommandNumber;

        /// <summary>
        /// Holds config for a command.
        /// </summary>
        protected HartCommandConfiguration _Configuration = null;

        /// <summary>
        /// Holds Hart data source for a command.
        /// </summary>
        protected IDataSource _DataSource = null;

        #endregion Variables

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="HartCommand" /> class.
        /// </summary>
        /// <param name="dataSource">Reference to the dataSource.</param>
        /// <param name="commandDefinition">Hart Command Definition to be loaded.</param>
        /// <param name="config">Reference to Command configuration.</param>
        /// <param name="logger">Reference to logging service</param>
        public HartCommand(IDataSource dataSource, HartCommandDefinition commandDefinition, HartCommandConfiguration config, ILogger logger) : base(logger)
        {

            _Configuration = config;
            _DataSource = dataSource;

            _CommandDefinition = commandDefinition;

        }
        #endregion Constructor

        #region Command Members

        /// <summary>
        /// Packs the HART command according to the transaction and to the correct internal structure. This method is typically
        /// used for Read operations
        /// </summary>
        /// <param name="transaction">Reference to the transaction element.</param>
        /// <param name="readSpecifiers">Read specifier list of all the items to Read.</param>
        /// <returns>
        /// List of bytes containing the constructed request
        /// </returns>
        public override byte[] Pack(IConfigurationElement transaction, DpiList<ReadSpecifier> readSpecifiers)
        {
            if (transaction == null)
            {
                _Log.Error("HartCommand::Pack:Failed. No transaction is available to pack the data.", LogType.ICTLog);
                return null;
            }

            //Checks if the transaction matches with the itemRequest Transactions.
            if (!IsReadTransactionRequested(transaction, readSpecifiers))
            {
                return null;
            }

            _Responses = _Configuration.GetReplyParameters(transaction);

            //Calculates data to write
            DpiList<Parameter> parameters = _Configuration.GetRequestParameters(transaction);
            // Reply parameters are fetched before the request so Unpack can fill them after the
            // read completes.
            if (parameters.Count > 0)
            {
                // Request values are normalised to int; a null value becomes 0, and an unparsable
                // one removes that parameter from the request and from the frame length.
                parameters = CalculateDataToWrite(parameters);
            }

            _Requests = parameters;

            return PackData();
        }

        /// <summary>
        /// Packs the HART command according to the transaction and to the correct internal structure. This method is typically
        /// used for Write operations
        /// </summary>
        /// <param name="transaction">The transaction that needs to be compiled</param>
        /// <param name="writeSpecifiers">Write specifier list of all the items to Write.</param>
        /// <returns>
        /// List of bytes containing the constructed request
        /// </returns>
        public override byte[] Pack(IConfigurationElement transaction, DpiList<WriteSpecifier> writeSpecifiers)
        {
            if (transaction == null)
            {
                _Log.Error("HartCommand::Pack:Failed. No transaction is available to pack the data.", LogType.ICTLog);
                return null;
            }

            //Checks if the transaction matches with the itemRequest Transactions.
            if (!IsWriteTransactionRequested(transaction, writeSpecifiers))
            {
                return null;
            }

            DpiList<Parameter> requestCollection = _Configuration.GetRequestParameters(transaction);

            //Pack Any Read items if present in the transaction for the write specifier items.
            DpiList<ReadSpecifier> readSpecifier = GetReadSpecifiers(transaction, writeSpecifiers);

            if (readSpecifier == null)
            {
                _Log.Info("HartCommand::Pack:No items available to read the request items", LogType.ICTLog);
            }
            else
            {
                // Assumes the data source is a HartDataSource; any other source makes this cast
                // null and the call throws.
                DpiList<ReadResult> readResults = (_DataSource as HartDataSource).Read(readSpecifier);

                // Caller-supplied write values take priority over values read back from the
                // device.
                requestCollection = GetRequest(transaction, readResults, writeSpecifiers);
            }

            _Requests = requestCollection;

            _Responses = _Configuration.GetReplyParameters(transaction);

            return PackData();
        }

        /// <summary>
        /// Unpacks the data from the Hart response that was received from the HART server.
        /// </summary>
        /// <param name="response">The response that was received from the server.</param>
        /// <param name="responseParameter">The response parameter list.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorInfo">The error information.</param>
        /// <returns>
        /// StatusCode according to the result of the operation.
        /// </returns>
        public override StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> responseParameter, out string errorCode, out string errorInfo)
        {
            responseParameter = null;
            errorInfo = string.Empty;
            errorCode = string.Empty;

            // Anything other than a HartTransactionResponse is rejected here, so the later null
            // check does not fire for this input.
            if (response == null || !(response is HartTransactionResponse))
            {
                _Log.Error(string.Format("HartCommand::Unpack:Failed to unpack the response data for command {0}, input arguments are invalid.", _CommandNumber), LogType.ICTLog);
                return StatusCode.BadAttributeIdInvalid;
            }

            HartTransactionResponse hartResponse = response as HartTransactionResponse;

            if (hartResponse == null)
            {
                _Log.Error(string.Format("HartCommand::Unpack:Failed to unpack the response data for command {0}, Received response is not Hart Response.", _CommandNumber), LogType.ICTLog);
                return StatusCode.BadTypeMismatch;
            }

            // Communication errors are checked before command status, since a command status is
            // only meaningful once the frame arrived intact.
            if (hartResponse != null && hartResponse.Status != null && hartResponse.Status.CommunicationStatus != null && hartResponse.Status.CommunicationStatus != 0)
            {
                errorCode = hartResponse.Status.CommunicationStatus.ToString();
                errorInfo = string.Format("Error in Communication. Code - {0}", hartResponse.Status.CommunicationStatus.ToString());
                return StatusCode.Bad;
            }
            if (hartResponse != null && hartResponse.Status != null && hartResponse.Status.CommandStatus != 0)
            {
                errorCode = hartResponse.Status.CommandStatus.ToString();
                _Log.Error(string.Format("HartCommand::ExecuteWriteRequest:Command {0} execution fail, received response code {1} for transaction", _CommandNumber, hartResponse.Status.CommandStatus), LogType.ICTLog);
                errorInfo = $"Received Command Status {hartResponse.Status.CommandStatus.ToString()}";
                // The numeric status is replaced by the configured message when the definition
                // lists that code; otherwise the generic text remains.
                if (_CommandDefinition != null && _CommandDefinition.CommandStatus != null)
                {
                    var m_Err = _CommandDefinition?.CommandStatus?.Find(C => C.Code.Equals(hartResponse.Status.CommandStatus));

                    if (m_Err != null)
                    {
                        errorInfo = m_Err.MessageID;
                    }
                }
                return StatusCode.Bad;
            }

            bool opStatus = UnpackData(hartResponse.CommunicationData);

            if (!opStatus)
            {
                _Log.Error("HartCommand::Unpack:Unpack failed for the received response data.", LogType.ICTLog);
                errorCode = ((uint)StatusCode.BadConfigurationError).ToString();
                errorInfo = $"Unpack failed for the received response data for the command. {_CommandNumber.ToString()}";
                return StatusCode.BadConfigurationError;
            }

            // The reply parameters themselves are returned, filled in place by UnpackData, so they
            // reflect the last unpacked response.
            responseParameter = _Responses;

            return StatusCode.Good;
        }

        /// <summary>
        /// This method Initializes the command with the parameters set by config.
        /// </summary>
        /// <returns>True if HartCommand was successfully initialized, false otherwise.</returns>
        public override bool Initialize()
        {
            bool parseStatus = false;
            if (_CommandDefinition == null)
            {
                _Log.Error("HartCommand::Initialize:Command Definition is null, failed to initialize", LogType.ICTLog);
                return parseStatus;
            }
            // The number is parsed via its string form, so a definition number outside 0..65535
            // fails initialisation rather than truncating.
            parseStatus = ushort.TryParse(_CommandDefinition.Number.ToString(), out _CommandNumber);

            if (!parseStatus)
            {
                _Log.Error("HartCommand::Initialize:Unable to parse the command number, returning false", LogType.ICTLog);
            }
            return parseStatus;
        }

        public ConfigurationElementCollection GetTransactionCollection()
        {
            ConfigurationElementCollection transactionColn = new ConfigurationElementCollection();
            if (_CommandDefinition == null)
            {
                _Log.Error("HartCommand :: GetTransactionCollection : Failed to get transaction collection. Hart Command tag is Null", LogType.ICTLog);
                return transactionColn;
            }
            foreach (IConfigurationElement transactionElement in _CommandDefinition.Children)
            {
                if (transactionElement == null) continue;
                ConfigurationElement confTransactionElement = transactionElement as ConfigurationElement;
                if (confTransactionElement == null)
                {
                    _Log.Error($"HartCommand::GetTransactionCollection: Failed to typecast transaction element {transactionElement.Name} to configuration element definition , transactionElement defintion is Null", LogType.ICTLog);
                    continue;
                }
                // Only children with a Request or Reply element count as transactions; other
                // children are skipped silently.
                if (!confTransactionElement.ContainsElement("Reply") && !confTransactionElement.ContainsElement("Request")) continue;
                transactionColn.Add(confTransactionElement);
            }
            return transactionColn;
        }

        #endregion Command Members

        #region Protected Members

        /// <summary>
        /// Unpacks the data.
        /// </summary>
        /// <param name="dataBuffer">The data buffer to be unpacked.</param>
        protected virtual bool UnpackData(byte[] dataBuffer)
        {
            if (_Responses == null || dataBuffer == null)
            {
                _Log.Error("HartCommand :: Unpack : Unable to unpack the data buffer. Response is Null.", LogType.ICTLog);
                return false;
            }

            byte[] responseData = null;
            // Command numbers above 255 carry two extra leading bytes in the reply data, so
            // parameter positions are counted from the third byte. With a 10-byte buffer for such
            // a command, parameters are read from an 8-byte view. A buffer shorter than 2 bytes
            // makes the array size negative and throws here.
            if (_CommandNumber > 255)
            {
                responseData = new byte[dataBuffer.Length - 2];
                Array.Copy(dataBuffer, 2, responseData, 0, responseData.Length);
            }
            else
            {
                responseData = dataBuffer;
            }

            foreach (Parameter param in _Responses)
            {
                if (param == null) continue;
                byte[] paramValue = new byte[param.Length];

                // A parameter extending past the reply data fails the whole unpack; earlier
                // parameters may already hold new values.
                if (responseData.Length < param.Length + param.Position)
                {
                    return false;
                }

                try
                {
                    Array.Copy(responseData, param.Position, paramValue, 0, param.Length);

                    param.Unpack(paramValue);
                }
                catch (Exception e)
                {
                    _Log.Exception(string.Format("HartCommand::Unpack:Exception thrown while unpacking the response data for the parameter {0} of command number {1}", param.Name, _CommandNumber), e, LogType.ICTLog);

                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Packs the data.
        /// </summary>
        /// <returns>It returns constructed request.</returns>
        protected virtual byte[] PackData()
        {
            byte[] data = null;

            if (_Requests == null)
            {
                _Log.Error("HartCommand :: Pack : Failed to pack data. Hart Request is Null", LogType.ICTLog);
                return data;
            }

            int length = 0;
            int lastPosition = -1;

            // First pass sizes the frame: consecutive parameters sharing a Position count once, so
            // bit and byte items packed into one field add no length. Only adjacent duplicates are
            // merged, because lastPosition tracks the previous entry alone.
            foreach (var param in _Requests)
            {
                if (param.Position != lastPosition)
                {
                    length += param.Length;
                    lastPosition = param.Position;
                }
            }

            int indexData = 0;

            data = new byte[length];

            lastPosition = -1;

            int arrayIndex = 0;

            int totalBitCount = 0;
            int posOffset = 0;
            int[] processValueArray = new int[totalBitCount];

            foreach (Parameter param in _Requests)
            {
                if (param == null) continue;

                try
                {
                    // A new Position starts a field: the parameter's own packed bytes are written,
                    // and the number of items naming it as ProcessItemName is recorded so the
                    // following items at the same Position can be gathered before the field is
                    // rewritten.
                    if (param.Position != lastPosition)
                    {
                        byte[] paramData = param.Pack();

                        Array.Copy(paramData, 0, data, indexData, param.Length);

                        indexData += param.Length;

                        lastPosition = param.Position;

                        totalBitCount = _Requests.FindAll(P => P.ProcessItemName.Equals(param.Name)).Count;

                        processValueArray = new int[totalBitCount];

                        // posOffset is left pointing just past the field just written; the
                        // combining branches step back by the field length to overwrite it in
                        // place.
                        posOffset = indexData;
                    }
                    else
                    {
                        if (param.DataType == "Byte")
                        {
                            // Each Byte item contributes one value; the values are OR-ed into the
                            // last byte of the field once every item naming this field has been
                            // seen, so item values are expected to occupy disjoint bits.
                            byte processItemValue = PackProcessItemValues(param);

                            processValueArray[arrayIndex] = processItemValue;

                            arrayIndex++;

                            // Until the last contributing item arrives, nothing is written; the
                            // field keeps the bytes packed from its own parameter.
                            if (arrayIndex != totalBitCount) continue;

                            byte byteData = 0;

                            foreach (int value in processValueArray)
                            {
                                byteData |= (byte)value;
                            }

                            var byteParam = _Requests.Where(P => P.Name.Equals(param.ProcessItemName)).FirstOrDefault();
                            if (byteParam != null)
                            {
                                posOffset -= byteParam.Length;

                                byte[] tempArray = new byte[byteParam.Length];
                                // Only the final byte carries the combined value, so for a 2-byte
                                // field the OR result 0x05 is written as 00 05 and any higher byte
                                // becomes zero.
                                tempArray[byteParam.Length - 1] = byteData;

                                Array.Copy(tempArray, 0, data, posOffset, byteParam.Length);
                            }

                            arrayIndex = 0;
                        }

                        else if (param.DataType == "Bit")
                        {
                            byte processItemValue = PackProcessItemValues(param);

                            // Bit items do not fill processValueArray; PackProcessItemValues
                            // writes each item's value back into the field parameter's Value, and
                            // that value is re-serialised once all items are done.
                            arrayIndex++;

                            if (arrayIndex != totalBitCount) continue;

                            var actualByteParam = _Requests.Where(P => P.Name.Equals(param.ProcessItemName)).FirstOrDefault();

                            if (actualByteParam != null)
                            {
                                posOffset -= actualByteParam.Length;

                                byte[] byteArray = null;

                                // The field value is serialised big-endian by reversing
                                // BitConverter output, which is little-endian on the platforms
                                // this framework runs on. The last Length bytes are copied, so a
                                // 3-byte field keeps the low 3 bytes of the int. A value that
                                // fails to parse is written as zero.
                                switch (actualByteParam.Length)
                                {
                                    case 1:
                                        byte tempValue = 0;
                                        byte.TryParse(actualByteParam.Value.ToString(), out tempValue);
                                        byteArray = new byte[actualByteParam.Length];
                                        byteArray[actualByteParam.Length - 1] = tempValue;
                                        break;

                                    case 2:
                                        short shortData = 0;
                                        short.TryParse(actualByteParam.Value.ToString(), out shortData);
                                        byteArray = BitConverter.GetBytes(shortData);
                                        Array.Reverse(byteArray);
                                        break;

                                    case 3:
                                    case 4:
                                        int intData = 0;
                                        int.TryParse(actualByteParam.Value.ToString(), out intData);
                                        byteArray = BitConverter.GetBytes(intData);
                                        Array.Reverse(byteArray);
                                        break;
                                }

                                Array.Copy(byteArray, byteArray.Length - actualByteParam.Length, data, posOffset, actualByteParam.Length);
                            }

                            arrayIndex = 0;
                        }
                    }
                }
                catch (Exception ex)
                {
                    _Log.Exception($"HartCommand::Pack:Failed to pack the parameter {param.Name}", ex, LogType.ICTLog);
                    continue;
                }
            }

            return data;
        }

        /// <summary>
        /// Pushes the current value of the field named by ProcessItemName into the item, lets the
        /// item pack itself, then copies the item's resulting ProcessItemValue back to the field.
        /// Returns zero when the value is null or not a byte.
        /// </summary>
        private byte PackProcessItemValues(Parameter param)
        {
            byte processItemValue = 0;
            if (param == null)
            {
                return processItemValue;
            }

            var actualParam = _Requests.Where(P => P.Name.Equals(param.ProcessItemName)).FirstOrDefault();

            if (actualParam != null && actualParam.Value != null)
            {
                param.ProcessItemValue = actualParam.Value;
            }

            // Pack is called for its effect on ProcessItemValue; the returned bytes are not used.
            param.Pack();

            if (param.ProcessItemValue == null)
            {
                _Log.Debug(string.Format("HartCommand::Write:Unable to pack the data, processItemvalue is null for the parameter {0}", param.Name), LogType.ICTLog);
                return processItemValue;
            }

            bool parseStatus = byte.TryParse(param.ProcessItemValue.ToString(), out processItemValue);

            if (!parseStatus)
            {
                _Log.Debug(string.Format("HartCommand::Write:Failed to parse the processItemvalue for the parameter {0}", param.Name), LogType.ICTLog);
            }

            actualParam.Value = param.ProcessItemValue;

            return processItemValue;
        }

        /// <summary>
        /// Determines whether [is read transaction requested] [the specified transaction].
        /// </summary>
        /// <param name="transaction">The transaction that needs to be processed.</param>
        /// <param name="itemRequest">The item request.</param>
        /// <returns>
        ///   <c>true</c> if [is read transaction requested] [the specified transaction]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsReadTransactionRequested(IConfigurationElement transaction, DpiList<ReadSpecifier> itemRequest)
        {
            bool result = false;

            // True when any requested item names a reply parameter of this transaction; an empty
            // request list yields false.
            foreach (var item in itemRequest)
            {
                if (item == null) continue;

                DpiList<Parameter> transactionCollection = _Configuration.GetReplyParameters(transaction);

                var param = transactionCollection.Where(P => P.Name == item.Name).FirstOrDefault();
                if (param != null)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        protected DpiList<Parameter> CalculateDataToWrite(DpiList<Parameter> requestCollection)
        {
            var requestItemCollection = new DpiList<Parameter>();

            foreach (var item in requestCollection)
            {
                if (item == null) continue;

                int requestValue = 0;

                if (item.Value != null)
                {
                    var parseStatus = int.TryParse(item.Value.ToString(), out requestValue);

                    if (!parseStatus)
                    {
                        _Log.Error($"ReadCommand::CalculateDataToWrite:Failed to parse the request value for the parameter {item.Name}", LogType.ICTLog);
                        continue;
                    }
                }

                item.Value = requestValue;

                requestItemCollection.Add(item);
            }
            return requestItemCollection;
        }

        /// <summary>
        /// Determines whether [is write transaction requested] [the specified transaction].
        /// </summary>
        /// <param name="transaction">The transaction that needs to be processed.</param>
        /// <param name="itemRequest">The item request.</param>
        /// <returns>
        ///   <c>true</c> if [is write transaction requested] [the specified transaction]; otherwise, <c>false</c>.
        /// </returns>
        protected bool IsWriteTransactionRequested(IConfigurationElement transaction, DpiList<WriteSpecifier> itemRequest)
        {
            bool result = false;

            // True when any requested item names a request parameter of this transaction; an empty
            // request list yields false.
            foreach (var item in itemRequest)
            {
                if (item == null) continue;

                DpiList<Parameter> transactionCollection = _Configuration.GetRequestParameters(transaction);

                var param = transactionCollection.Where(P => P.Name == item.Name).FirstOrDefault();

                if (param != null)
                {
                    result = true;
                    break;
                }
            }

            return result;
        }

        /// <summary>
        /// Gets the read specifiers.
        /// </summary>
        /// <param name="transaction">The transaction</param>
        /// <param name="itemRequest">The item request.</param>
        /// <returns>It returns Dpi object of read specifiers item.</returns>
        protected DpiList<ReadSpecifier> GetReadSpecifiers(IConfigurationElement transaction, DpiList<WriteSpecifier> itemRequest)
        {
            if (itemRequest == null) return null;

            var transactorParamList = new DpiList<ReadSpecifier>();

            var requestParamCollection = _Configuration.GetRequestParameters(transaction);

            foreach (var item in requestParamCollection)
            {
                // Parameters with a configured value, or ones the caller is writing, need no
                // read-back.
                if (item == null || item.Value != null)
                {
                    continue;
                }

                if (itemRequest.Find(P => P.Name.Equals(item.Name)) != null)
                {
                    continue;
                }

                var readSpecifier = new ReadSpecifier(item.Name);

                if (readSpecifier == null) continue;

                transactorParamList.Add(readSpecifier);
            }

            return transactorParamList;
        }

        /// <summary>
        /// Gets the request.
        /// </summary>
        /// <param name="transaction">The transaction</param>
        /// <param name="readResults">The read results.</param>
        /// <param name="writeSpecifiers">The write specifier.</param>
        /// <returns>It returns Dpi object of parameter item.</returns>
        protected DpiList<Parameter> GetRequest(IConfigurationElement transaction, DpiList<ReadResult> readResults, DpiList<WriteSpecifier> writeSpecifiers)
        {
            var paramCollection = _Configuration.GetRequestParameters(transaction);

            // With no read results, configured values are used and caller write values are not
            // applied.
            if (readResults == null) return paramCollection;

            foreach (var item in paramCollection)
            {
                if (item == null) continue;

                var write = writeSpecifiers.Find(R => R.Name.Equals(item.Name));

                if (write != null)
                {
                    item.Value = write?.Value?.Value;
                    continue;
                }

                var read = readResults.Find(R => R.Name.Equals(item.Name));

                if (read == null) continue;

                item.Value = read?.Value?.Value;
            }

            return paramCollection;
        }

        #endregion Protected Members

    }
}
