/*
 * Builds HART command objects and their parameter lists from configuration elements. Initialize
 * must run first: it reads the commandSection, attaches status entries to each command definition
 * and indexes the definitions by element name. GetCommand and GetCommandByNumber resolve a
 * definition's Type through the typeSection, create the command with the data source, the
 * definition, this configuration and the logger, and then initialize it. GetCommandNameByItem
 * searches transactions for an item name, using _PriorityMap as per-call scratch state that
 * IsValidTransaction fills and GetCommandNameBasedOnPriority reads. GetRequestParameters and
 * GetReplyParameters turn a transaction's parameter definitions into HartParameter objects, typed
 * by the device variable definitions.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Log;
using ralnoDex.Core.Interfaces;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.Core.DataAccess;

namespace ralnoDex.HART
{    
    /// <summary>
    /// Each instance owns its definition index and a priority scratch map, and disposing it
    /// disposes the definitions held in both.
    /// </summary>
    public class HartCommandConfiguration : Configuration, ICommandConfiguration
    {
        /// <summary>
        /// Passed unchanged to each command instance created by GetCommand and GetCommandByNumber.
        /// </summary>
        private IDataSource _DataSource  = null;
        
        /// <summary>
        /// Supplies the data type and length for each parameter by name; a parameter with no
        /// variable definition here is left out of the request and reply lists.
        /// </summary>
        private FDADeviceConfiguration _FdaDeviceConfiguration;

        /// <summary>
        /// Command definitions keyed by their element name; Initialize fills it once and every
        /// lookup method searches it.
        /// </summary>
        private Dictionary<string, HartCommandDefinition> _CommandTagCollection;

        /// <summary>
        /// Maps a command name to the prioritised parameter definition that matched in that
        /// command's transactions; it is cleared at the start of each GetCommandNameByItem call and
        /// is only meaningful during that call.
        /// </summary>
        private Dictionary<string, IConfigurationElement> _PriorityMap;

        public HartCommandConfiguration(IDataSource dataSource, FDADeviceConfiguration fdaConfiguration, ITypeLoader typeLoader, ILogger logger)
            : base(typeLoader, logger)
        {
            _DataSource = dataSource;
            _FdaDeviceConfiguration = fdaConfiguration;
            _CommandTagCollection = new Dictionary<string, HartCommandDefinition>();
            _PriorityMap = new Dictionary<string, IConfigurationElement>();
        }
        #region "Overrides"

        
        /// <summary>
        /// Without a commandSection, or with an empty one, the index stays empty and every later
        /// lookup logs and returns null or an empty result.
        /// </summary>
        public override void Initialize()
        {          
            IConfigurationElement element = GetElement("commandSection");
            if (element == null || element.Children.Count == 0)
            {
                _Log.Error("HartConfiguration::Initialize: Command section is not defined in HART Configiuration Xml.");

                return;
            }

            foreach (IConfigurationElement child in element.Children)
            {
                if (child == null)
                    continue;

                // Children of any other element type are logged and skipped, so they never reach
                // the index.
                if(!(child is HartCommandDefinition))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::Initialize:Definition {0} is not HartCommandDefinition type",child.Name));
                    continue;
                }

                var commadn = child as HartCommandDefinition;

                foreach (ConfigurationElement command in commadn.Children)
                {
                    if (command == null)
                        continue;

                    // Children that hold a Request or Reply are transactions and are left as they
                    // are; any other child is read as a list of status entries.
                    if (command.ContainsElement("Request") || command.ContainsElement("Reply"))
                        continue;

                    // Each status entry is appended to the definition's CommandStatus in document
                    // order.
                    foreach(var command_status in command.Children)
                    {
                        ErrorDefinition error = (ErrorDefinition)command_status;

                        if(error == null)
                            continue;

                        commadn.CommandStatus.Add(error);
                    }

                }

                // When two definitions share a name, the first one wins and later ones are dropped
                // without a log entry.
                if (!_CommandTagCollection.ContainsKey(child.Name))
                {
                    _CommandTagCollection?.Add(child.Name, commadn);
                }
            }
        }

        #endregion
        
        #region "Public Interface"
        /// <summary>
        /// API return the Command associated with the Command Name Passed
        /// </summary>
        /// <param name="commandName"></param>
        /// <returns></returns>
        public ICommand GetCommand(string commandName)
        {
            if(string.IsNullOrEmpty(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Argument is invalid or null");

                return null;
            }

            //See if the command tag is already defined as part of the initialized xml
            if (!_CommandTagCollection.ContainsKey(commandName))
            {
                _Log.Error("HartCommandConfiguration::GetCommand:Failed to get Command instance, Command is not defined");

                return null;
            }

            var commandDefinition = _CommandTagCollection[commandName];

            //see if the command definition is having a proper type
            if (string.IsNullOrEmpty(commandDefinition.Type))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Command Type Value is not defined for the command {0}", commandName));

                return null;
            }

            // The definition's Type is a key into the typeSection, not a type name; GetCommandType
            // maps that key to a loaded Type.
            Type cmdType = GetCommandType(commandDefinition.Type);
            if (cmdType == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommand: Command Type is null for command {0}", commandName));

                return null;
            }

            //Now instantiate the command based on the type.
            HartCommand cmdObject = null;

            try
            {
                //Create the instance passing the data source,instance of Command configuration & logger
                var obj = Activator.CreateInstance(cmdType, _DataSource, commandDefinition, this, _Log);

                if(obj == null || !(obj is HartCommand))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Created command instance of command {0} is not a HartCommmand", commandName));

                    return null;
                }

                cmdObject = obj as HartCommand;

                // A command whose own Initialize reports false is discarded, so this method
                // returns a command only after its Initialize has succeeded.
                bool retVal = cmdObject.Initialize();
                if (!retVal)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Failed to initialize the command {0}", commandName));
                    return null;
                }                   
            }
            catch(Exception ex)
            {
                _Log.Exception(string.Format("HartCommandConfiguration::GetCommand:Failed to create instance for Command {0}", commandName), ex);
                return null;
            }

            return cmdObject;
        }
        /// <summary>
        /// API Will take the Command Number and create an object of that command
        /// </summary>
        /// <param name="commandNumber"></param>
        /// <returns></returns>
        public ICommand GetCommandByNumber(string commandNumber)
        {
            if (string.IsNullOrEmpty(commandNumber))
            {
                _Log.Error("HartCommandConfiguration::GetCommandByNumber:Failed to get Command instance, Argument is invalid or null");

                return null;
            }

            // The number is compared as text after ToString, so the caller's string must match
            // exactly: for a Number of 3, "3" finds it and "03" does not. When several definitions
            // match, the first in dictionary enumeration order is used.
            var commandkDefinition = _CommandTagCollection?.Values.Where(D => D.Number.ToString().Equals(commandNumber))?.FirstOrDefault();
                
            if(commandkDefinition == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber:Failed to get Command instance, Command Number {0} is not defined", commandNumber));

                return null;
            }

            //see if the command definition is having a proper type
            if (string.IsNullOrEmpty(commandkDefinition.Type))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber:Command Type Value is not defined for the command {0}", commandNumber));

                return null;
            }

            Type cmdType = GetCommandType(commandkDefinition.Type);
            if (cmdType == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandByNumber: Command Type is null for command {0}", commandNumber));

                return null;
            }

            HartCommand cmdObject = null;

            try
            {
                //Create the instance passing the data source,instance of Command configuration & logger
                var obj = Activator.CreateInstance(cmdType, _DataSource, commandkDefinition, this, _Log);

                if (obj == null || !(obj is HartCommand))
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Created command instance of command {0} is not a HartCommmand", commandNumber));

                    return null;
                }

                cmdObject = obj as HartCommand;

                bool retVal = cmdObject.Initialize();
                if (!retVal)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommand:Failed to initialize the command {0}", commandNumber));
                    return null;
                }
            }
            catch (Exception ex)
            {
                _Log.Exception(string.Format("HartCommandConfiguration::GetCommand:Failed to create instance for Command {0}", commandNumber), ex);
                return null;
            }

            return cmdObject;
        }
        /// <summary>
        /// Will return the command tag name in which the item matches
        /// </summary>
        /// <param name="itemName"></param>
        /// <returns></returns>
        public string GetCommandNameByItem(string itemName,Operations operation)
        {
            if (string.IsNullOrEmpty(itemName))
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Input Argument is null or invalid");

                return null;
            }                

            if(_CommandTagCollection == null)
            {
                _Log.Error("HartCommandConfiguration::GetCommandNameByItem:Failed to get the CommandName, Command Tag Collection is null");

                return null;
            }

            // Stays empty when nothing matches, so callers get an empty string in that case; null
            // is returned only for empty input or a missing index.
            string commandName = string.Empty;
            // Prioritised matches are collected per lookup, so earlier lookups do not decide this one.
            _PriorityMap.Clear();

            //Loop through the command tag collection to find the validity of the passed name
            foreach (var cmd in _CommandTagCollection.Keys.ToList())
            {
                if (string.IsNullOrEmpty(cmd))
                    continue;

                var cmdDef = _CommandTagCollection[cmd];
                if (cmdDef == null || cmdDef.Children == null)
                    continue;

                // Only commands whose Operation text equals the description string of the
                // requested operation are considered.
                if (!cmdDef.Operation.Equals(EnumUtility.GetEnumDescription(operation)))
                {
                    continue;
                }
                //Loop through the children to check if the parameter name matches
                foreach (var child in cmdDef.Children)
                {
                    if (child == null)
                        continue;

                    //Check if transaction contains the passed parameter
                    var retVal = IsValidTransaction(itemName, cmdDef.Name, child);

                    // A match without a priority is taken only while no prioritised match has been
                    // recorded. For example, if command A records a priority entry and command B
                    // later matches without one, B is skipped and A is chosen from the map.
                    if (retVal)
                    {
                        if(_PriorityMap.Count > 0)
                        {
                            continue;
                        }
                        else
                        {
                            commandName = cmd;

                            break;
                        }                                
                    }
                }

                // Leaves the outer loop as soon as a match without a priority is chosen;
                // _PriorityMap is still empty at that point, so this name is returned as it is.
                if (!string.IsNullOrEmpty(commandName))
                    break;
            }

            //If priority map is not empty then find the command name based on the priority.
            if (_PriorityMap.Count > 0)
            {
                commandName = GetCommandNameBasedOnPriority();
            }
            return commandName;
        }
        /// <summary>
        /// Returns the list of request parameters defined in the transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public DpiList<Parameter> GetRequestParameters(IConfigurationElement transaction)
        {
            // The result is an empty list for a null transaction or a missing Request. It is null
            // if any child is not a HartParamDefinition, and any parameters already built are then
            // discarded.
            DpiList<Parameter> requestParameters =new DpiList<Parameter>();

            if(transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetRequestParameters: Failed to get request parameters , Transaction is Null");

                return requestParameters;
            }

            // Only the child tagged "Request" is read; the transaction's other children are
            // ignored here.
            var request = transaction.GetElement("Request");

            if(request == null || !(request is ConfigurationElement))
            {
                _Log.Debug("HartCommandConfiguration::GetRequestParameters:Failed to get request parameters, request tag is not part of transaction.");

                return requestParameters;
            }

            var configRequestParams = request as ConfigurationElement;

            foreach (var param in configRequestParams.Children)
            {
                if (param == null)
                    continue;

                var paramDef = param as HartParamDefinition;
                if(paramDef == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetRequestParameters:Parameter definition {0} is not hart parameter definition.",param.Name));

                    requestParameters.Clear();
                    requestParameters = null;

                    break;
                }

                // Parameters without a variable definition are skipped silently, so the returned
                // list can be shorter than the Request's children.
                VariableDefinition varDef = _FdaDeviceConfiguration.GetVariableDefinition(paramDef.Name);
                if(varDef == null)
                {
                    continue;
                }

                // Layout and bit-handling values come from the configuration definition, while the
                // data type and length come from the device variable definition of the same name.
                HartParameter declareParam = new HartParameter(paramDef.Name, varDef.DataType, varDef.Length, _Log)
                {
                    Bitmask = paramDef.Bitmask,
                    ShiftLeft = paramDef.ShiftLeft,
                    ShiftRight = paramDef.ShiftRight,
                    Value = paramDef.Value,
                    Position = paramDef.Position,
                    ProcessItemName = paramDef.ProcessItemName,
                    BitPosition = paramDef.BitPosition
                };

                // A Priority that does not parse as an integer is ignored, and the parameter keeps
                // HartParameter's default Priority.
                if (!string.IsNullOrEmpty(paramDef.Priority))
                {
                    int priority = 0;

                    if(int.TryParse(paramDef.Priority.ToString(),out priority))
                    {
                        declareParam.Priority = priority;
                    }
                }
               
                requestParameters.Add(declareParam);                           
            }

            return requestParameters;
        }
        /// <summary>
        /// Returns the list of reply parameters defined in the transaction
        /// </summary>
        /// <param name="transaction"></param>
        /// <returns></returns>
        public DpiList<Parameter> GetReplyParameters(IConfigurationElement transaction)
        {
            // Follows the same rules as GetRequestParameters against the Reply element, except
            // that a missing Reply is logged as an error rather than at debug level.
            DpiList<Parameter> replyParameters = new DpiList<Parameter>();

            if (transaction == null)
            {
                _Log.Error("HartCommandConfiguration::GetReplyParameters:Failed to get reply parameters , Transaction Element is Null");

                return replyParameters;
            }

            var reply = transaction.GetElement("Reply");

            if (reply == null || !(reply is ConfigurationElement))
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetRequestParameters:Failed to get Reply parameters, reply tag is not part of transaction {0}.", transaction.Name));

                return replyParameters;
            }

            var configReplyParams = reply as ConfigurationElement;

            foreach (var param in configReplyParams.Children)
            {
                if (param == null)
                    continue;

                var paramDef = param as HartParamDefinition;
                if (paramDef == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetReplyParameters:Parameter definition {0} is not hart parameter definition.", param.Name));

                    replyParameters.Clear();
                    replyParameters = null;

                    break;
                }

                VariableDefinition varDef = _FdaDeviceConfiguration.GetVariableDefinition(paramDef.Name);
                if (varDef == null)
                {
                    continue;
                }

                HartParameter declareParam = new HartParameter(paramDef.Name, varDef.DataType, varDef.Length,_Log)
                {
                    Bitmask = paramDef.Bitmask,
                    ShiftLeft = paramDef.ShiftLeft,
                    ShiftRight = paramDef.ShiftRight,
                    Value = paramDef.Value,
                    Position = paramDef.Position,
                    ProcessItemName = paramDef.ProcessItemName,
                    BitPosition = paramDef.BitPosition
                };

                if (!string.IsNullOrEmpty(paramDef.Priority))
                {
                    int priority = 0;

                    if (int.TryParse(paramDef.Priority.ToString(), out priority))
                    {
                        declareParam.Priority = priority;
                    }
                }

                replyParameters.Add(declareParam);
            }

            return replyParameters;
        }
        #endregion "Public Interface"
        #region "Private Helpers"
        /// <summary>
        /// Resolves a command's Type key through the typeSection: the matching element's own Type
        /// holds the name passed to the type loader. It logs and returns null when the section, the
        /// element or that element's Type is missing.
        /// </summary>
        private Type GetCommandType(string commandTypeName)
        {
            Type retVal = null;

            var typeSections = GetSection("typeSection");
            
            if(typeSections == null)
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Failed to get CommandType, unable to retain type for command {0}",retVal));

                return retVal;
            }

            if (typeSections.ContainsElement(commandTypeName))
            {
                ConfigurationElement typeDefinition = typeSections.GetElement(commandTypeName) as ConfigurationElement;

                if(typeDefinition == null || typeDefinition.Type == null)
                {
                    _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Failed to get CommandType, typeDefintion is empty for command {0}", retVal));

                    return retVal;
                }

                retVal = _TypeLoader.LoadType(typeDefinition.Type);
            }
            else
            {
                _Log.Error(string.Format("HartCommandConfiguration::GetCommandType:Typesections doesn't have the command type : {0} ",commandTypeName));
            }

            return retVal;
        }
        /// <summary>
        /// Looks for itemName among the transaction's Request children and then among its Reply
        /// children, using only the first element with that name in each. A match without a
        /// Priority returns true at once. A match with a Priority is recorded in _PriorityMap under
        /// cmdName and the search goes on. The method returns false when nothing matched or when
        /// every match had a priority.
        /// </summary>
        private bool IsValidTransaction(string itemName, string cmdName, IConfigurationElement transaction)
        {
            if (transaction.ContainsElement("Request") || transaction.ContainsElement("Reply"))
            {
                ConfigurationElement request = transaction.GetElement("Request") as ConfigurationElement;
                if (request != null)
                {
                    // Names are compared with case-sensitive ordinal equality.
                    var matchedVaraible = request.Children.Where(I => I.Name.Equals(itemName)).FirstOrDefault();
                    if (matchedVaraible != null && matchedVaraible is HartParamDefinition)
                    {
                        HartParamDefinition paramDef = matchedVaraible as HartParamDefinition;
                        if (paramDef != null && !string.IsNullOrEmpty(paramDef.Priority))
                        {
                            // A later match replaces the entry for the same command. For example,
                            // if the Request and the Reply both hold the item with priorities "2"
                            // and "5", the entry ends as the Reply's "5" because it is written
                            // last.
                            if (_PriorityMap.ContainsKey(cmdName))
                            {
                                _PriorityMap[cmdName] = paramDef;
                            }
                            else
                            {
                                _PriorityMap.Add(cmdName, paramDef);
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }

                ConfigurationElement reply = transaction.GetElement("Reply") as ConfigurationElement;

                if (reply != null)
                {
                    var matchedVaraible = reply.Children.Where(I => I.Name.Equals(itemName)).FirstOrDefault();
                    if (matchedVaraible != null && matchedVaraible is HartParamDefinition)
                    {
                        HartParamDefinition paramDef = matchedVaraible as HartParamDefinition;
                        if (paramDef != null && !string.IsNullOrEmpty(paramDef.Priority))
                        {
                            if (_PriorityMap.ContainsKey(cmdName))
                            {
                                _PriorityMap[cmdName] = paramDef;
                            }
                            else
                            {
                                _PriorityMap.Add(cmdName, paramDef);
                            }
                        }
                        else
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        #endregion "Private Helpers"
        /// <summary>
        /// Returns the first child of the deviceConfigurationSection when that child is a
        /// ConfigChangeParameter, and null otherwise, including when the section is missing or
        /// empty.
        /// </summary>
        public ConfigChangeParameter GetDeviceConfigurationChangeParameter()
        {
            var DeviceConfigParameterNotifierSection = GetSection("deviceConfigurationSection");
            if (DeviceConfigParameterNotifierSection == null ||
                DeviceConfigParameterNotifierSection.Children == null ||
                DeviceConfigParameterNotifierSection.Children.Count < 1)
            {
                _Log.Error("HartCommandConfiguration::GetDeviceConfigurationChangeParameter:Failed to get the parameters, deviceConfigurationSection is not defined");

                return null;
            }

            return DeviceConfigParameterNotifierSection?.Children?.FirstOrDefault() as ConfigChangeParameter;
        }

        /// <summary>
        /// Picks the command whose matched parameter has the lowest Priority, ordered as a number,
        /// so "9" comes before "10"; a Priority that is not an integer comes last. When two commands
        /// share the lowest priority, the first pair in dictionary order wins.
        /// </summary>
        private string GetCommandNameBasedOnPriority()
        {
            // Returns an empty string when no priority was recorded.
            if (_PriorityMap == null || _PriorityMap.Count == 0)
                return string.Empty;

            var orderElements = _PriorityMap.Values.OrderBy(P => int.TryParse((P as HartParamDefinition).Priority, out int priority) ? priority : int.MaxValue);

            if (orderElements == null || orderElements.ToList().Count() == 0)
                return string.Empty;

            var element = orderElements.FirstOrDefault();
            if (element == null || !(element is HartParamDefinition))
                return string.Empty;

            HartParamDefinition paramDef = element as HartParamDefinition;

            if (paramDef == null)
                return string.Empty;

            // The winner is found again by comparing Priority text, so only pairs whose text
            // equals the lowest element's text qualify. For example, with {A: "03", B: "3"} both
            // sort as 3, the stable sort keeps A first, "03" matches only A, and A is returned.
            return _PriorityMap?.Where(P => (P.Value as HartParamDefinition).Priority.Equals(paramDef.Priority)).FirstOrDefault().Key;
        }

        #region IDisposable Support
        /// <summary>
        /// Disposes each non-null command definition in the index and each parameter definition
        /// held in _PriorityMap, then drops all references; the base class disposal runs last.
        /// </summary>
        protected override void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                _DataSource = null;
                _FdaDeviceConfiguration = null;
                if (_CommandTagCollection != null)
                {
                    foreach (var def in _CommandTagCollection)
                    {
                        var obj = def.Value;
                        if (obj == null)
                            continue;

                        obj.Dispose();
                        obj = null;
                    }

                    // The index is null after this, so the lookup methods are not meant to be
                    // called once the instance is disposed.
                    _CommandTagCollection.Clear();
                    _CommandTagCollection = null;
                }

                if (_PriorityMap != null)
                {
                    foreach (var element in _PriorityMap)
                    {
                        var obj = element.Value;
                        if (obj == null)
                            continue;

                        obj.Dispose();
                        obj = null;
                    }

                    _PriorityMap.Clear();
                    _PriorityMap = null;
                }
            }

            base.Dispose(isDisposable);
        }


        /// <summary>
        /// This explicit interface implementation returns null, so callers going through
        /// ICommandConfiguration get no read specifiers from this class.
        /// </summary>
        DpiList<ReadSpecifier> ICommandConfiguration.GetDeviceConfigurationParameters()
        {
            return null;
        }
        #endregion IDisposable Support
    }
}
