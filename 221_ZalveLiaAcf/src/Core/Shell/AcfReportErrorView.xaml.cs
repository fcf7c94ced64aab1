/*
 * A modal WPF dialog asking whether to send an error report. The window binds to itself through
 * DataContext, and its texts are filled from localized format strings using the process name. The
 * user's answer is returned through DialogResult, and the screenshot choice through
 * AttachScreenshot.
 */
namespace ZalveLia.Acf.Core.Shell
{
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows;
	using System.Windows.Interop;
	using System.Windows.Media.Imaging;
	using ZalveLia.Acf.Globalization;
	using Debugger = System.Diagnostics.Debugger;

	/// <summary>
	/// Interaction logic for AcfReportErrorView.xaml
	/// </summary>
	public partial class AcfReportErrorView
	{
		public AcfReportErrorView(bool isFatal, string companyName, string details)
		{
			Init(isFatal, companyName, details);
		}

		private void Init(bool isFatal, string companyName, string details)
		{
			// A null company name is replaced so the TellText format still produces a sentence.
			if (companyName == null)
			{
				companyName = string.Empty;
			}

			// All bound texts are assigned before InitializeComponent loads the XAML.
			DataContext = this;

			Details = details;

			if (string.IsNullOrEmpty(Details))
			{
				ShowDetails = Visibility.Collapsed;
			}
			else
			{
				ShowDetails = Visibility.Visible;
			}

			Title = Process.GetCurrentProcess().ProcessName;

			// The extra "needs to close" sentence is added only for a fatal error; otherwise the
			// second placeholder is empty.
			TitleBody = string.Format(Authoring.GenerateReportTitle, Title, isFatal ? Authoring.GenerateReportNeedsToClose : string.Empty);
			ConfidentialityText = string.Format(Authoring.GenerateReportConfidentiality, Title);
			TellText = string.Format(Authoring.GenerateReportPleaseTell, companyName);

			InitializeComponent();

			messageBoxImage.Source =
				Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Question.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());

			// The Break button is shown only when a debugger is attached.
			BreakButton.Visibility = Debugger.IsAttached ? Visibility.Visible : Visibility.Collapsed;
		}

		public bool AttachScreenshot { get; private set; }
		public string TitleBody { get; private set; }
		public string ConfidentialityText { get; private set; }
		public string TellText { get; private set; }
		public string Details { get; private set; }
		public Visibility ShowDetails { get; private set; }

		private void YesButtonOnClick(object sender, RoutedEventArgs e)
		{
			// An indeterminate checkbox counts as unchecked.
			AttachScreenshot = attachScreenCheckBox.IsChecked ?? false;
			DialogResult = true;
		}

		private void NoButtonOnClick(object sender, RoutedEventArgs e)
		{
			DialogResult = false;
		}

		private void BreakButtonOnClick(object sender, RoutedEventArgs e)
		{
			// Pauses execution in the attached debugger.
			Debugger.Break();

			if (DialogResult != null)
			{
				DialogResult = false;
			}
		}
	}
}
