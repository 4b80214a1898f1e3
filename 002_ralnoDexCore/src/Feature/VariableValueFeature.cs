using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Feature
{
    /// <summary>
    /// Feature that is enabled while a device variable holds one of the listed values. The value of
    /// its definition reads "variable=value1,value2"; the variable is read through the feature
    /// manager's subscriptions. One instance per feature name.
    /// </summary>
    public class VariableValueFeature : FeatureBase
    {
        private string _VariableName;
        private List<string> _EnabledValues;
        private bool _IsEnabled = false;

        /// <summary>
        /// The constructor FeatureManager calls: (name, value, device, logger).
        /// </summary>
        public VariableValueFeature(string name, string value, IDeviceModel device, ILogger logger)
            : base(name, device, logger)
        {
            string[] parts = (value ?? string.Empty).Split('=');
            _VariableName = parts[0].Trim();
            _EnabledValues = parts.Length > 1 ? parts[1].Split(',').Select(v => v.Trim()).ToList() : new List<string>();
        }

        public override DpiList<ReadSpecifier> GetFeatureItems()
        {
            DpiList<ReadSpecifier> items = new DpiList<ReadSpecifier>();
            if (!string.IsNullOrEmpty(_VariableName))
            {
                items.Add(new ReadSpecifier(_VariableName));
            }

            return items;
        }

        /// <summary>
        /// Takes the variable's new value; a Bad read disables the feature.
        /// </summary>
        public override void UpdateFeatureValues(DpiList<ReadResult> readResults)
        {
            ReadResult result = readResults?.Find(R => R != null && R.Name == _VariableName);
            if (result == null)
            {
                return;
            }

            bool isEnabled = !result.IsStatusBad() && _EnabledValues.Contains(Convert.ToString(result.GetValue(), CultureInfo.InvariantCulture));
            if (isEnabled == _IsEnabled)
            {
                return;
            }

            _IsEnabled = isEnabled;
            _Log?.Debug(string.Format("VariableValueFeature::UpdateFeatureValues: {0} is now {1}", _Name, isEnabled), LogType.Application);
            _FeatureValueChanged?.Invoke(_Name);
        }

        public override bool IsFeatureEnabled(string name)
        {
            return _IsEnabled;
        }
    }
}
