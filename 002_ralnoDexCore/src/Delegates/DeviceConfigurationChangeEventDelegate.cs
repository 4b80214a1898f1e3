/*
 * Handler type for IDataSource.DeviceConfigurtionChanged; takes a parameter name and returns a
 * bool.
 */
namespace ralnoDex.Core.Delegates
{
    public delegate bool DeviceConfigurationChangeEventDelegate(string counterParameter);
}
