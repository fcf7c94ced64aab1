/*
 * Supplies DPI-specific behaviour to the standard drive node utility. Initialize loads a brand and
 * a range set from catalog XML, and that range set decides whether an id counts as spanning
 * several config codes. That decision steers the database fallback search, the id compatibility
 * rules and whether config text is added to descriptions. Descriptions start from customization or
 * family text, and the config text comes from the device definition unless it is empty or the
 * catalog forces an override. CreateLanguageDbs uploads config data for the primary node,
 * recreates each other requested language, then writes the original language back.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DPI.DeviceInfo;
using LORLEVEX.Model.DPI.DeviceLanguage;
using LORLEVEX.Model.DPI.DisplayLanguage;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.StdDrive.Properties;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;

namespace LORLEVEX.Model.DPI.Node
{
    internal class DpiNodeUtility : StdDriveNodeUtility
    {
        /// <summary>
        /// Name of the child element that Initialize reads to fill ModulesByConfig.
        /// </summary>
        private const String s_ModulesByConfigString = "ModulesByConfig";

        public NodeCatalogIdRangeSet ModulesByConfig { get { return m_modulesByConfig; } }

        /// <summary>
        /// Created here and filled in place by Initialize, so it needs to run before
        /// IdHasMultipleConfigCodes reflects catalog data.
        /// </summary>
        private NodeCatalogIdRangeSet m_modulesByConfig = new NodeCatalogIdRangeSet();
        public DraroVioBrandCode Brand { get; private set; }

        public override void Initialize(System.Xml.XmlNode catalogData)
        {
            this.Brand = NodeCatalogAdapter.ParseBrand(catalogData);
            // Brand is parsed first because populating the range set takes it as an argument.
            NodeCatalogAdapter.PopulateRangeSet(catalogData.SelectSingleNode(s_ModulesByConfigString), this.Brand, this.ModulesByConfig);
        }

        /// <summary>
        /// Ids inside the ModulesByConfig ranges count as single-config; any other DpiId counts as
        /// multi-config. Ids that are not DpiId return false.
        /// </summary>
        public override bool IdHasMultipleConfigCodes(DraroVioId id)
        {
            var dpiId = id as DpiId;
            if (dpiId.IsNull()) return false;

            return !m_modulesByConfig.IsIdInRange(dpiId);
        }

        /// <summary>
        /// An exact database match wins. Otherwise the first database from a custom-wide or
        /// config-wide search is used, chosen by IdHasMultipleConfigCodes.
        /// </summary>
        public override bool TryGetApproxExistingDb(DraroVioId id, out DraroVioId idWithDatabase)
        {
            idWithDatabase = null;
            var dpiId = (DpiId)id;
            if (DatabasesV2.DoesDatabaseExist(id))
            {
                idWithDatabase = id;
                return true;
            }

            IEnumerable<Tuple<DpiId, DpiSiId>> ids;
            if (this.IdHasMultipleConfigCodes(id))
            {
                ids = DpiId.GetAllDatabasesInCustomForId(DatabasesV2.DefaultSearcher, null, dpiId, DpiIdType.Unspecified);
            }
            else
            {
                ids = DpiId.GetAllDatabasesInConfigForId(DatabasesV2.DefaultSearcher, null, dpiId, DpiIdType.Unspecified);
            }
            // Only the first candidate is taken, so the searcher's result order decides which
            // database is reported.
            Tuple<DpiId, DpiSiId> possibility = ids.FirstOrDefault();

            if (possibility.IsNull())
                return false;

            // Prefers the pair's DpiId and falls back to its DpiSiId.
            idWithDatabase = possibility.Item1 ?? possibility.Item2;
            return true;
        }

        /// <summary>
        /// Returns empty text when the module data holds no device-info class. It passes a newly
        /// constructed catalog data object instead of looking up the catalog entry as the id-based
        /// overloads do.
        /// </summary>
        public override String GetDescription(IModule port, Boolean includeRating)
        {
            IDpiDeviceInfoClass infoClass;
            if (!port.Data.TryGetValue(out infoClass)) return String.Empty;
            var catalogData = new DeviceInfoCatalogData();

            return GetDescription(this, (DraroVioId)port.ModuleId, infoClass.DefinitionData, catalogData, includeRating);
        }

        /// <summary>
        /// Gets the full description of this object. The description can be completely custom or can be the combination of
        /// the family text and configuration text.
        /// </summary>
        /// <param name="includeRating">
        /// If true then the description will include the configuration text.</param>
        /// <returns>The description of this node.</returns>
        public override String GetDescription(DraroVioId id, Boolean includeRating)
        {
            // Never null: GetCatalogData substitutes an empty object.
            var catalogData = GetCatalogData(id);

            RecordInfo result;
            if (ModuleData.TryGetDatabaseInfo(id, typeof(IDpiDeviceInfoClass).GUID, out result))
                return GetDescription(this, id, (DeviceInfoDefinitionData)result, catalogData, includeRating);
            
            return String.Empty;
        }

        /// <summary>
        /// Gets the default description of this object. The description can be completely custom or can be the combination of
        /// the family text and configuration text.
        /// </summary>
        /// <param name="includeRating">
        /// If true then the description will include the configuration text.</param>
        /// <returns>The description of this node.</returns>
        public override String GetCatalogDescription(DraroVioId id, Boolean includeRating)
        {
            var catalogData = GetCatalogData(id);

            RecordInfo result;
            if (ModuleData.TryGetDatabaseInfo(id, typeof(IDpiDeviceInfoClass).GUID, out result))
                return GetCatalogDescription(this, id, (DeviceInfoDefinitionData)result, catalogData, includeRating);

            return String.Empty;
        }

        /// <summary>
        /// A missing catalog result, or one of another type, becomes a new DeviceInfoCatalogData,
        /// so callers can read its fields without null checks.
        /// </summary>
        private static DeviceInfoCatalogData GetCatalogData(DraroVioId id)
        {
            var catalogData = ObjectCatalog.Default.GetCatalogData(id, typeof(IDpiDeviceInfoClass).GUID).Data as DeviceInfoCatalogData;
            if (catalogData.IsNull())
                catalogData = new DeviceInfoCatalogData();

            return catalogData;
        }

        /// <summary>
        /// Gets the configText for the given id.
        /// </summary>
        /// <param name="configText">The configText for the exact id.</param>
        /// <returns>Returns true if the configText is contained inside or constructed from the catalog entry. Otherwise false.</returns>
        public static Boolean TryGetConfigText(DraroVioId id, out String configText)
        {
            // Assigned first because the out parameter must be set before any of the early false
            // returns.
            configText = null;

            var catalogData = GetCatalogData(id);

            ModuleStore store;
            if (!DatabasesV2.TryGetExistingModuleDb(id, out store))
            {
                return false;
            }

            UdcStoreHeader header;
            RecordInfo info;
            if (!store.TryGetModuleData(typeof(IDpiDeviceInfoClass).GUID, RecordTypes.Database, new DeviceInfoDefinitionIuxmlAdapter(), out header, out info))
            {
                return false;
            }

            var definition = info as DeviceInfoDefinitionData;
            if (definition.IsNull())
            {
                return false;
            }

            configText = definition.ConfigText.Trim();
            // Same rule as AppendConfigText: empty definition text or ForceOverrideCfgText
            // switches to the catalog default. Unlike AppendConfigText, an empty result still
            // returns true.
            if (configText.IsNullOrEmpty() || catalogData.ForceOverrideCfgText)
            {
                configText = catalogData.DefaultConfigText.Trim();
            }

            return true;
        }

        public override ModuleId GetProperId(ModuleId id)
        {
            List<ObjectCatalogIdPart> idParts = id.AllIdParts;
            // The id parts decide between the SI-id factory and the plain DpiId factory.
            if (DpiSiId.IsSiId(idParts))
            {
                return DpiSiId.CreateId(idParts);
            }
            else
            {
                return DpiId.CreateId(idParts);
            }
        }

        public override IList<INewDeviceData> GetNewNodes()
        {
            // The empty AB id node, fetched with a no-op initializer, supplies the new-device
            // list.
            return ((DpiNode)ObjectCatalog.Default.GetNode(DpiId.EmptyABId, n => { }).Data).GetNewNodes();
        }

        public override void CreateLanguageDbs(TaskToken token, IConnection connection, IList<StdDriveLanguage> langs, Boolean forceRecreate)
        {
            // An offline connection ends the task here, before any node is fetched.
            if (connection.IsOffline())
                token.ThrowIfEnding(new Result("cannot create databases when offline", Properties.Resources.CannotCreateDatabases, Properties.Resources.MustBeOnline));

            //generate nodes
            List<TaskToken> nodeTokens = token.Split(new List<UInt32> { 1, (UInt32)langs.Count });

            // The token was split in two: the first sub-token covers the primary upload, and the
            // second is split again, one part per remaining language.
            token.Progress.Report(Resources.CreateDatabase_GeneratingDatabases);

            Action<INode> initModule;
            // With forceRecreate, every node gets a pre-init step that runs ForceFullReload, so
            // stores are rebuilt rather than reused.
            if (forceRecreate)
            {
                initModule = n =>
                {
                    n.PreInitModuleSteps.Add(new CallbackInitModule() {InitializeCallback = ForceFullReload});
                };
            }
            else
            {
                initModule = n => { };
            }

            var node = ObjectCatalog.Default.GetNode(DpiId.EmptyABId, connection, initModule).GetIfValid(token);

            // recreate the primary database
            node.UploadConfigData(nodeTokens[0]);

            IDpiDeviceLanguageClass langClass;
            // Without a language class the starting language cannot be read or restored, so the
            // task ends.
            if (!node.PrimaryModule.Data.TryGetValue(out langClass))
            {
                token.ThrowIfEnding(new Result("primary module doesn't have a language class.", Properties.Resources.CannotCreateDatabases, Properties.Resources.FailedToAccessLanguageData));
            }

            var dpiNode = (IDpiNode)node;
            // Captured so the finally block can write this language back afterwards.
            var originalLangValue = ((IChangingData<StdDriveLanguage>)((IDpiModuleData)langClass).DeviceLanguage.Language).Data.Value;

            // The caller's list is modified. Example: langs [en, de, fr] with en current leaves
            // [de, fr] for the loop. Remove drops only the first match.
            langs.Remove(originalLangValue);

            // If there are no other languages then that was the only item to process.
            if (langs.Count == 0)
            {
                token.Progress.Report(1);
                return;
            }

            // One sub-token per remaining language, indexed in the same order as langs.
            List<TaskToken> langTokens = nodeTokens[1].Split(langs.Count);
            // The finally block restores the language even if a RecreateLanguage call throws
            // partway through the list.
            try
            {
                for (var i = 0; i < langs.Count; i++)
                {
                    token.Progress.Report(String.Format(CultureInfo.CurrentCulture, Resources.CreateDatabase_GeneratingDatabasesLanguage, langs[i].ToLocalString()));

                    UpgradeLanguageDBStep.RecreateLanguage(langTokens[i], dpiNode, langs[i], forceRecreate);
                }
            }
            finally
            {
                // need to restore module language back to what it was when we started
                using (var restoreToken = new TaskToken())
                    ((IDpiModuleData)langClass).DeviceLanguage.Language.WriteRetry(restoreToken, originalLangValue);
            }

            token.Progress.Report(1);
        }

        /// <summary>
        /// Lets the module know that no files for any language currently exist and a full reload must be done.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="token"></param>
        private void ForceFullReload(IModule module, TaskToken token)
        {
            // Both the module store manager and the display-language manager are replaced with
            // clean managers, so neither reuses existing files.
            module.InitDbManager = new ModuleStoreCleanManager(module);
            // Read without initializing, since this runs among the node's pre-init steps.
            var infoClass = (IStdDriveDisplayLanguageClass)((IModuleNode)module).Data.GetValue_NoInitialize<IDpiDisplayLanguageClass>();
            infoClass.InitDriveLangDbManager = new LanguageStoreCleanManager(infoClass);
        }
        #region Add-Ins

        /// <summary>
        /// Two IDs are compatible if they are the same family and configuration or the loaded device type is compatible
        /// with the desired configuration.
        /// </summary>
        /// <param name="moduleId1">ID of the device.</param>
        /// <param name="moduleId2">ID of the destination.</param>
        /// <returns>True if the two ids are compatible.</returns>
        public override Boolean AreIdsCompatible(ModuleId moduleId1, ModuleId moduleId2)
        {
            // Checks run from cheapest to costliest: type, equality, brand and custom code, SI
            // shape and host ids, then family and config codes with catalog lookups last.
            var id1 = moduleId1 as DpiId;
            var id2 = moduleId2 as DpiId;
            if (id1.IsNull() || id2.IsNull())
                return false;

            if (moduleId1 == moduleId2)
                return true;

            if (id1.BrandCode != id2.BrandCode || id1.CustomCode != id2.CustomCode)
                return false;

            var siId1 = moduleId1 as DpiSiId;
            var siId2 = moduleId2 as DpiSiId;

            // Both ids must be SI ids or neither; for SI ids the host ids are compared recursively
            // with the same rules.
            if (siId1.IsNull() != siId2.IsNull())
                return false;

            if (siId1.IsNotNull() && !this.AreIdsCompatible(siId1.HostId, siId2.HostId))
            {
                return false;
            }

            // Lazy defers the catalog lookup until a family or config mismatch needs it, and
            // evaluates it at most once.
            var checkFamily = new Lazy<Boolean>(
                () =>
                {
                    var catalog = ObjectCatalog.Default.GetCatalogData(id1, typeof(IDpiDeviceInfoClass).GUID);

                    if (!catalog.Result.IsSuccess()) return false;
                    
                    var deviceCatalog = (DeviceInfoCatalogData)catalog.Data;

                    // For a multi-config id1 only the family code must match a compatible type.
                    // Otherwise both family and config codes must match.
                    if (this.IdHasMultipleConfigCodes(id1))
                        return deviceCatalog.CompatibleTypes.Any(a => a.FamilyCode == id2.FamilyCode);
                    return deviceCatalog.CompatibleTypes.Any(a => a.FamilyCode == id2.FamilyCode && a.ConfigCode == id2.ConfigCode);
                });
            // Different families are compatible when the definition lists id2's family code, or
            // else when the catalog's compatible types match. A missing definition returns false.
            if (id1.FamilyCode != id2.FamilyCode)
            {
                RecordInfo result;
                if (!ModuleData.TryGetDatabaseInfo(id1, typeof(IDpiDeviceInfoClass).GUID, out result))
                    return false;
                if (((DeviceInfoDefinitionData)result).CompatibleFamilyCodes.Contains(id2.FamilyCode))
                {
                    return true;
                }
                if (checkFamily.Value)
                {
                    return true;
                }
                return false;
            }
            else
            {
                // Same family, different config: compatible when id1 is multi-config or the
                // catalog lists id2's family and config. Example: single-config id1 F/1 against
                // F/2 is true only if CompatibleTypes holds F/2.
                if (id1.ConfigCode != id2.ConfigCode)
                {
                    if (this.IdHasMultipleConfigCodes(id1))
                    {
                        return true;
                    }
                    if (checkFamily.Value)
                    {
                        return true;
                    }
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Description

        /// <summary>
        /// Ids with a nonzero CustomCode start from CustomizationText, others from FamilyText.
        /// Config text follows when includeRating is set or the id is single-config. Example:
        /// "Drive X" plus config "10A" gives "Drive X 10A".
        /// </summary>
        private static String GetDescription(StdDriveNodeUtility utility, DraroVioId id, DeviceInfoDefinitionData definition, DeviceInfoCatalogData catalogData, Boolean includeRating)
        {
            Boolean isCustom = id.CustomCode != 0;

            var builder = new StringBuilder();

            if (isCustom)
                builder.Append(definition.CustomizationText.Trim());
            else 
                builder.Append(definition.FamilyText.Trim());

            if (includeRating || !utility.IdHasMultipleConfigCodes(id))
                AppendConfigText(definition, catalogData, builder);

            return builder.ToString();
        }

        private static String GetCatalogDescription(StdDriveNodeUtility utility, DraroVioId id, DeviceInfoDefinitionData definition, DeviceInfoCatalogData catalogData, Boolean includeRating)
        {
            Boolean isCustom = id.CustomCode != 0;

            var builder = new StringBuilder();

            if (isCustom)
            {
                builder.Append(definition.CustomizationText.Trim());
            }
            else
            {
                //get compat family text if we can
                if (catalogData.CompatibleFamilyName.HasContent())
                    return catalogData.CompatibleFamilyName.Trim();

                builder.Append(definition.FamilyText.Trim());
            }

            if (includeRating || !utility.IdHasMultipleConfigCodes(id))
                AppendConfigText(definition, catalogData, builder);

            return builder.ToString();
        }

        private static void AppendConfigText(DeviceInfoDefinitionData definition, DeviceInfoCatalogData catalogData, StringBuilder builder)
        {
            // A definition's empty config text, or the catalog's ForceOverrideCfgText, switches to
            // DefaultConfigText.
            String configText = definition.ConfigText.Trim();
            if (configText.IsNullOrEmpty() || catalogData.ForceOverrideCfgText)
            {
                configText = catalogData.DefaultConfigText.Trim();
            }
            // The separating space is added only with non-empty text, so there is never a trailing
            // space.
            if (configText.HasContent())
            {
                builder.Append(" ");
                builder.Append(configText);
            }
        }
        #endregion
    }
}
