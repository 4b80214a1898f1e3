/*
 * Reads the Ethernet parameters from the device into this control, and decides whether the
 * host-name and domain-name panels are shown based on the gateway, subnet and host address boxes.
 * The upload first puts the control into a reading state on the UI thread. It then builds a list
 * of named device parameters and starts an asynchronous read in offline mode. The read callback
 * passes the results to ReadFromDevice on the UI thread. The gateway rules read the twelve octet
 * text boxes directly, so they only reflect what is currently typed or filled in.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Concurrent;
using ralnoDex.Core;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace JalroRa.Control
{
    public partial class EthernetControl : DataControl
    {
        #region Private Methods
        /// <summary>
        ///  This method uploads the values of Ethernet parameters from the device to the UI controls.
        /// </summary>
        private void UploadEthernetParameterValues()
        {
            // The status, progress indicator and disabled inputs are set through the dispatcher,
            // so these control changes happen on the UI thread and finish before the read is
            // queued. Disabling the send, reset-credentials and group controls keeps the user from
            // editing or sending while values are being read.
            Dispatcher.Invoke(new Action(() =>
            {
                // When reReadParameters is set, the re-reading text is appended after two spaces
                // to whatever status is already shown. If Content is null, the null-conditional
                // gives null and the label shows only the two spaces and the new text.
                if (reReadParameters){
                    lblStatus.Content = (lblStatus.Content?.ToString() + "  " + Device.ResourceProvider.GetString("res_ReReadingfromDevice"));
                }
                else
                {
                    lblStatus.Content = (Device.ResourceProvider.GetString("res_ReadingfromDevice"));
                }
                lblStatus.Visibility = Visibility.Visible;
                pbIndicator.Visibility = Visibility.Visible;

                btnSendToDevice.IsEnabled = false;
                btnResetcredentials.IsEnabled = false;
                grpEthernet.IsEnabled = false;
            }));
            // This guard runs after the UI is already in its reading state. On return it logs to
            // file only and issues no read, so the callback below never runs for this call.
            if (Controller == null || Controller.Device == null || Controller.ResourceProvider == null)
            {
                _Log.Error("ReadfromDevice: Controller value is Null", LogType.File);
                return;
            }
            // Each ReadSpecifier names one device parameter. Address-style values such as host,
            // subnet, gateway, NTP and DNS are requested as four separate parameters, one per
            // octet, numbered 1 to 4.
            DpiList<ReadSpecifier> readSpecifierList = new DpiList<ReadSpecifier>();
         
            readSpecifierList.Add(new ReadSpecifier("selectedMainProtocol"));
            readSpecifierList.Add(new ReadSpecifier("useDhcp"));
            readSpecifierList.Add(new ReadSpecifier("hostAddress1"));
            readSpecifierList.Add(new ReadSpecifier("hostAddress2"));
            readSpecifierList.Add(new ReadSpecifier("hostAddress3"));
            readSpecifierList.Add(new ReadSpecifier("hostAddress4"));
            readSpecifierList.Add(new ReadSpecifier("subnetMask1"));
            readSpecifierList.Add(new ReadSpecifier("subnetMask2"));
            readSpecifierList.Add(new ReadSpecifier("subnetMask3"));
            readSpecifierList.Add(new ReadSpecifier("subnetMask4"));
            readSpecifierList.Add(new ReadSpecifier("gatewayAddress1"));
            readSpecifierList.Add(new ReadSpecifier("gatewayAddress2"));
            readSpecifierList.Add(new ReadSpecifier("gatewayAddress3"));
            readSpecifierList.Add(new ReadSpecifier("gatewayAddress4"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer1IPaddr1"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer1IPaddr2"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer1IPaddr3"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer1IPaddr4"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer2IPaddr1"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer2IPaddr2"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer2IPaddr3"));
            readSpecifierList.Add(new ReadSpecifier("NTPServer2IPaddr4"));
            readSpecifierList.Add(new ReadSpecifier("hostName"));
            readSpecifierList.Add(new ReadSpecifier("domainName"));
            readSpecifierList.Add(new ReadSpecifier("DNS1IPaddress1"));
            readSpecifierList.Add(new ReadSpecifier("DNS1IPaddress2"));
            readSpecifierList.Add(new ReadSpecifier("DNS1IPaddress3"));
            readSpecifierList.Add(new ReadSpecifier("DNS1IPaddress4"));
            readSpecifierList.Add(new ReadSpecifier("DNS2IPaddress1"));
            readSpecifierList.Add(new ReadSpecifier("DNS2IPaddress2"));
            readSpecifierList.Add(new ReadSpecifier("DNS2IPaddress3"));
            readSpecifierList.Add(new ReadSpecifier("DNS2IPaddress4"));
            readSpecifierList.Add(new ReadSpecifier("enableWebserver"));
            readSpecifierList.Add(new ReadSpecifier("webSessionTimeout"));
            readSpecifierList.Add(new ReadSpecifier("enableEthernetIp"));
            readSpecifierList.Add(new ReadSpecifier("HMI_SER_IDX_tagFieldDeviceStatus"));
            readSpecifierList.Add(new ReadSpecifier("vendorId"));
            readSpecifierList.Add(new ReadSpecifier("productType"));
            readSpecifierList.Add(new ReadSpecifier("productName"));
            readSpecifierList.Add(new ReadSpecifier("productCode"));
            readSpecifierList.Add(new ReadSpecifier("majorRevision"));
            readSpecifierList.Add(new ReadSpecifier("minorRevision"));
            readSpecifierList.Add(new ReadSpecifier("enableModbusTcp"));
            readSpecifierList.Add(new ReadSpecifier("modbusIEEEFormat"));
            readSpecifierList.Add(new ReadSpecifier("HMIServices_chasisMACstr"));
            readSpecifierList.Add(new ReadSpecifier("port1AutoNegotiate"));
            readSpecifierList.Add(new ReadSpecifier("port1Speed"));
            readSpecifierList.Add(new ReadSpecifier("port1DuplexMode"));
            readSpecifierList.Add(new ReadSpecifier("port1SpeedStatus"));
            readSpecifierList.Add(new ReadSpecifier("port1DuplexStatus"));
            readSpecifierList.Add(new ReadSpecifier("port2AutoNegotiate"));
            readSpecifierList.Add(new ReadSpecifier("port2Speed"));
            readSpecifierList.Add(new ReadSpecifier("port2DuplexMode"));
            readSpecifierList.Add(new ReadSpecifier("port2SpeedStatus"));
            readSpecifierList.Add(new ReadSpecifier("port2DuplexStatus"));
            readSpecifierList.Add(new ReadSpecifier("ipStats"));
            readSpecifierList.Add(new ReadSpecifier("port1EthStatsHMI_1"));
            readSpecifierList.Add(new ReadSpecifier("port1EthStatsHMI_2"));
            readSpecifierList.Add(new ReadSpecifier("port1EthStatsHMI_3"));
            readSpecifierList.Add(new ReadSpecifier("port1EthStatsHMI_4"));
            readSpecifierList.Add(new ReadSpecifier("port2EthStatsHMI_1"));
            readSpecifierList.Add(new ReadSpecifier("port2EthStatsHMI_2"));
            readSpecifierList.Add(new ReadSpecifier("port2EthStatsHMI_3"));
            readSpecifierList.Add(new ReadSpecifier("port2EthStatsHMI_4"));
            // ReadAsync returns before any values arrive, and the results come back later through
            // OnDeviceReadCallback. The context sets only OperationMode, to Offline.
            Controller.ReadAsync(new OperationContext()
            {
            
                OperationMode = OperationMode.Offline
            }, readSpecifierList, new DeviceReadCallback(OnDeviceReadCallback));
        }

        /// <summary>
        /// Read callback of the upload: ReadFromDevice fills the controls, so it runs on the UI thread.
        /// </summary>
        private void OnDeviceReadCallback(DpiList<ReadResult> readResponse)
        {
            // Invoke blocks the callback's thread until ReadFromDevice has finished on the UI
            // thread, so the results are applied before the callback returns.
            Dispatcher.Invoke(() => ReadFromDevice(readResponse));
        }
        #endregion
        #region Gateway Rules
        /// <summary>
        /// Apply Gateway rules
        /// </summary>
        private void ApplyGatewayRules()
        {
            try
            {
                // Valid or incomplete address input shows the host-name and domain-name panels. A
                // gateway outside the host's subnet, or an octet that fails to parse, collapses
                // them.
                if (ValidateIPAddressFields())
                {
                    stkPnlHostname.Visibility = Visibility.Visible;
                    stkPnlDomainname.Visibility = Visibility.Visible;
                    return;
                }
                else
                {
                    stkPnlHostname.Visibility = Visibility.Collapsed;
                    stkPnlDomainname.Visibility = Visibility.Collapsed;
                    return;
                }
            }
            catch (Exception e)
            {
                // Only the stack trace is logged, not the exception message. The panels keep
                // whatever visibility they had before the exception.
                _Log.Error("ApplyGatewayRules :: Error " + e.StackTrace, LogType.File);
                return;
            }
        }
        /// <summary>
        /// This method check if Gateway has proper Host and Subnet values
        /// </summary>
        /// <returns>True-if Host is within the Gateway subnet, False : Otherwise </returns>

        private bool ValidateIPAddressFields()
        {
            try
            {
                // All twelve octet boxes must be non-empty for the subnet check to run. If any box
                // is empty the method returns true, so partly entered addresses still count as
                // valid.
                if (txtgatewayIP1.Text != "" && txtgatewayIP2.Text != "" && txtgatewayIP3.Text != "" && txtgatewayIP4.Text != "" &&
                     txtSubnetIP1.Text != "" && txtSubnetIP2.Text != "" && txtSubnetIP3.Text != "" && txtSubnetIP4.Text != "" &&
                     txtHostIP1.Text != "" && txtHostIP2.Text != "" && txtHostIP3.Text != "" && txtHostIP4.Text != "")
                {
                    return (((Convert.ToUInt16(txtgatewayIP1.Text) == 0 && Convert.ToUInt16(txtgatewayIP2.Text) == 0 &&
                    Convert.ToUInt16(txtgatewayIP3.Text) == 0 && Convert.ToUInt16(txtgatewayIP4.Text) == 0) ||
                    ((Convert.ToUInt16(txtgatewayIP1.Text) & Convert.ToUInt16(txtSubnetIP1.Text)) == (Convert.ToUInt16(txtHostIP1.Text) & Convert.ToUInt16(txtSubnetIP1.Text)))
                     && ((Convert.ToUInt16(txtgatewayIP2.Text) & Convert.ToUInt16(txtSubnetIP2.Text)) == (Convert.ToUInt16(txtHostIP2.Text) & Convert.ToUInt16(txtSubnetIP2.Text)))
                     && ((Convert.ToUInt16(txtgatewayIP3.Text) & Convert.ToUInt16(txtSubnetIP3.Text)) == (Convert.ToUInt16(txtHostIP3.Text) & Convert.ToUInt16(txtSubnetIP3.Text)))
                     && ((Convert.ToUInt16(txtgatewayIP4.Text) & Convert.ToUInt16(txtSubnetIP4.Text)) == (Convert.ToUInt16(txtHostIP4.Text) & Convert.ToUInt16(txtSubnetIP4.Text)))));
                }
                else
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // Convert.ToUInt16 throws FormatException for non-numeric text and
                // OverflowException for negative values or values above 65535. Both land here, and
                // the method returns false, which collapses the panels.
                _Log.Error("ValidateIPAddressFields :: Error " + e.StackTrace, LogType.File);
                return false;
            }
        }
        #endregion
    }
}
