/*
 * Dialog for choosing how a report is generated: image handling, page orientation, header or
 * footer, and the output file path. The options live in one static ReportingOption shared by every
 * instance, so choices carry over between openings; the radio-button handlers edit it live, and
 * the constructor snapshots it so Dialog_Closing can restore it unless OK succeeded. OK accepts
 * the path only after IsCreatableFile, CanReplaceFile and IsFileLocked approve it, asking the user
 * as needed. The static ShowDialog runs the window on the UI dispatcher and returns the static
 * Result plus a ReportingOption built from the final options.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Forms;
using System.IO;
using TORLELIX.Vsx.Globalization;
using TORLELIX.ModelInterface.Reporting;
using TORLELIX.ModelInterface.Common;
using TORLELIX.ServicesProvider;
using TORLELIX.Logger;
using System.Windows.Threading;
using System.Windows.Input;
using TORLELIX.ContextHelper;

namespace TORLELIX.CommonDialog
{
	/// <summary>
	/// Interaction logic for ReportingOptionDialog.xaml
	/// </summary>
	public partial class ReportingOptionDialog : Window
	{
        /// <summary>
        /// Snapshot of option_ taken at construction; Dialog_Closing restores it unless OK
        /// succeeded.
        /// </summary>
        private ReportingOption optionBack_;
		/// <summary>
		/// Set only by a successful OK; tells Dialog_Closing to keep the edits made while the
		/// dialog was open.
		/// </summary>
		private bool keepSetting_;
		/// <summary>
		/// Static, so the options survive from one opening of the dialog to the next.
		/// </summary>
		private static ReportingOption option_ = new ReportingOption();

		public ReportingOptionDialog()
		{
			InitializeComponent();

			// Selects the radio button matching each stored option; a value outside the listed
			// cases leaves that group as the XAML sets it.
			switch (option_.ImageOption)
			{
				case ImageOption.None:
					btnNone.IsChecked = true;
					break;

				case ImageOption.Scale:
					btnScale.IsChecked = true;
					break;

				case ImageOption.Split:
					btnSplit.IsChecked = true;
					break;
			}

			switch (option_.Orientation)
			{
				case DocumentOrientation.Portrait:
					btnPortrait.IsChecked = true;
					break;

				case DocumentOrientation.Landscape:
					btnLandscape.IsChecked = true;
					break;
			}

			switch (option_.HeaderFooterOption)
			{
				case HeaderFooterOption.None:
					btnNoHeaderFooter.IsChecked = true;
					break;

				case HeaderFooterOption.Header:
					btnHeader.IsChecked = true;
					break;

				case HeaderFooterOption.Footer:
					btnFooter.IsChecked = true;
					break;
			}

            // Builds the default path as the user's Documents folder plus the resource file name,
            // so the path box is reset to this default on each opening even though the other
            // options persist.
            textOutputPath.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + @"\" + ReportingRes.ReportingDocName;

            // Taken after the controls are seeded, so Dialog_Closing can return option_ to its
            // state at opening.
            optionBack_ = option_.Clone() as ReportingOption;

			keepSetting_ = false;
			// Result is static: resetting it here keeps a previous OK from carrying over into this
			// opening.
			Result = System.Windows.Forms.DialogResult.Cancel;
            this.Owner = System.Windows.Application.Current.MainWindow;
		}

		/// <summary>
		/// Check whether the specified file name is a valid.
		/// </summary>
		/// <param name="fileFullName"></param>
		/// <returns></returns>
        bool IsValidFilename(string fileFullName)
        {
            // Null, empty or whitespace-only names are rejected before the character check.
            if (String.IsNullOrWhiteSpace(fileFullName))
                return false;

            // Builds a character class from every character the platform forbids in file names;
            // Regex.Escape keeps characters such as backslash, asterisk and question mark literal
            // inside the brackets.
            Regex problemCharRegex = new Regex("[" + Regex.Escape(new string(Path.GetInvalidFileNameChars())) + "]");

            if (problemCharRegex.IsMatch(fileFullName))
                return false;

            return true;
        }

		/// <summary>
		/// Reads and writes the path directly in the shared option_, so the text box, Browse and OK
		/// all work on the same value.
		/// </summary>
		private string OutputFileFullName
		{
			get { return option_.ReportingFileFullName; }
			set { option_.ReportingFileFullName = value; }
		}
        public ReportingOption Option { get { return option_; } }

        /// <summary>
        /// Static and shared by all instances; the static ShowDialog returns it after the window
        /// closes.
        /// </summary>
        public static DialogResult Result { get; set; }

        #region public_method

        private delegate void ShowDialogDelegate();

        public static Dispatcher UIDispatcher
        {
            get
            {
                return GsrServicesProvider.Instance.GetServiceProvider(typeof(Dispatcher)) as Dispatcher;
            }
        }
        
        public static DialogResult ShowDialog(out ReportingOption reportOption)
        {
            ReportingOption result = null;
            UIDispatcher.Invoke(
                new ShowDialogDelegate(
                    () =>
                    {
                        ReportingOptionDialog window = new ReportingOptionDialog();
                        window.ShowDialog();
                        // Option is read after the window has closed, so it holds either the
                        // accepted edits or the snapshot Dialog_Closing restored.
                        result =  new ReportingOption(window.Option);
                    }
                ));

            reportOption =  result;
            return Result;
        }

        #endregion public_method

		#region event handler

		#region option control

		private void btnScale_Checked(object sender, RoutedEventArgs e)
		{
			option_.ImageOption = ImageOption.Scale;
		}

		private void btnSplit_Checked(object sender, RoutedEventArgs e)
		{
			option_.ImageOption = ImageOption.Split;
		}

		private void btnNone_Checked(object sender, RoutedEventArgs e)
		{
			option_.ImageOption = ImageOption.None;
		}

		private void btnPortrait_Checked(object sender, RoutedEventArgs e)
		{
			option_.Orientation = DocumentOrientation.Portrait;
		}

		private void btnLandscape_Checked(object sender, RoutedEventArgs e)
		{
			option_.Orientation = DocumentOrientation.Landscape;
		}

		private void btnNoHeaderFooter_Checked(object sender, RoutedEventArgs e)
		{
			option_.HeaderFooterOption = HeaderFooterOption.None;
		}

		private void btnHeader_Checked(object sender, RoutedEventArgs e)
		{
			option_.HeaderFooterOption = HeaderFooterOption.Header;
		}

		private void btnFooter_Checked(object sender, RoutedEventArgs e)
		{
			option_.HeaderFooterOption = HeaderFooterOption.Footer;
		}
		#endregion option control

		/// <summary>
		/// The dialog closes only when IsCreatableFile approves the path; otherwise it stays open
		/// so the user can pick another one.
		/// </summary>
		private void btnOK_Click(object sender, RoutedEventArgs e)
		{
			try
			{
				// GetDirectoryName throws on a malformed path, which sends control to the
				// saving-path error below.
				string destDir = Path.GetDirectoryName(OutputFileFullName);
				if (IsCreatableFile(OutputFileFullName))
				{
					Result = System.Windows.Forms.DialogResult.OK;
					// Must be set before Close so Dialog_Closing keeps the edits instead of
					// restoring the snapshot.
					keepSetting_ = true;
					this.Close();
				}
			}
			catch
			{
                string strMsg = string.Format(ReportingDialogRes.SavingPathError, OutputFileFullName);
                CommonMessageBox.Show(strMsg, MessageBoxButton.OK, MessageBoxImage.Error);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void btnBrowse_Click(object sender, RoutedEventArgs e)
		{
			SaveFileDialog dlg = new SaveFileDialog();
			try
			{
				// GetDirectoryName throws on a malformed path; the Documents folder is then the
				// fallback.
				dlg.InitialDirectory = Path.GetDirectoryName(OutputFileFullName);
			}
			catch
			{
				dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			}

			var result = dlg.ShowDialog();

			if (result == System.Windows.Forms.DialogResult.OK)
			{
				// A cancelled save dialog leaves both the shared path and the text box unchanged.
				OutputFileFullName = dlg.FileName;
				textOutputPath.Text = OutputFileFullName;
			}
		}

		private void textOutputPath_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
		{
			OutputFileFullName = textOutputPath.Text;
		}

		private void Dialog_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Runs on every close, including OK; only a validated OK skips the restore, so Cancel
			// or the title bar undo the option edits made while open.
			if (!keepSetting_)
			{
				option_ = optionBack_.Clone() as ReportingOption;
				Result = System.Windows.Forms.DialogResult.Cancel;
			}
		}
		
		/// <summary>
        /// According to the specified file name
		/// decide creating this file is allowd or not
		/// </summary>
		/// <param name="fileFullName">output file name</param>
		/// <returns>allowd or not</returns>
		private bool IsCreatableFile(string fileFullName)
		{
			// An existing directory is refused, an existing file needs the user's consent to be
			// replaced, a new file is allowed, and any allowed path must then pass the name check;
			// e.g. an existing folder path gives the no-file-name error.
			bool allow = false;
			if (System.IO.Directory.Exists(fileFullName))
			{
                string strMsg = ReportingDialogRes.NoFileNameError;
                CommonMessageBox.Show(strMsg, MessageBoxButton.OK, MessageBoxImage.Error);
			}
			else if (File.Exists(fileFullName))
			{
				allow = CanReplaceFile(fileFullName);
			}
			else
			{
				allow = true;
			}

			if (allow)
			{
				// Only the final segment is checked, so directory separators in the full path
				// don't count as invalid characters.
				if (!IsValidFilename(Path.GetFileName(fileFullName)))
				{
                    CommonMessageBox.Show(ReportingDialogRes.InvalidFileName);
					allow = false;
				}
			}
			
			return allow;
		}

		/// <summary>
		/// Returns true only when the user agrees to replace, the file is not read-only, and it is
		/// unlocked or becomes unlocked while the user keeps pressing OK; No, a read-only file or
		/// Cancel in the retry loop yields false.
		/// </summary>
		private bool CanReplaceFile(string fileFullName)
		{
			//'fileName' is already in use. Do you want to replace it?
			string msg = string.Format(ReportingDialogRes.ReplaceFileWarning, fileFullName);
			MessageBoxResult result = CommonMessageBox.Show(msg, MessageBoxButton.YesNo, MessageBoxImage.Question);

			bool hasPermission = false;

			if (result == MessageBoxResult.Yes)
			{
				FileInfo file = new FileInfo(fileFullName);

				if (file.IsReadOnly)
				{
					msg = string.Format(ReportingDialogRes.ReadOnlyWarning, fileFullName);
                    CommonMessageBox.Show(msg, MessageBoxButton.OK, MessageBoxImage.Warning);
				}
				else
				{
					if (IsFileLocked(file))
					{
						//'fileName' is currently open. Please close it and retry.
						msg = string.Format(ReportingDialogRes.FileOpeningWarning, fileFullName);

						// Re-tests after each OK so the user can close the file elsewhere and
						// retry; the loop ends on Cancel or once the file can be opened
						// exclusively.
						do
						{
                            result = CommonMessageBox.Show(msg, MessageBoxButton.OKCancel, MessageBoxImage.Warning);
							
							if (result != MessageBoxResult.OK)
								break;
							
							hasPermission = !IsFileLocked(file);

						} while (!hasPermission);
					}
					else
					{
						hasPermission = true;
					}
				}
			}
			
			return hasPermission;
		}

		private bool IsFileLocked(FileInfo file)
		{
			FileStream stream = null;

			try
			{
				// Read-write access with FileShare.None fails with an IOException while another
				// process holds the file open; other exceptions, such as
				// UnauthorizedAccessException, propagate up to the OK handler's catch.
				stream = file.Open(FileMode.Open, FileAccess.ReadWrite, FileShare.None);
			}
            catch (IOException)
			{
                return true;
			}
			finally
			{
				// Closes the probe stream at once so the check itself leaves the file unlocked.
				if (stream != null)
					stream.Close();
			}

			return false;
		}

        private void ReportingOptionDialog_OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // F1 opens the report-generation help topic.
            if (e.Key ==Key.F1)
            {
                GSRContextHelper.DisplayHelp(HelpKeywords.ReportGeneration);
            }

        }

		#endregion event handler
	}
}
