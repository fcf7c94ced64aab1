using System;
using LORLEVEX.Model.Core;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.StatusEvent
{
   /// <summary>
   /// This class performs the data translation for the Number of Recorded Faults value.
   /// </summary>
   public class NumberOfRecordedFaultsDpiAdapter : DpiItemTranslator<UInt16>
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="NumberOfRecordedFaultsDpiAdapter"/> class.
      /// The specified IDataManager is where the data will be placed if read is used.
      /// </summary>
      /// <param name="owner">The IDataManager that will either receive or provide the data to the connection object.</param>
      /// <param name="connection">The IConnection to use for future messaging.</param>
      public NumberOfRecordedFaultsDpiAdapter(IDpiEventRecordedCountValue owner, IConnection connection) : base(owner, connection)
      {
      }

      /// <summary>
      /// Gets the read message.
      /// </summary>
      /// <param name="portNumber">The port number.</param>
      /// <param name="virtualPort">Whether this is a virtual port.</param>
      /// <returns>The read message.</returns>
      public static DpiMessage GetReadMessage(byte portNumber, bool virtualPort)
      {
         // Same request shape as the fault trip instance read; only the attribute number differs,
         // so the reply is a two byte count.
         DpiMessage message = new DpiMessage
         {
            ServiceType = DpiService.DpiGet,
            Path = DpiParsing.GetMessagePath(portNumber, virtualPort),
            ClassNumber = 19,
            InstanceNumber = 0,
            AttributeNumber = 5,
            Priority = MessagePriority.High
         };
         // The message is only built here; sending it and matching the reply are left to the
         // translator base or the caller.
         return message;
      }

      /// <summary>
      /// Initializes the translation (for a read) by creating the message used for that read
      /// and returning it.  Any data that is needed for performing the reads should be assigned
      /// to the translatorToken which is provided.
      /// </summary>
      /// <remarks>
      /// This method should be overridden and given it's own otherwise it will throw an exception.
      /// </remarks>
      /// <param name="translatorToken">Any translation state that should be persisted until after the connection layer is finished.</param>
      /// <returns>The message to send to the connection layer.</returns>
      protected override OnlineMessage InitRead(out object translatorToken)
      {
         // Get the information from the owner.
         IDpiEventRecordedCountValue owner = (IDpiEventRecordedCountValue)Owner;

         // Set the out values
         translatorToken = null;

         // Build and return the message.
         return GetReadMessage(owner.Manager.Port.Number, owner.Manager.IsVirtualDevice);
      }

      /// <summary>
      /// Attempts to parse the data from the connection layer into a value for the data manager.
      /// This method must be overridden in derived types.
      /// </summary>
      /// <param name="data">The data received from the connection layer.</param>
      /// <param name="translatorToken">The translation state that was passed into either InitRead() or InitWrite().</param>
      /// <param name="startIndex">The start index.</param>
      /// <param name="value">The actual high level data.</param>
      /// <returns>
      /// Success if the data was correctly parsed into the payload object, otherwise anything else.
      /// </returns>
      protected override Result TryParseData(byte[] data, object translatorToken, ref int startIndex, out UInt16 value)
      {
         // The token is ignored because InitRead always sets it to null. Unlike the trip instance,
         // the count is returned exactly as read, with no off-by-one adjustment.
         return TryParseData(data, ref startIndex, out value);
      }

      /// <summary>
      /// Attempts to parse the data.
      /// </summary>
      /// <param name="data">The data.</param>
      /// <param name="startIndex">The start index.</param>
      /// <param name="value">The value.</param>
      /// <returns></returns>
      public static Result TryParseData(byte[] data, ref Int32 startIndex, out UInt16 value)
      {
         // The set the out value for failures
         value = 0;

         // Verify the size
         Result result = DpiParsing.VerifyMinMaxSize(data, startIndex, 2, 2);

         // Verify success
         if (result.IsSuccess())
         {
            // Get the data
            value = BitConverter.ToUInt16(data, startIndex);

            // Move the index beyond what we just read for the caller.
            startIndex += 2;
         }

         // return the result.
         return result;
      }
   }
}
