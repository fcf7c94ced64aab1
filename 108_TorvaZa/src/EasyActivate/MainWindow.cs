using System;
using System.Collections.Generic;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Resources;
using System.Globalization;
using System.Threading;

namespace TorvaZa.EasyActivate
{
	/// <summary>
	/// Interaction logic for MainWindow.xaml
	/// </summary>

	public partial class MainWindow : Window
	{
		/// <summary>
		/// Used by OnDongleStatusChange when a dongle shows up without storage, to give its drive
		/// time to appear.
		/// </summary>
		const int SecondsToWaitForDongleDriveRecognition = 10;

		public MainWindow(EAModel model)
		{
			InitializeComponent();

			this.model = model;
			this.model.Destination = EAModel.eDestination.ThisComputer;
			this.DataContext = this.model;
			DataObject.AddPastingHandler(this._serialNumber, OnSerialNumberPaste);
			this.model.OnDongleStatusChange += new Action(this.OnDongleStatusChange);
		}

		void SetSnpkVisibility(Visibility visibility)
		{
			this._serialNumberLabel.Visibility = visibility;
			this._serialNumber.Visibility = visibility;
			this._productKeyLabel.Visibility = visibility;
			this._productKey.Visibility = visibility;
		}

		void SetProductVersionVisibility(Visibility visibility)
		{
			this._productVersionLabel.Visibility = visibility;
			this._productVersion.Visibility = visibility;
		}

		void OnWindowLoaded(object sender, RoutedEventArgs e)
		{
			// A stored value that fails its check is flagged for correction. If both are good, the
			// inputs are hidden and the version query starts right away.
			bool serialNumberLooksGood = model.SerialNumberLooksValid();
			bool productKeyLooksGood = model.ProductKeyLooksValid();

			// if we have anything recorded, but it isn't good, flash it so the user can "fix" it
			if (!string.IsNullOrEmpty(model.SerialNumber) && !serialNumberLooksGood)
			{
				this._serialNumber.SetValue(HasHeldFocusBehavior.HasHeldFocusProperty, true);
			}
			if (!string.IsNullOrEmpty(model.ProductKey) && !productKeyLooksGood)
			{
				this._productKey.SetValue(HasHeldFocusBehavior.HasHeldFocusProperty, true);
			}

			// puke up edit fields for correction if they aren't good, focus
			if (serialNumberLooksGood && productKeyLooksGood != false)
			{
				this.SetSnpkVisibility(Visibility.Collapsed);
				this._productVersion.Focus();
			}
			else if (!serialNumberLooksGood)
			{
				this._serialNumber.Text = model.SerialNumber;
				this._serialNumber.Focus();
			}
			else
			{
				// Need to convert back for display, so user isn't flummoxed
				ProductKeyConverter converter = new ProductKeyConverter();
				// Puts the stored key into display form, for example ten characters "ABCDE23467"
				// become "ABCDE-23467".
				string text = converter.Convert(model.ProductKey, null, null, null) as string;
				this._productKey.Text = text;
				this._productKey.Focus();
			}

			// if SNPK is hidden and there is exactly one product version, collapse the product version selection
			if (this.model.ProductVersions != null && this.model.ProductVersions.Count == 1 && this._serialNumber.Visibility != Visibility.Visible)
			{
				this.SetProductVersionVisibility(Visibility.Collapsed);
			}

			if (serialNumberLooksGood && productKeyLooksGood)
			{
				this.BeginVersionQuery();
			}
		}

		void CloseAppCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		void CloseAppExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.Close();
			e.Handled = true;
		}

		void SetFetchForThisComputerCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		void SetFetchForThisComputerExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.model.Destination = EAModel.eDestination.ThisComputer;
			e.Handled = true;
		}

		void SetFetchForDongleCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		void SetFetchForDongleExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.model.Destination = EAModel.eDestination.DongleWithStorage;
			e.Handled = true;
		}

		/// <summary>
		/// Runs on two threads. Off the UI thread it may sleep, then re-enters itself through
		/// Dispatcher.Invoke, so the second pass runs on the UI thread and closes the wait dialog.
		/// Closing that modal dialog returns control to the detection loop in
		/// FetchActivationExecuted, which re-reads the dongle status.
		/// </summary>
		void OnDongleStatusChange()
		{
			// in *this* thread
			if (Thread.CurrentThread == this.Dispatcher.Thread)
			{
				// the dongle wait dialog is live
				if (this.dongleWaitDialog != null)
				{
					this.dongleWaitDialog.Close();
				}
			}
			else
			{
				// Some dongle drivers take a while to get everything in place.
				if (EAModel.eDongleStatus.OneDongleWithoutStorage == this.model.GetDongleStatus())
				{
					// This runs off the UI thread, so the wait dialog is updated through the
					// dispatcher, and only while the wait loop is showing it.
					Dispatcher.Invoke(new Action(() =>
					{
						if (this.dongleWaitDialog != null)
						{
							this.dongleWaitDialog.PopupText = Properties.EAResources.DongleDriveWaitPrompt;
						}
					}));
					// Blocks the calling thread, not the UI, for 10 * 1000 = 10000 ms so a drive
					// can appear before the status is checked again.
					Thread.Sleep(SecondsToWaitForDongleDriveRecognition * 1000);
				}

				Dispatcher.Invoke(new Action(OnDongleStatusChange));
			}
		}

		void UpdateVersionsCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// An earlier query error disables this command until QueryError is cleared, which
			// happens in BeginVersionQuery.
			e.CanExecute = !this.isQuerying && this.model.SerialNumberLooksValid() && this.model.ProductKeyLooksValid() && string.IsNullOrEmpty(this.model.QueryError);
		}
		void UpdateVersionsExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			// This executed through click to the query button when in the error state during query
			// so we need to restart the query
			if (this.model.ProductVersions == null)
			{
				BeginVersionQuery();
			}

			e.Handled = true;
		}

		void BeginVersionQuery()
		{
			try
			{
				this.isQuerying = true;

				// Put a blur effect on the visible window, display the wait dialog, and execute the query on teh model.
				BlurEffect blur = new BlurEffect();
				blur.Radius = 5.0;
				this._visibleWindow.Effect = blur;
				this.model.QueryError = null;

				// The query is started before the progress dialog is shown. QueryComplete closes
				// the dialog only if this.progress is set, so the window must be assigned before
				// the query can finish.
				this.model.StartQuery(QueryComplete);

				this.progress = new ProgressWindow();
				this.progress.Owner = this;
				this.progress.Text = Properties.EAResources.WaitMessageQuery;
				// ShowDialog blocks until QueryComplete closes the window. QueryError is read only
				// after it returns.
				this.progress.ShowDialog();
				this.progress = null;

				// if we came back w/error, generate a modal popup of the error
				if (!string.IsNullOrEmpty(this.model.QueryError))
				{
					EAMessageBox message = new EAMessageBox(this, Properties.EAResources.QueryUnsuccessful, this.model.QueryError, EAMessageBox.eIcon.Warning);
					message.ShowDialog();
					this.SetSnpkVisibility(Visibility.Visible);
					this.SetProductVersionVisibility(Visibility.Visible);
				}
			}
			finally
			{
				this._visibleWindow.Effect = null;
				this.isQuerying = false;
			}

			// if there's an invalid product version, puke out the result so the users can pick what their into
			if (!this.model.ProductVersionLooksValid())
			{
				this.SetProductVersionVisibility(Visibility.Visible);
			}

			// If we have a snpk + productVersion, we can jump the cursor into the meat of the program 
			if (this._productVersion.Visibility == Visibility.Visible)
			{
				// if we got results, but are not yet Good To Go, we need to do something for the user
				if (this.model.ProductVersions != null)
				{
					if (this.model.ProductVersions.Count == 1)
					{
						// With a single version, select it so the user doesn't have to.
						this._productVersion.SelectedIndex = 0;
					}
				}

				// something isn't quite hunky-dory, focus to the right place
				if (!this.model.ProductVersionLooksValid())
				{
					if (this._productVersion.IsFocused)
					{
						this._activateLocalButton.Focus();
					}
				}
				else
				{
					this._buttonContinue.IsEnabled = true;
					this._buttonContinue.Focus();
				}
			}
		}

		void QueryComplete(string error)
		{
			if (this.progress != null)
			{
				// If the query finishes before this.progress is set, nothing is closed here, and
				// ShowDialog then waits on a window that nobody closes.
				this.progress.Close();
			}
			this.model.QueryError = error;
		}

		void FetchActivationCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Fetch is refused while a query or fetch is running, or while any of the three inputs
			// fails binding validation.
			e.CanExecute = !this.isFetching && !this.isQuerying && // no queries allowed while fetches, and vice versa
					       !Validation.GetHasError(this._serialNumber) &&
						   !Validation.GetHasError(this._productKey) &&
						   !Validation.GetHasError(this._productVersion);
			e.Handled = true;
		}

		void FetchActivationExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			this.isFetching = true;
			bool destroyMainWindow = false;
			try
			{
				// Put a blur effect on the visible window, display the wait dialog, and execute the query on the model.
				BlurEffect blur = new BlurEffect();
				blur.Radius = 5.0;
				this._visibleWindow.Effect = blur;

				// if we're going to the dongle, we need to ensure it's available.  There are 4 cases:
				// We "must" have the dongle and storage, in which case we handle the query here. 
				// We "must" have the dongle w/o storage because CM is specified.  This will fail later. 
				// We want to fetch to this computer first. If that fails, we'll retry with ForDongle
				// We want to go to the dongle first. AAanndd we're back to the same three cases.
				if (EAModel.eDestination.DongleWithStorage == this.model.Destination ||
				    EAModel.eDestination.DongleWithoutStorage == this.model.Destination)
				{
					// assume absolute destination.  If the destination is being driven by initial ForThisComputer, 
					// or wrong technology in the product version, it can get preempted by abort/skip
					this.model.Destination = EAModel.eDestination.DongleWithStorage;

					// Try to detect the dongle on a continual basis.
					// If we find it, go, break out. There are multiple *paths* that are "found it".
					// One path is abort though.  This path needs to detect it, and bail.
					bool abort = false;
					EAModel.eDongleStatus dongleStatus;
					// The loop condition re-reads the dongle status on every pass. It exits when
					// one dongle with storage is found, when the user picks the storage-less
					// dongle (Destination changes), or on abort. Each case below either sets one
					// of these or shows a modal dialog before the next check.
					while (!abort && this.model.Destination != EAModel.eDestination.DongleWithoutStorage &&
						   ((dongleStatus = this.model.GetDongleStatus()) != EAModel.eDongleStatus.OneDongleWithStorage))
					{
						// issue is easier to address inside the state, rather than using advanced pattern match conditionals
						switch (dongleStatus)
						{
							// User may want to store to the emptydongle, but let them know this is bad
							case EAModel.eDongleStatus.OneDongleWithoutStorage:
							{
								// This option is offered only when no dongle drive exists.
								EATaskDialogItem item0, item1, item2;
								item0 = new EATaskDialogItem(Properties.EAResources.NoDongleActivateAnywayText, Properties.EAResources.NoDongleActivateAnywayDescr);
								item1 = new EATaskDialogItem(Properties.EAResources.NoDongleRetryText, Properties.EAResources.NoDongleRetryDescr);
								item2 = new EATaskDialogItem(Properties.EAResources.NoDongleCancelText, Properties.EAResources.NoDongleCancelDescr);
								EATaskDialog dialog = new EATaskDialog(this, Properties.EAResources.NoDongleIssueTitle, new List<EATaskDialogItem> { item0, item1, item2 }, EATaskDialog.eIcon.Warning);
								dialog.ShowDialog();
								switch (dialog.Result)
								{
									// retry
									case 1:
										break;
									// process onto empty dongle without storage
									case 0:
										// Changing Destination is what ends the loop. The
										// completion message then takes the storage-less branch.
										this.model.Destination = EAModel.eDestination.DongleWithoutStorage;
										break;
									// abort
									default:
										abort = true;
										break;
								}
								break;
							}
							case EAModel.eDongleStatus.MultipleDongles:
							{
								// offer to go back and unplug
								EATaskDialogItem item0, item1;
								item0 = new EATaskDialogItem(Properties.EAResources.MultDonglesRetryText, Properties.EAResources.MultDonglesRetryDescr);
								item1 = new EATaskDialogItem(Properties.EAResources.MultDonglesCancelText, Properties.EAResources.MultDonglesCancelDescr);
								EATaskDialog dialog = new EATaskDialog(this, Properties.EAResources.MultDonglesIssueTitle, Properties.EAResources.MultiDonglesIssueSubtitle, new List<EATaskDialogItem> { item0, item1 }, EATaskDialog.eIcon.Warning);
								dialog.ShowDialog();
								switch (dialog.Result)
								{
									// retry
									case 0: break;
									// abort
									default: abort = true; break;
								}
								break;
							}
							case EAModel.eDongleStatus.OneDongleButFnpNeeded:
							case EAModel.eDongleStatus.OneDongleButCmNeeded:
							{
								// offer to go back and unplug
								string subtitle;
								if (EAModel.eDongleStatus.OneDongleButCmNeeded == dongleStatus)
									subtitle = Properties.EAResources.WrongTechIssueSubtitleCMNeeded;
								else
									subtitle = Properties.EAResources.WrongTechIssueSubtitleFNPNeeded;

								EATaskDialogItem item0, item1;
								item0 = new EATaskDialogItem(Properties.EAResources.WrongTechRetryText, Properties.EAResources.WrongTechRetryDescr);
								item1 = new EATaskDialogItem(Properties.EAResources.WrongTechCancelText, Properties.EAResources.WrongTechCancelDescr);
								EATaskDialog dialog = new EATaskDialog(this, Properties.EAResources.WrongTechIssueTitle, subtitle, new List<EATaskDialogItem> { item0, item1 }, EATaskDialog.eIcon.Warning);
								dialog.ShowDialog();
								switch (dialog.Result)
								{
									// retry
									case 0: break;
									// abort
									default: abort = true; break;
								}
								break;
							}
							default:
								// bring up a dongle wait dialog
								this.dongleWaitDialog = new WaitWithCancelWindow();
								this.dongleWaitDialog.PopupText = Properties.EAResources.DongleWaitPrompt;
								if (this.model.DoesProductVersionSupportFlexNet && !this.model.DoesProductVersionSupportCodeMeter)
								{
									this.dongleWaitDialog.PopupText = Properties.EAResources.DongleWaitPromptFnpOnly;
								}
								else if (this.model.DoesProductVersionSupportCodeMeter && !this.model.DoesProductVersionSupportFlexNet)
								{
									this.dongleWaitDialog.PopupText = Properties.EAResources.DongleWaitPromptCmOnly;
								}
								this.dongleWaitDialog.Owner = this;
								this.dongleWaitDialog.ShowDialog();
								// abort processing iff the wait dialog was used to close
								abort = this.dongleWaitDialog.WasManuallyClosed;
								break;
						}
					}
					if (abort)
					{
						// The finally block still clears the blur and isFetching, so the window
						// stays usable after an abort.
						return;
					}
				}

				this.fetchError = null;
				this.model.StartFetch(FetchComplete);

				this.progress = new ProgressWindow();
				this.progress.Owner = this;
				this.progress.Text = Properties.EAResources.WaitMessageActivating;
				// Same handoff as the query: FetchComplete closes this window and fetchError is
				// read once ShowDialog returns.
				this.progress.ShowDialog();
				this.progress = null;

				// if we came back w/error, generate a modal popup of the error
				if (!string.IsNullOrEmpty(this.fetchError))
				{
					EAMessageBox message = new EAMessageBox(this, Properties.EAResources.ActivationUnsuccessful, this.fetchError, EAMessageBox.eIcon.Warning);
					message.ShowDialog();
					this.SetSnpkVisibility(Visibility.Visible);
					this.SetProductVersionVisibility(Visibility.Visible);
				}
				else
				{
					EAMessageBox message = null;
					if (EAModel.eDestination.DongleWithoutStorage == this.model.Destination)
					{
						message = new EAMessageBox(this, Properties.EAResources.ActivationCompleteText, Properties.EAResources.DongleWithoutStoragePrompt, this.model.DownloadedFileSpec, this.model.ProductName, this.model.SerialNumber, EAMessageBox.eIcon.None);
					}
					else
					{
						message = new EAMessageBox(this, Properties.EAResources.ActivationCompleteText, null, this.model.ProductName, this.model.SerialNumber);
					}
					message.ShowDialog();

					// Set before Close so the finally block leaves the window's effect and flags
					// alone once the window is being destroyed.
					destroyMainWindow = true;
					this.Close();
				}
			}
			finally
			{
				if (!destroyMainWindow)
				{
					this._visibleWindow.Effect = null;
					this.isFetching = false;
				}
			}
		}

		void FetchComplete(string error)
		{
			if (this.progress != null)
			{
				this.progress.Close();
			}
			this.fetchError = error;
		}

		void StartFTAMCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
			e.Handled = true;
		}

		void StartFTAMExecuted(object sender, ExecutedRoutedEventArgs e)
		{
			ConfirmStartFTAM confirm = new ConfirmStartFTAM(this);
			confirm.ShowDialog();
			if (confirm.Result == ConfirmStartFTAM.eResult.Abort)
			{
				return;
			}

			string error = this.model.LaunchFTAManager();
			if (!string.IsNullOrEmpty(error))
			{
				EAMessageBox message = new EAMessageBox(this, Properties.EAResources.FailureLaunchingFTAM, error, EAMessageBox.eIcon.Error);
				message.ShowDialog();
				return;
			}

			this.Close();
		}

		void OnSerialNumberPreviewTextInput(object sender, TextCompositionEventArgs e)
		{
			// Lowercase input is allowed because it is uppercased before the check. Any other
			// character is swallowed.
			e.Handled = !StringUtility.IsStringComposedOnlyOfChars(e.Text.ToUpperInvariant(), AllLegalChars);
		}

		void OnSerialNumberPaste(object sender, DataObjectPastingEventArgs e)
		{
			// Don't listen to other formats, Text or CSV will suffice. This also checks for inclusion of Text format on the OD.
			// If no text format is found, simply return and proceed as normal
			bool isText = e.SourceDataObject.GetDataPresent(DataFormats.Text, true);
			if (!isText) return;

			// Get the OD Text format. If this fails (unlikely), return
			string text = e.SourceDataObject.GetData(DataFormats.Text) as string;
			if (text == null) return;

			// if the text is not legal, we cancel it.
			// we check against capital char set list because we allow lowercase user input...See EA-3616
			if (!StringUtility.IsStringComposedOnlyOfChars(text.ToUpperInvariant(), AllLegalChars))
			{
				e.CancelCommand();
				e.Handled = true;
			}
		}

		void OnGotFocus(object sender, RoutedEventArgs e)
		{
			TextBox tb = e.Source as TextBox;
			if (tb == null)
			{
				return;
			}

			tb.SelectAll();
		}

		void OnMouseLeftButtonDownDrag(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			this.DragMove();
		}
		/// <summary>
		/// The serial number alphabet. This is not the same set as
		/// ProductKeyConverter.AllLegalChars.
		/// </summary>
		private const string AllLegalChars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
		private EAModel model = null;
		WaitWithCancelWindow dongleWaitDialog = null;
		private bool isQuerying = false;
		private bool isFetching = false;
		private ProgressWindow progress = null;
		string fetchError;
	}

	/// <summary>
	/// Converts between the stored product key (cleaned and uppercased, at most ProductKeyLength
	/// characters) and a display form with a dash after the first five characters.
	/// </summary>
	public class ProductKeyConverter : System.Windows.Data.IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			string productKey = value as string;
			if (!string.IsNullOrEmpty(productKey))
			{
				string keyAlphaNum = StringUtility.CleanUppercase(productKey, AllLegalChars, ProductKeyLength);
				// Keys shorter than five cleaned characters are returned uncleaned and without a
				// dash. Null or empty input is returned unchanged.
				if (keyAlphaNum.Length >= ProductKeyGroupingLength)
				{
					productKey = StringUtility.Truncate(keyAlphaNum, ProductKeyGroupingLength);
					productKey += '-';
					productKey += keyAlphaNum.Substring(ProductKeyGroupingLength, keyAlphaNum.Length - ProductKeyGroupingLength);
				}
			}
			return productKey;
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			return StringUtility.CleanUppercase(value as string, AllLegalChars, ProductKeyLength);
		}

		/// <summary>
		/// Product key alphabet. It leaves out characters such as 0, 1, 5, I, O and S.
		/// </summary>
		private const string AllLegalChars = "2346789ABCDEFGHJKLMNPQRTUVWXYZ";
		private const int ProductKeyLength = 10;
		private const int ProductKeyGroupingLength = 5;
	}
}
