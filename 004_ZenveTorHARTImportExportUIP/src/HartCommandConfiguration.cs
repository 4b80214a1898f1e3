/*
 * Turns a list of command definitions and a shared dictionary of variable definitions into
 * ready-to-use HartCommand instances and parameter lists. Initialize must run first, because it
 * fills the name-keyed command dictionary that GetCommand and GetCommandNameByItem read; before
 * that call, both methods find no command. GetCommand builds a HartCommand the first time a name
 * is asked for, passes this object into it, initializes it and caches it by name. Request and
 * reply parameter lists are built from a transaction's elements, with data type and length taken
 * from the variable dictionary when that dictionary holds the element's name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.DataAccess;
using ralnoDex.Core.Log;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ZenveTor_HART_ImportExportUIP
{
    public class HartCommandConfiguration
    {
        #region Constructor

        /// <summary>
        /// The lists and dictionaries passed in are stored by reference, so changes the caller
        /// makes to them later are seen here. The three lookup dictionaries start empty and are
        /// filled by Initialize and GetCommand.
        /// </summary>
        public HartCommandConfiguration(IDataSource dataSource, ILogger logger, List<Command> commands, Dictionary<string, VariableDefinition> dicVariableCollection, AssemblyPackageInformation assemblyInfo)
        {
            _Log = logger;
            _Commands = commands;
            _DataSource = dataSource;
            _AssemblyInfo = assemblyInfo;
            _VariableDictionary = dicVariableCollection;

            _CommandDictionary = new Dictionary<string, Command>();
            _PriorityDictionary = new Dictionary<string, IConfigurationElement>();
            _HartCommandDictionary = new Dictionary<string, HartCommand>();
        }
        #endregion

        #region Public Method
        /// <summary>
        /// Initialize and validate all the commands defined in the command configuration.
        /// 1. Copies all the commands given by commandconfiguration to internal variables.
        /// </summary>
        public void Initialize()
        {
            // With no command list, nothing is registered, and every later GetCommand call logs
            // "Command is not defined" and returns null.
            if (_Commands == null)
            {
                return;
            }

            foreach (var commandDefinition in _Commands)
            {
                // Null entries are skipped silently, with no log entry.
                if (commandDefinition == null)
                {
                    continue;
                }

                if (!(commandDefinition is Command))
                {
                    _Log.Error($"HartCommandConfiguration::Initialize:Definition {commandDefinition.Name} is not HartCommandDefinition type", LogType.FileOnly);
                    continue;
                }

                var command = (!(commandDefinition is Command)) ? (Command)null : commandDefinition;

                // Copy command status error

                foreach (var error in command.CommandStatus.Errors.ToList())
                {
                    if (error == null)
                    {
                        continue;
                    }
                    command.CommandStatus.Errors.Add(error);
                }

                // When two definitions share a name, the first one is kept and the later ones are
                // ignored without a log entry.
                if (!_CommandDictionary.ContainsKey(commandDefinition.Name))
                {
                    _CommandDictionary?.Add(commandDefinition.Name, command);
                }

            }
        }

        public HartCommand GetCommand(string commandName)
        {
            // A null or empty name is rejected before the dictionary is consulted.
            if (string.IsNullOrEmpty(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Argument is invalid or null", LogType.FileOnly);
                return null;
            }

            if (!_CommandDictionary.ContainsKey(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Command is not defined", LogType.FileOnly);
                return null;
            }

            var commandDefinition = _CommandDictionary[commandName];

            // A definition without a Type is rejected on every call, including when a HartCommand
            // for that name is already cached, because this check runs before the cache lookup.
            if (string.IsNullOrEmpty(commandDefinition.Type))
            {
                _Log.Error($"HartCommandConfiguration::GetCommand:Command Type Value is not defined for the command {commandName}", LogType.FileOnly);
                return null;
            }

            // Cache hit: repeated calls for the same name return the same initialized instance
            // rather than building a new one.
            if (_HartCommandDictionary.ContainsKey(commandName))
            {
                return _HartCommandDictionary[commandName];
            }

            HartCommand hcmd = null;

            try
            {
                // The command receives this configuration object, so it can call back into
                // GetVariableDefination and the parameter builders below.
                var cmd = new HartCommand(_DataSource, commandDefinition, this, _Log);

                if (cmd == null || !(cmd is HartCommand))
                {
                    _Log.Error($"HartCommandConfiguration::GetCommand:Created command instance of command {commandName} is not a HartCommmand", LogType.FileOnly);
                    return null;
                }

                hcmd = (HartCommand)cmd;

                // The instance is cached only after Initialize succeeds. A failed attempt leaves
                // no entry, so the next call for the same name builds and initializes a fresh
                // instance.
                bool bRes = hcmd.Initialize();

                if (!bRes)
                {
                    _Log.Error($"HartCommandConfiguration::GetCommand:Failed to initialize the command {commandName}", LogType.FileOnly);
                    return null;
                }

                _HartCommandDictionary.Add(commandName, hcmd);
            }
            catch (Exception ex)
            {
                _Log.Exception($"HartCommandConfiguration::GetCommand:Failed to create instance for Command {commandName}", ex, LogType.FileOnly);
                return null;
            }

            return hcmd;
        }

        /// <summary>
        /// Finds the first registered command whose Operation matches the requested operation and
        /// whose transactions mention the item name. It returns null for invalid input and an empty
        /// string when nothing matches, so callers must handle both.
        /// </summary>
        public string GetCommandNameByItem(string itemName, Operations operation)
        {
            if (string.IsNullOrEmpty(itemName))
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Input Argument is null or invalid", LogType.FileOnly);
                return null;
            }

            if (_CommandDictionary == null)
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Command Tag Collection is null", LogType.FileOnly);
                return null;
            }

            // Iterates over a snapshot of the keys, so the order in which commands are tried
            // follows the dictionary's enumeration order.
            var commandNames = _CommandDictionary.Keys.ToList();
            string commandName = string.Empty;

            foreach (var name in commandNames)
            {
                if (string.IsNullOrEmpty(name))
                {
                    continue;
                }

                var command = _CommandDictionary[name];

                if (command == null || command.Transaction == null)
                {
                    continue;
                }

                // The command's Operation string is compared with the enum value's description
                // text, not with the enum name. For example, if an operation's description is
                // "Read", only commands whose Operation equals "Read" exactly are considered.
                if (!command.Operation.Equals(EnumUtility.GetEnumDescription(operation)))
                {
                    continue;
                }

                foreach (var transcation in command.Transaction)
                {
                    if (transcation == null)
                    {
                        continue;
                    }

                    // A transaction qualifies if any of its request or reply parameters carries
                    // the item name.
                    if (IsValidTransaction(itemName, command.Name, transcation))
                    {
                        commandName = name;
                        break;
                    }
                }

                // Once a match is found, the outer loop stops as well, so later commands that also
                // mention the item are never considered.
                if (!string.IsNullOrEmpty(commandName))
                {
                    break;
                }
            }

            return commandName;
        }

        /// <summary>
        /// Returns null without logging when no variable dictionary was supplied. An unknown name
        /// is logged and also returns null.
        /// </summary>
        public VariableDefinition GetVariableDefination(string variableName)
        {
            if (_VariableDictionary == null)
            {
                return null;
            }

            if (_VariableDictionary.ContainsKey(variableName))
            {
                return _VariableDictionary[variableName];
            }

            _Log.Error("Could not find the Variable Defination", LogType.FileOnly);
            return null;
        }

        /// <summary>
        /// Builds one HartParameter for each request element of the transaction. A null transaction
        /// or a missing request gives an empty list, not null.
        /// </summary>
        public DpiList<Parameter> GetRequestParameters(Transaction transaction)
        {
            var parameterList = new DpiList<Parameter>();

            if (transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetRequestParameters: Failed to get request parameters , Transaction is Null", LogType.FileOnly);
                return parameterList;
            }

            var request = transaction.Request;

            if (request == null || !(request is Request))
            {
                _Log.Debug("HartCommandConfiguration::GetRequestParameters:Failed to get request parameters, request tag is not part of transaction.", LogType.FileOnly);
                return parameterList;
            }

            var requestParameters = ((request is Request) ? (Request)request : null).RequestParams;

            foreach (var requestParam in requestParameters)
            {
                if (requestParam == null)
                {
                    continue;
                }

                var requestElement = (requestParam is RequestParam) ? (RequestParam)requestParam : null;

                if (requestElement == null)
                {
                    // One element of the wrong type ends the loop and makes the method return
                    // null, which discards any parameters already collected.
                    _Log.Error($"HartCommandConfiguration::GetRequestParameters:Parameter definition {requestParam.Name} is not hart parameter definition.", LogType.FileOnly);
                    parameterList.Clear();
                    parameterList = null;
                    break;
                }

                VariableDefinition varDef = null;

                // A name present in the variable dictionary with a null entry makes the element be
                // skipped entirely, so the returned list can hold fewer parameters than the
                // request defines.
                if (_VariableDictionary.ContainsKey(requestElement.Name))
                {
                    varDef = _VariableDictionary[requestElement.Name];
                    if (varDef == null)
                    {
                        continue;
                    }
                }
                else
                {
                    // Without a shared definition, the element's own data type and length are
                    // used.
                    varDef = new VariableDefinition
                    {
                        Name = requestElement.Name,
                        Value = requestElement.Value,
                        DataType = requestElement.DataType,
                        Length = requestElement.Length
                    };
                }

                // Data type and length come from the definition, while value, position, bitmask
                // and shifts always come from the element. For example, if element "Temp" has
                // Length 2 and the dictionary entry for "Temp" has Length 4, the parameter is
                // built with length 4 and the element's Value.
                var param = new HartParameter(requestElement.Name, varDef.DataType, varDef.Length, _Log)
                {
                    Value = requestElement.Value,
                    Position = requestElement.Position,
                    Bitmask = requestElement.Bitmask,
                    ShiftLeft = requestElement.ShiftLeft,
                    ShiftRight = requestElement.ShiftRight
                };

                parameterList.Add(param);
            }

            return parameterList;
        }

        /// <summary>
        /// Same construction as GetRequestParameters, but it reads Reply.Params and expects Param
        /// elements. It also returns an empty list for a missing reply and null for an element of
        /// the wrong type.
        /// </summary>
        public DpiList<Parameter> GetReplyParameters(Transaction transaction)
        {
            var parameterList = new DpiList<Parameter>();

            if (transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetReplyParameters:Failed to get reply parameters , Transaction Element is Null", LogType.FileOnly);
                return parameterList;
            }

            var reply = transaction.Reply;

            if (reply == null || !(reply is Reply))
            {
                _Log.Error($"HartCommandConfiguration::GetRequestParameters:Failed to get Reply parameters, reply tag is not part of transaction {transaction.Name}.", LogType.FileOnly);
                return parameterList;
            }

            var replyParameters = ((reply is Reply) ? (Reply)reply : null).Params;

            foreach (var replyParam in replyParameters)
            {
                if (replyParam == null)
                {
                    continue;
                }

                var replyElement = (replyParam is Param) ? (Param)replyParam : null;

                if (replyElement == null)
                {
                    _Log.Error($"HartCommandConfiguration::GetReplyParameters:Parameter definition {replyParam.Name} is not hart parameter definition.", LogType.FileOnly);
                    parameterList.Clear();
                    parameterList = null;
                    break;
                }

                VariableDefinition varDef = null;

                // As with request parameters, a dictionary entry that is null makes this element
                // be skipped.
                if (_VariableDictionary.ContainsKey(replyElement.Name))
                {
                    varDef = _VariableDictionary[replyElement.Name];
                    if (varDef == null)
                    {
                        continue;
                    }
                }
                else
                {
                    varDef = new VariableDefinition
                    {
                        Name = replyElement.Name,
                        Value = replyElement.Value,
                        DataType = replyElement.DataType,
                        Length = replyElement.Length
                    };
                }

                var param = new HartParameter(replyElement.Name, varDef.DataType, varDef.Length, _Log)
                {
                    Value = replyElement.Value,
                    Position = replyElement.Position,
                    Bitmask = replyElement.Bitmask,
                    ShiftLeft = replyElement.ShiftLeft,
                    ShiftRight = replyElement.ShiftRight,
                };

                parameterList.Add(param);
            }

            return parameterList;
        }

        #endregion

        #region Private Methods
        /// <summary>
        /// Matches on exact, case-sensitive name equality, first against the request parameters and
        /// then against the reply parameters.
        /// </summary>
        private bool IsValidTransaction(string itemName, string cmdName, Transaction transaction)
        {
            if (transaction.Request != null || transaction.Reply != null)
            {
                var request = transaction.Request;
                if (request != null)
                {
                    // Only the first element with the name is taken; further duplicates do not
                    // change the result.
                    var requestParam = (from p in request.RequestParams where p.Name.Equals(itemName) select p).FirstOrDefault();
                    if (requestParam != null && requestParam is RequestParam)
                    {
                        return true;
                    }
                }

                var reply = transaction.Reply;
                if (reply != null)
                {
                    var replyParam = (from p in reply.Params where p.Name.Equals(itemName) select p).FirstOrDefault();
                    if (replyParam != null && replyParam is Param)
                    {
                        return true;
                    }
                }
            }
            return false;
        }
        #endregion

        #region Private Variables
        private IDataSource _DataSource = null;
        private ILogger _Log;
        private List<Command> _Commands;
        private AssemblyPackageInformation _AssemblyInfo;
        /// <summary>
        /// Registered definitions by name, filled only by Initialize. GetCommand treats a name
        /// missing here as undefined.
        /// </summary>
        private Dictionary<string, Command> _CommandDictionary;
        /// <summary>
        /// Shared name-to-definition map that supplies data type and length for the parameters
        /// built by GetRequestParameters and GetReplyParameters.
        /// </summary>
        private Dictionary<string, VariableDefinition> _VariableDictionary;
        private Dictionary<string, IConfigurationElement> _PriorityDictionary;
        /// <summary>
        /// Cache of successfully initialized commands, keyed by command name and filled only by
        /// GetCommand.
        /// </summary>
        private Dictionary<string, HartCommand> _HartCommandDictionary;
        #endregion
    }
}
