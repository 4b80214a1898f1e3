/*
 * Manages formatters, which are subscribed by name or all at once for an operation mode. Subscribe
 * returns an id that Unsubscribe takes. GetFormattedText formats a value by formatter type and
 * format string, and events report completed reads and value changes.
 */
using ralnoDex.Core.Common;
using ralnoDex.Core.Delegates;
using System;
using System.Collections.Generic;

namespace ralnoDex.Core.Formatters
{
    public interface IFormatterManager : IDisposable
    {
        event FormattersReadCompleteDelegate FormattersReadComplete;
        event FormatterValueChangedDelegate FormatterValueChanged;
        bool Initialize();
        string Subscribe(List<string > formatters);
        void SubscribeAll(OperationMode operationMode);
        void Unsubscribe(string subscriptionId);
        string GetFormattedText(string formatterType, object value, string formatString);
    }
}
