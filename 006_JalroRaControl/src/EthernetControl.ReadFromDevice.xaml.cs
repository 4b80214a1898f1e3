/*
 * Turns one batch of device read results into the state of the Ethernet settings form and the
 * pending write values. ReadFromDevice first scans every result for bad status. From that scan it
 * builds one error text and one dialog title, and it marks whether any addressing or naming
 * parameter failed. It then looks each parameter up by name and copies its value into a text box
 * or combo box, and for settable parameters also into writeParameters. A failed addressing or
 * naming parameter blanks all thirty address, host and domain fields, while other missing values
 * leave their controls as they were. It then reports success or shows one OK/Ignore dialog,
 * re-enables the form and, whenever the controller, its device and the list are all present,
 * starts the cyclic device status timer.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Resources;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;
using System.Windows.Threading;
using System.Collections.ObjectModel;

namespace JalroRa.Control
{
    /// <summary>
    /// Interaction logic for EthernetControl.xaml
    /// </summary>
    public partial class EthernetControl : DataControl
    {
        #region Private Methods

        /// <summary>
        /// Must run on the WPF dispatcher thread, because it sets label, button, text box and combo
        /// box properties directly. The work happens in two passes over the same list. The first
        /// pass checks the status of every result. The second pass looks up each known parameter
        /// name with Find. Because of this order, the error text and the blanking flag are final
        /// before any field is filled.
        /// </summary>
        private void ReadFromDevice(DpiList<ReadResult> readResponse)
        {
            // Without a controller or device the method returns before anything is touched,
            // including the device status timer at the end.
            if (Controller == null || Controller.Device == null) return;
            // A null response is only logged. No field, label or button changes, and the status
            // timer is not restarted, because the timer start sits inside the else branch below.
            if (readResponse == null)
            {
                _Log.Error("ReadFromDevice : ReadAsync or ReadAsync.ResultCollection is Null.");
            }
            else
            {

                // An empty but non-null response skips all field handling and falls straight
                // through to the timer start at the end of the else branch.
                if (readResponse.Count > 0)
                {
                    // Cleared for every non-empty response, so blanking caused by an earlier read
                    // does not carry over. An empty response leaves the previous value in place.
                    isInternetLayerResponseRecieved = false;
                    #region Read operation
                    // isFail tracks failures that count as a real read error. It stays false for a
                    // lone internet-layer failure, which is reported through
                    // isInternetLayerResponseRecieved instead. The two flags together decide below
                    // whether the dialog appears and whether the read counts as a success.
                    bool isFail = false;
                    // error collects the dialog text across the whole loop. It is shown only if
                    // isFail or isInternetLayerResponseRecieved ends up true, so text built for a
                    // clean read is never displayed.
                    string error = string.Empty;
                    // Default dialog title. A bad result without diagnostics replaces it with the
                    // communication-lost title, and nothing in this call switches it back, even
                    // when later results carry diagnostics.
                    string header = Device.ResourceProvider.GetString("res_ErrorResponseMsg");

                    foreach (ReadResult result in readResponse)
                    {
                        // Check if the read value is good or bad.
                        if (result.IsStatusBad() && result.DiagnosticInfo == null)
                        {
                            // A bad status with no DiagnosticInfo is treated as a lost connection.
                            // error is overwritten, not appended, so text gathered from earlier
                            // results is dropped. Failures after this one append to the new text
                            // because isFail is now true.
                            error = Device.ResourceProvider.GetString("res_CloseReopenUIP");
                            header = Device.ResourceProvider.GetString("res_CommunicationLostMsg");
                            _Log.Error("Ethernet UIP - Communication Lost");
                            // This label text lasts only until the final status step. That step
                            // replaces it with the partial-read message, or with the load-failed
                            // message if an exception occurs during the assignments.
                            lblStatus.Content = error;
                            lblStatus.Visibility = Visibility.Visible;
                            // This branch leaves btnSendToDevice and grpEthernet as they were,
                            // unlike the diagnostic branch. They are enabled later in both the end
                            // of the try block and its catch.
                            pbIndicator.Visibility = Visibility.Hidden;
                            isFail = true;
                            isUploadSuccess = false;
                        }
                        else if (result.IsStatusBad() && result.DiagnosticInfo != null)
                        {
                            // Each failing parameter is logged here with its name and device error
                            // text. The dialog text built below may later be overwritten, so the
                            // log is the only place where every failure is sure to appear.
                            _Log.Error("Ethernet UIP " + result.Name + "," + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text);
                            // These are the same thirty names whose controls are blanked in the
                            // assignment pass. They cover four parts each of host, subnet,
                            // gateway, two NTP servers and two DNS servers, plus hostName and
                            // domainName. The names are matched with exact, case-sensitive string
                            // equality, so a name differing only in case does not count.
                            bool isInternetLayerParam = result.Name == "hostAddress1" || result.Name == "hostAddress2" || result.Name == "hostAddress3"
                                || result.Name == "hostAddress4" || result.Name == "subnetMask1" || result.Name == "subnetMask2"
                                || result.Name == "subnetMask3" || result.Name == "subnetMask4" || result.Name == "gatewayAddress1"
                                || result.Name == "gatewayAddress2" || result.Name == "gatewayAddress3" || result.Name == "gatewayAddress4"
                                || result.Name == "NTPServer1IPaddr1" || result.Name == "NTPServer1IPaddr2" || result.Name == "NTPServer1IPaddr3"
                                || result.Name == "NTPServer1IPaddr4" || result.Name == "NTPServer2IPaddr1" || result.Name == "NTPServer2IPaddr2"
                                || result.Name == "NTPServer2IPaddr3" || result.Name == "NTPServer2IPaddr4" || result.Name == "hostName"
                                || result.Name == "domainName" || result.Name == "DNS1IPaddress1" || result.Name == "DNS1IPaddress2" || result.Name == "DNS1IPaddress3"
                                || result.Name == "DNS1IPaddress4" || result.Name == "DNS2IPaddress1" || result.Name == "DNS2IPaddress2" || result.Name == "DNS2IPaddress3"
                                || result.Name == "DNS2IPaddress4";
                            // Any failed addressing or naming parameter blanks every address, host
                            // name and domain name field below, whether or not a failure came
                            // before it.
                            if (isInternetLayerParam)
                            {
                                // This flag is what makes every show-or-blank block below take its
                                // blank branch. It is cleared only at the start of the next
                                // non-empty read.
                                isInternetLayerResponseRecieved = true;
                                // isHostIPResponseRecieved is only ever set to true in this
                                // method. Nothing here clears it.
                                isHostIPResponseRecieved = true;
                            }
                            // Once a failure has been recorded, later failures are appended after
                            // ";" so the dialog lists them all. An internet-layer failure that
                            // comes after a real failure is appended like any other.
                            if (isFail)
                            {
                                // Example: port1Speed fails first with device text E2, then
                                // subnetMask2 fails with text E1. error becomes the read-failed
                                // message for port1Speed with E2, followed by ";", the parameter
                                // label, "subnetMask2, ", the error label and E1.
                                error = error + ";" + Device.ResourceProvider.GetString("res_param") + result.Name + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                                isFail = true;
                            }
                            else
                            {
                                // When one of these addressing or naming parameters fails and no
                                // failure came before it, the failure is not counted in isFail.
                                // Instead a "parameter not available" message is shown.
                                if (isInternetLayerParam)
                                {
                                    // This text is assigned, not appended. A second internet-layer
                                    // failure rewrites the same text. A later non-internet
                                    // failure, still with isFail false, overwrites it with its own
                                    // read-failed message, so the not-available text then no
                                    // longer reaches the dialog.
                                    error = Device.ResourceProvider.GetString("res_Error") + " " + Device.ResourceProvider.GetString("res_parameterNotavailable1") + "\n" + Device.ResourceProvider.GetString("res_parameterNotavailable2");
                                }
                                else
                                {
                                    // This is the first counted failure, so it starts error fresh.
                                    // Any not-available text left by an earlier internet-layer
                                    // failure is replaced here, and later failures append after
                                    // this message.
                                    error = Device.ResourceProvider.GetString("res_ReadFailedMsg") + result.Name + ", " + Device.ResourceProvider.GetString("res_Error") + result.DiagnosticInfo.ErrorText.Text;
                                    isFail = true;
                                }
                            }
                            // Each diagnostic failure hides the progress bar and re-enables
                            // sending and the settings group immediately, even though the
                            // assignment pass still runs afterwards.
                            pbIndicator.Visibility = Visibility.Hidden;
                            btnSendToDevice.IsEnabled = true;
                            grpEthernet.IsEnabled = true;
                            // Every bad result sets isFail or the internet-layer flag, so the
                            // success branch at the end cannot run. isUploadSuccess therefore
                            // stays false for this read once any failure is seen.
                            isUploadSuccess = false;

                        }
                    }
                    // Any exception while copying values jumps to the catch below. Examples are
                    // Convert.ToInt32 on a non-numeric value, or First() when a value has no
                    // matching combo entry. Fields after that point keep their previous content,
                    // and no error dialog is shown for this read.
                    try
                    {
                        //Assignment of values
                        ReadResult protocallayerselection = readResponse.Find(R => R.Name.Equals("selectedMainProtocol"));
                        // The value is converted only when the result exists and its value is
                        // non-null. A missing or null selectedMainProtocol leaves the combo on its
                        // earlier selection.
                        if (protocallayerselection?.GetValue() != null)
                        {
                            // Convert.ToInt32 on the object from GetValue accepts numeric and
                            // numeric-string values. A value outside the int range throws
                            // OverflowException into the catch.
                            int val = Convert.ToInt32(protocallayerselection.GetValue());
                            // First() throws InvalidOperationException when no collection entry
                            // has this key, ending the whole assignment pass in the catch. If the
                            // pair is not one of the combo's items, IndexOf returns -1 and
                            // SelectedIndex -1 clears the selection.
                            cmbBaseProtocalStack.SelectedIndex = cmbBaseProtocalStack.Items.IndexOf(BaseProtocalStackCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "selectedMainProtocol");
                        }
                        // Starts at -1 so it cannot equal 1 if useDhcp is absent. It is only used
                        // inside the following block.
                        int dhcpvalue = -1;
                        ReadResult ethernetdhcpvalue = readResponse.Find(R => R.Name.Equals("useDhcp"));
                        if (ethernetdhcpvalue?.GetValue() != null)
                        {
                            dhcpvalue = Convert.ToInt32(ethernetdhcpvalue?.GetValue());
                            // The selection is set before writeParameters.Dhcp is stored, because
                            // that value is read back from SelectedIndex on the combo.
                            cmbDHCPClient.SelectedIndex = cmbDHCPClient.Items.IndexOf(DHCPClientCollection.Where(x => x.Key == dhcpvalue).First());
                            ApplyEnumcheck(dhcpvalue, "useDhcp");
                            // Unlike the other settings, Dhcp is stored as the combo position
                            // rather than the device value. The two match only when the selected
                            // entry's key equals its position in the list.
                            writeParameters.Dhcp = cmbDHCPClient.SelectedIndex;
                            // isDHCPEnabled is true only for device value 1, so any other value
                            // clears it. When useDhcp is missing or null, the flag keeps the value
                            // from an earlier read.
                            if (dhcpvalue == 1) isDHCPEnabled = true;
                            else isDHCPEnabled = false;
                        }
                        ReadResult hostip1 = readResponse.Find(R => R.Name.Equals("hostAddress1"));
                        // An address part is shown only when its result exists, its value is
                        // non-null and no internet-layer parameter failed. In every other case the
                        // box and the write value are both blanked, so addresses from an earlier
                        // read are never kept.
                        if (hostip1 != null && hostip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string hostip1value = hostip1.GetValue().ToString();
                            txtHostIP1.Text = hostip1value;
                            // writeParameters.Hostaddr1 gets the same string as the text box,
                            // keeping the pending write value in step with what the user sees.
                            writeParameters.Hostaddr1 = hostip1.GetValue().ToString();
                        }
                        else
                        {
                            // The field is blanked rather than left unchanged, so an absent
                            // hostAddress1, a null value and a failed read all look the same to
                            // the user.
                            txtHostIP1.Text = "";
                            writeParameters.Hostaddr1 = "";
                        }
                        ReadResult hostip2 = readResponse.Find(R => R.Name.Equals("hostAddress2"));
                        // Example: hostAddress3 fails with diagnostics while hostAddress2 reads
                        // back fine. The flag is already set from the first pass, so hostAddress2
                        // is still blanked here in both the box and writeParameters.
                        if (hostip2 != null && hostip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string hostip2value = hostip2.GetValue().ToString();
                            txtHostIP2.Text = hostip2value;
                            writeParameters.Hostaddr2 = hostip2.GetValue().ToString();
                        }
                        else
                        {
                            txtHostIP2.Text = "";
                            writeParameters.Hostaddr2 = "";
                        }

                        ReadResult hostip3 = readResponse.Find(R => R.Name.Equals("hostAddress3"));
                        if (hostip3 != null && hostip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string hostip3value = hostip3.GetValue().ToString();
                            txtHostIP3.Text = hostip3value;
                            writeParameters.Hostaddr3 = hostip3.GetValue().ToString();
                        }
                        else
                        {
                            txtHostIP3.Text = "";
                            writeParameters.Hostaddr3 = "";
                        }
                        ReadResult hostip4 = readResponse.Find(R => R.Name.Equals("hostAddress4"));
                        if (hostip4 != null && hostip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string hostip4value = hostip4.GetValue().ToString();
                            txtHostIP4.Text = hostip4value;
                            writeParameters.Hostaddr4 = hostip4.GetValue().ToString();
                        }
                        else
                        {
                            txtHostIP4.Text = "";
                            writeParameters.Hostaddr4 = "";
                        }
                        // Subnet mask parts use the same three-part condition and the same shared
                        // flag as the host address parts. A failure in any one group clears this
                        // group too.
                        ReadResult subip1 = readResponse.Find(R => R.Name.Equals("subnetMask1"));
                        if (subip1 != null && subip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string subip1value = subip1.GetValue().ToString();
                            txtSubnetIP1.Text = subip1value;
                            writeParameters.Subnetaddr1 = subip1.GetValue().ToString();
                        }
                        else
                        {
                            txtSubnetIP1.Text = "";
                            writeParameters.Subnetaddr1 = "";
                        }
                        ReadResult subip2 = readResponse.Find(R => R.Name.Equals("subnetMask2"));
                        if (subip2 != null && subip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string subip2value = subip2.GetValue().ToString();
                            txtSubnetIP2.Text = subip2value;
                            writeParameters.Subnetaddr2 = subip2.GetValue().ToString();
                        }
                        else
                        {
                            txtSubnetIP2.Text = "";
                            writeParameters.Subnetaddr2 = "";
                        }
                        ReadResult subip3 = readResponse.Find(R => R.Name.Equals("subnetMask3"));
                        if (subip3 != null && subip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string subip3value = subip3.GetValue().ToString();
                            txtSubnetIP3.Text = subip3value;
                            writeParameters.Subnetaddr3 = subip3.GetValue().ToString();
                        }
                        else
                        {
                            txtSubnetIP3.Text = "";
                            writeParameters.Subnetaddr3 = "";
                        }
                        ReadResult subip4 = readResponse.Find(R => R.Name.Equals("subnetMask4"));
                        if (subip4 != null && subip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string subip4value = subip4.GetValue().ToString();
                            txtSubnetIP4.Text = subip4value;
                            writeParameters.Subnetaddr4 = subip4.GetValue().ToString();
                        }
                        else
                        {
                            txtSubnetIP4.Text = "";
                            writeParameters.Subnetaddr4 = "";
                        }
                        ReadResult gatadd1 = readResponse.Find(R => R.Name.Equals("gatewayAddress1"));
                        // The gateway parts follow the same show-or-blank rule. ApplyGatewayRules
                        // runs at the end of the try block only after all four parts have been set
                        // or blanked here.
                        if (gatadd1 != null && gatadd1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string gatadd1value = gatadd1.GetValue().ToString();
                            txtgatewayIP1.Text = gatadd1value;
                            writeParameters.Gatewayaddr1 = gatadd1.GetValue().ToString();
                        }
                        else
                        {
                            txtgatewayIP1.Text = "";
                            writeParameters.Gatewayaddr1 = "";
                        }
                        ReadResult gatadd2 = readResponse.Find(R => R.Name.Equals("gatewayAddress2"));
                        if (gatadd2 != null && gatadd2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string gatadd2value = gatadd2.GetValue().ToString();
                            txtgatewayIP2.Text = gatadd2value;
                            writeParameters.Gatewayaddr2 = gatadd2.GetValue().ToString();
                        }
                        else
                        {
                            txtgatewayIP2.Text = "";
                            writeParameters.Gatewayaddr2 = "";
                        }
                        ReadResult gatadd3 = readResponse.Find(R => R.Name.Equals("gatewayAddress3"));
                        if (gatadd3 != null && gatadd3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string gatadd3value = gatadd3.GetValue().ToString();
                            txtgatewayIP3.Text = gatadd3value;
                            writeParameters.Gatewayaddr3 = gatadd3.GetValue().ToString();
                        }
                        else
                        {
                            txtgatewayIP3.Text = "";
                            writeParameters.Gatewayaddr3 = "";
                        }
                        ReadResult gatadd4 = readResponse.Find(R => R.Name.Equals("gatewayAddress4"));
                        if (gatadd4 != null && gatadd4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string gatadd4value = gatadd4.GetValue().ToString();
                            txtgatewayIP4.Text = gatadd4value;
                            writeParameters.Gatewayaddr4 = gatadd4.GetValue().ToString();
                        }
                        else
                        {
                            txtgatewayIP4.Text = "";
                            writeParameters.Gatewayaddr4 = "";
                        }
                        ReadResult ntp1ip1 = readResponse.Find(R => R.Name.Equals("NTPServer1IPaddr1"));
                        // The NTP server parts are in the failure list as well. A single failed
                        // host or subnet part therefore also clears both NTP servers in the form
                        // and in writeParameters.
                        if (ntp1ip1 != null && ntp1ip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp1ip1value = ntp1ip1.GetValue().ToString();
                            txtNTPServer1IP1.Text = ntp1ip1value;
                            writeParameters.Ntp1addr1 = ntp1ip1.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer1IP1.Text = "";
                            writeParameters.Ntp1addr1 = "";
                        }
                        ReadResult ntp1ip2 = readResponse.Find(R => R.Name.Equals("NTPServer1IPaddr2"));
                        if (ntp1ip2 != null && ntp1ip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp1ip2value = ntp1ip2.GetValue().ToString();
                            txtNTPServer1IP2.Text = ntp1ip2value;
                            writeParameters.Ntp1addr2 = ntp1ip2.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer1IP2.Text = "";
                            writeParameters.Ntp1addr2 = "";
                        }
                        ReadResult ntp1ip3 = readResponse.Find(R => R.Name.Equals("NTPServer1IPaddr3"));
                        if (ntp1ip3 != null && ntp1ip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp1ip3value = ntp1ip3.GetValue().ToString();
                            txtNTPServer1IP3.Text = ntp1ip3value;
                            writeParameters.Ntp1addr3 = ntp1ip3.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer1IP3.Text = "";
                            writeParameters.Ntp1addr3 = "";
                        }
                        ReadResult ntp1ip4 = readResponse.Find(R => R.Name.Equals("NTPServer1IPaddr4"));
                        if (ntp1ip4 != null && ntp1ip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp1ip4value = ntp1ip4.GetValue().ToString();
                            txtNTPServer1IP4.Text = ntp1ip4value;
                            writeParameters.Ntp1addr4 = ntp1ip4.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer1IP4.Text = "";
                            writeParameters.Ntp1addr4 = "";
                        }
                        ReadResult ntp2ip1 = readResponse.Find(R => R.Name.Equals("NTPServer2IPaddr1"));
                        if (ntp2ip1 != null && ntp2ip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp2ip1value = ntp2ip1.GetValue().ToString();
                            txtNTPServer2IP1.Text = ntp2ip1value;
                            writeParameters.Ntp2addr1 = ntp2ip1.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer2IP1.Text = "";
                            writeParameters.Ntp2addr1 = "";
                        }
                        ReadResult ntp2ip2 = readResponse.Find(R => R.Name.Equals("NTPServer2IPaddr2"));
                        if (ntp2ip2 != null && ntp2ip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp2ip2value = ntp2ip2.GetValue().ToString();
                            txtNTPServer2IP2.Text = ntp2ip2value;
                            writeParameters.Ntp2addr2 = ntp2ip2.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer2IP2.Text = "";
                            writeParameters.Ntp2addr2 = "";
                        }
                        ReadResult ntp2ip3 = readResponse.Find(R => R.Name.Equals("NTPServer2IPaddr3"));
                        if (ntp2ip3 != null && ntp2ip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp2ip3value = ntp2ip3.GetValue().ToString();
                            txtNTPServer2IP3.Text = ntp2ip3value;
                            writeParameters.Ntp2addr3 = ntp2ip3.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer2IP3.Text = "";
                            writeParameters.Ntp2addr3 = "";
                        }
                        ReadResult ntp2ip4 = readResponse.Find(R => R.Name.Equals("NTPServer2IPaddr4"));
                        if (ntp2ip4 != null && ntp2ip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string ntp2ip4value = ntp2ip4.GetValue().ToString();
                            txtNTPServer2IP4.Text = ntp2ip4value;
                            writeParameters.Ntp2addr4 = ntp2ip4.GetValue().ToString();
                        }
                        else
                        {
                            txtNTPServer2IP4.Text = "";
                            writeParameters.Ntp2addr4 = "";
                        }
                        ReadResult dns1ip1 = readResponse.Find(R => R.Name.Equals("DNS1IPaddress1"));
                        // The DNS result names use the DNS1IPaddressN and DNS2IPaddressN pattern,
                        // exactly as in the failure list. The blanking here depends only on the
                        // shared flag, not on which group failed.
                        if (dns1ip1 != null && dns1ip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns1ip1value = dns1ip1.GetValue().ToString();
                            txtDNS1IP1.Text = dns1ip1value;
                            writeParameters.DNS1addr1 = dns1ip1.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS1IP1.Text = "";
                            writeParameters.DNS1addr1 = "";
                        }
                        ReadResult dns1ip2 = readResponse.Find(R => R.Name.Equals("DNS1IPaddress2"));
                        if (dns1ip2 != null && dns1ip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns1ip2value = dns1ip2.GetValue().ToString();
                            txtDNS1IP2.Text = dns1ip2value;
                            writeParameters.DNS1addr2 = dns1ip2.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS1IP2.Text = "";
                            writeParameters.DNS1addr2 = "";
                        }
                        ReadResult dns1ip3 = readResponse.Find(R => R.Name.Equals("DNS1IPaddress3"));
                        if (dns1ip3 != null && dns1ip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns1ip3value = dns1ip3.GetValue().ToString();
                            txtDNS1IP3.Text = dns1ip3value;
                            writeParameters.DNS1addr3 = dns1ip3.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS1IP3.Text = "";
                            writeParameters.DNS1addr3 = "";
                        }
                        ReadResult dns1ip4 = readResponse.Find(R => R.Name.Equals("DNS1IPaddress4"));
                        if (dns1ip4 != null && dns1ip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns1ip4value = dns1ip4.GetValue().ToString();
                            txtDNS1IP4.Text = dns1ip4value;
                            writeParameters.DNS1addr4 = dns1ip4.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS1IP4.Text = "";
                            writeParameters.DNS1addr4 = "";
                        }
                        ReadResult dns2ip1 = readResponse.Find(R => R.Name.Equals("DNS2IPaddress1"));
                        if (dns2ip1 != null && dns2ip1.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns2ip1value = dns2ip1.GetValue().ToString();
                            txtDNS2IP1.Text = dns2ip1value;
                            writeParameters.DNS2addr1 = dns2ip1.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS2IP1.Text = "";
                            writeParameters.DNS2addr1 = "";
                        }
                        ReadResult dns2ip2 = readResponse.Find(R => R.Name.Equals("DNS2IPaddress2"));
                        if (dns2ip2 != null && dns2ip2.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns2ip2value = dns2ip2.GetValue().ToString();
                            txtDNS2IP2.Text = dns2ip2value;
                            writeParameters.DNS2addr2 = dns2ip2.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS2IP2.Text = "";
                            writeParameters.DNS2addr2 = "";
                        }
                        ReadResult dns2ip3 = readResponse.Find(R => R.Name.Equals("DNS2IPaddress3"));
                        if (dns2ip3 != null && dns2ip3.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns2ip3value = dns2ip3.GetValue().ToString();
                            txtDNS2IP3.Text = dns2ip3value;
                            writeParameters.DNS2addr3 = dns2ip3.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS2IP3.Text = "";
                            writeParameters.DNS2addr3 = "";
                        }
                        ReadResult dns2ip4 = readResponse.Find(R => R.Name.Equals("DNS2IPaddress4"));
                        if (dns2ip4 != null && dns2ip4.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string dns2ip4value = dns2ip4.GetValue().ToString();
                            txtDNS2IP4.Text = dns2ip4value;
                            writeParameters.DNS2addr4 = dns2ip4.GetValue().ToString();
                        }
                        else
                        {
                            txtDNS2IP4.Text = "";
                            writeParameters.DNS2addr4 = "";
                        }
                        // Web server access is not in the failure list. A failed or missing
                        // enableWebserver keeps the previous combo selection and write value
                        // instead of blanking them.
                        ReadResult enablewebserver = readResponse.Find(R => R.Name.Equals("enableWebserver"));
                        if (enablewebserver?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(enablewebserver.GetValue());
                            cmbAccess.SelectedIndex = cmbAccess.Items.IndexOf(WebserverAccessCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "enableWebserver");
                            // EnableWebserver is converted from the raw result rather than read
                            // from the combo. It therefore holds the device value even when
                            // IndexOf found no matching item and cleared the selection.
                            writeParameters.EnableWebserver = Convert.ToInt32(enablewebserver.GetValue());
                        }
                        ReadResult sessiontimeout = readResponse.Find(R => R.Name.Equals("webSessionTimeout"));
                        // The session timeout is copied as text into both the box and
                        // writeParameters without a numeric check here. It is not in the failure
                        // list, so an internet-layer failure leaves it in place.
                        if (sessiontimeout?.GetValue() != null)
                        {
                            string sessiontimeoutvalue = sessiontimeout.GetValue().ToString();
                            txtSessiontimeout.Text = sessiontimeoutvalue;
                            writeParameters.WebSessionTimeout = sessiontimeout.GetValue().ToString();
                        }
                        ReadResult hostname = readResponse.Find(R => R.Name.Equals("hostName"));
                        // Host name and domain name are in the failure list, so they are blanked
                        // together with the addresses whenever any of those thirty parameters
                        // failed.
                        if (hostname != null && hostname.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string hostnamevalue = hostname.GetValue().ToString();
                            // TrimEnd removes trailing whitespace only for display.
                            // writeParameters.HostName keeps the untrimmed string, so a value read
                            // as "ctrl  " shows as "ctrl" but is stored with its two trailing
                            // spaces.
                            txtHostname.Text = hostnamevalue.TrimEnd();
                            writeParameters.HostName = hostname.GetValue().ToString();
                        }
                        else
                        {
                            txtHostname.Text = "";
                            writeParameters.HostName = "";
                        }
                        ReadResult domainname = readResponse.Find(R => R.Name.Equals("domainName"));
                        if (domainname != null && domainname.GetValue() != null && !isInternetLayerResponseRecieved)
                        {
                            string domainnamevalue = domainname.GetValue().ToString();
                            // Same display-only trimming as the host name.
                            // writeParameters.DomainName keeps the value exactly as read.
                            txtDomainame.Text = domainnamevalue.TrimEnd();
                            writeParameters.DomainName = domainname.GetValue().ToString();
                        }
                        else
                        {
                            txtDomainame.Text = "";
                            writeParameters.DomainName = "";
                        }
                        ReadResult enableethip = readResponse.Find(R => R.Name.Equals("enableEthernetIp"));
                        if (enableethip?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(enableethip.GetValue());
                            cmbEthernetIPAccess.SelectedIndex = cmbEthernetIPAccess.Items.IndexOf(EthernetIpAccessCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "enableEthernetIp");
                            // The EtherNet/IP setting follows the combo pattern: selection by key,
                            // ApplyEnumcheck with the parameter name, then the raw device value
                            // into writeParameters.
                            writeParameters.EnableEthernetIP = Convert.ToInt32(enableethip.GetValue());
                        }
                        // The status and identity values from here on are display only. They reach
                        // text boxes but not writeParameters, and a missing value leaves its box
                        // unchanged rather than blank.
                        ReadResult devicestatus = readResponse.Find(R => R.Name.Equals("HMI_SER_IDX_tagFieldDeviceStatus"));
                        if (devicestatus?.GetValue() != null)
                        {
                            string devicestatusvalue = devicestatus.GetValue().ToString();
                            txtDevicestatus.Text = devicestatusvalue;
                        }
                        ReadResult vendorid = readResponse.Find(R => R.Name.Equals("vendorId"));
                        if (vendorid?.GetValue() != null)
                        {
                            string vendoridvalue = vendorid.GetValue().ToString();
                            txtVendorID.Text = vendoridvalue;
                        }
                        ReadResult productype = readResponse.Find(R => R.Name.Equals("productType"));
                        if (productype?.GetValue() != null)
                        {
                            string productypevalue = productype.GetValue().ToString();
                            txtProductype.Text = productypevalue;
                        }
                        ReadResult productname = readResponse.Find(R => R.Name.Equals("productName"));
                        if (productname?.GetValue() != null)
                        {
                            string productnamevalue = productname.GetValue().ToString();
                            txtProductname.Text = productnamevalue;
                        }
                        ReadResult productcode = readResponse.Find(R => R.Name.Equals("productCode"));
                        if (productcode?.GetValue() != null)
                        {
                            string productcodevalue = productcode.GetValue().ToString();
                            txtProductcode.Text = productcodevalue;
                        }
                        ReadResult productmajorrev = readResponse.Find(R => R.Name.Equals("majorRevision"));
                        if (productmajorrev?.GetValue() != null)
                        {
                            string productmajorrevvalue = productmajorrev.GetValue().ToString();
                            // Major and minor revision are shown in separate boxes, each as the
                            // plain ToString of its value, with no joining or formatting here.
                            txtProductmajorrev.Text = productmajorrevvalue;
                        }
                        ReadResult productminorrev = readResponse.Find(R => R.Name.Equals("minorRevision"));
                        if (productminorrev?.GetValue() != null)
                        {
                            string productminorrevvalue = productminorrev.GetValue().ToString();
                            txtProductminorrev.Text = productminorrevvalue;
                        }
                        ReadResult enablemodbustcp = readResponse.Find(R => R.Name.Equals("enableModbusTcp"));
                        if (enablemodbustcp?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(enablemodbustcp.GetValue());
                            cmbModbusTCPAccess.SelectedIndex = cmbModbusTCPAccess.Items.IndexOf(ModbusTCPAccessCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "enableModbusTcp");
                            // Modbus TCP access stores the device value into
                            // writeParameters.EnableModbus. The value is converted from the result
                            // again, not taken from the combo selection.
                            writeParameters.EnableModbus = Convert.ToInt32(enablemodbustcp.GetValue());
                        }
                        ReadResult ieeeformat = readResponse.Find(R => R.Name.Equals("modbusIEEEFormat"));
                        if (ieeeformat?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(ieeeformat.GetValue());
                            cmbIEEEFormat.SelectedIndex = cmbIEEEFormat.Items.IndexOf(IEEEFormatAccessCollection.Where(x => x.Key == val).First());
                            // The IEEE format setting sets the combo by key and stores the raw
                            // value in writeParameters.ModbusIEEE.
                            writeParameters.ModbusIEEE = Convert.ToInt32(ieeeformat.GetValue());
                        }
                        ReadResult chasisMAc = readResponse.Find(R => R.Name.Equals("HMIServices_chasisMACstr"));
                        if (chasisMAc?.GetValue() != null)
                        {
                            string chasisMAcvalue = chasisMAc.GetValue().ToString();
                            // The MAC address text is shown as the device returns it, with no
                            // formatting or validation.
                            txtChasisMACaddress.Text = chasisMAcvalue;
                        }
                        ReadResult port1autonego = readResponse.Find(R => R.Name.Equals("port1AutoNegotiate"));
                        if (port1autonego?.GetValue() != null)
                        {
                            // Every port setting uses one pattern: device value to combo selection
                            // by key, ApplyEnumcheck with the parameter name, then the raw value
                            // into writeParameters.
                            int val = Convert.ToInt32(port1autonego.GetValue());
                            cmbP1autonegotiation.SelectedIndex = cmbP1autonegotiation.Items.IndexOf(P1autonegotiationCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port1AutoNegotiate");
                            writeParameters.Port1Nego = Convert.ToInt32(port1autonego.GetValue());
                        }
                        ReadResult port1speed = readResponse.Find(R => R.Name.Equals("port1Speed"));
                        if (port1speed?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port1speed.GetValue());
                            cmbP1speedset.SelectedIndex = cmbP1speedset.Items.IndexOf(P1speedsetCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port1Speed");
                            writeParameters.Port1Speed = Convert.ToInt32(port1speed.GetValue());
                        }
                        ReadResult port1duplex = readResponse.Find(R => R.Name.Equals("port1DuplexMode"));
                        if (port1duplex?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port1duplex.GetValue());
                            cmbP1duplexset.SelectedIndex = cmbP1duplexset.Items.IndexOf(P1duplexsetCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port1DuplexMode");
                            writeParameters.Port1Duplex = Convert.ToInt32(port1duplex.GetValue());
                        }
                        // Speed and duplex status are read-only. They set the combo and run
                        // ApplyEnumcheck but write nothing to writeParameters.
                        ReadResult port1speedstatus = readResponse.Find(R => R.Name.Equals("port1SpeedStatus"));
                        if (port1speedstatus?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port1speedstatus.GetValue());
                            cmbP1speedstatus.SelectedIndex = cmbP1speedstatus.Items.IndexOf(P1speedstatusCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port1SpeedStatus");
                        }
                        ReadResult port1duplexstatus = readResponse.Find(R => R.Name.Equals("port1DuplexStatus"));
                        if (port1duplexstatus?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port1duplexstatus.GetValue());
                            cmbP1duplexstatus.SelectedIndex = cmbP1duplexstatus.Items.IndexOf(P1duplexstatusCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port1DuplexStatus");
                        }
                        ReadResult port2autonego = readResponse.Find(R => R.Name.Equals("port2AutoNegotiate"));
                        // Both autonegotiation lists are rebuilt only in this block, which runs
                        // when port2AutoNegotiate is present. A response with only
                        // port1AutoNegotiate keeps the existing lists.
                        if (port2autonego?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port2autonego.GetValue());
                            cmbP2autonegotiation.SelectedIndex = cmbP2autonegotiation.Items.IndexOf(P2autonegotiationCollection.Where(x => x.Key == val).First());
                            // ApplyEnumcheck runs on the port-2 value before the lists below are
                            // replaced.
                            ApplyEnumcheck(val, "port2AutoNegotiate");
                            //AutoNegotiate value for port1
                            int port1AutoNego = (int)cmbP1autonegotiation.SelectedValue;
                            // Both current values are captured before the lists are cleared,
                            // because clearing the bound collection empties the combo and drops
                            // its selection. The cast needs SelectedValue to be a boxed int. A
                            // null or other-typed value throws, and the outer catch handles it.
                            int port2AutoNego = (int)cmbP2autonegotiation.SelectedValue;
                            // Failure is offered as an option on both ports only when either port
                            // reports Failure. Otherwise the lists hold only Disabled and Enabled.
                            if (port2AutoNego == (int)EnumAutoNegotiate.Failure || port1AutoNego == (int)EnumAutoNegotiate.Failure)
                            {
                                // The old collection is cleared and then replaced by a new
                                // instance. The combo must therefore be pointed at the new one
                                // through ItemsSource, or it would stay bound to the emptied list.
                                P1autonegotiationCollection.Clear();
                                // Failure is listed first, so in this branch the positions are
                                // Failure 0, Disabled 1, Enabled 2. In the other branch they are
                                // Disabled 0 and Enabled 1.
                                P1autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                                {
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")
                                };
                                cmbP1autonegotiation.ItemsSource = P1autonegotiationCollection;
                                // The selection is looked up by key in the new list. First()
                                // throws into the outer catch if the captured value is not one of
                                // the three listed keys.
                                cmbP1autonegotiation.SelectedIndex = cmbP1autonegotiation.Items.IndexOf(P1autonegotiationCollection.Where(x => x.Key == port1AutoNego).First());
                                P2autonegotiationCollection.Clear();
                                P2autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                                {
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")
                                };
                                cmbP2autonegotiation.ItemsSource = P2autonegotiationCollection;
                                // Both ports get the same list shape in each branch, so a given
                                // position means the same setting on port 1 and port 2.
                                cmbP2autonegotiation.SelectedIndex = cmbP2autonegotiation.Items.IndexOf(P2autonegotiationCollection.Where(x => x.Key == port2AutoNego).First());
                            }
                            else
                            {
                                // In this branch neither port holds Failure, so both lists hold
                                // only Disabled and Enabled.
                                P1autonegotiationCollection.Clear();
                                P1autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                                {
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")
                                };
                                cmbP1autonegotiation.ItemsSource = P1autonegotiationCollection;
                                // Neither captured value is Failure in this branch, so First()
                                // finds an entry whenever the value is Disabled or Enabled. Any
                                // other value throws into the outer catch.
                                cmbP1autonegotiation.SelectedIndex = cmbP1autonegotiation.Items.IndexOf(P1autonegotiationCollection.Where(x => x.Key == port1AutoNego).First());
                                P2autonegotiationCollection.Clear();
                                P2autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                                {
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                    new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")
                                };
                                cmbP2autonegotiation.ItemsSource = P2autonegotiationCollection;
                                cmbP2autonegotiation.SelectedIndex = cmbP2autonegotiation.Items.IndexOf(P2autonegotiationCollection.Where(x => x.Key == port2AutoNego).First());
                            }
                            // Port1Nego is set again from the port-1 result found earlier, with
                            // the same value the port-1 block already stored. Port2Nego is stored
                            // only here, after both lists are rebuilt.
                            writeParameters.Port1Nego = Convert.ToInt32(port1autonego.GetValue());
                            writeParameters.Port2Nego = Convert.ToInt32(port2autonego.GetValue());

                        }
                        //End of AutoNegotiate


                        ReadResult port2speed = readResponse.Find(R => R.Name.Equals("port2Speed"));
                        if (port2speed?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port2speed.GetValue());
                            cmbP2speedset.SelectedIndex = cmbP2speedset.Items.IndexOf(P2speedsetCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port2Speed");
                            // Port 2 speed and duplex settings are selected and written like those
                            // of port 1. Their lists are not rebuilt.
                            writeParameters.Port2Speed = Convert.ToInt32(port2speed.GetValue());
                        }
                        ReadResult port2duplex = readResponse.Find(R => R.Name.Equals("port2DuplexMode"));
                        if (port2duplex?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port2duplex.GetValue());
                            cmbP2duplexset.SelectedIndex = cmbP2duplexset.Items.IndexOf(P2duplexsetCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port2DuplexMode");
                            writeParameters.Port2Duplex = Convert.ToInt32(port2duplex.GetValue());
                        }
                        ReadResult port2speedstatus = readResponse.Find(R => R.Name.Equals("port2SpeedStatus"));
                        if (port2speedstatus?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port2speedstatus.GetValue());
                            cmbP2speedstatus.SelectedIndex = cmbP2speedstatus.Items.IndexOf(P2speedstatusCollection.Where(x => x.Key == val).First());
                            // As with port 1, port 2 status values only drive the combo and
                            // ApplyEnumcheck and are not written back.
                            ApplyEnumcheck(val, "port2SpeedStatus");
                        }
                        ReadResult port2duplexstatus = readResponse.Find(R => R.Name.Equals("port2DuplexStatus"));
                        if (port2duplexstatus?.GetValue() != null)
                        {
                            int val = Convert.ToInt32(port2duplexstatus.GetValue());
                            cmbP2duplexstatus.SelectedIndex = cmbP2duplexstatus.Items.IndexOf(P2duplexstatusCollection.Where(x => x.Key == val).First());
                            ApplyEnumcheck(val, "port2DuplexStatus");
                        }
                        ReadResult tcpconnections = readResponse.Find(R => R.Name.Equals("ipStats"));
                        if (tcpconnections?.GetValue() != null)
                        {
                            string tcpconnectionsvalue = tcpconnections.GetValue().ToString();
                            // ipStats is shown as its ToString text with no conversion.
                            txtTCPconnections.Text = tcpconnectionsvalue;
                        }
                        // The traffic counters are converted with Convert.ToInt64 so that
                        // long-running counters above int.MaxValue are shown. The same holds for
                        // every counter below.
                        ReadResult p1received = readResponse.Find(R => R.Name.Equals("port1EthStatsHMI_1"));
                        if (p1received?.GetValue() != null)
                        {
                            // Convert.ToInt64 throws for a non-numeric string or a value outside
                            // the long range. The outer catch then ends the pass, leaving the
                            // remaining counters with their previous text.
                            string p1receivedvalue = Convert.ToInt64(p1received.GetValue()).ToString();
                            txtP1received.Text = p1receivedvalue;
                        }
                        ReadResult p1transmitted = readResponse.Find(R => R.Name.Equals("port1EthStatsHMI_2"));
                        if (p1transmitted?.GetValue() != null)
                        {
                            string p1transmittedvalue = Convert.ToInt64(p1transmitted.GetValue()).ToString();
                            txtP1transmitted.Text = p1transmittedvalue;
                        }
                        ReadResult p1receiveerror = readResponse.Find(R => R.Name.Equals("port1EthStatsHMI_3"));
                        if (p1receiveerror?.GetValue() != null)
                        {
                            string p1receiveerrorvalue = Convert.ToInt64(p1receiveerror.GetValue()).ToString();
                            txtP1receiveerrors.Text = p1receiveerrorvalue;
                        }
                        ReadResult p1transmittedcollisions = readResponse.Find(R => R.Name.Equals("port1EthStatsHMI_4"));
                        if (p1transmittedcollisions?.GetValue() != null)
                        {
                            string p1transmittedcollisionsvalue = Convert.ToInt64(p1transmittedcollisions.GetValue()).ToString();
                            txtP1transmcollisions.Text = p1transmittedcollisionsvalue;
                        }
                        // Port 2 counters use the same suffixes _1 to _4 as port 1. They map to
                        // received, transmitted, receive errors and transmit collisions in that
                        // order.
                        ReadResult p2received = readResponse.Find(R => R.Name.Equals("port2EthStatsHMI_1"));
                        if (p2received?.GetValue() != null)
                        {
                            string p2receivedvalue = Convert.ToInt64(p2received.GetValue()).ToString();
                            txtP2received.Text = p2receivedvalue;
                        }
                        ReadResult p2transmitted = readResponse.Find(R => R.Name.Equals("port2EthStatsHMI_2"));
                        if (p2transmitted?.GetValue() != null)
                        {
                            string p2transmittedvalue = Convert.ToInt64(p2transmitted.GetValue()).ToString();
                            txtP2transmitted.Text = p2transmittedvalue;
                        }
                        ReadResult p2receiveerror = readResponse.Find(R => R.Name.Equals("port2EthStatsHMI_3"));
                        if (p2receiveerror?.GetValue() != null)
                        {
                            string p2receiveerrorvalue = Convert.ToInt64(p2receiveerror.GetValue()).ToString();
                            txtP2receiveerrors.Text = p2receiveerrorvalue;
                        }
                        ReadResult p2transmittedcollisions = readResponse.Find(R => R.Name.Equals("port2EthStatsHMI_4"));
                        if (p2transmittedcollisions?.GetValue() != null)
                        {
                            string p2transmittedcollisionsvalue = Convert.ToInt64(p2transmittedcollisions.GetValue()).ToString();
                            txtP2transmcollisions.Text = p2transmittedcollisionsvalue;
                        }
                        // The dialog path is taken for a counted failure, or for a failed
                        // addressing parameter alone. In the second case error holds the
                        // not-available text.
                        if (isFail || isInternetLayerResponseRecieved)
                        {
                            try
                            {
                                // This prevents stacked dialogs when reads arrive while a message
                                // is still open. The flag is cleared only when the user picks
                                // Ignore. After OK it stays set, so later reads show no further
                                // dialog.
                                // The status shows partial read failure whether or not a
                                // dialog was shown.
                                lblStatus.Content = Device.ResourceProvider.GetString("res_partialReadFailedMsg");
                                if (!isErrorMessageShown)
                                {
                                    isErrorMessageShown = true;
                                    // The dialog shows the error text built during the scan, under
                                    // either the error-response title or the communication-lost
                                    // title, with OK and Ignore buttons.
                                    ralnoDex.Core.Common.MessageBoxResult messageBoxResult = Device.ShowMessageBox(error, header, MessageButtons.OKIgnore, MessageType.Info, ralnoDex.Core.Common.MessageBoxResult.Ignore);
                                    if (messageBoxResult == ralnoDex.Core.Common.MessageBoxResult.Ignore)
                                        isErrorMessageShown = false;
                                }
                            }
                            catch (Exception e)
                            {
                                // If showing the dialog throws, the status still reads partial
                                // read failure and the stack trace is logged. isErrorMessageShown
                                // was set just before the call and stays set, so later reads show
                                // no dialog.
                                lblStatus.Content = Device.ResourceProvider.GetString("res_partialReadFailedMsg");
                                _Log.Error("UploadEthernetParamaterValues" + e.StackTrace);
                            }


                        }
                        else
                        {
                            // isUploadSuccess becomes true only here, when no result had bad
                            // status and the assignment pass finished without an exception.
                            isUploadSuccess = true;
                            // reReadParameters selects the re-read success text once and is then
                            // cleared, so the next clean read shows the normal success text.
                            if (reReadParameters)
                            {
                                lblStatus.Content = Device.ResourceProvider.GetString("res_paraRereadSuccess");
                                reReadParameters = false;
                            }
                            else
                                lblStatus.Content = Device.ResourceProvider.GetString("res_parareadSuccess");
                        }
                        // These steps run after both the failure path and the success path. The
                        // whole form is re-enabled even when only the communication-lost branch
                        // fired in the scan.
                        lblStatus.Visibility = Visibility.Visible;
                        pbIndicator.Visibility = Visibility.Hidden;
                        btnSendToDevice.IsEnabled = true;
                        btnResetcredentials.IsEnabled = true;
                        grpEthernet.IsEnabled = true;
                        // Runs last in the try block, after every field, every writeParameters
                        // value and isDHCPEnabled have been refreshed from this response. An
                        // exception here goes to the catch like any load failure.
                        ApplyGatewayRules();
                    }
                    catch (Exception ex)
                    {
                        // On any exception the label shows the load failure with the exception
                        // message, and the form is re-enabled so the user can retry.
                        // isUploadSuccess is set false. Fields assigned before the exception keep
                        // their new values.
                        _Log.Error("Load : ReadAsync or ReadAsync.ResultCollection is Null." + ex.StackTrace);
                        lblStatus.Content = Device.ResourceProvider.GetString("res_UnabletoLoad") + ex.Message;
                        lblStatus.Visibility = Visibility.Visible;
                        pbIndicator.Visibility = Visibility.Hidden;
                        btnSendToDevice.IsEnabled = true;
                        btnResetcredentials.IsEnabled = true;
                        grpEthernet.IsEnabled = true;
                        isUploadSuccess = false;
                    }
                }
                #endregion
                //enable the timer for retrieving device status
                _deviceStatusRead = true;
                // _deviceStatusRead is set just before the timer starts. Both run after failures
                // too, so cyclic status reads resume after every non-null response, whether it was
                // empty, partly failed or interrupted by an exception.
                _DeviceStatusCyclicTimer.Start();
            }
        }
        #endregion


    }
}
