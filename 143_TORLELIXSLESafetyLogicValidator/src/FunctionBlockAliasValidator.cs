using System.Collections.Generic;
using TORLELIX.ModelInterface;
using TORLELIX.SLE.Interfaces;
using TORLELIX.ServicesProvider;
using TORLELIX.Utility;

namespace TORLELIX.SLE.SafetyLogicValidator
{
   /// <summary>
   /// Function block alias validator
   /// </summary>
   /// <requires>
   /// Name            Description
   /// GSRDataManager  Device Data Manager Instance
   /// </requires>
   public class FunctionBlockAliasValidator
   {
      /// <summary>
      /// Gets the data manager instance
      /// </summary>
      private static IDeviceDataManager GSRDataMgr
      {
         get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(IDeviceDataManager)) as IDeviceDataManager; }
      }

      /// <summary>
      /// Gets the metadata
      /// </summary>
      private static IDeviceMetaData ActiveMetadata
      {
         get { return GSRDataMgr.ActiveDeviceMetaData; }
      }

      /// <summary>
      /// Gets the data manager instance
      /// </summary>
      private static ISLEDataManager SLEDataMgr
      {
         get { return GsrServicesProvider.Instance.GetServiceProvider(typeof(ISLEDataManager)) as ISLEDataManager; }
      }

      /// <summary>
      /// Gets function block config instance
      /// </summary>
      private static ISafetyLogicEditorModelV7 SafetyConfigDataModel
      {
         get { return SLEDataMgr.ActiveModel as ISafetyLogicEditorModelV7; }
      }

      /// <summary>
      /// Validates the alias for Safety Function Block.
      /// </summary>
      /// <param name="alias">Alias name </param>
      /// <param name="errorMsg">Gets error message</param>
      /// <returns>Returns true if the alias is valid, else false.</returns>
      public static bool Validate(string alias, out string errorMsg)
      {
         errorMsg = string.Empty;
         // With no version 7 model active there is no alias table to compare against, so every
         // alias is accepted.
         if (SafetyConfigDataModel == null)
         {
            return true;
         }

         // The list holds every SMF and SOF alias slot, including the block's own current alias.
         // The shared name validator decides how that entry and any empty slots are treated in the
         // uniqueness check.
         List<string> aliasList = new List<string>();
         for (int i = 0; i < ActiveMetadata.SMFMaxInstanceCount; i++)
         {
            aliasList.Add(SafetyConfigDataModel.FBAliasConfig.GetSMFAlias(i));
         }

         for (int i = 0; i < ActiveMetadata.SOFMaxInstanceCount; i++)
         {
            aliasList.Add(SafetyConfigDataModel.FBAliasConfig.GetSOFAlias(i));
         }

         // The maximum name length is converted to uint because the name validator expects an
         // unsigned limit.
         IEC61131NameErrors errors = ValidationUtils.ValidateIEC61131Name(alias, (uint) ValidationUtils.MaxFunctionBlockNameLength, aliasList);
         if (errors == IEC61131NameErrors.None)
         {
            return true;
         }

         ToolTipInfo errorInfo = ValidationUtils.GetErrorTooltip(errors);
         // Only the tooltip header is returned, as a short message for the caller to show.
         errorMsg = errorInfo.ToolTipHeader;
         return false;
      }
   }
}
