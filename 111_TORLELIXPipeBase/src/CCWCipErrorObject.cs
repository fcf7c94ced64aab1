namespace TORLELIX.PipeBase
{
   using System;
   using System.Collections.Generic;
   using System.Linq;

   /// <summary>
   /// Handles the error messages passed through the IPC pipes for CCW CIP response (at a CIP message router layer).
   /// </summary>
   [Serializable]
   public class CCWCipErrorObject : GSRErrorObject
   {
      /// <summary>
      /// Initializes a new instance of the CCWCipErrorObject class.
      /// </summary>
      /// <param name="generalStatus">General Status</param>
      /// <param name="msg">Error message.</param>
      /// <param name="additionalStatus">Additional status</param>
      public CCWCipErrorObject(byte generalStatus, string msg, byte[] additionalStatus)
         : base(generalStatus, msg)
      {
         // The byte widens to long for the base ErrorCode, so a general status of 0x05 gives
         // ErrorCode 0x00000005, not a value in the 0xFFFFFFxx range.
         this.GeneralStatus = generalStatus;
         // A null additional status becomes an empty list, so ExtendedError and ToString never see
         // a null list from this constructor.
         if (additionalStatus == null)
         {
            this.AdditionalStatus = new List<byte>();
         }
         else
         {
            // The bytes are copied into a new list, so later changes to the caller's array do not
            // reach this object.
            this.AdditionalStatus = new List<byte>(additionalStatus);
         }
      }

      #region Properties
      /// <summary>
      /// Gets the CIP general status.
      /// </summary>
      public byte GeneralStatus { get; private set; }

      /// <summary>
      /// Gets the extended error, the first additional status byte when the general status is not zero.
      /// </summary>
      public byte ExtendedError
      {
         get
         {
            byte extError = 0;
            // A zero general status means success, so any additional bytes are ignored and 0 is
            // returned. An empty list also gives 0.
            if (this.GeneralStatus != 0 && this.AdditionalStatus.Count > 0)
            {
               extError = this.AdditionalStatus[0];
            }

            return extError;
         }
      }

      /// <summary>
      /// Gets the additional status.
      /// </summary>
      public List<byte> AdditionalStatus { get; private set; }

      #endregion

      /// <summary>
      /// General formatter provide more detail messages.
      /// </summary>
      /// <returns>Formatted string containing error object information.</returns>
      public override string ToString()
      {
         // The additional status bytes are printed space-separated after the "GeneralStatus:"
         // label. For example, bytes {0x01, 0x02} print as "01 02".
         return string.Format(
            "0x{0:x8} - {1} GeneralStatus: {2}", ErrorCode, Message, 
            AdditionalStatus == null ? "<empty>" : BitConverter.ToString(AdditionalStatus.ToArray()).Replace("-", " "));
      }
   }
}
