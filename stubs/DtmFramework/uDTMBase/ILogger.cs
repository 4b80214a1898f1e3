// Stands in for the DTM framework's logger interface (uDTMBase.Common.ILogger) that the device UI writes its log through.
using System;

namespace uDTMBase.Common
{
    public interface ILogger
    {
        void Info(string message);
        void Error(string message);
        void Exception(string message, Exception exception);
    }
}
