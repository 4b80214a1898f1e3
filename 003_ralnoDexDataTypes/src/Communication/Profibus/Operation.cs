/*
 * Lists the two Profibus request kinds: READ as 0 and WRITE as 1.
 */
namespace ralnoDex.DataTypes.Communication.Profibus
{
    public enum Operation
    {
        READ = 0,
        WRITE = 1
    }
}
