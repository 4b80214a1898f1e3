namespace ralnoDex.HART
{
    /// <summary>
    /// Progress value given to the device read, as a whole percentage.
    /// </summary>
    public class ProgressReportModel
    {
        /// <summary>
        /// Percentage of progress is completed
        /// </summary>
        public int PercentageComplete { get; set; } = 0;
        
    }
}
