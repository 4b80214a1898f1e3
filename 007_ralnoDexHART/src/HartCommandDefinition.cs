namespace ralnoDex.HART
{
    using Core.Common;
    using Core.Configuration;
    using System.Collections.Generic;

    /// <summary>
    /// The Configuration Definition for each Hart Command.
    /// </summary>
    public class HartCommandDefinition : ConfigurationElement
    {
        private string _Operation;
        private uint _Number;

        /// <summary>
        /// Gets or sets the Operation for the Command.
        /// </summary>
        /// <value>
        /// The Operation.
        /// </value>
        [ConfigXMLField("operation")]
        public string Operation
        {
            get
            {
                return _Operation;
            }

            set
            {
                _Operation = value;
            }
        }
        /// <summary>
        /// Gets or sets the Command number.
        /// </summary>
        /// <value>
        /// The Command number.
        /// </value>
        [ConfigXMLField("number")]
        public uint Number
        {
            get
            {
                return _Number;
            }
            set
            {
                _Number = value;
            }
        }
        /// <summary>
        /// Gets or sets the Command status.
        /// </summary>
        /// <value>
        /// The Command status.
        /// </value>
        public List<ErrorDefinition> CommandStatus {
            get { return _CommandStatus; }
            set { _CommandStatus = value; }
        }
        /// <summary>
        /// Starts as an empty list so a definition with no configured status entries can still be
        /// searched; Dispose sets it to null afterwards, so readers must check for null.
        /// </summary>
        private List<ErrorDefinition> _CommandStatus = new List<ErrorDefinition>();
        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposable"></param>
        protected override void Dispose(bool disposable)
        {
            // Only the managed list is released here; the base class still gets the same flag so
            // its own cleanup runs in both cases.
            if (disposable)
            {
                if (_CommandStatus != null)
                {
                    // Clearing before dropping the reference also empties the list for anyone else
                    // still holding it from the getter.
                    _CommandStatus.Clear();
                    _CommandStatus = null;
                }
            }
            base.Dispose(disposable);
        }

    }
}
