/*
 * Builds the in-memory list of IO modules from one module profile XML root, but only when that
 * profile describes the requested module identity. The constructor asks IsMatchedModuleProfile
 * whether the root is a module profile and whether at least one of its module type nodes matches.
 * On a match, IOModuleFactory turns the root into modules, which ModuleProfiles then exposes.
 * Otherwise the constructor logs and throws FileNotFoundException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.IO;
using SELDALOR.Logger;
using System.Reflection;
using SELDALOR.MSP.ModuleProfileLoader;

namespace SELDALOR.IOFramework
{
    public class ModuleProfileManager : IModuleProfileMgr
    {
        #region Fields

        private List<IIOModule> moduleProfiles;

        #endregion

        #region Constructor

        /// <summary>
        /// Load module profile file to in-memory data structure
        /// </summary>
        /// <param name="xeModuleProfile">root element of module profile</param>
        public ModuleProfileManager(XElement xeModuleProfile, UInt16? upModuleID, ushort productCode,
            ushort productType, ushort vendorID, IModuleConfigPageMgr configMgr,
            IDllModuleProfileProvider profileProvider)
        {
            // A null root is reported as a missing profile file.
            if (null == xeModuleProfile)
            {
                logger_.ErrorFormat("ModuleProfileMgr construction: Module Profile file isn't found!");
                throw new FileNotFoundException("Module Profile file isn't found!");
            }

            // Modules are built only for a matching profile, so a constructed instance always has
            // moduleProfiles assigned from IOModuleFactory.
            if (IsMatchedModuleProfile(xeModuleProfile, upModuleID, productCode, productType, vendorID))
            {
                moduleProfiles = IOModuleFactory.GetIOModules(xeModuleProfile, configMgr, profileProvider); 
            }
            else
            {
                // A profile that exists but describes another module gets the same message and
                // exception type as a null root.
                logger_.ErrorFormat("ModuleProfileMgr construction: Module Profile file isn't found!");
                throw new FileNotFoundException("Module Profile file isn't found!");
            }
        }

        /// <summary>
        /// Static, so it is initialized before any constructor runs even though it is declared
        /// after the constructor.
        /// </summary>
        private static CCWLogger logger_ = CCWLogger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        /// <summary>
        /// Returns the field itself, so every caller shares and can change the same list object.
        /// </summary>
        public List<IIOModule> ModuleProfiles
        {
            get { return moduleProfiles; }
        }
        #endregion

        /// <summary>
        /// The root element is a MSP
        /// </summary>
        private bool IsMatchedModuleProfile(XElement root, UInt16? upModuleID, ushort productCode, ushort productType, ushort vendorID)
        {
            if (!ModuleProfileUtilities.IsModuleProfile(logger_, root))
            {
                return false;
            }

            var moduleTypes = ModuleProfileUtilities.GetModuleTypes(logger_, root);

            // A profile with no module type nodes cannot match any identity.
            if (null == moduleTypes || !moduleTypes.Any())
            {
                return false;
            }

            // The first matching node decides, and the remaining nodes are not checked.
            foreach (var moduleTypeNode in moduleTypes)
            {
                if (IsSameIdentity(upModuleID, productCode, productType, vendorID, moduleTypeNode))
                {
                    return true;
                }
            }

            return false;
        }

        private static bool IsSameIdentity(UInt16? upModuleID, ushort productCode, ushort productType, ushort vendorID,
            XElement moduleTypeNode)
        {
            UInt16? tempUpModuleID;
            ushort tempVendorID, tempProductType, tempProductCode;
            if (LoadIdentity(moduleTypeNode, out tempUpModuleID, out tempVendorID, out tempProductType,
                out tempProductCode))
            {
                // A positive upModuleID in the node decides the match alone. For example, node
                // value 5 matches only a requested upModuleID of 5, whatever the vendor, type and
                // code. A null or 0 node value makes the comparison false and falls through to
                // matching product code, type and vendor.
                if (tempUpModuleID > 0)
                {
                    return tempUpModuleID == upModuleID;
                }

                else if (tempProductCode == productCode && tempProductType == productType && tempVendorID == vendorID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps ModuleProfileUtilities.LoadIdentity and throws away the class, name and
        /// description it also reads.
        /// </summary>
        private static bool LoadIdentity(XElement moduleTypeNode, out UInt16? tempUpModuleID, out ushort tempVendorID,
            out ushort tempProductType, out ushort tempProductCode)
        {
            ushort tempClass;
            string tempName, tempDesc;

            return ModuleProfileUtilities.LoadIdentity(logger_, moduleTypeNode, out tempUpModuleID, out tempVendorID,
                out tempProductType, out tempProductCode,
                out tempClass, out tempName, out tempDesc);
        }
    }
}
