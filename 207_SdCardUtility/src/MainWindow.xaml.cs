/*
 * Lets the user pick a removable card, a controller catalog and a firmware revision, then copies
 * that revision's files to the card's firmware folder on a BackgroundWorker. The window is wired
 * in a fixed order: the culture is chosen from the command line, the view model is filled, and
 * then the lists are bound. Selecting a catalog loads its revisions, and selecting a revision
 * loads the file list and total size. The transfer button checks free space through ProduceError
 * and then starts the worker. TransferFWFiles copies file by file, reporting progress and status
 * through the shared sdViewModel, and the completion handler unlocks the controls again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace SdCardUtility
{
    using System.Threading;
    using System.Text.RegularExpressions;
    using System.Globalization;
    using System.Diagnostics.CodeAnalysis;

    /// <summary>
    /// MainWindow.xmal的邏輯說明
    /// </summary>
    [SuppressMessage("Microsoft.Design", "CA1001:TypesThatOwnDisposableFieldsShouldBeDisposable",
    Justification = "Disposed when window is closed")]
    public partial class MainWindow : Window
    {
        #region private variables
        /// <summary>
        /// Serves as the window's DataContext and holds all shared state: selected card, catalog,
        /// revision, file list, size and the status message/icon that every handler and the worker
        /// write to.
        /// </summary>
        private readonly SdCardViewModel sdViewModel = new SdCardViewModel();
        /// <summary>
        /// Runs the copy off the UI thread with progress and cancellation enabled in Initialize; it
        /// is disposed in MainWindow_Closed, not by a Dispose method.
        /// </summary>
        private readonly BackgroundWorker bgw = new BackgroundWorker();
        #endregion

        public MainWindow()
        {
            // Must run before InitializeComponent so that the XAML and resource strings are loaded
            // under the chosen UI culture.
            SetCultureInfo();
            // Runs before Initialize, which reads ControlFlashInfo.ControlFlashPath and passes it
            // to FirmwareInfoObj.
            this.sdViewModel.ControlFlashInfo.IsControlFlashInstalled();
            this.InitializeComponent();
            this.Initialize();
        }

        private void SDCard_Selected(object sender, RoutedEventArgs e)
        {
            ComboBox c = sender as ComboBox;
            // SelectedIndex is -1 when the list is refreshed or cleared, and the stored card name
            // is then left as it was.
            if (c == null || c.SelectedIndex == -1)
            {
                return;
            }

            this.sdViewModel.SelectedSdCardName = c.SelectedItem.ToString();
        }

        private void Catalog_Selected(object sender, RoutedEventArgs e)
        {
            // Hides the message and progress panels and resets the revision and size before the
            // guard, so a cleared catalog selection (index -1) still leaves no stale revision
            // behind.
            this.FirmwareSelectorVisibility(0);
            this.ClearRevisonAndSize();

            ComboBox c = sender as ComboBox;
            if (c == null || c.SelectedIndex == -1)
            {
                return;
            }

            try
            {
                // Catalog items are XML elements whose CatalogID attribute names both the catalog
                // and its folder on the card.
                var catalogNode = c.SelectedItem as XmlElement;
                if (catalogNode != null)
                {
                    this.sdViewModel.FirmwareInfoObj.CatalogName = catalogNode.GetAttribute("CatalogID");
                    // Plain concatenation, so the card item text must end in a backslash; for
                    // example "E:\" + "firmware\" + "CAT1" gives "E:\firmware\CAT1".
                    this.sdViewModel.SdCardFirmwareInfoObj.FirmwarePkgPath = this.selectSdCardComBox.SelectedItem +
                                                                      "firmware\\" +
                                                                      this.sdViewModel.FirmwareInfoObj.CatalogName;
                    var revisionObj =
                        this.sdViewModel.FirmwareInfoObj.GetRevisions(catalogNode.GetAttribute("CatalogID"));
                    this.revisionList.ItemsSource = revisionObj;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.WinExceptionToFwInfo;
            }
        }

        private void Revision_Selected(object sender, RoutedEventArgs e)
        {
            // Also clears any earlier error message when a new revision is picked.
            this.FirmwareSelectorVisibility(0);

            ComboBox c = sender as ComboBox;
            if (c == null || c.SelectedIndex == -1)
            {
                return;
            }

            this.sdViewModel.FirmwareInfoObj.Revision = this.revisionList.SelectedItem.ToString();
            // Transfer is only enabled once the file list and total size for this catalog and
            // revision have loaded; on failure GetFirmwareInfo has already set the error text, so
            // only the message panel is shown.
            if (!this.GetFirmwareInfo())
            {
                this.FirmwareSelectorVisibility(1);
                return;
            }

            this.transferBtn.IsEnabled = true;
            this.cancleBtn.IsEnabled = false;
        }

        private void SetCultureInfo()
        {
            // The first argument holds the executable path, but it is just another non-matching
            // entry in the loop.
            string[] argumentEntities = Environment.GetCommandLineArgs();

            string[] cultureList = new string[]
                                       {
                                           "de-DE", // german
                                           "es-ES", // spanish
                                           "fr-FR", // french
                                           "it-IT", // italian
                                           "pt-BR", // portuguese
                                           "zh-CN", // simplify-chinese
                                           "en-US"  // english
                                       };

            string strCulture = string.Empty;
            // Only the first argument containing "Culture:" (any case) is looked at; the break
            // ends the loop whether or not it was valid.
            foreach (string entity in argumentEntities)
            {
                // check if this argument contains "Culture:"
                if (Regex.IsMatch(entity, "Culture:", RegexOptions.IgnoreCase))
                {
                    // split "Culture:de-DE"
                    string[] item = entity.Split(':');
                    // Accepts only "/Culture:xx-XX" with exactly one colon; for example
                    // "/culture:fr-FR" splits into "/culture" and "fr-FR" and passes, while
                    // "Culture:fr-FR" fails because "CULTURE" lacks the slash.
                    if (item.Length != 2 || !item[0].ToUpper().Equals("/CULTURE"))
                    {
                        break;
                    }

                    strCulture =
                        entity.Substring(entity.LastIndexOf(':') + 1);
                    break;
                }
            }

            // if input language from command line is correct, make it as current user UI
            if (Array.IndexOf(cultureList, strCulture) >= 0)
            {
                CultureInfo culture = new CultureInfo(strCulture);
                Thread.CurrentThread.CurrentCulture = culture;
                Thread.CurrentThread.CurrentUICulture = culture;
            }
        }

        private void Initialize()
        {
            // Sets the UI to its neutral state before the data is loaded and the event handlers
            // are hooked up.
            this.FirmwareSelectorVisibility(0);
            this.sdViewModel.InitSdCardViewModel();
            // Hands the install path found in the constructor to the firmware info object before
            // any catalog is read.
            this.sdViewModel.FirmwareInfoObj.SetControlFlashPath(this.sdViewModel.ControlFlashInfo.ControlFlashPath);
            this.DataContext = this.sdViewModel;
            this.transferBtn.IsEnabled = false;
            this.cancleBtn.IsEnabled = false;

            this.bgw.WorkerSupportsCancellation = true;
            this.bgw.WorkerReportsProgress = true;
            this.bgw.DoWork += this.bgw_DoWork;
            this.bgw.RunWorkerCompleted += this.bgw_RunWorkerCompleted;
            this.bgw.ProgressChanged += this.bgw_ProgressChanged;
            this.Closed += this.MainWindow_Closed;

            // With no card found the error is shown, but the catalog list is still bound below.
            if (this.sdViewModel.SdCardNameList.Count == 0)
            {
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.SdCardMissing;
            }

            try
            {
                // Any failure building the controller list shows the firmware-info error instead
                // of closing the window.
                this.comboBoxCatalogSelection.DataContext = new ControllerFWManager().ControllersProvider;
            }
            catch (Exception)
            {
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.WinExceptionToFwInfo;
            }
        }

        private void MainWindow_Closed(object sender, EventArgs e)
        {
            this.bgw.Dispose();
        }

        /// <summary>
        /// 0 hides both panels, 1 shows the status message, 2 shows the progress bar; any other
        /// value leaves them as they are.
        /// </summary>
        private void FirmwareSelectorVisibility(int index)
        {
            switch (index)
            {
                case 0: //Normal
                    this.showMessage.Visibility = System.Windows.Visibility.Hidden;
                    this.showTransferProgress.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 1: //Show Message
                    this.showMessage.Visibility = System.Windows.Visibility.Visible;
                    this.showTransferProgress.Visibility = System.Windows.Visibility.Hidden;
                    break;
                case 2: //Show Transfer
                    this.showMessage.Visibility = System.Windows.Visibility.Hidden;
                    this.showTransferProgress.Visibility = System.Windows.Visibility.Visible;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Full reset used when no card is present: also drops the catalog selection and the
        /// remembered card name.
        /// </summary>
        private void ClearFirmwareInfo()
        {
            this.sdViewModel.Size = string.Empty;
            this.comboBoxCatalogSelection.SelectedIndex = -1;
            this.revisionList.ItemsSource = null;
            this.transferBtn.IsEnabled = false;
            this.cancleBtn.IsEnabled = false;
            this.sdViewModel.SelectedSdCardName = string.Empty;
        }

        /// <summary>
        /// Partial reset on catalog change, keeping the card and catalog but dropping the revision,
        /// size and button state.
        /// </summary>
        private void ClearRevisonAndSize()
        {
            this.sdViewModel.Size = string.Empty;
            this.revisionList.SelectedIndex = -1;
            this.transferBtn.IsEnabled = false;
            this.cancleBtn.IsEnabled = false;
        }

        private void bgw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Rebuilds the target path from the remembered card name, because the card chosen may
            // differ from the one used when the catalog was picked.
            this.sdViewModel.SdCardFirmwareInfoObj.FirmwarePkgPath = this.sdViewModel.SelectedSdCardName + "firmware\\" +
                                                              this.sdViewModel.FirmwareInfoObj.CatalogName;

            // On failure, cancel or user refusal TransferFWFiles has already set the message, so
            // the success text is skipped.
            if (!this.TransferFWFiles(this.sdViewModel.FirmwareInfoObj.FirmwarePkgPath,
                                       this.sdViewModel.SdCardFirmwareInfoObj.FirmwarePkgPath,
                                       this.sdViewModel.FirmwareInfoObj.FileNameList, e))
            {
                return;
            }

            this.sdViewModel.IsShowErrorIconEnable = false;
            this.sdViewModel.ActionMessage = SdCardUtilityRes.TransferToSuccess;
        }

        private void bgw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is set only by exceptions that escape DoWork; TransferFWFiles catches its own,
            // so those finish here as a normal completion.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (e.Cancelled)
            {
                this.sdViewModel.IsShowErrorIconEnable = false;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.CancellInfo;
            }
            else if (e.Result != null)
            {
                MessageBox.Show(e.Result.ToString(), SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Information);
            }

            // Runs on every outcome, so the selectors and transfer button are always unlocked and
            // the status message is shown.
            this.FrimwareTransferEnabled(false);
            this.FirmwareSelectorVisibility(1);
        }

        private void bgw_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.progressBar.Value = e.ProgressPercentage;
        }

        /// <summary>
        /// true locks every selector and leaves only Cancel enabled during a transfer; false
        /// restores selection and disables Cancel.
        /// </summary>
        private void FrimwareTransferEnabled(bool enable = true)
        {
            if (enable)
            {
                this.selectSdCardComBox.IsEnabled = false;
                this.comboBoxCatalogSelection.IsEnabled = false;
                this.revisionList.IsEnabled = false;
                this.transferBtn.IsEnabled = false;
                this.cancleBtn.IsEnabled = true;
            }
            else
            {
                this.selectSdCardComBox.IsEnabled = true;
                this.comboBoxCatalogSelection.IsEnabled = true;
                this.revisionList.IsEnabled = true;
                this.transferBtn.IsEnabled = true;
                this.cancleBtn.IsEnabled = false;
            }
        }

        /// <summary>
        /// Returns true when the transfer must be blocked (card missing or not ready, too little
        /// space, or an exception) and has then already shown the message; false means the transfer
        /// may start.
        /// </summary>
        private bool ProduceError(string selectedSdCard)
        {
            try
            {
                // check SD Card if exit
                System.IO.DriveInfo[] drvInfo = System.IO.DriveInfo.GetDrives();
                if (drvInfo.Length != 0)
                {
                    foreach (System.IO.DriveInfo drv in drvInfo)
                    {
                        // Drives are matched on their root text, such as "E:\", against the
                        // selected card item.
                        if (!drv.ToString().Equals(selectedSdCard) || !drv.IsReady)
                        {
                            continue;
                        }

                        var tmpSize = this.sdViewModel.FirmwareInfoObj.TotalSize;
                        // TotalSize is text like "1500KB"; cutting at "KB" gives "1500", which is
                        // parsed under the current culture.
                        double totalFwSize = Convert.ToDouble(tmpSize.Remove(tmpSize.IndexOf("KB", StringComparison.Ordinal)));

                        //// 換算為 Kb 單位進行比較
                        if (drv.TotalFreeSpace / 1024 >= totalFwSize) // when SdCard is enough
                        {
                            return false;
                        }

                        // when SdCard isnot enough
                        this.FirmwareSelectorVisibility(1);
                        this.sdViewModel.IsShowErrorIconEnable = true;
                        this.sdViewModel.ActionMessage = string.Format(SdCardUtilityRes.Err_NotEnoughSpace, totalFwSize.ToString(CultureInfo.CurrentCulture));

                        return true;
                    }
                }

                // Sd Card isnt exit
                var tmpSdCardName = selectedSdCard.Remove(selectedSdCard.IndexOf("\\", StringComparison.Ordinal));
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = string.Format(SdCardUtilityRes.Err_SdCardMissing, tmpSdCardName);
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.Err_FailToTransferException;
                // check error and block transfering function
                return true;
            }
        }

        /// <summary>
        /// Returns true only when every file was copied; null inputs, a declined overwrite, a card
        /// that is no longer ready, a cancel or an exception all return false with the message
        /// already set.
        /// </summary>
        private bool TransferFWFiles(string sourcePath, string targetPath, List<string> fileNameList, DoWorkEventArgs e)
        {
            try
            {
                if (sourcePath == null || targetPath == null || fileNameList == null)
                {
                    return false;
                }

                // Creates the whole firmware\catalog folder chain on the card if it is absent.
                if (!Directory.Exists(targetPath))
                {
                    Directory.CreateDirectory(targetPath);
                }

                int progress = 0;
                int count = 0;
                double dataCopied = 0;

                //Check whether the assigned file is there. If exist,
                //a message would be shown to notify User
                if (this.IsAllFilesExist(fileNameList, targetPath))
                {
                    if (
                        MessageBox.Show(SdCardUtilityRes.FileExistInSpecificDirectoryMessage,
                                        SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.YesNo, MessageBoxImage.Warning ) == MessageBoxResult.No)
                    {
                        this.sdViewModel.IsShowErrorIconEnable = true;
                        this.sdViewModel.ActionMessage = SdCardUtilityRes.UserCancelTransferErrorMessage;
                        return false;
                    }
                }

                foreach (string fileName in fileNameList)
                {
                    // Checked before each file, so a card pulled mid-transfer stops the loop at
                    // the next file.
                    if (!FileSystem.GetDriveInfo(this.sdViewModel.SelectedSdCardName).IsReady)
                    {
                        this.sdViewModel.IsShowErrorIconEnable = true;
                        this.sdViewModel.ActionMessage = string.Format(SdCardUtilityRes.Err_SdCardMissing,
                                                                 this.sdViewModel.SelectedSdCardName);
                        return false;
                    }

                    // Copy the files and overwrite destination files if they already exist.
                    System.IO.File.Copy(System.IO.Path.Combine(sourcePath, fileName),
                                        System.IO.Path.Combine(targetPath, fileName), true);

                    var fileInfoSrc = new FileInfo(System.IO.Path.Combine(sourcePath, fileName));
                    // Counts the source file's bytes for the running total shown in the status
                    // line.
                    dataCopied += fileInfoSrc.Length;

                    // Each file adds an equal rounded-up share; for example with 4 files each step
                    // adds 25.
                    progress += (int)Math.Ceiling(100 / (double)fileNameList.Count);
                    this.bgw.ReportProgress(progress);
                    count++;

                    // show transfer info
                    this.sdViewModel.ActionMessage = string.Format( SdCardUtilityRes.CopyItems, count, Math.Round(dataCopied / 1024, 1).ToString(CultureInfo.CurrentCulture), targetPath.Remove(targetPath.IndexOf("firmware", StringComparison.Ordinal)));

                    // Cancellation is only seen between files, so the file being copied always
                    // finishes first.
                    if (this.bgw.CancellationPending)
                    {
                        e.Cancel = true;
                        return false;
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.Err_FailToTransferException;
                return false;
            }
        }

        private bool IsAllFilesExist(List<string> fileNameList, string targetPath)
        {
            // An empty list returns false on purpose, because All over no items would be true and
            // would trigger the overwrite prompt.
            if (fileNameList == null ||
                !fileNameList.Any() ||
                string.IsNullOrWhiteSpace(targetPath))
            {
                return false;
            }

            return fileNameList.All(fileName => File.Exists(System.IO.Path.Combine(targetPath, fileName)));
        }

        private bool GetFirmwareInfo()
        {
            try
            {
                // GetFiles fills the file list and TotalSize for the current catalog and revision;
                // the size shown here is the text ProduceError later parses.
                if (this.sdViewModel.FirmwareInfoObj.GetFiles(this.sdViewModel.FirmwareInfoObj.CatalogName,
                                                               this.sdViewModel.FirmwareInfoObj.Revision))
                {
                    this.sdViewModel.Size = this.sdViewModel.FirmwareInfoObj.TotalSize;
                    return true;
                }

                this.sdViewModel.Size = string.Empty;
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.Err_FwSize;
                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OK, MessageBoxImage.Error);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.WinExceptionToFwSize;
                return false;
            }
        }

        #region Click Event
        private void TransferBtn_Click(object sender, RoutedEventArgs e)
        {
            // Needs a catalog, a revision and a card; otherwise the click does nothing.
            if (this.comboBoxCatalogSelection.SelectedIndex == -1 || this.revisionList.SelectedIndex == -1 ||
                this.selectSdCardComBox.SelectedItem == null)
            {
                return;
            }

            // Controls are locked before the space check so nothing can change the selection while
            // it runs.
            this.FrimwareTransferEnabled(true);

            if (this.ProduceError(this.selectSdCardComBox.SelectedItem.ToString()))
            {
                this.FrimwareTransferEnabled(false);
                this.FirmwareSelectorVisibility(1);
                return;
            }

            this.FirmwareSelectorVisibility(2);

            // RunWorkerAsync on a busy worker throws InvalidOperationException, so a second start
            // is skipped.
            if (!this.bgw.IsBusy)
            {
                this.bgw.RunWorkerAsync();
            }
        }

        private void CancleBtn_Click(object sender, RoutedEventArgs e)
        {
            // The controls unlock at once, while the worker stops only after its current file and
            // then reports Cancelled.
            this.FrimwareTransferEnabled(false);

            if (this.bgw.WorkerSupportsCancellation)
            {
                this.bgw.CancelAsync();
            }
        }

        private void SelectSdCardComBox_DropDownOpened(object sender, EventArgs e)
        {
            // Rescans the cards each time the list opens, so cards inserted or removed since
            // start-up are picked up.
            this.sdViewModel.InitSdCardViewModel();
            this.FirmwareSelectorVisibility(0);

            if (this.sdViewModel.SdCardNameList.Count == 0)
            {
                this.ClearFirmwareInfo();
                this.FirmwareSelectorVisibility(1);
                this.sdViewModel.IsShowErrorIconEnable = true;
                this.sdViewModel.ActionMessage = SdCardUtilityRes.SdCardMissing;
                return;
            }

            int count = 0;
            // Selects the entry whose caption matches the remembered card name again; if none
            // matches, the selection is not changed here.
            foreach (var p in this.sdViewModel.SdCardNameList)
            {
                // when SD Card is missing or change the selected otherwise
                if (p.ItemCaption.Equals(this.sdViewModel.SelectedSdCardName))
                {
                    this.selectSdCardComBox.SelectedIndex = count;
                }

                count++;
            }
        }
        #endregion

        #region Window Control
        private void SDCardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Closing needs confirmation; choosing Cancel keeps the window open, and Closed then
            // never fires.
            if (MessageBox.Show(SdCardUtilityRes.ExitInfo, SdCardUtilityRes.MessageBoxTitle, MessageBoxButton.OKCancel, MessageBoxImage.Information) == MessageBoxResult.Cancel)
            {
                e.Cancel = true;
            }
        }

        private void SDCardWindow_KeyDown(object sender, KeyEventArgs e)
        {
            // F1 runs the view model's help command, with no parameter.
            if (e.Key == Key.F1 && this.DataContext != null)
            {
                var viewmodel = this.DataContext as SdCardViewModel;
                if (viewmodel != null)
                {
                    viewmodel.HelpCommand.Execute(null);
                }
            }
        }
        #endregion
    }
}
