using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;

namespace ralnoDex.Core.UI.Operations
{
    /// <summary>
    /// This class represents the operation base class from which the operation 
    /// will be inherited.
    /// </summary>
    public abstract class OperationBase : IOperation, IDisposable
    {
        #region Private Fields

        //Device model object
        protected IDeviceModel _Device = null;

        //Operation name
        private string _Name = string.Empty;
        #endregion

        #region Protected Fields

        //Widget Controller
        protected IWidgetController _WidgetController = null;

        //Logger object
        protected ILogger _Log = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize the operation base attributes
        /// </summary>
        /// <param name="definition">Operation Definition</param>
        /// <param name="widgetController">Widget Controller</param>
        /// <param name="logger">Logger object</param>
        public OperationBase(OperationDefinition definition, IWidgetController widgetController, ILogger logger )
        {
           
            // The definition must not be null, because its name is read first.
            _Name = definition.Name;            
            _Log = logger;
            _WidgetController = widgetController;
            // The device is copied from the controller only once, so a later change to the
            // controller's device is not seen by this operation.
            if (_WidgetController != null)
            {
                _Device = _WidgetController.Device;
            }
            else
            {
                // Without a controller the operation is still built, but Execute in the shown
                // operations then fails on the null device. The logger must not be null on this
                // path.
                _Log.Error("OperationBase :: OperationBase : WidgetController is Null", LogType.Application);
            }
          
        }
        #endregion

        #region IOperation Method

        /// <summary>
        /// Execute operation. This method will be implemeted by derived class.
        /// </summary>
        /// <returns>True if operation executed successfully else false</returns>
        public abstract bool Execute();
        #endregion

        #region Public properties
        /// <summary>
        /// Operation name
        /// </summary>
        public string Name
        {
            get
            {
                return _Name;
            }
        }
        #endregion

        #region IDisposable Methods

        /// <summary>
        /// Dispose the Operation object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Function to dispose this object
        /// </summary>
        /// <param name="disposable">flag to dispose the member objects</param>
        protected virtual void Dispose(bool disposable)
        {
            // References are only dropped; the operation does not dispose the device or the
            // controller.
            if (disposable)
            {
                //Remove all events & memory allocations.

                if (_Device != null)
                {
                    _Device = null;
                }

                if (_WidgetController != null)
                {
                    _WidgetController = null;
                }

            }
        }

        #endregion
    }
}
