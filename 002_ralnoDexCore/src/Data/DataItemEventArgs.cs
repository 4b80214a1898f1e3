using System;

namespace ralnoDex.Core.Data
{
    /// <summary>
    /// Event data of the data-item events (DataItemValueChangedEventDelegate, widget mediators).
    /// </summary>
    public class DataItemEventArgs : EventArgs
    {
    }
}
