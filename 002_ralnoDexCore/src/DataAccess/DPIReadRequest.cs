using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.DataAccess
{
    /// <summary>
    /// Carries one read batch to the data source; its operation receives the per-item results.
    /// </summary>
    public class DPIReadRequest : DPIRequest
    {
        public DpiList<ReadSpecifier> ReadSpecifiers { get; private set; }

        public DPIReadRequest(DpiList<ReadSpecifier> readSpecifier, OperationContext context, DeviceReadCallback readCallback, DpiAsyncOperation asyncResult)
        {
            ReadSpecifiers = readSpecifier;
            Context = context;
            AsyncResult = asyncResult;
        }
    }
}
