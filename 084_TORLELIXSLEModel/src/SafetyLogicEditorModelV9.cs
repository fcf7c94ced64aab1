/*
 * Builds on the V7 model, swapping in SafetyConfigExtraDataV9 as the extra data and
 * LogicValidatorV9 as the validator, while list and alias handling come from V7.
 */
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.SafetyLogicValidator;

namespace TORLELIX.SLE.Model
{
   public class SafetyLogicEditorModelV9 : SafetyLogicEditorModelV7

   {
      /// <summary>
      /// This is its own cache, separate from the base class field, which stays unused once this
      /// override is the one called.
      /// </summary>
      private ISafetyConfigExtraData extraData_;

      public override ISafetyConfigExtraData ExtraData
      {
         get
         {
            // Created lazily on first read. When this is the most derived override, that read
            // happens inside the base constructor as InitializeSafetyFileList adds ExtraData, with
            // counts from the active device metadata.
            if (extraData_ == null)
            {
               var newExtraData = new SafetyConfigExtraDataV9(ActiveMetaData.SMFMaxInstanceCount,
                                                             ActiveMetaData.LLAMaxInstanceCount,
                                                             ActiveMetaData.LLBMaxInstanceCount,
                                                             ActiveMetaData.SOFMaxInstanceCount);
               newExtraData.Initialize();
               extraData_ = newExtraData;
            }
            return extraData_;
         }
      }

      protected override ILogicValidator GetLogicValidator()
      {
         return new LogicValidatorV9();
      }
   }
}
