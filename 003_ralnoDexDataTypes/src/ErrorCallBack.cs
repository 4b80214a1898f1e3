/*
 * Delegate type for handlers that receive an error as plain text.
 */
namespace ralnoDex.DataTypes
{
    public delegate void ErrorCallback(string error);
}
