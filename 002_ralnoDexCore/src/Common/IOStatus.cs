namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Describes the status of a IO variable. It describes if the value reflects
    /// the status of the variable in the device or if the status is 'edit' and value is a value
    /// that is not yet been accepted by the Device, at least there is no positive
    /// acknowledge received yet.
    /// </summary>
    public enum IOStatus
    {
        /// <summary>
        /// Error
        /// </summary>
        Error,

        /// <summary>
        /// Warning
        /// </summary>
        Warning,

        /// <summary>
        /// Good
        /// </summary>
        Good,

        /// <summary>
        /// Edit
        /// </summary>
        Edit,

        /// <summary>
        /// Onload
        /// </summary>
        Onload,

        /// <summary>
        /// OnDynamicRead
        /// </summary>
        OnDynamicRead
    };
}
