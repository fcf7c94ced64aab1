/*
 * A modal WPF dialog shown after a report has been saved. It shows the report name and folder, and
 * optionally a link to email support. Its links open the report, its folder or a mail client
 * through the shell's default handlers.
 */
namespace ZalveLia.Acf.Core.Shell
{
	using System.Diagnostics;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.IO;
	using System.Windows;
	using System.Windows.Interop;
	using System.Windows.Media.Imaging;

	/// <summary>
	/// The summary window displayed after the problem report is made.
	/// </summary>
	public partial class AcfReportSummaryView
	{
		private readonly string _reportPath;

		public AcfReportSummaryView(string reportPath, bool supportsEmail, string productSupportEmail)
		{
			_reportPath = reportPath;

			Title = Process.GetCurrentProcess().ProcessName;
			ReportName = Path.GetFileNameWithoutExtension(reportPath);
			ReportDirectory = Path.GetDirectoryName(reportPath);
			ProductSupportEmail = productSupportEmail;

			DataContext = this;

			InitializeComponent();

			// supportsEmail chooses whether the mail link is shown. An empty support address then
			// hides it regardless, and Hidden keeps its layout space, unlike Collapsed.
			mailtoTextBlock.Visibility = supportsEmail ? Visibility.Visible : Visibility.Collapsed;

			if (string.IsNullOrEmpty(ProductSupportEmail))
			{
				mailtoTextBlock.Visibility = Visibility.Hidden;
			}

			messageBoxImage.Source =
				Imaging.CreateBitmapSourceFromHIcon(SystemIcons.Information.Handle, Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
		}

		public string ReportName { get; set; }
		public string ReportDirectory { get; set; }
		public string ProductSupportEmail { get; set; }

		private void OkButtonOnClick(object sender, RoutedEventArgs e)
		{
			DialogResult = true;
		}

		private void DirectoryHyperlinkOnClick(object sender, RoutedEventArgs e)
		{
			// Process.Start on a directory opens it in the shell's file browser. The existence
			// checks stop links to a moved or deleted report from starting anything.
			if (Directory.Exists(ReportDirectory))
			{
				Process.Start(ReportDirectory);
			}
		}

		private void MailtoHyperlinkOnClick(object sender, RoutedEventArgs e)
		{
			// The "mailto:" scheme opens the default mail client addressed to the support address.
			Process.Start("mailto:" + ProductSupportEmail);
		}

		private void ReportHyperlinkOnClick(object sender, RoutedEventArgs e)
		{
			if (File.Exists(_reportPath))
			{
				Process.Start(_reportPath);
			}
		}
	}
}
