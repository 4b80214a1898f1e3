/*
 * Keeps one variable's value in two layers: _DeviceValue, the last value taken from the device,
 * and _Value, what the UI shows, which is either that value or the user's edit. SetUserValue and
 * SetFormatedValue put an edit on top and mark the item hot when it differs from the device value.
 * SetValue and ForceSetDeviceValue replace both layers, while SetDeviceValue leaves a hot edit in
 * place. Each change of _Value reformats Text through the device model, raises PropertyChanged for
 * Value, then raises UserChangedDataItem or DeviceValueChanged, depending on where the value came
 * from.
 */
using System;
using System.ComponentModel;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Device;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Log;
using ralnoDex.Core.UI.Validators;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using DataType = ralnoDex.DataTypes.DataType;

namespace ralnoDex.Core.Data
{
    /// <summary>
    /// A variable's value over the device model: the device value, the user's edit (hot), its formatted text and its
    /// validation. Built by DeviceModel.CreateBindableDataItem for the type the FDA typeSection names.
    /// </summary>
    public class DataItem : IDataItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Supplies validators, formatting, the FDA configuration and the other data items.
        /// </summary>
        private readonly IDeviceModel _Device;
        private readonly IResourceProvider _ResourceProvider;
        private readonly ILogger _Log;
        /// <summary>
        /// The shown value. It equals _DeviceValue unless the item is hot.
        /// </summary>
        private object _Value;
        private object _DeviceValue;
        private bool _IsHot;
        /// <summary>
        /// Starts empty, so bindings show nothing until a value arrives.
        /// </summary>
        private string _Text = string.Empty;

        public DataItem(VariableDefinition definition, IDeviceModel device, IResourceProvider resourceProvider, ILogger logger, OperationMode mode)
        {
            // The mode is the caller's; reads and writes take theirs from the widget's context.
            Definition = definition;
            _Device = device;
            _ResourceProvider = resourceProvider;
            _Log = logger;
            Enabled = true;
            Visible = true;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        public event DataItemValueChangedEventDelegate UserChangedDataItem;
        public event DataItemValueChangedEventDelegate DeviceValueChanged;

        public string Name { get { return Definition.Name; } }
        public VariableDefinition Definition { get; private set; }
        /// <summary>
        /// Any Source other than "Application" counts as a device item, null included.
        /// </summary>
        public bool IsDeviceItem { get { return Definition.Source != "Application"; } }
        public bool Enabled { get; set; }
        public bool Visible { get; set; }
        public object OldValue { get; set; }
        public object UserValue { get; set; }
        public bool IsInvalidData { get; set; }
        public string ValidationError { get; set; }
        /// <summary>
        /// Set only from read results, never by edits.
        /// </summary>
        public DateTime SourceTimeStamp { get; private set; }

        public string Text
        {
            get { return _Text; }
            private set { _Text = value; OnPropertyChanged("Text"); }
        }

        public object Value
        {
            get { return _Value; }
            // A write through Value, for example from a binding, is treated as a user edit.
            set { SetUserValue(value); }
        }

        public object DeviceValue
        {
            get { return _DeviceValue; }
            // Changes only the field: no hot check, no text update and no events.
            set { _DeviceValue = value; }
        }

        public bool IsHot
        {
            get { return _IsHot; }
            set { _IsHot = value; OnPropertyChanged("IsHot"); }
        }

        /// <summary>
        /// The user's edit: validated, shown formatted and hot until written or cleared.
        /// </summary>
        public void SetUserValue(object value)
        {
            // OldValue holds the previously shown value, whether it was an edit or a device value.
            OldValue = _Value;
            UserValue = value;
            _Value = value;
            IValidator validator = _Device.GetValidator(Name);
            // With no validator the value counts as valid. An invalid value is still stored and
            // shown.
            IsInvalidData = validator != null && !validator.IsValid(value);
            ValidationError = IsInvalidData ? _ResourceProvider.GetString(validator.Definition?.ErrorDescription) : string.Empty;
            // The static Equals copes with nulls. An int edit of 5 against a device value of 5 is
            // not hot, but a double 5.0 against an int 5 is hot, because the boxed types differ.
            IsHot = !Equals(value, _DeviceValue);
            GetFormatedText();
            OnPropertyChanged("Value");
            UserChangedDataItem?.Invoke(this, new DataItemEventArgs());
        }

        /// <summary>
        /// A read value; while the item is hot only the device value underneath the edit changes.
        /// </summary>
        public void SetDeviceValue(ReadResult itemValueResult)
        {
            // When the item is hot and the read is good, only the underlying value and timestamp
            // change: the edit, Text and events stay as they are.
            if (_IsHot && itemValueResult != null && !itemValueResult.IsStatusBad())
            {
                _DeviceValue = itemValueResult.GetValue();
                SourceTimeStamp = itemValueResult.SourceTimestamp;
                return;
            }
            // A null or Bad read on a hot item also arrives here and is only logged, so the edit
            // survives it as well.
            ForceSetDeviceValue(itemValueResult);
        }

        /// <summary>
        /// A read value that replaces any edit. A Bad result keeps the last good value.
        /// </summary>
        public void ForceSetDeviceValue(ReadResult itemValueResult)
        {
            if (itemValueResult == null || itemValueResult.IsStatusBad())
            {
                _Log.Warning(string.Format("DataItem::ForceSetDeviceValue: no good value for {0}", Name), LogType.Application);
                return;
            }
            // The timestamp is set before SetValue, so DeviceValueChanged handlers see the new
            // one.
            SourceTimeStamp = itemValueResult.SourceTimestamp;
            SetValue(itemValueResult.GetValue());
        }

        /// <summary>
        /// Sets the value as the device's, not as an edit.
        /// </summary>
        public void SetValue(object value)
        {
            OldValue = _Value;
            // Both layers take the device value and the edit is dropped, which clears hot and any
            // validation error.
            _DeviceValue = value;
            _Value = value;
            UserValue = null;
            IsInvalidData = false;
            ValidationError = string.Empty;
            IsHot = false;
            GetFormatedText();
            OnPropertyChanged("Value");
            DeviceValueChanged?.Invoke(this, new DataItemEventArgs());
        }

        public void GetFormatedText()
        {
            // A null value shows as empty text without calling the formatter.
            Text = _Value == null ? string.Empty : _Device.GetFormattedText(Definition.Formatter, _Value, Definition.DisplayFormat);
        }

        /// <summary>
        /// The user's text, converted to the variable's data type and set as the edit.
        /// </summary>
        public void SetFormatedValue(object userValue)
        {
            // With DataType.Null the user's input is used as is, without conversion.
            DataType dataType = DPIUtility.GetDataType(Definition.DataType);
            object value = dataType == DataType.Null ? userValue : DataValue.GetDataValue(dataType, userValue)?.Value;
            // If the input does not convert, _Value, Text and hot stay as they were and no event
            // is raised. Only the error is set, as the label (or the name) followed by the raw
            // input.
            if (value == null)
            {
                IsInvalidData = true;
                ValidationError = string.Format("{0}: {1}", Definition.Label ?? Name, userValue);
                return;
            }
            SetUserValue(value);
        }

        public WriteSpecifier GetWritableValue()
        {
            // Writes _Value: the edit when the item is hot, otherwise the device value, converted
            // to the variable's data type.
            return new WriteSpecifier(Name, DataValue.GetDataValue(DPIUtility.GetDataType(Definition.DataType), _Value));
        }

        public ReadSpecifier GetItemToRead()
        {
            return new ReadSpecifier(Name);
        }

        /// <summary>
        /// The related item is the unit variable the definition names.
        /// </summary>
        public DpiList<ReadSpecifier> GetRelatedDataItems()
        {
            DpiList<ReadSpecifier> related = new DpiList<ReadSpecifier>();
            // The unit is listed only when the definition names one and the FDA configuration
            // defines that variable.
            if (!string.IsNullOrEmpty(Definition.Unit) && _Device.FDADeviceConfiguration?.GetVariableDefinition(Definition.Unit) != null)
            {
                related.Add(new ReadSpecifier(Definition.Unit));
            }
            return related;
        }

        public void UpdateRelatedItem(ReadResult valueResult)
        {
            // Only the result for this item's unit is taken; any other result is ignored.
            if (valueResult == null || valueResult.Name != Definition.Unit)
            {
                return;
            }
            // The unit's own item takes the value through SetDeviceValue, so a hot edit on it is
            // kept. After that, this item's text is formatted again.
            _Device.GetDataItem(valueResult.Name)?.SetDeviceValue(valueResult);
            GetFormatedText();
        }

        private void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        public void Dispose()
        {
            // Drops all subscribers; the values stay.
            UserChangedDataItem = null;
            DeviceValueChanged = null;
            PropertyChanged = null;
        }
    }
}
