namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Describes the type of message (icon is shown in MessageBox).
    /// </summary>
    public enum MessageType
     {
      /// <summary>
      /// The message box will contain an exclamation icon.
      /// </summary>
      messageExclamation=0,
   
   
      /// <summary>
      /// The message box will contain an information icon.
      /// </summary>
      messageInformation,
   
   
      /// <summary>
      /// The message box will contain aquestion mark icon.
      /// </summary>
      messageQuestion,
   
   
      /// <summary>
      /// The message box will contain a stop sign icon.
      /// </summary>
      messageStop,

      // Names other parts use.
      Warning = messageExclamation, Information = messageInformation, Info = messageInformation,
      Question = messageQuestion, Error = messageStop
     }
}
