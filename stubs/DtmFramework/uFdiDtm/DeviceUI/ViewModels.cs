// Stands in for the DTM framework's device-UI view models (uFdiDtm.DeviceUI.ViewModel): the bindable base, the host view
// model that holds what the framework gives a device UI and what the device UI hands back, and the identification header.
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;
using uDTM.Common;
using uDTM.Core2;
using uDTMBase.Common;
using uFdiDtm.Common;
using uFdiDtm.DeviceUI.Model;

namespace uFdiDtm.DeviceUI.ViewModel
{
    public abstract class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    public class DeviceUiHostViewModel : ViewModelBase
    {
        bool _IsShowProgressView;

        public DeviceUiHostViewModel(ILogger log, DtmInfo dtmInfo, IUDtmUIConnector2 uiConnector, EditContextManager editContextManager, Dispatcher dispatcher)
        {
            Log = log;
            DtmInfo = dtmInfo;
            UIConnector = uiConnector;
            EditContextManager = editContextManager;
            Dispatcher = dispatcher;
        }

        public ILogger Log { get; }
        public DtmInfo DtmInfo { get; }
        public IUDtmUIConnector2 UIConnector { get; }
        public EditContextManager EditContextManager { get; }
        /// <summary>The UI thread's dispatcher.</summary>
        public Dispatcher Dispatcher { get; }

        /// <summary>Shows the framework's progress overlay over the device UI.</summary>
        public bool IsShowProgressView
        {
            get { return _IsShowProgressView; }
            set
            {
                _IsShowProgressView = value;
                OnPropertyChanged("IsShowProgressView");
            }
        }

        // Handed back by the device UI when it has loaded.
        public IDeviceUIView View { get; set; }
        public object StatusBar { get; set; }
        public ICommand ApplyCommand { get; set; }
        public ICommand RevertCommand { get; set; }
    }

    public class DeviceIdentificationHeaderViewModel : ViewModelBase
    {
        public string DeviceName { get; set; }
        public string Description { get; set; }
        public string DeviceIcon { get; set; }
        public string ManufactureIcon { get; set; }
        public LicenseType LicenseType { get; set; }
    }
}
