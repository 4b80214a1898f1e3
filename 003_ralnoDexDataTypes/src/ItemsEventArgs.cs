using System;

namespace ralnoDex.DataTypes
{
    /// <summary>
    /// Carries the read results of a subscription or a read to its listeners.
    /// </summary>
    public class ReadResultItemsEventArgs : EventArgs
    {
        public ReadResultItemsEventArgs(DpiList<ReadResult> response)
        {
            Response = response;
        }

        public DpiList<ReadResult> Response { get; private set; }
    }

    /// <summary>
    /// Event arguments of the widget mediators' pre-read, pre-write and post-write actions.
    /// </summary>
    public class ReadItemsEventArgs : EventArgs
    {
    }

    public class WriteItemsEventArgs : EventArgs
    {
    }

    public class WriteResultItemsEventArgs : EventArgs
    {
    }
}
