using System.Diagnostics.CodeAnalysis;
using ralnoDex.Core.Data;
using ralnoDex.Core.Localization;
using ralnoDex.Core.Subscription;
using ralnoDex.DataTypes;

namespace ralnoDex.Core.UI
{
    /// <summary>
    /// Display Help Label Text Callback
    /// </summary>
    /// <param name="text"></param>
    public delegate void HelpLabelChangedDelegate(string text);
    /// <summary>
    /// Display Help Text Callback
    /// </summary>
    /// <param name="text"></param>
    public delegate void HelpTextChangedDelegate(string text);
    /// <summary>
    /// Method abort notification callback
    /// </summary>
    /// <param name="result">abort requst is processed</param>
    public delegate void AbortMethodCallback(bool result);


    /// <summary>
    /// A generic callback to send a piece of data with a callback.
    /// </summary>
    /// <param name="data"></param>
    public delegate void GenericCallback(object data);
}
