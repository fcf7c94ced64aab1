/*
 * Lets a user view and change the device language of the default module on a port of a DPI node.
 * Each time the control becomes visible, the port list is refreshed. Choosing a port loads that
 * module's language data and switches between the supported and not-supported panels. For a
 * supported port it also builds a MultiUpdater for the language and supported-language items. The
 * updater drives ReloadData only while StartUpdates has attached Updater_Update, and PauseUpdates
 * or a new port selection detaches it; m_updatesRunning records whether that handler is attached.
 */
namespace SELDALOR.DeviceManager
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using LORLEVEX.Model.Core;
    using LORLEVEX.Model.DPI;
    using LORLEVEX.Model.DPI.DeviceLanguage;
    using LORLEVEX.Model.DPI.Node;
    using LORLEVEX.Model.StdDrive;
    using LORLEVEX.Utilities;
    using LORLEVEX.WpfDriveViews;

    /// <summary>
    /// Interaction logic for DpiDeviceLanguageTest.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class DpiDeviceLanguageTest : UserControl
    {
        private IDpiNode m_dpiNode;

        /// <summary>
        /// Language data of the selected port's default module; null until a port is chosen, and
        /// ReloadData does nothing while it is null.
        /// </summary>
        private IDpiDeviceLanguageClass m_moduleData;

        /// <summary>
        /// Recreated on each supported port selection; its Update event is attached only between
        /// StartUpdates and PauseUpdates.
        /// </summary>
        private MultiUpdater m_updater;

        private bool m_updatesRunning;

        public DpiDeviceLanguageTest()
        {
            this.InitializeComponent();
        }

        public DpiDeviceLanguageTest(IDpiNode dpiNode)
            : this()
        {
            this.m_dpiNode = dpiNode;

            // Only subscribes here; the port list is first filled when the control becomes
            // visible.
            this.IsVisibleChanged += new DependencyPropertyChangedEventHandler(this.DpiDeviceLanguageTest_IsVisibleChanged);
        }

        /// <summary>
        /// Row shown in the supported-languages list, pairing a language's English name with its
        /// local name.
        /// </summary>
        private class SupportedLanguagesContext
        {
            public string Language { get; set; }

            public string LocalLanguage { get; set; }
        }

        private void DpiDeviceLanguageTest_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (this.IsVisible)
            {
                this.Ports.ItemsSource = this.m_dpiNode.Ports.Keys;
                // The key collection raises no change notifications, so Items.Refresh makes the
                // list re-read the keys each time the control is shown.
                this.Ports.Items.Refresh();
            }
        }

        private void PortSelect(object sender, SelectionChangedEventArgs e)
        {
            // The selected item is read as text and parsed; for example, key 5 becomes "5", then
            // the short 5, then the byte key 5.
            IDpiPort port = this.m_dpiNode.Ports[(byte)short.Parse(this.Ports.SelectedItem.ToString(), CultureInfo.CurrentCulture)];
            this.m_moduleData = port.DefaultModule.DeviceLanguage;

            // If changing ports, remove the handler from the old updater.
            if (this.m_updater.IsNotNull())
            {
                this.m_updater.Update -= this.Updater_Update;
                // Marked stopped so that StartUpdates will attach the handler again.
                this.m_updatesRunning = false;
            }

            // Check if the port supports device language, show different UI's based on
            // the support.
            if (this.m_moduleData.IsNotNull() && this.m_moduleData.IsSupported)
            {
                this.NotSupported.Visibility = Visibility.Collapsed;
                this.DataDisplay.Visibility = Visibility.Visible;

                // We can't check if it is writable until after it is read...
                if (this.m_moduleData.Language.CanWrite.IsSuccess())
                {
                    this.ActiveLanguageValueDisplay.Visibility = Visibility.Visible;
                }
                else
                {
                    this.ActiveLanguageValueDisplay.Visibility = Visibility.Collapsed;
                }

                // The new updater starts with no Update handler, so data refreshes automatically
                // only after StartUpdates.
                this.SetupUpdater();
            }
            else
            {
                this.NotSupported.Visibility = Visibility.Visible;
                this.DataDisplay.Visibility = Visibility.Collapsed;
            }

            // Loads the current values once for either panel; ReloadData returns early when the
            // port has no language data.
            this.ReloadData();
        }

        private void SetupUpdater()
        {
            // Create an updater containing the hot data.
            this.m_updater = new MultiUpdater(this.m_dpiNode);
            this.m_updater.CallbackData = CallbackData.AllReturned;

            // Add the language data to be updated on the hot loop.
            this.m_updater.Items.Add(this.m_moduleData.Language);
            this.m_updater.Items.Add(this.m_moduleData.SupportedLanguages);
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

            // Update the languages.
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

            if (this.m_updater.IsNotNull())
            {
                this.m_updater.Update += this.Updater_Update;
                this.m_updatesRunning = true;
                // Reloads at once so the display is current without waiting for the first update.
                this.ReloadData();
            }
        }

        private void LoadActiveLanguage()
        {
            // Update the Language
            this.ActiveLanguage.Text = this.m_moduleData.Language.Data.Value.ToString();
            // Seeds the editable value box with the current language, so a commit without edits
            // writes the same value back.
            this.ActiveLanguageValue.Text = this.ActiveLanguage.Text;
        }

        [SuppressMessage("Microsoft.Usage", "CC0022:DoNotIgnoreMethodResults", MessageId = "LORLEVEX.Utilities.ResultExtensions.ToSuccess<LORLEVEX.Utilities.Result>(LORLEVEX.Utilities.Response<LORLEVEX.Utilities.Datum<StdDriveLanguage>>)", Justification = "We are not updating the console, simply logging the information.")]
        private async void CommitActiveLanguage(object sender, RoutedEventArgs e)
        {
            // The text is written as typed; once the write completes, ReloadData redisplays the
            // language data.
            await this.m_moduleData.Language.WriteAsync(this.ActiveLanguageValue.Text);

            this.ReloadData();
        }

        private void LoadSupportedLanguages()
        {
            // Select is lazy, so the English and local names are built when the list enumerates
            // its new ItemsSource.
            this.SupportedLanguages.ItemsSource = this.m_moduleData.SupportedLanguages.Languages.Select(x => new SupportedLanguagesContext() { Language = x.ToEnglishString(), LocalLanguage = x.ToLocalString() });
        }
    }
}
