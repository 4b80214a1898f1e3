/*
 * Base channel contract that enables and disables communication through Begin/End pairs. Each End
 * call takes the IAsyncResult that its Begin call returned and yields the response.
 */
using ralnoDex.DataTypes.Communication;
using System;

namespace ralnoDex.Core.Communication
{
    public interface ICommunicationChannel : IDisposable
    {
        IAsyncResult BeginEnableCommunication(ConnectRequest connectRequest, AsyncCallback asyncCallback, object asyncState);
        ConnectResponse EndEnableCommunication(IAsyncResult asyncResult);
        
        IAsyncResult BeginDisableCommunication(DisconnectRequest disconnectRequest, AsyncCallback asyncCallback, object asyncState);
        DisconnectResponse EndDisableCommunication(IAsyncResult asyncResult);
    }
}
