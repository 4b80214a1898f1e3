namespace DTMFEW5xxFEX6xxFExx1xHART.Ui
{
    /// <summary>
    /// A delegate to call back UI Thread from background thread
    /// </summary>
    internal delegate void InvokeDelegate();
}
