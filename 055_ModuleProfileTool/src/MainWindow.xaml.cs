/*
 * Code-behind for the main window that passes button, key and closing events to a
 * MainWindowViewModel taken from the window's DataContext. There are two data grids, one for the
 * super-user view and one for the normal-user view. The runtime type of the selected item,
 * ModuleProfileDataModel or UPModuleProfileDataModel, decides which view, add or edit dialog
 * opens. Export builds a .rampp package with ModuleProfilePackageBuilder, import hands the chosen
 * file to the view model, and deletion is confirmed before the view model removes the item. A flag
 * lets the super-user close button skip the second exit prompt in Window_Closing.
 */
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ModuleProfileTool.Globalization;
using Microsoft.Win32;
using System.ComponentModel;
using ModuleProfilePackageOperator;

namespace ModuleProfileTool
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow
    {

        #region Member Objects

        /// <summary>
        /// Cast from DataContext in the constructor. A null DataContext leaves this null, which is
        /// why the handlers check it before use.
        /// </summary>
        private MainWindowViewModel mainWindowVM;
        /// <summary>
        /// Set to true only after the super-user close button has been confirmed, and never reset,
        /// so later Closing events skip the prompt.
        /// </summary>
        private bool suspendWindowClosingEvent;

        #endregion

        #region Constructor

        public MainWindow()
        {
            InitializeComponent();
            // Set before the title and message texts are read in code, so those lookups can follow
            // the culture the registry operator returns.
            Thread.CurrentThread.CurrentUICulture = RegistryOperator.GetCurrentCCWCultureInfo();
            // The XAML must set a MainWindowViewModel as DataContext; any other type makes this
            // cast throw.
            mainWindowVM = (MainWindowViewModel)DataContext;
            mainWindowVM.ParentWindow = this;
			// The localized caption is used as a format string, with the tool's major and minor
			// version constants as its two arguments.
			Title = string.Format(ModuleProfileTool.Globalization.ModuleProfileTool.MainApplicationToolCaption, ModuleProfileToolConstants.ModuleProfileToolMajorVersion, ModuleProfileToolConstants.ModuleProfileToolMinorVersion);
        }

        #endregion

        #region Event Handling Methods

        /// <summary>
        /// When a user clicks the 'close' button in Super User mode,
        /// show a prompt message
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainWindowSuperViewCloseBtn_OnClick(object sender, RoutedEventArgs e)
        {
            MessageBoxResult msgBoxRtnValue = MessageBox.Show(
                ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowExitProgramMessage, "Module Profile Tool",
                MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
            // Any result other than OK leaves the window open.
            if(msgBoxRtnValue != MessageBoxResult.OK)
            {
                return;
            }
            // Must be set before Close, because Close raises Window_Closing, which would otherwise
            // ask the same question a second time.
            suspendWindowClosingEvent = true;
            Close();
        }

        /// <summary>
        /// Show confirmational prompt when exiting program
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The user has already confirmed through the super-user close button.
            if(suspendWindowClosingEvent)
            {
                return;
            }
            MessageBoxResult msgBoxRtnValue = MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowExitProgramMessage, "Module Profile Tool",
                    MessageBoxButton.OKCancel, MessageBoxImage.Asterisk);
            // Only Cancel stops the close; OK lets the window close.
            if(msgBoxRtnValue == MessageBoxResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Use keyboard to delete module selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // PreviewKeyDown tunnels, so the window sees Delete before the focused control does.
            // All other keys are ignored here.
            if( e.Key != Key.Delete )
            {
                return;
            }
            if(mainWindowVM == null)
            {
                return;
            }

            // The grid to delete from follows the view mode the view model currently shows.
            if(mainWindowVM.IsSuperUserViewShown)
            {
                DeleteSelectModule(mainSuperUserDataGrid);
            }
            else
            {
                DeleteSelectModule(mainNormalUserDataGrid);
            }

        }

        #region Click Buttion Handling Methods

        private void MainWindowSuperViewDeleteBtn_OnClick(object sender, RoutedEventArgs e)
        {
            DeleteSelectModule(mainSuperUserDataGrid);
        }

        private void MainWindowModeSwitchBtn_OnClick(object sender, RoutedEventArgs e)
        {
            SwitchToolMode();
        }

        private void MainWindowNormalUserDeleteBtn_OnClick(object sender, RoutedEventArgs e)
        {
            DeleteSelectModule(mainNormalUserDataGrid);
        }

        private void MainWindowNormalUserViewBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if(mainWindowVM == null)
            {
                return;
            }

            // The item type picks the dialog. A null selection or any other type matches neither
            // check, so nothing opens.
            if(mainNormalUserDataGrid.SelectedItem is ModuleProfileDataModel)
            {
                ShowNormalUserExpansionModuleViewDialog();
            }
            else if(mainNormalUserDataGrid.SelectedItem is UPModuleProfileDataModel)
            {
                ShowNormalUserUPModuleViewDialog();
            }
        }

        private void ShowNormalUserExpansionModuleViewDialog()
        {
            // The view model is built by the main view model from the selected row, and the window
            // is shown modally below.
            ViewModuleProfile viewModuleProfileDlg = new ViewModuleProfile 
            {
                DataContext = mainWindowVM.GetViewModel(mainNormalUserDataGrid.SelectedItem),
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.ViewModuleDialogTitleCaption 
            };
            viewModuleProfileDlg.ShowDialog();
        }

        private void ShowNormalUserUPModuleViewDialog()
        {
            UPViewModuleProfile viewModuleProfileDlg = new UPViewModuleProfile
            {
                DataContext = mainWindowVM.GetUPModuleViewDialogViewModel(mainNormalUserDataGrid.SelectedItem),
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.ViewModuleDialogTitleCaption 
            };
            viewModuleProfileDlg.ShowDialog();
        }

        private void MainWindowSuperViewCreateExpansionBtn_OnClick(object sender, RoutedEventArgs e)
        {
            ShowExpansionIOAddDialog();
        }

        private void MainWindowSuperViewCreateUPMBtn_OnClick(object sender, RoutedEventArgs e)
        {
            ShowPluginIOAddDialog();
        }

        private void ShowExpansionIOAddDialog()
        {
            // The same AddModuleProfile window is also used for editing. Here it gets a fresh
            // AddDialogViewModel with null and the main view model, while editing takes one from
            // GetEditModelExpansionIOViewModel and uses another title.
            AddModuleProfile addModuleProfileDlg = new AddModuleProfile 
            {
                DataContext = new AddDialogViewModel(null, mainWindowVM),
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.AddModuleDialogTitleCaption
            };
            addModuleProfileDlg.ShowDialog();
        }

        private void ShowPluginIOAddDialog()
        {
            // The plug-in counterpart of the expansion add dialog, with the same
            // null-and-main-view-model construction.
            UPAddModuleProfile addModuleProfileDlg = new UPAddModuleProfile
            {
                DataContext = new UPAddDialogViewModel(null, mainWindowVM),
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.AddModuleDialogTitleCaption
            };
            addModuleProfileDlg.ShowDialog();
        }

        private void MainWindowSuperViewEditBtn_OnClick(object sender, RoutedEventArgs e)
        {
            // Without a selection there is nothing to edit. This check comes before the view-model
            // check, but both must pass.
            if(mainSuperUserDataGrid.SelectedItem == null)
            {
                return;
            }

            if(mainWindowVM == null)
            {
                return;
            }

            // The same type dispatch as the normal-user view, but it opens the editable dialogs.
            if(mainSuperUserDataGrid.SelectedItem is ModuleProfileDataModel)
            {
                ShowExpansionIOEditDialog();
            }
            else if(mainSuperUserDataGrid.SelectedItem is UPModuleProfileDataModel)
            {
                ShowPluginIOEditDialog();
            }
        }

        private void ShowExpansionIOEditDialog()
        {
            AddDialogViewModel addDlgVM = mainWindowVM.GetEditModelExpansionIOViewModel(mainSuperUserDataGrid.SelectedItem, mainWindowVM);
            AddModuleProfile editModuleProfileDlg = new AddModuleProfile 
            {
                DataContext = addDlgVM,
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.EditModuleDialogTitleCaption
            };
            editModuleProfileDlg.ShowDialog();
        }

        private void ShowPluginIOEditDialog()
        {
            UPAddDialogViewModel addDlgVM = mainWindowVM.GetEditModelPluginIOViewModel(mainSuperUserDataGrid.SelectedItem, mainWindowVM);
            UPAddModuleProfile editModuleProfileDlg = new UPAddModuleProfile
            {
                DataContext = addDlgVM,
                Title = ModuleProfileTool.Globalization.ModuleProfileTool.EditModuleDialogTitleCaption
            };
            editModuleProfileDlg.ShowDialog();
        }

        private void MainWindowSuperViewExportBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if (mainSuperUserDataGrid.SelectedItem == null)
            {
                return;
            }

            if (mainWindowVM == null)
            {
                return;
            }

            // Both values come from the view model for the selected row. The target name only
            // seeds the file name in the save dialog; the user may change it.
            string sourceModulePath = mainWindowVM.GetSourceModulePath(mainSuperUserDataGrid.SelectedItem);
            string targetModuleName = mainWindowVM.GetTargetModuleName(mainSuperUserDataGrid.SelectedItem);

            SaveFileDialog saveModuleDlg = new SaveFileDialog()
            {
                FileName = targetModuleName,
                Filter = "Module Profile Package|*.rampp",
                FilterIndex = 1,
            };
            
            // ShowDialog returns bool?, so comparing with true treats both false and null as a
            // cancel.
            if(saveModuleDlg.ShowDialog() == true)
            {
                ModuleProfilePackageBuilder packageBuilder = new ModuleProfilePackageBuilder();
                // Any non-blank returned text counts as failure. The user sees only the generic
                // localized failure message, not the returned text.
                string output = packageBuilder.BuildModuleProfilePackage(sourceModulePath, saveModuleDlg.FileName);
                if (!string.IsNullOrWhiteSpace(output))
                {
                    MessageBox.Show(ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowCreateModuleProfileFailedMessage,
                        "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
        }

        /// <summary>
        /// Both views share one import path and differ only in which button starts it.
        /// </summary>
        private void MainWindowNormalUserImportBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if(mainWindowVM == null)
            {
                return;
            }
            ImportModuleProfilePackage();
        }

        private void MainWindowSuperViewImportBtn_OnClick(object sender, RoutedEventArgs e)
        {
            if(mainWindowVM == null)
            {
                return;
            }
            ImportModuleProfilePackage();
        }

        #endregion
        #endregion

        #region Other Help Methods
        
        /// <summary>
        /// Asks for confirmation, asks the view model to delete the selected item, and warns if
        /// that reports failure. A null selection returns before any prompt.
        /// </summary>
        private void DeleteSelectModule(DataGrid currentDataGrid)
        {
            if(currentDataGrid.SelectedItem == null)
            {
                return;
            }

            MessageBoxResult msgBoxRtnValue = MessageBox.Show(
                ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowDeleteModuleMessage, "Module Profile Tool",
                MessageBoxButton.YesNo, MessageBoxImage.Warning);
            
            // Only No aborts, because the box offers Yes and No.
            if (msgBoxRtnValue == MessageBoxResult.No)
            {
                return;
            }
            
            // This check follows the prompt, so with a null view model the user is asked but
            // nothing is deleted.
            if(mainWindowVM == null)
            {
                return;
            }

            // A false result means the view model could not remove the item.
            bool deleteFileResult = mainWindowVM.DeleteModuleItem(currentDataGrid.SelectedItem);

            if(!deleteFileResult)
            {
                MessageBox.Show(
                    ModuleProfileTool.Globalization.ModuleProfileTool.MainWindowDeleteFailedMessage, "Module Profile Tool",
                    MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// The view model performs the switch. Which grid is active afterwards is read from its
        /// IsSuperUserViewShown flag.
        /// </summary>
        private void SwitchToolMode()
        {
            if(mainWindowVM == null)
            {
                return;
            }
            mainWindowVM.SwitchToolMode();
        }

        /// <summary>
        /// Has no null check of its own. Both callers check mainWindowVM first, and any new caller
        /// must do the same.
        /// </summary>
        private void ImportModuleProfilePackage()
        {
            OpenFileDialog importModuleDlg = new OpenFileDialog()
            {
                Filter = "Module Profile Package|*.rampp",
                FilterIndex = 1,
            };

            if (importModuleDlg.ShowDialog() == true)
            {
                // Null or blank text means success. Otherwise the view model's message is shown as
                // is, unlike export, which shows a fixed message.
                string errorMessage = mainWindowVM.ImportModuleProfile(importModuleDlg.FileName);

                if (!string.IsNullOrWhiteSpace(errorMessage))
                {
                    MessageBox.Show(errorMessage, "Module Profile Tool", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }
        #endregion


    }
}
