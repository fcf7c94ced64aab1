/*
 * WPF install page that collects a serial number of exactly 10 letters or digits. When Next is
 * pressed, it passes that number to Plugin.AddSerialNumberToProduct for each product in
 * Plugin.listProducts. It reads Plugin's static fields, so a callback must already be stored
 * before the page reloads or its text changes. Typing and pasting are filtered, and Next is
 * enabled only while the text is 10 characters long.
 */
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;
using IFenlevioSetup;
using CommonInstallPlugin.Resources;
using System.Text.RegularExpressions;

namespace CommonInstallPlugin
{
    /// <summary>
    /// Interaction logic for SerialNumberPage.xaml
    /// </summary>
    public partial class SerialNumberPage : UserControl, IInstallPage
    {
        public static IFenlevioSetupProduct PluginProduct;

        public SerialNumberPage()
        {
            InitializeComponent();
            // Pasting does not raise PreviewTextInput, so clipboard text is filtered by a separate
            // handler.
            DataObject.AddPastingHandler(this.tbSerialNumber, this.OnSerialNumberaPasting);
        }

        public bool ShouldSkip()
        {
            // The page is skipped unless a callback is stored, the edition is the developer one
            // and at least one collected product is selected for install.
            bool bSkip = true;
            if (Plugin.PluginCallback!=null)
            {
                if (Plugin.PluginCallback.GetSoftwareBundleEdition()
                    == "Developer Edition")
                {
                    foreach (IFenlevioSetupProduct p in Plugin.listProducts)
                    {
                        if (p.IsSelectedForInstall())
                        {
                            bSkip = false;
                            break;
                        }
                    }
                }
            }
            return bSkip;
        }

        public bool OnNext()
        {
            foreach (IFenlevioSetupProduct p in Plugin.listProducts)
            {
                Plugin.AddSerialNumberToProduct(tbSerialNumber.Text, p);
            }
            return true;
        }

        public void Reload()
        {
            Plugin.PluginCallback.EnableNextButton(tbSerialNumber.Text.Length == 10);
        }

        public bool ShouldReload()
        {
            return true;
        }

        public void ReloadRequired()
        {
            lbSerialNumberTitle.Content = CommonInstallPlugin.Resources.Resources.IDS_SERIALNUMBER_TITLE; 
            tbSerialNumberContent.Text = CommonInstallPlugin.Resources.Resources.IDS_SERIALNUMBER_CONTENT;
            lbSerialNumber.Content = CommonInstallPlugin.Resources.Resources.IDS_SERIALNUMBER_LBSERIALNUMBER;
            tbSerialNumberRule.Text = CommonInstallPlugin.Resources.Resources.IDS_SERIALNUMBER_RULES;
        }

        private void tbSerialNumber_TextChanged(object sender, TextChangedEventArgs e)
        {
            Plugin.PluginCallback.EnableNextButton(tbSerialNumber.Text.Length == 10);
        }

        private void tbSerialNumber_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex(@"[0-9a-zA-Z]+");
            // Input is refused once the box already holds 10 characters; the unanchored pattern
            // accepts any text that contains at least one letter or digit.
            e.Handled = !regex.IsMatch(e.Text) || !(this.tbSerialNumber.Text.Length < 10);
        }

        private void OnSerialNumberaPasting(object senter, DataObjectPastingEventArgs e)
        {
            string clipboard = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
            // Non-text data, text longer than 10 characters and empty text, which fails the
            // anchored pattern, all cancel the paste.
            if (clipboard == null || clipboard.Length > 10)
            {
                e.CancelCommand();
            }
            else
            {
                Regex regex = new Regex(@"^[0-9a-zA-Z]+$");
                if (!regex.IsMatch(clipboard))
                {
                    e.CancelCommand();
                }
            }
        }

    }
}
