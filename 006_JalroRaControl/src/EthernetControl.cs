/*
 * Code-behind for a WPF data control that edits IPv4 octet fields (host, subnet, gateway, two NTP
 * servers, two DNS servers), host and domain names, DHCP, per-port autonegotiation, speed and
 * duplex, access combos and a session timeout. Key presses and combo selection changes make
 * per-field edit markers visible. Combo markers are shown only once isChanged is true, and
 * HideEditIcon collapses all of them again. Lost-focus handlers range-check the typed text, flag
 * bad entries in red with a "!" label, and keep fieldsInError in step. The reset-credentials
 * button writes one device variable through Controller.WriteAsync, pausing
 * _DeviceStatusCyclicTimer until the write callback reports the result in lblStatus.
 */
using System;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.DataValues;

namespace JalroRa.Control
{
    /// <summary>
    /// Interaction logic for EthernetControl.xaml
    /// </summary>
    public partial class EthernetControl : DataControl
    {
        /// <summary>
        /// Blanks every octet box of the host, subnet, gateway, both NTP and both DNS addresses,
        /// plus the host and domain name boxes. Only Text changes. Warning labels, red foregrounds
        /// and fieldsInError entries left by earlier validation stay as they were. Setting Text in
        /// code raises neither KeyDown nor LostFocus, so no edit marker appears and no validation
        /// runs.
        /// </summary>
        private void ClearInternetLayerParameters()
        {
            txtHostIP1.Text = "";
            txtHostIP2.Text = "";
            txtHostIP3.Text = "";
            txtHostIP4.Text = "";
            txtSubnetIP1.Text = "";
            txtSubnetIP2.Text = "";
            txtSubnetIP3.Text = "";
            txtSubnetIP4.Text = "";
            txtgatewayIP1.Text = "";
            txtgatewayIP2.Text = "";
            txtgatewayIP3.Text = "";
            txtgatewayIP4.Text = "";
            txtNTPServer1IP1.Text = "";
            txtNTPServer1IP2.Text = "";
            txtNTPServer1IP3.Text = "";
            txtNTPServer1IP4.Text = "";
            txtNTPServer2IP1.Text = "";
            txtNTPServer2IP2.Text = "";
            txtNTPServer2IP3.Text = "";
            txtNTPServer2IP4.Text = "";
            txtDNS1IP1.Text = "";
            txtDNS1IP2.Text = "";
            txtDNS1IP3.Text = "";
            txtDNS1IP4.Text = "";
            txtDNS2IP1.Text = "";
            txtDNS2IP2.Text = "";
            txtDNS2IP3.Text = "";
            txtDNS2IP4.Text = "";
            txtHostname.Text = "";
            txtDomainame.Text = "";
        }

        /// <summary>
        /// Collapses every edit marker: the section markers, the port 1 and port 2 markers, each
        /// per-octet marker, the domain and host name markers and refreshiconHostIP. It changes
        /// visibility only and leaves isChanged alone, so a later gated selection change can show a
        /// marker again.
        /// </summary>
        private void HideEditIcon()
        {
            SessionEditIcon.Visibility = Visibility.Collapsed;
            WeserverEditIcon.Visibility = Visibility.Collapsed;
            DhcpEditIcon.Visibility = Visibility.Collapsed;
            EthernetEditIcon.Visibility = Visibility.Collapsed;
            ProfinetEditIcon.Visibility = Visibility.Collapsed;
            ModbusEditIcon.Visibility = Visibility.Collapsed;
            IEEEEditIcon.Visibility = Visibility.Collapsed;

            P1NegoEditIcon.Visibility = Visibility.Collapsed;
            P1speedEditIcon.Visibility = Visibility.Collapsed;
            P1duplexEditIcon.Visibility = Visibility.Collapsed;
            P2NegoEditIcon.Visibility = Visibility.Collapsed;
            P2speedEditIcon.Visibility = Visibility.Collapsed;
            P2duplexEditIcon.Visibility = Visibility.Collapsed;

            Host1EditIcon.Visibility = Visibility.Collapsed;
            Host2EditIcon.Visibility = Visibility.Collapsed;
            Host3EditIcon.Visibility = Visibility.Collapsed;
            Host4EditIcon.Visibility = Visibility.Collapsed;

            sub1EditIcon.Visibility = Visibility.Collapsed;
            sub2EditIcon.Visibility = Visibility.Collapsed;
            sub3EditIcon.Visibility = Visibility.Collapsed;
            sub4EditIcon.Visibility = Visibility.Collapsed;

            gate1EditIcon.Visibility = Visibility.Collapsed;
            gate2EditIcon.Visibility = Visibility.Collapsed;
            gate3EditIcon.Visibility = Visibility.Collapsed;
            gate4EditIcon.Visibility = Visibility.Collapsed;

            ntp11EditIcon.Visibility = Visibility.Collapsed;
            ntp12EditIcon.Visibility = Visibility.Collapsed;
            ntp13EditIcon.Visibility = Visibility.Collapsed;
            ntp14EditIcon.Visibility = Visibility.Collapsed;

            ntp21EditIcon.Visibility = Visibility.Collapsed;
            ntp22EditIcon.Visibility = Visibility.Collapsed;
            ntp23EditIcon.Visibility = Visibility.Collapsed;
            ntp24EditIcon.Visibility = Visibility.Collapsed;

            DomainEditIcon.Visibility = Visibility.Collapsed;
            HostNameEditIcon.Visibility = Visibility.Collapsed;

            Dns11EditIcon.Visibility = Visibility.Collapsed;
            Dns12EditIcon.Visibility = Visibility.Collapsed;
            Dns13EditIcon.Visibility = Visibility.Collapsed;
            Dns14EditIcon.Visibility = Visibility.Collapsed;

            Dns21EditIcon.Visibility = Visibility.Collapsed;
            Dns22EditIcon.Visibility = Visibility.Collapsed;
            Dns23EditIcon.Visibility = Visibility.Collapsed;
            Dns24EditIcon.Visibility = Visibility.Collapsed;

            refreshiconHostIP.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Index 0 enables the seven static address groups and index 1 disables them. Any other
        /// index, such as -1 when nothing is selected, leaves their enabled state as it was.
        /// </summary>
        private void cmbDHCPClient_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cmbDHCPClient.SelectedIndex.Equals(0))
            {
                HostIP.IsEnabled = true;
                subnetMaskIP.IsEnabled = true;
                gatewayIP.IsEnabled = true;
                NTPServer1IP.IsEnabled = true;
                NTPServer2IP.IsEnabled = true;
                DNS1IP.IsEnabled = true;
                DNS2IP.IsEnabled = true;
            }
            else if (cmbDHCPClient.SelectedIndex.Equals(1))
            {
                HostIP.IsEnabled = false;
                subnetMaskIP.IsEnabled = false;
                gatewayIP.IsEnabled = false;
                NTPServer1IP.IsEnabled = false;
                NTPServer2IP.IsEnabled = false;
                DNS1IP.IsEnabled = false;
                DNS2IP.IsEnabled = false;
            }
            // The enabling above runs even while isChanged is false, so a selection set in code
            // still updates the address groups. Only the edit marker waits for isChanged.
            if (isChanged == false) return;
            DhcpEditIcon.Visibility = Visibility.Visible;
        }

        private void btnResetcredentials_Click(object sender, RoutedEventArgs e)
        {
            // Returns before any dialog if Controller, Controller.Device or
            // Controller.ResourceProvider is null, writing the error to the log file only.
            if (!((Controller != null) && (Controller.Device != null)) || (Controller.ResourceProvider == null))
            {
                _Log.Error("writeToDevice: Controller value is Null", LogType.FileOnly);
                return;
            }
            // The reset goes ahead only when the user answers Yes; a No result returns with
            // nothing changed.
            System.Windows.MessageBoxResult msgr = MessageBox.Show(Device.ResourceProvider.GetString("res_resetMessage"), Device.ResourceProvider.GetString("res_resetheader"), MessageBoxButton.YesNo);
            if (msgr == System.Windows.MessageBoxResult.No)
            {
                return;
            }

            // From here the progress indicator stays visible and both buttons stay disabled until
            // the write callback restores them.
            pbIndicator.Visibility = Visibility.Visible;
            btnSendToDevice.IsEnabled = false;
            btnResetcredentials.IsEnabled = false;

            lblStatus.Content = Device.ResourceProvider.GetString("res_resetContentMessage");
            lblStatus.Visibility = Visibility.Visible;
            // The cyclic timer stays stopped while the write is pending and is started again only
            // at the end of the callback.
            _DeviceStatusCyclicTimer.Stop();

            // The list holds one WriteSpecifier that writes 1, converted to UInt16 and wrapped in
            // a UIntValue, to resetUserCredentials. It is sent with OperationMode.SINGLEVARIABLE.
            DpiList<WriteSpecifier> writeVarList = new DpiList<WriteSpecifier>();
            DataValue dValue = new UIntValue(Convert.ToUInt16(1));
            writeVarList.Add(new WriteSpecifier("resetUserCredentials", dValue));
            Controller.WriteAsync(new OperationContext { OperationMode = OperationMode.SINGLEVARIABLE }, writeVarList, writeResponse =>
            {
                // If Controller or its Device is gone when the response arrives, the callback
                // returns at once. The progress indicator then stays visible, both buttons stay
                // disabled and the timer is not restarted.
                if (Controller == null || Controller.Device == null) return;
                // writeFailed decides whether the success text replaces lblStatus below. Only
                // writeResponse[0] is checked. An empty response (Count 0) or a first result whose
                // status is not Bad leaves it false, so either case is reported as a successful
                // reset.
                bool writeFailed = false;
                // No response is shown as a device error; the controls are restored below.
                if (writeResponse == null)
                {
                    _Log.Error("ReadFromDevice : ReadAsync or ReadAsync.ResultCollection is Null.", LogType.FileOnly);
                    lblStatus.Content = Device.ResourceProvider.GetString("res_ErrfromDevice");
                    lblStatus.Visibility = Visibility.Visible;
                    writeFailed = true;
                }
                else if (writeResponse.Count > 0)
                {
                    // A Bad status is treated as a device error. When
                    // diagnostic info is present, the message adds its symbolic id and error text.
                    // Otherwise a generic device error text is shown.
                    if (writeResponse[0].IsStatusBad() && writeResponse[0].DiagnosticInfo != null)
                    {
                        lblStatus.Content = Device.ResourceProvider.GetString("res_ErrfromDevicewithResponse") + writeResponse[0].DiagnosticInfo.SymbolicId +
                             "," + Device.ResourceProvider.GetString("res_ErrText") +
                             writeResponse[0].DiagnosticInfo.ErrorText.Text;
                        lblStatus.Visibility = Visibility.Visible;
                        writeFailed = true;
                    }
                    else if (writeResponse[0].IsStatusBad())
                    {
                        lblStatus.Content = Device.ResourceProvider.GetString("res_ErrfromDevice");
                        lblStatus.Visibility = Visibility.Visible;
                        writeFailed = true;
                    }
                }
                // These three lines run on every path past the null guard, whether the write
                // succeeded or failed, so the user can try again.
                pbIndicator.Visibility = Visibility.Collapsed;
                btnSendToDevice.IsEnabled = true;
                btnResetcredentials.IsEnabled = true;
                // On failure the error text set above stays in lblStatus; only success overwrites
                // it.
                if (!writeFailed)
                {
                    lblStatus.Content = Device.ResourceProvider.GetString("res_resetsuccessMessage");
                    lblStatus.Visibility = Visibility.Visible;
                }
                // Restarts the status timer that was stopped before the write, on success and on
                // failure alike.
                _DeviceStatusCyclicTimer.Start();
            });
        }

        private void cmbP1autonegotiation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedIndex -1 means no selection, and SelectedValue is not read then. Disabled
            // shows the speed and duplex setting panels. Enabled shows the read-only status panels
            // instead. Both are compared as boxed ints, so a value of another type matches neither
            // branch.
            if (cmbP1autonegotiation.SelectedIndex != -1)
            {
                if (cmbP1autonegotiation.SelectedValue.Equals((int)EnumAutoNegotiate.Disabled))
                {
                    P1speedstatusPanel.Visibility = Visibility.Collapsed;
                    P1duplexststusPanel.Visibility = Visibility.Collapsed;
                    P1speedsetPanel.Visibility = Visibility.Visible;
                    P1duplexsetPanel.Visibility = Visibility.Visible;
                }
                else if (cmbP1autonegotiation.SelectedValue.Equals((int)EnumAutoNegotiate.Enabled))
                {
                    P1speedstatusPanel.Visibility = Visibility.Visible;
                    P1duplexststusPanel.Visibility = Visibility.Visible;
                    P1speedsetPanel.Visibility = Visibility.Collapsed;
                    P1duplexsetPanel.Visibility = Visibility.Collapsed;
                }
            }
            // The panel swap above also happens while isChanged is false, so a value set in code
            // still shows the matching panels. Only the edit marker waits for isChanged.
            if (isChanged == false) return;
            P1NegoEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbP2autonegotiation_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Same rule as port 1, applied to the port 2 panels: Disabled shows the speed and
            // duplex setting panels, Enabled shows the status panels, and a value that is neither
            // leaves the panels unchanged.
            if (cmbP2autonegotiation.SelectedIndex != -1)
            {
                if (cmbP2autonegotiation.SelectedValue.Equals((int)EnumAutoNegotiate.Disabled))
                {
                    P2speedstatusPanel.Visibility = Visibility.Collapsed;
                    P2duplexststusPanel.Visibility = Visibility.Collapsed;
                    P2speedsetPanel.Visibility = Visibility.Visible;
                    P2duplexsetPanel.Visibility = Visibility.Visible;
                }

                else if (cmbP2autonegotiation.SelectedValue.Equals((int)EnumAutoNegotiate.Enabled))
                {
                    P2speedstatusPanel.Visibility = Visibility.Visible;
                    P2duplexststusPanel.Visibility = Visibility.Visible;
                    P2speedsetPanel.Visibility = Visibility.Collapsed;
                    P2duplexsetPanel.Visibility = Visibility.Collapsed;
                }
            }
            if (isChanged == false) return;
            P2NegoEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Checks one address octet box when it loses focus and updates its paired "!" label, the
        /// box's foreground, its tooltips and fieldsInError. Text that parses with Convert.ToInt16
        /// and lies in 0 to 255 passes. For example, "255" clears the mark and "256" or "-1" sets
        /// it. "40000" exceeds the Int16 range and "1a" does not parse; both throw and reach the
        /// catch block.
        /// </summary>
        private void LostFocus(Label labelName, TextBox textboxName)
        {
            try
            {
                // The label and colour are reset first, so a box that was flagged earlier loses
                // the mark if its new text passes.
                labelName.Visibility = Visibility.Collapsed;
                textboxName.Foreground = Brushes.Black;
                if (textboxName.Text != "")
                {
                    // The text is converted twice, once for each bound. If the text cannot be
                    // converted, the first call throws before either comparison runs.
                    if (Convert.ToInt16(textboxName.Text) > 255 || Convert.ToInt16(textboxName.Text) < 0)
                    {
                        labelName.Visibility = Visibility.Visible;
                        labelName.Content = "!";
                        labelName.ToolTip = Controller.Device.ResourceProvider.GetString("res_IPmaxvalue");
                        textboxName.Foreground = Brushes.Red;
                        // Each field is marked on its own, so a valid entry clears only its own
                        // mark.
                        fieldsInError.Add(textboxName);
                    }
                    else
                    {
                        // Removing a valid box from fieldsInError clears only that box's entry;
                        // other flagged octets keep theirs.
                        fieldsInError.Remove(textboxName);
                        labelName.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // An empty box counts as an error. It gets the "!" label and the IP validation
                    // tooltip but keeps the black foreground set above.
                    labelName.Visibility = Visibility.Visible;
                    labelName.Content = "!";
                    labelName.ToolTip = Controller.Device.ResourceProvider.GetString("res_IPValidError");
                    textboxName.ToolTip = Controller.Device.ResourceProvider.GetString("res_IPValidError");
                    fieldsInError.Add(textboxName);
                }
            }
            catch (Exception ee)
            {
                // A parse or overflow failure is flagged like an out-of-range value. The exception
                // message becomes the tooltip of both the label and the box, and the stack trace
                // is logged to file with the box name.
                labelName.Visibility = Visibility.Visible;
                labelName.Content = "!";
                labelName.ToolTip = ee.Message;
                textboxName.ToolTip = ee.Message;
                textboxName.Foreground = Brushes.Red;
                fieldsInError.Add(textboxName);
                _Log.Error("LostFocus ::  Error  textbox name - " + textboxName.Name + ee.StackTrace, LogType.FileOnly);
            }
        }
        /// <summary>
        /// Each lost-focus handler from here down to the DNS 2 boxes passes one fixed label and box
        /// pair to LostFocus. This first group covers the four host address octets.
        /// </summary>
        private void UIElement_OnLostFocus1(object sender, RoutedEventArgs e)
        {
            LostFocus(lblHostIP1, txtHostIP1);
        }

        private void UIElement_OnLostFocus2(object sender, RoutedEventArgs e)
        {
            LostFocus(lblHostIP2, txtHostIP2);
        }

        private void UIElement_OnLostFocus3(object sender, RoutedEventArgs e)
        {
            LostFocus(lblHostIP3, txtHostIP3);
        }

        private void UIElement_OnLostFocus4(object sender, RoutedEventArgs e)
        {
            LostFocus(lblHostIP4, txtHostIP4);
        }

        /// <summary>
        /// Subnet mask octets, each checked with the same 0 to 255 rule.
        /// </summary>
        private void txtSubnetIP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblSubnetIP1, txtSubnetIP1);
        }

        private void txtSubnetIP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblSubnetIP2, txtSubnetIP2);
        }

        private void txtSubnetIP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblSubnetIP3, txtSubnetIP3);
        }

        private void txtSubnetIP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblSubnetIP4, txtSubnetIP4);
        }

        /// <summary>
        /// Gateway octets. These boxes also run ApplyGatewayRules on every key press through the
        /// KeyDown handlers below.
        /// </summary>
        private void txtgatewayIP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblgatewayIP1, txtgatewayIP1);
        }

        private void txtgatewayIP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblgatewayIP2, txtgatewayIP2);
        }

        private void txtgatewayIP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblgatewayIP3, txtgatewayIP3);
        }

        private void txtgatewayIP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblgatewayIP4, txtgatewayIP4);
        }

        /// <summary>
        /// First NTP server octets.
        /// </summary>
        private void txtNTPServer1IP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer1IP1, txtNTPServer1IP1);
        }

        private void txtNTPServer1IP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer1IP2, txtNTPServer1IP2);
        }

        private void txtNTPServer1IP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer1IP3, txtNTPServer1IP3);
        }

        private void txtNTPServer1IP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer1IP4, txtNTPServer1IP4);
        }

        /// <summary>
        /// Second NTP server octets.
        /// </summary>
        private void txtNTPServer2IP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer2IP1, txtNTPServer2IP1);
        }

        private void txtNTPServer2IP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer2IP2, txtNTPServer2IP2);
        }

        private void txtNTPServer2IP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer2IP3, txtNTPServer2IP3);
        }

        private void txtNTPServer2IP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblNTPServer2IP4, txtNTPServer2IP4);
        }



        /// <summary>
        /// First DNS server octets.
        /// </summary>
        private void txtDNS1IP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS1IP1, txtDNS1IP1);
        }

        private void txtDNS1IP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS1IP2, txtDNS1IP2);
        }

        private void txtDNS1IP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS1IP3, txtDNS1IP3);
        }

        private void txtDNS1IP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS1IP4, txtDNS1IP4);
        }

        /// <summary>
        /// Second DNS server octets; this group ends the octet lost-focus handlers.
        /// </summary>
        private void txtDNS2IP1_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS2IP1, txtDNS2IP1);
        }

        private void txtDNS2IP2_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS2IP2, txtDNS2IP2);
        }

        private void txtDNS2IP3_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS2IP3, txtDNS2IP3);
        }

        private void txtDNS2IP4_LostFocus(object sender, RoutedEventArgs e)
        {
            LostFocus(lblDNS2IP4, txtDNS2IP4);
        }

        /// <summary>
        /// Checks the session timeout with Convert.ToInt64 and accepts only 1 to 99999. "0" and
        /// "100000" are flagged, "30" passes, and "abc" or a number too large for Int64 throws into
        /// the catch block. Each failure adds the box to fieldsInError and turns it red; a valid
        /// entry removes it.
        /// </summary>
        private void TxtSessiontimeout_OnLostFocus(object sender, RoutedEventArgs e)
        {
            try
            {

                lblSessiontimeoutWarning.Visibility = Visibility.Collapsed;
                txtSessiontimeout.Foreground = Brushes.Black;
                if (txtSessiontimeout.Text != "")
                {
                    // As in LostFocus, the text is converted once per bound, so text that cannot
                    // be converted throws on the first call.
                    if (Convert.ToInt64(txtSessiontimeout.Text) > 99999 || Convert.ToInt64(txtSessiontimeout.Text) < 1)
                    {
                        lblSessiontimeoutWarning.Visibility = Visibility.Visible;
                        lblSessiontimeoutWarning.Content = "!";
                        lblSessiontimeoutWarning.ToolTip = Controller.Device.ResourceProvider.GetString("res_SessionTimeoutRange");
                        txtSessiontimeout.Foreground = Brushes.Red;
                        fieldsInError.Add(txtSessiontimeout);
                    }
                    else
                    {
                        fieldsInError.Remove(txtSessiontimeout);
                        lblSessiontimeoutWarning.Visibility = Visibility.Collapsed;
                    }
                }
                else
                {
                    // An empty timeout is flagged red, but unlike the range case the tooltip is
                    // not set here.
                    lblSessiontimeoutWarning.Visibility = Visibility.Visible;
                    lblSessiontimeoutWarning.Content = "!";
                    txtSessiontimeout.Foreground = Brushes.Red;
                    fieldsInError.Add(txtSessiontimeout);
                }

            }
            catch (Exception ee)
            {
                // A conversion failure shows the "!" label and red text without changing the
                // tooltip, and logs the stack trace to file.
                lblSessiontimeoutWarning.Visibility = Visibility.Visible;
                lblSessiontimeoutWarning.Content = "!";
                txtSessiontimeout.Foreground = Brushes.Red;
                fieldsInError.Add(txtSessiontimeout);
                _Log.Error("Sessiontimeout error " + ee.StackTrace, LogType.FileOnly);
            }


        }

        /// <summary>
        /// The web server marker is shown only after isChanged has become true, so a selection set
        /// in code before that leaves it hidden.
        /// </summary>
        private void cmbAccess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            WeserverEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// This marker is not gated by isChanged: any key pressed in the box shows it, including
        /// keys that do not change the text.
        /// </summary>
        private void txtSessiontimeout_KeyDown(object sender, KeyEventArgs e)
        {
            SessionEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Opening the access combo's dropdown sets isChanged to true. Once set, every gated
        /// SelectionChanged handler here shows its marker on any later selection change, whether
        /// the change comes from the user or from code.
        /// </summary>
        private void cmbAccess_DropDownOpened(object sender, EventArgs e)
        {
            isChanged = true;
        }

        /// <summary>
        /// The EtherNet/IP, PROFINET, Modbus TCP and IEEE format combos follow the same isChanged
        /// gate as cmbAccess.
        /// </summary>
        private void cmbEthernetIPAccess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            EthernetEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbProfinetAccess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            ProfinetEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbModbusTCPAccess_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            ModbusEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbIEEEFormat_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            IEEEEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The port speed and duplex setting combos use the same gate. Each one shows only its own
        /// marker, and the panel visibility set by the autonegotiation handlers is left alone.
        /// </summary>
        private void cmbP1speedset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            P1speedEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbP1duplexset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            P1duplexEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbP2speedset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            P2speedEditIcon.Visibility = Visibility.Visible;
        }

        private void cmbP2duplexset_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (isChanged == false) return;
            P2duplexEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Octet key handlers show their marker on any key press, with no isChanged check and no
        /// validation. Validation happens only on lost focus.
        /// </summary>
        private void txtHostIP1_KeyDown(object sender, KeyEventArgs e)
        {
            Host1EditIcon.Visibility = Visibility.Visible;
        }

        private void txtHostIP2_KeyDown(object sender, KeyEventArgs e)
        {
            Host2EditIcon.Visibility = Visibility.Visible;
        }

        private void txtHostIP3_KeyDown(object sender, KeyEventArgs e)
        {
            Host3EditIcon.Visibility = Visibility.Visible;
        }

        private void txtHostIP4_KeyDown(object sender, KeyEventArgs e)
        {
            Host4EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Subnet octet markers, one per box, set the same way as the host markers.
        /// </summary>
        private void txtSubnetIP1_KeyDown(object sender, KeyEventArgs e)
        {
            sub1EditIcon.Visibility = Visibility.Visible;
        }

        private void txtSubnetIP2_KeyDown(object sender, KeyEventArgs e)
        {
            sub2EditIcon.Visibility = Visibility.Visible;
        }

        private void txtSubnetIP3_KeyDown(object sender, KeyEventArgs e)
        {
            sub3EditIcon.Visibility = Visibility.Visible;
        }

        private void txtSubnetIP4_KeyDown(object sender, KeyEventArgs e)
        {
            sub4EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The edit icon is set before ApplyGatewayRules runs, so it stays visible if that call
        /// throws. Any exception marks the first gateway octet red and records it in error instead
        /// of propagating out of the key handler.
        /// </summary>
        private void txtgatewayIP1_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                gate1EditIcon.Visibility = Visibility.Visible;
                ApplyGatewayRules();
            }
            catch (Exception ee)
            {
                lblgatewayIP1.Visibility = Visibility.Visible;
                lblgatewayIP1.Content = "!";
                txtgatewayIP1.Foreground = Brushes.Red;
                fieldsInError.Add(txtgatewayIP1);
                _Log.Error("gatewayIP1 Error " + ee.StackTrace, LogType.FileOnly);
            }
        }

        /// <summary>
        /// Same pattern as the first gateway octet, but a failure flags the second octet's label
        /// and box.
        /// </summary>
        private void txtgatewayIP2_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                gate2EditIcon.Visibility = Visibility.Visible;
                ApplyGatewayRules();
            }
            catch (Exception ee)
            {
                lblgatewayIP2.Visibility = Visibility.Visible;
                lblgatewayIP2.Content = "!";
                txtgatewayIP2.Foreground = Brushes.Red;
                fieldsInError.Add(txtgatewayIP2);
                _Log.Error("gatewayIP2 Error " + ee.StackTrace, LogType.FileOnly);
            }
        }

        /// <summary>
        /// Same pattern, flagging the third gateway octet on failure.
        /// </summary>
        private void txtgatewayIP3_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                gate3EditIcon.Visibility = Visibility.Visible;
                ApplyGatewayRules();
            }
            catch (Exception ee)
            {
                lblgatewayIP3.Visibility = Visibility.Visible;
                lblgatewayIP3.Content = "!";
                txtgatewayIP3.Foreground = Brushes.Red;
                fieldsInError.Add(txtgatewayIP3);
                _Log.Error("gatewayIP3 Error " + ee.StackTrace, LogType.FileOnly);
            }
        }

        /// <summary>
        /// Same pattern, flagging the fourth gateway octet on failure. Because KeyDown is raised
        /// before the typed character reaches the box, the text seen during this call does not yet
        /// include the pressed key.
        /// </summary>
        private void txtgatewayIP4_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                gate4EditIcon.Visibility = Visibility.Visible;
                ApplyGatewayRules();
            }
            catch (Exception ee)
            {
                lblgatewayIP4.Visibility = Visibility.Visible;
                lblgatewayIP4.Content = "!";
                txtgatewayIP4.Foreground = Brushes.Red;
                fieldsInError.Add(txtgatewayIP4);
                _Log.Error("gatewayIP4 Error " + ee.StackTrace, LogType.FileOnly);
            }
        }

        /// <summary>
        /// First NTP server octet markers, one per box.
        /// </summary>
        private void txtNTPServer1IP1_KeyDown(object sender, KeyEventArgs e)
        {
            ntp11EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer1IP2_KeyDown(object sender, KeyEventArgs e)
        {
            ntp12EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer1IP3_KeyDown(object sender, KeyEventArgs e)
        {
            ntp13EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer1IP4_KeyDown(object sender, KeyEventArgs e)
        {
            ntp14EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Second NTP server octet markers. Each handler sets only the marker that matches its own
        /// box.
        /// </summary>
        private void txtNTPServer2IP2_KeyDown(object sender, KeyEventArgs e)
        {
            ntp22EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer2IP1_KeyDown(object sender, KeyEventArgs e)
        {
            ntp21EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer2IP3_KeyDown(object sender, KeyEventArgs e)
        {
            ntp23EditIcon.Visibility = Visibility.Visible;
        }

        private void txtNTPServer2IP4_KeyDown(object sender, KeyEventArgs e)
        {
            ntp24EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The domain and host name boxes have no lost-focus check here; a key press only shows
        /// their marker.
        /// </summary>
        private void txtDomainame_KeyDown(object sender, KeyEventArgs e)
        {
            DomainEditIcon.Visibility = Visibility.Visible;
        }

        private void txtHostname_KeyDown(object sender, KeyEventArgs e)
        {
            HostNameEditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// First DNS server octet markers.
        /// </summary>
        private void txtDNS1IP1_KeyDown(object sender, KeyEventArgs e)
        {
            Dns11EditIcon.Visibility = Visibility.Visible;
        }

        private void txtDNS1IP2_KeyDown(object sender, KeyEventArgs e)
        {
            Dns12EditIcon.Visibility = Visibility.Visible;
        }

        private void txtDNS1IP3_KeyDown(object sender, KeyEventArgs e)
        {
            Dns13EditIcon.Visibility = Visibility.Visible;
        }

        private void txtDNS1IP4_KeyDown(object sender, KeyEventArgs e)
        {
            Dns14EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Second DNS server octet markers.
        /// </summary>
        private void txtDNS2IP1_KeyDown(object sender, KeyEventArgs e)
        {
            Dns21EditIcon.Visibility = Visibility.Visible;
        }

        private void txtDNS2IP2_KeyDown(object sender, KeyEventArgs e)
        {
            Dns22EditIcon.Visibility = Visibility.Visible;
        }

        private void txtDNS2IP3_KeyDown(object sender, KeyEventArgs e)
        {
            Dns23EditIcon.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// The last octet marker. Like all KeyDown markers, it stays visible until HideEditIcon
        /// collapses it.
        /// </summary>
        private void txtDNS2IP4_KeyDown(object sender, KeyEventArgs e)
        {
            Dns24EditIcon.Visibility = Visibility.Visible;
        }

    }
}
