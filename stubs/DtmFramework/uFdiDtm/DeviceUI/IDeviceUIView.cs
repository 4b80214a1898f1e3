// Stands in for the DTM framework's device-UI view contract (uFdiDtm.DeviceUI.IDeviceUIView, CloseEventDelegate) and
// its device-management service handler (uFdiDtm.DeviceUI.Context.UiDmsHandler).
using System;

namespace uFdiDtm.DeviceUI
{
    public delegate void CloseEventDelegate();

    /// <summary>A view the framework shows: it initializes, refreshes, follows the online state and asks to close.</summary>
    public interface IDeviceUIView : IDisposable
    {
        bool Initialize();
        void OnOnlineStateChanged(bool state);
        void Refresh();
        bool PrepareToRelease();
        event CloseEventDelegate Close;
    }
}

namespace uFdiDtm.DeviceUI.Context
{
    public class UiDmsHandler : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
