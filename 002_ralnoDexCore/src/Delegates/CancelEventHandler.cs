/*
 * Parameterless callback returning a bool; IDeviceModel.ShowProgress takes one as its cancel
 * callback.
 */
namespace ralnoDex.Core.Delegates
{
    public delegate bool CancelEventHandler();
}
