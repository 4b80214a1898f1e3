/*
 * Declares a disposable UI control that carries its definition, widget controller, device model,
 * logger and enabled and visible flags, with Initialize to set it up.
 */
using System;
using ralnoDex.Core.Common;
using ralnoDex.Core.Device;
using ralnoDex.Core.Log;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// An interface for a DIA UI control.
    /// </summary>
    public interface IControl : IDisposable
    {
        ControlDefinition Definition { get; set; }
        IWidgetController Controller { get; set; }
        IDeviceModel Device { get; set; }
        bool Enabled { get; set; }
        bool Visible { get; set; }
        ILogger Logger { get; set; }

        void Initialize();
    }
}
