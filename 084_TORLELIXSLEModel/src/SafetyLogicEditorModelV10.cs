/*
 * Builds on the V9 model, swapping in SafetyConfigExtraDataV10 as the extra data and
 * LogicValidatorV10 as the validator.
 */
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.SafetyLogicValidator;

namespace TORLELIX.SLE.Model
{
   public class SafetyLogicEditorModelV10 : SafetyLogicEditorModelV9

   {
      /// <summary>
      /// This is its own cache, separate from the fields of the base classes, so only the V10 extra
      /// data object is built for this model.
      /// </summary>
      private ISafetyConfigExtraData extraData_;

      public override ISafetyConfigExtraData ExtraData
      {
         get
         {
            if (extraData_ == null)
            {
               // Counts come from the active device metadata on first read. Initialize runs before
               // the object is cached, so callers never get an uninitialized instance.
               var newExtraData = new SafetyConfigExtraDataV10(ActiveMetaData.SMFMaxInstanceCount,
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
         return new LogicValidatorV10();
      }
   }
}
