namespace JalroRa.MetaData
{
    /// <summary>
    /// Device parameters of the Ethernet status read. The control takes their names through nameof.
    /// </summary>
    public class MibeVexEthernetMetaData
    {
        public string HMI_SER_IDX_tagFieldDeviceStatus { get; set; }
        public string ipStats { get; set; }
        public int port1EthStatsHMI_1 { get; set; }
        public int port1EthStatsHMI_2 { get; set; }
        public int port2EthStatsHMI_1 { get; set; }
        public int port2EthStatsHMI_2 { get; set; }
        public uint hostAddress1 { get; set; }
    }
}
