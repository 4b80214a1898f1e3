namespace ralnoDex.HART
{
    using Core.Configuration;

    /// <summary>
    /// The Hart Parameter configurational definition class.
    /// </summary>
    public class HartParamDefinition : ConfigurationElement
    {
        /// <summary>
        /// Zero by default; Bitmask, ShiftLeft and ShiftRight are only stored here and are applied
        /// by whatever decodes the reply.
        /// </summary>
        private int _Bitmask = 0;
        private int _ShiftLeft = 0;
        private int _ShiftRight = 0;
        /// <summary>
        /// Defaults to -1 rather than 0 so an entry with no configured position is not mistaken for
        /// the first reply byte.
        /// </summary>
        private int _Position = -1;
        private int _BitPosition = 0;
        /// <summary>
        /// Empty rather than null so name comparisons on an unconfigured entry do not throw.
        /// </summary>
        private string _ProcessItemName = string.Empty;
        /// <summary>
        /// Kept as a string, so any sort on it is ordinal text order: "10" comes before "2".
        /// </summary>
        private string _Priority= string.Empty;

        /// <summary>
        /// Gets or sets the reply parameter position.
        /// </summary>
        /// <value>
        /// The reply parameter position.
        /// </value>
        [ConfigXMLField("position")]
        public int Position
        {
            get { return _Position; }
            set { _Position = value; }
        }

        /// <summary>
        /// Gets or sets the reply parameter bit mask for extraction of value from response.
        /// </summary>
        /// <value>
        /// The reply parameter bit mask.
        /// </value>
        [ConfigXMLField("bitmask")]
        public int Bitmask
        {
            get { return _Bitmask; }
            set { _Bitmask = value; }
        }

        /// <summary>
        /// Gets or sets the Shift left operand for bit mask operation.
        /// </summary>
        /// <value>
        /// The Shift left operand.
        /// </value>
        [ConfigXMLField("shiftLeft")]
        public int ShiftLeft
        {
            get { return _ShiftLeft; }
            set { _ShiftLeft = value; }
        }

        /// <summary>
        /// Gets or sets the Shift right operand for bit mask operation.
        /// </summary>
        /// <value>
        /// The Shift right operand.
        /// </value>
        [ConfigXMLField("shiftRight")]
        public int ShiftRight
        {
            get { return _ShiftRight; }
            set { _ShiftRight = value; }
        }
        /// <summary>
        /// Gets or sets the bit position that need to be changed in response.
        /// </summary>
        /// <value>
        /// The bit position.
        /// </value>
        [ConfigXMLField("bitPosition")]
        public int BitPosition
        {
            get { return _BitPosition; }
            set { _BitPosition = value; }
        }
        /// <summary>
        /// Gets or sets the name of the process item.
        /// </summary>
        /// <value>
        /// The name of the process item.
        /// </value>
        [ConfigXMLField("processItemName")]
        public virtual string ProcessItemName
        {
            get { return _ProcessItemName; }
            set { _ProcessItemName = value; }
        }
        /// <summary>
        /// Gets or sets the priority.
        /// </summary>
        /// <value>
        /// The priority.
        /// </value>
        [ConfigXMLField("priority")]
        public string Priority
        {
            get { return _Priority; }
            set { _Priority = value; }
        }
    }
}
