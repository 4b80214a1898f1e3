using ralnoDex.Core.Device;
using ralnoDex.Core.Common;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// DIA Control Factory Interface
    /// </summary>
    public interface IControlFactory
    {
        /// <summary>
        /// Initializes the control factory
        /// </summary>
        /// <param name="package">ControlDictionary</param>
        /// <param name="ctrlDictionaryPath"></param>
        bool Initialize(IDPIPackage package, string ctrlDictionaryPath);

        /// <summary>
        /// Creates the widget.
        /// </summary>
        /// <param name="device">The device.</param>
        /// <param name="controlDefinition">The layout definition.</param>
        /// <param name="operationMode"></param>
        /// <returns></returns>
        IWidget CreateWidget(IDeviceModel device, ControlDefinition controlDefinition, OperationMode operationMode);

        /// <summary>
        /// Creates the control.
        /// </summary>
        /// <param name="widget">The widget.</param>
        /// <param name="controlDefinition">The control definition.</param>
        /// <returns></returns>
        IControl CreateControl(IWidgetController widget, ControlDefinition controlDefinition);
    }
}
