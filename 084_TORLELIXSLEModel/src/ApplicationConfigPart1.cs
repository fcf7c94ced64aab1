/*
 * Stores part-1 configuration as two fixed-length arrays, SMF entries then LLA entries, and
 * converts them to and from one flat byte buffer. GetConfigData writes all SMF blocks and then all
 * LLA blocks. SetConfigData reads them back in that same order, carrying one running offset. Both
 * methods must keep this order and block sizes in step, or entries land in the wrong slots.
 */
#region Using Directives

using System;

using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

#endregion // Using Directives

namespace TORLELIX.SLE.Model
{
   public partial class ApplicationConfigPart1 : SafetyLogicEditorFileConfig, IApplicationConfigPart1
   {
      #region Field

      /// <summary>
      /// Lengths equal SMFParamsCount and LLAParamsCount; a null element marks an unset slot.
      /// </summary>
      private SMFParams[] smfsConfigData_;
      private LLAParams[] llasConfigData_;

      #endregion Field

      #region Prperty

      private SMFParams[] SMFParamsList
      {
         get { return smfsConfigData_; }
      }

      private LLAParams[] LLAParamsList
      {
         get { return llasConfigData_; }
      }

      public int SMFParamsCount { get; private set; }
      public int LLAParamsCount { get; private set; }

      /// <summary>
      /// With 2 SMF and 3 LLA entries this is 2 × SixParamsType.ParametersCount + 3 ×
      /// FourParamsType.ParametersCount bytes. The ConfigData setter rejects any buffer of another
      /// length.
      /// </summary>
      public override int TotalBufferSize
      {
         get
         {
            return SMFParamsCount * SixParamsType.ParametersCount + LLAParamsCount * FourParamsType.ParametersCount;
         }
      }

      public override string CipFileKey
      {
         get { return TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_APPConfigPart1FileA; }
      }

      #endregion Prperty

      #region Constructor

      /// <summary>
      /// The counts are set only here, so array lengths never change afterwards; a negative count
      /// makes array creation throw.
      /// </summary>
      public ApplicationConfigPart1(int smfCount, int llaCount)
      {
         SMFParamsCount = smfCount;
         LLAParamsCount = llaCount;

         smfsConfigData_ = new SMFParams[SMFParamsCount];
         llasConfigData_ = new LLAParams[LLAParamsCount];
      }

      #endregion Constructor

      #region Method

      private byte[] GetConfigData()
      {
         // Sized for every slot whether set or not, because null slots are written as zero-filled
         // blocks.
         var buffer = new Byte[TotalBufferSize];
         int offset = 0;

         GetDataBufferForSafetyParamsBlock(SMFParamsList, SMFParamsCount,
            SixParamsType.ParametersCount, ref buffer, ref offset);

         GetDataBufferForSafetyParamsBlock(LLAParamsList, LLAParamsCount,
             FourParamsType.ParametersCount, ref buffer, ref offset);

         return buffer;
      }

      public override void LogConfigData()
      {
         Logger.Debug("=================== Configure Data for Application Configuration Part 1 [Begin] ===================");
         // Null slots are skipped, so the logged instance numbers are array indices and can have
         // gaps.
         for (int i = 0; i < SMFParamsCount; i++)
         {
            var sfParams = SMFParamsList[i];
            if (sfParams == null)
            {
               continue;
            }

            Logger.DebugFormat("SMF instance: {0}, Type:0x{1:X2}, Param4:0x:{2:X2}, Param3:0x{3:X2}, Param2:0x{4:X2}, Param1:0x{5:X2}, Param0:0x{6:X2}",
                     i, sfParams.Type, sfParams.Param4, sfParams.Param3, sfParams.Param2, sfParams.Param1, sfParams.Param0);
         }

         for (int i = 0; i < LLAParamsCount; i++)
         {
            var sfParams = LLAParamsList[i];
            if (sfParams == null)
            {
               continue;
            }

            Logger.DebugFormat("LLA instance: {0}, Type:0x:{1:X2}, Param2:0x{2:X2}, Param1:0x{3:X2}, Param0:0x{4:X2}",
               i, sfParams.Type, sfParams.Param2, sfParams.Param1, sfParams.Param0);
         }

         Logger.Debug("=================== Configure Data for Application Configuration Part 1 [End] ===================");
      }

      private void SetConfigData(byte[] buffer)
      {
         int offset = 0;
         for (int i = 0; i < SMFParamsCount; i++)
         {
            //Get SafetyFunctionType
            var type = buffer[offset];
            // The first byte of each SMF block, read before the offset moves, chooses which SMF
            // subtype the factory builds. The whole block, that byte included, is then copied into
            // it.
            SafetyParams sfunc = SafetyParamsCreator.CreateSMFParams(type);
            BlockCopyBuffer(buffer, SixParamsType.ParametersCount, ref offset, ref sfunc);
            // If the factory returns something other than SMFParams, the as-cast stores null in
            // the slot.
            SMFParamsList[i] = sfunc as SMFParams;
         }

         // LLA blocks begin where the SMF loop left the offset, at SMFParamsCount ×
         // SixParamsType.ParametersCount.
         for (int i = 0; i < LLAParamsCount; i++)
         {
            SafetyParams sfunc = new LLAParams();
            BlockCopyBuffer(buffer, FourParamsType.ParametersCount, ref offset, ref sfunc);
            LLAParamsList[i] = sfunc as LLAParams;
         }
      }

      #endregion Method
   }
}
