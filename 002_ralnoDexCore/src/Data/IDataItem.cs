using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Data
{
    /// <summary>
    /// Object representing a Variable.
    /// This object can be bound to the UI (ViewModel).
    /// Presentation uses this object to notify the device of any variables that are edited by the end user.
    /// Presentation uses this object to interact with the device, by
    ///  1) Upload - Reading the data from device into the UI
    ///  2) Download - Writing the data from UI into the Device
    ///  3) Refresh - Reading the data from the device into the UI
    ///  4) Access the Validators, so as to provide the validated data alone to the Device Component
    /// </summary>
    public interface IDataItem : IDisposable
    {
        /// <summary>
        /// Gets Name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets Text
        /// </summary>
        string Text { get; }

        /// <summary>
        /// Gets or sets UserValue
        /// </summary>
        object UserValue { get; set; }

        /// <summary>
        /// Gets a value indicating whether IsDeviceItem
        /// </summary>
        bool IsDeviceItem { get; }

        /// <summary>
        /// Gets or sets DeviceValue
        /// </summary>
        object DeviceValue { get; set; }

        /// <summary>
        /// Gets or sets Value
        /// </summary>
        object Value { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether IsHot
        /// </summary>
        bool IsHot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Enabled
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether Visible
        /// </summary>
        bool Visible { get; set; }

        /// <summary>
        /// Gets or sets OldValue
        /// </summary>
        object OldValue { get; set; }

        /// <summary>
        /// Gets the Variable definition
        /// </summary>
        VariableDefinition Definition { get; }

        /// <summary>
        /// Variable Validation status
        /// </summary>
        bool IsInvalidData { get; set; }

        /// <summary>
        /// Variable Validation Error
        /// </summary>
        string ValidationError { get; set; }

        /// <summary>
        /// Gets SourceTimestamp
        /// </summary>
        DateTime SourceTimeStamp { get; }

        /// <summary>
        /// To Set the User Value
        /// </summary>
        /// <param name="value">Value - User value to set.</param>
        void SetUserValue(object value);

        /// <summary>
        /// To Set the Device Value
        /// </summary>
        /// <param name="itemValueResult">Device containing read values of variable.</param>
        void SetDeviceValue(ReadResult itemValueResult);

        /// <summary>
        /// To Set the Device Value forcefully
        /// </summary>
        /// <param name="itemValueResult">Device containing read values of variable.</param>
        void ForceSetDeviceValue(ReadResult itemValueResult);

        /// <summary>
        /// To Get the formatted text
        /// </summary>
        void GetFormatedText();

        /// <summary>
        /// To Get the formatted value
        /// </summary>
        /// <returns>Returns the Write specifier to pass on to Device</returns>
        WriteSpecifier GetWritableValue();

        /// <summary>
        /// To Get the item to read
        /// </summary>
        /// <returns>Returns the Read specifier to pass on to Device</returns>
        ReadSpecifier GetItemToRead();

        /// <summary>
        /// To Set the formatted value
        /// </summary>
        /// <param name="userValue">Value - User value to set.</param>
        void SetFormatedValue(object userValue);

        /// <summary>
        /// To update the related items
        /// </summary>
        /// <param name="valueResult">Data - Updated data values to update in the related items.</param>
        void UpdateRelatedItem(ReadResult valueResult);

        /// <summary>
        /// To set the values dynamically
        /// </summary>
        /// <param name="value">Value which is to be set.</param>
        void SetValue(object value);

        /// <summary>
        /// To get the related data items
        /// </summary>
        /// <returns>Returns the list of related data items</returns>
        DpiList<ReadSpecifier> GetRelatedDataItems();

        /// <summary>
        /// Event that is fired when the user change a value in the DataItem
        /// </summary>
        event DataItemValueChangedEventDelegate UserChangedDataItem;

        /// <summary>
        /// Event that is fired when the data item value is changed event
        /// </summary>
        event DataItemValueChangedEventDelegate DeviceValueChanged;
    }
}
