/*
 * Holds the alias text of the SMF and SOF function block instances and moves it to and from the
 * function block alias section of the CIP file. Aliases live in two dictionaries keyed by instance
 * id. Each dictionary is bounded by an instance count fixed at construction, and the set and get
 * methods check ids against those bounds. LoadFromCipFile empties both dictionaries, then reads
 * the revision and one alias entry for each instance id. SaveToCipFile writes the revision and one
 * entry for every id from zero up to the count, using empty text for ids never set. Both file
 * paths run only when PreCheckCipFile succeeds, and both throw if an expected entry is missing.
 */
using System;
using System.Collections.Generic;
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.Model
{
   /// <summary>
   ///     FunctionBlockAliasConfig save FunctionBlockAliases data that stored in cip file
   /// </summary>
   /// <remarks>
   ///     access all properties in/out cipFile object
   /// </remarks>
   public class FunctionBlockAliasConfig : SafetyLogicEditorFileConfig, IFunctionBlockAliasConfig
   {

      /// <summary>
      /// The bounds are fixed here: with smfCount 4, SMF ids 0 to 3 are valid and 4 throws, and the
      /// same count sets how many SMF entries load and save touch.
      /// </summary>
      public FunctionBlockAliasConfig(int smfCount, int sofCount)
      {
         SMFAliases = new Dictionary<int, string>();
         SOFAliases = new Dictionary<int, string>();

         maxSMFInstances_ = smfCount;
         maxSOFInstances_ = sofCount;
      }

      /// <summary>
      /// Takes both counts from the active device metadata, cast to int.
      /// </summary>
      public FunctionBlockAliasConfig()
         : this((int)GSRActiveMetadata.SMFMaxInstanceCount, (int)GSRActiveMetadata.SOFMaxInstanceCount)
      {
      }

      #region Private Fields

      /// <summary>
      /// These are exclusive upper bounds for instance ids and also the loop lengths of load and
      /// save.
      /// </summary>
      private int maxSMFInstances_, maxSOFInstances_;

      /// <summary>
      /// The maps are sparse: an id with no key reads as an empty alias, so only ids that were set
      /// or loaded have entries.
      /// </summary>
      private Dictionary<int, string> SMFAliases { get; set; }
      private Dictionary<int, string> SOFAliases { get; set; }

      #endregion Private Fields

      #region Private Methods

      /// <summary>
      /// Throws ArgumentOutOfRangeException for an id below zero or at or above the SMF count, so
      /// set and get only accept ids that save also writes.
      /// </summary>
      private void CheckSMFInstanceId(int instanceId)
      {
         if (instanceId < 0 || instanceId >= maxSMFInstances_)
         {
            throw new ArgumentOutOfRangeException("SMF InstanceId");
         }
      }

      private void CheckSOFInstanceId(int instanceId)
      {
         if (instanceId < 0 || instanceId >= maxSOFInstances_)
         {
            throw new ArgumentOutOfRangeException("SOF InstanceId");
         }
      }

      #endregion Private Methods

      #region  Public Properties

      /// <summary>
      /// Filled from the revision entry on load and written back as its decimal text on save.
      /// </summary>
      public ushort Version { get; set; }

      /// <summary>
      /// A null alias is stored as an empty string.
      /// </summary>
      public void SetSMFAlias(int instanceId, string alias)
      {
         CheckSMFInstanceId(instanceId);
         SMFAliases[instanceId] = alias ?? string.Empty;

      }
      public void SetSOFAlias(int instanceId, string alias)
      {
         CheckSOFInstanceId(instanceId);
         SOFAliases[instanceId] = alias ?? string.Empty;
      }

      /// <summary>
      /// The id is checked first, so an out-of-range id throws rather than returning empty, while
      /// an in-range id that was never set yields an empty string.
      /// </summary>
      public string GetSMFAlias(int instanceId)
      {
         CheckSMFInstanceId(instanceId);

         return SMFAliases.ContainsKey(instanceId) ? SMFAliases[instanceId] : string.Empty;
      }

      public string GetSOFAlias(int instanceId)
      {
         CheckSOFInstanceId(instanceId);

         return SOFAliases.ContainsKey(instanceId) ? SOFAliases[instanceId] : string.Empty;
      }

      public override string CipFileKey
      {
         get { return CIPDefConsts.CIP_FunctionBlockAliasFile; }
      }


      /// <summary>
      /// Removes every entry, so all getters return empty strings until a set or load.
      /// </summary>
      public override void ClearConfigData()
      {
         SMFAliases.Clear();
         SOFAliases.Clear();
      }

      /// <summary>
      /// Does nothing when PreCheckCipFile fails. Otherwise it writes every id from 0 to count
      /// minus one, so ids absent from the dictionaries are written as empty text over whatever the
      /// file held.
      /// </summary>
      public override void SaveToCipFile()
      {
         if (PreCheckCipFile())
         {

            CipFile.GetCIPDataType(FBAliasesFileFullNames.Revision).Value = Version.ToString();

            for (var index = 0; index < maxSMFInstances_; ++index)
            {
               SaveAliasToCIPFile(FBAliasesFileFullNames.SMFAliasFormat, index, SMFAliases);
            }

            for (var index = 0; index < maxSOFInstances_; ++index)
            {
               SaveAliasToCIPFile(FBAliasesFileFullNames.SOFAliasFormat, index, SOFAliases);
            }
         }
      }

      /// <summary>
      /// Logs only non-empty aliases, between a begin and an end marker line.
      /// </summary>
      public override void LogConfigData()
      {
         Logger.Debug(
            "=================== Configure Data for Function Block Aliases [Begin] ===================");
         foreach (var alias in SMFAliases)
         {
            var aliasValue = alias.Value;
            if (!string.IsNullOrEmpty(aliasValue))
            {
                  Logger.DebugFormat("SMF {0} : {1}", alias.Key, aliasValue);
            }
         }

         foreach (var alias in SOFAliases)
         {
            var aliasValue = alias.Value;
            if (!string.IsNullOrEmpty(aliasValue))
            {
                  Logger.DebugFormat("SOF {0} : {1}", alias.Key, aliasValue);
            }
         }

         Logger.Debug(
            "=================== Configure Data for Function Block Aliases [END] ===================");
      }

      /// <summary>
      /// Builds the entry name by putting the id into the format's {0} placeholder. A missing entry
      /// is logged and raises an Exception, leaving earlier entries already written and later ones
      /// untouched.
      /// </summary>
      private void SaveAliasToCIPFile(string fullNameFormat, int instanceId, Dictionary<int, string> aliasDictionary)
      {
         var fullName = string.Format(fullNameFormat, instanceId);

         var cipFBalias = CipFile.GetCIPDataType(fullName);
         if (cipFBalias == null)
         {
            var message = string.Format("Does not find function block:{0}", fullName);
            Logger.Debug(message);
            throw new Exception(message);
         }

         string alias = string.Empty;

         // TryGetValue sets alias to its default when the key is absent, so it is reset to empty
         // text here.
         if (!aliasDictionary.TryGetValue(instanceId, out alias))
         {
            alias = string.Empty;
         }
         cipFBalias.Value = alias;
      }

      /// <summary>
      /// Clearing first means that when PreCheckCipFile fails, both maps stay empty instead of
      /// keeping earlier data. The revision's RealValue is cast to ushort.
      /// </summary>
      public override void LoadFromCipFile()
      {
         // clear all function block alias data
         ClearConfigData();

         // check if cipFile object is created correctly
         if (PreCheckCipFile())
         {

            Version = (ushort)CipFile.GetCIPDataType(FBAliasesFileFullNames.Revision).RealValue;

            for (var index = 0; index < maxSMFInstances_; ++index)
            {
               LoadAliasFromCIPFile(FBAliasesFileFullNames.SMFAliasFormat, index, SMFAliases);

            }

            for (var index = 0; index < maxSOFInstances_; ++index)
            {
               LoadAliasFromCIPFile(FBAliasesFileFullNames.SOFAliasFormat, index, SOFAliases);
            }
         }
      }

      /// <summary>
      /// Stores the entry's Value for each id, so after a full load every id in range has a key,
      /// even when its text is empty. A missing entry throws and stops the load part way.
      /// </summary>
      private void LoadAliasFromCIPFile(string fullNameFormat, int instanceId, Dictionary<int, string> aliasDictionary)
      {
         var fullName = string.Format(fullNameFormat, instanceId);

         var cipFBalias = CipFile.GetCIPDataType(fullName);

         if (cipFBalias == null)
         {
            var message = string.Format("Does not find function block:{0}", fullName);
            Logger.Debug(message);
            throw new Exception(message);
         }


         aliasDictionary[instanceId] = cipFBalias.Value;
      }

      #endregion  Public Properties
   }
}
