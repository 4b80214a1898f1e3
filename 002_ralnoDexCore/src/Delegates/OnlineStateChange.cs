using System;

namespace ralnoDex.Core.Delegates
{
    /// <summary>
    /// Delegate that represents FDA DevicePDDE state changed
    /// </summary>
    public delegate void OnlineStateChangeEventDelegate(bool state);

    /// <summary>
    /// Receives the name of the method popup to show.
    /// </summary>
    public delegate void ShowMethodDelegate(string methodPopupName);

    public delegate void ShowPopupDelegate(string popupName);
}
