// Stands in for the FDI host's UI context (namespace Fdi.Dtm.Ui): whether a plug-in is opened on the online device
// or on the offline data set.
namespace Fdi.Dtm.Ui
{
    public enum Context { Offline, Online }
}
