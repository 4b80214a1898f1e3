/*
 * Delegate type for handlers that take a ProgressInfo and return nothing.
 */
namespace ralnoDex.DataTypes
{
    public delegate void ProgressCallback(ProgressInfo progressInfo);
}
