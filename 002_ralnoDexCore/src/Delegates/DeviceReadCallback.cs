using ralnoDex.Core.Data;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.Delegates
{
    /// <summary>
    /// Once async call returns back the response to respective caller, caller itself calls the internal callback to notify its data arrivals.
    /// </summary>
    /// <param name="response">Response contains the values read for all dataitems.</param>
    public delegate void DeviceReadCallback(DpiList<ReadResult> response);
}
