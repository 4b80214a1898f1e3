/*
 * A WPF data control that fills a large Ethernet settings view with localized captions and then
 * loads its parameter values from the device. The constructor builds the write-parameter list and
 * a 10-second DispatcherTimer; each tick starts a device status read only while the
 * _deviceStatusRead flag is set, and clears the flag first. Initialize checks that Definition is
 * an EthernetControlDefinition and then moves the work off the calling thread. One task applies
 * the labels through the dispatcher and calls AddEnumerations, then starts a second task that runs
 * UploadEthernetParameterValues. If the definition check fails, the error is only logged and none
 * of that work starts.
 */
using System;
using System.Collections.Generic;
using ralnoDex.Core;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

using System.Collections.ObjectModel;
using JalroRa.Control;
using System.Windows.Threading;


namespace JalroRa.Control
{
    public partial class EthernetControl : DataControl
    {
        /// <summary>
        /// Set in Initialize by casting Definition. It stays null when Definition is null or has
        /// another type, and in that case no loading task is started.
        /// </summary>
        private EthernetControlDefinition _objEthernetdefinition;

        /// <summary>
        /// These eighteen properties hold int-keyed text entries, one collection per setting or
        /// status item. They are private, so only this partial class can replace them.
        /// </summary>
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> BaseProtocalStackCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> DHCPClientCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> WebserverAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> EthernetIpAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> ProfinetAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> ModbusTCPAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> IEEEFormatAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> OPCUAAccessCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P1autonegotiationCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P2autonegotiationCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P1speedsetCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P1speedstatusCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P2speedsetCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P2speedstatusCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P1duplexsetCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P1duplexstatusCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P2duplexsetCollection { get; set; }
        private ObservableCollection<System.Collections.Generic.KeyValuePair<int, string>> P2duplexstatusCollection { get; set; }
        /// <summary>
        /// Created in the constructor but not started there. Its Tick handler runs on the
        /// dispatcher thread that created it, which is the constructing thread.
        /// </summary>
        private DispatcherTimer _DeviceStatusCyclicTimer;

        // The fields whose value failed its check. Send waits until none is left.
        private readonly HashSet<TextBox> fieldsInError = new HashSet<TextBox>();
        /// <summary>
        /// Gates the timer. A tick reads the device status only when this is true, and the tick
        /// sets it back to false before reading.
        /// </summary>
        private bool _deviceStatusRead = false;
        private bool reReadParameters=false;
        private bool isInternetLayerResponseRecieved = false;
        private bool isHostIPResponseRecieved = false;
        private bool isDHCPEnabled = false;
        private bool isUploadSuccess = false;
        private bool isErrorMessageShown = false;
        private bool isChanged = false;

        /// <summary>
        /// A fresh list is created for each control instance in the constructor.
        /// </summary>
        private ListofWriteParameters writeParameters;
        public EthernetControl()
        {
            InitializeComponent();
            // Created before anything else can run, so later code can add to it without a null
            // check.
            writeParameters = new ListofWriteParameters();
            HideEditIcon();
            _DeviceStatusCyclicTimer = new DispatcherTimer();
            _DeviceStatusCyclicTimer.Interval = new TimeSpan(0, 0, 10);
            // The timer's Dispatcher belongs to the constructing thread, so this marks that thread
            // as a background thread. A background thread does not by itself keep the process
            // alive.
            _DeviceStatusCyclicTimer.Dispatcher.Thread.IsBackground = true;
            // The handler is attached once per instance. Because it is never detached here, the
            // timer keeps a reference to this control.
            _DeviceStatusCyclicTimer.Tick += new EventHandler(_DeviceStatusCyclicTimer_Tick);
        }
        /// <summary>
        /// DeviceStatusCyclicTimer-To get the device status values for every 10 seconds.
        /// </summary>          
        private void _DeviceStatusCyclicTimer_Tick(object sender, EventArgs e)
        {
            // Ticks come every 10 seconds whether or not a read is pending. With the flag false, a
            // tick does nothing, so reads cannot stack up faster than the flag is set again.
            if (_deviceStatusRead)
            {
                // The flag is cleared before the read starts. Any further tick then skips until
                // something sets _deviceStatusRead to true again.
                _deviceStatusRead = false;
                ReadDeviceStatusCyclically();
            }
        }
        /// <summary>
        /// Initialize
        /// </summary>
        public override void Initialize()
        {
            // The base setup runs first, before Definition is checked.
            base.Initialize();
            // A missing definition is only logged; Initialize returns normally without loading
            // anything.
            if (Definition == null)
                _Log.Error("Ethernet:Initialize:Failed to initialize. Definition is Null");
            else
            {
                // The as operator yields null instead of throwing when Definition has another
                // type, which is why the result is null-checked next.
                _objEthernetdefinition = Definition as EthernetControlDefinition;
                if (_objEthernetdefinition == null)
                    _Log.Error(string.Format("Ethernet:Initialize:Failed to typecast control definition {0} to Ethernet Definition. Ethernet Definition is Null", Definition));
                else
                {
                    // Hidden, unlike Collapsed, keeps the layout space of the label and the
                    // indicator.
                    lblStatus.Visibility = Visibility.Hidden;
                    pbIndicator.Visibility = Visibility.Hidden;
                    // This is fire-and-forget: Initialize returns at once. An exception inside the
                    // task is kept on the task and is not thrown to the caller.
                    Task.Run(() => InitControlsAndLoadValues());
                }
            }
        }
        /// <summary>
        /// Apply Resource Labels.
        /// </summary>
        protected override void ApplyLabels()
        {
            // Invoke is synchronous and marshals the work onto the UI thread. That is required
            // because InitControlsAndLoadValues calls this from a thread-pool task, and WPF
            // elements may only be touched on their owning thread.
            this.Dispatcher.Invoke(() =>
            {
                // Every caption is looked up through Controller.Device.ResourceProvider, so
                // Controller and Device must already be set when the labels are applied.
                btnSendToDevice.Content = Controller.Device.ResourceProvider.GetString("res_SendToDevice");
                lblStatus.Content = Controller.Device.ResourceProvider.GetString("res_Log");
                grpEthernet.Header = Controller.Device.ResourceProvider.GetString("res_Ethernet");
                grpGeneral.Header = Controller.Device.ResourceProvider.GetString("res_General");
                lblBaseProtocalStack.Content = Controller.Device.ResourceProvider.GetString("res_BaseProtocolStack");
                btnActivateEthernetIP.Content = Controller.Device.ResourceProvider.GetString("res_ActivateEtherNetIP");
                btnActivatePROFINET.Content = Controller.Device.ResourceProvider.GetString("res_ActivatePROFINET");
                grpInternetLayer.Header = Controller.Device.ResourceProvider.GetString("res_InternetLayer");
                lblDHCPClient.Content = Controller.Device.ResourceProvider.GetString("res_DHCP_Client");
                lblHostIPAddress.Content = Controller.Device.ResourceProvider.GetString("res_Host_IP_Address");
                lblSubnetMask.Content = Controller.Device.ResourceProvider.GetString("res_Subnet_mask");
                lblGatewayIPAddress.Content = Controller.Device.ResourceProvider.GetString("res_Gateway_IP_Address");
                lblNTPServer1IPAddress.Content = Controller.Device.ResourceProvider.GetString("res_NTPServer1_IPAddr");
                lblNTPServer2IPAddress.Content = Controller.Device.ResourceProvider.GetString("res_NTPServer2_IPAddr");
                lblHostname.Content = Controller.Device.ResourceProvider.GetString("res_Hostname");
                lblDomainame.Content = Controller.Device.ResourceProvider.GetString("res_Domainname");
                lblDNS1IPAddress.Content = Controller.Device.ResourceProvider.GetString("res_DNS1_IP_Address");
                lblDNS2IPAddress.Content = Controller.Device.ResourceProvider.GetString("res_DNS2_IP_Address");
                grpwebserver.Header = Controller.Device.ResourceProvider.GetString("res_Webserver");
                // The same res_Access key is reused for the web server, EtherNet/IP, PROFINET,
                // Modbus TCP and OPC UA access labels. All five therefore always show identical
                // text.
                lblAccess.Content = Controller.Device.ResourceProvider.GetString("res_Access");
                lblSessiontimeout.Content = Controller.Device.ResourceProvider.GetString("res_Session_timeout");
                btnResetcredentials.Content = Controller.Device.ResourceProvider.GetString("res_Reset_Credentials");
                grpEthernetIP.Header = Controller.Device.ResourceProvider.GetString("res_EthernetIP");
                lblEthernetIPAccess.Content = Controller.Device.ResourceProvider.GetString("res_Access");
                lblDevicestatus.Content = Controller.Device.ResourceProvider.GetString("res_Device_status");
                lblVendorID.Content = Controller.Device.ResourceProvider.GetString("res_VendorID");
                lblProductype.Content = Controller.Device.ResourceProvider.GetString("res_Product_type");
                lblProductname.Content = Controller.Device.ResourceProvider.GetString("res_Product_name");
                lblProductcode.Content = Controller.Device.ResourceProvider.GetString("res_Product_code");
                lblProductmajorrev.Content = Controller.Device.ResourceProvider.GetString("res_Productmajor_rev");
                lblProductminorrev.Content = Controller.Device.ResourceProvider.GetString("res_Productminor_rev");
                grpProfinet.Header = Controller.Device.ResourceProvider.GetString("res_Profinet");
                lblProfinetAccess.Content = Controller.Device.ResourceProvider.GetString("res_Access");
                grpModbusTCP.Header = Controller.Device.ResourceProvider.GetString("res_Modbus_TCP");
                lblModbusTCPAccess.Content = Controller.Device.ResourceProvider.GetString("res_Access");
                lblIEEEFormat.Content = Controller.Device.ResourceProvider.GetString("res_IEEE_Format");
                grpOPCUA.Header = Controller.Device.ResourceProvider.GetString("res_OPC_UA");
                lblOPCUAAccess.Content = Controller.Device.ResourceProvider.GetString("res_Access");
                grpDatalinklayer.Header = Controller.Device.ResourceProvider.GetString("res_Datalink_layer");
                lblChasisMACaddress.Content = Controller.Device.ResourceProvider.GetString("res_Chasis_MACaddress");
                lblP1MACaddress.Content = Controller.Device.ResourceProvider.GetString("res_P1_MACaddress");
                lblP1autonegotiation.Content = Controller.Device.ResourceProvider.GetString("res_P1_autonegotiation");
                lblP1speedset.Content = Controller.Device.ResourceProvider.GetString("res_P1_speedset");
                lblP1duplexset.Content = Controller.Device.ResourceProvider.GetString("res_P1_duplexset");
                lblP1speedstatus.Content = Controller.Device.ResourceProvider.GetString("res_P1_speedstatus");
                lblP1duplexstatus.Content = Controller.Device.ResourceProvider.GetString("res_P1_duplexstatus");
                lblP2MACaddress.Content = Controller.Device.ResourceProvider.GetString("res_P2_MACaddress");
                lblP2autonegotiation.Content = Controller.Device.ResourceProvider.GetString("res_P2_autonegotiation");
                lblP2speedset.Content = Controller.Device.ResourceProvider.GetString("res_P2_speedset");
                lblP2duplexset.Content = Controller.Device.ResourceProvider.GetString("res_P2_duplexset");
                lblP2speedstatus.Content = Controller.Device.ResourceProvider.GetString("res_P2_speedstatus");
                lblP2duplexstatus.Content = Controller.Device.ResourceProvider.GetString("res_P2_duplexstatus");
                grpDiagnostics.Header = Controller.Device.ResourceProvider.GetString("res_Diagnostics");
                lblTCPconnections.Content = Controller.Device.ResourceProvider.GetString("res_TCP_connections");
                lblP1received.Content = Controller.Device.ResourceProvider.GetString("res_P1_received");
                lblP1transmitted.Content = Controller.Device.ResourceProvider.GetString("res_P1_transmitted");
                lblP1receiveerrors.Content = Controller.Device.ResourceProvider.GetString("res_P1_receive_errors");
                lblP1transmcollisions.Content = Controller.Device.ResourceProvider.GetString("res_P1_transm_collisions");
                lblP2received.Content = Controller.Device.ResourceProvider.GetString("res_P2_received");
                lblP2transmitted.Content = Controller.Device.ResourceProvider.GetString("res_P2_transmitted");
                lblP2receiveerrors.Content = Controller.Device.ResourceProvider.GetString("res_P2_receive_errors");
                lblP2transmcollisions.Content = Controller.Device.ResourceProvider.GetString("res_P2_transm_collisions");
                // The session timeout box gets its range text as a tooltip rather than as a label.
                txtSessiontimeout.ToolTip = Controller.Device.ResourceProvider.GetString("res_SessionTimeoutRange");
                // The refresh icon's tooltip is set here along with the captions.
                refreshicon.ToolTip = Controller.Device.ResourceProvider.GetString("res_devicestatusupdate");
            });
        }
        /// <summary>
        /// Initialize Controls and Load them with Values.
        /// </summary>
        private void InitControlsAndLoadValues()
        {
            // This step runs on a thread-pool thread. ApplyLabels blocks until the dispatcher has
            // set every caption, so the labels are in place before AddEnumerations runs.
            ApplyLabels();
            AddEnumerations();
            // The upload starts only after ApplyLabels and AddEnumerations have returned. It is
            // not awaited, so this method ends at once, and an upload failure stays on the
            // returned task.
            Task.Run(() => UploadEthernetParameterValues());
        }
    }
}
