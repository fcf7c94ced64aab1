/*
 * Shows a DSI device's active and supported languages for a selected port and lets the user write
 * a new active language. Choosing a port fetches that module's device-language data, toggles the
 * panels and builds a fresh updater. That updater's Update event is attached only by StartUpdates
 * and detached by PauseUpdates or a port change. Every refresh path ends in ReloadData, which
 * reads the module data into the text boxes and the language list.
 */
namespace SELDALOR.DeviceManager
{
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;

    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DSI;
    using LORLEVEX.Model.DSI.DeviceLanguage;
    using LORLEVEX.Model.DSI.Node;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;

    /// <summary>
    /// Interaction logic for DsiDeviceLanguageTest.xaml
    /// </summary>
    public partial class DsiDeviceLanguageTest : UserControl
    {
        private IDsiNode m_dsiNode;
        private IDsiDeviceLanguageClass m_moduleData;
        private MultiUpdater m_updater;
        /// <summary>
        /// True only while Updater_Update is attached to m_updater's Update event; the pause and
        /// start buttons check it to refuse repeated requests.
        /// </summary>
        private bool m_updatesRunning;

        public DsiDeviceLanguageTest()
        {
            this.InitializeComponent();
        }

        public DsiDeviceLanguageTest(IDsiNode dpiNode) : this()
        {
            this.m_dsiNode = dpiNode;

            this.IsVisibleChanged += this.DsiDeviceLanguageTest_IsVisibleChanged;
        }

        private void DsiDeviceLanguageTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.Ports.ItemsSource = this.m_dsiNode.Ports.Keys;
                this.Ports.Items.Refresh();
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The selected key is round-tripped through its text: an item shown as "3" parses to
            // short 3 and is cast to byte 3 for the port lookup.
            var module = this.m_dsiNode.Ports[
                (byte)short.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];

            this.m_moduleData = module.DeviceLanguage;

            // Detaching the previous updater's handler stops it from driving reloads after the
            // port changes, and clearing the flag means updates must be started again.
            if (this.m_updater.IsNotNull())
            {
                this.m_updater.Update -= this.Updater_Update;
                this.m_updatesRunning = false;
            }

            if (this.m_moduleData.IsNotNull() && this.m_moduleData.IsSupported)
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                this.DataDisplay.Visibility = Visibility.Visible;

                // The editable value box is shown only when the Language item reports that it can
                // be written.
                if (this.m_moduleData.Language.CanWrite.IsSuccess())
                {
                    this.ActiveLanguageValueDisplay.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ActiveLanguageValueDisplay.Visibility = Visibility.Collapsed;
                }

                // A new updater replaces the old one but is not subscribed here; updates stay
                // paused until StartUpdates attaches the handler.
                this.SetupUpdater();
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Visible;
                this.DataDisplay.Visibility = Visibility.Collapsed;
            }

            this.ReloadData();
        }

        private void SetupUpdater()
        {
            this.m_updater = new MultiUpdater(this.m_dsiNode);

            this.m_updater.CallbackData = CallbackData.AllReturned;

            this.m_updater.Items.Add(this.m_moduleData.Language);
        }

        private void Updater_Update(object sender, UpdaterEventArgs e)
        {
            this.ReloadData();
        }

        private void ReloadData()
        {
            if (this.m_moduleData.IsNull())
            {
                return;
            }

            this.LoadActiveLanguage();
            this.LoadSupportedLanguages();
        }

        private void ReloadData(object sender, RoutedEventArgs e)
        {
            this.ReloadData();
        }

        private void PauseUpdates(object sender, RoutedEventArgs e)
        {
            if (!this.m_updatesRunning)
            {
                MessageBox.Show("Updates are already paused");

                return;
            }

            if (this.m_updater.IsNotNull())
            {
                this.m_updater.Update -= this.Updater_Update;
                this.m_updatesRunning = false;
            }
        }

        private void StartUpdates(object sender, RoutedEventArgs e)
        {
            if (this.m_updatesRunning)
            {
                MessageBox.Show("Updates are already running");

                return;
            }

            // With no updater yet, which holds until a supported port is chosen, the request does
            // nothing and the flag stays false.
            if (this.m_updater.IsNotNull())
            {
                this.m_updater.Update += this.Updater_Update;
                this.m_updatesRunning = true;

                this.ReloadData();
            }
        }

        private void LoadActiveLanguage()
        {
            // Copies the current value into both the read-only display and the editable box,
            // overwriting any unsaved edit.
            this.ActiveLanguage.Text = this.m_moduleData.Language.Data.Value.ToString();
            this.ActiveLanguageValue.Text = this.ActiveLanguage.Text;
        }

        private async void CommitActiveLanguage(object sender, RoutedEventArgs e)
        {
            // Sends the box's text as the new language, then reloads so both boxes show the value
            // as read back.
            await this.m_moduleData.Language.WriteAsync(this.ActiveLanguageValue.Text);

            this.ReloadData();
        }

        private class SupportedLanguagesContext
        {
            public string EnumLanguage
            {
                get;
                set;
            }

            public string EnglishLanguage
            {
                get;
                set;
            }

            public string LocalLanguage
            {
                get;
                set;
            }
        }

        private void LoadSupportedLanguages()
        {
            // ItemsSource receives a lazy LINQ query, so the rows are rebuilt from
            // AvailableLanguages each time the list enumerates it.
            this.SupportedLanguages.ItemsSource = this.m_moduleData.Language.AvailableLanguages.Select(
                x => new SupportedLanguagesContext
                {
                    EnumLanguage = x.ToString(),
                    EnglishLanguage = x.ToEnglishString(),
                    LocalLanguage = x.ToLocalString()
                });
        }
    }
}
