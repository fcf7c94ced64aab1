using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Represents the core Application configuration validator class for 1796-NSLE4 version 7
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
   public class AppPart2FileValidatorV7 : AppPart2FileValidator
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="AppPart2FileValidatorV7"/> class which validates 
      /// all the Function Blocks configured in Application Configuration for 1796-NSLE4 version 7.
      /// </summary>
      /// <param name="configFile">The configuration file.</param>
      public AppPart2FileValidatorV7(ISafetyLogicEditorFileConfig configFile)
          : base(configFile)
      {
      }      

      /// <summary>
      /// Gets SoF fb validator instance
      /// </summary>
      protected override SOFInstanceValidator SofInstanceValidator
      {
         // This lazily creates the version 7 SOF validator once and then reuses it through the
         // shared field. Because a derived class may already have filled that field, the first
         // concrete type to create it wins.
         get { return sofInstanceValidator_ ?? (sofInstanceValidator_ = new SOFInstanceValidatorV7()); }
      }
   }   
}
