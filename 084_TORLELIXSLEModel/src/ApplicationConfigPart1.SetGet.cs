/*
 * Holds the part-1 parameter slots and serves them to callers as lazy enumerations, index-checked
 * get and set, SMF validation, clearing, and a byte-level ConfigData. Reads and writes of
 * ConfigData go through the packing and unpacking methods in the other half of this class.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using TORLELIX.Logger;
using TORLELIX.SLE.Interfaces;

#endregion // Using Directives

namespace TORLELIX.SLE.Model
{
   public partial class ApplicationConfigPart1 : SafetyLogicEditorFileConfig, IApplicationConfigPart1
   {
      #region Property

      /// <summary>
      /// Yields each SMF slot lazily, null slots included, so each element is read from the array
      /// only when enumeration reaches it; callers cannot swap the array itself.
      /// </summary>
      public IEnumerable<SMFParams> SMFConfigData
      {
         get
         {
            foreach (SMFParams smfCfg in smfsConfigData_)
            {
               yield return smfCfg;
            }
         }
      }

      public IEnumerable<LLAParams> LLAConfigData
      {
         get
         {
            foreach (LLAParams llaCfg in llasConfigData_)
            {
               yield return llaCfg;
            }
         }
      }

      /// <summary>
      /// Reading packs every slot into a new buffer. Writing null empties all slots, a buffer of
      /// the wrong length throws inside PreCheckConfigData, and only an exact-length buffer is
      /// unpacked.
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
      /// Only SMF entries reach the verifier, with their array index. Null slots are skipped, each
      /// failure adds one line to msg, and the result stays false once any entry fails.
      /// </summary>
      public override bool Verify(out string msg)
      {
         var stBuilder = new StringBuilder();
         var verifier = ParamsVerifierCreator.CreateVerifier<SMFParams>();
         bool ret = true;

         var count = SMFParamsList.Count();
         for (int i = 0; i < count; i++)
         {
            var item = SMFParamsList[i];
            if (item != null)
            {
               string reason;
               if (!verifier.Verify(item, i, out reason))
               {
                  stBuilder.AppendLine(reason);
                  ret = false;
               }
            }
         }
         msg = stBuilder.ToString();
         return ret;
      }

      /// <summary>
      /// An index outside 0..SMFParamsCount-1 makes PreCheckIndexRange throw, so no slot is
      /// written; passing null empties the slot.
      /// </summary>
      public void SetSMFParams(SMFParams smfUnit, int index)
      {
         if (PreCheckIndexRange(index, SMFParamsCount))
         {
            SMFParamsList[index] = smfUnit;
         }
      }

      public void SetLLAParams(LLAParams llaUnit, int index)
      {
         if (PreCheckIndexRange(index, LLAParamsCount))
         {
            LLAParamsList[index] = llaUnit;
         }
      }

      public SMFParams GetSMFParams(int index)
      {
         if (PreCheckIndexRange(index, SMFParamsCount))
         {
            return SMFParamsList[index];
         }

         return null;
      }

      public LLAParams GetLLAParams(int index)
      {
         if (PreCheckIndexRange(index, LLAParamsCount))
         {
            return LLAParamsList[index];
         }

         return null;
      }

      /// <summary>
      /// Slots are emptied, not removed, so counts and TotalBufferSize are unchanged and a later
      /// ConfigData read writes zero-filled blocks for them.
      /// </summary>
      public override void ClearConfigData()
      {
         for (int i = 0; i < SMFParamsCount; i++)
         {
            SMFParamsList[i] = null;
         }

         for (int i = 0; i < LLAParamsCount; i++)
         {
            LLAParamsList[i] = null;
         }
      }
      #endregion Method
   }
}
