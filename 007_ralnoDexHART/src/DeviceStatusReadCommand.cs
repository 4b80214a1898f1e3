namespace ralnoDex.HART
{
    using System;
    using Core.Common;
    using Core.DataAccess;
    using Core.Configuration;
    using ralnoDex.DataTypes;
    using ralnoDex.DataTypes.Communication.HART;
    using ralnoDex.DataTypes.Communication;

    using System.Collections.Generic;
    using System.Linq;
    using Core.Log;
    using Core;
    /// <summary>
    /// The concrete handler for Read DeviceStatus Command.
    /// </summary>
    public class DeviceStatusReadCommand: HartCommand
    {
        private IConfigurationElement _DeviceStatusTransaction;
        private string _StatusItemName = string.Empty;
        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceStatusReadCommand" /> class.
        /// </summary>
        /// <param name="dataSource">The underlying device node.</param>
        /// <param name="commandDefinition">The command definition.</param>
        /// <param name="config">The Hart command configuration.</param>
        /// <param name="logger">The logger.</param>
        public DeviceStatusReadCommand(IDataSource dataSource, HartCommandDefinition commandDefinition, HartCommandConfiguration config, ILogger logger)
            : base(dataSource, commandDefinition, config, logger)
        {
        }

        /// <summary>
        /// Write is not supported by this read-only command.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        /// <param name="writeSpecifiers">The write specifier list for proper execution of query.</param>
        /// <returns>Never returns.</returns>
        /// <exception cref="System.NotSupportedException"></exception>
        public override byte[] Pack(IConfigurationElement configurationElement, DpiList<WriteSpecifier> writeSpecifiers)
        {

            throw new NotSupportedException("DeviceStatusReadCommand does not support write requests.");
        }

        /// <summary>
        /// Packs the data into byte stream for read commands.
        /// </summary>
        /// <param name="configurationElement">The configuration element.</param>
        /// <param name="readSpecifiers">The read specifier list for proper execution of query.</param>
        /// <returns, Returns the hart request byte stream.></returns>
        public override byte[] Pack(IConfigurationElement configurationElement, DpiList<ReadSpecifier> readSpecifiers)
        {
            // The status item is the read specifier named in this command's Reply; the list holds
            // the items of every command in the request.
            _StatusItemName = readSpecifiers.FirstOrDefault(R => configurationElement.GetElement("Reply")?.ContainsElement(R.Name) == true)?.Name;

            //save reply parameters to the class level member variables.
            _Responses = _Configuration.GetReplyParameters(configurationElement);

            var expressionSection = _Configuration.GetSection("expressionSection");
            if (expressionSection == null)
            {
                _Log.Error("DeviceStatusReadCommand::Read:ExpressionSection is not defined in Hart Configuration xml");
                return null;
            }

            var exprDefinition = expressionSection.GetElement(_StatusItemName) as ExprCommandDefinition;
            if (exprDefinition == null)
            {
                _Log.Error(string.Format("DeviceStatusReadCommand::Read:" +
                        "Unable to get expressionCommandDefinition for the item {0}", _StatusItemName));
                return null;
            }

            // Cast throws when enumerated if any child is not a StateDefinition; the null check
            // below never fires because Cast does not return null.
            IEnumerable<StateDefinition> stateItems = exprDefinition.GetChildren().Cast<StateDefinition>();

            if (stateItems == null)
            {
                return null;
            }

            // Only the highest-priority state (lowest Priority) decides which command is sent; the
            // other states must be answerable from that same reply.
            var item = stateItems.OrderBy(p => p.Priority).FirstOrDefault();
            if (item == null)
            {
                return null;
            }

            //Prepare a list of process items for the corresponding state.
            var commandMap = GetReadCommandMap(item.GetChildren());
            if (commandMap == null)
            {
                _Log.Error("HartProtocolEngine::ExecuteReadRequest:" +
                   "Failed to get command information for request items, unable to process the request");
                return null;
            }

            //expecting only one command to be created from the prepared command map.
            var commandName = commandMap.Keys.FirstOrDefault();

            if (string.IsNullOrEmpty(commandName))
            {
                return null;
            }

            var processItemNames = commandMap[commandName];

            //Get the command configuration that is needed to create the read command.
            var configCommand = _Configuration.GetCommand(commandName);
            // The is-check already rejects null, so the null test is redundant but harmless.
            if (configCommand == null || !(configCommand is HartCommand) )
            {
                _Log.Error(string.Format("HartProtocolEngine::ExecuteReadRequest:" +
                    "Command configuration is not avilable, failed to process the item for the command {0}", configCommand));
                return null;
            }

            var commandConfig = configCommand as HartCommand;

            //Get the Command number for the command.
            _CommandNumber = commandConfig.CommandNumber;
            var trans = commandConfig.GetTransactionCollection();
            // Only the first transaction of the command is used; Unpack reads its reply layout
            // from this same field, so Pack must run before Unpack.
            _DeviceStatusTransaction = trans.FirstOrDefault();

            //save requests to the class level member variables.
            _Requests = _Configuration.GetRequestParameters(_DeviceStatusTransaction);

            //Create the Hart Request.
            return PackData();
        }

        /// <summary>
        /// Unpacks the data for Read commands only.
        /// </summary>
        /// <param name="response">The response.</param>
        /// <param name="responseParameter">The responseParameter.</param>
        /// <param name="errorCode">The error code.</param>
        /// <param name="errorInfo">The error information.</param>
        /// <returns>
        /// Returns the status code.
        /// If the hart response is error, 
        /// 1. The errorMessage will be updated with command Status information.
        /// 2. The StatusCode.MinBad will be returned.
        /// </returns>
        public override StatusCode Unpack(TransactionResponse response, out DpiList<Parameter> responseParameter, out string errorCode, out string errorInfo)
        {
            responseParameter = null;
            errorInfo = string.Empty;
            errorCode = string.Empty;

            if (response == null || !(response is HartTransactionResponse))
            {
                _Log.Error(string.Format("DeviceStatusReadCommand::Unpack:Failed to unpack the response data for command {0}, input arguments are invalid.", _CommandNumber));
                return StatusCode.InvalidArgument;
            }

            var hartResponse = response as HartTransactionResponse;
            if (hartResponse == null)
            {
                _Log.Error(string.Format("DeviceStatusReadCommand::Unpack:Failed to unpack the response data for command {0}, Received response is not Hart Response.", _CommandNumber));
                return StatusCode.CommunicationError;
            }

            // A nonzero command status means the device rejected the command; the payload is not
            // decoded and MinBad is returned.
            if (hartResponse != null && hartResponse.Status != null && hartResponse.Status.CommandStatus != 0)
            {
                errorCode = hartResponse.Status.CommandStatus.ToString();
                _Log.Error(string.Format("DeviceStatusReadCommand::Unpack:Command {0} execution fail, received response code {1} for transaction",
                    _CommandNumber, hartResponse.Status.CommandStatus));
                errorInfo = string.Format("Received Command Status {0}", hartResponse.Status.CommandStatus.ToString());

                if (_CommandDefinition != null && _CommandDefinition.CommandStatus != null)
                {
                    // The configured message for the matching code replaces the generic text; an
                    // unknown code keeps the "Received Command Status" text.
                    var errDefiniton = _CommandDefinition?.CommandStatus?.Find(C => C.Code.Equals(hartResponse.Status.CommandStatus));
                    if (errDefiniton != null)
                    {
                        errorInfo = errDefiniton.MessageID;
                    }

                }
                return StatusCode.MinBad;
            }

            // Keeps the item list built in Pack, because _Responses is replaced just below and
            // this list is what gets returned.
            var result = _Responses;

            //Initialise the value to False for the device status read item.
            result.Find(R => R.Name.Equals(_StatusItemName)).Value = 0;

            //save reply parameters to the class level member variables.
            _Responses = _Configuration.GetReplyParameters(_DeviceStatusTransaction);

            // Decoding fills the transaction's reply parameters, which are then looked up by item
            // name in the loop below.
            if (!UnpackData(hartResponse.CommunicationData))
            {
                _Log.Error(string.Format("DeviceStatusReadCommand::Unpack:Failed to unpack the received data from device."));
                return StatusCode.CommandFailure;
            }

            var expressionSection = _Configuration.GetSection("expressionSection");
            if (expressionSection == null)
            {
                _Log.Error("DeviceStatusReadCommand::Unpack:ExpressionSection is not defined in Hart Configuration xml");
                return StatusCode.CommandFailure;
            }

            var exprDefinition = expressionSection.GetElement(_StatusItemName) as ExprCommandDefinition;
            if (exprDefinition == null)
            {
                _Log.Error(string.Format(@"DeviceStatusReadCommand::Unpack:Unable to get expressionCommandDefinition for the item {0}", _StatusItemName));
                return StatusCode.CommunicationError;
            }

            IEnumerable<StateDefinition> stateItems = exprDefinition.GetChildren().Cast<StateDefinition>();

            if (stateItems == null)
            {
                return StatusCode.CommandFailure;
            }

            // Declared outside the loops so the inner break can tell the outer loop that a state
            // matched.
            bool stateMatched = false;
            // States are checked in priority order and the first one with any true condition item
            // wins; later states are not checked.
            foreach (var item in stateItems.OrderBy(p => p.Priority))
            {
                if (item == null)
                {
                    continue;
                }

                foreach (ItemDefinition itemDef in item.GetChildren())
                {
                    if (itemDef == null)
                    {
                        continue;
                    }

                    var itemParameter = _Responses.Where(R => R.Name.Equals(itemDef.Name)).FirstOrDefault();
                    if (itemParameter == null || itemParameter.Value == null)
                    {
                        continue;
                    }
                    // Only values whose text is "True" or "False" (any case) parse; a numeric 1
                    // stays false.
                    bool.TryParse(itemParameter.Value.ToString(), out stateMatched);
                    if (stateMatched)
                        break;
                }

                // If no state matches, the status item keeps the 0 it was given before decoding.
                if (stateMatched)
                {
                    result.Find(R => R.Name.Equals(_StatusItemName)).Value = item.Value;
                    break;
                }
            }

            // Both the output and the field point to the same list, so later changes to one are
            // seen through the other.
            _Responses = responseParameter = result;

            return StatusCode.Good;
        }


        private Dictionary<string, List<string>> GetReadCommandMap(ReadOnlyObservableConfigurationElementCollection stateItems)
        {
            if (stateItems == null)
            {
                _Log.Error("HartProtocolEngine::GetReadCommandMap:Failed to prepare command map, input argument is invalid or null");
                return null;
            }

            var commandMap = new Dictionary<string, List<string>>();
            foreach (var configElement in stateItems)
            {
                if (configElement == null)
                {
                    continue;
                }

                // Items with no read command are logged and skipped rather than failing the whole
                // map, so the map can be empty.
                var cmdName = _Configuration.GetCommandNameByItem(configElement.Name, Operations.Read);
                if (string.IsNullOrEmpty(cmdName))
                {
                    _Log.Error(string.Format("HartProtocolEngine::ExecuteReadRequest:" +
                        "Command is not available for the item {0}", configElement.Name));
                    continue;
                }

                // command name exists so add or update the process item name list.
                if (commandMap.ContainsKey(cmdName))
                {
                    var processItem = commandMap[cmdName];
                    // Duplicate item names are added only once per command.
                    if (processItem == null || !processItem.Contains(configElement.Name))
                    {
                        processItem.Add(configElement.Name);
                    }
                }
                else
                {
                    var processItemList = new List<string>();
                    processItemList.Add(configElement.Name);
                    commandMap.Add(cmdName, processItemList);
                }
            }
            // An empty map is returned, not null, when no item has a command; Pack then sends
            // nothing because the first key is null.
            return commandMap;
        }
    }
}
