namespace TORLELIX.PipeBase
{
   using System;

   /// <summary>
   /// Handles the error messages passed through the IPC pipes from exceptions
   /// </summary>
   [Serializable]
   public class CCWExceptionErrorObject : GSRErrorObject
   {
      /// <summary>
      /// Initializes a new instance of the CCWExceptionErrorObject class.
      /// </summary>
      /// <param name="error">Error code.</param>
      /// <param name="msg">Error message.</param>
      public CCWExceptionErrorObject(long error, string msg)
         : base(error, msg)
      {
      }      
   }
}
