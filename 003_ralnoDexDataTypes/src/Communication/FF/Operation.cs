/*
 * Lists the READ, WRITE and GETOD request kinds with fixed codes 0, 1 and 2.
 */
namespace ralnoDex.DataTypes.Communication.FF
{
    public enum Operation
    {
        READ = 0,
        WRITE = 1,
        GETOD = 2
    }
}
