namespace ralnoDex.DataTypes
{
    /// <summary>
    /// The StatusCode values the data sources compare against.
    /// </summary>
    public static class StatusCodes
    {
        public const StatusCode Good = StatusCode.Good;
        public const StatusCode Bad = StatusCode.Bad;
        public const StatusCode BadConfigurationError = StatusCode.BadConfigurationError;
        public const StatusCode BadOther = StatusCode.BadOther;
        public const StatusCode BadParserConfigError = StatusCode.BadParserConfigError;
    }
}
