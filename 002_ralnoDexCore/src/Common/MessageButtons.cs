namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Describes a set of buttons.
    /// </summary>
    public enum MessageButtons
     {
      /// <summary>
      /// The button set is Abort,Retry and Ignore
      /// </summary>
      buttonsAbortRetryIgnore=0,
   
   
      /// <summary>
      /// The button set is Ok.
      /// </summary>
      buttonsOk,
   
   
      /// <summary>
      /// The button set is Ok,Cancel.
      /// </summary>
      buttonsOkCancel,
   
   
      /// <summary>
      /// The button set is Retry,Cancel.
      /// </summary>
      buttonsRetryCancel,
   
   
      /// <summary>
      /// The button set is Yes,No.
      /// </summary>
      buttonsYesNo,
   
   
      /// <summary>
      /// The button set is Yes,No,Cancel.
      /// </summary>
      buttonsYesNoCancel,

      // Names other parts use.
      OK = buttonsOk, Ok = buttonsOk, OKCancel = buttonsOkCancel, RetryCancel = buttonsRetryCancel,
      YesNo = buttonsYesNo, YesNoCancel = buttonsYesNoCancel, None, OKIgnore
     }
}
