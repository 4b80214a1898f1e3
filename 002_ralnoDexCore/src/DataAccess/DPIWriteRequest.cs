/*
 * Bundles the specifiers, operation context, completion callback and async operation of one write
 * call, so a data source's Write override can take them as one object. OfflineDataSource completes
 * AsyncResult with the write results.
 */
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.Core.Util;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.DataAccess
{
    public class DPIWriteRequest : DPIRequest
    {
        public DpiList<WriteSpecifier> WriteSpecifiers { get; private set; }

        public DeviceWriteCallback WriteCallback { get; private set; }

        public DPIWriteRequest(DpiList<WriteSpecifier> writeSpecifier, OperationContext context, DeviceWriteCallback writeCallback, DpiAsyncOperation asyncResult)
        {
            WriteSpecifiers = writeSpecifier;
            Context = context;
            WriteCallback = writeCallback;
            AsyncResult = asyncResult;
        }
    }
}
