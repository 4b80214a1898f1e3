/*
 * Keeps the bindable text and icons of a device status bar: communication state, data source,
 * dataset state, user role, device health and an unsaved-changes marker. Callers pass raw keys to
 * the public Update methods, such as CommunicationStatusConst strings, source names, dataset
 * states and integer health codes. Those methods turn the keys into resource strings and pack-URI
 * icons and set properties that raise PropertyChanged. Each Update method acts directly on the
 * dispatcher thread and otherwise re-queues itself there with BeginInvoke. The constructor fills
 * everything once from DtmInfo and hooks the edit context manager. Dispose unhooks it and clears
 * the dispatcher.
 */
using System;
using System.Resources;
using System.Windows.Media;
using uDTM;
using uDTM.Common;
using uDTM.DataTypes;
using Jigfdt.fdt100;
using uDTMBase.Common;
using uFdiDtm.DataContracts;
using uFdiDtm.DeviceUI.Model;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using uFdiDtm.DeviceUI.ViewModel;
using System.Windows;

namespace DTMFEW5xxFEX6xxFExx1xHART.Ui.ViewModel
{
    /// <summary>
    /// These are raw status keys taken by UpdateCommunicationStatus and matched by
    /// GetCommStatusIcon. They are compared by value and replaced by resource text before display.
    /// </summary>
    public class CommunicationStatusConst
    {
        public const string Connected = "Connected";
        public const string Disconnected = "Disconnected";
        public const string NotConnected = "NotConnected";
        public const string Disturbed = "Disturbed";
        public const string Standby = "Standby";
        public const string Aborted = "Aborted";
        public const string InvalidDevice = "InvalidDevice";
        public const string Connecting = "Connecting";
        public const string Checking = "Checking";
        public const string Disconnecting = "Disconnecting";
    }

    public class DeviceHealthConst
    {
        public const string Failure = "Failure";
        public const string Checkfunction = "Check function";
        public const string Outofspecification = "Out of specification";
        public const string Maintenancerequired = "Maintenance required";
        public const string Diagnosisactive = "Diagnosis active";
        public const string Good = "Good";
    }

    public class FdtStatusBarViewModel : ViewModelBase, IDisposable
    {
        #region Fields

        /// <summary>
        /// Source of the user level, the state machine state and the dataset state.
        /// UpdateDataSourceState also reads it for the locked and unlocked cases, so it must be set
        /// when those are requested.
        /// </summary>
        private DtmInfo _DtmInfo = null;
        /// <summary>
        /// Owner of the UI thread. Every Update method calls CheckAccess on it, and Dispose sets it
        /// to null.
        /// </summary>
        private Dispatcher _Dispatcher = null;
        private EditContextManager _EditContextManager = null;
        /// <summary>
        /// Context whose Changed event drives ChangesInDevice. It is replaced on every
        /// active-context switch and set to null by Dispose.
        /// </summary>
        private EditContext _ActiveEditContext;
        private ResourceManager _Resources = null;

        #endregion

        #region StatusProperties

        /// <summary>
        /// Holds the translated text once UpdateCommunicationStatus finishes, not the raw key.
        /// CommunicationInProgress compares it with the Res_Connected text.
        /// </summary>
        private string _CommunicationStatus;
        private ImageSource _CommStatusIcon;
        private ImageSource _InstanceDataSetState;
        private ImageSource _DatasourceState;
        private string _DataSourceStatus;
        private string _DtmDatasetTooltip;
        private string _User;
        private ImageSource _DeviceHealth;
        private string _DeviceHealthTooltip;
        private Visibility _CommunicationInProgress = Visibility.Collapsed;
        public string CommunicationStatus
        {
            get
            {
                return _CommunicationStatus;
            }
            set
            {
                _CommunicationStatus = value;
                OnPropertyChanged("CommunicationStatus");
            }
        }

        public ImageSource CommStatusIcon
        {
            get
            {
                return this._CommStatusIcon;
            }
            set
            {
                this._CommStatusIcon = value;
                this.OnPropertyChanged("CommStatusIcon");
            }
        }
        public ImageSource InstanceDataSetState
        {
            get
            {
                return this._InstanceDataSetState;
            }
            set
            {
                this._InstanceDataSetState = value;
                this.OnPropertyChanged("InstanceDataSetState");
            }
        }

        public ImageSource DatasourceState
        {
            get
            {
                return this._DatasourceState;
            }
            set
            {
                this._DatasourceState = value;
                this.OnPropertyChanged("DatasourceState");
            }
        }
        public string DataSourceStatus
        {
            get
            {
                return this._DataSourceStatus;
            }
            set
            {
                this._DataSourceStatus = value;
                this.OnPropertyChanged("DataSourceStatus");
            }
        }

        public string DtmDataSetTooltip
        {
            get
            {
                return this._DtmDatasetTooltip;
            }
            set
            {
                this._DtmDatasetTooltip = value;
                this.OnPropertyChanged("DtmDataSetTooltip");
            }
        }

        public string User
        {
            get
            {
                return _User;
            }
            set
            {
                // The getter returns the composed text, not the value assigned. Example: assigning
                // "operator" stores the Res_UserRole text, then " : {", then the Res_Operator
                // text, then "}". A level not in GetUserLevel's list shows the Res_Administrator
                // text.
                var userlevel = this.GetUserLevel(value);
                _User = _Resources.GetString("Res_UserRole") + " : {" + userlevel + "}";
                OnPropertyChanged("User");
            }
        }

        public ImageSource DeviceHealth
        {
            get
            {
                return this._DeviceHealth;
            }
            set
            {
                this._DeviceHealth = value;
                this.OnPropertyChanged("DeviceHealth");
            }
        }

        public string DeviceHealthTooltip
        {
            get
            {
                return this._DeviceHealthTooltip;
            }
            set
            {
                this._DeviceHealthTooltip = value;
                this.OnPropertyChanged("DeviceHealthTooltip");
            }
        }

        public Visibility CommunicationInProgress
        {
            get
            {
                return _CommunicationInProgress;
            }
            set
            {
                // The value is kept only while the stored status text is the Res_Connected
                // text. Otherwise the assignment is dropped and no change is raised.
                if (this._CommunicationStatus == _Resources.GetString("Res_Connected"))
                {
                    _CommunicationInProgress = value;
                    this.OnPropertyChanged("CommunicationInProgress");
                }
            }
        }
        private ImageSource _ChangesInDevice;
        public ImageSource ChangesInDevice
        {
            get
            {
                return _ChangesInDevice;
            }
            set
            {
                this._ChangesInDevice = value;
                this.OnPropertyChanged("ChangesInDevice");
            }
        }
        private ImageSource _DirectMode;
        public ImageSource DirectMode
        {
            get
            {
                return this._DirectMode;
            }
            set
            {
                this._DirectMode = value;
                this.OnPropertyChanged("DirectMode");
            }
        }
        #endregion

        #region Constructor

        public FdtStatusBarViewModel(DtmInfo dtmInfo, ResourceManager resource, Dispatcher dispatcher, EditContextManager editContextManager)
        {
            this._DtmInfo = dtmInfo;
            this._Dispatcher = dispatcher;
            this._EditContextManager = editContextManager;
            this._Resources = resource;

            // Runs after all four fields are assigned, because the update methods it triggers use
            // both the dispatcher and the resources.
            this.UpdateStatusBarInfo();
        }
        #endregion

        #region Methods

        public void UpdateStatusBarInfo()
        {
            // User is set only when FDT user information exists; otherwise it stays null.
            if (null != _DtmInfo)
            {
                 if(_DtmInfo.UserInfo != null && _DtmInfo.UserInfo.FDTUserInformation != null)
                {
                    this.User = _DtmInfo.UserInfo.FDTUserInformation.UserLevel.ToString();
                    
                }
            }
            // A null DtmInfo gives a null state here, which falls to the default branch and shows
            // Standby with the dataset source. Connecting and Disconnecting leave the data source
            // display as it was.
            switch (_DtmInfo?.StateMachine)
            {
                case DTMState.DTM_StateZombie:
                case DTMState.DTM_StateConfigured:
                case DTMState.DTM_StateImported:
                case DTMState.DTM_StateDevInfo:
                case DTMState.DTM_StateDCS:
                case DTMState.DTM_StateDS:
                case DTMState.DTM_StateConfiguring:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                    this.UpdateDataSourceState("Dataset");
                    break;
                case DTMState.DTM_StateConnecting:
                    {
                        this.UpdateCommunicationStatus(CommunicationStatusConst.Connecting);
                        break;
                    }
                case DTMState.DTM_StateConnected:
                    {
                        this.UpdateCommunicationStatus(CommunicationStatusConst.Connected);
                        this.UpdateDataSourceState("Device");
                        break;
                    }
                case DTMState.DTM_StateDisconnecting:
                    {
                        this.UpdateCommunicationStatus(CommunicationStatusConst.Disconnecting);
                        break;
                    }
                default:
                    this.UpdateCommunicationStatus(CommunicationStatusConst.Standby);
                    this.UpdateDataSourceState("Dataset");
                    break;
            }

            // A null DtmInfo passes a null state on, and GetDtmDatasetString turns that into the
            // Res_InitialData tooltip through its default branch.
            this.UpdateDtmDatasetState(_DtmInfo?.DtmDataState);
            // -1 lies outside the handled codes 0 to 5, so health starts with the passive icon and
            // the Res_NotSupported tooltip until a real code arrives.
            UpdateDeviceStatus(-1);
            if(_EditContextManager != null)
            {
                // Edit-context tracking begins with this subscription, and each further call adds
                // one more. The context active at this moment is not read, so ChangesInDevice
                // stays null until the manager next reports a switch and that context raises
                // Changed.
                _EditContextManager.ActiveEditContextChanged += ActiveEditContextChanged;
            }
        }

        private void ActiveEditContextChanged(EditContext oldContext, EditContext newContext)
        {
            // Moves the Changed subscription so that only the active context updates
            // ChangesInDevice.
            if (oldContext != null)
            {
                oldContext.Changed -= OnEditContextChanged;
            }

            if (newContext != null)
            {
                newContext.Changed += OnEditContextChanged;
            }
            // The icon is not recomputed on a switch. It changes only when the new context raises
            // Changed.
            _ActiveEditContext = newContext;
        }

        private void OnEditContextChanged()
        {
            // After Dispose this field is null, so a call queued through BeginInvoke before
            // disposal returns here without touching the cleared dispatcher.
            if (_ActiveEditContext == null)
            {
                return;
            }

            // Off the UI thread the method re-queues itself and reads HasChanges again when it
            // runs there. The icon therefore reflects the state at that later time, not at the
            // moment of the event.
            if (_Dispatcher.CheckAccess())
            {
                // Shows the changed-by-user icon while the context has pending edits and clears it
                // otherwise.
                this.ChangesInDevice = _ActiveEditContext.HasChanges ? new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/value is changed by user.ico")) : null;
            }
            else
            {
                _Dispatcher.BeginInvoke((InvokeDelegate)(() =>
                {
                    OnEditContextChanged();
                }));
            }
        }

        public void UpdateCommunicationStatus(string status)
        {
            if (string.IsNullOrEmpty(status))
            {
                return;
            }

            // Off the UI thread the whole call is re-queued. The lambda checks the dispatcher
            // field because Dispose may have cleared it before the queued call runs.
            if (_Dispatcher.CheckAccess())
            {
                // Runs before CommunicationStatus changes, because the CommunicationInProgress
                // setter only accepts a value while the stored text is still the Res_Connected
                // text. Example: the bar shows Res_Connected and Standby arrives; the collapse is
                // accepted here, but it would be dropped if made after the text was replaced.
                if(status != CommunicationStatusConst.Connected)
                {
                    this.CommunicationInProgress = Visibility.Collapsed;
                }
                // NotConnected is shown with the Disconnected text, but the icon below is still
                // chosen from the raw status. NotConnected gives Disconnected.ico, while a raw
                // Disconnected falls to the Standby icon.
                this.CommunicationStatus = status == CommunicationStatusConst.NotConnected ? CommunicationStatusConst.Disconnected : status;
                this.CommStatusIcon = this.GetCommStatusIcon(status);

                // The raw key is published first and then replaced with its resource text, so
                // PropertyChanged fires twice for a recognised key. A key not listed below stays
                // displayed as given.
                if (CommunicationStatus.Equals(CommunicationStatusConst.Connected))
                    CommunicationStatus = _Resources.GetString("Res_Connected");

                if (CommunicationStatus.Equals(CommunicationStatusConst.Disconnected))
                    CommunicationStatus = _Resources.GetString("Res_Disconnected");

                if (CommunicationStatus.Equals(CommunicationStatusConst.Aborted))
                    CommunicationStatus = _Resources.GetString("Res_Aborted");
                if (CommunicationStatus.Equals(CommunicationStatusConst.Disturbed))
                    CommunicationStatus = _Resources.GetString("Res_Disturbed");
                if (CommunicationStatus.Equals(CommunicationStatusConst.InvalidDevice))
                    CommunicationStatus = _Resources.GetString("Res_InvalidDevice");
                if (CommunicationStatus.Equals(CommunicationStatusConst.NotConnected))
                    CommunicationStatus = _Resources.GetString("Res_NotConnected");
                if (CommunicationStatus.Equals(CommunicationStatusConst.Standby))
                    CommunicationStatus = _Resources.GetString("Res_Standby");
                if (CommunicationStatus.Equals(CommunicationStatusConst.Connecting))
                    CommunicationStatus = _Resources.GetString("Res_Connecting");
                if (CommunicationStatus.Equals(CommunicationStatusConst.Disconnecting))
                    CommunicationStatus = _Resources.GetString("Res_Disconnecting");
                if (CommunicationStatus.Equals(CommunicationStatusConst.Checking))
                    CommunicationStatus = _Resources.GetString("Res_Checking");
            }
            else
            {
                _Dispatcher.BeginInvoke((InvokeDelegate)(() =>
                {
                    if (_Dispatcher != null)
                        UpdateCommunicationStatus(status);
                }));
            }
        }

        public void UpdateDtmDatasetState(string state)
        {
            // There is no empty check here. A null state goes on to both the icon test and
            // GetDtmDatasetString, whose default branch gives Res_InitialData.
            if (_Dispatcher.CheckAccess())
            {
                // The icon marks any state other than DtmDataState.AllDataLoaded; a null image
                // clears it.
                this.InstanceDataSetState = state != DtmDataState.AllDataLoaded ? new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/DataSetUnequalDevice.ico")) : null;
                this.DtmDataSetTooltip = this.GetDtmDatasetString(state);
            }
            else
            {
                _Dispatcher.BeginInvoke((InvokeDelegate)(() =>
                {
                    if (_Dispatcher != null)
                        UpdateDtmDatasetState(state);
                }));
            }
        }

        public void UpdateDataSourceState(string datasourceState)
        {
            // A null or empty name is ignored entirely, leaving the previous source display in
            // place.
            if (string.IsNullOrEmpty(datasourceState))
            {
                return;
            }

            if (_Dispatcher.CheckAccess())
            {
                {

                    // The raw name is published first and stays shown for any name not matched
                    // below.
                    this.DataSourceStatus = datasourceState;


                    if (datasourceState.Equals("Dataset"))
                    {
                        this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/database.ico"));
                        this.DataSourceStatus = _Resources.GetString("Res_DataSet");
                    }

                    // The locked and unlocked cases read _DtmInfo.StateMachine, so they expect
                    // DtmInfo to be present.
                    if (datasourceState.Equals("Datasetlocked"))
                    {
                        this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Locked.ico"));
                        // Both states use the same lock icon and only the text differs:
                        // Res_Devicesetlocked when connected, Res_Datasetlocked otherwise.
                        this.DataSourceStatus = this._DtmInfo.StateMachine == DTMState.DTM_StateConnected ? _Resources.GetString("Res_Devicesetlocked") : _Resources.GetString("Res_Datasetlocked");
                    }

                    if (datasourceState.Equals("Device"))
                    {
                        this.DatasourceState = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device.ico"));
                        this.DataSourceStatus = _Resources.GetString("Res_Device");
                    }

                    if (datasourceState.Equals("Datasetunlocked"))
                    {
                        this.DatasourceState = this._DtmInfo.StateMachine == DTMState.DTM_StateConnected ? new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device.ico")) : new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/database.ico"));
                        // Unlike the other branches, this one sets the literal words Device or
                        // Dataset rather than resource text.
                        this.DataSourceStatus = (this._DtmInfo.StateMachine == DTMState.DTM_StateConnected) ? "Device" : "Dataset";
                    }
                }
            }
            else
            {
                _Dispatcher.BeginInvoke((InvokeDelegate)(() =>
                {
                    if (_Dispatcher != null)
                        UpdateDataSourceState(datasourceState);
                }));
            }
        }
        /// <summary>
        /// Code 0 gives the passive diagnosis icon with Res_Intermediate. Codes 1 to 5 give
        /// failure, function check, out of specification, maintenance required and good, in that
        /// order. Every other code, such as the -1 used at start-up, shows the passive icon with
        /// Res_NotSupported.
        /// </summary>
        public void UpdateDeviceStatus(int status)
        {
            if (_Dispatcher.CheckAccess())
            {
                switch (status)
                {
                    case 0:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device diagnosis passiv.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_Intermediate");
                        break;
                    case 1:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device failure.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_Failure");
                        break;
                    case 2:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device under test.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_FunctionCheck");
                        break;
                    case 3:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device off specification.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_OutofSpecification");
                        break;
                    case 4:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device maintenance required.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_MaintenanceRequired");
                        break;
                    case 5:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device ok.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_Good");
                        break;
                    default:
                        this.DeviceHealth = new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/device diagnosis passiv.ico"));
                        this.DeviceHealthTooltip = _Resources.GetString("Res_NotSupported");
                        break;
                }
            }
            else
            {
                // The re-queued call keeps the same code, and the lambda skips it if Dispose has
                // already cleared the dispatcher.
                _Dispatcher.BeginInvoke((InvokeDelegate)(() =>
                {
                    if (_Dispatcher != null)
                        UpdateDeviceStatus(status);
                }));
            }
        }

        /// <summary>
        /// Picks the icon from the raw key, not the translated text. Checking shares the Connecting
        /// icon, and Aborted shares InvalidDevice's disturbed icon. Disconnected, Disturbed and
        /// unknown keys get the Standby icon.
        /// </summary>
        private ImageSource GetCommStatusIcon(string status)
        {
            switch (status)
            {
                case CommunicationStatusConst.Connected:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Connected.ico"));
                case CommunicationStatusConst.NotConnected:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Disconnected.ico"));
                case CommunicationStatusConst.InvalidDevice:
                case CommunicationStatusConst.Aborted:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/DisconnectedDisturbed.ico"));
                case CommunicationStatusConst.Connecting:
                case CommunicationStatusConst.Checking:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Connecting.ico"));
                case CommunicationStatusConst.Disconnecting:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Disconnecting.ico"));
                case CommunicationStatusConst.Standby:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Standby.ico"));
                default:
                    return new BitmapImage(new Uri("pack://application:,,,/DTMFEW5xxFEX6xxFExx1xHART.Ui;component/Resources/Standby.ico"));
            }
        }

        /// <summary>
        /// Maps dataset state strings to tooltip text. Unknown and null states read as
        /// Res_InitialData, the same as "default".
        /// </summary>
        private string GetDtmDatasetString(string state)
        {
            switch (state)
            {
                case "default":
                    return _Resources.GetString("Res_InitialData");
                case "validModified":
                    return _Resources.GetString("Res_ValidModified");
                case "invalidModified":
                    return _Resources.GetString("Res_InvalidModified");
                case "allDataLoaded":
                    return _Resources.GetString("Res_AllDataLoaded");
                case "zombie":
                    return _Resources.GetString("Res_Zombie");
                default:
                    return _Resources.GetString("Res_InitialData");
            }
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "Administrator" and any unmatched value, including
        /// null, both give Res_Administrator.
        /// </summary>
        private string GetUserLevel(string value)
        {
            switch(value)
            {
                case "planningEngineer":
                    return _Resources.GetString("Res_PlanningEngineer");
                case "operator":
                    return _Resources.GetString("Res_Operator");
                case "observer":
                    return _Resources.GetString("Res_Observer");
                case "maintenance":
                    return _Resources.GetString("Res_Maintenance");
                case "Administrator":
                    return _Resources.GetString("Res_Administrator");
                default:
                    return _Resources.GetString("Res_Administrator");
            }
        }

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool isDisposable)
        {
            if (isDisposable)
            {
                if (_EditContextManager != null)
                {
                    _EditContextManager.ActiveEditContextChanged -= ActiveEditContextChanged;
                    _EditContextManager = null;
                }
                // Leaves the active context's Changed event as well.
                ActiveEditContextChanged(_ActiveEditContext, null);
                // Setting each icon to null raises PropertyChanged, so bound images are cleared.
                // The text properties keep their last values.
                CommStatusIcon = null;
                ChangesInDevice = null;
                DirectMode = null;
                DeviceHealth = null;
                InstanceDataSetState = null;
                DatasourceState = null;
                _DtmInfo = null;
                // Update methods must not be called after this, since every one of them uses the
                // dispatcher cleared here. An update queued before this finds it null and does
                // nothing.
                _Dispatcher = null;
            }
        }
        #endregion

    }
}
