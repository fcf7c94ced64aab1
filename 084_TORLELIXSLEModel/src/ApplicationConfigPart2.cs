/*
 * Stores part-2 configuration as three fixed-length arrays of LLB, SOF and output-configuration
 * entries, and converts them to and from one flat byte buffer. Index-checked getters and setters
 * give callers access to single slots. ConfigData packs every slot in the order LLB, SOF, output,
 * and unpacks a buffer in the same order with a shared running offset. The base class supplies the
 * block copy helpers, the index and length checks, and the CIP file load and save path that feeds
 * ConfigData.
 */
#region Using Directives

using System;

using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

#endregion // Using Directives

namespace TORLELIX.SLE.Model
{
   public partial class ApplicationConfigPart2 : SafetyLogicEditorFileConfig, IApplicationConfigPart2
   {
      #region Field

      /// <summary>
      /// Each array keeps the length given to the constructor; a null element marks an unset slot
      /// and is packed as zeros.
      /// </summary>
      private LLBParams[] llbConfigData_;
      private SOFParams[] sofConfigData_;
      private OutputConfigParams[] outputConfigData_;

      #endregion Field

      #region Property

      public Int32 LLBParamsCount { get; private set; }
      public Int32 SOFParamsCount { get; private set; }
      public Int32 OutputConfigParamsCount { get; private set; }

      #endregion Property

      #region Constructor

      /// <summary>
      /// The counts are fixed here for the object's life; a negative count makes array creation
      /// throw.
      /// </summary>
      public ApplicationConfigPart2(int llbCount, int sofCount, int outputConfigCount)
      {
         LLBParamsCount = llbCount;
         SOFParamsCount = sofCount;
         OutputConfigParamsCount = outputConfigCount;

         llbConfigData_ = new LLBParams[LLBParamsCount];
         sofConfigData_ = new SOFParams[SOFParamsCount];
         outputConfigData_ = new OutputConfigParams[OutputConfigParamsCount];
      }

      #endregion Constructor

      #region Property

      /// <summary>
      /// For 1 LLB, 2 SOF and 3 output entries this is 1 × SixParamsType.ParametersCount + 2 ×
      /// FourParamsType.ParametersCount + 3 × OutputConfigParams.ParametersCount bytes.
      /// PreCheckConfigData compares incoming buffers against it.
      /// </summary>
      public override int TotalBufferSize
      {
         get
         {
            return LLBParamsCount * SixParamsType.ParametersCount +
                SOFParamsCount * FourParamsType.ParametersCount +
                OutputConfigParamsCount * OutputConfigParams.ParametersCount;
         }
      }

      public override String CipFileKey
      {
         get { return TORLELIX.ModelInterface.Common.CIPDefConsts.CIP_APPConfigPart2FileA; }
      }

      /// <summary>
      /// A null value empties every slot, a wrong length throws, and only an exact-length buffer
      /// replaces all three arrays.
      /// </summary>
      public override byte[] ConfigData
      {
         get
         {
            return GetConfigData();
         }
         set
         {
            if (PreCheckConfigData(value))
            {
               SetConfigData(value);
            }
         }
      }
      #endregion Property

      #region Method

      /// <summary>
      /// Slots become null but the arrays keep their length, so the packed size does not change.
      /// </summary>
      public override void ClearConfigData()
      {
         for (int i = 0; i < LLBParamsCount; i++)
         {
            llbConfigData_[i] = null;
         }

         for (int i = 0; i < SOFParamsCount; i++)
         {
            sofConfigData_[i] = null;
         }

         for (int i = 0; i < OutputConfigParamsCount; i++)
         {
            outputConfigData_[i] = null;
         }
      }

      /// <summary>
      /// An index outside 0..LLBParamsCount-1 makes PreCheckIndexRange throw before the slot is
      /// touched.
      /// </summary>
      public void SetLLBParams(LLBParams unit, int index)
      {
         if (PreCheckIndexRange(index, LLBParamsCount))
         {
            llbConfigData_[index] = unit;
         }
      }

      /// <summary>
      /// An out-of-range index throws from PreCheckIndexRange; an in-range unset slot returns null.
      /// </summary>
      public LLBParams GetLLBParams(int index)
      {
         if (PreCheckIndexRange(index, LLBParamsCount))
         {
            return llbConfigData_[index];
         }
         return null;
      }

      public void SetSOFParams(SOFParams unit, int index)
      {
         if (PreCheckIndexRange(index, SOFParamsCount))
         {
            sofConfigData_[index] = unit;
         }
      }

      public SOFParams GetSOFParams(int index)
      {
         if (PreCheckIndexRange(index, SOFParamsCount))
         {
            return sofConfigData_[index];
         }
         return null;
      }

      public void SetOutputConfigParams(OutputConfigParams unit, int index)
      {
         if (PreCheckIndexRange(index, OutputConfigParamsCount))
         {
            outputConfigData_[index] = unit;
         }
      }

      public OutputConfigParams GetOutputConfigParams(int index)
      {
         if (PreCheckIndexRange(index, OutputConfigParamsCount))
         {
            return outputConfigData_[index];
         }
         return null;
      }

      /// <summary>
      /// Unset slots are skipped, so logged instance numbers are array indices and can have gaps.
      /// </summary>
      public override void LogConfigData()
      {
         Logger.Debug("=================== Configure Data for Application Configuration Part 2 [Begin] ===================");
         for (int i = 0; i < LLBParamsCount; i++)
         {
            var sfParams = llbConfigData_[i];
            if (sfParams == null)
            {
               continue;
            }

            Logger.DebugFormat("LLB instance: {0}, Type:0x{1:X2}, Param4:0x:{2:X2}, Param3:0x{3:X2}, Param2:0x{4:X2}, Param1:0x{5:X2}, Param0:0x{6:X2}",
                     i, sfParams.Type, sfParams.Param4, sfParams.Param3, sfParams.Param2, sfParams.Param1, sfParams.Param0);
         }

         for (int i = 0; i < SOFParamsCount; i++)
         {
            var sfParams = sofConfigData_[i];
            if (sfParams == null)
            {
               continue;
            }

            Logger.DebugFormat("SOF instance: {0}, Type:0x:{1:X2}, Param2:0x{2:X2}, Param1:0x{3:X2}, Param0:0x{4:X2}",
               i, sfParams.Type, sfParams.Param2, sfParams.Param1, sfParams.Param0);
         }

         for (int i = 0; i < OutputConfigParamsCount; i++)
         {
            var sfParams = outputConfigData_[i];
            if (sfParams == null)
            {
               continue;
            }

            Logger.DebugFormat("Output Configuration Instance: {0}, Param3:0x:{1:X2}, Param2:0x{2:X2}, Param1:0x{3:X2}, Param0:0x{4:X2}",
               i,  sfParams.Param3, sfParams.Param2, sfParams.Param1, sfParams.Param0);
         }
         Logger.Debug("=================== Configure Data for Application Configuration Part 2 [End] ===================");
      }

      /// <summary>
      /// The block order LLB, SOF, output must match SetConfigData, since the blocks carry no
      /// markers of their own.
      /// </summary>
      private byte[] GetConfigData()
      {
         var buffer = new Byte[TotalBufferSize];
         int offset = 0;

         GetDataBufferForSafetyParamsBlock(llbConfigData_, LLBParamsCount,
            SixParamsType.ParametersCount, ref buffer, ref offset);

         GetDataBufferForSafetyParamsBlock(sofConfigData_, SOFParamsCount,
            FourParamsType.ParametersCount, ref buffer, ref offset);

         GetDataBufferForSafetyParamsBlock(outputConfigData_, OutputConfigParamsCount,
            OutputConfigParams.ParametersCount, ref buffer, ref offset);

         return buffer;
      }

      private void SetConfigData(byte[] buffer)
      {
         int offset = 0;
         // Unlike SMF blocks in part 1, LLB blocks are always built as plain LLBParams without
         // reading a type byte first.
         for (int i = 0; i < LLBParamsCount; i++)
         {
            SafetyParams sfunc = new LLBParams();
            BlockCopyBuffer(buffer, SixParamsType.ParametersCount, ref offset, ref sfunc);
            llbConfigData_[i] = sfunc as LLBParams;
         }

         // SOF blocks start at offset LLBParamsCount × SixParamsType.ParametersCount, carried over
         // from the LLB loop.
         for (int i = 0; i < SOFParamsCount; i++)
         {
            SafetyParams sfunc = new SOFParams();
            BlockCopyBuffer(buffer, FourParamsType.ParametersCount, ref offset, ref sfunc);
            sofConfigData_[i] = sfunc as SOFParams;
         }

         // Output blocks follow the SOF blocks, so for 1 LLB and 2 SOF they start at
         // SixParamsType.ParametersCount + 2 × FourParamsType.ParametersCount.
         for (int i = 0; i < OutputConfigParamsCount; i++)
         {
            SafetyParams sfunc = new OutputConfigParams();
            BlockCopyBuffer(buffer, OutputConfigParams.ParametersCount, ref offset, ref sfunc);
            outputConfigData_[i] = sfunc as OutputConfigParams;
         }
      }

      #endregion Method
   }
}
