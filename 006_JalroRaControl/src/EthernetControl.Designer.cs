namespace JalroRa.Control {
    /// <summary>
    /// EthernetControl
    /// </summary>
    public partial class EthernetControl : global::ralnoDex.Core.DataControl, global::System.Windows.Markup.IComponentConnector {
        #region IComponentConnector

        #pragma warning disable 1591
        void global::System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            switch (connectionId) {

            #region GroupBox grpEthernet

            case 1:
                this.grpEthernet = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region GroupBox grpGeneral

            case 2:
                this.grpGeneral = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblBaseProtocalStack

            case 3:
                this.lblBaseProtocalStack = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbBaseProtocalStack

            case 4:
                this.cmbBaseProtocalStack = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region Button btnActivateEthernetIP

            case 5:
                this.btnActivateEthernetIP = ((global::System.Windows.Controls.Button)(target));
                return;
            #endregion

            #region Button btnActivatePROFINET

            case 6:
                this.btnActivatePROFINET = ((global::System.Windows.Controls.Button)(target));
                return;
            #endregion

            #region GroupBox grpInternetLayer

            case 7:
                this.grpInternetLayer = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblDHCPClient

            case 8:
                this.lblDHCPClient = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image DhcpEditIcon

            case 9:
                this.DhcpEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbDHCPClient

            case 10:
                this.cmbDHCPClient = ((global::System.Windows.Controls.ComboBox)(target));

                #line 290 "..\..\Control.xaml"
                this.cmbDHCPClient.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbDHCPClient_SelectionChanged);

                #line default
                #line hidden

                #line 291 "..\..\Control.xaml"
                this.cmbDHCPClient.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblHostIPAddress

            case 11:
                this.lblHostIPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshiconHostIP

            case 12:
                this.refreshiconHostIP = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region Grid HostIP

            case 13:
                this.HostIP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image Host1EditIcon

            case 14:
                this.Host1EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtHostIP1

            case 15:
                this.txtHostIP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 303 "..\..\Control.xaml"
                this.txtHostIP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 304 "..\..\Control.xaml"
                this.txtHostIP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.UIElement_OnLostFocus1);

                #line default
                #line hidden

                #line 305 "..\..\Control.xaml"
                this.txtHostIP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP1_KeyDown);

                #line default
                #line hidden

                #line 306 "..\..\Control.xaml"
                this.txtHostIP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblHostIP1

            case 16:
                this.lblHostIP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Host2EditIcon

            case 17:
                this.Host2EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtHostIP2

            case 18:
                this.txtHostIP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 314 "..\..\Control.xaml"
                this.txtHostIP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 315 "..\..\Control.xaml"
                this.txtHostIP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.UIElement_OnLostFocus2);

                #line default
                #line hidden

                #line 316 "..\..\Control.xaml"
                this.txtHostIP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP2_KeyDown);

                #line default
                #line hidden

                #line 317 "..\..\Control.xaml"
                this.txtHostIP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblHostIP2

            case 19:
                this.lblHostIP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Host3EditIcon

            case 20:
                this.Host3EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtHostIP3

            case 21:
                this.txtHostIP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 325 "..\..\Control.xaml"
                this.txtHostIP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 326 "..\..\Control.xaml"
                this.txtHostIP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.UIElement_OnLostFocus3);

                #line default
                #line hidden

                #line 327 "..\..\Control.xaml"
                this.txtHostIP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP3_KeyDown);

                #line default
                #line hidden

                #line 328 "..\..\Control.xaml"
                this.txtHostIP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblHostIP3

            case 22:
                this.lblHostIP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Host4EditIcon

            case 23:
                this.Host4EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtHostIP4

            case 24:
                this.txtHostIP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 336 "..\..\Control.xaml"
                this.txtHostIP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 337 "..\..\Control.xaml"
                this.txtHostIP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.UIElement_OnLostFocus4);

                #line default
                #line hidden

                #line 338 "..\..\Control.xaml"
                this.txtHostIP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP4_KeyDown);

                #line default
                #line hidden

                #line 339 "..\..\Control.xaml"
                this.txtHostIP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtHostIP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblHostIP4

            case 25:
                this.lblHostIP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Label lblSubnetMask

            case 26:
                this.lblSubnetMask = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid subnetMaskIP

            case 27:
                this.subnetMaskIP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image sub1EditIcon

            case 28:
                this.sub1EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtSubnetIP1

            case 29:
                this.txtSubnetIP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 351 "..\..\Control.xaml"
                this.txtSubnetIP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 353 "..\..\Control.xaml"
                this.txtSubnetIP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtSubnetIP1_LostFocus);

                #line default
                #line hidden

                #line 355 "..\..\Control.xaml"
                this.txtSubnetIP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP1_KeyDown);

                #line default
                #line hidden

                #line 356 "..\..\Control.xaml"
                this.txtSubnetIP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSubnetIP1

            case 30:
                this.lblSubnetIP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image sub2EditIcon

            case 31:
                this.sub2EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtSubnetIP2

            case 32:
                this.txtSubnetIP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 363 "..\..\Control.xaml"
                this.txtSubnetIP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 364 "..\..\Control.xaml"
                this.txtSubnetIP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtSubnetIP2_LostFocus);

                #line default
                #line hidden

                #line 365 "..\..\Control.xaml"
                this.txtSubnetIP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP2_KeyDown);

                #line default
                #line hidden

                #line 366 "..\..\Control.xaml"
                this.txtSubnetIP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSubnetIP2

            case 33:
                this.lblSubnetIP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image sub3EditIcon

            case 34:
                this.sub3EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtSubnetIP3

            case 35:
                this.txtSubnetIP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 373 "..\..\Control.xaml"
                this.txtSubnetIP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 374 "..\..\Control.xaml"
                this.txtSubnetIP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtSubnetIP3_LostFocus);

                #line default
                #line hidden

                #line 375 "..\..\Control.xaml"
                this.txtSubnetIP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP3_KeyDown);

                #line default
                #line hidden

                #line 376 "..\..\Control.xaml"
                this.txtSubnetIP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSubnetIP3

            case 36:
                this.lblSubnetIP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image sub4EditIcon

            case 37:
                this.sub4EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtSubnetIP4

            case 38:
                this.txtSubnetIP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 382 "..\..\Control.xaml"
                this.txtSubnetIP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 383 "..\..\Control.xaml"
                this.txtSubnetIP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtSubnetIP4_LostFocus);

                #line default
                #line hidden

                #line 384 "..\..\Control.xaml"
                this.txtSubnetIP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP4_KeyDown);

                #line default
                #line hidden

                #line 385 "..\..\Control.xaml"
                this.txtSubnetIP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtSubnetIP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSubnetIP4

            case 39:
                this.lblSubnetIP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Label lblGatewayIPAddress

            case 40:
                this.lblGatewayIPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid gatewayIP

            case 41:
                this.gatewayIP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image gate1EditIcon

            case 42:
                this.gate1EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtgatewayIP1

            case 43:
                this.txtgatewayIP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 396 "..\..\Control.xaml"
                this.txtgatewayIP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 398 "..\..\Control.xaml"
                this.txtgatewayIP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtgatewayIP1_LostFocus);

                #line default
                #line hidden

                #line 400 "..\..\Control.xaml"
                this.txtgatewayIP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP1_KeyDown);

                #line default
                #line hidden

                #line 401 "..\..\Control.xaml"
                this.txtgatewayIP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblgatewayIP1

            case 44:
                this.lblgatewayIP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image gate2EditIcon

            case 45:
                this.gate2EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtgatewayIP2

            case 46:
                this.txtgatewayIP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 408 "..\..\Control.xaml"
                this.txtgatewayIP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 409 "..\..\Control.xaml"
                this.txtgatewayIP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtgatewayIP2_LostFocus);

                #line default
                #line hidden

                #line 410 "..\..\Control.xaml"
                this.txtgatewayIP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP2_KeyDown);

                #line default
                #line hidden

                #line 411 "..\..\Control.xaml"
                this.txtgatewayIP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblgatewayIP2

            case 47:
                this.lblgatewayIP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image gate3EditIcon

            case 48:
                this.gate3EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtgatewayIP3

            case 49:
                this.txtgatewayIP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 418 "..\..\Control.xaml"
                this.txtgatewayIP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 419 "..\..\Control.xaml"
                this.txtgatewayIP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtgatewayIP3_LostFocus);

                #line default
                #line hidden

                #line 420 "..\..\Control.xaml"
                this.txtgatewayIP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP3_KeyDown);

                #line default
                #line hidden

                #line 421 "..\..\Control.xaml"
                this.txtgatewayIP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblgatewayIP3

            case 50:
                this.lblgatewayIP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image gate4EditIcon

            case 51:
                this.gate4EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtgatewayIP4

            case 52:
                this.txtgatewayIP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 428 "..\..\Control.xaml"
                this.txtgatewayIP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 429 "..\..\Control.xaml"
                this.txtgatewayIP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtgatewayIP4_LostFocus);

                #line default
                #line hidden

                #line 430 "..\..\Control.xaml"
                this.txtgatewayIP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP4_KeyDown);

                #line default
                #line hidden

                #line 431 "..\..\Control.xaml"
                this.txtgatewayIP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtgatewayIP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblgatewayIP4

            case 53:
                this.lblgatewayIP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Label lblNTPServer1IPAddress

            case 54:
                this.lblNTPServer1IPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid NTPServer1IP

            case 55:
                this.NTPServer1IP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image ntp11EditIcon

            case 56:
                this.ntp11EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer1IP1

            case 57:
                this.txtNTPServer1IP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 443 "..\..\Control.xaml"
                this.txtNTPServer1IP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 444 "..\..\Control.xaml"
                this.txtNTPServer1IP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer1IP1_LostFocus);

                #line default
                #line hidden

                #line 445 "..\..\Control.xaml"
                this.txtNTPServer1IP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP1_KeyDown);

                #line default
                #line hidden

                #line 446 "..\..\Control.xaml"
                this.txtNTPServer1IP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer1IP1

            case 58:
                this.lblNTPServer1IP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp12EditIcon

            case 59:
                this.ntp12EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer1IP2

            case 60:
                this.txtNTPServer1IP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 454 "..\..\Control.xaml"
                this.txtNTPServer1IP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 455 "..\..\Control.xaml"
                this.txtNTPServer1IP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer1IP2_LostFocus);

                #line default
                #line hidden

                #line 456 "..\..\Control.xaml"
                this.txtNTPServer1IP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP2_KeyDown);

                #line default
                #line hidden

                #line 457 "..\..\Control.xaml"
                this.txtNTPServer1IP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer1IP2

            case 61:
                this.lblNTPServer1IP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp13EditIcon

            case 62:
                this.ntp13EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer1IP3

            case 63:
                this.txtNTPServer1IP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 465 "..\..\Control.xaml"
                this.txtNTPServer1IP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 466 "..\..\Control.xaml"
                this.txtNTPServer1IP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer1IP3_LostFocus);

                #line default
                #line hidden

                #line 467 "..\..\Control.xaml"
                this.txtNTPServer1IP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP3_KeyDown);

                #line default
                #line hidden

                #line 468 "..\..\Control.xaml"
                this.txtNTPServer1IP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer1IP3

            case 64:
                this.lblNTPServer1IP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp14EditIcon

            case 65:
                this.ntp14EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer1IP4

            case 66:
                this.txtNTPServer1IP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 476 "..\..\Control.xaml"
                this.txtNTPServer1IP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 477 "..\..\Control.xaml"
                this.txtNTPServer1IP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer1IP4_LostFocus);

                #line default
                #line hidden

                #line 478 "..\..\Control.xaml"
                this.txtNTPServer1IP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP4_KeyDown);

                #line default
                #line hidden

                #line 479 "..\..\Control.xaml"
                this.txtNTPServer1IP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer1IP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer1IP4

            case 67:
                this.lblNTPServer1IP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Label lblNTPServer2IPAddress

            case 68:
                this.lblNTPServer2IPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid NTPServer2IP

            case 69:
                this.NTPServer2IP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image ntp21EditIcon

            case 70:
                this.ntp21EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer2IP1

            case 71:
                this.txtNTPServer2IP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 490 "..\..\Control.xaml"
                this.txtNTPServer2IP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 492 "..\..\Control.xaml"
                this.txtNTPServer2IP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer2IP1_LostFocus);

                #line default
                #line hidden

                #line 494 "..\..\Control.xaml"
                this.txtNTPServer2IP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP1_KeyDown);

                #line default
                #line hidden

                #line 495 "..\..\Control.xaml"
                this.txtNTPServer2IP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer2IP1

            case 72:
                this.lblNTPServer2IP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp22EditIcon

            case 73:
                this.ntp22EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer2IP2

            case 74:
                this.txtNTPServer2IP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 503 "..\..\Control.xaml"
                this.txtNTPServer2IP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 504 "..\..\Control.xaml"
                this.txtNTPServer2IP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer2IP2_LostFocus);

                #line default
                #line hidden

                #line 505 "..\..\Control.xaml"
                this.txtNTPServer2IP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP2_KeyDown);

                #line default
                #line hidden

                #line 506 "..\..\Control.xaml"
                this.txtNTPServer2IP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer2IP2

            case 75:
                this.lblNTPServer2IP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp23EditIcon

            case 76:
                this.ntp23EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer2IP3

            case 77:
                this.txtNTPServer2IP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 514 "..\..\Control.xaml"
                this.txtNTPServer2IP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 515 "..\..\Control.xaml"
                this.txtNTPServer2IP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer2IP3_LostFocus);

                #line default
                #line hidden

                #line 516 "..\..\Control.xaml"
                this.txtNTPServer2IP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP3_KeyDown);

                #line default
                #line hidden

                #line 517 "..\..\Control.xaml"
                this.txtNTPServer2IP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer2IP3

            case 78:
                this.lblNTPServer2IP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ntp24EditIcon

            case 79:
                this.ntp24EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtNTPServer2IP4

            case 80:
                this.txtNTPServer2IP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 525 "..\..\Control.xaml"
                this.txtNTPServer2IP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 526 "..\..\Control.xaml"
                this.txtNTPServer2IP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtNTPServer2IP4_LostFocus);

                #line default
                #line hidden

                #line 527 "..\..\Control.xaml"
                this.txtNTPServer2IP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP4_KeyDown);

                #line default
                #line hidden

                #line 528 "..\..\Control.xaml"
                this.txtNTPServer2IP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtNTPServer2IP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblNTPServer2IP4

            case 81:
                this.lblNTPServer2IP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region StackPanel stkPnlHostname

            case 82:
                this.stkPnlHostname = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblHostname

            case 83:
                this.lblHostname = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image HostNameEditIcon

            case 84:
                this.HostNameEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtHostname

            case 85:
                this.txtHostname = ((global::System.Windows.Controls.TextBox)(target));

                #line 544 "..\..\Control.xaml"
                this.txtHostname.PreviewKeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostname_PreviewKeyDown);

                #line default
                #line hidden

                #line 545 "..\..\Control.xaml"
                this.txtHostname.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandlerHostname);

                #line default
                #line hidden

                #line 546 "..\..\Control.xaml"
                this.txtHostname.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostname_KeyDown);

                #line default
                #line hidden

                #line 547 "..\..\Control.xaml"
                this.txtHostname.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtHostname_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel stkPnlDomainname

            case 86:
                this.stkPnlDomainname = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblDomainame

            case 87:
                this.lblDomainame = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image DomainEditIcon

            case 88:
                this.DomainEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDomainame

            case 89:
                this.txtDomainame = ((global::System.Windows.Controls.TextBox)(target));

                #line 552 "..\..\Control.xaml"
                this.txtDomainame.PreviewKeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtHostname_PreviewKeyDown);

                #line default
                #line hidden

                #line 553 "..\..\Control.xaml"
                this.txtDomainame.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandlerDomainname);

                #line default
                #line hidden

                #line 554 "..\..\Control.xaml"
                this.txtDomainame.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDomainame_KeyDown);

                #line default
                #line hidden

                #line 555 "..\..\Control.xaml"
                this.txtDomainame.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDomainame_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS1IPAddress

            case 90:
                this.lblDNS1IPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid DNS1IP

            case 91:
                this.DNS1IP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image Dns11EditIcon

            case 92:
                this.Dns11EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS1IP1

            case 93:
                this.txtDNS1IP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 562 "..\..\Control.xaml"
                this.txtDNS1IP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 563 "..\..\Control.xaml"
                this.txtDNS1IP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS1IP1_LostFocus);

                #line default
                #line hidden

                #line 564 "..\..\Control.xaml"
                this.txtDNS1IP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP1_KeyDown);

                #line default
                #line hidden

                #line 565 "..\..\Control.xaml"
                this.txtDNS1IP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS1IP1

            case 94:
                this.lblDNS1IP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns12EditIcon

            case 95:
                this.Dns12EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS1IP2

            case 96:
                this.txtDNS1IP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 573 "..\..\Control.xaml"
                this.txtDNS1IP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 574 "..\..\Control.xaml"
                this.txtDNS1IP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS1IP2_LostFocus);

                #line default
                #line hidden

                #line 575 "..\..\Control.xaml"
                this.txtDNS1IP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP2_KeyDown);

                #line default
                #line hidden

                #line 576 "..\..\Control.xaml"
                this.txtDNS1IP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS1IP2

            case 97:
                this.lblDNS1IP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns13EditIcon

            case 98:
                this.Dns13EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS1IP3

            case 99:
                this.txtDNS1IP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 584 "..\..\Control.xaml"
                this.txtDNS1IP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 585 "..\..\Control.xaml"
                this.txtDNS1IP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS1IP3_LostFocus);

                #line default
                #line hidden

                #line 586 "..\..\Control.xaml"
                this.txtDNS1IP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP3_KeyDown);

                #line default
                #line hidden

                #line 587 "..\..\Control.xaml"
                this.txtDNS1IP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS1IP3

            case 100:
                this.lblDNS1IP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns14EditIcon

            case 101:
                this.Dns14EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS1IP4

            case 102:
                this.txtDNS1IP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 595 "..\..\Control.xaml"
                this.txtDNS1IP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 596 "..\..\Control.xaml"
                this.txtDNS1IP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS1IP4_LostFocus);

                #line default
                #line hidden

                #line 597 "..\..\Control.xaml"
                this.txtDNS1IP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP4_KeyDown);

                #line default
                #line hidden

                #line 598 "..\..\Control.xaml"
                this.txtDNS1IP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS1IP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS1IP4

            case 103:
                this.lblDNS1IP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Label lblDNS2IPAddress

            case 104:
                this.lblDNS2IPAddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Grid DNS2IP

            case 105:
                this.DNS2IP = ((global::System.Windows.Controls.Grid)(target));
                return;
            #endregion

            #region Image Dns21EditIcon

            case 106:
                this.Dns21EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS2IP1

            case 107:
                this.txtDNS2IP1 = ((global::System.Windows.Controls.TextBox)(target));

                #line 609 "..\..\Control.xaml"
                this.txtDNS2IP1.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 610 "..\..\Control.xaml"
                this.txtDNS2IP1.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS2IP1_LostFocus);

                #line default
                #line hidden

                #line 611 "..\..\Control.xaml"
                this.txtDNS2IP1.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP1_KeyDown);

                #line default
                #line hidden

                #line 612 "..\..\Control.xaml"
                this.txtDNS2IP1.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP1_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS2IP1

            case 108:
                this.lblDNS2IP1 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns22EditIcon

            case 109:
                this.Dns22EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS2IP2

            case 110:
                this.txtDNS2IP2 = ((global::System.Windows.Controls.TextBox)(target));

                #line 620 "..\..\Control.xaml"
                this.txtDNS2IP2.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 621 "..\..\Control.xaml"
                this.txtDNS2IP2.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS2IP2_LostFocus);

                #line default
                #line hidden

                #line 622 "..\..\Control.xaml"
                this.txtDNS2IP2.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP2_KeyDown);

                #line default
                #line hidden

                #line 623 "..\..\Control.xaml"
                this.txtDNS2IP2.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP2_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS2IP2

            case 111:
                this.lblDNS2IP2 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns23EditIcon

            case 112:
                this.Dns23EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS2IP3

            case 113:
                this.txtDNS2IP3 = ((global::System.Windows.Controls.TextBox)(target));

                #line 631 "..\..\Control.xaml"
                this.txtDNS2IP3.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 632 "..\..\Control.xaml"
                this.txtDNS2IP3.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS2IP3_LostFocus);

                #line default
                #line hidden

                #line 633 "..\..\Control.xaml"
                this.txtDNS2IP3.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP3_KeyDown);

                #line default
                #line hidden

                #line 634 "..\..\Control.xaml"
                this.txtDNS2IP3.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP3_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS2IP3

            case 114:
                this.lblDNS2IP3 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image Dns24EditIcon

            case 115:
                this.Dns24EditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDNS2IP4

            case 116:
                this.txtDNS2IP4 = ((global::System.Windows.Controls.TextBox)(target));

                #line 642 "..\..\Control.xaml"
                this.txtDNS2IP4.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 643 "..\..\Control.xaml"
                this.txtDNS2IP4.LostFocus += new global::System.Windows.RoutedEventHandler(this.txtDNS2IP4_LostFocus);

                #line default
                #line hidden

                #line 644 "..\..\Control.xaml"
                this.txtDNS2IP4.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP4_KeyDown);

                #line default
                #line hidden

                #line 645 "..\..\Control.xaml"
                this.txtDNS2IP4.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtDNS2IP4_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDNS2IP4

            case 117:
                this.lblDNS2IP4 = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region GroupBox grpwebserver

            case 118:
                this.grpwebserver = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblAccess

            case 119:
                this.lblAccess = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image WeserverEditIcon

            case 120:
                this.WeserverEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbAccess

            case 121:
                this.cmbAccess = ((global::System.Windows.Controls.ComboBox)(target));

                #line 660 "..\..\Control.xaml"
                this.cmbAccess.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbAccess_SelectionChanged);

                #line default
                #line hidden

                #line 661 "..\..\Control.xaml"
                this.cmbAccess.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSessiontimeout

            case 122:
                this.lblSessiontimeout = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image SessionEditIcon

            case 123:
                this.SessionEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtSessiontimeout

            case 124:
                this.txtSessiontimeout = ((global::System.Windows.Controls.TextBox)(target));

                #line 672 "..\..\Control.xaml"
                this.txtSessiontimeout.PreviewTextInput += new global::System.Windows.Input.TextCompositionEventHandler(this.PreviewTextInputHandler);

                #line default
                #line hidden

                #line 673 "..\..\Control.xaml"
                this.txtSessiontimeout.LostFocus += new global::System.Windows.RoutedEventHandler(this.TxtSessiontimeout_OnLostFocus);

                #line default
                #line hidden

                #line 674 "..\..\Control.xaml"
                this.txtSessiontimeout.KeyDown += new global::System.Windows.Input.KeyEventHandler(this.txtSessiontimeout_KeyDown);

                #line default
                #line hidden

                #line 675 "..\..\Control.xaml"
                this.txtSessiontimeout.KeyUp += new global::System.Windows.Input.KeyEventHandler(this.txtSessiontimeout_KeyDown);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblSessiontimeoutWarning

            case 125:
                this.lblSessiontimeoutWarning = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Button btnResetcredentials

            case 126:
                this.btnResetcredentials = ((global::System.Windows.Controls.Button)(target));

                #line 679 "..\..\Control.xaml"
                this.btnResetcredentials.Click += new global::System.Windows.RoutedEventHandler(this.btnResetcredentials_Click);

                #line default
                #line hidden
                return;
            #endregion

            #region GroupBox grpEthernetIP

            case 127:
                this.grpEthernetIP = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblEthernetIPAccess

            case 128:
                this.lblEthernetIPAccess = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image EthernetEditIcon

            case 129:
                this.EthernetEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbEthernetIPAccess

            case 130:
                this.cmbEthernetIPAccess = ((global::System.Windows.Controls.ComboBox)(target));

                #line 711 "..\..\Control.xaml"
                this.cmbEthernetIPAccess.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbEthernetIPAccess_SelectionChanged);

                #line default
                #line hidden

                #line 712 "..\..\Control.xaml"
                this.cmbEthernetIPAccess.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblDevicestatus

            case 131:
                this.lblDevicestatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon

            case 132:
                this.refreshicon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtDevicestatus

            case 133:
                this.txtDevicestatus = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblVendorID

            case 134:
                this.lblVendorID = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtVendorID

            case 135:
                this.txtVendorID = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblProductype

            case 136:
                this.lblProductype = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtProductype

            case 137:
                this.txtProductype = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblProductname

            case 138:
                this.lblProductname = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtProductname

            case 139:
                this.txtProductname = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblProductcode

            case 140:
                this.lblProductcode = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtProductcode

            case 141:
                this.txtProductcode = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblProductmajorrev

            case 142:
                this.lblProductmajorrev = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtProductmajorrev

            case 143:
                this.txtProductmajorrev = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblProductminorrev

            case 144:
                this.lblProductminorrev = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtProductminorrev

            case 145:
                this.txtProductminorrev = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region GroupBox grpProfinet

            case 146:
                this.grpProfinet = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblProfinetAccess

            case 147:
                this.lblProfinetAccess = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ProfinetEditIcon

            case 148:
                this.ProfinetEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbProfinetAccess

            case 149:
                this.cmbProfinetAccess = ((global::System.Windows.Controls.ComboBox)(target));

                #line 871 "..\..\Control.xaml"
                this.cmbProfinetAccess.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbProfinetAccess_SelectionChanged);

                #line default
                #line hidden

                #line 872 "..\..\Control.xaml"
                this.cmbProfinetAccess.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region GroupBox grpModbusTCP

            case 150:
                this.grpModbusTCP = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblModbusTCPAccess

            case 151:
                this.lblModbusTCPAccess = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image ModbusEditIcon

            case 152:
                this.ModbusEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbModbusTCPAccess

            case 153:
                this.cmbModbusTCPAccess = ((global::System.Windows.Controls.ComboBox)(target));

                #line 899 "..\..\Control.xaml"
                this.cmbModbusTCPAccess.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbModbusTCPAccess_SelectionChanged);

                #line default
                #line hidden

                #line 900 "..\..\Control.xaml"
                this.cmbModbusTCPAccess.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region Label lblIEEEFormat

            case 154:
                this.lblIEEEFormat = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image IEEEEditIcon

            case 155:
                this.IEEEEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbIEEEFormat

            case 156:
                this.cmbIEEEFormat = ((global::System.Windows.Controls.ComboBox)(target));

                #line 908 "..\..\Control.xaml"
                this.cmbIEEEFormat.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbIEEEFormat_SelectionChanged);

                #line default
                #line hidden

                #line 909 "..\..\Control.xaml"
                this.cmbIEEEFormat.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region GroupBox grpOPCUA

            case 157:
                this.grpOPCUA = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblOPCUAAccess

            case 158:
                this.lblOPCUAAccess = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbOPCUAAccess

            case 159:
                this.cmbOPCUAAccess = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region GroupBox grpDatalinklayer

            case 160:
                this.grpDatalinklayer = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblChasisMACaddress

            case 161:
                this.lblChasisMACaddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtChasisMACaddress

            case 162:
                this.txtChasisMACaddress = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1MACaddress

            case 163:
                this.lblP1MACaddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP1MACaddress

            case 164:
                this.txtP1MACaddress = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1autonegotiation

            case 165:
                this.lblP1autonegotiation = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P1NegoEditIcon

            case 166:
                this.P1NegoEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP1autonegotiation

            case 167:
                this.cmbP1autonegotiation = ((global::System.Windows.Controls.ComboBox)(target));

                #line 964 "..\..\Control.xaml"
                this.cmbP1autonegotiation.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP1autonegotiation_SelectionChanged);

                #line default
                #line hidden

                #line 965 "..\..\Control.xaml"
                this.cmbP1autonegotiation.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P1speedsetPanel

            case 168:
                this.P1speedsetPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP1speedset

            case 169:
                this.lblP1speedset = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P1speedEditIcon

            case 170:
                this.P1speedEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP1speedset

            case 171:
                this.cmbP1speedset = ((global::System.Windows.Controls.ComboBox)(target));

                #line 969 "..\..\Control.xaml"
                this.cmbP1speedset.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP1speedset_SelectionChanged);

                #line default
                #line hidden

                #line 970 "..\..\Control.xaml"
                this.cmbP1speedset.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P1duplexsetPanel

            case 172:
                this.P1duplexsetPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP1duplexset

            case 173:
                this.lblP1duplexset = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P1duplexEditIcon

            case 174:
                this.P1duplexEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP1duplexset

            case 175:
                this.cmbP1duplexset = ((global::System.Windows.Controls.ComboBox)(target));

                #line 975 "..\..\Control.xaml"
                this.cmbP1duplexset.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP1duplexset_SelectionChanged);

                #line default
                #line hidden

                #line 976 "..\..\Control.xaml"
                this.cmbP1duplexset.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P1speedstatusPanel

            case 176:
                this.P1speedstatusPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP1speedstatus

            case 177:
                this.lblP1speedstatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbP1speedstatus

            case 178:
                this.cmbP1speedstatus = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region StackPanel P1duplexststusPanel

            case 179:
                this.P1duplexststusPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP1duplexstatus

            case 180:
                this.lblP1duplexstatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbP1duplexstatus

            case 181:
                this.cmbP1duplexstatus = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region Label lblP2MACaddress

            case 182:
                this.lblP2MACaddress = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP2MACaddress

            case 183:
                this.txtP2MACaddress = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP2autonegotiation

            case 184:
                this.lblP2autonegotiation = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P2NegoEditIcon

            case 185:
                this.P2NegoEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP2autonegotiation

            case 186:
                this.cmbP2autonegotiation = ((global::System.Windows.Controls.ComboBox)(target));

                #line 1058 "..\..\Control.xaml"
                this.cmbP2autonegotiation.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP2autonegotiation_SelectionChanged);

                #line default
                #line hidden

                #line 1059 "..\..\Control.xaml"
                this.cmbP2autonegotiation.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P2speedsetPanel

            case 187:
                this.P2speedsetPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP2speedset

            case 188:
                this.lblP2speedset = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P2speedEditIcon

            case 189:
                this.P2speedEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP2speedset

            case 190:
                this.cmbP2speedset = ((global::System.Windows.Controls.ComboBox)(target));

                #line 1063 "..\..\Control.xaml"
                this.cmbP2speedset.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP2speedset_SelectionChanged);

                #line default
                #line hidden

                #line 1064 "..\..\Control.xaml"
                this.cmbP2speedset.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P2duplexsetPanel

            case 191:
                this.P2duplexsetPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP2duplexset

            case 192:
                this.lblP2duplexset = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image P2duplexEditIcon

            case 193:
                this.P2duplexEditIcon = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region ComboBox cmbP2duplexset

            case 194:
                this.cmbP2duplexset = ((global::System.Windows.Controls.ComboBox)(target));

                #line 1069 "..\..\Control.xaml"
                this.cmbP2duplexset.SelectionChanged += new global::System.Windows.Controls.SelectionChangedEventHandler(this.cmbP2duplexset_SelectionChanged);

                #line default
                #line hidden

                #line 1070 "..\..\Control.xaml"
                this.cmbP2duplexset.DropDownOpened += new global::System.EventHandler(this.cmbAccess_DropDownOpened);

                #line default
                #line hidden
                return;
            #endregion

            #region StackPanel P2speedstatusPanel

            case 195:
                this.P2speedstatusPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP2speedstatus

            case 196:
                this.lblP2speedstatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbP2speedstatus

            case 197:
                this.cmbP2speedstatus = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region StackPanel P2duplexststusPanel

            case 198:
                this.P2duplexststusPanel = ((global::System.Windows.Controls.StackPanel)(target));
                return;
            #endregion

            #region Label lblP2duplexstatus

            case 199:
                this.lblP2duplexstatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ComboBox cmbP2duplexstatus

            case 200:
                this.cmbP2duplexstatus = ((global::System.Windows.Controls.ComboBox)(target));
                return;
            #endregion

            #region GroupBox grpDiagnostics

            case 201:
                this.grpDiagnostics = ((global::System.Windows.Controls.GroupBox)(target));
                return;
            #endregion

            #region Label lblTCPconnections

            case 202:
                this.lblTCPconnections = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon1

            case 203:
                this.refreshicon1 = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtTCPconnections

            case 204:
                this.txtTCPconnections = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1received

            case 205:
                this.lblP1received = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon2

            case 206:
                this.refreshicon2 = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtP1received

            case 207:
                this.txtP1received = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1transmitted

            case 208:
                this.lblP1transmitted = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon3

            case 209:
                this.refreshicon3 = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtP1transmitted

            case 210:
                this.txtP1transmitted = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1receiveerrors

            case 211:
                this.lblP1receiveerrors = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP1receiveerrors

            case 212:
                this.txtP1receiveerrors = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP1transmcollisions

            case 213:
                this.lblP1transmcollisions = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP1transmcollisions

            case 214:
                this.txtP1transmcollisions = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP2received

            case 215:
                this.lblP2received = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon4

            case 216:
                this.refreshicon4 = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtP2received

            case 217:
                this.txtP2received = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP2transmitted

            case 218:
                this.lblP2transmitted = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region Image refreshicon5

            case 219:
                this.refreshicon5 = ((global::System.Windows.Controls.Image)(target));
                return;
            #endregion

            #region TextBox txtP2transmitted

            case 220:
                this.txtP2transmitted = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP2receiveerrors

            case 221:
                this.lblP2receiveerrors = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP2receiveerrors

            case 222:
                this.txtP2receiveerrors = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblP2transmcollisions

            case 223:
                this.lblP2transmcollisions = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region TextBox txtP2transmcollisions

            case 224:
                this.txtP2transmcollisions = ((global::System.Windows.Controls.TextBox)(target));
                return;
            #endregion

            #region Label lblStatus

            case 225:
                this.lblStatus = ((global::System.Windows.Controls.Label)(target));
                return;
            #endregion

            #region ProgressBar pbIndicator

            case 226:
                this.pbIndicator = ((global::System.Windows.Controls.ProgressBar)(target));
                return;
            #endregion

            #region Button btnSendToDevice

            case 227:
                this.btnSendToDevice = ((global::System.Windows.Controls.Button)(target));

                #line 1120 "..\..\Control.xaml"
                this.btnSendToDevice.Click += new global::System.Windows.RoutedEventHandler(this.BtnSendToDevice_OnClick);

                #line default
                #line hidden
                return;
            #endregion

                default:
                this._contentLoaded = true;
                break;
            }
        }
        #pragma warning restore 1591
        #endregion

    }
}
