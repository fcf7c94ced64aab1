using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the core Application configuration validator class for 1796-NSLE4 version 9
   /// </summary>
   /// <requires>
   /// Name                     Description
   /// AppConfigPart2           SafetyLogicEditorAppConfigPart2 data model reference.
   /// AppConfigPart1           SafetyLogicEditorAppConfigPart1 data model reference.
   /// ErrorMgr                 SafetyLogicEditorErrorManager data model reference.
   /// ExtraData                SafetyLogicEditorAdditionalData data model reference.
   /// GSRDataProvider          IDeviceDataManager implementation.
   /// Logger                   Log4net Logger.
   /// </requires>
   public class AppPart2FileValidatorV9 : AppPart2FileValidatorV7
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="AppPart2FileValidatorV9"/> class which validates 
      /// all the Function Blocks configured in Application Configuration for 1796-NSLE4 version 9.
      /// </summary>
      /// <param name="configFile">The configuration file.</param>
      public AppPart2FileValidatorV9(ISafetyLogicEditorFileConfig configFile)
          : base(configFile)
      {
      }

      /// <summary>
      /// Gets LLB fb validator instance
      /// </summary>
      protected override LLBInstanceValidator LlbInstanceValidator
      {
         // This uses the version 9 LLB validator, which looks up block definitions through each
         // instance's connection data.
         get { return llbInstanceValidator_ ?? (llbInstanceValidator_ = new LLBInstanceValidatorV9()); }
      }

      /// <summary>
      /// Gets SoF fb validator instance
      /// </summary>
      protected override SOFInstanceValidator SofInstanceValidator
      {
         // This overrides the version 7 property, so version 9 files get the SOF validator that
         // allows an SOF whose only input is an output loop.
         get { return sofInstanceValidator_ ?? (sofInstanceValidator_ = new SOFInstanceValidatorV9()); }
      }
   }
}
