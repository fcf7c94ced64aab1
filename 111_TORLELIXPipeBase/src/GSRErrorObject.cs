using System;

namespace TORLELIX.PipeBase
{
   /// <summary>
   /// Handles the error messages passed through the IPC pipes.
   /// </summary>
   [Serializable]
   public class GSRErrorObject
   {
      /// <summary>
      /// error to return when there is not connection
      /// </summary>
      public const long ERR_NOTCONNECTED = 0xFFFFFFFF;

      /// <summary>
      /// No response when doing get
      /// </summary>
      public const long ERR_COMMSNORESPONSE = 0xFFFFFFFe;
      /// <summary>
      /// Comms failed with no communication stack error.  Normally comm stack disappeared during communication.
      /// </summary>
      public const long ERR_UNSPECIFIED_COMMSERROR = 0xFFFFFFFd;


      /// <summary>
      /// Initializes a new instance of the GSRErrorObject class.
      /// </summary>
      /// <param name="error">Error code.
      /// 0xFFFFFFXX XX bytes are the CIP generic status codes from Vol 1 table B-1.1.  XX = 0-1f or e0-ff
      /// </param>
      /// <param name="msg">Error message.</param>
      public GSRErrorObject(long error, string msg)
      {
         // Every error object starts out with ResponseFailed set to true; subclasses that stand
         // for a reply from the comm layer clear it in their own constructor after this base
         // constructor has run.
         ErrorCode = error;
         Message = msg;
         this.ResponseFailed = true;
      }

      #region Properties
      /// <summary>
      /// Message of the error.
      /// </summary>
      public string Message { get; private set; }

      /// <summary>
      /// Gets the error code.  Values  are: 
      /// These messages are important for the client to take action.
      /// ERR_NOTCONNECTED 0xFFFFFFFF - There is no connection so no message is sent or received
      /// ERR_COMMSNORESPONSE 0xFFFFFFFE -  a message was sent but no respond was received.
      /// ERR_UNSPECIFIED_COMMSERROR 0xFFFFFFFD - Communication DLL error.  (No comm stack)
      /// 
      ///  Client must deal with prior value issues to make sure tag is correct after these errors.
      ///  Errors passed back  for GenralStatus error will be the CCW driver or RSLinx error code.
      /// </summary>
      public long ErrorCode { get; private set; }

      /// <summary>
      /// Gets a value indicating whether the response failed at a level where we are not connected.
      /// This would mean SendMessage did not get a comm stack response.
      /// Does not include CIP errors where there is a response from the comm layer but it indicates failure at the CIP layer.
      /// </summary>
      public bool ResponseFailed { get; protected set; }
      #endregion

      /// <summary>
      /// Sees if GSR object was  in the error or not
      /// </summary>
      /// <returns>True is connected.  No error means connected  and an ERR_NOTCONNECTED is not connected.</returns>
      public bool IsConnected()
      {
         bool isConnected = true;
         // The exact type check means only a plain GSRErrorObject can report "not connected". A
         // subclass carrying the same code, such as CCWIXLErrorObject with ERR_IXLREPLY of
         // 0xFFFFFFFF, still counts as connected.
         if (this.GetType() == typeof(GSRErrorObject))
         {
            // Only ERR_NOTCONNECTED clears the flag. ERR_COMMSNORESPONSE and
            // ERR_UNSPECIFIED_COMMSERROR still report connected, because a message could be sent.
            if (this.ErrorCode == ERR_NOTCONNECTED)
            {
               isConnected = false;
            }
         }
         return isConnected;
      }

      /// <summary>
      /// General formatter provide more detail messages.
      /// </summary>
      /// <returns>Formatted string containing error object information.</returns>
      public override string ToString()
      {
         // x8 prints the low 32 bits in hex, padded to eight digits. For example,
         // ERR_COMMSNORESPONSE prints as "0xfffffffe - <message>".
         return string.Format("0x{0:x8} - {1}", ErrorCode, Message);
      }
   }
}
