/*
 * Provides node services for one device family. At initialization it reads a set of module-id
 * ranges from catalog XML, and that set later decides whether an id's config code counts toward
 * identity, description text and new-device listing. Descriptions join definition data, taken from
 * a live module or a module database, with catalog data. New-device listing walks the AB brand's
 * families, skips catalog-excluded ids, and returns single-drive entries followed by multidrive
 * entries, each group sorted by name. Language databases are built by a nested helper: it creates
 * an online node, then for each further language switches the device language, power-cycles,
 * rebuilds the node, and finally restores the original language.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using System.Drawing;
using System.Xml;
using LORLEVEX.Model;
using LORLEVEX.Model.Core;
using LORLEVEX.Model.Core.AddIns;
using LORLEVEX.Model.Core.Iuxml;
using LORLEVEX.Model.DSI.DeviceLanguage;
using LORLEVEX.Model.DSI.DisplayLanguage;
using LORLEVEX.Model.DSI.HostInfo;
using LORLEVEX.Model.StdDrive;
using LORLEVEX.Model.StdDrive.DeviceInfo;
using LORLEVEX.Model.StdDrive.DeviceLanguage;
using LORLEVEX.Model.StdDrive.DisplayLanguage;
using LORLEVEX.Model.StdDrive.Node;
using LORLEVEX.Model.Core.UseComm;
using LORLEVEX.Utilities;
using LORLEVEX.Utilities.Message;
using LORLEVEX.Model.DSI.DeviceInfo;

namespace LORLEVEX.Model.DSI.Node
{
	/// <summary>
	/// Initialize is expected to run first, because the config-code checks, the description text
	/// and the new-device listing all consult m_modulesByConfig, which has no parsed ranges until
	/// then.
	/// </summary>
	internal class DsiNodeUtility : StdDriveNodeUtility
	{
		private const string s_ModulesByConfigString = "ModulesByConfig";

		/// <summary>
		/// Ids inside these ranges are treated as having a single config code, so
		/// IdHasMultipleConfigCodes returns false for them and their config text is always added to
		/// descriptions.
		/// </summary>
		private ModuleIdRangeSet m_modulesByConfig = new ModuleIdRangeSet();
		public ModuleIdRangeSet ModulesByConfig { [DebuggerStepThrough] get { return this.m_modulesByConfig; } }
			
		public override void Initialize(XmlNode catalogData)
		{
			// Only child elements named ModulesByConfig are parsed and others are ignored. Several
			// such elements all add to the same set.
			foreach (XmlNode node in catalogData)
			{
				switch (node.Name)
				{
					case s_ModulesByConfigString:
						NodeCatalogAdapter.ParseXmlToModuleIdRangeSet(this.m_modulesByConfig, node, DraroVioBrandCode.AB);
						break;
				}
			}

			// Freeze is called only after every child element has been parsed, so each
			// ModulesByConfig element contributes before the set is fixed.
			this.m_modulesByConfig.Freeze();
		}

        #region Get ID or Description methods

		public override bool IdHasMultipleConfigCodes(DraroVioId id)
		{
			// A null id is reported as having no multiple config codes. Any non-null id outside
			// the ranges reports true.
			if (id.IsNull())
				return false;

			return (!this.m_modulesByConfig.IsIdInRange(id));
		}

        /// <summary>
        /// Lookup order is the exact id first, then related ids. The cast below requires a DsiId,
        /// and any other non-null ModuleId type throws InvalidCastException.
        /// </summary>
        public override bool TryGetApproxExistingDb(DraroVioId id, out DraroVioId idWithDatabase)
        {
            idWithDatabase = null;
            DsiId dsiId = (DsiId)id;

            // try exact id first
            if (DatabasesV2.DoesDatabaseExist(id))
            {
                idWithDatabase = id;
                return true;
            }

            // check to see if the module has a configuration code.
            bool hasMultipleModuleConfigCodes = this.IdHasMultipleConfigCodes(id);
            IEnumerable<DsiId> idsToCheck;
            // Ids outside the ranges search by family and config code across slave revisions. Ids
            // inside the ranges search by family across revisions.
            if (hasMultipleModuleConfigCodes)
            {
                // if it does, check all the ids that are available at this family and configuration code,
                // and products with different slave revisions.
                idsToCheck = DsiId.GetAllRevCfg(DatabasesV2.DefaultSearcher, dsiId);
            }
            else
            {
                // if not, check all the ids at this family, and products with different slave revisions.
                idsToCheck = DsiId.GetAllRev(DatabasesV2.DefaultSearcher, dsiId);
            }
            // The first candidate the searcher yields wins. An empty sequence leaves null, and the
            // method then returns false.
            idWithDatabase = idsToCheck.FirstOrDefault();

            return idWithDatabase.IsNotNull();
        }

        /// <summary>
        /// A port without a device info class gives an empty string. The catalog falls back to an
        /// empty DeviceInfoCatalogData when the class is not the concrete DsiDeviceInfoClass.
        /// </summary>
        public override string GetDescription(IModule port, bool includeRating)
        {
            IDsiDeviceInfoClass definitionClass;
            if (!port.Data.TryGetValue(out definitionClass))
            {
                return String.Empty;
            }

            DeviceInfoCatalogData catalog = new DeviceInfoCatalogData();
            DsiDeviceInfoClass deviceInfoClass = definitionClass as DsiDeviceInfoClass;
            if (deviceInfoClass.IsNotNull())
            {
                catalog = deviceInfoClass.CatalogData;
            }
                     
            return this.GetDescription((DraroVioId)port.ModuleId, definitionClass.DefinitionData, catalog, includeRating);
        }

        public override string GetDescription(DraroVioId id, bool includeRating)
        {
            // Get Name from catalog
            Response<object> commAuxResult = ObjectCatalog.Default.GetCatalogData(id, typeof(IDsiDeviceInfoClass).GUID);
            // A missing or wrongly typed catalog entry is replaced by an empty one, so only the
            // database lookups below can make the result empty.
            DeviceInfoCatalogData catalog = commAuxResult.Data as DeviceInfoCatalogData;
            if (catalog.IsNull())
            {
                catalog = new DeviceInfoCatalogData();
            }
            ModuleStore databaseStore;
            if (!DatabasesV2.TryGetExistingModuleDb(id, out databaseStore))
            {
                return String.Empty;
            }
            UdcStoreHeader storeHeader;
            RecordInfo data;
            // The ConfigNvsData record of the device info class supplies FamilyText and
            // ConfigText. A missing database, a missing record, or a record that is not
            // DeviceInfoDefinitionData each yield an empty string.
            bool hasSetting = databaseStore.TryGetModuleData(typeof(IDsiDeviceInfoClass).GUID, RecordTypes.ConfigNvsData, new DeviceInfoDefinitionIuxmlAdapter(), out storeHeader, out data);
            if (!hasSetting)
            {
                return String.Empty;
            }
            DeviceInfoDefinitionData definition = data as DeviceInfoDefinitionData;
            if (definition.IsNull())
            {
				return String.Empty;
            }

			return this.GetDescription(id, definition, catalog, includeRating);
        }

		/// <summary>
		/// Joins trimmed parts with single spaces. For example, FamilyText " Drive ",
		/// ExtraFamilyText "A" and ConfigText "5kW", with includeRating true, give "Drive A 5kW".
		/// </summary>
		private string GetDescription(DraroVioId id, DeviceInfoDefinitionData definition, DeviceInfoCatalogData catalog, bool includeRating)
		{
			StringBuilder result = new StringBuilder();

			result.Append(definition.FamilyText.Trim());
			if (catalog.ExtraFamilyText.HasContent())
			{
				result.Append(" ");
				result.Append(catalog.ExtraFamilyText.Trim());
			}
			// Config text is added on request, and also always for ids inside the config ranges,
			// where the config code is part of the module's identity.
			if (includeRating || this.m_modulesByConfig.IsIdInRange(id))
			{
				result.Append(" ");
				result.Append(definition.ConfigText.Trim());
			}

			return result.ToString();
		}

        public override string GetCatalogDescription(DraroVioId id, bool includeRating)
        {
            return this.GetDescription(id, includeRating);
        }

		/// <summary>
		/// Rebuilds the id as a DsiId from all of its parts, so callers get the DSI-specific id
		/// type.
		/// </summary>
		public override ModuleId GetProperId(ModuleId id)
		{
			return DsiId.CreateId(id.AllIdParts);
		}

		#endregion Get ID or Description methods
	
        #region Get New Node methods

        /// <summary>
        /// Single-drive and multidrive devices are collected separately so that multidrive entries
        /// end up after all single-drive entries.
        /// </summary>
        public override IList<INewDeviceData> GetNewNodes()
        {
			List<INewDeviceData> newNodeList = new List<INewDeviceData>();
			List<INewDeviceData> multiDriveNewNodeList = new List<INewDeviceData>();

			DatabaseV2Searcher brand;
			// Without an AB brand in the default searcher there is nothing to list, so an empty
			// list is returned.
			if (!DsiId.TryGetBrand(DatabasesV2.DefaultSearcher, DraroVioBrandCode.AB, out brand))
			{
				return newNodeList;
			}

			DsiDeviceInfoClass deviceClass = new DsiDeviceInfoClass();
			// A root node for a zero family and config id serves as a template. Each new device
			// gets an offline clone of it, and the callback passed here does nothing.
			Response<INode> response = ObjectCatalog.Default.GetNode(new DsiId(Math2.Version0, DraroVioBrandCode.AB, 0x00, 0x00),
															  (INode node) =>
															  {
															  }
															  );
			if (!response.Result.IsSuccess())
			{
				return newNodeList;
			}
			if (!(response.Data is IDsiNode))
			{
				return newNodeList;
			}
			IDsiNode rootNode = (IDsiNode)response.Data;


			IList<DatabaseV2Searcher> families = DsiId.GetAllFamilies(brand);
			foreach (DatabaseV2Searcher family in families)
			{
				// skip unsupported family codes
				if (family.CurrentLevel.Number > UInt32.MaxValue)
					continue;

				// Families inside the config ranges yield one entry per config code, each using
				// its first revision. Other families yield one entry for the family's first
				// database.
				if (this.m_modulesByConfig.IsFamilyInRange((Byte)family.CurrentLevel.Number))
				{
					IEnumerable<DatabaseV2Searcher> configs = DsiId.GetAllConfigs(family);
					foreach (DatabaseV2Searcher config in configs)
					{
						DsiId baseID = DsiId.GetFirstRev(config);
				
						Response<Boolean> resultExcluded = ObjectCatalog.Default.GetIfCatalogExclude(baseID.AllIdParts, false);
						// A failed exclusion lookup is treated the same as an excluded id, so the
						// config is skipped.
						if (!resultExcluded.Result.IsSuccess() || resultExcluded.Data)  
							continue;

						bool isMultiDrive;
						INewDeviceData x = this.GetNewSingleNode(rootNode, baseID, out isMultiDrive);
                        // A null entry means the host info catalog lookup failed, and the config
                        // is dropped from the listing.
                        if (x.IsNull())
                        {
                            continue;
                        }
                        
						if (isMultiDrive)
						{
							multiDriveNewNodeList.Add(x);
						}
						else
						{
							newNodeList.Add(x);
						}
					}
				}
				else 
				{
					DsiId baseID = DsiId.GetFirstDatabase(family);

					Response<Boolean> exclude = ObjectCatalog.Default.GetIfCatalogExclude(baseID.AllIdParts, false);
					// As above, a failed lookup or an excluded id skips the whole family.
					if (!exclude.Result.IsSuccess() || exclude.Data)
						continue;

					bool isMultiDrive;
					INewDeviceData x = GetNewSingleNode(rootNode, baseID, out isMultiDrive);
					if (x.IsNull())
					{
						continue;
					}

					if (isMultiDrive)
					{
						multiDriveNewNodeList.Add(x);
					}
					else
					{
						newNodeList.Add(x);
					}
				}
			}

			// sort the lists
			newNodeList.Sort((INewDeviceData a, INewDeviceData b) =>
							 {
								 return NaturalStringComparer.InvariantInstance.Compare(a.Name, b.Name);
							 });
			multiDriveNewNodeList.Sort((INewDeviceData a, INewDeviceData b) =>
							 {
								 return NaturalStringComparer.InvariantInstance.Compare(a.Name, b.Name);
							 });

			// combine them 
			newNodeList.AddRange(multiDriveNewNodeList);

			return newNodeList;
		}

		/// <summary>
		/// Returns null for a null id or when host info catalog data cannot be read. isMultiDrive
		/// is only meaningful when a device is returned.
		/// </summary>
		private INewDeviceData GetNewSingleNode(IDsiNode rootNode, DsiId baseID, out bool isMultiDrive)
		{
			isMultiDrive = false;

			if (baseID == null)
			{
				return null;
			}

			// The last argument is true when the id lies outside the config ranges, matching
			// IdHasMultipleConfigCodes.
			DsiNewDevice newDevice = new DsiNewDevice((DsiNode)rootNode.CloneAndInitOffline(), baseID, !this.m_modulesByConfig.IsIdInRange(baseID));

			Response<object> hostInfo = ObjectCatalog.Default.GetCatalogData(baseID, typeof(IDsiHostInfoClass).GUID);
			if (!hostInfo.Result.IsSuccess())
			{
				return null;
			}

			// The name and image are set from host info before the description data is loaded,
			// because the description fallback copies Name.
			isMultiDrive = this.LoadHostInfoCatalogData(newDevice, (HostInfoCatalogData)hostInfo.Data);
			LoadDeviceDescriptionCatalogData(newDevice);

			return newDevice;
		}

		/// <summary>
		/// Returns the catalog's multidrive flag. A missing icon falls back to GetImage, and an
		/// empty name falls back to the FamilyText stored in the module database.
		/// </summary>
		private Boolean LoadHostInfoCatalogData(DsiNewDevice newDevice, HostInfoCatalogData auxData)
		{
			newDevice.Image = auxData.AppCatalogData.Icon;
            if (newDevice.Image.IsNull())
            {
                newDevice.Image = GetImage(newDevice.ModuleId);
            }
			newDevice.Name = auxData.AppCatalogData.Name;

			if (newDevice.Name.IsNullOrEmpty())
			{
				Guid commAuxIgx = typeof(IDsiDeviceInfoClass).GUID;

				//empty catalog - get data from the database
				ModuleStore moduleStore;
				IDefinitionIuxmlAdapter adapter;
				// Both a module database and a registered IUXML adapter for the device info class
				// are needed. Without either one, Name stays empty.
				if (DatabasesV2.TryGetExistingModuleDb(newDevice.ModuleId, out moduleStore) &&
					IuxmlAdapters.IudxModuleDataDefinitionAdapters.TryGetValue(commAuxIgx, out adapter))
				{
					UdcStoreHeader storeHeader;
					RecordInfo data;
					if (moduleStore.TryGetModuleData(commAuxIgx, RecordTypes.ConfigNvsData, adapter, out storeHeader, out data))
					{
                        newDevice.Name = ((DeviceInfoDefinitionData)data).FamilyText;
					}
				}
			}
			
			return auxData.AppCatalogData.IsMultidrive;
		}

		/// <summary>
		/// When the catalog has no description data, all three dictionaries get a single "en" entry
		/// holding the device name.
		/// </summary>
		private static void LoadDeviceDescriptionCatalogData(DsiNewDevice newDevice)
		{
			IDeviceDescriptionCatalogData auxData = (IDeviceDescriptionCatalogData)ObjectCatalog.Default.GetCatalogData(newDevice.ModuleId, typeof(IDeviceDescriptionClass).GUID).Data;
			if (auxData.IsNotNull())
			{
				newDevice.AdditionalDescriptionDictionary = auxData.AdditionalDescriptionDictionary;
				newDevice.DescriptionDictionary = auxData.DescriptionDictionary;
				newDevice.KeywordDictionary = auxData.KeywordsDictionary;
			}
			else
			{
				newDevice.AdditionalDescriptionDictionary = new Dictionary<string, string>();
				newDevice.DescriptionDictionary = new Dictionary<string, string>();
				newDevice.KeywordDictionary = new Dictionary<string, string>();
				newDevice.DescriptionDictionary.Add("en", newDevice.Name);
				newDevice.AdditionalDescriptionDictionary.Add("en", newDevice.Name);
			    newDevice.KeywordDictionary.Add("en", newDevice.Name);
			}
		}

        #endregion Get new nodes methods

        #region Language Helpers

        /// <summary>
        /// The helper's constructor throws through the token when the connection is offline, so
        /// nothing is created in that case.
        /// </summary>
        public override void CreateLanguageDbs(TaskToken token, IConnection connection, IList<StdDriveLanguage> langs, Boolean forceRecreate)
        {
			CreateLanguageHelper helper = new CreateLanguageHelper(connection, token, langs, forceRecreate);
			helper.CreateLanguages();
        }

        #endregion Language Helpers

        #region Compatibility methods

        /// <summary>
        /// Both ids must be DsiId, otherwise the result is false. Equal ids are compatible.
        /// Config-code ids need the same family and config code. Ids outside the config ranges need
        /// only the same family; for example, family 3 config 1 and family 3 config 2 match only in
        /// that case.
        /// </summary>
        public override Boolean AreIdsCompatible(ModuleId moduleId1, ModuleId moduleId2)
        {
            DsiId id1 = moduleId1 as DsiId;
            DsiId id2 = moduleId2 as DsiId;
            if (id1.IsNull() || id2.IsNull())
            {
                return false;
            }
            
            if (moduleId1.Equals(id2))
            {
                return true;
            }

			// Only id1 is checked against the ranges, so the stricter family-and-config rule
			// follows id1's range membership.
			if (!this.IdHasMultipleConfigCodes(id1))
			{
				if (id1.FamilyCode == id2.FamilyCode &&
					id1.ConfigCode == id2.ConfigCode)
				{
					return true;
				}
			}

			else if (id1.FamilyCode == id2.FamilyCode)
			{
				return true;
			}

            return false;
        }

        #endregion Compatibility methods

        #region CreateLanguageHelper class

        // This class is basically created to not have to pass around the language list, the connection and the TaskToken everywhere.
        private class CreateLanguageHelper
        {
            private TaskToken m_token;
            private IList<StdDriveLanguage> m_langs;
            private Object m_lockObject = new Object();
            private Boolean m_forceRecreate;
            private IConnection m_connection;

            public CreateLanguageHelper(IConnection connection, TaskToken token, IList<StdDriveLanguage> langs, Boolean forceRecreate)
            {
                this.m_token = token;
                this.m_langs = langs;
                this.m_forceRecreate = forceRecreate;
                this.m_connection = connection;
                // Offline connections end the task here, before any node is created.
                if (connection.IsOffline())
                {
                    token.ThrowIfEnding(new Result("cannot create databases when offline",
                        Properties.Resources.CannotCreateDatabases,
                        Properties.Resources.MustBeOnline));
                }
            }

            /// <summary>
            /// Progress is split in two, weight 1 for the first node and weight equal to the
            /// language count for the rest. The count is taken before the node's own language is
            /// removed from the list.
            /// </summary>
            public void CreateLanguages()
            {
                // progress stuff
                List<TaskToken> childTokens = m_token.Split((new List<UInt32>() { 1, (UInt32)this.m_langs.Count}));

				ConnectionInfo info = ConnectionInfo.Create(this.m_connection, new CommNodeCreator());
				this.m_token.Progress.Report(StdDrive.Properties.Resources.CreateDatabase_GeneratingDatabases);
				// The first node uses the AllDB callback, which on forced recreation replaces both
				// the module store and language store managers. That builds the module databases
				// in the node's current language.
				IDsiNode node = (IDsiNode)info.CreateNode(childTokens[0],
														  (INode n) =>
														  {
															  n.PreInitModuleSteps.Add(new CallbackInitModule()
															  {
																  InitializeCallback = ModuleInitialized_AllDB
															  });
														  }
														  );

				IDsiDeviceLanguageClass lang;
				if (!node.PrimaryModule.Data.TryGetValue(out lang))
				{
					m_token.ThrowIfEnding(new Result("primary module doesn't have a language class.",
						   Properties.Resources.CannotCreateDatabases,
						   Properties.Resources.FailedToAccessLanguageData));
				}

				// remove the language thats already been created
				StdDriveLanguage nodeLang = lang.Language.Data.Value;
				// Removes the already-built language from the caller's list, so that list is
				// changed by this method.
				this.m_langs.Remove(nodeLang);
				// check to see if nothing else needs to be done
				if (this.m_langs.Count == 0)
				{
					this.m_token.Progress.Report(1d);
				}
				else
				{
					// get the progress portions for the remaining languages
					List<TaskToken> progressTokens = childTokens[1].Split(this.m_langs.Count);
					try
					{
						// create remaining languages
						for (int i = 0; i < this.m_langs.Count; i++)
						{
							TaskToken tokenChild = progressTokens[i];

							this.m_token.Progress.Report(Properties.Resources.ResetDeviceDescription);
							ChangeNodeLanguage(this.m_token, node, this.m_langs[i]);

                            this.m_token.Progress.Report(String.Format(CultureInfo.CurrentCulture, StdDrive.Properties.Resources.CreateDatabase_GeneratingDatabasesLanguage, this.m_langs[i].ToLocalString()));
							info = ConnectionInfo.Create(this.m_connection, new CommNodeCreator());
							node = (IDsiNode)info.CreateNode(tokenChild,
															 (INode n) =>
															 {
																 n.PreInitModuleSteps.Add(new CallbackInitModule()
																 {
																	 InitializeCallback = ModuleInitialized_OnlyLang
																 });
															 }
															 );
						}
					}
					finally
					{
						// set back the original language
						using (TaskToken childToken = new TaskToken())
						{
							ChangeNodeLanguage(childToken, node, nodeLang);
						}
					}

					this.m_token.Progress.Report(1d);
				}
            }

            /// <summary>
            /// Runs before module initialization. The clean managers are installed only when
            /// forceRecreate is set; otherwise the existing managers are kept.
            /// </summary>
            private void ModuleInitialized_AllDB(IModule module, TaskToken token)
            {
                // NOTE: these both explicitely overwrite anything already set, which is going to overwrite languages, etc.
                //       but it should be permissible as we don't initialize a node twice.
                if (m_forceRecreate)
                {
					module.InitDbManager = new ModuleStoreCleanManager(module);
					
					IDsiDisplayLanguageClass displayLang = module.Data.GetValue_NoInitialize<IDsiDisplayLanguageClass>();
                    displayLang.InitDriveLangDbManager = new LanguageStoreCleanManager(displayLang);
                }
            }

            private void ModuleInitialized_OnlyLang(IModule module, TaskToken token)
            {
                if (m_forceRecreate)
                {
                    IDsiDisplayLanguageClass displayLang = module.Data.GetValue_NoInitialize<IDsiDisplayLanguageClass>();
                    displayLang.InitDriveLangDbManager = new LanguageStoreCleanManager(displayLang);
                }
            }

            /// <summary>
            /// NOTE: different from the layers helper method this insists on advancing the node immediately!
            /// </summary>
            /// <param name="token"></param>
            /// <param name="node"></param>
            /// <param name="stdDrvLanguage"></param>
            private void ChangeNodeLanguage(TaskToken token, IDsiNode node, StdDriveLanguage stdDrvLanguage)
            {
                // Writes the language on each port that can take it, then power-cycles in a fixed
                // order: the other ports, then the primary module, then the connected module if it
                // differs from the primary.
                ManualResetEvent resetEvent = new ManualResetEvent(false);

				IList<IStdDrivePowerCycleDevice> powerCycleDevices = new List<IStdDrivePowerCycleDevice>();

                // set languages on all devices that it can
                foreach (IModule port in node.Ports.Values)
                {
                    IDsiDeviceLanguageClass langClass;
                    port.Data.TryGetValue<IDsiDeviceLanguageClass>(out langClass);
                    if (langClass.IsNotNull() && langClass.Language.CanWrite.IsSuccess() && langClass.Language.AvailableLanguages.Contains(stdDrvLanguage))
                    {
                        langClass.Language.WriteRetry(token, stdDrvLanguage, false);
                    }

					// power cycle non-primary and non-connected modules
					if (!port.RefEquals(node.ConnectedModule) && !port.RefEquals(node.PrimaryModule))
					{
						IDsiDeviceInfoClass info;
						if (port.Data.TryGetValue(out info))
						{
							powerCycleDevices.Add(info.PowerCycle);
						}
					}
                }

				// power cycle the primary port
				{
					IDsiDeviceInfoClass info;
					if (node.PrimaryModule.Data.TryGetValue(out info))
					{
						powerCycleDevices.Add(info.PowerCycle);
					}
				}

				// power cycle the connected module
				if (!node.PrimaryModule.RefEquals(node.ConnectedModule))
				{
					IDsiDeviceInfoClass info;
					if (node.ConnectedModule.Data.TryGetValue(out info))
					{
						powerCycleDevices.Add(info.PowerCycle);
					}
				}


				// power-cycle each device in order from the list.
				foreach (IStdDrivePowerCycleDevice device in powerCycleDevices)
				{
					// Each port gets 30 seconds to come back. A failure ends the task through the
					// token with the device's error texts.
					Boolean success = device.PowerCyclePort(token, TimeSpan.FromSeconds(30));
					if (!success)
					{
						Result res = new Result("Unable to reconnect to port after reset",
											    device.ErrorWritingHeader(),
											    device.ErrorWritingMessage(Boolean.TrueString));
						token.ThrowIfEnding(res);
					}

					// After power cycle, we need to set node viability again.
					TranslatorConnection.SetTranslatorViable(node.Connection);
				}
            }

		}
        #endregion CreateLanguageHelper class

	}
}
