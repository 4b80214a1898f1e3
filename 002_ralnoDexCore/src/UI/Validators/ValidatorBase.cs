using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI.Validators
{
    /// <summary>
    /// Validator base class for the validators.
    /// </summary>
    public abstract class ValidatorBase : IValidator
    {
        #region Fields

        //Base class fields which needs to be validated
        //used by derived validators
        //avoids multiple initilization in derived classes
        protected ILogger _Log = null;
        /// <summary>
        /// Set once by the constructor and used by derived validators without further null checks.
        /// </summary>
        protected IDeviceModel _Device = null;
        protected string _Name = null;
        
        #endregion

        #region Constructor

        /// <summary>
        /// Initializes Device object and IFlogger.
        /// </summary>
        /// <param name="Definition">FormatValidatorDefinition</param>
        /// <param name="device">Device</param>
        /// <param name="logger">Logger</param>
        public ValidatorBase(ValidatorDefinition Definition, IDeviceModel device, ILogger logger)
        {
            // The definition argument is not stored here; each derived class casts it to its own
            // definition type, keeps it, and returns it from Definition.
            _Device = device;
            // Derived validators call _Log without checking for null, so a logger is required.
            _Log = logger;
        }

        #endregion

        #region IValidator Methods

        /// <summary>
        /// Definition object to be implemented by derived classes.
        /// </summary>
        public abstract ValidatorDefinition Definition { get; set; }

        /// <summary>
        /// Gets the validator items which are to be subscribable.
        /// To be implemented by derived class
        /// </summary>
        /// <returns>DpiList of ReadSpecifier</returns>
        public abstract DpiList<ReadSpecifier> GetValidatorItems();

        /// <summary>
        /// Updates the validator items based on the result of read/subscribable .
        /// To be implemented by derived class
        /// </summary>
        /// <param name="readResults">DpiList of ReadResult</param>
        public abstract void UpdateValues(DpiList<ReadResult> readResults);

        /// <summary>
        /// Checks whether the value is valid based on the validator defined by derived class.
        ///  To be implemented by derived class
        /// </summary>
        /// <param name="value">value to be validated</param>
        /// <returns>true if value is valid otherwise false</returns>
        public abstract bool IsValid(object value);

        /// <summary>
        /// Name property for the validator
        /// </summary>
        public string Name
        {
            get
            {
                // Returns _Name, which only a derived class can assign.
                return _Name;
            }
        }
        #endregion
    }
}
