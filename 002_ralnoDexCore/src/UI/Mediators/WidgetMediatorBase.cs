using ralnoDex.Core.UI;
using System;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;
using ralnoDex.Core.Localization;
using ralnoDex.DataTypes;
using ralnoDex.Core.Common;
using ralnoDex.Core.Data;

namespace ralnoDex.Core.UI.Mediators
{
    /// <summary>
    /// WidgetMediatorBase class
    /// </summary>
    public class WidgetMediatorBase : IWidgetMediator
    {
        /// <summary>
        /// Base for mediators. Every hook is an empty virtual, so a subclass overrides only the
        /// events it handles.
        /// </summary>
        protected string _Name;
        public string Name { get { return _Name; } }

        protected ILogger _Log = null;
        protected IDeviceModel _Device = null;
        protected IResourceProvider _ResourceProvider = null;
        protected IWidgetController _WidgetController;

        /// <summary>
        /// Constructor for Widget Mediator base
        /// </summary>
        /// <param name="name"></param>
        /// <param name="deviceWidget"></param>
        /// <param name="logger"></param>
        public WidgetMediatorBase(string name, IWidgetController deviceWidget, ILogger logger)
        {
            // deviceWidget is dereferenced and must not be null. Its Device may be null, in which
            // case _Device and _ResourceProvider stay null and subclasses must check them.
            _Log = logger;
            _Name = name;
            _WidgetController = deviceWidget;
            _Device = deviceWidget.Device;
            if (null != _Device)
            {
                _ResourceProvider = _Device.ResourceProvider;
            }
        }

        /// <summary>
        /// Initialize method
        /// </summary>
        public virtual void Initialize()
        {

        }

        /// <summary>
        /// Write action before writing the variables to Device
        /// </summary>
        public virtual void OnPreWriteAction(object source, WriteItemsEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Read action before reading the variables from Device
        /// </summary>
        public virtual void OnPreReadAction(object source, ReadItemsEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Write action after writing the variables to Device
        /// </summary>
        public virtual void OnPostWriteAction(object source, WriteResultItemsEventArgs eventArgs)
        {

        }

        /// <summary>
        /// Read action after reading the variables from Device
        /// </summary>
        public virtual void OnPostReadAction(object source, ReadResultItemsEventArgs eventArgs)
        {

        }

        /// <summary>
        /// Get the post edit action while editing widget
        /// </summary>
        public virtual void OnPostEditAction(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Action when device value changes
        /// </summary>
        public virtual void OnDeviceValueChanged(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Action when changes in Pre edit of widget
        /// </summary>
        public virtual void OnPreEditAction(object sender, DataItemEventArgs eventArgs)
        {
        }

        /// <summary>
        /// Managing widget activation 
        /// </summary>
        public virtual void OnWidgetActivate()
        {
        }

        /// <summary>
        /// Managing widget dactivation
        /// </summary>
        public virtual void OnWidgetDeactivate()
        {
        }

        /// <summary>
        /// Dispose the widget mediator base
        /// </summary>
        public void Dispose()
        {
            // Only drops references. The controller, device and resource provider are not disposed
            // here.
            Dispose(true);
        }

        /// <summary>
        /// Dispose the widget mediator base
        /// </summary>
        /// <param name="disposable"></param>
        protected virtual void Dispose(bool disposable)
        {
            // After disposal, _Device, _ResourceProvider and _WidgetController are null, while
            // _Log and _Name stay set. Subclasses that override this should call the base method.
            if (disposable)
            {
                _Device = null;
                _ResourceProvider = null;
                _WidgetController = null;
            }
        }
    }
}
