/*
 * Contract for a data source. It is set up with a configuration file path and torn down with
 * UnInitialize. It reads and writes item lists through Begin/End pairs under an OperationContext,
 * and a pending call can be cancelled by its IAsyncResult. It also returns variable names grouped
 * for upload, download or per command, each as a map from a string key to a name list, and raises
 * DeviceConfigurtionChanged with a parameter name.
 */
using System;
using System.Collections.Generic;
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.DataAccess
{
    public interface IDataSource : IDisposable
    {
        bool Initialize(string configFilePath);
        bool UnInitialize();
        IAsyncResult BeginRead(OperationContext context, DpiList<ReadSpecifier> itemsToRead, AsyncCallback callback, object asyncState);
        DpiList<ReadResult> EndRead(IAsyncResult asyncResult);
        IAsyncResult BeginWrite(OperationContext context, DpiList<WriteSpecifier> itemsToWrite, AsyncCallback callback, object asyncState);
        DpiList<WriteResult> EndWrite(IAsyncResult asyncResult);
        void Cancel(IAsyncResult asyncResult);
        Dictionary<string, List<string>> GetUploadItemsInChronologicalOrder();
        Dictionary<string, List<string>> GetDownloadItemsInChronologicalOrder();
        Dictionary<string, List<string>> GroupVariablesByCommand(List<ReadSpecifier> itemCollection, Operations operation);
        event DeviceConfigurationChangeEventDelegate DeviceConfigurtionChanged;
    }
}
