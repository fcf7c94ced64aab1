/*
 * Serves as a page's DataContext, holding the two dictionaries built by XamlMainViewModelCreator,
 * and restyles the page when WPF raises Loaded.
 */
using System.Collections.Generic;
using System.Windows;
using SELDALOR.MSP.XamlConfig.Base;

namespace SELDALOR.MSP.XamlConfig.ViewModel
{
    internal class XamlMainViewModel : IXamlMainViewModel
    {
        private IDictionary<string, string> localizedSource;
        private IDictionary<string, IXamlDataSource> dataSource;

        internal XamlMainViewModel(XamlConfigInfo xamlConfigInfo, 
            IDictionary<string, string> localizedSource, IDictionary<string, IXamlDataSource> dataSource)
        {
            this.localizedSource = localizedSource;
            this.dataSource = dataSource;
        }

        public IDictionary<string, string> LocalizedSource
        {
            get { return localizedSource; }
        }

        public IDictionary<string, IXamlDataSource> DataSource
        {
            get { return dataSource; }
        }

        /// <summary>
        /// XamlFeaturePageFactory attaches this to Loaded. Passing null makes the helper use its
        /// theme dictionary, and the restyle repeats whenever Loaded fires again.
        /// </summary>
        public void InitializedHandler(object sender, RoutedEventArgs e)
        {
            XamlPageStyleHelper.UpdateXamlPageStyle(sender, this, null);
        }
    }
}
