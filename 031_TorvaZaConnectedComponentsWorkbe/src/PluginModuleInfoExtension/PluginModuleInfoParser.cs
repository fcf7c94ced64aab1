using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace TorvaZa.ConnectedComponentsWorkbench.Micro800DeviceDetailsMetadata.PluginModuleInfoExtension
{
    /// <summary>
    /// Static lookups over the embedded plug-in module table. The table is parsed once, on first
    /// use, and kept for the life of the process.
    /// </summary>
    public class PluginModuleInfoParser
    {
       

        /// <summary>
        /// Stores PluginModuleExtensionInfo.
        /// </summary>
        private static List<IPluginModuleInfoModelExtension> upModuleInfos;

        /// <summary>
        /// Stores xml Document.
        /// </summary>
        private static XmlDocument doc;

        /// <summary>
        /// Gets the PluginModuleExtensionInfo 
        /// </summary>
        private static List<IPluginModuleInfoModelExtension> UpModuleInfos
        {
            get
            {
                // The list is built on first access and cached. Every lookup below reads this
                // property and uses the first entry whose IDs match.
                return upModuleInfos ?? (upModuleInfos = GetUpModuleInfoExtensionInfo());
            }
        }

        /// <summary>
        /// Gets Xml doc actually reading from the XML file.
        /// </summary>
        private static XmlDocument UpModuleExtensionInfoXml
        {
            get
            {
                return doc ?? (doc = LoadUpModuleExtensionInfoXml());
            }
        }

        /// <summary>
        /// Loads the Xml file.
        /// </summary>
        /// <remarks>Xml resource is RAEditor.Properties.Resource.PluginModuleInfoExtension</remarks>
        /// <returns>XmlDocument Instance</returns>
        private static XmlDocument LoadUpModuleExtensionInfoXml()
        {
            XmlDocument upModuleInfoExtension = new XmlDocument();
            // Parses the embedded resource string, not a file on disk, so malformed XML throws
            // here on first access.
            upModuleInfoExtension.LoadXml(Micro800DeviceDetailsMetadataRes.PluginModuleInfoExtension);
            return upModuleInfoExtension;
        }

        /// <summary>
        /// Gets List of PluginModuleExtensionInfo.
        /// </summary>
        /// <returns>PluginModuleExtensionInfo List.</returns>
        private static List<IPluginModuleInfoModelExtension> GetUpModuleInfoExtensionInfo()
        {
            if (UpModuleExtensionInfoXml.DocumentElement == null)
            {
                return null;
            }

            XmlNodeList upModules = UpModuleExtensionInfoXml.DocumentElement.SelectNodes(PluginModuleInfoConstants.PluginModule);
            if (upModules == null)
            {
                return null;
            }

            List<IPluginModuleInfoModelExtension> upModuleList = new List<IPluginModuleInfoModelExtension>();

            foreach (var node in upModules)
            {
                var upNode = node as XmlNode;

                if (upNode != null && upNode.Attributes != null)
                {
                    try
                    {
                        // VendorID is read as decimal, while ModuleID, ModuleRev and
                        // SupportedSlots are read as hexadecimal. Table entries must follow the
                        // same bases.
                        var vendorId = ushort.Parse(upNode.Attributes[PluginModuleInfoConstants.VendorId].Value);
                        var moduleId = Convert.ToUInt16(upNode.Attributes[PluginModuleInfoConstants.ModuleId].Value, 16);
                        var moduleRev = Convert.ToUInt16(upNode.Attributes[PluginModuleInfoConstants.ModuleRev].Value, 16);
                        var descriptionKey = upNode.Attributes[PluginModuleInfoConstants.DescriptionKey].Value;
                        // For example, "C000" gives 0xC000, which sets bits 15 and 14 and so
                        // allows the first two slots.
                        var supportedSlots = Convert.ToUInt16(upNode.Attributes[PluginModuleInfoConstants.SupportedSlots].Value, 16);

                        PluginModuleInfoModelExtension extension = new PluginModuleInfoModelExtension()
                        {
                            VendorId = vendorId,
                            ModuleId = moduleId,
                            ModuleRev = moduleRev,
                            DescriptionKey = descriptionKey,
                            SupportedSlots = supportedSlots,
                            TargetExceptions = GetTargetExceptions(upNode)
                        };

                        // An entry missing any of these attributes, or holding a bad or
                        // out-of-range number, throws before this line. The empty catch then drops
                        // that entry and keeps the others.
                        upModuleList.Add(extension);
                    }
                    catch
                    { 
                    }
                }                
            }

            return upModuleList;
        }

        /// <summary>
        /// Gets List of Target Exceptions.
        /// </summary>
        /// <param name="upNode">UP Module node</param>
        /// <returns>List of target exceptions</returns>
        private static List<string> GetTargetExceptions(XmlNode upNode)
        {
            if (upNode == null || upNode.FirstChild == null)
            {
                return new List<string>();
            }

            // The TargetExceptions element must be the module node's first child. Its children are
            // read in document order.
            var actualNode = upNode.FirstChild.FirstChild;

            if (actualNode == null || string.IsNullOrWhiteSpace(actualNode.InnerText))
            {
                return new List<string>();
            }

            List<string> exceptionList = new List<string>();

            // Reading stops at the first blank or missing sibling, so entries after a blank one
            // are ignored.
            while (actualNode != null && !string.IsNullOrWhiteSpace(actualNode.InnerText))
            {
                exceptionList.Add(actualNode.InnerText);
                actualNode = actualNode.NextSibling;
            }

            return exceptionList;
        }

        /// <summary>
        /// Checks if Plugin Module is found.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="moduleRev">Module Rev</param>
        /// <returns>true if exists otherwise false.</returns>
        public static bool IsPluginModuleFound(ushort vendorId, ushort moduleId, ushort moduleRev)
        {
            var upModule = UpModuleInfos.FirstOrDefault(x => x.IsSamePluginModule(vendorId, moduleId, moduleRev));

            if (upModule != null)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets Plugin module description for the matching plugin module info.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="moduleRev">Module Rev</param>
        /// <returns>No match returns empty. Match found returns localized description</returns>
        public static string GetPluginModuleDescription(ushort vendorId, ushort moduleId, ushort moduleRev)
        {
            var upModule = UpModuleInfos.FirstOrDefault(x => x.IsSamePluginModule(vendorId, moduleId, moduleRev));

            if (upModule != null)
            {
                return Micro800DeviceDetailsMetadataRes.ResourceManager.GetString(upModule.DescriptionKey, Micro800DeviceDetailsMetadataRes.Culture);                
            }

            return string.Empty;
        }

        /// <summary>
        /// Gets whether plugin module supported by controller
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="moduleRev">Module Rev</param>
        /// <param name="controllerCatalogId">Controller catalog Id</param>
        /// <returns>True if supported otherwise false</returns>
        public static bool IsPluginModuleSupportedByControllerCatalogId(ushort vendorId, ushort moduleId, ushort moduleRev, string controllerCatalogId)
        {
            var upModule = UpModuleInfos.FirstOrDefault(x => x.IsSamePluginModule(vendorId, moduleId, moduleRev));

            if (upModule != null && IsControllerInTargetExceptions(controllerCatalogId, upModule.TargetExceptions))
            {
                return false;
            }

            // A module not found in the table counts as supported.
            return true;
        }

        /// <summary>
        /// Checks whether is in target exceptions.
        /// </summary>
        /// <param name="controllerCatalogId">Controller Catalog Id</param>
        /// <param name="exceptionList">exception list</param>
        /// <returns>true if exist</returns>
        public static bool IsControllerInTargetExceptions(string controllerCatalogId, List<string> exceptionList)
        {
            if (string.IsNullOrWhiteSpace(controllerCatalogId))
            {
                return false;
            }

            if (exceptionList.Count <= 0)
            {
                return false;
            }

            // Converting "2080-LC10-12QWB" to "2080LC1012QWB".
            // Micro800-Table1-Series_Mapping.csv:3 - "2080LC1012QWB" is using for catalog id.
            // CIP Vendor Specific 160 - Get_Mfg_Cfg is using for catalog Id.
            // Real device is returnning -"2080LC1012QWB" is using for catalog Id
            // Conclusion - To comapre correctly we have to finally arrive to "2080LC1012QWB" format.
            string modifiedCatalogId = controllerCatalogId.Replace("-", string.Empty);

            // This is a substring match against the catalog ID with its dashes removed. For
            // example, the exception "LC10" matches "2080-LC10-12QWB", which becomes
            // "2080LC1012QWB".
            return exceptionList.Any(modifiedCatalogId.Contains);
        }

        /// <summary>
        /// Gets whether plugin module supported By Slot.
        /// </summary>
        /// <param name="vendorId">Vendor Id</param>
        /// <param name="moduleId">Module Id</param>
        /// <param name="moduleRev">Module Rev</param>
        /// <param name="currentSlot">Current slot</param>
        /// <returns>True if supported by plugin module by slot otherwise false</returns>
        public static bool IsPluginModuleSupportedBySlot(ushort vendorId, ushort moduleId, ushort moduleRev, ushort currentSlot)
        {
            var upModule = UpModuleInfos.FirstOrDefault(x => x.IsSamePluginModule(vendorId, moduleId, moduleRev));

            if (upModule != null)
            {
                // The slot becomes one-based: slot 0 is read as 1.
                var actualCurrentSlot = currentSlot + PluginModuleInfoConstants.BaseSlotIndex;

                // The mask is shifted so the slot's bit ends up lowest, then that bit is tested
                // (BaseSlotIndex is 1). Slot 0 tests bit 15 (0x8000), and slot 15 tests bit 0.
                if ((upModule.SupportedSlots >> (PluginModuleInfoConstants.MaxUpSlot - actualCurrentSlot) & PluginModuleInfoConstants.BaseSlotIndex) == 0)
                {
                    return false;
                }
            }

            // An unknown module is allowed in any slot.
            return true;
        }
    }
}
