using System.Windows;
using System.Windows.Controls;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.UI;

namespace ralnoDex.Core
{
    /// <summary>
    /// WPF base of a device data control: a UserControl that ControlFactory creates from a DataTemplate and sets up
    /// as an IControl (Definition, Controller, Device, Logger, then Initialize).
    /// </summary>
    public class DataControl : UserControl, IControl
    {
        /// <summary>
        /// The logger ControlFactory hands over through Logger.
        /// </summary>
        protected ILogger _Log;

        public ControlDefinition Definition { get; set; }
        public IWidgetController Controller { get; set; }
        public IDeviceModel Device { get; set; }

        public ILogger Logger
        {
            get { return _Log; }
            set { _Log = value; }
        }

        public bool Enabled
        {
            get { return IsEnabled; }
            set { IsEnabled = value; }
        }

        public bool Visible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        /// <summary>
        /// Called after the properties are set.
        /// </summary>
        public virtual void Initialize()
        {
        }

        /// <summary>
        /// Sets the control's texts from the device's resource provider.
        /// </summary>
        protected virtual void ApplyLabels()
        {
        }

        public virtual void Dispose()
        {
        }
    }
}
