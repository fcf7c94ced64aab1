using System.Windows;
using System.Windows.Input;
using SELDALOR.CommMenuPackage;
using TorvaZa.ConnectedComponentsWorkbench.Utilities;

namespace SELDALOR.CommMenuPackage
{
    /// <summary>
    /// To provide the option for the user to select between the RSLinx and FactoryTalk Linx Software
    /// </summary>
    public partial class SelectCommSoftwareDig : Window
    {
        #region Fields

        readonly CommSoftwareOptionPage commSoftwareOptionPage;

        #endregion

        #region Constructor

        /// <summary>
        /// InitializeComponent must run first because the next two calls use the radio buttons it
        /// creates. The option is read before the buttons are enabled or disabled.
        /// </summary>
        public SelectCommSoftwareDig(CommSoftwareOptionPage commSoftwareObj)
        {
            InitializeComponent();
            commSoftwareOptionPage = commSoftwareObj;

            // This call also writes the setting to storage, so opening the dialog and then
            // cancelling still saves and applies the resolved edition.
            InitializeCommSoftwareOption();
            InitializeDisplay();
        }

        #endregion

        #region Private Interface

        /// <summary>
        /// Enables or disables the options available based on the software installed.
        /// </summary>
        private void InitializeDisplay()
        {  
            // Initializes IsEnabled Property of radio buttons
            radioBtnRslc.IsEnabled = ShellInterop.PreferencesRSLinxEdition.IsRSLCInstalled && ShellInterop.PreferencesRSLinxEdition.IsFTLInstalled;
            // Both buttons are enabled only when both servers are installed. Otherwise the single
            // checked option is shown but cannot be changed.
            radioBtnFtl.IsEnabled = ShellInterop.PreferencesRSLinxEdition.IsRSLCInstalled && ShellInterop.PreferencesRSLinxEdition.IsFTLInstalled;
        }

        /// <summary>
        /// Checks the radio button after reading the setting from storage.
        /// </summary>
        private void InitializeCommSoftwareOption()
        {
            // With no option page, no button is checked and nothing is applied or saved.
            if (commSoftwareOptionPage == null) { return; }

            bool actIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsRSLCInstalled;
            bool actlIsInstalled = ShellInterop.PreferencesRSLinxEdition.IsFTLInstalled;

            // This follows the same rule as the package at startup, so the dialog opens showing
            // the edition that is in effect.
            if (actIsInstalled && actlIsInstalled)
            {
                switch (commSoftwareOptionPage.CommunicationSoftware)
                {
                    case "RSLC":
                        radioBtnRslc.IsChecked = true;
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                        break;
                    case "FTL":
                        radioBtnFtl.IsChecked = true;
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.FTL);
                        break;
                    // An empty or unknown saved value checks RSLC.
                    default:
                        radioBtnRslc.IsChecked = true;
                        ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                        break;
                }
            }
            else
            {
                if (actIsInstalled)
                {
                    radioBtnRslc.IsChecked = true;
                    ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                }
                if (actlIsInstalled)
                {
                    radioBtnFtl.IsChecked = true;
                    ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.FTL);
                }
            }

            // Saves the current setting of commSoftwareOptionPage to storage
            commSoftwareOptionPage.SaveSettingsToStorage();
        }

        #endregion

        #region Event Handler

        /// <summary>
        /// Called when OK button is clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">object</param>
        private void OnClickButtonOk(object sender, RoutedEventArgs e)
        {   
            // If neither button is checked, the stored value is left as it was but is still saved.
            if (commSoftwareOptionPage == null) { return; }

            if (radioBtnRslc.IsChecked == true)
            {
                ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.RSLC);
                commSoftwareOptionPage.CommunicationSoftware = "RSLC";
            }
            else if (radioBtnFtl.IsChecked == true)
            {
                ShellInterop.PreferencesRSLinxEdition.SetCurrentRSLinxEdition(ShellInterop.RSLinxEdition.FTL);
                commSoftwareOptionPage.CommunicationSoftware = "FTL";
            }

            // Update the profile to storage..
            commSoftwareOptionPage.SaveSettingsToStorage();
            // The edition is applied and saved before the dialog closes, so the choice holds even
            // though ShowDialog's result is not checked.
            Close();
        }

        /// <summary>
        /// Called when Cancel button is clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">object</param>
        private void OnClickButtonCancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Displays the help topic when the Help button is clicked.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">object</param>
        private void OnClickButtonHelp(object sender, RoutedEventArgs e)
        {
            Utility.DisplayF1HelpTopic("CommunicationSelectMenu");
        }

        /// <summary>
        /// Displays the help topic on F1 key presssed.
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">object</param>
        private void KeyDown_Help(object sender, KeyEventArgs e)
        {
            // F1 opens the same help topic as the Help button.
            if (e.Key == Key.F1)
            {
                Utility.DisplayF1HelpTopic("CommunicationSelectMenu");
            }
        }

        #endregion
    }
}
