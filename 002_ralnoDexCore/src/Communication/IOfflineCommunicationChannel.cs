/*
 * Adds per-item reads and writes to the channel. OfflineDataSource calls EndRead or EndWrite right
 * after each Begin call with no callback, so each item finishes before the next starts.
 */
using ralnoDex.DataTypes;
using ralnoDex.DataTypes.Communication;
using System;

namespace ralnoDex.Core.Communication
{
    public interface IOfflineCommunicationChannel : ICommunicationChannel, IDisposable
    {
        IAsyncResult BeginRead(ReadSpecifier readRequest, AsyncCallback asyncCallback, object asyncState);
        ReadResult EndRead(IAsyncResult asyncResult);
        IAsyncResult BeginWrite(WriteSpecifier writeRequest, AsyncCallback asyncCallback, object asyncState);
        WriteResult EndWrite(IAsyncResult asyncResult);
    }
}
