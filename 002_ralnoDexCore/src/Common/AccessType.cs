namespace ralnoDex.Core.Common
{
    /// <summary>
    /// Describes the type of access a variable has.
    /// </summary>
    public enum AccessType
     {
      /// <summary>
      /// variable has read-only access
      /// </summary>
      Read,
   
   
      /// <summary>
      /// variable has write-only access
      /// </summary>
      Write,
   
   
      /// <summary>
      /// variable has read-write access
      /// </summary>
      ReadWrite
     }
}
