/*
 * Code-behind for a module profile dialog driven by a ViewDialogViewModel set as DataContext.
 * Close and help buttons act on the window itself, with the help file and topic picked from the
 * working edition read through RegistryOperator. The radix combo box pushes its selected index
 * into the view model. Selecting the resource tab rebuilds a CustomLanguageDisplay per
 * ProductDescription entry in resourcesGrid, and languageControls remembers exactly those controls
 * so the next rebuild can remove them and leave other grid children in place. Handlers needing the
 * view model return quietly while DataContext is null.
 */
using CustomControls;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;
using ModuleProfileTool.Globalization;
using System.IO;
using System.Windows.Forms;

namespace ModuleProfileTool
{
    /// <summary>
    /// ViewModuleProfile.xaml 的交互逻辑
    /// </summary>
    public partial class ViewModuleProfile
    {
        /// <summary>
        /// Key treated as English when scanning ProductDescription; compared ignoring case.
        /// </summary>
        private readonly string EnglishLocalID = "1033";
        /// <summary>
        /// Row layout for language controls: English fixed at row 3, other languages from row 5
        /// upward in steps of two, all in column 1.
        /// </summary>
        private readonly int OtherLanguageDefaultStartRowIndex = 5;
        private readonly int EnglishLanguageRowIndex = 3;
        private readonly int LanguageColIndex = 1;
        private readonly int LangugeRowIncreaseUnit = 2;
        /// <summary>
        /// Owned list of the controls added by the latest InitResourceTab run; it is emptied and
        /// refilled on each run, and only its members are ever removed from the grid.
        /// </summary>
        private readonly List<UIElement> languageControls = new List<UIElement>();

        /// <summary>
        /// Constructor
        /// </summary>
        public ViewModuleProfile()
        {
            InitializeComponent();            
        }

        private void Cancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void Help_OnClick(object sender, RoutedEventArgs e)
        {
            //check exist or not
            var helpPath = RegistryOperator.GetGenericModuleToolPath();
            // Returns silently when no tool path is registered.
            if (string.IsNullOrWhiteSpace(helpPath))
            {
                return;
            }
            // The EncompassPartner edition opens the developer-mode help at the Add window topic;
            // every other edition opens the user-mode help at the View window topic.
            bool isLiveLogix = RegistryOperator.GetCurrentCCWWorkingEdition() == WorkingEdition.EncompassPartner;
            string helpFileName = isLiveLogix
                ? System.IO.Path.Combine(helpPath, "ModuleProfileToolDeveloperMode.chm")
                : System.IO.Path.Combine(helpPath, "ModuleProfileToolUserMode.chm");
            string topic = isLiveLogix
                ? "Add_Window_Help.htm"
                : "View_Window_Help.htm";
            // Shows a warning instead of calling ShowHelp when the chosen file is absent.
            if (!System.IO.File.Exists(helpFileName))
            {
                System.Windows.MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowHelpFileNotFoundMessage,
                    "Module Profile Tool",
                    MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }
            Help.ShowHelp(null, helpFileName, HelpNavigator.Topic, topic);
        }

        private void RadixCombox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var viewmodel = (ViewDialogViewModel)DataContext;
            if (viewmodel == null)
            {
                return;
            }
            // A SelectedIndex of -1 means no selection and is ignored; any other index is stored
            // as-is as the radix.
            var selectIndex = radixCombox.SelectedIndex;
            if (selectIndex < 0)
            {
                return;
            }
            viewmodel.CurrentRadix = selectIndex;
        }

        /// <summary> 
        /// Tab selected changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param> 
        private void Selector_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Rebuilds on each selection change received while the resource tab is selected,
            // picking up the view model's current descriptions.
            if (resourceTabItem.IsSelected)
            {
                InitResourceTab();
            }
        }

        /// <summary>
        /// Initialize language information
        /// </summary>
        private void InitResourceTab()
        {
            var viewmodel = (ViewDialogViewModel)DataContext;
            if (viewmodel == null)
            {
                return;
            }
            // Only controls this method added earlier are removed, so anything else placed in
            // resourcesGrid survives; without this step each visit would add a fresh set on top of
            // the old one.
            foreach (var oldControl in languageControls)
            {
                resourcesGrid.Children.Remove(oldControl);
            }
            languageControls.Clear();
            // Example: keys 1033, 2052, 1046 in that order put English on row 3, Chinese on row 5
            // and Portuguese on row 7.
            var startRowIndex = OtherLanguageDefaultStartRowIndex;
            // Looked up once ahead of the loop, whether or not an English entry is present.
            var englishHelpFile = viewmodel.GetCurrentHelpFile(EnglishLocalID);
            foreach (var pair in viewmodel.ProductDescription)
            {
                if (string.Equals(pair.Key, EnglishLocalID, StringComparison.OrdinalIgnoreCase))
                {
                    var englishControl = new CustomLanguageDisplay(GetLanguageFromLCID(pair.Key), pair.Value,
                        englishHelpFile);
                    Grid.SetRow(englishControl, EnglishLanguageRowIndex);
                    Grid.SetColumn(englishControl, LanguageColIndex);
                    resourcesGrid.Children.Add(englishControl);
                    languageControls.Add(englishControl);
                }
                else
                {
                    var helpFile = viewmodel.GetCurrentHelpFile(pair.Key);
                    var uiControl = new CustomLanguageDisplay(GetLanguageFromLCID(pair.Key), pair.Value, helpFile);
                    Grid.SetRow(uiControl, startRowIndex);
                    Grid.SetColumn(uiControl, LanguageColIndex);
                    resourcesGrid.Children.Add(uiControl);
                    languageControls.Add(uiControl);
                    startRowIndex += LangugeRowIncreaseUnit;
                }
            }
        }

        /// <summary>
        /// Get Language information
        /// </summary>
        /// <param name="lcidValue"></param>
        /// <returns></returns>
        private string GetLanguageFromLCID(string lcidValue)
        {

            // Matches the code string exactly; unknown codes and null both fall to the English
            // caption.
            switch (lcidValue)
            {
                case "1033":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageEnglishCaption;
                case "1036":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageFrenchCaption;
                case "1031":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageGermanCaption;
                case "3082":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageSpanishCaption;
                case "1040":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageItalianCaption;
                case "2052":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageChineseCaption;
                case "1046":
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguagePortugueseCaption;
                default:
                    return ModuleProfileTool.Globalization.ModuleProfileTool.LanguageEnglishCaption;
            }
        }
    }
}
