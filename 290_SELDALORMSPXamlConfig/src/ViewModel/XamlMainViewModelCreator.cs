/*
 * Builds the view model for a configuration page in a fixed order. First a resource manager is
 * loaded from ResConfigPath; then the localized texts for CurrentUICulture and the data sources
 * described by DataSourceConfigPath are both read through that same manager. XamlConfigUtility
 * picks each loader from its config path. Each result is copied into a plain dictionary, and a
 * duplicate or invalid key is turned into a module-specific exception that carries a localized
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.MSP.Exception;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.Utilities;
using SELDALOR.MSP.XamlConfig.Base;

namespace SELDALOR.MSP.XamlConfig.ViewModel
{
    internal static class XamlMainViewModelCreator
    {
        internal static XamlMainViewModel GetViewModel(XamlConfigInfo xamlConfigInfo)
        {
            var pkgResMgr = GetPkgResMgr(xamlConfigInfo);
            var localizedSource = GetLocalizedSource(xamlConfigInfo, pkgResMgr);
            var dataSource = GetDataSource(xamlConfigInfo, pkgResMgr);
            return new XamlMainViewModel(xamlConfigInfo, 
                localizedSource, dataSource);
        }

        private static IDictionary<string, IXamlDataSource> GetDataSource(XamlConfigInfo xamlConfigInfo, IPkgResMgr pkgResMgr)
        {
            return LoadDataSource(GetDataSourceLoader(xamlConfigInfo), xamlConfigInfo, pkgResMgr);
        }

        /// <summary>
        /// The loader also receives the data accessor, change callback and culture from the config.
        /// A null or empty result yields an empty dictionary, so a page without data sources still
        /// gets a view model.
        /// </summary>
        private static IDictionary<string, IXamlDataSource> LoadDataSource(IXamlDataSourceLoader dataSourceLoader, XamlConfigInfo xamlConfigInfo, IPkgResMgr pkgResMgr)
        {
            var result = new Dictionary<string, IXamlDataSource>();
            var xamlDataSources = dataSourceLoader.LoadXamlDataSource(xamlConfigInfo.DataSourceConfigPath, pkgResMgr,
                xamlConfigInfo.DataAccessor, xamlConfigInfo.ConfigDataChangedCallback, xamlConfigInfo.CurrentUICulture);
            if (xamlDataSources == null || !xamlDataSources.Any())
            {
                return result;
            }
            foreach (var xamlDataSource in xamlDataSources)
            {
                try
                {
                    // Dictionary.Add throws on a repeated name: two sources both named Speed stop
                    // the whole load with a XamlConfigDataStructException wrapping the framework
                    // exception.
                    result.Add(xamlDataSource.Name, xamlDataSource);
                }
                catch(System.Exception ex)
                {
                    throw new XamlConfigDataStructException(ModuleMSPRes.XamlLoadDataResourceFailedMessage, ex);
                }
            }
            return result;
        }

        private static IXamlDataSourceLoader GetDataSourceLoader(XamlConfigInfo xamlConfigInfo)
        {
            return XamlConfigUtility.GetDataSourceLoader(xamlConfigInfo.DataSourceConfigPath);
        }

        private static IDictionary<string, string> GetLocalizedSource(XamlConfigInfo xamlConfigInfo, IPkgResMgr pkgResMgr)
        {
            return LoadLocalizedSource(xamlConfigInfo, pkgResMgr);
        }

        private static IDictionary<string, string> LoadLocalizedSource(XamlConfigInfo xamlConfigInfo, IPkgResMgr pkgResMgr)
        {
            var result = new Dictionary<string, string>();
            var allLocalizedText = pkgResMgr.GetAllLocalizedText(xamlConfigInfo.CurrentUICulture);
            foreach (var item in allLocalizedText)
            {
                try
                {
                    // A repeated or null text key makes Add throw, which surfaces as a
                    // ResourceFileStructureException instead of a framework exception.
                    result.Add(item.Key, item.Value);
                }
                catch(System.Exception ex)
                {
                    throw new ResourceFileStructureException(ModuleMSPRes.XamlLoadLoacalizedResourceFailedMessage, ex);
                }
            }
            return result;
        }

        private static IPkgResMgr GetPkgResMgr(XamlConfigInfo xamlConfigInfo)
        {
            return GetPkgResourceLoader(xamlConfigInfo).LoadPkgResource(xamlConfigInfo.ResConfigPath);
        }

        private static IPkgResourceLoader GetPkgResourceLoader(XamlConfigInfo xamlConfigInfo)
        {
            return XamlConfigUtility.GetResourceLoader(xamlConfigInfo.ResConfigPath);
        }
    }
}
