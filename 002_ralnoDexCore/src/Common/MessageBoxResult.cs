namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Describes what MessageBox button that has been clicked.
    /// </summary>
    public enum MessageBoxResult
     {
      /// <summary>
      /// No button was clicked.
      /// </summary>
      nobutton=0,
   
   
      /// <summary>
      /// Abort button clicked.
      /// </summary>
      buttonAbort,
   
   
      /// <summary>
      /// Retry button clicked.
      /// </summary>
      buttonRetry,
   
   
      /// <summary>
      /// Ignore button clicked.
      /// </summary>
      buttonIgnore,
   
   
      /// <summary>
      /// Ok button clicked.
      /// </summary>
      buttonOk,
   
   
      /// <summary>
      /// Cancel button clicked.
      /// </summary>
      buttonCancel,
   
   
      /// <summary>
      /// Yes button clicked.
      /// </summary>
      buttonYes,
   
   
      /// <summary>
      /// No button clicked.
      /// </summary>
      buttonNo,

      // Names other parts use.
      None = nobutton, Abort = buttonAbort, Retry = buttonRetry, Ignore = buttonIgnore,
      OK = buttonOk, Ok = buttonOk, Cancel = buttonCancel, Yes = buttonYes, No = buttonNo, Continue
     }
}
