using System;

namespace TORLELIX.PipeBase
{
   /// <summary>
   /// Handles the error messages passed through the IPC pipes for CCW Named pipe failure.
   /// </summary>
   [Serializable]
   public class CCWNamedPipeErrorObject : GSRErrorObject
   {
      /// <summary>
      /// Initializes a new instance of the CCWNamedPipeErrorObject class for CCW named pipe failures.
      /// </summary>
      /// <param name="error">Error code.</param>
      /// <param name="msg">Error message.</param>
      public CCWNamedPipeErrorObject(long error, string msg)
         : base(error, msg)
      {
         // This repeats what the base constructor already set. Named pipe failures stay counted as
         // failed responses.
         this.ResponseFailed = true;
      }
   }
}
