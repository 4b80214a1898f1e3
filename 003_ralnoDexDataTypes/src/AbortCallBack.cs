/*
 * Delegate type for handlers that take an AbortMessage and return nothing.
 */
namespace ralnoDex.DataTypes
{
    public delegate void AbortCallback(AbortMessage abortMessage);
}
