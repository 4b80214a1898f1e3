using ralnoDex.Core.Common;
using ralnoDex.Core.Log;

namespace ralnoDex.Core.UI.Operations
{
    /// <summary>
    /// This class represents Popup tyoe of operation in onOk, onCancel and onError  of widget.
    /// </summary>
	public class PopupOperation : OperationBase
	{
        #region Private Fields

        //Popup operation Definition
        private PopUpOperationDefinition _Definition = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Constructor to initialize the PopupOperation. 
        /// </summary>
        /// <param name="definition">Operation definition</param>
        /// <param name="widgetController">ViewController</param>
        /// <param name="logger">Logger</param>
        public PopupOperation(PopUpOperationDefinition definition, IWidgetController widgetController, ILogger logger)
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
            // Widget names the popup to launch; without it nothing is deactivated or launched.
            if (_Definition == null || string.IsNullOrEmpty(_Definition.Widget))
            {
                _Log.Error(string.Format("PopupOperation :: Execute : Failed to launch popup. Definition or widget is null"), LogType.Application);
                return false;
            }

            // The device comes from the widget controller at construction, so a missing controller
            // also ends here.
            if (_Device == null)
            {
                _Log.Error(string.Format("PopupOperation :: Execute : Failed to launch popup {0}. Device object is null.", _Definition.Widget), LogType.Application);
                return false;
            }

            // The current widget is deactivated before the popup opens.
            if (_WidgetController != null)
            {
                _WidgetController.Deactivate();
            }

            _Device.LaunchPopup(_Definition.Widget);

            // True means the launch was requested; the outcome of the popup itself is not reported
            // here.
            return true;
        }
        #endregion
    }
}
