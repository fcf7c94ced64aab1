/*
 * Builds and sends a PCCC typed N-file write that carries a command word and a reference value to
 * the drive. BeginWrite reads the reference/feedback info from the owner's primary module and
 * passes its SI flag and reference type to GetWriteMesssage, which picks the file and word layout.
 * It then sends the message on the connection, and if the reply fails it reports the abort to the
 * owner's control before handing the reply to the caller.
 */
using LORLEVEX.Model.Core;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.Node
{
   public class CommandReferencePcccAdapter : IWritable<CommandReference>
   {
      private IConnection m_comm;
      private IDpiCommandReferenceValue m_owner;

      public CommandReferencePcccAdapter(IDpiCommandReferenceValue owner, IConnection comm)
      {
         m_owner = owner;
         m_comm = comm;
      }

      public static PcccMessage GetWriteMesssage(CommandReference value, bool isSI, DpiParameterType referenceType)
      {
         PcccMessage message = new PcccMessage();
         if (isSI)
         {
            // SI layout is four 16-bit words written to N45:0: the low then high half of Command,
            // then the low then high half of Reference. For example, Command 0x00010002 becomes
            // the words 0x0002, 0x0001.
            short[] buffer = new short[] { (short)(value.Command & 0xFFFF), (short)((value.Command & 0xFFFF0000) >> 16), (short)(value.Reference & 0xFFFF), (short)((value.Reference & 0xFFFF0000) >> 16) };
            message.MakeTypedWriteNFileMessage("N45:0", buffer);
         }
         else
         {
            switch (referenceType)
            {
               case DpiParameterType.Bool_8:
               case DpiParameterType.Bool_16:
               case DpiParameterType.Byte:
               case DpiParameterType.Int16:
               case DpiParameterType.Char:
                  // For reference types of 16 bits or less, the low 16 bits move into the upper
                  // half, so the value travels in the high word and the low word is zero. For
                  // example, 0x1234 becomes 0x12340000.
                  value.Reference = (value.Reference & 0xFFFF) << 16;
                  break;
            }

            // Non-SI layout is three words written to N41:0: Command truncated to 16 bits, then
            // the low and high halves of Reference.
            short[] buffer = new short[] { (short)value.Command, (short)(value.Reference & 0xFFFF), (short)((value.Reference & 0xFFFF0000) >> 16) };
            message.MakeTypedWriteNFileMessage("N41:0", buffer);
         }
         message.Priority = MessagePriority.Low;
         return message;
      }

      public void BeginWrite(CommandReference value, object userToken, Action<Response> callback)
      {
         Guard.ArgumentNotNull(callback, "callback");

         IReferenceFeedbackInfo info = m_owner.Manager.PrimaryModule.ControlIo.ReferenceFeedback.Data.Value;
         DpiParameterType valueType = info.ReferenceInternalParameterType.Item1;
         PcccMessage message = GetWriteMesssage(value, info.IsSi, valueType);

         Action<OnlineResponseMessage> pcccCallback =
            r =>
            {
               if (!r.Result.IsSuccess())
               {
                  // Any non-success result is reported to the control as an abort before the
                  // caller's callback runs.
                  m_owner.Manager.Control.ControlAborted(r.Result);
               }

               callback(r);
            };

         m_comm.SendIfValid(message, userToken, pcccCallback);
      }
   }
}
