using System.Collections.Generic;
using ralnoDex.Core.Log;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Localization;
using ralnoDex.DataTypes;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Util;
using System.Linq;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// Checks a value against a range chosen by a value read from the device. A dynamic range with
    /// a variable name picks its range list by that variable's value. A dynamic range without one
    /// picks the first condition that matches the device feature set, and that condition names the
    /// variable to read.
    /// </summary>
    public class DynamicRangeValidator : ValidatorBase
    {
        private DpiList<ReadResult> _ReadResults;
        private Section _DynamicRangeSection = null;
        private string _DynamicRangeSectionName = "dynamicRangeSection";
        private Dictionary<string, List<RangeDefinition>> _DynamicRangeMap = null;
        private Dictionary<string, List<RangeDefinition>> _ConditionalDynamicRangeMap = null;

        private DynamicRangeValidatorDefinition _DynamicRangeValidatorDefn = null;

        public override ValidatorDefinition Definition
        {
            get { return _DynamicRangeValidatorDefn; }
            set
            {
                _DynamicRangeValidatorDefn = value as DynamicRangeValidatorDefinition;
            }
        }

        /// <summary>
        /// Constructor of dynamic range validator
        /// </summary>
        /// <param name="validatorDefn"></param>
        /// <param name="device"></param>
        /// <param name="logger"></param>
        public DynamicRangeValidator(ValidatorDefinition validatorDefn, IDeviceModel device, ILogger logger)
            : base(validatorDefn, device, logger)
        {
            // A definition of another type leaves this null, and IsValid then always returns
            // false.
            _DynamicRangeValidatorDefn = validatorDefn as DynamicRangeValidatorDefinition;
        }

        /// <summary>
        /// Gets the dynamic range validator items
        /// </summary>
        /// <returns></returns>
        public override DpiList<ReadSpecifier> GetValidatorItems()
        {
            // Both maps and the section are rebuilt on every call. IsValid depends on them, so
            // this must run before IsValid.
            _DynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();
            _ConditionalDynamicRangeMap = new Dictionary<string, List<RangeDefinition>>();
            // Returns null, not an empty list, when the device or its configuration is missing.
            if (null == _Device || null == _Device.FDADeviceConfiguration)
            {
                _Log.Error("DynamicRangeValidator::InitializeValidator: Failed to initialize validator. Device or FDADeviceConfiguration is Null", LogType.Application);
                return null;
            }

            _DynamicRangeSection = _Device.FDADeviceConfiguration.GetSection(_DynamicRangeSectionName);
            var varList = new DpiList<ReadSpecifier>();
            //Get the dynamic range definition", IE --> USB_HI_SPEED_THRESHOLD
            foreach (var dynamicElement in _DynamicRangeSection.Children)
            {
                // This direct cast throws for children of another type. The null check below only
                // skips null children.
                var dynamicRange = (DynamicRangeDefinition)dynamicElement;
                if (null == dynamicRange)
                {
                    _Log.Error("DynamicRangeValidator::InitializeValidator: Failed to initialize validator. Failed to get Dynamic Range definition in Dynamic range section", LogType.Application);
                    continue;
                }

                // An empty VariableName marks the conditional form: ranges hang under conditions
                // rather than directly under the dynamic range.
                if (string.IsNullOrEmpty(dynamicRange.VariableName))
                {
                    foreach (var conditionElement in dynamicRange.Children)
                    {
                        var condition = (ConditionDefinition)conditionElement;
                        if (null == condition)
                        {
                            _Log.Error(string.Format("DynamicRangeValidator::InitializeValidator: Failed to initialize validator. Failed to get Condition Definition in Dynamic range definition for variable {0}", dynamicRange.VariableName), LogType.Application);
                            continue;
                        }

                        //If Condition is provided get that variable name to add item to varList to read from device
                        //This check for second level condition where validation take one more step to provide that variable
                        //EX: XX ==1
                        //    XXYY==2
                        //    XXYYZZ==3,4,5
                        if (!string.IsNullOrEmpty(condition.variableName))
                        {

                            // Each variable is added once, so a variable shared by several
                            // conditions is read only once. Names are compared case-sensitively.
                            var searchForCondition = varList.Find(I => I.Name.Equals(condition.variableName));
                            // Add to varlist if not exists
                            if (searchForCondition == null)
                            {
                                varList.Add(new ReadSpecifier(condition.variableName));
                            }
                        }
                        //Add To Map If not exists
                        var ranges = new List<RangeDefinition>();
                        //Iterate range definitions in Range Mode 
                        foreach (var rangeElement in condition.Children)
                        {
                            var range = (RangeDefinition)rangeElement;
                            if (null == range)
                            {
                                _Log.Error(string.Format("DynamicRangeValidator::InitializeValidator: Failed to initialize validator. Failed to get Range Definition in Condition definition for variable {0}", dynamicRange.VariableName), LogType.Application);
                                continue;
                            }
                            ranges.Add(range);
                        }
                        //Add to Dictionary if not exists( this condition definition may exists in other dynamic range definition)
                        if (!_ConditionalDynamicRangeMap.ContainsKey(condition.Name))
                        {
                            // The first condition with a given name wins. Same-named conditions in
                            // later dynamic ranges are ignored.
                            _ConditionalDynamicRangeMap[condition.Name] = ranges;
                        }
                    }
                }
                else
                {
                    var ranges = new List<RangeDefinition>();
                    //Range has independent single Range with out conditional request
                    var searchForVariable = varList.Find(I => I.Name.Equals(dynamicRange.VariableName));
                    // Add to varlist if not exists
                    if (searchForVariable == null)
                    {
                        varList.Add(new ReadSpecifier(dynamicRange.VariableName));
                    }
                    //Iterate through individual Range Issues
                    foreach (var rangeElement in dynamicRange.Children)
                    {
                        var range = (RangeDefinition)rangeElement;
                        if (null == range)
                        {
                            _Log.Error(string.Format("DynamicRangeValidator::InitializeValidator: Failed to initialize validator. Failed to get Range Definition in Condition definition for variable {0}", dynamicRange.VariableName), LogType.Application);
                            continue;
                        }
                        ranges.Add(range);
                    }
                    //Add to Dictionary if not exists( this condition definition may exists in other dynamic range definition)
                    if (!_DynamicRangeMap.ContainsKey(dynamicRange.Name))
                    {
                        // IsValid looks this entry up by DependsOn, so a definition's Name must
                        // equal the DependsOn value that selects it.
                        _DynamicRangeMap[dynamicRange.Name] = ranges;
                    }
                }
            }
            return varList;
        }

        /// <summary>
        /// Sets the values for dynamic range validator.
        /// </summary>
        /// <param name="readResults"></param>
        public override void UpdateValues(DpiList<ReadResult> readResults)
        {
            // Stored as given. IsValid dereferences it, so this must be called before IsValid.
            _ReadResults = readResults;
        }

        /// <summary>
        /// Decides the value is valid or not
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public override bool IsValid(object value)
        {
            // Returns false for missing input, definition, section, read result or an unparsable
            // value. It returns true when no range list, or no range for the current device value,
            // exists.
            var isValid = false;
            if (null == value || null == _Device)
            {
                _Log.Error("DynamicRangeValidator::isValid: Failed to validate. value or Device is Null", LogType.Application);
                return isValid;
            }

            if (null == _DynamicRangeValidatorDefn)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. Dynamic range validator definition is Null for value {0}", value.ToString()), LogType.Application);
                return isValid;
            }

            //Iterate elements in master dynamic range section
            //Get the dynamic section which is dependent
            var dependsOn = _DynamicRangeValidatorDefn.DependsOn;
            if (string.IsNullOrEmpty(dependsOn))
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. dependsOn attribute is null or empty for value {0}", value.ToString()), LogType.Application);
                return isValid;
            }

            if (null == _DynamicRangeSection)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. Dynamic Range Section is Null for value {0}", value.ToString()), LogType.Application);
                return isValid;
            }
            //Get the variable name which is used for dynamic range
            //Get the possible values for variable for dynamic range
            bool isDynamicRangeIndependent = false;
            object rangeValue = null;

            var dynamicRange = _DynamicRangeSection.GetElement(dependsOn) as DynamicRangeDefinition;
            if (null == dynamicRange)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. Failed to typecast Dynamic range section element to Dynamic range defintion for value {0}", value.ToString()), LogType.Application);
                return isValid;
            }
            string variableName = dynamicRange.VariableName;
            string conditionName = string.Empty;
            //If variable name is empty that means this dynamic range is based on conditional range ex: USB_HI_SPEED_THRESHOLD
            //In this case check the condition and match the include_if clause.
            if (string.IsNullOrEmpty(variableName))
            {
                isDynamicRangeIndependent = true;
                //Correct condition definition should match with current device otherwise no need to proceed
                //Get the first condition matched with Device Feature set and configuration
                foreach (var conditionElement in dynamicRange.Children)
                {
                    var condition = (ConditionDefinition)conditionElement;
                    if (null == condition)
                    {
                        _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. Failed to get Condition Definition in Dynamic range definition for variable {0}", variableName), LogType.Application);
                        continue;
                    }
                    //Check for Match with feature set and Configuration
                    if (_Device.IsFeatureSetMatch(condition.IncludeIf))
                    {
                        variableName = condition.variableName;
                        conditionName = condition.Name;
                        break;
                    }
                }
            }

            //Once We have the variable name against which this validation is done, check for variableName in ReadResults
            var varResult = _ReadResults.Find(R => R.Name.Equals(variableName));
            if (null == varResult)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate, variable is null for variableName {0}", variableName), LogType.Application);
                return false;
            }

            rangeValue = varResult.GetValue();
            if (null == rangeValue)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate.Range value is Null for variable {0}", variableName), LogType.Application);
                return false;
            }

            List<RangeDefinition> rangeDefinitions = null;
            //Check the range map against the value
            if (isDynamicRangeIndependent && !string.IsNullOrEmpty(conditionName))
            {
                if (null != _ConditionalDynamicRangeMap && _ConditionalDynamicRangeMap.ContainsKey(conditionName))
                {
                    rangeDefinitions = _ConditionalDynamicRangeMap[conditionName];
                }
            }
            else
            {
                //compared against the variable value
                if (null != _DynamicRangeMap && _DynamicRangeMap.ContainsKey(dependsOn))
                {
                    rangeDefinitions = _DynamicRangeMap[dependsOn];
                }
            }

            if (null == rangeDefinitions)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate.Range Definition is Null for Condition Name {0} and Variable Name {1}", conditionName, variableName), LogType.Application);
                return !isValid;
            }

            // The device value selects a range by its text. For example, a read value of 1 selects
            // the range named "1", and the input must then lie between that range's MinValue and
            // MaxValue.
            var range = rangeDefinitions.Where(p => string.Equals(p.Name, rangeValue.ToString())).FirstOrDefault();
            if (null == range)
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate.Failed to typecast as range definition for Condition Name {0} and Variable Name {1}", conditionName, variableName), LogType.Application);
                return !isValid;
            }

            var currentValue = 0.0f;
            // Parsing uses the current culture, so the decimal separator the user types must match
            // it.
            if (!float.TryParse(value.ToString(), out currentValue))
            {
                _Log.Error(string.Format("DynamicRangeValidator::isValid: Failed to validate. Value {0} is not able to convert to float type", value.ToString()), LogType.Application);
                return isValid;
            }

            isValid = ValueComparer.IsValueWithInRange(
                     currentValue, range.MinValue, range.MaxValue);
            return isValid;
        }
    }
}
