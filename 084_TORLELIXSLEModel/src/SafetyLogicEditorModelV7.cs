/*
 * Adds a function block alias configuration to the editor model as the last entry of the file list
 * used by load, save and clear, and uses the V7 validator.
 */
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.SafetyLogicValidator;

namespace TORLELIX.SLE.Model
{

   public class SafetyLogicEditorModelV7 : SafetyLogicEditorModel, ISafetyLogicEditorModelV7
   {
      #region Private Fields
      /// <summary>
      /// Field initializers run before the base constructor calls InitializeSafetyFileList, so
      /// FBAliasConfig is already set when it is added.
      /// </summary>
      private IFunctionBlockAliasConfig fbAliasConfig_ = new FunctionBlockAliasConfig();
      #endregion Private Fields

      public IFunctionBlockAliasConfig FBAliasConfig { get { return fbAliasConfig_; } }

      protected override void InitializeSafetyFileList()
      {
         base.InitializeSafetyFileList();

         SafetyConfigFiles.Add(FBAliasConfig);
      }

      protected override ILogicValidator GetLogicValidator()
      {
         return new LogicValidatorV7();
      }
   }
}
