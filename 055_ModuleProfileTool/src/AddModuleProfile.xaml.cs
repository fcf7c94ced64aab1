/*
 * Code-behind for a WPF dialog that fills an AddDialogViewModel, taken from DataContext, and then
 * creates or edits a module profile through it. Up to six extra language expanders (second to
 * seventh) are revealed in fixed slot order by AddNextExpander. They are kept in
 * addedExpanderCollection in the order they were shown and placed on grid rows by
 * UpdateLanguageGridLayout. Window_Loaded seeds that list from the view model's shown flags, and
 * each close handler clears the flag and drops the expander again. Saving first runs
 * ValidateModuleInfo, then calls the view model, and turns a failing CreateProfileResult into a
 * localized message box.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GenericProfile;
using Microsoft.Win32;
using ModuleProfileTool.Globalization;
using MessageBox = System.Windows.MessageBox;

namespace ModuleProfileTool
{
    /// <summary>
    /// AddModuleProfile.xaml 的交互逻辑
    /// </summary>
    public partial class AddModuleProfile
    {
        /// <summary>
        /// Set only while RadixCombox_OnSelectionChanged reverts the combo box itself, so the
        /// SelectionChanged raised by that revert returns at once instead of validating again and
        /// showing a second message box.
        /// </summary>
        private bool suspendRadixSelectionChanged;

        /// <summary>
        /// Shown extra language expanders, in the order they were added; this order, not the slot
        /// names, decides each one's grid row. It must stay in step with the view model's
        /// Is...ExpanderShown flags, since AddNextExpander picks slots by those flags.
        /// </summary>
        private List<CustomerExpander> addedExpanderCollection = new List<CustomerExpander>();

        public AddModuleProfile()
        {
            InitializeComponent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// The four lost-focus handlers all push the TextBox text through its Text binding into the
        /// view model, so the value is there before validation or saving reads it.
        /// </summary>
        private void VendorName_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            UpdateSource(textBox);
        }

        private void CatalogName_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            UpdateSource(textBox);
        }

        private void defaultConfiguration_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            UpdateSource(textBox);
        }

        private void ModuleSeries_OnLostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as TextBox;
            UpdateSource(textBox);
        }

        /// <summary>
        /// A cancelled dialog returns an empty string, which leaves ImageFullPath unchanged; a null
        /// DataContext also leaves it unchanged.
        /// </summary>
        private void ChooseImageBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) { return; }

            var filePath = OpenModuleImageDialog();
            if (string.IsNullOrWhiteSpace(filePath)) { return; }

            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.ImageFullPath = filePath;
        }

        /// <summary>
        /// Uses the same picker as the image button, so the icon is also limited to .png files.
        /// </summary>
        private void ChooseIconBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) { return; }

            var filePath = OpenModuleImageDialog();
            if (string.IsNullOrWhiteSpace(filePath)) { return; }

            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IconFullPath = filePath;
        }

        /// <summary>
        /// Reveals the first hidden slot, appends it and relays the rows; when all six slots are
        /// already shown, AddNextExpander throws and nothing is added.
        /// </summary>
        private void AddLanguageBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if(viewModel == null){return;}

           var newCustomExpander =  AddNextExpander(viewModel);
            addedExpanderCollection.Add(newCustomExpander);

            UpdateLanguageGridLayout();
        }

        /// <summary>
        /// Same steps as AddLanguageBtn_OnClick, raised from the custom add-language control
        /// instead of the button.
        /// </summary>
        private void CustomAddLanguage_OnAddNewLanguage(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var newCustomExpander = AddNextExpander(viewModel);
            addedExpanderCollection.Add(newCustomExpander);

            UpdateLanguageGridLayout();
        }

        /// <summary>
        /// Each selection handler ignores a null, empty or whitespace selection and passes the
        /// chosen item to the view model method for its own slot.
        /// </summary>
        private void CustomSecondExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateSecondExpanderSelection(expander.SelectedItem);
        }

        private void CustomThirdExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateThirdExpanderSelection(expander.SelectedItem);
        }

        private void CustomFourthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateFourthExpanderSelection(expander.SelectedItem);
        }

        private void CustomFifthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateFifthExpanderSelection(expander.SelectedItem);
        }

        private void CustomSixthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateSixthExpanderSelection(expander.SelectedItem);
        }

        private void CustomSeventhExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            var expander = sender as CustomerExpander;
            if (expander == null) { return; }
            if (expander.SelectedItem == null || string.IsNullOrWhiteSpace(expander.SelectedItem)) { return; }

            viewModel.UpdateSeventhExpanderSelection(expander.SelectedItem);
        }

        /// <summary>
        /// Each close handler clears the slot's shown flag and removes it from the list; the
        /// relayout then closes the gap. For example, second, third and fourth on rows 4, 5 and 6
        /// become second and fourth on rows 4 and 5 after third is closed. The next add picks third
        /// again, because its flag is the first false one, and appends it on row 6.
        /// </summary>
        private void CustomSecondExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsSecondExpanderShown = false;
            addedExpanderCollection.Remove(customSecondExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomThirdExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsThirdExpanderShown = false;
            addedExpanderCollection.Remove(customThirdExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomFourthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsFourthExpanderShown = false;
            addedExpanderCollection.Remove(customFourthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomFifthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsFifthExpanderShown = false;
            addedExpanderCollection.Remove(customFifthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomSixthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsSixthExpanderShown = false;
            addedExpanderCollection.Remove(customSixthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomSeventhExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            viewModel.IsSeventhExpanderShown = false;
            addedExpanderCollection.Remove(customSeventhExpander);
            UpdateLanguageGridLayout();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            // Runs before the flags are read, so the list is seeded only after the language
            // collections are set up.
            viewModel.InitializeLanguageCollections();

            // Seeds the list in fixed slot order, second to seventh, whatever order they were
            // shown in before. No relayout runs here, so the rows stay as the markup sets them
            // until the first add or close.
            if(viewModel.IsSecondExpanderShown)
            {
                addedExpanderCollection.Add(customSecondExpander);
            }

            if (viewModel.IsThirdExpanderShown)
            {
                addedExpanderCollection.Add(customThirdExpander);
            }

            if (viewModel.IsFourthExpanderShown)
            {
                addedExpanderCollection.Add(customFourthExpander);
            }

            if (viewModel.IsFifthExpanderShown)
            {
                addedExpanderCollection.Add(customFifthExpander);
            }

            if (viewModel.IsSixthExpanderShown)
            {
                addedExpanderCollection.Add(customSixthExpander);
            }

            if (viewModel.IsSeventhExpanderShown)
            {
                addedExpanderCollection.Add(customSeventhExpander);
            }
        }

        private void RadixCombox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suspendRadixSelectionChanged)
            { return; }

            // A hard cast: a null DataContext reaches the null check, but a DataContext of another
            // type throws here.
            var viewModel = (AddDialogViewModel)DataContext;
            if (viewModel == null) { return; }

            // The radix may only change while the configuration data is valid; otherwise the old
            // choice is restored and the user is told to fix the errors first.
            if (viewModel.IsConfigDataValid)
            {
                var currentIndex = radixCombox.SelectedIndex;
                // A negative index means nothing is selected; CurrentRadix is left as it was.
                if (currentIndex < 0) { return; }

                viewModel.CurrentRadix = currentIndex;
            }
            else
            {
                // The flag wraps the assignment because setting SelectedIndex raises this same
                // event again.
                suspendRadixSelectionChanged = true;
                radixCombox.SelectedIndex = viewModel.CurrentRadix;
                suspendRadixSelectionChanged = false;

                MessageBox.Show(ModuleProfileTool.Globalization.ModuleProfileTool.ValidatorConfigureDataHasErrorMessage, "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Validates, then creates; on failure the dialog stays open with its data so the user can
        /// correct it, and it closes only on success.
        /// </summary>
        private void CreateProfileBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            if (!ValidateModuleInfo(viewModel)) { return; }

            var createProfileResult = viewModel.CreateModuleProfile();
            if (createProfileResult != CreateProfileResult.Succeed)
            {
                MessageBox.Show(GetErrorMessage(createProfileResult), "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            Close();
        }

        /// <summary>
        /// Order matters. Language descriptions are checked first, and their message box is shown
        /// inside ValidateLanguageConfiguration. On failure the resource tab is brought forward so
        /// the empty fields are visible. Only then does the duplicate-module check run.
        /// </summary>
        private bool ValidateModuleInfo(AddDialogViewModel currentModuleViewModel)
        {
            if (!ValidateLanguageConfiguration())
            {
                mainTabControl.SelectedItem = resourceTabItem;
                return false;
            }

            if (currentModuleViewModel.IsSameModuleExit())
            {
                MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.InstallModuleSameModuleExistMessage, "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Same flow as creating, but calls EditModuleProfile; both return CreateProfileResult, so
        /// the same error mapping serves both.
        /// </summary>
        private void EditProfileBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return; }

            if(!ValidateModuleInfo(viewModel)){return;}

            var editProfileResult = viewModel.EditModuleProfile();
            if (editProfileResult != CreateProfileResult.Succeed)
            {
                MessageBox.Show(GetErrorMessage(editProfileResult), "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            Close();
        }

        private void AddWindowHelp_OnClick(object sender, RoutedEventArgs e)
        {
            // Help is read from the tool folder stored in the registry; with no folder recorded,
            // the click does nothing.
            var helpFilePath = RegistryOperator.GetGenericModuleToolPath();
            if (string.IsNullOrWhiteSpace(helpFilePath)) { return; }

            // The EncompassPartner working edition gets the developer-mode help file, and every
            // other edition gets the user-mode one.
            var filePath = RegistryOperator.GetCurrentCCWWorkingEdition() == WorkingEdition.EncompassPartner
                ? Path.Combine(helpFilePath, "ModuleProfileToolDeveloperMode.chm")
                : Path.Combine(helpFilePath, "ModuleProfileToolUserMode.chm");

            if (!File.Exists(filePath))
            {
                MessageBox.Show(ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowHelpFileNotFoundMessage, "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            // Opens the compiled help file at the topic page for this dialog.
            System.Windows.Forms.Help.ShowHelp(null, filePath, System.Windows.Forms.HelpNavigator.Topic, "Add_Window_Help.htm");
        }

        /// <summary>
        /// Maps each failure result to its localized text. Any value not listed, including Succeed,
        /// leaves the empty string, so callers only pass results that are not Succeed.
        /// </summary>
        private string GetErrorMessage(CreateProfileResult result)
        {
            var message = string.Empty;
            switch (result)
            {
                case CreateProfileResult.NoCCWPath:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreatedModuleCCWPathNullMessage;
                    break;
                case CreateProfileResult.ModuleInfoError:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreatedModuleModuleInfoErrorMessage;
                    break;
                case CreateProfileResult.ModuleExist:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreatedModuleFolderNameExisMessage;
                    break;
                case CreateProfileResult.CanNotCreateFolder:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreatedModuleFolderFailedMessage;
                    break;
                case CreateProfileResult.CopyFileFailed:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreatedModuleCopyFileFailedMessage;
                    break;
                case CreateProfileResult.TemplateFileNotFound:
                    message = ModuleProfileTool.Globalization.ModuleProfileTool.CreateModuleTemplateFileNotFoundMessage;
                    break;
                case CreateProfileResult.TemplateFormatError:
                    message =
                        ModuleProfileTool.Globalization.ModuleProfileTool.CreateModuleTemplateFileContentErrorMessage;
                    break;
            }

            return message;
        }

        /// <summary>
        /// The view model returns the names of entries whose description is empty. One name gets
        /// the single-entry message, several get the list message with the names joined, and an
        /// empty list passes. A null DataContext counts as invalid.
        /// </summary>
        private bool ValidateLanguageConfiguration()
        {
            var viewModel = DataContext as AddDialogViewModel;
            if (viewModel == null) { return false; }

            var result = viewModel.IsModuleProfileDescriptionValid();
            if (result.Count == 1)
            {
                var type = result.FirstOrDefault();

                MessageBox.Show(string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ResourceOneDescriptionEmptyCaption, type), "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }
            else if (result.Count > 1)
            {
                var allDescription = FormatLanguageList(result);
                MessageBox.Show(string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.ResourceMoreDescriptionEmptyCaption, allDescription), "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Joins with commas and no spaces: ["A", "B", "C"] gives "A,B,C". A comma is added only
        /// once the text so far is not blank, so ["", "B"] gives "B" and [" ", "B"] gives " B".
        /// </summary>
        private string FormatLanguageList(List<string> descriptionList)
        {
            var result = string.Empty;
            foreach (var description in descriptionList)
            {
                if (!string.IsNullOrWhiteSpace(result))
                {
                    result += ",";
                }

                result += description;
            }

            return result;
        }

        /// <summary>
        /// Picks the first slot whose shown flag is false, from second to seventh, and sets that
        /// flag before returning its expander. Slots freed by closing are reused first, lowest slot
        /// first.
        /// </summary>
        private CustomerExpander AddNextExpander(AddDialogViewModel currentViewModel)
        {
            if (!currentViewModel.IsSecondExpanderShown)
            {
                currentViewModel.IsSecondExpanderShown = true;
                return customSecondExpander;
            }
            else if (!currentViewModel.IsThirdExpanderShown)
            {
                currentViewModel.IsThirdExpanderShown = true;
                return customThirdExpander;
            }
            else if (!currentViewModel.IsFourthExpanderShown)
            {
                currentViewModel.IsFourthExpanderShown = true;
                return customFourthExpander;
            }
            else if (!currentViewModel.IsFifthExpanderShown)
            {
                currentViewModel.IsFifthExpanderShown = true;
                return customFifthExpander;
            }
            else if (!currentViewModel.IsSixthExpanderShown)
            {
                currentViewModel.IsSixthExpanderShown = true;
                return customSixthExpander;
            }
            else if (!currentViewModel.IsSeventhExpanderShown)
            {
                currentViewModel.IsSeventhExpanderShown = true;
                return customSeventhExpander;
            }

            // Reached only when all six slots are shown; the add handlers do not catch it.
            throw new Exception("Cannot find the expander.");
        }

        /// <summary>
        /// Does nothing when the Text property has no binding.
        /// </summary>
        private void UpdateSource(TextBox textBox)
        {
            var bindingExpression =
                System.Windows.Data.BindingOperations.GetBindingExpression(textBox,
                    TextBox.TextProperty);
            if (bindingExpression != null) { bindingExpression.UpdateSource(); }   
        }

        private string OpenModuleImageDialog()
        {
            var dialog = new OpenFileDialog()
            {
                Filter = "Image file|*.png",
                FilterIndex = 1
            };

            // ShowDialog returns a nullable bool; only true counts as a choice, and cancel or
            // close gives the empty string.
            if (dialog.ShowDialog() == true)
            {
                return dialog.FileName;
            }

            return string.Empty;
        }

        /// <summary>
        /// Rows are rebuilt from list order: the item at list index i goes to row 4 + i in column
        /// 0. With three shown expanders, that is rows 4, 5 and 6.
        /// </summary>
        private void UpdateLanguageGridLayout()
        {
            int currentRow = 4;
            foreach (var expander in addedExpanderCollection)
            {
                Grid.SetRow(expander, currentRow);
                Grid.SetColumn(expander, 0);

                currentRow++;
            }
        }
    }
}
