/*
 * Code-behind for a WPF dialog that adds or edits a module profile. Every handler reads the view
 * model from DataContext as UPAddDialogViewModel and does nothing when it is another type or null.
 * Up to six extra language expanders (second through seventh) are shown or hidden through flags
 * kept in the view model. addedExpanderCollection keeps the order in which they appeared, and
 * UpdateLanguageGridLayout turns that order into grid rows. The create and edit buttons first
 * check the language descriptions and whether the module already exists, then call the view model
 * and turn any failure result into a localized message box.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using GenericProfile;
using Microsoft.Win32;
using Help = System.Windows.Forms.Help;

namespace ModuleProfileTool
{
    public partial class UPAddModuleProfile : Window, IComponentConnector
    {
        /// <summary>
        /// Set to true only while the handler puts radixCombox back to the view model's radix, so
        /// the SelectionChanged that this raises is ignored instead of being validated again.
        /// </summary>
        private bool suspendRadixSelectionChanged;
        /// <summary>
        /// Expanders currently shown, in the order they appeared on screen. Window_Loaded fills it
        /// from flags that are already set, the add handlers append to it, and the close handlers
        /// remove from it. Row placement follows this order, not the second-to-seventh numbering.
        /// </summary>
        private List<CustomerExpander> addedExpanderCollection = new List<CustomerExpander>();

        public UPAddModuleProfile()
        {
            InitializeComponent();
        }

        private void CancelButton_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Each of these LostFocus handlers commits the TextBox text to its bound property at once,
        /// so the view model holds the latest value when focus leaves the field.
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
        /// The image path is changed only when the file dialog returns a name. Cancelling gives an
        /// empty string, which leaves the current ImageFullPath untouched.
        /// </summary>
        private void ChooseImageBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            var imageFileName = OpenModuleImageDialog();
            if (string.IsNullOrWhiteSpace(imageFileName))
            {
                return;
            }
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if (currentModuleViewModel == null) return;

            currentModuleViewModel.ImageFullPath = imageFileName;
        }

        /// <summary>
        /// The icon uses the same PNG-only dialog as the image and keeps the earlier IconFullPath
        /// when the dialog is cancelled.
        /// </summary>
        private void ChooseIconBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (!(sender is Button)) return;

            var iconFileName = OpenModuleImageDialog();
            if (string.IsNullOrWhiteSpace(iconFileName))
            {
                return;
            }
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if (currentModuleViewModel == null) return;

            currentModuleViewModel.IconFullPath = iconFileName;
        }

        /// <summary>
        /// AddNextExpander turns on the first hidden slot and returns it. Appending it puts it in
        /// the last row after the expanders already shown. When all six are shown, AddNextExpander
        /// throws and the exception leaves this handler.
        /// </summary>
        private void AddLanguageBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if (currentModuleViewModel == null) return;

            var addedExpander = AddNextExpander(currentModuleViewModel);
            addedExpanderCollection.Add(addedExpander);
            UpdateLanguageGridLayout();
        }


        /// <summary>
        /// Same steps as the add button, but reached through the custom add-language event.
        /// </summary>
        private void CustomAddLanguage_OnAddNewLanguage(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = AddNextExpander(currentModuleViewModel);
            addedExpanderCollection.Add(addedExpander);
            UpdateLanguageGridLayout();
        }

        /// <summary>
        /// Each selection handler ignores null or whitespace selections and passes the chosen item
        /// text to the view model method for that expander's slot.
        /// </summary>
        private void CustomSecondExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateSecondExpanderSelection(addedExpander.SelectedItem);
        }

        private void CustomThirdExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateThirdExpanderSelection(addedExpander.SelectedItem);
        }

        private void CustomFourthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateFourthExpanderSelection(addedExpander.SelectedItem);
        }

        private void CustomFifthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateFifthExpanderSelection(addedExpander.SelectedItem);
        }

        private void CustomSixthExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateSixthExpanderSelection(addedExpander.SelectedItem);
        }

        private void CustomSeventhExpander_OnSelectionChanged(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            var addedExpander = sender as CustomerExpander;
            if ((addedExpander == null)) return;
            if (string.IsNullOrWhiteSpace(addedExpander.SelectedItem))
            {
                return;
            }
            currentModuleViewModel.UpdateSeventhExpanderSelection(addedExpander.SelectedItem);
        }

        /// <summary>
        /// Each close handler clears that slot's flag and drops the expander from the ordered list,
        /// then lays the list out again so the expanders below move up. With second, third and
        /// fourth on rows 4, 5 and 6, closing third leaves second on row 4 and fourth on row 5.
        /// </summary>
        private void CustomSecondExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsSecondExpanderShown = false;
            addedExpanderCollection.Remove(customSecondExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomThirdExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsThirdExpanderShown = false;
            addedExpanderCollection.Remove(customThirdExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomFourthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsFourthExpanderShown = false;
            addedExpanderCollection.Remove(customFourthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomFifthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsFifthExpanderShown = false;
            addedExpanderCollection.Remove(customFifthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomSixthExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsSixthExpanderShown = false;
            addedExpanderCollection.Remove(customSixthExpander);
            UpdateLanguageGridLayout();
        }

        private void CustomSeventhExpander_OnClose(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;
            currentModuleViewModel.IsSeventhExpanderShown = false;
            addedExpanderCollection.Remove(customSeventhExpander);
            UpdateLanguageGridLayout();
        }

        /// <summary>
        /// InitializeLanguageCollections runs before the flags are read, so any expanders it marks
        /// as shown are counted. They are registered in fixed second-to-seventh order. Rows are not
        /// reassigned here, so they keep their XAML positions until the next add or close.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            currentModuleViewModel.InitializeLanguageCollections();
            if (currentModuleViewModel.IsSecondExpanderShown)
            {
                addedExpanderCollection.Add(customSecondExpander);
            }
            if (currentModuleViewModel.IsThirdExpanderShown)
            {
                addedExpanderCollection.Add(customThirdExpander);
            }
            if (currentModuleViewModel.IsFourthExpanderShown)
            {
                addedExpanderCollection.Add(customFourthExpander);
            }
            if (currentModuleViewModel.IsFifthExpanderShown)
            {
                addedExpanderCollection.Add(customFifthExpander);
            }
            if (currentModuleViewModel.IsSixthExpanderShown)
            {
                addedExpanderCollection.Add(customSixthExpander);
            }
            if (currentModuleViewModel.IsSeventhExpanderShown)
            {
                addedExpanderCollection.Add(customSeventhExpander);
            }
        }

        /// <summary>
        /// While the configuration data is valid, the new index becomes CurrentRadix, and -1 (no
        /// selection) is skipped. Otherwise the combo box goes back to the stored radix and an
        /// error is shown, so the radix cannot change while the data has errors.
        /// </summary>
        private void RadixCombox_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (suspendRadixSelectionChanged) return;

            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            if (currentModuleViewModel.IsConfigDataValid)
            {
                var selectedIndex = radixCombox.SelectedIndex;
                if (selectedIndex < 0)
                {
                    return;
                }
                currentModuleViewModel.CurrentRadix = selectedIndex;
            }
            else
            {
                // The guard is raised before SelectedIndex is set back, because that assignment
                // raises SelectionChanged and would enter this handler again and show the message
                // a second time.
                suspendRadixSelectionChanged = true;
                radixCombox.SelectedIndex = currentModuleViewModel.CurrentRadix;
                suspendRadixSelectionChanged = false;
                MessageBox.Show(Globalization.ModuleProfileTool.ValidatorConfigureDataHasErrorMessage,
                    "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The window closes only when validation passes and CreateModuleProfile returns Succeed.
        /// After any failure it stays open so the user can correct the input.
        /// </summary>
        private void CreateProfileBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            if (!ValidateModuleInfo(currentModuleViewModel))
            {
                return;
            }

            var result = currentModuleViewModel.CreateModuleProfile();
            if (result != CreateProfileResult.Succeed)
            {
                // GetErrorMessage gives an empty string for results it does not list, so the box
                // can appear with no text.
                MessageBox.Show(GetErrorMessage(result), "Module Profile Tool",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            Close();
        }

        /// <summary>
        /// Language descriptions are checked before the duplicate-module check, so a duplicate is
        /// reported only once every description is filled. On a description error the resource tab
        /// is selected so the user sees the fields to fix.
        /// </summary>
        private bool ValidateModuleInfo(UPAddDialogViewModel currentModuleViewModel)
        {
            if (!ValidateLanguageConfiguration())
            {
                mainTabControl.SelectedItem = resourceTabItem;
                return false;
            }
            if (currentModuleViewModel.IsSameModuleExit())
            {
                MessageBox.Show(Globalization.ModuleProfileTool.SamePluginModuleExistMessage, "Module Profile Tool",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Editing runs the same validation as creating, including the IsSameModuleExit check,
        /// before EditModuleProfile is called.
        /// </summary>
        private void EditProfileBtn_OnClick(object sender, RoutedEventArgs e)
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return;

            if (!ValidateModuleInfo(currentModuleViewModel))
            {
                return;
            }
            
            var result = currentModuleViewModel.EditModuleProfile();
            if (result != CreateProfileResult.Succeed)
            {
                MessageBox.Show(GetErrorMessage(result), "Module Profile Tool",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            Close();
        }

        #region Help

        /// <summary>
        /// Nothing happens when the registry gives no tool path. One of two CHM files under that
        /// path is chosen by the current working edition, a warning is shown if that file does not
        /// exist, and otherwise the add-window topic is opened with no parent control.
        /// </summary>
        private void AddWindowHelp_OnClick(object sender, RoutedEventArgs e)
        {
            var moduleToolPath = RegistryOperator.GetGenericModuleToolPath();
            if (string.IsNullOrWhiteSpace(moduleToolPath))
            {
                return;
            }

            string helpFileFullName;
            if (RegistryOperator.GetCurrentCCWWorkingEdition() == WorkingEdition.EncompassPartner)
            {
                helpFileFullName = System.IO.Path.Combine(moduleToolPath, "ModuleProfileToolDeveloperMode.chm");
            }
            else
            {
                helpFileFullName = System.IO.Path.Combine(moduleToolPath, "ModuleProfileToolUserMode.chm");
            }

            if (!System.IO.File.Exists(helpFileFullName))
            {
                MessageBox.Show(Globalization.ModuleProfileTool.MainWindowHelpFileNotFoundMessage,
                    "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            Help.ShowHelp(null, helpFileFullName, System.Windows.Forms.HelpNavigator.Topic, "Add_Window_Help.htm");
        }

        #endregion

        #region Tools

        /// <summary>
        /// Turns each listed failure result into its localized message. Succeed and any unlisted
        /// value fall to the default and give an empty string.
        /// </summary>
        private string GetErrorMessage(CreateProfileResult result)
        {
            switch (result)
            {
                case CreateProfileResult.NoCCWPath:
                    return Globalization.ModuleProfileTool.CreatedModuleCCWPathNullMessage;
                case CreateProfileResult.ModuleInfoError:
                    return Globalization.ModuleProfileTool.CreatedModuleModuleInfoErrorMessage;
                case CreateProfileResult.ModuleExist:
                    return Globalization.ModuleProfileTool.CreatedModuleFolderNameExisMessage;
                case CreateProfileResult.CanNotCreateFolder:
                    return Globalization.ModuleProfileTool.CreatedModuleFolderFailedMessage;
                case CreateProfileResult.CopyFileFailed:
                    return Globalization.ModuleProfileTool.CreatedModuleCopyFileFailedMessage;
                case CreateProfileResult.TemplateFileNotFound:
                    return Globalization.ModuleProfileTool.CreateModuleTemplateFileNotFoundMessage;
                case CreateProfileResult.TemplateFormatError:
                    return Globalization.ModuleProfileTool.CreateModuleTemplateFileContentErrorMessage;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// IsModuleProfileDescriptionValid returns a list of entries with empty descriptions, and
        /// the code treats an empty list as valid. One entry uses the singular caption with that
        /// name, and two or more use the plural caption with a comma-joined list. It also returns
        /// false when DataContext is not the view model.
        /// </summary>
        private bool ValidateLanguageConfiguration()
        {
            var currentModuleViewModel = DataContext as UPAddDialogViewModel;
            if ((currentModuleViewModel == null)) return false;


            var emptyDescriptionList = currentModuleViewModel.IsModuleProfileDescriptionValid();
            if (emptyDescriptionList.Count == 1)
            {
                MessageBox.Show(
                    string.Format(Globalization.ModuleProfileTool.ResourceOneDescriptionEmptyCaption,
                        emptyDescriptionList.FirstOrDefault()), "Module Profile Tool", MessageBoxButton.OK,
                    MessageBoxImage.Error);
                return false;
            }
            if (emptyDescriptionList.Count > 1)
            {
                var emptyDescriptionString = FormatLanguageList(emptyDescriptionList);
                MessageBox.Show(
                    string.Format(Globalization.ModuleProfileTool.ResourceMoreDescriptionEmptyCaption,
                        emptyDescriptionString), "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Joins the entries with commas and no spaces: ["English","German"] gives
        /// "English,German". A comma is added only after non-whitespace text, so leading blank
        /// entries add no separator: ["", "A"] gives "A".
        /// </summary>
        private string FormatLanguageList(List<string> descriptionList)
        {
            var languageString = string.Empty;
            foreach (var language in descriptionList)
            {
                if (!string.IsNullOrWhiteSpace(languageString))
                {
                    languageString += ",";
                }
                languageString += language;
            }
            return languageString;
        }

        /// <summary>
        /// Fills the lowest-numbered hidden slot. If second and fourth are shown and third was
        /// closed, the next add reuses third. Because the caller appends it, third then sits below
        /// fourth. When all six flags are already true there is no slot left and an exception is
        /// thrown.
        /// </summary>
        private CustomerExpander AddNextExpander(UPAddDialogViewModel currentViewModel)
        {
            if (!currentViewModel.IsSecondExpanderShown)
            {
                currentViewModel.IsSecondExpanderShown = true;
                return customSecondExpander;
            }
            if (!currentViewModel.IsThirdExpanderShown)
            {
                currentViewModel.IsThirdExpanderShown = true;
                return customThirdExpander;
            }
            if (!currentViewModel.IsFourthExpanderShown)
            {
                currentViewModel.IsFourthExpanderShown = true;
                return customFourthExpander;
            }
            if (!currentViewModel.IsFifthExpanderShown)
            {
                currentViewModel.IsFifthExpanderShown = true;
                return customFifthExpander;
            }
            if (!currentViewModel.IsSixthExpanderShown)
            {
                currentViewModel.IsSixthExpanderShown = true;
                return customSixthExpander;
            }
            if (!currentViewModel.IsSeventhExpanderShown)
            {
                currentViewModel.IsSeventhExpanderShown = true;
                return customSeventhExpander;
            }
            throw new Exception("Cannot find the expander.");
        }

        /// <summary>
        /// Does nothing when the Text property has no binding, so an unbound TextBox simply keeps
        /// its text locally.
        /// </summary>
        private void UpdateSource(TextBox textBox)
        {
            var bindingExpression = BindingOperations.GetBindingExpression(textBox, TextBox.TextProperty);
            if (bindingExpression != null)
            {
                bindingExpression.UpdateSource();
            }
        }

        /// <summary>
        /// The dialog offers only *.png files. ShowDialog returns null or false when the user
        /// cancels, and both give an empty string that callers treat as no selection.
        /// </summary>
        private string OpenModuleImageDialog()
        {
            var openModuleImageDialog = new OpenFileDialog
            {
                Filter = "Image file|*.png",
                FilterIndex = 1
            };
            var showResult = openModuleImageDialog.ShowDialog();
            if ((showResult.HasValue) && (showResult.Value))
            {
                return openModuleImageDialog.FileName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Places the expanders in column 0 in list order, starting at row 4. With three expanders
        /// shown they go to rows 4, 5 and 6, and each removal or addition shifts the rest to keep
        /// the rows continuous.
        /// </summary>
        private void UpdateLanguageGridLayout()
        {
            var rowIndex = 4;
            foreach (var customerExpander in addedExpanderCollection)
            {
                Grid.SetRow(customerExpander, rowIndex);
                Grid.SetColumn(customerExpander, 0);
                rowIndex++;
            }
        }

        #endregion
    }
}
