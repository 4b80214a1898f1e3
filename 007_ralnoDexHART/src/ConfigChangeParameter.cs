namespace ralnoDex.HART
{
    using Core.Configuration;

    /// <summary>
    /// Monitor Interval conf parameter definition.
    /// </summary>
    public class ConfigChangeParameter : ConfigurationElement
    {
        /// <summary>
        /// Gets or sets the Monitor Interval.
        /// </summary>
        /// <value>
        /// The Monitor Interval.
        /// </value>
        [ConfigXMLField("monitorInterval")]
        public int MonitorInterval { get; set; }
    }
}
