/*
 * Supplies localized strings for a XAML I/O module from the package resources in the module's
 * folder. The package resource manager is obtained once, in the constructor. When the folder path
 * is blank it stays null; GetString then returns an empty string and SupportedLanguageLcid returns
 * null. The remaining interface members return fixed empty or null values.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using SELDALOR.MSP.XamlConfig.Base;
using SELDALOR.MSP.Utilities;

namespace SELDALOR.IOFramework
{
    public class XAMLResManager : IXAMLModuleResourceMgr, IModuleResourceMgr
    {
        private readonly string moduleProfileParentPath;
        private IPkgResMgr packageResourceManager;

        public XAMLResManager(string profilePath)
        {
            moduleProfileParentPath = profilePath;
            packageResourceManager = InitPackageResourceManager();
        }

        /// <summary>
        /// This virtual method is called from the constructor, so an override runs before any
        /// derived constructor body has run.
        /// </summary>
        public virtual IPkgResMgr InitPackageResourceManager()
        {
            if (string.IsNullOrWhiteSpace(moduleProfileParentPath))
            {
                return null;
            }            
            return PkgResLoaderMgr.Instance.GetPackageResMgr(moduleProfileParentPath);
        }

        #region IModuleResourceMgr

        public List<int> SupportedLanguageLcid
        {
            get
            {
                if (packageResourceManager != null)
                {
                    // The cast succeeds only if SupportedLCIDs is a List<int> at runtime;
                    // otherwise it throws InvalidCastException.
                    return (List<int>)packageResourceManager.SupportedLCIDs;
                }
                return null;
            }
        }

        public string ModuleDescriptionID
        {
            get { return string.Empty; }
        }

        public string GetPageNameID(Guid pageID)
        {
            return string.Empty;
        }

        #endregion

        #region IXAMLModuleResourceMgr
        
        public ResourceManager GetResourceManager()
        {
            return null;
        }

        public string GetString(string id, CultureInfo ci)
        {
            if (packageResourceManager == null)
            {
                return string.Empty;
            }
            return packageResourceManager.GetString(id, ci);
        }

        public IPkgResMgr GetPkgResManager()
        {
            return packageResourceManager;
        }

        #endregion        
    }
}
