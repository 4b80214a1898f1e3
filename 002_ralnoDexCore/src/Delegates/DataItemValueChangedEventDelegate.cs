using ralnoDex.Core.Data;

namespace ralnoDex.Core.Delegates
{
    /// <summary>
    /// Represents a method that handles DataItemValueChangedEventDelegate events
    /// to get notification of IO value changes.
    /// </summary>
    /// <param name="sender">Sender - The source of the event.</param>
    /// <param name="eventArgs">Event Data - An DataItemEventArgs that contains the event data.</param>
    public delegate void DataItemValueChangedEventDelegate(object sender, DataItemEventArgs eventArgs);
}
