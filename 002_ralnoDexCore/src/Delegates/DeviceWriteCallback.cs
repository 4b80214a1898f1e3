using ralnoDex.Core.Data;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Delegates
{
    /// <summary>
    /// Once async call returns back the response to respective caller, caller itself calls the internal callback to notify its data arrivals.
    /// </summary>
    /// <param name="response">Response contains the status for all the Dataitems written.</param>
    public delegate void DeviceWriteCallback(DpiList<WriteResult> response);
}
