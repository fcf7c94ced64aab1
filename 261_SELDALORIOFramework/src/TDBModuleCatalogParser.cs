/*
 * Turns plugin XML elements into IOModule entries and marks each module's default revision.
 * GetModules clears the shared moduleProfiles list, fills it from GetPluginElements, sorts it, and
 * then flags, for each vendor and UP module ID pair, the entries with the smallest ModuleRevision
 * as IsDefaultRevision. The same list instance is returned on every call, so a later call clears
 * and refills a list that an earlier caller still holds. GetPluginElements and
 * GetImageByCatalogName are virtual, so a subclass can supply other elements or images.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Xml.Linq;
using TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.IOFramework
{
    public class TDBModuleCatalogParser : IModuleCatalogParser
    {
        private const string minCCWVersion = "2.0";
        private List<IIOModule> moduleProfiles = new List<IIOModule>();

        #region IModuleCatalogParser Memebers

        /// <summary>
        /// Check if upgrade is needed and get the modules
        /// </summary>
        /// <returns>the module list</returns>
        public List<IIOModule> GetModules()
        {
            // Clearing first keeps repeated calls from adding the same plugin entries twice.
            moduleProfiles.Clear();

            GetExistingUPMFromSuperTDB();

            // Must run after the whole list is loaded, because the default is the minimum revision
            // over all entries that share a key.
            SetDefalutRevision(moduleProfiles);

            return moduleProfiles;
        }

        #endregion

        /// <summary>
        /// PluginElements
        /// </summary>
        protected virtual IEnumerable<XElement> GetPluginElements()
        {
            return SuperTDB.PluginElements;
        }

        /// <summary>
        /// GetImageByCatalogName
        /// </summary>
        /// <param name="catalogName">catalog name</param>
        protected virtual Image GetImageByCatalogName(string catalogName)
        {
            return DeviceImage.GetDeviceIcon(catalogName);
        }

        /// <summary>
        /// Called only when the ProductType attribute is 0, so the analog and digital checks always
        /// receive 0 here. The comms check on the module ID is tried first and wins. Returning 0
        /// leaves the product type unchanged.
        /// </summary>
        private ushort GetProdType(ushort moduleID, ushort productType)
        {
            ushort prodType = (ushort)0;

            if (PPICDConstants.IsUPComms(moduleID))
            {
                prodType = 12;
            }
            else if (PPICDConstants.IsUPAnalogIO(productType))
            {
                prodType = 10;
            }
            else if (PPICDConstants.IsUPDigitalIO(productType))
            {
                prodType = 7;
            }
            else
            {
                prodType = 0;
            }

            return prodType;
        }
                
        private void GetExistingUPMFromSuperTDB()
        {
            var pluginElem = GetPluginElements();

            // With no elements the list stays empty, and the default-revision pass in GetModules
            // then has nothing to mark.
            if(pluginElem == null)
            {
                return;
            }

            foreach (var elem in pluginElem)
            {
                #region Get File Info
                var deviceCatalogName = elem.AttributeOrDefault(MetaDataXMLConstants.ModuleName, "");
                // A missing ControlOSMin falls back to "0.0" so the Version parse below succeeds.
                // A malformed value makes the Version constructor throw, which stops the whole
                // load.
                var controlOSMin = elem.AttributeOrDefault(MetaDataXMLConstants.ControlOSMin, "0.0");
                #endregion

                #region Get prodCode info
                var moduleType = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.ModuleType, "0");
                var moduleID = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.ModuleID, "0");
                var vendorID = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.VendorID, "0");

                var productType = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.ProductType, "0");
                if (productType == 0)
                {
                    // An explicit nonzero ProductType attribute is kept as it is. Only 0 is
                    // replaced by a derived value.
                    productType = GetProdType(moduleID, productType);
                }

                var productCode = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.ProductCode, "0");
                var moduleRev =  (ushort)elem.GetAttributeValue(MetaDataXMLConstants.ModuleRev,"0");
                #endregion

                #region Get Channel Info
                var uiSupport = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.UISupport, "0");
                var numInputs = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.NumInputChan, "0");
                var numOutputs = (ushort)elem.GetAttributeValue(MetaDataXMLConstants.NumOutputChan, "0");
                #endregion

                var expansionCategory = ModuleProfileUtility.GetCategory(moduleType, productType, numInputs, numOutputs);

                var image = GetImageByCatalogName(deviceCatalogName);

                // Each element gets its own minimum control OS version, while every element shares
                // the fixed minCCWVersion as its second version.
                var version = new Version(controlOSMin);
                var tdbVersion = new Version(minCCWVersion);

                var item = new IOModule(new ModuleCatalogInfo(deviceCatalogName, expansionCategory, null, image), tdbVersion, version, moduleType, moduleID, vendorID, productType, productCode, moduleRev, uiSupport);

                moduleProfiles.Add(item);
            }

            moduleProfiles.Sort((x, y) => x.CompareTo(y));
        }

        /// <summary>
        /// set the default revision for TDB catalog and PPIC catalog
        /// </summary>
        /// <param name="moduleProfiles">IO module list</param>
        private void SetDefalutRevision(List<IIOModule> moduleProfiles)
        {
            IDictionary<string, ushort> defaultRevDict = GetDefalutRevisionDict(moduleProfiles);
            SetDefalutRevision(moduleProfiles, defaultRevDict);
        }

        /// <summary>
        /// Set defaults revision for catalog
        /// </summary>
        /// <param name="moduleProfiles">IO module list</param>
        /// <param name="defaultRevDict">default revision dictionary</param>
        private void SetDefalutRevision(List<IIOModule> moduleProfiles, IDictionary<string, ushort> defaultRevDict)
        {
            foreach (IIOModule module in moduleProfiles)
            {
                // The key holds only the vendor and UP module ID, so entries that differ only in
                // product type or code compete for the same default. The cast below works because
                // every entry is created as an IOModule in GetExistingUPMFromSuperTDB.
                string key = string.Format("{0},{1}", module.VendorID, module.UpModuleID);

                // This check always passes here, because the dictionary was built from this same
                // list.
                if (defaultRevDict.ContainsKey(key))
                {
                    ushort smallestRev = defaultRevDict[key];

                    // Ties are all flagged. For example, if two entries with vendor 1 and ID 5
                    // both have the smallest revision 0x0102, both become default, while an entry
                    // with 0x0203 stays unflagged.
                    if (module.ModuleRevision == smallestRev)
                    {
                        ((IOModule)module).IsDefaultRevision = true;
                    }
                }
            }
        }

        /// <summary>
        /// Get default revision dictionary
        /// </summary>
        /// <param name="moduleProfiles">IO module list</param>
        /// <returns>default revision dictionary</returns>
        private IDictionary<string, ushort> GetDefalutRevisionDict(List<IIOModule> moduleProfiles)
        {
            IDictionary<string, ushort> defaultRevDict = new Dictionary<string, ushort>();

            foreach (IIOModule module in moduleProfiles)
            {
                string key = string.Format("{0},{1}", module.VendorID, module.UpModuleID);

                // Keeps the lowest revision seen so far. For revisions 0x0203, then 0x0102, then
                // 0x0105 under one key, the entry becomes 0x0203, then 0x0102, and stays 0x0102.
                if (defaultRevDict.ContainsKey(key))
                {
                    ushort currentRev = defaultRevDict[key];
                    ushort moduleRev = module.ModuleRevision;

                    if (currentRev > moduleRev)
                    {
                        defaultRevDict[key] = moduleRev;
                    }
                }
                else
                {
                    defaultRevDict.Add(key, module.ModuleRevision);
                }
            }

            return defaultRevDict;
        }
    }
}
