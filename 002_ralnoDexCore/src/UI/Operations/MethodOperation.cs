using ralnoDex.Core.Common;
using ralnoDex.Core.Log;

namespace ralnoDex.Core.UI.Operations
{
    /// <summary>
    /// This class represents Method type of operation in onOk, onCancel and onError  of widget.
    /// </summary>
	public class MethodOperation : OperationBase
	{
        #region Private Fields

        //Method operation definition
        private MethodOperationDefinition _Definition = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize the MethodOperation. 
        /// </summary>
        /// <param name="definition">Operation definition</param>
        /// <param name="widgetController">Widget controller</param>
        /// <param name="logger">Logger</param>
        public MethodOperation(MethodOperationDefinition definition, IWidgetController widgetController, ILogger logger)
            : base(definition, widgetController, logger)
        {
            // Kept as the typed definition; the base class records only its name.
            _Definition = definition;
        }

        #endregion

        #region IOperation Methods

        /// <summary>
        /// Execute operation
        /// </summary>
        /// <returns>True if operation is successful otherwise false</returns>
        public override bool Execute()
        {
            // Widget names the method to launch; without it nothing is deactivated or launched.
            if (_Definition == null || string.IsNullOrEmpty(_Definition.Widget))
            {
                _Log.Error(string.Format("MethodOperation :: Execute : Failed to launch method. Definition or widget is null"), LogType.Application);
                return false;
            }

            // The device comes from the widget controller at construction, so a missing controller
            // also ends here.
            if (_Device == null)
            {
                _Log.Error(string.Format("MethodOperation :: Execute : Failed to launch method {0}. Device object is null.", _Definition.Widget), LogType.Application);

                return false;
            }

            // The current widget is deactivated before the method starts.
            if (_WidgetController != null )
            {
                _WidgetController.Deactivate();
            }

            _Device.LaunchMethod(_Definition.Widget);

            // True means the launch was requested; the outcome of the method itself is not
            // reported here.
            return true;
        }
        #endregion
	}
}
