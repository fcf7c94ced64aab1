/*
 * Displays a Result as a read-only FlowDocument that is rebuilt whenever the Result property
 * changes. UpdateText assembles the header, message, help link, save-log link, causes and
 * solutions in that order, and it turns URLs in the message and list items into clickable links. A
 * URL link click hands the URL to Process.Start, the help link runs the current Result's action,
 * and the save-log link zips the readable files from the log directory to a path the user picks.
 */
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.IO.Compression;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using LORLEVEX.Utilities.Properties;
using LORLEVEX.Utilities.WinForms;
using System.Text;
using System.Globalization;
using System.Diagnostics;
using LORLEVEX.Utilities.Styles;
using System.Text.RegularExpressions;

namespace LORLEVEX.Utilities.WPF
{
	public class ResultDisplay : Control
	{
		public static readonly DependencyProperty ResultProperty =
			DependencyProperty.Register("Result",
				typeof(Result),
				typeof(ResultDisplay),
				new UIPropertyMetadata((d, e) => ((ResultDisplay)d).OnResultChanged((Result)e.OldValue, (Result)e.NewValue)));

		public Result Result
		{
			get { return (Result)GetValue(ResultProperty); }
			set { SetValue(ResultProperty, value); }
		}

		protected virtual void OnResultChanged(Result oldValue, Result newValue)
		{
			UpdateText(newValue);
		}

		/// <summary>
		/// The default icon is the system error icon converted by GetImageSource, and it is shared
		/// by every instance that does not set its own.
		/// </summary>
		public static readonly DependencyProperty IconImageProperty =
			DependencyProperty.Register("IconImage",
				typeof(ImageSource),
				typeof(ResultDisplay),
				new UIPropertyMetadata(SystemIcons.Error.GetImageSource(),
					(d, e) => ((ResultDisplay)d).OnIconImageChanged((ImageSource)e.OldValue, (ImageSource)e.NewValue)));

		public ImageSource IconImage
		{
			get { return (ImageSource)GetValue(IconImageProperty); }
			set { SetValue(IconImageProperty, value); }
		}

		protected virtual void OnIconImageChanged(ImageSource oldValue, ImageSource newValue)
		{
		}

		/// <summary>
		/// The key stays private so only UpdateText can set InfoText, and callers see just the
		/// read-only property.
		/// </summary>
		static readonly DependencyPropertyKey InfoTextPropertyKey =
			DependencyProperty.RegisterReadOnly("InfoText",
				typeof(FlowDocument),
				typeof(ResultDisplay),
				new UIPropertyMetadata(null,
					(d, e) => ((ResultDisplay)d).OnInfoTextChanged((FlowDocument)e.OldValue, (FlowDocument)e.NewValue)));

		public static readonly DependencyProperty InfoTextProperty =
			InfoTextPropertyKey.DependencyProperty;

		public FlowDocument InfoText
		{
			get { return (FlowDocument)GetValue(InfoTextProperty); }
		}

		protected virtual void OnInfoTextChanged(FlowDocument oldValue, FlowDocument newValue)
		{
		}

		static ResultDisplay()
		{
			DefaultStyleKeyProperty.OverrideMetadata(typeof(ResultDisplay), new FrameworkPropertyMetadata(typeof(ResultDisplay)));
		}

		void UpdateText(Result result)
		{
			var flowDoc = new FlowDocument();
			// A cleared Result still gets a fresh empty document, so nothing from the previous
			// result stays on screen.
			if (null == result)
			{
				SetValue(InfoTextPropertyKey, flowDoc);
				return;
			}

			if (!string.IsNullOrEmpty(result.Header))
			{
				var p = new Paragraph(new Run(result.Header))
				        	{
								FontSize = 16,
								Foreground = Styles.Colors.MessageHeaderBrush,
								Margin = new Thickness(0)
							};
				flowDoc.Blocks.Add(p);
			}

			if (!string.IsNullOrEmpty(result.Message))
			{
				var p = new Paragraph(GetInlineWithHyperlinks(result.Message));
				// Runs the message through the URL splitter so any link inside it becomes
				// clickable.
				flowDoc.Blocks.Add(p);
			}

			if (null != result.HelpResultLink)
			{
				if (!string.IsNullOrEmpty(result.HelpResultLink.Text))
				{
					var p = new Paragraph(GetResultLinkAsHyperlink(result.HelpResultLink));
					flowDoc.Blocks.Add(p);
				}
			}

			if (result.ShowSaveLog())
			{
				// The checks run in this order so IndexOfAny never sees null and Directory.Exists
				// never sees invalid path characters, and if any check fails no save link is
				// offered.
				if ((null != Result.LogDirectory)
					&& (-1 == Result.LogDirectory.IndexOfAny(Path.GetInvalidPathChars()))
					&& Directory.Exists(Result.LogDirectory))
				{
					var logInfoParagraph = new Paragraph();
					logInfoParagraph.Inlines.Add(new Run(Properties.Resources.ExceptionMsg_LogDir));
					logInfoParagraph.Inlines.Add(new LineBreak());
					var saveLink = new Hyperlink(new Run(Properties.Resources.SaveLog));
					saveLink.Cursor = Cursors.Hand;
					saveLink.MouseDown += new MouseButtonEventHandler(SaveLog_MouseDown);
					logInfoParagraph.Inlines.Add(saveLink);

					flowDoc.Blocks.Add(logInfoParagraph);
				}
			}
			
			// Both collections must be non-null because AddListOfItems reads Count, and an empty
			// one adds nothing.
			AddListOfItems(flowDoc, Properties.Resources.Cause, result.Causes);
			AddListOfItems(flowDoc, Properties.Resources.Solution, result.Solutions);

			// InfoText is set once at the end, so bindings see only the finished document.
			SetValue(InfoTextPropertyKey, flowDoc);
		}

		[Conditional("DEBUG")]
		void AddLogInfoIfDebug(FlowDocument flowDoc, Result result)
		{
			var sb = new StringBuilder();
			result.WriteLoggingMessage(new StringWriter(sb, CultureInfo.InvariantCulture));

			var p = new Paragraph(new Run(sb.ToString()));
			flowDoc.Blocks.Add(p);
		}

		Inline GetResultLinkAsHyperlink(ResultLink helpResultLink)
		{
			var span = new Span();

			var hyperlink = new Hyperlink(new Run(helpResultLink.Text))
			    	{
						Cursor = Cursors.Hand,
					};
			hyperlink.MouseDown += new MouseButtonEventHandler(ResultLinkAction);

			span.Inlines.Add(hyperlink);

			return span;
		}

		void ResultLinkAction(object sender, MouseButtonEventArgs e)
		{
			// Reads the Result at click time, so the action belongs to whichever result is shown
			// then.
			Result.HelpResultLink.ResultAction();
		}
		
		Inline GetInlineWithHyperlinks(string text)
		{
			var urlFind = new Regex(@"(https?|ftp):\/\/[\w\-_]+(\.[\w\-_]+)+([\w\-\.,@?^=%&amp;:/~\+#]*[\w\-\@?^=%&amp;/~\+#])?");
            var result = new Span();

			var startIndex = 0;
			foreach (Match m in urlFind.Matches(text))
			{
				// current string -- need to add
				if (m.Index != startIndex)
				{
					var run = new Run(text.Substring(startIndex, m.Index - startIndex));
					result.Inlines.Add(run);
				}

				var targetName = text.Substring(m.Index, m.Length);
				var r = new Run(targetName);

				var h = new Hyperlink(r);
				h.Cursor = Cursors.Hand;
				h.TargetName = targetName;
				// The URL is kept in TargetName so the shared click handler knows what to open.
				h.MouseDown += new MouseButtonEventHandler(Link_MouseDown);

				startIndex = m.Index + m.Length;
				result.Inlines.Add(h);
			}

			// didn't finish the text string
			if (startIndex < text.Length)
			{
				var run = new Run(text.Substring(startIndex));
				result.Inlines.Add(run);
			}

			return result;
		}

		void AddListOfItems(FlowDocument flowDoc, string headerText, ICollection<string> list)
		{
			if (0 == list.Count)
			{
				return;
			}

			var p = new Paragraph(new Run(headerText)
			{
				FontSize = 12
			});
			// Zeroing the header's bottom margin and the list's top margin keeps the heading
			// directly above its items.
			p.Margin = new Thickness(p.Margin.Left, p.Margin.Top, p.Margin.Right, 0);
			flowDoc.Blocks.Add(p);

			var itemsList = new List();
			itemsList.Margin = new Thickness(itemsList.Margin.Left, 0, itemsList.Margin.Right, itemsList.Margin.Bottom);

			foreach (var item in list)
			{
				itemsList.ListItems.Add(new ListItem(new Paragraph(GetInlineWithHyperlinks(item))));
			}
			
			flowDoc.Blocks.Add(itemsList);
		}

		void SaveLog_MouseDown(object sender, MouseButtonEventArgs e)
		{
			try
			{
				// Ask user for a filepath to save the log
				// Save the file.

				string zipFileName;

				using (var saveFileDialog = new System.Windows.Forms.SaveFileDialog())
				{
					saveFileDialog.DefaultExt = "zip";
					saveFileDialog.Title = Properties.Resources.SaveLog;
					// The suggested file name puts the archive on the desktop under the localized
					// log file name.
					saveFileDialog.FileName = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Desktop) + @"\" + Properties.Resources.LogFileName + @".zip";
					saveFileDialog.Filter = Properties.Resources.LogFileFilter + @"|*.zip";

					// Returns without saving when the dialog, owned by the process main window, is
					// not confirmed with OK.
					if (saveFileDialog.ShowDialog(WinForms.Win32WindowWrapper.CurrentProcessWindow) != System.Windows.Forms.DialogResult.OK)
					{
						return;
					}

					zipFileName = saveFileDialog.FileName;
				}

				var logFile = new FileInfo(zipFileName);
				var directory = logFile.Directory;
				// Creates the chosen folder if it is missing so the archive can be written there.
				if (!directory.Exists)
				{
					directory.Create();
				}

				var logFilePaths = new List<string>();
				foreach (var file in new DirectoryInfo(Result.LogDirectory).GetFiles())
				{
					// Opening each file for reading keeps only the files that are readable now,
					// and any file whose open throws is left out of the archive.
					try
					{
						using (file.OpenRead())
						{
							logFilePaths.Add(file.FullName);
						}
					}
					catch
					{
						// we don't have permissions to read the file -- skip the insert
					}
				}

				// An existing file was confirmed for overwrite in the dialog, so it is replaced
				// before Create mode opens the archive.
				File.Delete(zipFileName);
				using (var archive = ZipFile.Open(zipFileName, ZipArchiveMode.Create))
				{
					archive.CreateFlatEntriesFromFiles(logFilePaths, CompressionLevel.Optimal);
				}
			}
			catch
			{
				// Any failure while choosing, collecting or zipping ends here with a single error
				// message box.
				System.Windows.Forms.MessageBox.Show(WinForms.Win32WindowWrapper.CurrentProcessWindow, Properties.Resources.ErrorSavingLog, string.Empty, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
			}
		}

		void Link_MouseDown(object sender, MouseButtonEventArgs e)
		{
			Process.Start(((Hyperlink)sender).TargetName);
			// Marking the event handled stops it from routing further once the link has been
			// passed on.
			e.Handled = true;
		}
	}
}
