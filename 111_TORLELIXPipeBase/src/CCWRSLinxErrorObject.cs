namespace TORLELIX.PipeBase
{
   using System;

   /// <summary>
   /// Handles the error messages passed through the IPC pipes from RSLinx.
   /// </summary>
   [Serializable]
   public class CCWRSLinxErrorObject : GSRErrorObject
   {
      /// <summary>
      /// Initializes a new instance of the CCWRSLinxErrorObject class.
      /// </summary>
      /// <param name="error">Error code.</param>
      /// <param name="msg">Error message.</param>
      public CCWRSLinxErrorObject(long error, string msg)
         : base(error, msg)
      {
      }
      
      /// <summary>
      /// General formatter provide more detail messages.
      /// </summary>
      /// <returns>Formatted string containing error object information.</returns>
      public override string ToString()
      {
         // Unlike the base format, the code comes first after a "GeneralStatus:" label. It carries
         // the driver's own error code, not a CIP status.
         return string.Format("GeneralStatus: 0x{0:x8} {1}", ErrorCode, Message);
      }
   }
}
