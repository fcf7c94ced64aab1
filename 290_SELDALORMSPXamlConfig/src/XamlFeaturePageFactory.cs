/*
 * Builds a configuration page. The view model is created first, then the XAML page is parsed,
 * given the view model as DataContext, and hooked so the view model restyles it when loaded. A
 * CCWException anywhere in this sequence clears the MSP output pane, is reported, and makes the
 * method return null; other exceptions propagate to the caller.
 */
using System.Windows.Controls;
using SELDALOR.ExceptionReporter;
using SELDALOR.MSP.Exception;
using SELDALOR.MSP.Globalization;
using SELDALOR.MSP.XamlConfig.ViewLoader;
using SELDALOR.MSP.XamlConfig.ViewModel;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.MSP.XamlConfig
{
    public static class XamlFeaturePageFactory
    {
        public static UserControl GetFeaturePage(XamlConfigInfo configInfo)
        {
            UserControl result = null;
            try
            {
                var viewModel = GetViewModel(configInfo);
                result = LoadFeaturePage(configInfo);
                Bind(result, viewModel);
                // Removing before adding keeps exactly one subscription of this handler on the
                // page.
                result.Loaded -= viewModel.InitializedHandler;
                result.Loaded += viewModel.InitializedHandler;
            }
            catch (CCWException ex)
            {
                MessageReporter.Instance.ClearWindow(ModuleMSPRes.MSPOutputPaneTitle);
                result = null;
                MSPExceptionReporter.Instance.Report(string.Empty, ex);
            }
            return result;
        }

        private static UserControl LoadFeaturePage(XamlConfigInfo configInfo)
        {
            // Any failure while reading or parsing the file, including a wrong root type, is
            // rethrown as XamlFeaturePageException naming the page path.
            try
            {
                return XamlLoader.Load(configInfo.XAMLPagePath);
            }
            catch (System.Exception ex)
            {
                throw new XamlFeaturePageException(
                    string.Format(ModuleMSPRes.XamlConfigParseFileLoadFailedMessage, configInfo.XAMLPagePath), ex);
            }
        }

        private static XamlMainViewModel GetViewModel(XamlConfigInfo configInfo)
        {
            return XamlMainViewModelCreator.GetViewModel(configInfo);
        }

        private static void Bind(UserControl xamlPage, XamlMainViewModel viewModel)
        {
            // BeginInit and EndInit bracket the DataContext change, and UpdateLayout forces a
            // layout pass before the page is returned.
            xamlPage.BeginInit();
            xamlPage.DataContext = viewModel;
            xamlPage.EndInit();
            xamlPage.UpdateLayout();
        }
    }
}
