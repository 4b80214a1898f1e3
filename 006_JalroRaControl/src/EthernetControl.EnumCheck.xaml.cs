/*
 * Turns one integer read from the device into panel state, chosen by the parameter's name, and
 * filters typed text in number fields. ReadFromDevice first selects an entry in the current option
 * list and then calls ApplyEnumcheck. For list parameters, ApplyEnumcheck replaces that list with
 * a new collection that holds key 0 only when the value is 0, reassigns ItemsSource and reselects
 * by key. For useDhcp it locks or unlocks the address fields, and for selectedMainProtocol it
 * reveals one protocol group. The collection fields are shared with ReadFromDevice, which rebuilds
 * both autonegotiation lists again after port 2. Lookup failures are logged here and never reach
 * the caller.
 */
#pragma warning disable 108

namespace JalroRa.Control
{
    using ralnoDex.Core;
    using System;
    using System.Collections.Generic;
    using System.CodeDom.Compiler;
    using System.Collections.ObjectModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;

    /// <summary>
    /// Interaction logic for EthernetControl.xaml
    /// </summary>
    public partial class EthernetControl : DataControl
    {
        #region Events
        /// <summary>
        /// Refreshes one panel control from the device value val of the parameter named by
        /// parametername. Each list case rebuilds its choice list and selects the entry whose key
        /// equals val; names with no case leave the panel unchanged.
        /// </summary>
        private void ApplyEnumcheck(int val,string parametername)
        {

            // The catch below takes every exception, so a failed lookup in one case does not stop
            // ReadFromDevice, which goes on to its next field after this call returns.
            try
            {
                // isChanged is reset before the switch, so every call clears it, even for names
                // with no case or a call that throws later.
                isChanged = false;
                // A switch on a string matches names exactly and with case, so "UseDhcp" or
                // "usedhcp" reaches the default case and changes nothing.
                switch (parametername)
                {
                    // Only IsEnabled is touched here. The text in the address fields and the
                    // values in writeParameters stay as ReadFromDevice set them.
                    case "useDhcp":
                        // A value of 1 means automatic addressing. The address, NTP and DNS fields
                        // are then locked against editing. Any other value, including 0 or an
                        // unexpected number, unlocks them.
                        if (val == 1)
                        {
                            // The same seven controls are listed again in the else branch. A field
                            // added to one list must also be added to the other, or it will stay
                            // locked or unlocked after a DHCP change.
                            HostIP.IsEnabled = false;
                            subnetMaskIP.IsEnabled = false;
                            gatewayIP.IsEnabled = false;
                            NTPServer1IP.IsEnabled = false;
                            NTPServer2IP.IsEnabled = false;
                            DNS1IP.IsEnabled = false;
                            DNS2IP.IsEnabled = false;

                        }
                        else
                        {
                            // Example: a device value of 0 or 2 lands here, and both unlock all
                            // seven fields.
                            HostIP.IsEnabled = true;
                            subnetMaskIP.IsEnabled = true;
                            gatewayIP.IsEnabled = true;
                            NTPServer1IP.IsEnabled = true;
                            NTPServer2IP.IsEnabled = true;
                            DNS1IP.IsEnabled = true;
                            DNS2IP.IsEnabled = true;
                        }
                        break;
                    // The web server access keys are 1, 4 and 5, not a run, so key and index
                    // differ. Key 4 sits at index 1, or at index 2 when the Failure entry is
                    // present.
                    case "enableWebserver":
                        if (val == 0)
                        {
                            // Clear empties the old collection, which the combo box is still
                            // showing, before the field is replaced. The list shown is empty until
                            // ItemsSource is reassigned below.
                            this.WebserverAccessCollection.Clear();
                            // The "Failure" entry with key 0 is only present when the device
                            // reports 0. That lets the current value be shown, while a device that
                            // reports a real setting is offered only 1, 4 and 5.
                            this.WebserverAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Failure"),
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(4, "Read Only"),
                                new KeyValuePair<int, string>(5, "Full")

                            };
                            // ItemsSource must be set again because the field now refers to a new
                            // collection. The control still points to the old collection that was
                            // just cleared.
                            cmbAccess.ItemsSource = WebserverAccessCollection;
                            // First throws when no entry has key val, and the catch below logs it.
                            // With val 0 this list holds key 0, so the lookup succeeds. The lookup
                            // only fails on a value the list does not hold, such as 2 or 3 here,
                            // and then the selection is left as it was.
                            cmbAccess.SelectedIndex =cmbAccess.Items.IndexOf(WebserverAccessCollection.Where(x=>x.Key==val).First());
                            
                        }
                        else if (val != 0)
                        {
                            // The else-if test is the negation of the if test, so every nonzero
                            // value takes this branch, including values with no entry.
                            this.WebserverAccessCollection.Clear();
                            // Leaving out key 0 here removes the Failure choice once the device
                            // reports a real setting, so it cannot be chosen from the list.
                            this.WebserverAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(4, "Read Only"),
                                new KeyValuePair<int, string>(5, "Full")

                            };
                            // Setting ItemsSource makes Items reflect the new collection, so the
                            // IndexOf on the next line searches the three-entry list just built.
                            cmbAccess.ItemsSource = WebserverAccessCollection;
                            // Here val is nonzero, so a value of 2 or 3 from the device has no
                            // entry in this list. First then throws and the selection is not set.
                            cmbAccess.SelectedIndex =cmbAccess.Items.IndexOf(WebserverAccessCollection.Where(x=>x.Key==val).First());
                            
                        }
                        break;
                    // EtherNet/IP access uses keys 1 to 3. Without Failure an entry's index is its
                    // key minus one, and with Failure present the index equals the key.
                    case "enableEthernetIp":
                        if (val == 0)
                        {
                            this.EthernetIpAccessCollection.Clear();
                            // Key 0 is shown as "Failure" only when the device reports 0. The
                            // access keys here are 1 to 3, while the web server list uses 1, 4 and
                            // 5.
                            this.EthernetIpAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Failure"),
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(2, "Read Only"),
                                new KeyValuePair<int, string>(3, "Full")

                            };
                            cmbEthernetIPAccess.ItemsSource = EthernetIpAccessCollection;
                            // Example: val 0 finds (0, "Failure") at index 0 of the four-entry
                            // list.
                            cmbEthernetIPAccess.SelectedIndex =cmbEthernetIPAccess.Items.IndexOf(EthernetIpAccessCollection.Where(x=>x.Key==val).First());
                           
                        }
                        else if (val != 0)
                        {
                            // Any nonzero value lands here. A value of 4 or above has no entry, so
                            // the lookup below throws and the catch logs it.
                            this.EthernetIpAccessCollection.Clear();
                            this.EthernetIpAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(2, "Read Only"),
                                new KeyValuePair<int, string>(3, "Full")

                            };
                            cmbEthernetIPAccess.ItemsSource = EthernetIpAccessCollection;
                            // Example: val 3 finds (3, "Full") at index 2 of the three-entry list.
                            cmbEthernetIPAccess.SelectedIndex = cmbEthernetIPAccess.Items.IndexOf(EthernetIpAccessCollection.Where(x => x.Key == val).First());

                        }
                        break;
                    // The group is shown by copying this control's own Visibility. If the panel
                    // itself is hidden, the group stays hidden too. Values other than 1 or 2
                    // change nothing, and neither branch hides the other group, so switching
                    // protocols can leave both groups showing.
                    case "selectedMainProtocol":
                        // Only 1 and 2 are acted on here. The protocol combo box selection itself
                        // is set by ReadFromDevice before this call.
                        if (val == 1)
                        {
                            // Assigning this.Visibility rather than Visible copies the exact
                            // state. A Collapsed panel gives a Collapsed group, and the group
                            // stays Collapsed after the panel is shown until this case runs again.
                            grpEthernetIP.Visibility = this.Visibility;
                           
                        }
                        else if(val==2)
                        {
                            // A val of 2 reveals the Profinet group through the same Visibility
                            // copy as the branch above.
                            grpProfinet.Visibility = this.Visibility;
                            
                        }
                      
                            
                        break;
                    // Modbus TCP access uses keys 1 to 3 like EtherNet/IP, but it has its own
                    // collection and combo box. The two lists can therefore differ in whether
                    // Failure is offered.
                    case "enableModbusTcp":
                        if (val == 0)
                        {
                            // When the combo box is bound to this collection, clearing it removes
                            // the entry that was selected. The box then has no selection until
                            // SelectedIndex is set below.
                            this.ModbusTCPAccessCollection.Clear();
                            // Same pattern as the EtherNet/IP list: 0 adds "Failure", and any
                            // other value is looked up among 1 to 3.
                            this.ModbusTCPAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Failure"),
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(2, "Read Only"),
                                new KeyValuePair<int, string>(3, "Full")

                            };
                            cmbModbusTCPAccess.ItemsSource = ModbusTCPAccessCollection;
                            // Example: val 0 gives index 0. A value of 5 would have no entry, and
                            // the catch would log it.
                            cmbModbusTCPAccess.SelectedIndex = cmbModbusTCPAccess.Items.IndexOf(ModbusTCPAccessCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.ModbusTCPAccessCollection.Clear();
                            this.ModbusTCPAccessCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Disabled"),
                                new KeyValuePair<int, string>(2, "Read Only"),
                                new KeyValuePair<int, string>(3, "Full")

                            };
                            cmbModbusTCPAccess.ItemsSource = ModbusTCPAccessCollection;
                            // Example: val 2 finds (2, "Read Only") at index 1 of the three-entry
                            // list.
                            cmbModbusTCPAccess.SelectedIndex = cmbModbusTCPAccess.Items.IndexOf(ModbusTCPAccessCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    // Keys come from EnumAutoNegotiate casts, so Failure is 0, Disabled is 1 and
                    // Enabled is 2. Changing the enum values changes which device numbers these
                    // lists accept.
                    case "port1AutoNegotiate":
                        if (val == (int)EnumAutoNegotiate.Failure)
                        {
                            this.P1autonegotiationCollection.Clear();
                            // The autonegotiation lists only have keys 0 to 2. A device value
                            // above 2 makes First throw, and the error is logged.
                            this.P1autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")


                            };
                            cmbP1autonegotiation.ItemsSource = P1autonegotiationCollection;
                            // Example: val 0 selects Failure at index 0. ReadFromDevice later
                            // reads this combo box's selection back when it handles port 2.
                            cmbP1autonegotiation.SelectedIndex = cmbP1autonegotiation.Items.IndexOf(P1autonegotiationCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != (int)EnumAutoNegotiate.Failure)
                        {
                            // Every value other than Failure lands here, so 3 or higher reaches
                            // the lookup below with no entry to find.
                            this.P1autonegotiationCollection.Clear();
                            // Without Failure, Disabled sits at index 0 and Enabled at index 1,
                            // one below their keys.
                            this.P1autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")


                            };
                            cmbP1autonegotiation.ItemsSource = P1autonegotiationCollection;
                            // Example: val 2 selects Enabled at index 1. ReadFromDevice may
                            // replace this list again after port 2 is read, depending on whether
                            // either port reports Failure.
                            cmbP1autonegotiation.SelectedIndex = cmbP1autonegotiation.Items.IndexOf(P1autonegotiationCollection.Where(x => x.Key == val).First());

                        }
                        break;
                    // Port 2 mirrors port 1 with its own collection and combo box. The Failure
                    // rule that spans both ports is applied in ReadFromDevice, not here.
                    case "port2AutoNegotiate":
                        // Failure is 0, so this test matches the zero tests in the other list
                        // cases.
                        if (val == (int)EnumAutoNegotiate.Failure)
                        {
                            this.P2autonegotiationCollection.Clear();
                            this.P2autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Failure, "Failure"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")


                            };
                            cmbP2autonegotiation.ItemsSource = P2autonegotiationCollection;
                            cmbP2autonegotiation.SelectedIndex = cmbP2autonegotiation.Items.IndexOf(P2autonegotiationCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != (int)EnumAutoNegotiate.Failure)
                        {
                            this.P2autonegotiationCollection.Clear();
                            this.P2autonegotiationCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Disabled, "Disabled"),
                                new KeyValuePair<int, string>((int)EnumAutoNegotiate.Enabled, "Enabled")


                            };
                            cmbP2autonegotiation.ItemsSource = P2autonegotiationCollection;
                            // Example: val 1 selects Disabled at index 0.
                            cmbP2autonegotiation.SelectedIndex = cmbP2autonegotiation.Items.IndexOf(P2autonegotiationCollection.Where(x => x.Key == val).First());

                        }
                        break;
                    // The speed and duplex cases share one shape: keys 1 and 2, plus key 0 as
                    // Unknown only when the device reports 0.
                    case "port1Speed":
                        if (val == 0)
                        {
                            this.P1speedsetCollection.Clear();
                            // For speed and duplex lists, key 0 means "Unknown" rather than
                            // "Failure". It is offered only when the device itself reports 0.
                            this.P1speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP1speedset.ItemsSource = P1speedsetCollection;
                            // Example: val 0 selects Unknown at index 0 of the three-entry list.
                            cmbP1speedset.SelectedIndex = cmbP1speedset.Items.IndexOf(P1speedsetCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            // Any nonzero value lands here. A speed code of 3 or more has no entry
                            // and is logged by the catch.
                            this.P1speedsetCollection.Clear();
                            this.P1speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP1speedset.ItemsSource = P1speedsetCollection;
                            // Example: val 2 selects "100 Mbits/s" at index 1, and val 1 selects
                            // "10 Mbits/s" at index 0.
                            cmbP1speedset.SelectedIndex = cmbP1speedset.Items.IndexOf(P1speedsetCollection.Where(x => x.Key == val).First());

                        }
                        break;
                    // This is the duplex setting for port 1. It uses the same key layout as the
                    // speed case but its own collection.
                    case "port1DuplexMode":
                        if (val == 0)
                        {
                            this.P1duplexsetCollection.Clear();
                            this.P1duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP1duplexset.ItemsSource = P1duplexsetCollection;
                            // Example: val 0 selects Unknown at index 0.
                            cmbP1duplexset.SelectedIndex = cmbP1duplexset.Items.IndexOf(P1duplexsetCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P1duplexsetCollection.Clear();
                            this.P1duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP1duplexset.ItemsSource = P1duplexsetCollection;
                            // Example: val 2 selects "Full Duplex" at index 1.
                            cmbP1duplexset.SelectedIndex = cmbP1duplexset.Items.IndexOf(P1duplexsetCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    // Status values go through the same rebuild as settings, so a status of 0
                    // makes Unknown appear in this list.
                    case "port1SpeedStatus":
                        // The status lists use the same keys as the set lists, so a status and its
                        // setting show matching text for the same number.
                        if (val == 0)
                        {
                            this.P1speedstatusCollection.Clear();
                            this.P1speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP1speedstatus.ItemsSource = P1speedstatusCollection;
                            cmbP1speedstatus.SelectedIndex = cmbP1speedstatus.Items.IndexOf(P1speedstatusCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P1speedstatusCollection.Clear();
                            this.P1speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP1speedstatus.ItemsSource = P1speedstatusCollection;
                            // Example: a status of 1 selects "10 Mbits/s" at index 0.
                            cmbP1speedstatus.SelectedIndex = cmbP1speedstatus.Items.IndexOf(P1speedstatusCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    // Port 1 duplex status uses the same keys and rebuild as the duplex setting
                    // case.
                    case "port1DuplexStatus":
                        if (val == 0)
                        {
                            this.P1duplexstatusCollection.Clear();
                            this.P1duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP1duplexstatus.ItemsSource = P1duplexstatusCollection;
                            cmbP1duplexstatus.SelectedIndex = cmbP1duplexstatus.Items.IndexOf(P1duplexstatusCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P1duplexstatusCollection.Clear();
                            this.P1duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP1duplexstatus.ItemsSource = P1duplexstatusCollection;
                            // Example: val 1 selects "Half Duplex" at index 0.
                            cmbP1duplexstatus.SelectedIndex = cmbP1duplexstatus.Items.IndexOf(P1duplexstatusCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    // The port 2 speed, duplex and status cases repeat the port 1 cases with the
                    // P2 collections and combo boxes, so a change to one port's lists must be
                    // copied to the other.
                    case "port2Speed":
                        if (val == 0)
                        {
                            this.P2speedsetCollection.Clear();
                            this.P2speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP2speedset.ItemsSource = P2speedsetCollection;
                            // Example: val 0 selects Unknown at index 0.
                            cmbP2speedset.SelectedIndex = cmbP2speedset.Items.IndexOf(P2speedsetCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P2speedsetCollection.Clear();
                            this.P2speedsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP2speedset.ItemsSource = P2speedsetCollection;
                            // Example: val 1 selects "10 Mbits/s" at index 0.
                            cmbP2speedset.SelectedIndex = cmbP2speedset.Items.IndexOf(P2speedsetCollection.Where(x => x.Key == val).First());

                        }
                        break;
                    case "port2DuplexMode":
                        if (val == 0)
                        {
                            this.P2duplexsetCollection.Clear();
                            this.P2duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP2duplexset.ItemsSource = P2duplexsetCollection;
                            cmbP2duplexset.SelectedIndex = cmbP2duplexset.Items.IndexOf(P2duplexsetCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P2duplexsetCollection.Clear();
                            this.P2duplexsetCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP2duplexset.ItemsSource = P2duplexsetCollection;
                            // Example: val 2 selects "Full Duplex" at index 1.
                            cmbP2duplexset.SelectedIndex = cmbP2duplexset.Items.IndexOf(P2duplexsetCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    case "port2SpeedStatus":
                        if (val == 0)
                        {
                            this.P2speedstatusCollection.Clear();
                            this.P2speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP2speedstatus.ItemsSource = P2speedstatusCollection;
                            cmbP2speedstatus.SelectedIndex = cmbP2speedstatus.Items.IndexOf(P2speedstatusCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P2speedstatusCollection.Clear();
                            this.P2speedstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "10 Mbits/s"),
                                new KeyValuePair<int, string>(2, "100 Mbits/s")



                            };
                            cmbP2speedstatus.ItemsSource = P2speedstatusCollection;
                            // Example: val 2 selects "100 Mbits/s" at index 1.
                            cmbP2speedstatus.SelectedIndex = cmbP2speedstatus.Items.IndexOf(P2speedstatusCollection.Where(x => x.Key == val).First());
                        }
                        break;
                    // Port 2 duplex status uses the same key layout as port 2 duplex mode.
                    case "port2DuplexStatus":
                        if (val == 0)
                        {
                            this.P2duplexstatusCollection.Clear();
                            this.P2duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(0, "Unknown"),
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP2duplexstatus.ItemsSource = P2duplexstatusCollection;
                            cmbP2duplexstatus.SelectedIndex = cmbP2duplexstatus.Items.IndexOf(P2duplexstatusCollection.Where(x => x.Key == val).First());

                        }
                        else if (val != 0)
                        {
                            this.P2duplexstatusCollection.Clear();
                            this.P2duplexstatusCollection = new ObservableCollection<KeyValuePair<int, string>>
                            {
                                new KeyValuePair<int, string>(1, "Half Duplex"),
                                new KeyValuePair<int, string>(2, "Full Duplex")



                            };
                            cmbP2duplexstatus.ItemsSource = P2duplexstatusCollection;
                            // Example: a call with val 0 followed by a call with val 2 removes
                            // Unknown, and the second call selects "Full Duplex" at index 1.
                            cmbP2duplexstatus.SelectedIndex = cmbP2duplexstatus.Items.IndexOf(P2duplexstatusCollection.Where(x => x.Key == val).First());
                        }
                        break;

                    // A name such as "modbusIEEEFormat" has no case, so it ends here with the
                    // panel untouched.
                    default:
                        break;
                }

            }

            catch (Exception exp)
            {
                // Only the stack trace is logged, not the exception message. A failed lookup
                // leaves the control in whatever state the steps before it reached. For example,
                // after ItemsSource is set but before SelectedIndex, the list shows with no
                // selection.
                _Log.Error("ApplyEnumcheck :: " + exp.StackTrace);

            }

        }
        /// <summary>
        /// Attached to number fields, this is meant to block non-digit typing before the text
        /// changes.
        /// </summary>
        private void PreviewTextInputHandler(object sender, TextCompositionEventArgs e)
        {
            // Rejects any text holding a character other than a digit or whitespace. Setting
            // Handled to true stops the text from reaching the box, so "12" goes through and "1a"
            // or "-" is dropped. Whitespace passes this check, so a space can still be typed.
            // Pasted text does not raise this event and is not filtered here.
            Regex regex = new Regex("[^0-9\\s]+");
            // IsMatch searches the whole composition, so one bad character rejects all of it:
            // "12a" is dropped entirely rather than entering "12". An empty composition matches
            // nothing and passes through.
            e.Handled = regex.IsMatch(e.Text);

        }

        #endregion
    }
}
