/*
 * Fills the Ethernet settings combo boxes with fixed value-to-label lists and polls the device for
 * status and per-port traffic counters. AddEnumerations builds each ObservableCollection property
 * on the dispatcher, binds it as a combo box's ItemsSource and picks a default position.
 * ReadDeviceStatusCyclically builds one list of named reads and issues a single asynchronous read.
 * Its callback either stops polling, flags a read error, or copies the values into text boxes, and
 * then sets _deviceStatusRead. Successive polls share the flags isHostIPResponseRecieved,
 * isDHCPEnabled, isUploadSuccess and isErrorMessageShown, so each response decides what the next
 * poll reads and whether an upload is attempted.
 */
#region

using JalroRa.MetaData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using MessageBoxResult = ralnoDex.Core.Common.MessageBoxResult;

#endregion

namespace JalroRa.Control
{
    /// <summary>
    /// Interaction logic for EthernetControl.xaml
    /// </summary>
    public partial class EthernetControl : DataControl
    {
        /// <summary>
        /// Add the enumeration values to the list
        /// </summary>
        private void AddEnumerations()
        {
            // Dispatcher.Invoke runs the delegate synchronously on the control's dispatcher
            // thread, so the combo boxes are only touched from the thread that owns them and the
            // caller waits until every list is bound.
            Dispatcher.Invoke((Action)(() =>
            {
                // In every list the key is the numeric value and the string is the label shown.
                // SelectedIndex chooses a position in the list, not a key; here index 0 selects
                // key 0, "None".
                BaseProtocalStackCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {
                    
                    new KeyValuePair<int, string>(0,"None"),
                    new KeyValuePair<int, string>(1,"EtherNetIP"),
                    new KeyValuePair<int, string>(2,"PROFINET"),
                };
                cmbBaseProtocalStack.ItemsSource = BaseProtocalStackCollection;
                cmbBaseProtocalStack.SelectedIndex = 0;

                // DHCP uses key 1 for "Enabled" and key 0 for the fixed-IP mode. The default index
                // 0 therefore starts the box on the fixed-IP entry.
                DHCPClientCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Disabled-Fixed IP"),
                    new KeyValuePair<int, string>(1,"Enabled"),
                };
                cmbDHCPClient.ItemsSource = DHCPClientCollection;
                cmbDHCPClient.SelectedIndex = 0;

                // The webserver keys are 0, 1, 4 and 5, with no 2 or 3. Position and key differ
                // for the last two entries: index 2 holds key 4 "Read Only" and index 3 holds key
                // 5 "Full".
                WebserverAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Failure"),
                    new KeyValuePair<int, string>(1,"Disabled"),
                    new KeyValuePair<int, string>(4,"Read Only"),
                    new KeyValuePair<int, string>(5,"Full"),
                };
                cmbAccess.ItemsSource = WebserverAccessCollection;
                // Index 1 is key 1, "Disabled". Because keys skip values in this list, mapping a
                // key to SelectedIndex here needs a lookup, not a direct assignment.
                cmbAccess.SelectedIndex = 1;

                EthernetIpAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Failure"),
                    new KeyValuePair<int, string>(1,"Disabled"),
                    new KeyValuePair<int, string>(2,"Read Only"),
                    new KeyValuePair<int, string>(3,"Full"),
                };
                cmbEthernetIPAccess.ItemsSource = EthernetIpAccessCollection;
                cmbEthernetIPAccess.SelectedIndex = 1;

                // This list has a single entry, so the PROFINET access box can only show "None"
                // and index 0 is the only valid selection.
                ProfinetAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"None"),
                };
                cmbProfinetAccess.ItemsSource = ProfinetAccessCollection;
                cmbProfinetAccess.SelectedIndex = 0;
                
                ModbusTCPAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Failure"),
                    new KeyValuePair<int, string>(1,"Disabled"),
                    new KeyValuePair<int, string>(2,"Read Only"),
                    new KeyValuePair<int, string>(3,"Full"),
                };
                cmbModbusTCPAccess.ItemsSource = ModbusTCPAccessCollection;
                cmbModbusTCPAccess.SelectedIndex = 1;

                // The IEEE format list maps key 0 to "Enabled" and key 1 to "Disabled", the
                // reverse of the DHCP list. Code that reads a key as a boolean must treat this
                // field separately.
                IEEEFormatAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Enabled"),
                    new KeyValuePair<int, string>(1,"Disabled"),
                };
                cmbIEEEFormat.ItemsSource = IEEEFormatAccessCollection;
                cmbIEEEFormat.SelectedIndex = 0;
                
                // The OPC UA keys run 0 to 5 without gaps, so index equals key. The default index
                // 1 is "Disabled".
                OPCUAAccessCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Failure"),
                    new KeyValuePair<int, string>(1,"Disabled"),
                    new KeyValuePair<int, string>(2,"Unsecured Read Only"),
                    new KeyValuePair<int, string>(3,"Unsecured Full"),
                    new KeyValuePair<int, string>(4,"secured read only"),
                    new KeyValuePair<int, string>(5,"secured full"),
                };
                cmbOPCUAAccess.ItemsSource = OPCUAAccessCollection;
                cmbOPCUAAccess.SelectedIndex = 1;

                // These keys come from casting EnumAutoNegotiate members, so their numbers follow
                // that enum rather than literals. SelectedIndex 1 still picks the second entry,
                // Disabled, whatever its numeric value.
                P1autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled"),

                };
                cmbP1autonegotiation.ItemsSource = P1autonegotiationCollection;
                cmbP1autonegotiation.SelectedIndex = 1;

                P2autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled"),
                };
                cmbP2autonegotiation.ItemsSource = P2autonegotiationCollection;
                cmbP2autonegotiation.SelectedIndex = 1;

                // The speed set and speed status lists use the same keys, but each combo box gets
                // its own collection instance. The default index 1 shows "10 Mbits/s".
                P1speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"10 Mbits/s"),
                    new KeyValuePair<int, string>(2,"100 Mbits/s"),
                };
                cmbP1speedset.ItemsSource = P1speedsetCollection;
                cmbP1speedset.SelectedIndex = 1;

                P1speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"10 Mbits/s"),
                    new KeyValuePair<int, string>(2,"100 Mbits/s"),

                };
                cmbP1speedstatus.ItemsSource = P1speedstatusCollection;
                cmbP1speedstatus.SelectedIndex = 1;

                P2speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"10 Mbits/s"),
                    new KeyValuePair<int, string>(2,"100 Mbits/s"),
                };
                cmbP2speedset.ItemsSource = P2speedsetCollection;
                cmbP2speedset.SelectedIndex = 1;

                P2speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"10 Mbits/s"),
                    new KeyValuePair<int, string>(2,"100 Mbits/s"),
                };
                cmbP2speedstatus.ItemsSource = P2speedstatusCollection;
                cmbP2speedstatus.SelectedIndex = 1;
                
                // The duplex lists follow the same 0 to 2 pattern as speed. The default index 1
                // shows "Half Duplex".
                P1duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"Half Duplex"),
                    new KeyValuePair<int, string>(2,"Full Duplex"),
                };
                cmbP1duplexset.ItemsSource = P1duplexsetCollection;
                cmbP1duplexset.SelectedIndex = 1;

                P1duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"Half Duplex"),
                    new KeyValuePair<int, string>(2,"Full Duplex"),
                };
                cmbP1duplexstatus.ItemsSource = P1duplexstatusCollection;
                cmbP1duplexstatus.SelectedIndex = 1;

                P2duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"Half Duplex"),
                    new KeyValuePair<int, string>(2,"Full Duplex"),
                };
                cmbP2duplexset.ItemsSource = P2duplexsetCollection;
                cmbP2duplexset.SelectedIndex = 1;

                P2duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>()
                {

                    new KeyValuePair<int, string>(0,"Unknown"),
                    new KeyValuePair<int, string>(1,"Half Duplex"),
                    new KeyValuePair<int, string>(2,"Full Duplex"),
                };
                cmbP2duplexstatus.ItemsSource = P2duplexstatusCollection;
                cmbP2duplexstatus.SelectedIndex = 1;

            }));
        }

        /// <summary>
        /// Each call sends one read request and returns at once; the results are handled in the
        /// callback. Repetition comes from _DeviceStatusCyclicTimer, which the callback stops when
        /// communication is lost.
        /// </summary>
        private void ReadDeviceStatusCyclically()
        {
            // All three references must be non-null, or the method only logs. In that case no read
            // is sent and _deviceStatusRead is left as it was.
            if (Controller != null && Controller.Device != null && Controller.ResourceProvider != null)
            {
                // The names come from nameof, so each ReadSpecifier name is the same string the
                // callback later matches against ReadResult.Name.
                var readSpecifierCollection = new DpiList<ReadSpecifier>();
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.HMI_SER_IDX_tagFieldDeviceStatus)));
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.ipStats)));
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.port1EthStatsHMI_1)));
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.port1EthStatsHMI_2)));
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.port2EthStatsHMI_1)));
                readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.port2EthStatsHMI_2)));

                // hostAddress1 is added only when DHCP is enabled and the previous response
                // returned hostAddress1 as bad with diagnostic info. The refresh icon shows that
                // the host address is being read again. Setting Visibility here means this method
                // must run on the control's UI thread.
                if (isHostIPResponseRecieved && isDHCPEnabled)
                {
                    readSpecifierCollection.Add(new ReadSpecifier(nameof(MibeVexEthernetMetaData.hostAddress1)));
                    refreshiconHostIP.Visibility = Visibility.Visible;
                }
                else
                    refreshiconHostIP.Visibility = Visibility.Collapsed;
               

                // The callback receives the full result list for this request. It writes to
                // labels, buttons and text boxes directly.
                Controller.ReadAsync(new OperationContext { OperationMode = OperationMode.Auto },
                   readSpecifierCollection, delegate (DpiList<ReadResult> readResponse)
                   {
                       // The control may have lost its controller or device between the request
                       // and the response. The callback then returns without touching the UI or
                       // setting _deviceStatusRead.
                       if (Controller == null || Controller.Device == null) return;
                       // A null response is only logged; _deviceStatusRead also stays unset in
                       // this case.
                       if (readResponse == null)
                       {
                           _Log.Error("ReadFromDevice : ReadAsync or ReadAsync.ResultCollection is Null.");
                           return;
                       }

                       var isReadError = false;
                       // The flag is cleared for every response, so it only reflects this
                       // response. It ends up true only when hostAddress1 came back bad with
                       // diagnostic info.
                       isHostIPResponseRecieved = false;
                       string errorMessage = string.Empty;
                       // This generic error title is used for ordinary read errors. The
                       // lost-communication path replaces it with its own text.
                       var errorResponse = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                       foreach (var readResult in readResponse)
                       {
                           // A bad status without diagnostic info is treated as lost
                           // communication. The callback stops the cyclic timer, shows the error
                           // and returns from the whole callback. It skips the remaining results,
                           // the value updates and setting _deviceStatusRead, and polling does not
                           // resume by itself.
                           if (readResult.IsStatusBad() && readResult.DiagnosticInfo == null)
                           {
                               errorMessage = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                               errorResponse = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                               _Log.Error("Ethernet UIP - Communication Lost");
                               lblStatus.Content = errorMessage;
                               lblStatus.Visibility = Visibility.Visible;
                               pbIndicator.Visibility = Visibility.Collapsed;
                               isReadError = true;
                               _DeviceStatusCyclicTimer.Stop();
                               var messageResult = Device.ShowMessageBox(errorMessage, errorResponse,
                                   MessageButtons.Ok, MessageType.Error, MessageBoxResult.Ok);
                               return;
                           }

                           // A bad status with diagnostic info on any item other than hostAddress1
                           // is logged and marks a read error, and the loop goes on checking the
                           // rest. On hostAddress1 it is not an error; it only sets the flag that
                           // makes the next poll read the host address again.
                           if (readResult.IsStatusBad() && readResult.DiagnosticInfo != null)
                           {
                               if (readResult.Name != nameof(MibeVexEthernetMetaData.hostAddress1))
                               {
                                   _Log.Error("Ethernet UIP " + readResult.Name + "," + Device.ResourceProvider.GetString("res_Error") + readResult.DiagnosticInfo.ErrorText.Text);
                                   pbIndicator.Visibility = Visibility.Collapsed;
                                   btnSendToDevice.IsEnabled = true;
                                   isReadError = true;
                               }
                               else
                               {
                                   isHostIPResponseRecieved = true;
                               }
                           }
                       }
                       // A single bad item suppresses every value update for this cycle, including
                       // items that were read successfully.
                       if (isReadError)
                       {
                           // isErrorMessageShown keeps repeated polls from stacking message boxes.
                           // It is cleared only when the box returns Ok; any other result leaves
                           // it set and suppresses later error boxes and the control re-enabling
                           // below.
                           if (!isErrorMessageShown)
                           {
                               isErrorMessageShown = true;
                               var messageResult = Device.ShowMessageBox(errorMessage, errorResponse,
                                    MessageButtons.Ok, MessageType.Error, MessageBoxResult.Ok);
                               if (messageResult == MessageBoxResult.Ok)
                                   isErrorMessageShown = false;
                               // After the box closes, the status label shows the load failure.
                               // The send, reset-credentials and Ethernet group controls are
                               // enabled so the user can still act.
                               lblStatus.Content = Device.ResourceProvider.GetString("res_UnabletoLoad");
                               lblStatus.Visibility = Visibility.Visible;
                               pbIndicator.Visibility = Visibility.Collapsed;
                               btnSendToDevice.IsEnabled = true;
                               btnResetcredentials.IsEnabled = true;
                               grpEthernet.IsEnabled = true;
                           }
                       }
                       else
                       {
                           try
                           {
                               ReadResult readResult;

                               // The null-conditional covers a name missing from the response.
                               // Both a missing result and a null value leave the text box showing
                               // its previous content.
                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.HMI_SER_IDX_tagFieldDeviceStatus)));
                               if (readResult?.GetValue() != null)
                               {
                                   var dataValue = readResult.GetValue().ToString();
                                   txtDevicestatus.Text = dataValue;
                               }

                               // ipStats is shown as text through ToString, with no numeric
                               // conversion.
                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.ipStats)));
                               if (readResult?.GetValue() != null)
                               {
                                   var dataValue = readResult.GetValue().ToString();
                                   txtTCPconnections.Text = dataValue;
                               }

                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.port1EthStatsHMI_1)));
                               if (readResult?.GetValue() != null)
                               {
                                   // Convert.ToInt64 keeps long-running counters above int.MaxValue.
                                   // A non-convertible type throws into the catch below, so the
                                   // remaining counters are not updated in that cycle.
                                   var dataValue = System.Convert.ToInt64(readResult.GetValue()).ToString();
                                   txtP1received.Text = dataValue;
                               }

                               // The port counters all use the same Int64 conversion as port 1
                               // received, so one failure skips every counter after it.
                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.port1EthStatsHMI_2)));
                               if (readResult?.GetValue() != null)
                               {
                                   var dataValue = System.Convert.ToInt64(readResult.GetValue()).ToString();
                                   txtP1transmitted.Text = dataValue;
                               }

                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.port2EthStatsHMI_1)));
                               if (readResult?.GetValue() != null)
                               {
                                   var dataValue = System.Convert.ToInt64(readResult.GetValue()).ToString();
                                   txtP2received.Text = dataValue;
                               }

                               readResult = readResponse.Find(R => R.Name.Equals(nameof(MibeVexEthernetMetaData.port2EthStatsHMI_2)));
                               if (readResult?.GetValue() != null)
                               {
                                   var dataValue = System.Convert.ToInt64(readResult.GetValue()).ToString();
                                   txtP2transmitted.Text = dataValue;
                               }
                               // With DHCP enabled, each successful poll in which hostAddress1 did
                               // not come back bad calls UploadEthernetParameterValues. This
                               // repeats every cycle until isUploadSuccess is true.
                               if (!isHostIPResponseRecieved && isDHCPEnabled && !isUploadSuccess)
                                   UploadEthernetParameterValues();
                           }
                           catch (Exception ex)
                           {
                               // Conversion or UI exceptions from the block above land here. The
                               // exception message is appended to the status label, and the same
                               // controls are enabled as in the read-error path.
                               _Log.Error("Load : ReadAsync or ReadAsync.ResultCollection is Null." + ex.StackTrace);
                               lblStatus.Content = Device.ResourceProvider.GetString("res_UnabletoLoad") + ex.Message;
                               lblStatus.Visibility = Visibility.Visible;
                               pbIndicator.Visibility = Visibility.Collapsed;
                               btnSendToDevice.IsEnabled = true;
                               btnResetcredentials.IsEnabled = true;
                               grpEthernet.IsEnabled = true;
                           }
                          
                       }
                       // This flag is set after every response that reaches this point, including
                       // read errors and caught exceptions. It is not set after the early returns
                       // for a missing controller, a null response or lost communication.
                       _deviceStatusRead = true;
                   });
            }
            else
            {
                // No read is sent on this path, so neither the UI nor _deviceStatusRead changes
                // for this cycle.
                _Log.Error("ReadfromDevice: Controller value is Null");
            }
        }
    }
}
