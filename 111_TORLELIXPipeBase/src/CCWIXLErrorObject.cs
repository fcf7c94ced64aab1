using System;

namespace TORLELIX.PipeBase
{
   /// <summary>
   /// Handles the error messages passed through the IPC pipes for CCW IXL failure.
   /// </summary>
   [Serializable]
   public class CCWIXLErrorObject : GSRErrorObject
   {
      /// <summary>
      /// IXL reply error
      /// </summary>
      public const long ERR_IXLREPLY = 0xFFFFFFFF;


      /// <summary>
      /// Initializes a new instance of the CCWIXLErrorObject class for CCW IXL request failures.
      /// </summary>
      /// <param name="error">Error code.</param>
      /// <param name="msg">Error message.</param>
      public CCWIXLErrorObject(long error, string msg)
         : base(error, msg)
      {
         // An IXL failure means the comm layer did reply, so it is not counted as a failed
         // response even though the base constructor set the flag.
         this.ResponseFailed = false;
      }    
   }
}
