/*
 * Reads the drive's status and feedback words over PCCC and parses them into a StatusFeedback.
 * InitRead picks the file and word count from the reference/feedback info and passes the SI flag
 * and parameter type as the translator token. InterpretRead casts that token back to parse the
 * reply. SI drives read four words from N45:0, and others read three words from N41:0, matching
 * the layouts written by CommandReferencePcccAdapter.
 */
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Model.DPI.BasicParameters;
using LORLEVEX.Model.DPI.ControlIo;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using System;

namespace LORLEVEX.Model.DPI.Node
{
   public class StatusFeedbackPcccAdapter : ItemTranslator<StatusFeedback>
   {
      public StatusFeedbackPcccAdapter(IDpiStatusFeedbackValue owner, IConnection connection)
         : base(owner, connection)
      {
      }

      public static PcccMessage MessageReadStsFdbkCmdRef(bool isSI)
      {
         PcccMessage message = new PcccMessage();

         if (isSI)
         {
            message.MakeTypedReadNFileMessage("N45:0", 4);
         }
         else
         {
            message.MakeTypedReadNFileMessage("N41:0", 3);
         }

         return message;
      }

      public static Result TryParse(byte[] data, bool isSI, DpiParameterType parameterType, ref int startIndex, out StatusFeedback value)
      {
         value = default(StatusFeedback);

         uint status;
         uint feedback;

         if (isSI)
         {
            // The SI reply must supply 8 bytes from startIndex (both limits are 8): a 32-bit
            // status followed by a 32-bit feedback.
            Result verifyResult = DpiParsing.VerifyMinMaxSize(data, startIndex, 8, 8);
            if (!verifyResult.IsSuccess())
            {
               return verifyResult;
            }

            status = BitConverter.ToUInt32(data, startIndex);
            feedback = BitConverter.ToUInt32(data, startIndex + 4);
            startIndex += 8;
         }
         else
         {
            // The non-SI reply has 6 bytes: a 16-bit status at startIndex and a 32-bit feedback at
            // startIndex + 2.
            Result verifyResult = DpiParsing.VerifyMinMaxSize(data, startIndex, 6, 6);
            if (!verifyResult.IsSuccess())
            {
               return verifyResult;
            }

            status = BitConverter.ToUInt16(data, startIndex);
            feedback = BitConverter.ToUInt32(data, startIndex + 2);
            //Fix data for lower precision outputs
            switch (parameterType)
            {
               case DpiParameterType.Bool_8:
               case DpiParameterType.Bool_16:
               case DpiParameterType.Byte:
               case DpiParameterType.Int16:
               case DpiParameterType.Char:
                  // For types of 16 bits or less the value sits in the high word, so it is shifted
                  // down. For example, a raw value of 0x12340000 gives 0x1234, which reverses the
                  // shift done on write.
                  feedback = (feedback & 0xFFFF0000) >> 16;
                  break;
            }
            // startIndex is advanced past the consumed bytes, so a caller can go on parsing from
            // the same buffer.
            startIndex += 6;
         }

         value = new StatusFeedback(status, feedback);
         return Result.GetSuccessResult();
      }

	  protected override OnlineMessage InitRead(out object translatorToken)
      {
         IReferenceFeedbackInfo info = ((IDpiNode)Owner.Manager).PrimaryModule.ControlIo.ReferenceFeedback.Data.Value;
         DpiParameterType valueType = info.ReferenceInternalParameterType.Item1;

         translatorToken = new Tuple<bool, DpiParameterType>(info.IsSi, valueType);

         return MessageReadStsFdbkCmdRef(info.IsSi);
      }

      protected override Result InterpretRead(OnlineResponseMessage response, object translatorToken, out StatusFeedback value)
      {
         // A failed reply is returned as is, and value is left at its default.
         if (!response.Result.IsSuccess())
         {
            value = default(StatusFeedback);
            return response.Result;
         }

         Tuple<bool, DpiParameterType> translator = (Tuple<bool, DpiParameterType>)translatorToken;

         // Parsing starts at offset 4 of the reply data, so the first four bytes are skipped.
         int startIndex = 4;

         return TryParse(response.Data, translator.Item1, translator.Item2, ref startIndex, out value).AppendOriginalMessageToLog(response.OriginalMessage);
      }
   }
}
