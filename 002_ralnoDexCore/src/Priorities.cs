namespace ralnoDex.Core
{
    /// <summary>
    /// Defines the priority based on client request, have [lowest to highest order].
    /// </summary>
    public enum Priorities
    {
        /// <summary>
        /// Defines the variables importance is Critical
        /// </summary>
        Critical = 0,

        /// <summary>
        /// Defines the variables importance is High.
        /// </summary>
        High = 1,

        /// <summary>
        /// Defines the variables importance is Medium.
        /// </summary>
        Medium = 2,

        /// <summary>
        /// Defines the variables importance is Low.
        /// </summary>
        Low = 3,

        /// <summary>
        /// Defines the variables importance is None.
        /// </summary>
        None = 4
    }
}
