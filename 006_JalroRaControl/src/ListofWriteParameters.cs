/*
 * Carries the values a submit handler sends to Writetable; each handler sets only the members of
 * its own group, leaving the rest null for strings or 0 for numbers. Address octets are stored as
 * strings that already carry their separators, while flags and coded choices are integer keys from
 * the screen's lookup tables.
 */
using System.Windows;
using System.Windows.Controls;
using ralnoDex.Core.Log;

namespace JalroRa.Control
{
    public class ListofWriteParameters
    {
        #region Host Settings

        /// <summary>
        /// Key of the selected DHCP text; stays 0 when the host handler finds no selection.
        /// </summary>
        public int Dhcp { get; set; }
        /// <summary>
        /// Octets 1 to 3 end with a comma and octet 4 with "\0"; the same holds for the subnet,
        /// gateway, NTP and DNS groups.
        /// </summary>
        public string Hostaddr1 { get; set; }
        public string Hostaddr2 { get; set; }

        public string Hostaddr3 { get; set; }

        public string Hostaddr4 { get; set; }

        public string Subnetaddr1 { get; set; }

        public string Subnetaddr2 { get; set; }

        public string Subnetaddr3 { get; set; }

        public string Subnetaddr4 { get; set; }

        public string Gatewayaddr1 { get; set; }

        public string Gatewayaddr2 { get; set; }

        public string Gatewayaddr3 { get; set; }

        public string Gatewayaddr4 { get; set; }


        #endregion


        public string Ntp1addr1 { get; set; }

        public string Ntp1addr2 { get; set; }

        public string Ntp1addr3 { get; set; }

        public string Ntp1addr4 { get; set; }

        public string Ntp2addr1 { get; set; }

        public string Ntp2addr2 { get; set; }

        public string Ntp2addr3 { get; set; }

        public string Ntp2addr4 { get; set; }

        public string DNS1addr1 { get; set; }

        public string DNS1addr2 { get; set; }

        public string DNS1addr3 { get; set; }

        public string DNS1addr4 { get; set; }

        public string DNS2addr1 { get; set; }

        public string DNS2addr2 { get; set; }

        public string DNS2addr3 { get; set; }

        public string DNS2addr4 { get; set; }

        public int EnableWebserver { get; set; }

        /// <summary>
        /// Kept as text, so the typed form, leading zeros included, reaches the write.
        /// </summary>
        public string WebSessionTimeout { get; set; }
        public string HostName { get; set; }

        public string DomainName { get; set; }

        /// <summary>
        /// Filled from IDStatus keys by the EtherNet/IP submit handler.
        /// </summary>
        public int EnableEthernetIP { get; set; }

        public int EnableModbus { get; set; }

        public int ModbusIEEE { get; set; }

        public int Port1Nego { get; set; }

        public int Port1Speed { get; set; }

        public int Port1Duplex { get; set; }

        public int Port2Nego { get; set; }

        public int Port2Speed { get; set; }

        public int Port2Duplex { get; set; }



    }
}
