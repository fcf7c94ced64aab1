/*
 * Carries what is needed to build one XAML feature page: the paths to the page and to its data
 * source and resource configurations, plus the data accessor, the UI culture and a data-changed
 * callback that is handed to the data source loader.
 */
using System;
using System.Globalization;
using SELDALOR.DataAccessor;

namespace SELDALOR.MSP.XamlConfig
{
    public class XamlConfigInfo
    {
        public UInt16 VenderID { get; set; }
        public UInt16 UPModuleID { get; set; }
        public UInt16 ProductType { get; set; }
        public UInt16 ProductCode { get; set; }
        public string CatalogName { get; set; }
        public IConfigDataAccessor DataAccessor { get; set; }
        public string DataSourceConfigPath { get; set; }
        public string XAMLPagePath { get; set; }
        public string ResConfigPath { get; set; }
        public CultureInfo CurrentUICulture { get; set; }
        public Action ConfigDataChangedCallback { get; set; }
    }
}
