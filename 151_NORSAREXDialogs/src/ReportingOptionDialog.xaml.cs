/*
 * Lets the user pick page orientation, header or footer placement and an output file for a report,
 * through a modal WPF dialog opened by the static ShowDialog. The options live in one static
 * ReportingOption shared by every instance, so choices carry over to the next opening, and the
 * button and text handlers write straight into it. Each instance backs that option up when built.
 * Unless OK passes the path checks, the Closing handler restores the backup and sets the static
 * Result to Cancel.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using NORSAREX.Device.Interfaces.Reporting;
using NORSAREX.Globalization;
using NORSAREX.ServiceProvider;
using NORSAREX.Utilities;
using Dispatcher = System.Windows.Threading.Dispatcher;
using ReportingRes = NORSAREX.Globalization.ReportingRes;
using ReportingDialogRes = NORSAREX.Globalization.ReportingDialogRes;

namespace NORSAREX.Dialogs
{
    /// <summary>
    /// Interaction logic for ReportingOptionDialog.xaml
    /// </summary>
    public partial class ReportingOptionDialog
    {   
        /// <summary>
        /// Copy of the shared option taken at construction, put back on any close not caused by a
        /// successful OK.
        /// </summary>
        readonly ReportingOption optionBack_;
        /// <summary>
        /// Set only by a successful OK; tells Dialog_Closing to keep the edited option instead of
        /// restoring the backup.
        /// </summary>
        bool keepSetting_;

        /// <summary>
        /// Static, so edits survive between dialogs and every instance reads and writes the same
        /// object.
        /// </summary>
        private static ReportingOption _option = new ReportingOption();

        public ReportingOptionDialog()
        {
            InitializeComponent();

            // Sets the radio buttons from the shared option; a value not listed in a switch leaves
            // that group's buttons as the XAML defines them.
            switch (_option.Orientation)
            {
                case DocumentOrientation.Portrait:
                    BtnPortrait.IsChecked = true;
                    break;
                case DocumentOrientation.Landscape:
                    BtnLandscape.IsChecked = true;
                    break;
            }
            switch (_option.HeaderFooterOption)
            {
                case HeaderFooterOption.None:
                    BtnNoHeaderFooter.IsChecked = true;
                    break;
                case HeaderFooterOption.Header:
                    BtnHeader.IsChecked = true;
                    break;
                case HeaderFooterOption.Footer:
                    BtnFooter.IsChecked = true;
                    break;
            }
            // Every opening shows the Personal folder plus the default report name.
            // textOutputPath_TextChanged copies the box text into the shared option.
            TextOutputPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + ReportingRes.ReportingDocName;
            
            // The backup is taken after the controls are filled, so a cancel restores the option
            // as it stands at this point.
            optionBack_ = _option.Clone() as ReportingOption; // backup option 
            keepSetting_ = false;
            // Result is static, so it is reset here to drop the outcome of an earlier dialog.
            Result = System.Windows.Forms.DialogResult.Cancel;

            Owner = Application.Current.MainWindow;
        }

        private bool IsValidFilename(string fileFullName)
        {
            // Empty or whitespace-only names are rejected before the regex check.
            if (string.IsNullOrWhiteSpace(fileFullName))
                    return false;
            // Builds a character class of every character the platform forbids in file names,
            // escaped so regex metacharacters among them stay literal. On Windows, a name such as
            // a?b.docx matches on '?' and is refused.
            var r = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");
            if (r.IsMatch(fileFullName)) return false;

            return true;
        }

        #region Properties

        private string OutputFileFullName
        {
            get { return _option.ReportingFileFullName; }
            set { _option.ReportingFileFullName = value; }
        }

        public ReportingOption Option
        {
            get { return _option; } 
        }

        public static System.Windows.Forms.DialogResult Result { get; set; }

        public static Dispatcher UIDispatcher
        {
            get { return LcServicesProvider.Instance.GetServiceProvider<Dispatcher>(); }
        }

        #endregion

        #region Public methods

        private delegate void ShowDialogDelegate();
        /// <summary>
        /// Builds and shows the dialog synchronously on the UI dispatcher, so it returns only after
        /// the window closes. The returned option is a new ReportingOption built from the shared
        /// one, which after a cancel is the restored backup.
        /// </summary>
        public static System.Windows.Forms.DialogResult ShowDialog(out ReportingOption reportOption)
        {
            ReportingOption resultOption = null;
            UIDispatcher.Invoke(new ShowDialogDelegate(
                () =>
                {
                    var dialog = new ReportingOptionDialog();
                    dialog.ShowDialog();
                    resultOption = new ReportingOption(dialog.Option);
                }));
            
            reportOption = resultOption;

            // Result was set by the dialog's OK or Closing handler before Invoke returned.
            return Result;
        }

        #endregion

        #region Event handler of controls

        private void btnPortrait_Checked(object sender, RoutedEventArgs e)
        {
            _option.Orientation = DocumentOrientation.Portrait;
        }

        private void btnLandscape_Checked(object sender, RoutedEventArgs e)
        {
            _option.Orientation = DocumentOrientation.Landscape;
        }

        private void btnNoHeaderFooter_Checked(object sender, RoutedEventArgs e)
        {
            _option.HeaderFooterOption = HeaderFooterOption.None;
        }

        private void btnHeader_Checked(object sender, RoutedEventArgs e)
        {
            _option.HeaderFooterOption = HeaderFooterOption.Header;
        }

        private void btnFooter_Checked(object sender, RoutedEventArgs e)
        {
            _option.HeaderFooterOption = HeaderFooterOption.Footer;
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The return value is discarded; the call only makes a malformed path throw into
                // the catch, which reports SavingPathError. Exceptions raised by the file checks
                // are reported there as well.
                Path.GetDirectoryName(OutputFileFullName);

                if (IsCreatableFile(OutputFileFullName))
                {
                    Result = System.Windows.Forms.DialogResult.OK;
                    keepSetting_ = true;
                    Close();
                }
            }
            catch
            {
                var msg = String.Format(ReportingDialogRes.SavingPathError, OutputFileFullName);
                LcMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            using (var dialog = new System.Windows.Forms.SaveFileDialog())
            {
                try
                {
                    // Starts browsing in the folder of the current path; if that path cannot be
                    // parsed, the Personal folder is used instead.
                    dialog.InitialDirectory = Path.GetDirectoryName(OutputFileFullName);
                }
                catch
                {
                    dialog.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                var fileDialogResult = dialog.ShowDialog();
                if (fileDialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    OutputFileFullName = dialog.FileName;

                    TextOutputPath.Text = OutputFileFullName;
                }
            }
        }

        private void textOutputPath_TextChanged(object sender, TextChangedEventArgs e)
        {
            OutputFileFullName = TextOutputPath.Text;
        }

        private void Dialog_Closing(object sender, CancelEventArgs e)
        {
            // Only an OK close keeps the edits. Cancel, the window close box or any other close
            // restores the backup.
            if (keepSetting_)
                return;

            _option = optionBack_.Clone() as ReportingOption; // restore if cancel or close
            Result = System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

        #region Private methods

        /// <summary>
        /// A folder path is refused with an error message, and an existing file needs the user's
        /// consent to be replaced. A target that passes must then also pass the file-name character
        /// check, so the replace prompt can appear before a bad name is reported.
        /// </summary>
        private bool IsCreatableFile(string fileFullName)
        {
            bool retVal = false;
            if (Directory.Exists(fileFullName))
            {
                var msg = ReportingDialogRes.NoFileNameError;
                LcMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (File.Exists(fileFullName))
            {
                retVal = CanReplaceFile(fileFullName);
            }
            else
            {
                retVal = true;
            }

            if (retVal)
                {
                    if (!IsValidFilename(Path.GetFileName(fileFullName)))
                {
                    LcMessageBox.Show(ReportingDialogRes.InvalidFileName);
                    retVal = false;
                }
            }
            return retVal;
        }


        /// <summary>
        /// Needs a Yes to the replace question. After that, a read-only file is refused with a
        /// warning. A locked file loops on an OK/Cancel prompt, returning true once a retry finds
        /// it unlocked and false if the user cancels.
        /// </summary>
        private bool CanReplaceFile(string fileFullName)
        {
            bool retVal = false;
            var msg = String.Format(ReportingDialogRes.ReplaceFileWarning, fileFullName);
            var result = LcMessageBox.Show(msg, MessageBoxButton.YesNo, MessageBoxImage.Question);
            if (result != MessageBoxResult.Yes)
            {
                return false;
            }

            var file = new FileInfo(fileFullName);
            if (file.IsReadOnly)
            {
                msg = String.Format(ReportingDialogRes.ReadOnlyWarning, fileFullName);
                LcMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            else if (IsFileLocked(file))
            {
                msg = String.Format(ReportingDialogRes.FileOpeningWarning, fileFullName);
                do
                {
                    result = LcMessageBox.Show(msg, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                    if (result != MessageBoxResult.OK)
                    {
                        break;
                    }
                    // Re-checks after each OK, so the loop ends either when the file is released
                    // or the user picks Cancel.
                    retVal = !IsFileLocked(file);
                } while (!retVal);
            }
            else
            {
                retVal = true;
            }

            return retVal;
        }

        /// <summary>
        /// Treats the file as locked when an exclusive read-write open throws IOException; a
        /// successful open is closed at once in the finally block.
        /// </summary>
        private bool IsFileLocked(FileInfo file)
        {
            FileStream stream = null;
            try
            {
                stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
            }
            catch (IOException)
            {
                //the file is unavailable because it is:
                //still being written to
                //or being processed by another thread
                //or does not exist (has already been processed)
                return true;
            }
            finally
            {
                if (stream != null)
                    stream.Close();
            }

            //file is not locked
            return false;
        }

        private void ReportingOptionDialog_OnKeyDown(object sender, KeyEventArgs e)
        {
        }

        #endregion
    }
}
