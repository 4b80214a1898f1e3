/*
 * Reads the device's Ethernet settings, link status and per-port traffic counters into text boxes
 * and combo boxes when the control loads, and writes edited groups of settings back from submit
 * buttons. Loading opens one table over all setting paths and routes each returned item to its
 * control by name, mapping coded integers to display text through lookup tables. Each submit
 * handler validates its input, fills a ListofWriteParameters, opens a table over only the paths it
 * writes, calls Writetable and reports the first result as a notification shown from a new thread.
 * Checkbox handlers only enable or disable related controls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Threading;
using System.Net;
using System.Windows.Controls;
using System.Windows.Media;
using ralnoDex.Core.Log;
using ralnoDex.Core.Properties;
using ralnoDex.Core.Device;
using ralnoDex.Core.UI;
using ralnoDex.DataTypes.Property;
using ralnoDex.DataTypes.DDObject;
using ralnoDex.DataTypes.Device;
using ralnoDex.DataTypes;
using ralnoDex.Core;
using ralnoDex.Core.Configuration;
using ralnoDex.Core.Navigation;
using ralnoDex.Core.Permissions;
using ralnoDex.Core.WaitSpinners;

namespace JalroRa.Control
{
    /// <summary>
    /// Main UIP control screen with tree view of different options as its left side menu options
    /// and its right side shows configuration window for selected option from left side menu.
    /// </summary>
    public partial class EthernetControl : DataControl
    {
        List<ReadResult> _LstReadResult = new List<ReadResult>();
        /// <summary>
        /// Set true by either port's enable-negotiation handler and false by either disable
        /// handler; together with whichPort it records only the most recent choice, not one per
        /// port.
        /// </summary>
        bool isNegoChecked = false;
        /// <summary>
        /// Holds "port1" or "port2" for the port whose negotiation handler ran last; empty until
        /// one of those handlers runs.
        /// </summary>
        string whichPort = "";
        /// <summary>
        /// The load handler's field-device-status branch declares its own local val, so that branch
        /// never writes this field.
        /// </summary>
        int val;
        #region Private Methods
        /// <summary>
        /// Shows or hides the broken link labels when a property changes
        /// </summary>
        /// <param name="propertyName"></param>
        protected override void OnPropertyChanged(string propertyName)
        {
            // Every exception, including the one Contains throws for a null property name, is
            // caught here and logged rather than passed to the caller.
            try
            {
                // Property changes that arrive before the control reports itself loaded are
                // ignored, so the labels keep whatever visibility the layout gave them.
                if (!IsControlLoaded)
                    return;

                // The test is a case-sensitive substring match: any name containing this text
                // hides both broken-link labels and any other name shows them, so whichever
                // property changed last decides their state.
                if (propertyName.Contains("BlueToothAccessStatus"))
                {
                    // Dispatcher.Invoke runs the update synchronously on the UI thread, so this
                    // method can be called from a worker thread and returns only after the labels
                    // have changed.
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        lblBroken.Visibility = System.Windows.Visibility.Hidden;
                        lblBroken1.Visibility = System.Windows.Visibility.Hidden;
                    }));
                }
                else
                {
                    this.Dispatcher.Invoke(new Action(() =>
                    {
                        lblBroken.Visibility = System.Windows.Visibility.Visible;
                        lblBroken1.Visibility = System.Windows.Visibility.Visible;
                    }));
                }
            }
            catch (Exception ex)
            {
                LogAsync("Unable to start BlueToothMeasureQuantityAdvDevice application error" + ex, LogType.BuiltInUIResource);
            }
        }

        /// <summary>
        /// Trigger on control load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="args"></param>
        private void DTMControl_Load(object sender, EventArgs args)
        {
            // An exception in any branch below ends the whole pass: items after it are not shown,
            // while controls already filled keep their new text.
            try
            {
                // One table is opened over every path the screen shows; the tuple's Item1 is
                // treated as the success flag and Item3 as the list of items read.
                var testresult = Opentable("/SelectedMainProtocol,/HostAddress1,/HostAddress2,/HostAddress3,/HostAddress4,/SubnetMask1,/SubnetMask2,/SubnetMask3,/SubnetMask4,/GatewayAddress1,/GatewayAddress2,/GatewayAddress3,/GatewayAddress4,/DNS1IPaddress1,/DNS1IPaddress2,/DNS1IPaddress3,/DNS1IPaddress4,/DNS2IPaddress1,/DNS2IPaddress2,/DNS2IPaddress3,/DNS2IPaddress4,/EnableModbusTCP,/ModbusIEEEFormat,/HMI_SER_IDX_tagFieldDeviceStatus,/DomainName,/Port1AutoNegotiate,/Port1Speed,/Port1DuplexMode,/Port1SpeedStatus,/Port1DuplexStatus,/Port2AutoNegotiate,/Port2Speed,/Port2DuplexMode,/Port2SpeedStatus,/Port2DuplexStatus,/NTPServer1IPaddr1,/NTPServer1IPaddr2,/NTPServer1IPaddr3,/NTPServer1IPaddr4,/NTPServer2IPaddr1,/NTPServer2IPaddr2,/NTPServer2IPaddr3,/NTPServer2IPaddr4,/EnableWebserver,/WebSessionTimeout,/HostName,/UseDhcp,/EnableEthernetIp", _LstReadParameter);
                // The flag is set right after the call, whether or not Item1 then reports success.
                _IsTableOpen = true;
                if ((bool)testresult.Item1)
                {
                    // Each item is tested against every if below, since they are not chained with
                    // else; names are compared exactly and case-sensitively, and the names tested
                    // here differ in case from the requested paths, so they must match what the
                    // read layer returns.
                    foreach (var item in testresult.Item3)
                    {
                        // Null entries in the result are skipped.
                        if (item != null)
                        {
                            // For Selected Main Protocol Display
                            if (item.Name.Equals("selectedMainProtocol"))
                            {
                                // Starts empty so that a value with no matching key falls back
                                // below; for example a read value of 9 with no key 9 shows the
                                // text stored under key 0.
                                string selectedMainProtocolval = "";
                                // Convert.ToInt32 throws on non-numeric text, which ends the pass
                                // through the outer catch.
                                int temp = Convert.ToInt32(item.Value);
                                foreach (KeyValuePair<int, string> kvpselectedMainProtocol in lstselectedMainProtocol)
                                {
                                    if (kvpselectedMainProtocol.Key == temp)
                                    {
                                        selectedMainProtocolval = kvpselectedMainProtocol.Value;
                                        break;
                                    }
                                }
                                selectedMainProtocolval = selectedMainProtocolval == "" ? lstselectedMainProtocol[0] : selectedMainProtocolval;
                                this.Dispatcher.Invoke(new Action(() => { cmbMain_Protocol.Text = selectedMainProtocolval; }));
                            }
                            if (item.Name.Equals("useDhcp"))
                            {
                                // The value goes through ToString before parsing, unlike the other
                                // coded branches, which hand it to Convert.ToInt32 directly.
                                int dhcpvalue = Convert.ToInt32(item.Value.ToString());
                                // The first dhcpstatus entry whose key equals the read number
                                // gives the display text; an empty text is replaced by the entry
                                // under key 0.
                                string dhcpstatus1 = dhcpstatus.Where(x => x.Key == dhcpvalue).FirstOrDefault().Value;
                                dhcpstatus1 = dhcpstatus1 == "" ? dhcpstatus[0] : dhcpstatus1;
                                this.Dispatcher.Invoke(new Action(() => { cmbDHCP_Status.Text = dhcpstatus1; }));
                            }
                            // Each host octet goes to its own text box as raw text; these are the
                            // same four boxes btnHostAddrSubmit_Click joins and validates.
                            if (item.Name.Equals("hostAddress1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbHostAddressIPV4Addr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("hostAddress2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbHostAddressIPV4Addr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("hostAddress3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbHostAddressIPV4Addr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("hostAddress4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbHostAddressIPV4Addr4.Text = item.Value; }));
                            }
                            // Subnet mask octets, shown as read; the host submit handler writes
                            // them back without checking them.
                            if (item.Name.Equals("subnetMask1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbSubnetMask1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("subnetMask2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbSubnetMask2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("subnetMask3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbSubnetMask3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("subnetMask4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbSubnetMask4.Text = item.Value; }));
                            }
                            // Gateway octets, written back by the same host submit handler.
                            if (item.Name.Equals("gatewayAddress1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbGatewayAddr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("gatewayAddress2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbGatewayAddr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("gatewayAddress3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbGatewayAddr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("gatewayAddress4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbGatewayAddr4.Text = item.Value; }));
                            }
                            // NTP server octets feed the boxes btnNTPSub_Click validates; server 1
                            // uses the tbNTP1 boxes and server 2 the tbNTP2 boxes.
                            if (item.Name.Equals("NTPServer1IPaddr1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP1_Addr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer1IPaddr2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP1_Addr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer1IPaddr3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP1_Addr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer1IPaddr4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP1_Addr4.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer2IPaddr1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP2_Addr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer2IPaddr2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP2_Addr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer2IPaddr3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP2_Addr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("NTPServer2IPaddr4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbNTP2_Addr4.Text = item.Value; }));
                            }
                            // DNS octets feed the eight boxes btnDNSSub_Click requires to be
                            // non-empty.
                            if (item.Name.Equals("DNS1IPaddress1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS1_Addr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS1IPaddress2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS1_Addr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS1IPaddress3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS1_Addr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS1IPaddress4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS1_Addr4.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS2IPaddress1"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS2_Addr1.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS2IPaddress2"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS2_Addr2.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS2IPaddress3"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS2_Addr3.Text = item.Value; }));
                            }
                            if (item.Name.Equals("DNS2IPaddress4"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDNS2_Addr4.Text = item.Value; }));
                            }
                            // The web server flag is mapped to text through IDStatus; an empty
                            // result is replaced by the lstmediaID entry under key 0.
                            if (item.Name.Equals("enableWebserver"))
                            {
                                int WebServerval = Convert.ToInt32(item.Value);
                                string WebServerout = IDStatus.Where(x => x.Key == WebServerval).FirstOrDefault().Value;
                                WebServerout = WebServerout == "" ? lstmediaID[0] : WebServerout;
                                this.Dispatcher.Invoke(new Action(() => { cmbWeb_Serv.Text = WebServerout; }));
                            }
                            // Shown as raw text; btn_Web_Session_Timeout_Click re-validates
                            // whatever is in this box before writing it.
                            if (item.Name.Equals("webSessionTimeout"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbWebSessionTimeout.Text = item.Value; }));
                            }
                            // This branch assigns without Dispatcher.Invoke, so it relies on the
                            // load handler running on the UI thread; from another thread WPF
                            // throws and the outer catch ends the pass.
                            if (item.Name.Equals("hostName"))
                            {
                                tbTHostName.Text = item.Value.ToString();
                            }
                            if (item.Name.Equals("domainName"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbDomain_Name.Text = item.Value; }));
                            }
                            // The EtherNet/IP enable flag uses the same IDStatus table, falling
                            // back to the lstEnableEtherNetIP entry under key 0 on empty text.
                            if (item.Name.Equals("enableEthernetIp"))
                            {
                                int EnableEtherNetIpval = Convert.ToInt32(item.Value);
                                string EnableEtherNetIPout = IDStatus.Where(x => x.Key == EnableEtherNetIpval).FirstOrDefault().Value;
                                EnableEtherNetIPout = EnableEtherNetIPout == "" ? lstEnableEtherNetIP[0] : EnableEtherNetIPout;
                                this.Dispatcher.Invoke(new Action(() => { cmbEther_Net_IP_Mod_En.Text = EnableEtherNetIPout; }));
                            }
                            // The status word is parsed as unsigned and handed to
                            // Get_FieldBitMask, which sets the network link indicator from it.
                            if (item.Name.Equals("HMI_SER_IDX_tagFieldDeviceStatus"))
                            {
                                uint val = Convert.ToUInt32(item.Value);
                                Get_FieldBitMask(val);
                            }
                            // Identity values are shown as read text, with no mapping.
                            if (item.Name.Equals("vendorId"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbVendor_ID.Text = item.Value; }));
                            }
                            if (item.Name.Equals("productType"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbProduct_Type.Text = item.Value; }));
                            }
                            if (item.Name.Equals("productName"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbProduct_Name.Text = item.Value; }));
                            }
                            if (item.Name.Equals("productCode"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbProduct_Code.Text = item.Value; }));
                            }
                            if (item.Name.Equals("majorRevision"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbMajor_Revision.Text = item.Value; }));
                            }
                            if (item.Name.Equals("minorRevision"))
                            {
                                this.Dispatcher.Invoke(new Action(() => { tbMinor_Revision.Text = item.Value; }));
                            }
                            // The Modbus TCP enable and IEEE format flags both map through
                            // IDStatus; their empty-text fallbacks are the key 0 entries of
                            // lstModbusTCPEnable and lstModbusFormatEnable.
                            if (item.Name.Equals("enableModbusTcp"))
                            {
                                int EnableModbusTCPval = Convert.ToInt32(item.Value);
                                string cmbModbus_TCP_Enaout = IDStatus.Where(x => x.Key == EnableModbusTCPval).FirstOrDefault().Value;
                                cmbModbus_TCP_Enaout = cmbModbus_TCP_Enaout == "" ? lstModbusTCPEnable[0] : cmbModbus_TCP_Enaout;
                                this.Dispatcher.Invoke(new Action(() => { cmbModbus_TCP_Ena.Text = cmbModbus_TCP_Enaout; }));
                            }
                            if (item.Name.Equals("modbusIEEEFormat"))
                            {
                                int ModbusIEEEFormatval = Convert.ToInt32(item.Value);
                                string cmbModbus_Ieee_Formatout = IDStatus.Where(x => x.Key == ModbusIEEEFormatval).FirstOrDefault().Value;
                                cmbModbus_Ieee_Formatout = cmbModbus_Ieee_Formatout == "" ? lstModbusFormatEnable[0] : cmbModbus_Ieee_Formatout;
                                this.Dispatcher.Invoke(new Action(() => { cmbModbus_Ieee_Format.Text = cmbModbus_Ieee_Formatout; }));
                            }
                            // MAC text is assigned directly, with the same reliance on the UI
                            // thread as the host name branch.
                            if (item.Name.Equals("HMIServices_chasisMACstr"))
                            {
                                tbMAC_String.Text = item.Value.ToString();
                            }
                            // The auto-negotiate flag maps through CMD_CONFIRM, with the
                            // lstNegoOption entry under key 0 as the empty-text fallback.
                            if (item.Name.Equals("port1AutoNegotiate"))
                            {
                                int port1AutoNego = Convert.ToInt32(item.Value);
                                string PortAutoNego = CMD_CONFIRM.Where(x => x.Key == port1AutoNego).FirstOrDefault().Value;
                                PortAutoNego = PortAutoNego == "" ? lstNegoOption[0] : PortAutoNego;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port1AutoNego.Text = PortAutoNego; }));
                            }
                            // Speed and duplex settings map through lstSpeedOption and
                            // lsDuplexOption; the SpeedStatus and DuplexStatus branches after them
                            // use lstSpeedStatus and lstDuplStatus instead.
                            if (item.Name.Equals("port1Speed"))
                            {
                                int port1SpeedMode = Convert.ToInt32(item.Value);
                                string OpPort1SpeedMode = lstSpeedOption.Where(x => x.Key == port1SpeedMode).FirstOrDefault().Value;
                                OpPort1SpeedMode = OpPort1SpeedMode == "" ? lstSpeedOption[0] : OpPort1SpeedMode;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port1Speed.Text = OpPort1SpeedMode; }));
                            }
                            if (item.Name.Equals("port1DuplexMode"))
                            {
                                int port1duplexeMode = Convert.ToInt32(item.Value);
                                string OpPort1duplexeMode = lsDuplexOption.Where(x => x.Key == port1duplexeMode).FirstOrDefault().Value;
                                OpPort1duplexeMode = OpPort1duplexeMode == "" ? lsDuplexOption[0] : OpPort1duplexeMode;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port1Duplex.Text = OpPort1duplexeMode; }));
                            }
                            if (item.Name.Equals("port1SpeedStatus"))
                            {
                                int port1SpeedStat = Convert.ToInt32(item.Value);
                                string OpPort1SpeedStat = lstSpeedStatus.Where(x => x.Key == port1SpeedStat).FirstOrDefault().Value;
                                OpPort1SpeedStat = OpPort1SpeedStat == "" ? lstSpeedStatus[0] : OpPort1SpeedStat;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port1SpeedSts.Text = OpPort1SpeedStat; }));
                            }
                            if (item.Name.Equals("port1DuplexStatus"))
                            {
                                int port1DuplStatus = Convert.ToInt32(item.Value);
                                string OpPort1DuplStatus = lstDuplStatus.Where(x => x.Key == port1DuplStatus).FirstOrDefault().Value;
                                OpPort1DuplStatus = OpPort1DuplStatus == "" ? lstDuplStatus[0] : OpPort1DuplStatus;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port1DuplexSts.Text = OpPort1DuplStatus; }));
                            }
                            // Port 2 branches repeat the port 1 mapping with the same tables,
                            // writing to the tb_Port2 boxes; local names containing Port1 are only
                            // reused identifiers.
                            if (item.Name.Equals("port2AutoNegotiate"))
                            {
                                int port2AutoNego = Convert.ToInt32(item.Value);
                                string PortAutoNego = CMD_CONFIRM.Where(x => x.Key == port2AutoNego).FirstOrDefault().Value;
                                PortAutoNego = PortAutoNego == "" ? lstNegoOption[0] : PortAutoNego;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port2AutoNego.Text = PortAutoNego; }));
                            }
                            if (item.Name.Equals("port2Speed"))
                            {
                                int port2SpeedMode = Convert.ToInt32(item.Value);
                                string OpPort1SpeedMode = lstSpeedOption.Where(x => x.Key == port2SpeedMode).FirstOrDefault().Value;
                                OpPort1SpeedMode = OpPort1SpeedMode == "" ? lstSpeedOption[0] : OpPort1SpeedMode;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port2Speed.Text = OpPort1SpeedMode; }));
                            }
                            if (item.Name.Equals("port2DuplexMode"))
                            {
                                int port2duplexeMode = Convert.ToInt32(item.Value);
                                string OpPort1duplexeMode = lsDuplexOption.Where(x => x.Key == port2duplexeMode).FirstOrDefault().Value;
                                OpPort1duplexeMode = OpPort1duplexeMode == "" ? lsDuplexOption[0] : OpPort1duplexeMode;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port2Duplex.Text = OpPort1duplexeMode; }));
                            }
                            if (item.Name.Equals("port2SpeedStatus"))
                            {
                                int port2SpeedStat = Convert.ToInt32(item.Value);
                                string OpPort1SpeedStat = lstSpeedStatus.Where(x => x.Key == port2SpeedStat).FirstOrDefault().Value;
                                OpPort1SpeedStat = OpPort1SpeedStat == "" ? lstSpeedStatus[0] : OpPort1SpeedStat;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port2SpeedSts.Text = OpPort1SpeedStat; }));
                            }
                            if (item.Name.Equals("port2DuplexStatus"))
                            {
                                int port2DuplStatus = Convert.ToInt32(item.Value);
                                string OpPort1DuplStatus = lstDuplStatus.Where(x => x.Key == port2DuplStatus).FirstOrDefault().Value;
                                OpPort1DuplStatus = OpPort1DuplStatus == "" ? lstDuplStatus[0] : OpPort1DuplStatus;
                                this.Dispatcher.Invoke(new Action(() => { tb_Port2DuplexSts.Text = OpPort1DuplStatus; }));
                            }
                            if (item.Name.Equals("ipStats"))
                            {
                                var res = ((JalroRa.DataTypes.IPStats)item.Value);
                                string value = res._IPAddr1 + "." + res._IPAddr2 + "." + res._IPAddr3 + "." + res._IPAddr4;
                                this.Dispatcher.Invoke(new Action(() => { tb_IPAddStats.Text = value; }));
                            }
                            // Each counter block is cast to its own data type and every field is
                            // shown with ToString; these assignments also bypass the dispatcher,
                            // and a value of another type makes the cast throw and ends the pass.
                            if (item.Name.Equals("port1EthStatsHMI_1"))
                            {
                                var res = ((JalroRa.DataTypes.Port1EthStatsHMI_1)item.Value);
                                tb_port1rxfragmentscount.Text = res._PhysicalLayerRxFragmentsCount.ToString();
                                tb_port1rxlongframescount.Text = res._LinkLayerRxLongFramesCount.ToString();
                                tb_port1rxundersizecount.Text = res._LinkLayerRxUndersizeCount.ToString();
                                tb_port1rxoctetcount.Text = res._NetworkLayerRxOctetCount.ToString();
                                tb_port1rxoctetslowcount.Text = res._NetworkLayerRxOctetsLowCount.ToString();
                                tb_port1rxunicastframescount.Text = res._NetworkLayerRxUnicastFramesCount.ToString();
                                tb_port1rxnonunicastCount.Text = res._NetworkLayerRxNon_UnicastFramesCount.ToString();
                                tb_port1rxbroadcastcount.Text = res._NetworkLayerRxBroadcastFramesCount.ToString();
                                tb_port1rxmulticastcount.Text = res._NetworkLayerRxMulticastFramesCount.ToString();
                                tb_port1rxnuframescount.Text = res._Rx64bitUnicastFramesCount.ToString();
                                tb_port1rxmpframescount.Text = res._Rx64bitMulticastFramesCount.ToString();
                                tb_port1rxbpframescount.Text = res._Rx64bitBroadcastFramesCount.ToString();
                                tb_port1rx64octetcount.Text = res._Rx64OctetFramesCount.ToString();
                                tb_port1rx65to127count.Text = res._Rx65to127OctetFramesCount.ToString();
                                tb_port1rx128to255count.Text = res._Rx128to255OctetFramesCount.ToString();
                                tb_port1rx256to511count.Text = res._Rx256to511OctetFramesCount.ToString();
                                tb_port1rx512to1023count.Text = res._Rx512to1023OctetFramesCount.ToString();
                                tb_port1rx1024to1552count.Text = res._Rx1024to1522OctetFramesCount.ToString();
                            }
                            // The extended receive block adds frame-size buckets above 1522
                            // octets, up to the 8192-and-over bucket.
                            if (item.Name.Equals("port1EthStatsHMI_2"))
                            {
                                var res = ((JalroRa.DataTypes.Port1EthStatsHMI_2)item.Value);
                                tb_port1extrxoctetslowcount.Text = res._NetworkLayerRxOctetsLowCount.ToString();
                                tb_port1extrxunicastframescount.Text = res._NetworkLayerRxUnicastFramesCount.ToString();
                                tb_port1extrxnonunicastCount.Text = res._NetworkLayerRxNon_UnicastFramesCount.ToString();
                                tb_port1extrxbroadcastcount.Text = res._NetworkLayerRxBroadcastFramesCount.ToString();
                                tb_port1extrxmulticastcount.Text = res._NetworkLayerRxMulticastFramesCount.ToString();
                                tb_port1extrx64octetcount.Text = res._Rx64OctetFramesCount.ToString();
                                tb_port1extrx65to127count.Text = res._Rx65to127OctetFramesCount.ToString();
                                tb_port1extrx128to255count.Text = res._Rx128to255OctetFramesCount.ToString();
                                tb_port1extrx256to511count.Text = res._Rx256to511OctetFramesCount.ToString();
                                tb_port1extrx512to1023count.Text = res._Rx512to1023OctetFramesCount.ToString();
                                tb_port1extrx1024to1552count.Text = res._Rx1024to1522OctetFramesCount.ToString();
                                tb_port1extrx1552to2048count.Text = res._Rx1522to2048OctetFramesCount.ToString();
                                tb_port1extrx2048to4096count.Text = res._Rx2048to4096OctetFramesCount.ToString();
                                tb_port1extrx4096to8192count.Text = res._Rx4096to8192OctetFramesCount.ToString();
                                tb_port1extrx8192tohiercount.Text = res._Rx8192OctetFramesCount.ToString();
                            }
                            // Transmit octet, frame and collision counters for port 1.
                            if (item.Name.Equals("port1EthStatsHMI_3"))
                            {
                                var res = ((JalroRa.DataTypes.Port1EthStatsHMI_3)item.Value);
                                tb_port1txoctetCount.Text = res._NetworkLayerTxOctetCount.ToString();
                                tb_port1txoctetslowCount.Text = res._NetworkLayerTxOctetsLowCount.ToString();
                                tb_port1txunicastCount.Text = res._NetworkLayerTxUnicastFramesCount.ToString();
                                tb_port1txnonunicastCount.Text = res._NetworkLayerTxNon_UnicastFramesCount.ToString();
                                tb_port1txbroadcastCount.Text = res._NetworkLayerTxBroadcastFramesCount.ToString();
                                tb_port1txmulticastCount.Text = res._NetworkLayerTxMulticastFramesCount.ToString();
                                tb_port1txlatecollcount.Text = res._LinkLayerTxLateCollisionsCount.ToString();
                                tb_port1txsnglcollcount.Text = res._LinkLayerTxCollisionCount.ToString();
                                tb_port1txmultcollcount.Text = res._LyrTxMultipleCollisionsCount.ToString();
                                tb_port1txdeferredtransmitCount.Text = res._LkTxDeferredTransmissionCount.ToString();
                            }
                            // Remaining port 1 transmit counters, the pause counts and the
                            // 64-octet valid frame count.
                            if (item.Name.Equals("port1EthStatsHMI_4"))
                            {
                                var res = ((JalroRa.DataTypes.Port1EthStatsHMI_4)item.Value);
                                tb_port1txexcesscollcount.Text = res._LinkLayerTxExcessCollisionsCount.ToString();
                                tb_port1txdroppkt.Text = res._LinkLayerTxDropPacketCount.ToString();
                                tb_port1tx64octetCount.Text = res._Tx64OctetFramesCount.ToString();
                                tb_port1tx65to127Count.Text = res._Tx65to127OctetFramesCount.ToString();
                                tb_port1tx128to255Count.Text = res._Tx128to255OctetFramesCount.ToString();
                                tb_port1tx256to511Count.Text = res._Tx256to511OctetFramesCount.ToString();
                                tb_port1tx512to1023Count.Text = res._Tx512to1023OctetFramesCount.ToString();
                                tb_port1tx1024to1552Count.Text = res._Tx1024to1523OctetFramesCount.ToString();
                                tb_port1macrxpause.Text = res._MacCtrlLyrRxPauseCount.ToString();
                                tb_port1mactxpause.Text = res._MacCtrlLyrTxPauseCount.ToString();
                                tb_port1valideth64octetCount.Text = res._TxValidEth64OctetCount.ToString();
                            }
                            // The port 2 blocks mirror the four port 1 blocks field for field,
                            // into the tb_port2 boxes.
                            if (item.Name.Equals("port2EthStatsHMI_1"))
                            {
                                var res = ((JalroRa.DataTypes.Port2EthStatsHMI_1)item.Value);
                                tb_port2rxfragmentscount.Text = res._PhysicalLayerRxFragmentsCount.ToString();
                                tb_port2rxlongframescount.Text = res._LinkLayerRxLongFramesCount.ToString();
                                tb_port2rxundersizecount.Text = res._LinkLayerRxUndersizeCount.ToString();
                                tb_port2rxoctetcount.Text = res._NetworkLayerRxOctetCount.ToString();
                                tb_port2rxoctetslowcount.Text = res._NetworkLayerRxOctetsLowCount.ToString();
                                tb_port2rxunicastframescount.Text = res._NetworkLayerRxUnicastFramesCount.ToString();
                                tb_port2rxnonunicastCount.Text = res._NetworkLayerRxNon_UnicastFramesCount.ToString();
                                tb_port2rxbroadcastcount.Text = res._NetworkLayerRxBroadcastFramesCount.ToString();
                                tb_port2rxmulticastcount.Text = res._NetworkLayerRxMulticastFramesCount.ToString();
                                tb_port2rxnuframescount.Text = res._Rx64bitUnicastFramesCount.ToString();
                                tb_port2rxmpframescount.Text = res._Rx64bitMulticastFramesCount.ToString();
                                tb_port2rxbpframescount.Text = res._Rx64bitBroadcastFramesCount.ToString();
                                tb_port2rx64octetcount.Text = res._Rx64OctetFramesCount.ToString();
                                tb_port2rx65to127count.Text = res._Rx65to127OctetFramesCount.ToString();
                                tb_port2rx128to255count.Text = res._Rx128to255OctetFramesCount.ToString();
                                tb_port2rx256to511count.Text = res._Rx256to511OctetFramesCount.ToString();
                                tb_port2rx512to1023count.Text = res._Rx512to1023OctetFramesCount.ToString();
                                tb_port2rx1024to1552count.Text = res._Rx1024to1522OctetFramesCount.ToString();
                            }
                            if (item.Name.Equals("port2EthStatsHMI_2"))
                            {
                                var res = ((JalroRa.DataTypes.Port2EthStatsHMI_2)item.Value);
                                tb_port2extrxoctetslowcount.Text = res._NetworkLayerRxOctetsLowCount.ToString();
                                tb_port2extrxunicastframescount.Text = res._NetworkLayerRxUnicastFramesCount.ToString();
                                tb_port2extrxnonunicastCount.Text = res._NetworkLayerRxNon_UnicastFramesCount.ToString();
                                tb_port2extrxbroadcastcount.Text = res._NetworkLayerRxBroadcastFramesCount.ToString();
                                tb_port2extrxmulticastcount.Text = res._NetworkLayerRxMulticastFramesCount.ToString();
                                tb_port2extrx64octetcount.Text = res._Rx64OctetFramesCount.ToString();
                                tb_port2extrx65to127count.Text = res._Rx65to127OctetFramesCount.ToString();
                                tb_port2extrx128to255count.Text = res._Rx128to255OctetFramesCount.ToString();
                                tb_port2extrx256to511count.Text = res._Rx256to511OctetFramesCount.ToString();
                                tb_port2extrx512to1023count.Text = res._Rx512to1023OctetFramesCount.ToString();
                                tb_port2extrx1024to1552count.Text = res._Rx1024to1522OctetFramesCount.ToString();
                                tb_port2extrx1552to2048count.Text = res._Rx1522to2048OctetFramesCount.ToString();
                                tb_port2extrx2048to4096count.Text = res._Rx2048to4096OctetFramesCount.ToString();
                                tb_port2extrx4096to8192count.Text = res._Rx4096to8192OctetFramesCount.ToString();
                                tb_port2extrx8192tohiercount.Text = res._Rx8192OctetFramesCount.ToString();
                            }
                            if (item.Name.Equals("port2EthStatsHMI_3"))
                            {
                                var res = ((JalroRa.DataTypes.Port2EthStatsHMI_3)item.Value);
                                tb_port2txoctetCount.Text = res._NetworkLayerTxOctetCount.ToString();
                                tb_port2txoctetslowCount.Text = res._NetworkLayerTxOctetsLowCount.ToString();
                                tb_port2txunicastCount.Text = res._NetworkLayerTxUnicastFramesCount.ToString();
                                tb_port2txnonunicastCount.Text = res._NetworkLayerTxNon_UnicastFramesCount.ToString();
                                tb_port2txbroadcastCount.Text = res._NetworkLayerTxBroadcastFramesCount.ToString();
                                tb_port2txmulticastCount.Text = res._NetworkLayerTxMulticastFramesCount.ToString();
                                tb_port2txlatecollcount.Text = res._LinkLayerTxLateCollisionsCount.ToString();
                                tb_port2txsnglcollcount.Text = res._LinkLayerTxCollisionCount.ToString();
                                tb_port2txmultcollcount.Text = res._LyrTxMultipleCollisionsCount.ToString();
                                tb_port2txdeferredtransmitCount.Text = res._LkTxDeferredTransmissionCount.ToString();
                            }
                            if (item.Name.Equals("port2EthStatsHMI_4"))
                            {
                                var res = ((JalroRa.DataTypes.Port2EthStatsHMI_4)item.Value);
                                tb_port2txexcesscollcount.Text = res._LinkLayerTxExcessCollisionsCount.ToString();
                                tb_port2txdroppkt.Text = res._LinkLayerTxDropPacketCount.ToString();
                                tb_port2tx64octetCount.Text = res._Tx64OctetFramesCount.ToString();
                                tb_port2tx65to127Count.Text = res._Tx65to127OctetFramesCount.ToString();
                                tb_port2tx128to255Count.Text = res._Tx128to255OctetFramesCount.ToString();
                                tb_port2tx256to511Count.Text = res._Tx256to511OctetFramesCount.ToString();
                                tb_port2tx512to1023Count.Text = res._Tx512to1023OctetFramesCount.ToString();
                                tb_port2tx1024to1552Count.Text = res._Tx1024to1523OctetFramesCount.ToString();
                                tb_port2macrxpause.Text = res._MacCtrlLyrRxPauseCount.ToString();
                                tb_port2mactxpause.Text = res._MacCtrlLyrTxPauseCount.ToString();
                                tb_port2valideth64octetCount.Text = res._TxValidEth64OctetCount.ToString();
                            }
                        }
                    }

                }
                else
                {
                    // Create a notification
                    new Thread(() => { CreateAndShowNotification(ralnoDex.Core.Properties.Resources.MsgFailedToOpenTable); }).Start();
                }
            }
            catch (Exception exception)
            {
                // Load exceptions are only logged; no notification is shown for them.
                LogAsync("TCPIP: void DTMControl_Load : Exception occurred. Exception : " + exception);
            }
        }
        /// <summary>
        /// Drives the network link indicator from the device status word: a non-empty string from
        /// Calbit(5, val) shows "On" on green, an empty one shows "Off" on red.
        /// </summary>
        private void Get_FieldBitMask(uint val)
        {
            string bit = Calbit(5, val);
            if (bit != "")
            {
                // Both branches leave the indicator indeterminate, so only its label and colour
                // tell the states apart; it is called from the load loop without the dispatcher,
                // so it needs the UI thread.
                NetworkLinkStatus.IsIndeterminate = true;
                NetworkLinkStatusLabel.Text = "On";
                NetworkLinkStatus.Background = new SolidColorBrush(Colors.Green);
            }
            else
            {
                NetworkLinkStatus.IsIndeterminate = true;
                NetworkLinkStatusLabel.Text = "Off";
                NetworkLinkStatus.Background = new SolidColorBrush(Colors.Red);
            }
        }
        /// <summary>
        /// Create and show notification
        /// </summary>
        /// <param name="content"></param>
        private void CreateAndShowNotification(string content)
        {
            // Callers start this on a new thread so that their handler returns without waiting for
            // the notification.
            ShowNotification(content);
        }

        /// <summary>
        /// This method will close opened table
        /// </summary>
        public override void Dispose()
        {
            // Dispose data
            base.Dispose();
        }


        #region Ethernet Window
        /// <summary>
        /// Checks a comma-separated list of octets, the separator the write handlers append:
        /// "192,168,1,10" passes, "192,300" fails on 300 and is logged, and empty or non-numeric
        /// parts make Convert throw, which is caught and returns false.
        /// </summary>
        private bool CheckIP(string ip)
        {
            try
            {
                string[] iparray = ip.Split(',');
                foreach (string ipsplit in iparray)
                {
                    // Both bounds are inclusive, so 0 and 255 pass.
                    if (Convert.ToInt32(ipsplit) >= 0 && Convert.ToInt32(ipsplit) <= 255)
                    {
                        continue;
                    }
                    else
                    {
                        // The first out-of-range octet is logged and ends the scan; later octets
                        // are not checked.
                        LogAsync("TCPIP: EthernetControl :: CheckIP: Failed to Check Ip Address: " + ipsplit + " Since its exceeds the range 0-255", LogType.FileOnly);
                        return false;
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Parse failures land here and also return false, logged to file only.
                LogAsync("LFOPCPPGENERICUIP: EthernetControl :: CheckIP: Failed to Check Ip address Exception: " + ex.ToString(), LogType.FileOnly);
                return false;
            }
        }

        /// <summary>
        /// Accepts a single whole number below range: with range 256, "255" passes and "256" fails
        /// with a log entry. Text with a dot, comma or space, or empty text, returns false without
        /// logging; other non-numeric text makes Convert.ToInt32 throw to the caller. Negative
        /// numbers such as "-5" pass.
        /// </summary>
        public bool CheckDelimeterwithinRange(string nodevale, int range)
        {
            if (nodevale.Contains(".") || nodevale.Contains(",") || nodevale.Contains(" ") || string.IsNullOrEmpty(nodevale))
            {
                return false;
            }
            int count = Convert.ToInt32(nodevale);
            if (count >= range)
            {
                LogAsync("TCPIP: EthernetControl :: CheckDelimeterwithinRange: Failed to Check Delimeter : Since its exceeds the range 0-"+ range, LogType.FileOnly);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts a single whole number below 255 as a mask part: "254" passes and "255" fails.
        /// Text with a dot, comma or space, or empty text, returns false and leaves IpMask
        /// untouched; other non-numeric text throws to the caller.
        /// </summary>
        public bool CheckMaskWithRange(string nodevale)
        {
            if (nodevale.Contains(".") || nodevale.Contains(",") || nodevale.Contains(" ") || string.IsNullOrEmpty(nodevale))
            {
                return false;
            }
            // The parsed number is stored in HMIServiceset.IpMask before the range test, so even a
            // rejected value stays there.
            HMIServiceset.IpMask = Convert.ToInt32(nodevale);
            if (HMIServiceset.IpMask >= 255)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Validates the host address, then writes host, subnet, gateway and DHCP together in one
        /// table write.
        /// </summary>
        private void btnHostAddrSubmit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // All four host octets must be non-empty; the subnet and gateway boxes are not
                // checked here.
                if (string.IsNullOrEmpty(tbHostAddressIPV4Addr1.Text) || string.IsNullOrEmpty(tbHostAddressIPV4Addr2.Text) || string.IsNullOrEmpty(tbHostAddressIPV4Addr3.Text) || string.IsNullOrEmpty(tbHostAddressIPV4Addr4.Text))
                {
                    new Thread(() => { CreateAndShowNotification("Enter Ipadress Properly"); }).Start();
                    return;
                }
                var hostaddress = tbHostAddressIPV4Addr1.Text + "." + tbHostAddressIPV4Addr2.Text + "." + tbHostAddressIPV4Addr3.Text + "." + tbHostAddressIPV4Addr4.Text;
                // TryParse rejects octets above 255 and malformed text before the range rule
                // below.
                if (!IPAddress.TryParse(hostaddress, out var ip))
                {
                    new Thread(() => { CreateAndShowNotification("Please enter correct IP address"); }).Start();
                    return;
                }
                // Each dotted part becomes a byte for the range test.
                string[] ipAddressParts = hostaddress.Split('.');
                byte[] address = new byte[ipAddressParts.Length];
                for (int i = 0; i < ipAddressParts.Length; i++)
                {
                    address[i] = Convert.ToByte(ipAddressParts[i]);
                }
                if ((address[0] >= 1 && address[0] <= 223 && address[0] != 127)
    || (address[0] == 169 && address[1] == 254)
    || (address[0] == 192 && address[1] == 0 && address[2] == 2)
    || (address[0] == 192 && address[1] == 88 && address[2] == 99)
    || (address[0] == 192 && address[1] == 168)
    || (address[0] == 198 && address[1] == 51 && address[2] == 100)
    || (address[0] == 203 && address[1] == 0 && address[2] == 113))
                {
                    // Address is Valid
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Please enter correct IP address"); }).Start();
                    return;
                }
                ListofWriteParameters _Parameters = new ListofWriteParameters();
                _Parameters.Hostaddr1 = tbHostAddressIPV4Addr1.Text + ",";
                _Parameters.Hostaddr2 = tbHostAddressIPV4Addr2.Text + ",";
                _Parameters.Hostaddr3 = tbHostAddressIPV4Addr3.Text + ",";
                _Parameters.Hostaddr4 = tbHostAddressIPV4Addr4.Text + "\0";
                _Parameters.Subnetaddr1 = tbSubnetMask1.Text + ",";
                _Parameters.Subnetaddr2 = tbSubnetMask2.Text + ",";
                _Parameters.Subnetaddr3 = tbSubnetMask3.Text + ",";
                _Parameters.Subnetaddr4 = tbSubnetMask4.Text + "\0";
                _Parameters.Gatewayaddr1 = tbGatewayAddr1.Text + ",";
                _Parameters.Gatewayaddr2 = tbGatewayAddr2.Text + ",";
                _Parameters.Gatewayaddr3 = tbGatewayAddr3.Text + ",";
                _Parameters.Gatewayaddr4 = tbGatewayAddr4.Text + "\0";
                // With no DHCP selection Dhcp stays 0; otherwise the key whose text equals the
                // selected item's text is written.
                if (cmbDHCP_Status.SelectedItem != null)
                {
                    _Parameters.Dhcp = Convert.ToInt32(dhcpstatus.Where(x => x.Value == cmbDHCP_Status.SelectedItem.ToString()).FirstOrDefault().Key);
                }
                // The write table covers only the thirteen paths this group writes and uses
                // _LstWriteParameter rather than the read list.
                var table = Opentable("/HostAddress1,/HostAddress2,/HostAddress3,/HostAddress4,/SubnetMask1,/SubnetMask2,/SubnetMask3,/SubnetMask4,/GatewayAddress1,/GatewayAddress2,/GatewayAddress3,/GatewayAddress4,/UseDhcp", _LstWriteParameter);
                if ((bool)table.Item1)
                {
                    // The second argument names the groups to write; only the first entry of the
                    // returned list decides which message appears.
                    var res = Writetable(_Parameters, "HostAddress,SubnetMask,GateWayAddress,DhcpStatus");
                    // Item2 false shows the failure message; Item2 true with Item3 false shows
                    // nothing, and so does a table that fails to open.
                    if (res[0].Item2)
                    {
                        if (res[0].Item3)
                        {
                            new Thread(() => { CreateAndShowNotification("Host Configuration Written Successfully"); }).Start();
                        }
                    }
                    else
                    {
                        new Thread(() => { CreateAndShowNotification("Failed to Write Host Configuration"); }).Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged to the default log and the user sees no notification.
                LogAsync("TCPIP: EthernetControl :: btnHostAddrSubmit_Click : Failed to Write Host Configuration Exception: " + ex.ToString());
            }
        }
        #endregion


        #region NTP Server Settings Window

        /// <summary>
        /// NTP server 1 and then server 2 must each pass the same parse and first-octet rule as the
        /// host address before both are written together.
        /// </summary>
        private void btnNTPSub_Click(object sender, RoutedEventArgs e)
        {
            // Octets are joined with dots only for validation; the write below uses the comma and
            // "\0" form.
            var ntp1 = tbNTP1_Addr1.Text + "." + tbNTP1_Addr2.Text + "." + tbNTP1_Addr3.Text + "." + tbNTP1_Addr4.Text;

            if (!IPAddress.TryParse(ntp1, out var ip))
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in NTP1 setting"); }).Start();
                return;
            }
            string[] ipAddressParts = ntp1.Split('.');
            byte[] address = new byte[ipAddressParts.Length];
            for (int i = 0; i < ipAddressParts.Length; i++)
            {
                address[i] = Convert.ToByte(ipAddressParts[i]);
            }
            // Same effective rule as the host address: first octet 1 to 223, and not 127.
            if ((address[0] >= 1 && address[0] <= 223 && address[0] != 127)
|| (address[0] == 169 && address[1] == 254)
|| (address[0] == 192 && address[1] == 0 && address[2] == 2)
|| (address[0] == 192 && address[1] == 88 && address[2] == 99)
|| (address[0] == 192 && address[1] == 168)
|| (address[0] == 198 && address[1] == 51 && address[2] == 100)
|| (address[0] == 203 && address[1] == 0 && address[2] == 113))
            {
                // Address is Valid
            }
            else
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in NTP1 setting"); }).Start();
                return;
            }
            // Server 2 is checked only after server 1 passes, so a single notification names the
            // first failing server.
            var ntp2 = tbNTP2_Addr1.Text + "." + tbNTP2_Addr2.Text + "." + tbNTP2_Addr3.Text + "." + tbNTP2_Addr4.Text;
            if (!IPAddress.TryParse(ntp2, out var ips))
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in NTP2 setting"); }).Start();
                return;
            }
            string[] ipAddressParts1 = ntp2.Split('.');
            byte[] address1 = new byte[ipAddressParts1.Length];
            for (int i = 0; i < ipAddressParts1.Length; i++)
            {
                address1[i] = Convert.ToByte(ipAddressParts1[i]);
            }
            if ((address1[0] >= 1 && address1[0] <= 223 && address1[0] != 127)
|| (address1[0] == 169 && address1[1] == 254)
|| (address1[0] == 192 && address1[1] == 0 && address1[2] == 2)
|| (address1[0] == 192 && address1[1] == 88 && address1[2] == 99)
|| (address1[0] == 192 && address1[1] == 168)
|| (address1[0] == 198 && address1[1] == 51 && address1[2] == 100)
|| (address1[0] == 203 && address1[1] == 0 && address1[2] == 113))
            {
                // Address is Valid
            }
            else
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in NTP2 setting"); }).Start();
                return;
            }
            // Server 1 and server 2 octets take the comma and trailing "\0" form used for host
            // addresses.
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            _Parameters.Ntp1addr1 = tbNTP1_Addr1.Text + ",";
            _Parameters.Ntp1addr2 = tbNTP1_Addr2.Text + ",";
            _Parameters.Ntp1addr3 = tbNTP1_Addr3.Text + ",";
            _Parameters.Ntp1addr4 = tbNTP1_Addr4.Text + "\0";
            _Parameters.Ntp2addr1 = tbNTP2_Addr1.Text + ",";
            _Parameters.Ntp2addr2 = tbNTP2_Addr2.Text + ",";
            _Parameters.Ntp2addr3 = tbNTP2_Addr3.Text + ",";
            _Parameters.Ntp2addr4 = tbNTP2_Addr4.Text + "\0";
            // Opens only the eight NTP paths; if the table fails to open the handler ends without
            // a message.
            var table = Opentable("/NTPServer1IPaddr1,/NTPServer1IPaddr2,/NTPServer1IPaddr3,/NTPServer1IPaddr4,/NTPServer2IPaddr1,/NTPServer2IPaddr2,/NTPServer2IPaddr3,/NTPServer2IPaddr4", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                // Writes both server groups in one call; the first result entry decides the
                // message as in the host handler.
                var res = Writetable(_Parameters, "NTPServer1IPaddr,NTPServer2IPaddr");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("NTP Server Configuration Written Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write NTP Server Configuration"); }).Start();
                }
            }
        }
        #endregion

        #region DNS Configuration Window
        /// <summary>
        /// Requires all eight DNS octet boxes to be filled, then checks DNS1 and DNS2 with the same
        /// parse and first-octet rule before writing both.
        /// </summary>
        private void btnDNSSub_Click(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(tbDNS1_Addr1.Text) || string.IsNullOrEmpty(tbDNS1_Addr2.Text) || string.IsNullOrEmpty(tbDNS1_Addr3.Text) || string.IsNullOrEmpty(tbDNS1_Addr4.Text)
                 || string.IsNullOrEmpty(tbDNS2_Addr1.Text) || string.IsNullOrEmpty(tbDNS2_Addr2.Text) || string.IsNullOrEmpty(tbDNS2_Addr3.Text) || string.IsNullOrEmpty(tbDNS2_Addr4.Text))
            {
                new Thread(() => { CreateAndShowNotification("Enter Ipadress Properly"); }).Start();
                return;
            }
            // DNS1 is validated first; a failure stops the handler before DNS2 is looked at.
            var dns1 = tbDNS1_Addr1.Text + "." + tbDNS1_Addr2.Text + "." + tbDNS1_Addr3.Text + "." + tbDNS1_Addr4.Text;
            if (!IPAddress.TryParse(dns1, out var ip))
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address"); }).Start();
                return;
            }
            string[] ipAddressParts1 = dns1.Split('.');
            byte[] address1 = new byte[ipAddressParts1.Length];
            for (int i = 0; i < ipAddressParts1.Length; i++)
            {
                address1[i] = Convert.ToByte(ipAddressParts1[i]);
            }
            if ((address1[0] >= 1 && address1[0] <= 223 && address1[0] != 127)
|| (address1[0] == 169 && address1[1] == 254)
|| (address1[0] == 192 && address1[1] == 0 && address1[2] == 2)
|| (address1[0] == 192 && address1[1] == 88 && address1[2] == 99)
|| (address1[0] == 192 && address1[1] == 168)
|| (address1[0] == 198 && address1[1] == 51 && address1[2] == 100)
|| (address1[0] == 203 && address1[1] == 0 && address1[2] == 113))
            {
                // Address is Valid
            }
            else
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in NTP1 setting"); }).Start();
                return;
            }

            // DNS2 gets its own parse and range check, with its own notification text.
            var dns2 = tbDNS2_Addr1.Text + "." + tbDNS2_Addr2.Text + "." + tbDNS2_Addr3.Text + "." + tbDNS2_Addr4.Text;
            if (!IPAddress.TryParse(dns2, out var ips))
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in DNS2 settings"); }).Start();
                return;
            }
            string[] ipAddressParts = dns2.Split('.');
            byte[] address = new byte[ipAddressParts.Length];
            for (int i = 0; i < ipAddressParts.Length; i++)
            {
                address[i] = Convert.ToByte(ipAddressParts[i]);
            }
            if ((address[0] >= 1 && address[0] <= 223 && address[0] != 127)
|| (address[0] == 169 && address[1] == 254)
|| (address[0] == 192 && address[1] == 0 && address[2] == 2)
|| (address[0] == 192 && address[1] == 88 && address[2] == 99)
|| (address[0] == 192 && address[1] == 168)
|| (address[0] == 198 && address[1] == 51 && address[2] == 100)
|| (address[0] == 203 && address[1] == 0 && address[2] == 113))
            {
                // Address is Valid
            }
            else
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct IP address in DNS2 setting"); }).Start();
                return;
            }
            // Both DNS addresses use the comma and "\0" octet form.
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            _Parameters.DNS1addr1 = tbDNS1_Addr1.Text + ",";
            _Parameters.DNS1addr2 = tbDNS1_Addr2.Text + ",";
            _Parameters.DNS1addr3 = tbDNS1_Addr3.Text + ",";
            _Parameters.DNS1addr4 = tbDNS1_Addr4.Text + "\0";
            _Parameters.DNS2addr1 = tbDNS2_Addr1.Text + ",";
            _Parameters.DNS2addr2 = tbDNS2_Addr2.Text + ",";
            _Parameters.DNS2addr3 = tbDNS2_Addr3.Text + ",";
            _Parameters.DNS2addr4 = tbDNS2_Addr4.Text + "\0";
            // Opens only the eight DNS paths; the write and its messages follow the same pattern
            // as the other submit handlers.
            var table = Opentable("/DNS1IPaddress1,/DNS1IPaddress2,/DNS1IPaddress3,/DNS1IPaddress4,/DNS2IPaddress1,/DNS2IPaddress2,/DNS2IPaddress3,/DNS2IPaddress4", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                var res = Writetable(_Parameters, "DNS1IPaddr,DNS2IPaddr");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("DNS Configuration Updated Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write DNS Configuration"); }).Start();
                }
            }
        }
        #endregion


        #region Web Server Sub Menu 
        /// <summary>
        /// Writes only the web server enable flag.
        /// </summary>
        private void btn_Web_Serv_Sett_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListofWriteParameters _Parameters = new ListofWriteParameters();
                // The key comes from the first IDStatus entry whose text contains the selected
                // item's text, a substring rather than exact match; with nothing selected,
                // SelectedItem.ToString throws, the catch logs it and nothing is written.
                _Parameters.EnableWebserver = Convert.ToInt32(IDStatus.Where(x => x.Value.Contains(cmbWeb_Serv.SelectedItem.ToString())).FirstOrDefault().Key);
                // Only the single /EnableWebserver path is opened for writing.
                var table = Opentable("/EnableWebserver", _LstWriteParameter);
                if ((bool)table.Item1)
                {
                    var res = Writetable(_Parameters, "WebserverStatus");
                    if (res[0].Item2)
                    {
                        if (res[0].Item3)
                        {
                            new Thread(() => { CreateAndShowNotification("Web Server settings Written Successfully"); }).Start();
                        }
                    }
                    else
                    {
                        new Thread(() => { CreateAndShowNotification("Failed to Write Web Server Configuration"); }).Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception itself is not included in the log entry.
                LogAsync("TCPIP: EthernetControl :: CheckMaskWithRange : Failed to Check Web Server:", LogType.FileOnly);
            }
        }

        /// <summary>
        /// Dots, commas, and empty or non-numeric text get the "correct value" notice, and no write.
        /// The upper bound is inclusive, so 86400 is accepted, and negative values such as "-1"
        /// pass. The text is written as typed, not as the parsed number, so
        /// "0100" is written with its leading zero.
        /// </summary>
        private void btn_Web_Session_Timeout_Click(object sender, RoutedEventArgs e)
        {
            if (tbWebSessionTimeout.Text.Contains(".") || tbWebSessionTimeout.Text.Contains(",") || !int.TryParse(tbWebSessionTimeout.Text, out int timeout))
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct value"); }).Start();
                return;
            }
            if (timeout > 86400)
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct value always less than or equal to 86400"); }).Start();
                return;
            }
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            _Parameters.WebSessionTimeout = tbWebSessionTimeout.Text;
            // Only /WebSessionTimeout is opened; a table that fails to open ends the handler with
            // no message.
            var table = Opentable("/WebSessionTimeout", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                var res = Writetable(_Parameters, "WebSessionTimeout");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("Web Session Timeout Updated Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write Web Session Timeout"); }).Start();
                }
            }
        }
        #endregion
        #region Remaining Settings Window

        /// <summary>
        /// Writes the domain name text as typed, with no validation, so an empty box writes an
        /// empty name.
        /// </summary>
        private void btn_DnsName_Click(object sender, RoutedEventArgs e)
        {
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            _Parameters.DomainName = tbDomain_Name.Text;
            var table = Opentable("/DomainName", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                var res = Writetable(_Parameters, "DomainName");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("Domain Name Written Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write Domain Name"); }).Start();
                }
            }
        }
        /// <summary>
        /// Writes the host name as typed, unchecked, through the same open, write and notify
        /// sequence as the domain name.
        /// </summary>
        private void btnHostNameCheck_Click(object sender, RoutedEventArgs e)
        {
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            _Parameters.HostName = tbTHostName.Text;
            var table = Opentable("/HostName", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                var res = Writetable(_Parameters, "HostName");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("Host Name Updated Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write Host Name"); }).Start();
                }
            }
        }
        #endregion

        #region EtherNET/IP Modbus TCP Sub Window

        /// <summary>
        /// Checking the parent box enables both protocol checkboxes and unchecking disables them,
        /// so they can only be changed while it is checked.
        /// </summary>
        private void OnChecked(object sender, RoutedEventArgs e)
        {
            ChkEtherNetIP.IsEnabled = true;
            ChkModbusTCP.IsEnabled = true;

        }

        private void OnUnChecked(object sender, RoutedEventArgs e)
        {
            ChkEtherNetIP.IsEnabled = false;
            ChkModbusTCP.IsEnabled = false;
        }
        /// <summary>
        /// Checking EtherNet/IP disables the six identity fields and unchecking re-enables them, so
        /// the check state is the inverse of their enabled state.
        /// </summary>
        private void EtherNetIP_OnChecked(object sender, RoutedEventArgs e)
        {
            Vendor_ID.IsEnabled = false;
            product_Type.IsEnabled = false;
            product_Name.IsEnabled = false;
            Product_Code.IsEnabled = false;
            Major.IsEnabled = false;
            Minor.IsEnabled = false;
        }

        private void EtherNetIP_OnUnChecked(object sender, RoutedEventArgs e)
        {
            Vendor_ID.IsEnabled = true;
            product_Type.IsEnabled = true;
            product_Name.IsEnabled = true;
            Product_Code.IsEnabled = true;
            Major.IsEnabled = true;
            Minor.IsEnabled = true;
        }
        /// <summary>
        /// Checking Modbus TCP likewise disables its enable and IEEE format combos, and unchecking
        /// re-enables them.
        /// </summary>
        private void Modbus_TCP_OnChecked(object sender, RoutedEventArgs e)
        {
            cmbModbus_TCP_Ena.IsEnabled = false;
            cmbModbus_Ieee_Format.IsEnabled = false;

        }
        private void Modbus_TCP_OnUnChecked(object sender, RoutedEventArgs e)
        {
            cmbModbus_TCP_Ena.IsEnabled = true;
            cmbModbus_Ieee_Format.IsEnabled = true;
        }
        private void btn_EtherNetIP_Submit_Click(object sender, RoutedEventArgs e)
        {

            // All three combos need a selection; without one the user is asked for it and
            // nothing is written.
            if (cmbEther_Net_IP_Mod_En.SelectedItem == null || cmbModbus_TCP_Ena.SelectedItem == null || cmbModbus_Ieee_Format.SelectedItem == null)
            {
                new Thread(() => { CreateAndShowNotification("Please enter correct value"); }).Start();
                return;
            }
            ListofWriteParameters _Parameters = new ListofWriteParameters();
            // Each key is found by substring match, as in the web server handler.
            _Parameters.EnableEthernetIP = Convert.ToInt32(IDStatus.Where(x => x.Value.Contains(cmbEther_Net_IP_Mod_En.SelectedItem.ToString())).FirstOrDefault().Key);
            _Parameters.EnableModbus = Convert.ToInt32(IDStatus.Where(x => x.Value.Contains(cmbModbus_TCP_Ena.SelectedItem.ToString())).FirstOrDefault().Key);
            _Parameters.ModbusIEEE = Convert.ToInt32(IDStatus.Where(x => x.Value.Contains(cmbModbus_Ieee_Format.SelectedItem.ToString())).FirstOrDefault().Key);
            // All three flags go into one table over three paths and are sent in one Writetable
            // call; the first result entry decides the message.
            var table = Opentable("/EnableEthernetIp,/EnableModbusTCP,/ModbusIEEEFormat", _LstWriteParameter);
            if ((bool)table.Item1)
            {
                var res = Writetable(_Parameters, "EnableEthernetIP,EnableModbusTCP,EnabelModbusIEEE");
                if (res[0].Item2)
                {
                    if (res[0].Item3)
                    {
                        new Thread(() => { CreateAndShowNotification("Modbus TCP Options Updated Successfully"); }).Start();
                    }
                }
                else
                {
                    new Thread(() => { CreateAndShowNotification("Failed to Write Modbus TCP Options"); }).Start();
                }
            }
        }
        #endregion

        #region Port 1 Settings
        /// <summary>
        /// With auto-negotiation checked, the port 1 speed and duplex combos are disabled;
        /// unchecking re-enables them.
        /// </summary>
        private void Port1Auto_OnChecked(object sender, RoutedEventArgs e)
        {
            cmb_port1Speed.IsEnabled = false;
            cmb_port1duplexmode.IsEnabled = false;
        }

        private void Port1Auto_OnUnChecked(object sender, RoutedEventArgs e)
        {
            cmb_port1Speed.IsEnabled = true;
            cmb_port1duplexmode.IsEnabled = true;
        }
        /// <summary>
        /// Only records the mode in the shared fields and shows a message; no table is opened or
        /// written here.
        /// </summary>
        private void Port1_EnableNegoFunction(object sender, RoutedEventArgs e)
        {
            isNegoChecked = true;
            whichPort = "port1";
            ShowMessage("Negotiate Setting has applied successfully..!");
        }
        /// <summary>
        /// Sets isNegoChecked false and names port 1 as the last port changed.
        /// </summary>
        private void Port1_DisableNegoFunction(object sender, RoutedEventArgs e)
        {
            isNegoChecked = false;
            whichPort = "port1";
            ShowMessage("Manual Setting has applied successfully..!");
        }
        #endregion

        #region Port 2 Settings
        /// <summary>
        /// Port 2 counterpart of the port 1 auto-negotiate checkbox handlers.
        /// </summary>
        private void Port2Auto_OnChecked(object sender, RoutedEventArgs e)
        {
            cmb_port2Speed.IsEnabled = false;
            cmb_port2Duplexmode.IsEnabled = false;
        }

        private void Port2Auto_OnUnChecked(object sender, RoutedEventArgs e)
        {
            cmb_port2Speed.IsEnabled = true;
            cmb_port2Duplexmode.IsEnabled = true;
        }
        /// <summary>
        /// Port 2 handlers share isNegoChecked and whichPort with port 1, so the last handler to
        /// run on either port overwrites both fields.
        /// </summary>
        private void Port2_EnableNegoFunction(object sender, RoutedEventArgs e)
        {
            isNegoChecked = true;
            whichPort = "port2";
            ShowMessage("Negotiate Setting has applied successfully..!");
        }
        private void Port2_DisableNegoFunction(object sender, RoutedEventArgs e)
        {
            isNegoChecked = false;
            whichPort = "port2";
            ShowMessage("Manual Setting has applied successfully..!");
        }
        #endregion

        #region Command Submit 
        /// <summary>
        /// The permission check and the write are both done by UserInformationpermissions.
        /// </summary>
        private void btn_CmdnSubmit_Click(object sender, RoutedEventArgs e)
        {
            UserInformationpermissions();
        }
        #endregion

        #endregion
        #region User Specific Data Manage
        /// <summary>
        /// Gates the command write on the current user's access value: "Off" disables the submit
        /// button and shows a notice, while any other non-empty value enables it and writes
        /// _LstWriteParameters.
        /// </summary>
        private void UserInformationpermissions()
        {
            try
            {
                //This will check for proper user to access the functionality
                _isAccessEnabled = SessionManager.Instance.GetUserInformationdetails(SessionManager.Instance.CurrentUser);
                // ToString on a null value throws; the catch then logs and nothing is written.
                if (!string.IsNullOrEmpty(_isAccessEnabled.ToString()))
                {
                    // Exact, case-sensitive comparison: only "Off" blocks the write.
                    if (_isAccessEnabled == "Off")
                    {
                        // The shell progress indicator is set indeterminate before the notice
                        // thread starts.
                        ShellProgressIndicator.IsIndeterminate = true;
                        new Thread(() => { CreateAndShowNotification("Your current privilege won't provide you to modify device"); }).Start();
                        cmbCmd_Conf_Submit.IsEnabled = false;
                    }
                    else
                    {
                        cmbCmd_Conf_Submit.IsEnabled = true;
                        WriteParameters(_LstWriteParameters);
                    }
                }
                else
                {
                    // Empty access text leads to the login notice and no write.
                    new Thread(() => { CreateAndShowNotification("Please login with valid credentials"); }).Start();
                }
            }
            catch (Exception ex)
            {
                // The exception is not included in the log entry.
                LogAsync("TCPIP: EthernetControl :: UserInformationpermissions : Failed to read data for the user information", LogType.FileOnly);
            }
        }
        #endregion


        #region Convert units
        /// <summary>
        /// Maps the coded selection of the port 2 speed combo to text in tb_Port2Speed, then does
        /// the same for the duplex combo, so closing the speed list refreshes both boxes that the
        /// load handler also fills.
        /// </summary>
        private void combo_Port2Speed_DropDownClosed(object sender, EventArgs e)
        {
            // The as cast gives null for a non-string item or no selection, which falls to the
            // default branch and clears the box.
            string selectedEncodedValue = combo_Port2Speed.SelectedItem as string;

            // Combined information based on encoded value
            switch (selectedEncodedValue)
            {
                // Codes: "0" gives "10 Mbps", "1" gives "100 Mbps", "2" gives "1 Gbps"; anything
                // else clears the text.
                case "0":
                    tb_Port2Speed.Text = "10 Mbps";
                    break;
                case "1":
                    tb_Port2Speed.Text = "100 Mbps";
                    break;
                case "2":
                    tb_Port2Speed.Text = "1 Gbps";
                    break;
                default:
                    tb_Port2Speed.Clear();
                    break;
            }

            // Code for Port2 duplex mode
            string selectedDuplexType = combo_Port2Duplex.SelectedItem as string;

            // Combined information based on encoded value
            switch (selectedDuplexType)
            {
                // "0" shows half duplex and "1" full duplex; any other code clears the box.
                case "0":
                    tb_Port2Duplex.Text = "Half Duplex";
                    break;
                case "1":
                    tb_Port2Duplex.Text = "Full Duplex";
                    break;
                default:
                    tb_Port2Duplex.Clear();
                    break;
            }

        }

        /// <summary>
        /// Port 1 version of the same mapping, writing tb_Port1Speed and tb_Port1Duplex from the
        /// port 1 combos.
        /// </summary>
        private void combo_Port1Speed_DropDownClosed(object sender, EventArgs e)
        {
            string selectedEncodedValue = combo_Port1Speed.SelectedItem as string;

            // Combined information based on encoded value
            switch (selectedEncodedValue)
            {
                case "0":
                    tb_Port1Speed.Text = "10 Mbps";
                    break;
                case "1":
                    tb_Port1Speed.Text = "100 Mbps";
                    break;
                case "2":
                    tb_Port1Speed.Text = "1 Gbps";
                    break;
                default:
                    tb_Port1Speed.Clear();
                    break;
            }

            // Code for Port1 duplex mode
            string selectedDuplexType = combo_Port1Duplex.SelectedItem as string;

            // Combined information based on encoded value
            switch (selectedDuplexType)
            {
                case "0":
                    tb_Port1Duplex.Text = "Half Duplex";
                    break;
                case "1":
                    tb_Port1Duplex.Text = "Full Duplex";
                    break;
                default:
                    tb_Port1Duplex.Clear();
                    break;
            }

        }       
        #endregion
    }
}
