/*
 * Handles the Ethernet settings part of a WPF device control: it filters what can be typed into
 * the name fields and sends changed network parameters to the device. A click on the send button
 * first checks fieldsInError, then locks the send button, the reset-credentials button and
 * grpEthernet, and calls DownloadEthernetParameterValues. That method compares every field with
 * writeParameters, the values last read from the device, and queues a WriteSpecifier only for
 * values that differ. A failed address validation, or a list with no changes, ends the process
 * locally and unlocks the controls. Otherwise the status timer is paused and one batch write is
 * issued; its callback either reports failures or, on success, schedules a read-back through
 * UploadEthernetParameterValues after two seconds.
 */
using System;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;
using Brushes = System.Windows.Media.Brushes;

namespace JalroRa.Control
{
    /// <summary>
    /// UIP
    /// </summary>
    public partial class EthernetControl : DataControl
    {

        /// <summary>
        /// Rejects typed text for the hostname when it contains any character outside the regex
        /// class. Setting e.Handled to true at the preview stage stops the text from reaching the
        /// box. The class includes \s, so whitespace is not rejected here; the Space key is blocked
        /// separately by txtHostname_PreviewKeyDown.
        /// </summary>
        private void PreviewTextInputHandlerHostname(object sender, TextCompositionEventArgs e)
        {
            // A new Regex is built on every keystroke. IsMatch succeeds as soon as one disallowed
            // character is found, so "_" is dropped while "A" or "7" gives false and passes
            // through.
            Regex regex = new Regex("[^a-zA-Z0-9-\\s]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Uses the same filter as the hostname handler, except that its class also lists '.'. So
        /// text such as "a.b" is accepted here, while "_" is still rejected.
        /// </summary>
        private void PreviewTextInputHandlerDomainname(object sender, TextCompositionEventArgs e)
        {
            // Apart from the added '.', the pattern is identical to the hostname pattern, so both
            // fields allow the same letters, digits and other characters.
            Regex regex = new Regex("[^a-zA-Z0-9-.\\s]+");
            e.Handled = regex.IsMatch(e.Text);
        }

        /// <summary>
        /// Cancels the Space key at the preview stage, because the text filters let whitespace
        /// through. Every other key is explicitly left unhandled, so normal editing keys such as
        /// Backspace and the arrows still reach the box.
        /// </summary>
        private void txtHostname_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
                e.Handled = true;
            else
                e.Handled = false;
        }

        /// <summary>Event handler. Called by btnSendToDevice for click events.</summary>
        /// <param name="sender">Source of the event.</param>
        /// <param name="e">Routed event information.</param>
        private void BtnSendToDevice_OnClick(object sender, RoutedEventArgs e)
        {
            // fieldsInError is filled elsewhere. Any entry in it ends the click here with a red
            // status and the progress bar hidden, and nothing is read from the fields or sent. No
            // controls are locked on this path, so the user can correct the fields and press the
            // button again.
            if (fieldsInError.Count > 0)
            {
                lblStatus.Visibility = Visibility.Visible;
                lblStatus.Content = Device.ResourceProvider.GetString("res_IPValidError");
                lblStatus.Foreground = Brushes.Red;
                pbIndicator.Visibility = Visibility.Collapsed;
            }
            else
            {
                // With no recorded field errors, the progress bar and the writing status are
                // shown. The send button, the reset-credentials button and grpEthernet are
                // disabled before the download starts, so values cannot be edited or sent twice
                // mid-write. Each branch below that sets a final status message re-enables these
                // three controls.
                pbIndicator.Visibility = Visibility.Visible;
                lblStatus.Visibility = Visibility.Visible;
                lblStatus.Content = Device.ResourceProvider.GetString("res_writingToDevice");
                lblStatus.Foreground = Brushes.Black;
                btnResetcredentials.IsEnabled = false;
                btnSendToDevice.IsEnabled = false;
                grpEthernet.IsEnabled = false;
                DownloadEthernetParameterValues();
            }
        }

        /// <summary>This method stops the timer for screen navigation and start writing the parameters to the device</summary>
        private void DownloadEthernetParameterValues()
        {
            // Set when an address group is fully filled in but ValidateIPAddressFields returns
            // false. It is checked only after every field has been compared, so one bad group
            // cancels the whole write, including other changes that were valid.
            bool UIPValidationError = false;
            // Without a controller, a device and a resource provider nothing can be written. The
            // problem is logged and the method returns before any field is read.
            if (Controller == null || Controller.Device == null || Controller.ResourceProvider == null)
            {
                _Log.Error("writeToDevice: Controller value is Null");
                return;
            }
            // Gathers one WriteSpecifier per changed parameter, keyed by the device parameter
            // name. The whole list is built before any write and is sent as a single batch through
            // Controller.WriteAsync, so an empty list means nothing changed.
            DpiList<WriteSpecifier> writeSpecifierCollection = new DpiList<WriteSpecifier>();
            try
            {
                DataValue value;

                // writeParameters holds the values last read from the device, and each setting
                // below is queued only when it differs from them. DHCP is compared and written as
                // the combo box's SelectedIndex, so the position of each item is the number the
                // device receives.
                if (writeParameters.Dhcp != Convert.ToUInt16(cmbDHCPClient.SelectedIndex))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbDHCPClient.SelectedIndex));
                    writeSpecifierCollection.Add(new WriteSpecifier("useDhcp", value));

                    // With index 1 selected, ClearInternetLayerParameters runs as soon as the
                    // change is queued, before the write is sent or confirmed. Any other index
                    // hides refreshiconHostIP instead.
                    if (Convert.ToUInt16(cmbDHCPClient.SelectedIndex) == 1)
                    {
                        ClearInternetLayerParameters();

                    }
                    else
                    {
                        refreshiconHostIP.Visibility = Visibility.Hidden;
                    }
                }

                // An empty box leaves the timeout untouched. Otherwise the text is parsed as
                // UInt32 and turned back into a string before the comparison, so leading zeros do
                // not count as a change: "0300" becomes "300" and matches a stored "300". Text
                // that is not a number, or that is above 4294967295, throws and ends in the catch
                // below.
                if (txtSessiontimeout.Text != "")
                {
                    if (writeParameters.WebSessionTimeout != Convert.ToUInt32(txtSessiontimeout.Text).ToString())
                    {
                        value = new UIntValue(Convert.ToUInt32(txtSessiontimeout.Text));
                        writeSpecifierCollection.Add(new WriteSpecifier("webSessionTimeout", value));
                    }
                }

                // The hostname is compared only when the box is non-empty, so clearing it never
                // writes an empty name. It also needs ValidateIPAddressFields to pass; a false
                // result only leaves the name out and, unlike the address groups, does not set
                // UIPValidationError.
                if (txtHostname.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.HostName != txtHostname.Text)
                        {
                            value = new StringValue(txtHostname.Text);
                            writeSpecifierCollection.Add(new WriteSpecifier("hostName", value));
                        }
                    }
                }
                // Follows the same rule as the hostname: the text must be non-empty,
                // ValidateIPAddressFields must pass and the text must differ from
                // writeParameters.DomainName. A failed validation omits the domain without setting
                // the error flag.
                if (txtDomainame.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.DomainName != txtDomainame.Text)
                        {
                            value = new StringValue(txtDomainame.Text);
                            writeSpecifierCollection.Add(new WriteSpecifier("domainName", value));
                        }
                    }
                }
                // An address group is considered only when all four octet boxes hold text; if any
                // box is empty the whole group is skipped without an error. Each octet is then
                // queued on its own, so changing only the fourth octet from 10 to 20 sends just
                // hostAddress4.
                if (txtHostIP1.Text != "" && txtHostIP2.Text != "" && txtHostIP3.Text != "" && txtHostIP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        // Each octet is parsed with Convert.ToUInt16 and compared as its canonical
                        // string, so "007" equals a stored "7". The parse accepts values up to
                        // 65535; a larger value or non-digit text throws, and control goes to the
                        // catch below.
                        if (writeParameters.Hostaddr1 != Convert.ToUInt16(txtHostIP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtHostIP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("hostAddress1", value));
                        }
                        if (writeParameters.Hostaddr2 != Convert.ToUInt16(txtHostIP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtHostIP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("hostAddress2", value));
                        }
                        if (writeParameters.Hostaddr3 != Convert.ToUInt16(txtHostIP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtHostIP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("hostAddress3", value));
                        }
                        if (writeParameters.Hostaddr4 != Convert.ToUInt16(txtHostIP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtHostIP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("hostAddress4", value));
                        }
                    }
                    else
                    {
                        // Records the failure instead of returning at once, so the remaining
                        // groups are still compared. The flag is acted on only after all fields
                        // have been processed.
                        UIPValidationError = true;
                    }
                }

                // Subnet mask octets use the same all-four-or-nothing rule and per-octet change
                // check as the host address, and are written as subnetMask1 to subnetMask4.
                if (txtSubnetIP1.Text != "" && txtSubnetIP2.Text != "" && txtSubnetIP3.Text != "" && txtSubnetIP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.Subnetaddr1 != Convert.ToUInt16(txtSubnetIP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtSubnetIP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("subnetMask1", value));
                        }
                        if (writeParameters.Subnetaddr2 != Convert.ToUInt16(txtSubnetIP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtSubnetIP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("subnetMask2", value));
                        }
                        if (writeParameters.Subnetaddr3 != Convert.ToUInt16(txtSubnetIP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtSubnetIP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("subnetMask3", value));
                        }
                        if (writeParameters.Subnetaddr4 != Convert.ToUInt16(txtSubnetIP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtSubnetIP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("subnetMask4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }

                // Gateway octets follow the same pattern and go out as gatewayAddress1 to
                // gatewayAddress4. A validation failure here sets the same shared flag as the
                // other groups.
                if (txtgatewayIP1.Text != "" && txtgatewayIP2.Text != "" && txtgatewayIP3.Text != "" && txtgatewayIP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.Gatewayaddr1 != Convert.ToUInt16(txtgatewayIP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtgatewayIP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("gatewayAddress1", value));
                        }
                        if (writeParameters.Gatewayaddr2 != Convert.ToUInt16(txtgatewayIP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtgatewayIP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("gatewayAddress2", value));
                        }
                        if (writeParameters.Gatewayaddr3 != Convert.ToUInt16(txtgatewayIP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtgatewayIP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("gatewayAddress3", value));
                        }
                        if (writeParameters.Gatewayaddr4 != Convert.ToUInt16(txtgatewayIP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtgatewayIP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("gatewayAddress4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }
                // The first NTP server group uses the same all-four-or-nothing rule, and each
                // changed octet goes out under its own NTPServer1IPaddr name.
                if (txtNTPServer1IP1.Text != "" && txtNTPServer1IP2.Text != "" && txtNTPServer1IP3.Text != "" && txtNTPServer1IP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.Ntp1addr1 != Convert.ToUInt16(txtNTPServer1IP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer1IP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer1IPaddr1", value));
                        }
                        if (writeParameters.Ntp1addr2 != Convert.ToUInt16(txtNTPServer1IP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer1IP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer1IPaddr2", value));
                        }
                        if (writeParameters.Ntp1addr3 != Convert.ToUInt16(txtNTPServer1IP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer1IP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer1IPaddr3", value));
                        }
                        if (writeParameters.Ntp1addr4 != Convert.ToUInt16(txtNTPServer1IP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer1IP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer1IPaddr4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }

                // The second NTP server group is handled independently of the first, so one of the
                // two can be written while the other is left blank and skipped.
                if (txtNTPServer2IP1.Text != "" && txtNTPServer2IP2.Text != "" && txtNTPServer2IP3.Text != "" && txtNTPServer2IP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.Ntp2addr1 != Convert.ToUInt16(txtNTPServer2IP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer2IP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer2IPaddr1", value));
                        }
                        if (writeParameters.Ntp2addr2 != Convert.ToUInt16(txtNTPServer2IP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer2IP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer2IPaddr2", value));
                        }
                        if (writeParameters.Ntp2addr3 != Convert.ToUInt16(txtNTPServer2IP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer2IP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer2IPaddr3", value));
                        }
                        if (writeParameters.Ntp2addr4 != Convert.ToUInt16(txtNTPServer2IP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtNTPServer2IP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("NTPServer2IPaddr4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }
                // The first DNS group follows the same per-octet comparison. A partly filled group
                // is skipped without setting UIPValidationError.
                if (txtDNS1IP1.Text != "" && txtDNS1IP2.Text != "" && txtDNS1IP3.Text != "" && txtDNS1IP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.DNS1addr1 != Convert.ToUInt16(txtDNS1IP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS1IP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS1IPaddress1", value));
                        }
                        if (writeParameters.DNS1addr2 != Convert.ToUInt16(txtDNS1IP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS1IP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS1IPaddress2", value));
                        }
                        if (writeParameters.DNS1addr3 != Convert.ToUInt16(txtDNS1IP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS1IP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS1IPaddress3", value));
                        }
                        if (writeParameters.DNS1addr4 != Convert.ToUInt16(txtDNS1IP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS1IP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS1IPaddress4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }

                // The second DNS group is the last address group; after it, UIPValidationError
                // reflects every group that was fully filled in.
                if (txtDNS2IP1.Text != "" && txtDNS2IP2.Text != "" && txtDNS2IP3.Text != "" && txtDNS2IP4.Text != "")
                {
                    if (ValidateIPAddressFields())
                    {
                        if (writeParameters.DNS2addr1 != Convert.ToUInt16(txtDNS2IP1.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS2IP1.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS2IPaddress1", value));
                        }
                        if (writeParameters.DNS2addr2 != Convert.ToUInt16(txtDNS2IP2.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS2IP2.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS2IPaddress2", value));
                        }
                        if (writeParameters.DNS2addr3 != Convert.ToUInt16(txtDNS2IP3.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS2IP3.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS2IPaddress3", value));
                        }
                        if (writeParameters.DNS2addr4 != Convert.ToUInt16(txtDNS2IP4.Text).ToString())
                        {
                            value = new UIntValue(Convert.ToUInt16(txtDNS2IP4.Text));
                            writeSpecifierCollection.Add(new WriteSpecifier("DNS2IPaddress4", value));
                        }
                    }
                    else
                    {
                        UIPValidationError = true;
                    }
                }

                // The access and port combo boxes are compared by SelectedValue rather than by
                // index, so each item's value carries the number sent to the device.
                // Convert.ToUInt16 turns a null SelectedValue into 0, so a box with nothing
                // selected compares and writes as 0. A value that cannot be converted throws into
                // the catch below.
                if (writeParameters.EnableWebserver != Convert.ToUInt16(cmbAccess.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbAccess.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("enableWebserver", value));
                }

                if (writeParameters.EnableEthernetIP != Convert.ToUInt16(cmbEthernetIPAccess.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbEthernetIPAccess.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("enableEthernetIp", value));
                }

                if (writeParameters.EnableModbus != Convert.ToUInt16(cmbModbusTCPAccess.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbModbusTCPAccess.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("enableModbusTcp", value));
                }

                if (writeParameters.ModbusIEEE != Convert.ToUInt16(cmbIEEEFormat.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbIEEEFormat.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("modbusIEEEFormat", value));
                }

                // Each port setting is queued independently, so changing only the port 2 speed
                // adds just port2Speed. No check here ties speed or duplex to the autonegotiation
                // choice.
                if (writeParameters.Port1Nego != Convert.ToUInt16(cmbP1autonegotiation.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP1autonegotiation.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port1AutoNegotiate", value));
                }

                if (writeParameters.Port1Speed != Convert.ToUInt16(cmbP1speedset.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP1speedset.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port1Speed", value));
                }

                if (writeParameters.Port1Duplex != Convert.ToUInt16(cmbP1duplexset.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP1duplexset.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port1DuplexMode", value));
                }

                if (writeParameters.Port2Nego != Convert.ToUInt16(cmbP2autonegotiation.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP2autonegotiation.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port2AutoNegotiate", value));
                }

                if (writeParameters.Port2Speed != Convert.ToUInt16(cmbP2speedset.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP2speedset.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port2Speed", value));
                }

                if (writeParameters.Port2Duplex != Convert.ToUInt16(cmbP2duplexset.SelectedValue))
                {
                    value = new UIntValue(Convert.ToUInt16(cmbP2duplexset.SelectedValue));
                    writeSpecifierCollection.Add(new WriteSpecifier("port2DuplexMode", value));
                }

                // Reached only after every field has been compared. A validation failure in any
                // address group discards all the collected writes, including valid ones.
                if (UIPValidationError)
                {
                    // The dialog text is three resource strings joined with line breaks, shown
                    // under res_header.
                    System.Windows.MessageBoxResult msgboxResult = MessageBox.Show(Device.ResourceProvider.GetString("res_IPerrormsg1") + "\n" + Device.ResourceProvider.GetString("res_IPerrormsg2") + "\n" + Device.ResourceProvider.GetString("res_IPerrormsg3"), Device.ResourceProvider.GetString("res_header"), MessageBoxButton.OK);
                    // After OK the status shows res_validIP and the three controls locked by the
                    // click handler are re-enabled. Nothing is sent, and the user can correct the
                    // addresses and press send again.
                    if (msgboxResult == System.Windows.MessageBoxResult.OK)
                    {
                        lblStatus.Content = Device.ResourceProvider.GetString("res_validIP");
                        lblStatus.Visibility = Visibility.Visible;
                        pbIndicator.Visibility = Visibility.Collapsed;
                        btnSendToDevice.IsEnabled = true;
                        btnResetcredentials.IsEnabled = true;
                        grpEthernet.IsEnabled = true;
                        return;
                    }

                }
                // No field differed from writeParameters, so the device is not contacted and the
                // status timer is left running. The status shows res_ItemsWrite and the controls
                // are unlocked.
                if (writeSpecifierCollection.Count == 0)
                {
                    lblStatus.Content = Device.ResourceProvider.GetString("res_ItemsWrite");
                    lblStatus.Visibility = Visibility.Visible;
                    pbIndicator.Visibility = Visibility.Collapsed;
                    btnSendToDevice.IsEnabled = true;
                    btnResetcredentials.IsEnabled = true;
                    grpEthernet.IsEnabled = true;
                    return;
                }

            }
            catch (Exception ex)
            {
                // Conversion failures from any Convert call above end up here; for example, "300x"
                // in an octet box gives a FormatException. The exception message is appended to
                // res_UnabletoWrite. Nothing from the partly built list is sent, because this path
                // returns before WriteAsync.
                _Log.Error("WriteDevice : writeAsync or WriteAsync.ResultCollection is Null." + ex.StackTrace);
                lblStatus.Content = Device.ResourceProvider.GetString("res_UnabletoWrite") + ex.Message;
                lblStatus.Visibility = Visibility.Visible;
                pbIndicator.Visibility = Visibility.Collapsed;
                btnSendToDevice.IsEnabled = true;
                btnResetcredentials.IsEnabled = true;
                grpEthernet.IsEnabled = true;
                return;
            }
            // All handling of the write's outcome takes place in the callback passed to
            // WriteAsync; the method has no code after that call.
            OperationContext operationContext = new OperationContext { OperationMode = OperationMode.Synchronous };
            // The cyclic status read is paused just before the write, so it cannot run between
            // this write and the read-back. Each path that ends the write must decide whether to
            // restart it.
            _DeviceStatusCyclicTimer.Stop();
            // _deviceStatusRead is cleared together with the timer stop. The failure paths in the
            // callback set it back to true just before restarting the timer, so the two change
            // together.
            _deviceStatusRead = false;

            Controller.WriteAsync(operationContext, writeSpecifierCollection, writeResponse =>
            {
                // The controller and device are checked again when the response arrives; without
                // them the response is dropped and nothing on screen changes.
                if (Controller == null || Controller.Device == null) return;

                // No response is a failed write: the controls are unlocked and the status read
                // restarts, as on a failure below.
                if (writeResponse == null)
                {
                    _Log.Error("WriteDevice : writeAsync or WriteAsync.ResultCollection is Null.");
                    lblStatus.Content = Device.ResourceProvider.GetString("res_parawritenotSuccess");
                    lblStatus.Visibility = Visibility.Visible;
                    pbIndicator.Visibility = Visibility.Collapsed;
                    btnSendToDevice.IsEnabled = true;
                    btnResetcredentials.IsEnabled = true;
                    grpEthernet.IsEnabled = true;
                    _deviceStatusRead = true;
                    _DeviceStatusCyclicTimer.Start();
                    return;
                }

                // Only a non-empty response is examined; with zero results none of the branches
                // below runs. Each result has a status and may carry DiagnosticInfo with error
                // text.
                if (writeResponse.Count > 0)
                {
                    {
                        // alert becomes true for any bad result. UIPErrorMessage and its header
                        // start as an empty text and res_ErrorResponseMsg, and are replaced or
                        // extended for each failed result.
                        bool alert = false;
                        string UIPErrorMessage = string.Empty;
                        string UIPErrorMessageHeader = Device.ResourceProvider.GetString("res_ErrorResponseMsg");
                        foreach (var result in writeResponse)
                        {
                            // Results with a good status are skipped. A bad status without
                            // DiagnosticInfo is treated as lost communication: the message and
                            // header are replaced outright, discarding any text gathered from
                            // earlier results.
                            if (result.IsStatusBad() && result.DiagnosticInfo == null)
                            {
                                UIPErrorMessage = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                                UIPErrorMessageHeader = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                                _Log.Error("Ethernet UIP - Communication Lost");
                                lblStatus.Content = UIPErrorMessage;
                                lblStatus.Visibility = Visibility.Visible;
                                pbIndicator.Visibility = Visibility.Collapsed;
                                alert = true;
                            }
                            else if (result.IsStatusBad() && result.DiagnosticInfo != null)
                            {
                                // If result A fails with diagnostics first, the message becomes
                                // res_WriteFailedMsg followed by A's name and error text. A later
                                // diagnostics failure B is appended after ";" as res_param, B's
                                // name and B's text. If a lost-communication result came first,
                                // its text is kept and B is appended after it the same way.
                                _Log.Error("Ethernet UIP " + result.Name + "," + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text);
                                if (alert)
                                    UIPErrorMessage = UIPErrorMessage + ";" + Device.ResourceProvider.GetString("res_param") + result.Name + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                                else
                                    UIPErrorMessage = Device.ResourceProvider.GetString("res_WriteFailedMsg") + result.Name + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                                pbIndicator.Visibility = Visibility.Collapsed;
                                btnSendToDevice.IsEnabled = true;
                                alert = true;
                                grpEthernet.IsEnabled = true;
                            }
                        }

                        // A single message box is shown for all failures together after the loop.
                        // Then the status shows res_parawritenotSuccess and the send button, the
                        // reset-credentials button and grpEthernet are re-enabled.
                        if (alert)
                        {
                            var resImage = Device.ShowMessageBox(UIPErrorMessage, UIPErrorMessageHeader, MessageButtons.OK, MessageType.Info, ralnoDex.Core.Common.MessageBoxResult.OK);
                            lblStatus.Content = Device.ResourceProvider.GetString("res_parawritenotSuccess");
                            lblStatus.Visibility = Visibility.Visible;
                            pbIndicator.Visibility = Visibility.Collapsed;
                            btnSendToDevice.IsEnabled = true;
                            btnResetcredentials.IsEnabled = true;
                            grpEthernet.IsEnabled = true;

                            // The status timer stopped before the write is restarted here only on
                            // failure, with its read gate open again. On success it stays stopped
                            // while the parameters are read again below.
                            _deviceStatusRead = true;
                            _DeviceStatusCyclicTimer.Start();
                        }
                        else
                        {
                            // This is the success branch, reached when no result had a bad status.
                            // The try covers only the status and enable updates; its catch reports
                            // res_UnabletoWrite with the exception message.
                            try
                            {
                                lblStatus.Content = Device.ResourceProvider.GetString("res_parawriteSuccess");
                                lblStatus.Visibility = Visibility.Visible;
                                pbIndicator.Visibility = Visibility.Collapsed;
                                btnSendToDevice.IsEnabled = true;
                                btnResetcredentials.IsEnabled = true;
                                grpEthernet.IsEnabled = true;
                            }
                            catch (Exception ex)
                            {
                                _Log.Error("Load : ReadAsync or ReadAsync.ResultCollection is Null." + ex.StackTrace);
                                lblStatus.Content = Device.ResourceProvider.GetString("res_UnabletoWrite") + ex.Message;
                                lblStatus.Visibility = Visibility.Visible;
                                pbIndicator.Visibility = Visibility.Collapsed;
                                btnSendToDevice.IsEnabled = true;
                                btnResetcredentials.IsEnabled = true;
                                grpEthernet.IsEnabled = true;
                            }

                            // HideEditIcon runs and reReadParameters is set before the read-back
                            // is scheduled, so both are already in place when
                            // UploadEthernetParameterValues runs.
                            HideEditIcon();
                            reReadParameters = true;
                            // Task.Delay(2000) waits two seconds without blocking the callback,
                            // then ContinueWith calls UploadEthernetParameterValues to read the
                            // values back from the device. The continuation's task is not awaited
                            // or checked here, so its outcome is not observed.
                            Task.Delay(2000).ContinueWith(t => UploadEthernetParameterValues());
                        }
                    }
                }
            });
        }
    }
}
