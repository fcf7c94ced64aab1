using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Text;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;

using JALROTIX.PVcSettingsPackage.Languages.VM;
using JALROTIX.PVcSettingsPackage.Languages.DataGridView;

using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcGlobalDataService.Interfaces;

namespace JALROTIX.PVcSettingsPackage
{
	public class LanguagesEditor : UserControl, IVsSelectionEvents
	{
		Languages.VM.LanguagesVM m_LanguagesVM = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel m_MainPanel;
		private System.Windows.Forms.DataGridView m_LangGridView;
		private System.Windows.Forms.GroupBox m_LangSettingsGrpBox;
		private System.Windows.Forms.Button m_TerminalLangSetupButton;
		private System.Windows.Forms.Button m_ManageLangListButton;
		private System.Windows.Forms.ComboBox m_StartupLangCboBox;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;

		public LanguagesEditor()
		{
			InitializeComponent();
			IVsMonitorSelection ivsm = Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;
			if (ivsm != null)
			{
				uint cookieSelectionEvents;
				// Registers for shell selection events so that window and document frame switches
				// reach OnElementValueChanged.
				ivsm.AdviseSelectionEvents(this, out cookieSelectionEvents);
			}
		}

		public void InitializeEditor()
		{
			// Detach from the previous view model before replacing it, so its changes no longer
			// update this grid's headers.
			if (m_LanguagesVM != null)
			{
				m_LanguagesVM.PropertyChanged -= m_LanguagesVM_PropertyChanged;
			}

			m_LangGridView.DataSource = null;
			m_LangGridView.Columns.Clear();
			m_LangGridView.AllowUserToAddRows = false;
			m_LangGridView.AllowUserToDeleteRows = false;
			m_LangGridView.AutoGenerateColumns = false;
			m_LangGridView.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			m_LangGridView.AllowUserToResizeRows = false;

			// The handler is detached while the combo box is refilled. Otherwise clearing and
			// reselecting would write StartupAppLang back to the view model.
			m_StartupLangCboBox.SelectedIndexChanged -= m_StartupLangCboBox_SelectedIndexChanged;
			m_LanguagesVM = new LanguagesVM(null);
			// Sorted must be set before items are added, so that the list is ordered as it is
			// filled.
			m_StartupLangCboBox.Sorted = true;
			RefreshStartupLangCboBox();
			m_StartupLangCboBox.SelectedIndexChanged += m_StartupLangCboBox_SelectedIndexChanged;

			var idColumn = new DataGridViewTextBoxColumn();
			idColumn.Name = "Id";
			idColumn.HeaderText = PVcSettingsPkgStrRes.TextID;
			idColumn.ReadOnly = true;
			idColumn.DataPropertyName = "Id";
			idColumn.FillWeight = 10;
			idColumn.MinimumWidth = 80;
			idColumn.CellTemplate.Style.BackColor = Color.LightGray;
			idColumn.CellTemplate.Style.ForeColor = Color.DarkGray;
			m_LangGridView.Columns.Add(idColumn);

			var textLocTypeColumn = new DataGridViewTextBoxColumn();
			textLocTypeColumn.Name = "TextLocType";
			textLocTypeColumn.HeaderText = PVcSettingsPkgStrRes.Location;
			textLocTypeColumn.ReadOnly = true;
			textLocTypeColumn.DataPropertyName = "TextLocType";
			textLocTypeColumn.FillWeight = 10;
			textLocTypeColumn.MinimumWidth = 100;
			textLocTypeColumn.CellTemplate.Style.BackColor = Color.LightGray;
			textLocTypeColumn.CellTemplate.Style.ForeColor = Color.DarkGray;
			m_LangGridView.Columns.Add(textLocTypeColumn);

			var text1Column = new DataGridViewLanguageTextBoxColumn();
			text1Column.Name = "Text1";
			text1Column.HeaderText = "";
			// Text1 shows the default language and is read-only. Only Text2 takes edits.
			text1Column.ReadOnly = true;
			text1Column.DataPropertyName = "Text1";
			text1Column.FillWeight = 40;
			text1Column.MinimumWidth = 180;
			text1Column.HeaderText = new VMLanguage(m_LanguagesVM.Text1Lang).DisplayName;
			text1Column.VM = m_LanguagesVM;
			text1Column.CellTemplate.Style.BackColor = Color.LightGray;
			text1Column.CellTemplate.Style.ForeColor = Color.DarkGray;
			text1Column.IsVariableText = false;
			m_LangGridView.Columns.Add(text1Column);

			var globalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;
			var text2Column = new DataGridViewLanguageTextBoxColumn();

			text2Column.Name = "Text2";
			text2Column.HeaderText = "";
			text2Column.DataPropertyName = "Text2";
			text2Column.FillWeight = 40;
			text2Column.MinimumWidth = 180;
			text2Column.HeaderText = new VMLanguage(m_LanguagesVM.Text2Lang).DisplayName;
			text2Column.VM = m_LanguagesVM;
			// Only Text2 receives the global data service, since it is the editable column.
			text2Column.GlobalDataService = globalDataService;
			m_LangGridView.Columns.Add(text2Column);

			// The data source is bound only after all columns exist, because AutoGenerateColumns
			// is off and columns are matched by DataPropertyName.
			m_LangGridView.DataSource = m_LanguagesVM.TextList;
			// This is subscribed last so the header updates find both columns.
			m_LanguagesVM.PropertyChanged += m_LanguagesVM_PropertyChanged;

			var prjOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
			if (prjOrgService != null)
			{
				EventHandler<EventArgs> applicationClosedHandler = OnApplicationClosed;
				EventHandler<EventArgs> applicationSavedHandler = OnApplicationSaved;
				prjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, applicationClosedHandler);
				prjOrgService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, applicationSavedHandler);
			}
		}

		private void OnApplicationClosed(object sender, EventArgs args)
		{
			CleanupDirtyGridData();
		}

		private void OnApplicationSaved(object sender, EventArgs args)
		{
			CleanupDirtyGridData();
		}

		private void CleanupDirtyGridData()
		{
			// Cleanup because it is possible to change something in the "TerminalLanguages" List without committing from the Text2 column
			// In this case we will lose this changed if we leave the Application without committing, may lead to unexpected result!
			// After export / build this wouldn't happen because after this optin OnApplicationClosed would be called!
			// Note: IsCurrentCellDirty returns TRUE only if value has changed and the value isn't committed¨
			if (m_LangGridView.IsCurrentCellDirty)
			{
				// CancelEdit restores the committed value and EndEdit leaves edit mode. Together
				// they discard the uncommitted change rather than writing it.
				m_LangGridView.CancelEdit();
				m_LangGridView.EndEdit();
			}
		}

		void m_LanguagesVM_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (String.CompareOrdinal(e.PropertyName, "Text1Lang") == 0)
			{
				// The columns may not exist yet when the view model raises this event, so the
				// update is skipped.
				if (m_LangGridView.Columns["Text1"] == null) return;
				m_LangGridView.Columns["Text1"].HeaderText = new VMLanguage(m_LanguagesVM.Text1Lang).DisplayName;
			}
			else if (String.CompareOrdinal(e.PropertyName, "Text2Lang") == 0)
			{
				if (m_LangGridView.Columns["Text2"] == null) return;
				m_LangGridView.Columns["Text2"].HeaderText = new VMLanguage(m_LanguagesVM.Text2Lang).DisplayName;
			}
		}

		private void m_StartupLangCboBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The combo box holds only VMLanguage items from TerminalLanguageList, so the cast
			// matches what RefreshStartupLangCboBox put in.
			m_LanguagesVM.StartupAppLang = (VMLanguage)m_StartupLangCboBox.SelectedItem;
		}

		private void m_ManageLangListButton_Click(object sender, EventArgs e)
		{
			m_LanguagesVM.ManageLanguage();
			// Managing the language list can change the terminal languages, so the startup choices
			// are rebuilt.
			RefreshStartupLangCboBox();
		}

		private void RefreshStartupLangCboBox()
		{
			m_StartupLangCboBox.Items.Clear();
			m_StartupLangCboBox.Items.AddRange(m_LanguagesVM.TerminalLanguageList.ToArray());
			m_StartupLangCboBox.ValueMember = "LangId";
			m_StartupLangCboBox.DisplayMember = "DisplayName";
			// If the current startup language is not in the list, nothing is selected.
			m_StartupLangCboBox.SelectedItem = m_LanguagesVM.StartupAppLang;
		}

		private void m_TerminalLangSetupButton_Click(object sender, EventArgs e)
		{
			m_LanguagesVM.SetupTerminalLanguage();
		}

		#region Clipboard functions

		public bool CanCut()
		{
			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null)
			{
				return editingControl.SelectionLength > 0;
			}
			else
			{
				// No commit, need to delete content in Columm 3 or content for all languages, only if all are in column3!!!
				return IsLangGridViewSelectedCellsAllInText2Column();
			}
		}

		public bool CanCopy()
		{
			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null)
			{
				return editingControl.SelectionLength > 0;
			}
			else
			{
				return m_LangGridView.SelectedCells.Count > 0;
			}
		}

		public bool CanPaste()
		{
			bool containsSingleLineText = false;
			bool haveClipboardText = false;
			try
			{
				if (Clipboard.ContainsData (DataFormats.UnicodeText))
				{
					String textInClipboard = Clipboard.GetData (DataFormats.UnicodeText) as String;
					// Set to true if data in Clipboard is available and text can be pasted in one column only
					if (textInClipboard != null)
					{
						haveClipboardText = true;
						// A tab means the text spans several columns. Outside an edit, only
						// single-column text may be pasted into Text2.
						containsSingleLineText = !textInClipboard.Contains ('\t');
					}
				}
			}
			catch (Exception)
			{
				// Can happen if Clipboard is used by an other application => Never include PVcSettings in Exception! Silently eat exception
			}
			// While a cell is being edited, any clipboard text can go into its text box. Otherwise
			// the selection must lie wholly in Text2.
			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null && haveClipboardText)
			{
				return true;
			}
			else
			{
				return IsLangGridViewSelectedCellsAllInText2Column() && containsSingleLineText;
			}
		}

		public void Cut()
		{
			// Outside an edit, a cut is allowed only when every selected cell is in Text2, the
			// only writable column.
			if (!CanCut())
				return;

			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null)
			{
				editingControl.Cut();
			}
			else
			{
				// No commit, need to delete content in Columm 3 or content for all languages, only if all are in column3!!!
				// It works for all selected Cells, but all selected Cells must be in Colum3 (pre-Checked in CanCut()
				// This operation row one column only, because commit is difficult and all Cell are in one Column only!
				CopySelectedCellsToClipboard();
				// The text is copied to the clipboard first, and only then are the selected cells
				// emptied.
				for (int i = 0; i < m_LangGridView.SelectedCells.Count; i++)
				{
					m_LangGridView.SelectedCells[i].Value = string.Empty;
				}
			}
		}

		public void Copy()
		{
			if (!CanCopy())
				return;

			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null)
			{
				editingControl.Copy();
			}
			else
			{
				CopySelectedCellsToClipboard();
			}
		}

		public void Paste()
		{
			if (!CanPaste())
				return;

			var editingControl = m_LangGridView.EditingControl as TextBox;
			if (editingControl != null)
			{
				editingControl.Paste();
			}
			else
			{
				// It works for all selected Cells, but all selected Cells must be in Colum3 (pre-Checked in CanPaste()!
				string textInClipboard = string.Empty;
				List<string> textList = null;
				try
				{
					if (Clipboard.ContainsData(DataFormats.UnicodeText))
					{
						// Get string from clipboard
						textInClipboard = Clipboard.GetData(DataFormats.UnicodeText) as String;
					}
				}
				catch (Exception)
				{
					// can happen if Clipboard is used by an other application => Never include PVcSettings in Exception! Silently eat exception
				}

				// Parse all lines in string into a list of strings
				if (textInClipboard != null)
					SplitTextToList(textInClipboard, out textList);

				if (textList != null)
				{
					int i = 0;
					// Cells are ordered by row only, so line i of the clipboard goes to the i-th
					// selected row from the top. Extra lines or extra cells are ignored: 3 lines
					// onto 2 selected cells fill only the first two.
					var cells = m_LangGridView.SelectedCells.OfType<DataGridViewCell>().OrderBy(x => x.RowIndex).ToArray();
					// The loop stops at the shorter of the line list and the selection.
					for (; i < textList.Count && i < m_LangGridView.SelectedCells.Count; i++)
					{
						cells.ElementAt(i).Value = textList[i];
					}
				}
			}
		}

		private void CopySelectedCellsToClipboard()
		{
			// Ordered List ordering Rows First => Column
			// New Line when next Item from RowIndex is different and ignore first Item if Column!=0
			var cells = m_LangGridView.SelectedCells.OfType<DataGridViewCell>().OrderBy(x => x.RowIndex).ThenBy(x => x.ColumnIndex).ToArray();
			// Needs at least one selected cell. CanCut and CanCopy guarantee this before Cut and
			// Copy call here.
			var rowIndex = cells.ElementAt(0).RowIndex;
			// The first cell written gets no tab in front of it. Every later cell on the same row
			// gets one, and a row change writes a line break instead.
			bool isOneColumnSelected = true;
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < m_LangGridView.SelectedCells.Count; i++)
			{
				// Create new Line or Column
				if (cells.ElementAt(i).RowIndex != rowIndex)
				{
					sb.Append("\r\n");
					rowIndex = cells.ElementAt(i).RowIndex;
				}
				else if (isOneColumnSelected)
				{
					isOneColumnSelected = false;
				}
				else
				{
					sb.Append("\t");
				}

				// Set Value
				object var = cells.ElementAt(i).FormattedValue;
				if (var != null)
				{
					var text = var.ToString();
					// Each value is quoted and its quotes are doubled, so tabs, quotes and line
					// breaks inside a text survive the round trip through SplitTextToList.
					// Example: rows 0 and 1 holding x and y give "x"\r\n"y".
					sb.Append("\"");
					text = text.Replace("\"", "\"\"");
					// Set Row Delimiter!!! => LF + CarriageReturn
					text = text.Replace("\n", "\r\n");
					sb.Append(text);
				}
				// A null value still gets a quote here, but no opening quote.
				sb.Append("\"");
			}

			try
			{
				// Put it in the clipboard!!!
				Clipboard.SetText(sb.ToString(), TextDataFormat.UnicodeText);
			}
			catch (Exception)
			{
				// can happen if Clipboard is used by an other application => Never include PVcSettings in Exception! Silently eat exception
			}
		}

		/// <summary>
		/// Parse clipboard string and create a list of strings !!!
		/// Will NOT work if the string contains TAB!
		/// </summary>
		/// <param name="text">Text to parse</param>
		/// <param name="textList">List of strings for each line in the text</param>
		private void SplitTextToList(string text, out List<string> textList)
		{
			// Used to split strings for representing a row within a string
			textList = new List<string>();
			const char LF = '\n';

			if (text == null || text.Length == 0)
				return;

			// If text the string contains a TAB (tabstop) we asume a string (row) cannot be used!
			if (text.Contains('\t'))
				return;

			// Following DataFormat for each line
			StringBuilder sb = new StringBuilder();
			int i = 0;
			bool insideString = false;
			// Parses the format written by CopySelectedCellsToClipboard. Quotes open and close a
			// value, a doubled quote inside one yields a single quote, and '\r' outside quotes is
			// dropped. Example: "a""b"\r\n"c" gives ["a\"b", "c"].
			int length = text.Length;
			while (i < length)
			{
				char ch = text[i];

				// Analyze character by character => when we process a "\"" (starting a new string)
				// we need to search for the end of the string before we can process the other chars other than "\n"
				if (insideString)
				{
					// Check for ending "\""
					if (ch == '"')
					{
						// check if next character is a "\""
						if (i + 1 > length - 1)
							break;
						char nextCh = text[i + 1];
						if (nextCh == '"')
						{
							sb.Append(ch);
							i++;
						}
						else
						{
							// Ends string
							insideString = false;
						}
					}
					else
					{
						// Inside quotes a '\n' is kept, so a multi-line value stays one list
						// entry.
						sb.Append(ch);
					}
				}
				else if (ch == '"')
				{
					// Startstring
					insideString = true;
				}
				else if (ch != '\r')
				{
					// If LF is found add current string to textlist and start a new stringbuilder string!!!
					if (ch == LF)
					{
						// Add a new line
						textList.Add(sb.ToString());
						// Reset StringBuilder
						sb.Remove(0, sb.Length);
					}
					else
					{
						sb.Append(ch);
					}
				}
				i++;
			}

			// process remaining string part wich must not be followed by a LF
			if (sb.Length > 0)
			{
				// Add last line
				textList.Add(sb.ToString());
			}
		}

		/// <summary>
		/// check if grid selected cells are all in text2 columns (index 3)
		/// </summary>
		/// <returns>true: yes, false: no</returns>
		private bool IsLangGridViewSelectedCellsAllInText2Column()
		{
			// An empty selection returns false.
			bool retVal = m_LangGridView.SelectedCells.Count > 0;
			foreach (DataGridViewCell selCell in m_LangGridView.SelectedCells)
			{
				// Index 3 is the Text2 column, because it is the fourth column added in
				// InitializeEditor. Reordering those adds changes this check.
				if (selCell.ColumnIndex != 3)
				{
					retVal = false;
					break;
				}
			}
			return retVal;
		}

		#endregion

		#region IVsSelectionEvents Members

		public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
		{
			// 0 is S_OK. These events need no action.
			return 0;
		}

		public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
		{
			// The list is refreshed only when the newly active frame's view is a
			// SettingsToolWindow.
			if (elementid == ((uint)VSConstants.VSSELELEMID.SEID_WindowFrame) || elementid == ((uint)VSConstants.VSSELELEMID.SEID_DocumentFrame))
			{
				IVsWindowFrame Frame = varValueNew as IVsWindowFrame;
				if (Frame != null)
				{
					Object var;
					int hr = Frame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out var);
					// If the view cannot be read, the event is ignored but still reported as
					// handled.
					if (ErrorHandler.Failed(hr))
						return 0;
					SettingsToolWindow wnd = var as SettingsToolWindow;
					if (wnd != null)
					{
						// After calling this method the property of the grid will be reset to their inital value !!!!
						// Don't know why!!! Same behaviour on Form::ResumLayout(), they are called after auto initialization!
						this.SuspendLayout();
						if (m_LanguagesVM!=null)
						{
							m_LanguagesVM.RefreshTextList();
						}
						this.ResumeLayout();
					}
				}
			}
			return 0;
		}

		public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTorvodexOld, ISelectionContainer pScOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTorvodexNew, ISelectionContainer pScNew)
		{
			return 0;
		}

		#endregion

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LanguagesEditor));
			this.m_MainPanel = new System.Windows.Forms.Panel();
			this.m_LangGridView = new System.Windows.Forms.DataGridView();
			this.m_LangSettingsGrpBox = new System.Windows.Forms.GroupBox();
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.m_StartupLangCboBox = new System.Windows.Forms.ComboBox();
			this.label1 = new System.Windows.Forms.Label();
			this.m_ManageLangListButton = new System.Windows.Forms.Button();
			this.m_TerminalLangSetupButton = new System.Windows.Forms.Button();
			this.m_MainPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.m_LangGridView)).BeginInit();
			this.m_LangSettingsGrpBox.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// m_MainPanel
			// 
			this.m_MainPanel.Controls.Add(this.m_LangGridView);
			this.m_MainPanel.Controls.Add(this.m_LangSettingsGrpBox);
			resources.ApplyResources(this.m_MainPanel, "m_MainPanel");
			this.m_MainPanel.Name = "m_MainPanel";
			// 
			// m_LangGridView
			// 
			resources.ApplyResources(this.m_LangGridView, "m_LangGridView");
			this.m_LangGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.Disable;
			this.m_LangGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.m_LangGridView.Name = "m_LangGridView";
			this.m_LangGridView.RowTemplate.Height = 24;
			// 
			// m_LangSettingsGrpBox
			// 
			resources.ApplyResources(this.m_LangSettingsGrpBox, "m_LangSettingsGrpBox");
			this.m_LangSettingsGrpBox.Controls.Add(this.tableLayoutPanel1);
			this.m_LangSettingsGrpBox.Name = "m_LangSettingsGrpBox";
			this.m_LangSettingsGrpBox.TabStop = false;
			// 
			// tableLayoutPanel1
			// 
			resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.m_StartupLangCboBox, 1, 0);
			this.tableLayoutPanel1.Controls.Add(this.label1, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_ManageLangListButton, 3, 0);
			this.tableLayoutPanel1.Controls.Add(this.m_TerminalLangSetupButton, 4, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			// 
			// m_StartupLangCboBox
			// 
			resources.ApplyResources(this.m_StartupLangCboBox, "m_StartupLangCboBox");
			this.m_StartupLangCboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.m_StartupLangCboBox.FormattingEnabled = true;
			this.m_StartupLangCboBox.MaximumSize = new System.Drawing.Size(260, 0);
			this.m_StartupLangCboBox.Name = "m_StartupLangCboBox";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// m_ManageLangListButton
			// 
			resources.ApplyResources(this.m_ManageLangListButton, "m_ManageLangListButton");
			this.m_ManageLangListButton.Name = "m_ManageLangListButton";
			this.m_ManageLangListButton.UseVisualStyleBackColor = true;
			this.m_ManageLangListButton.Click += new System.EventHandler(this.m_ManageLangListButton_Click);
			// 
			// m_TerminalLangSetupButton
			// 
			resources.ApplyResources(this.m_TerminalLangSetupButton, "m_TerminalLangSetupButton");
			this.m_TerminalLangSetupButton.Name = "m_TerminalLangSetupButton";
			this.m_TerminalLangSetupButton.UseVisualStyleBackColor = true;
			this.m_TerminalLangSetupButton.Click += new System.EventHandler(this.m_TerminalLangSetupButton_Click);
			// 
			// LanguagesEditor
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.Transparent;
			this.Controls.Add(this.m_MainPanel);
			this.MinimumSize = new System.Drawing.Size(800, 500);
			this.Name = "LanguagesEditor";
			this.m_MainPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.m_LangGridView)).EndInit();
			this.m_LangSettingsGrpBox.ResumeLayout(false);
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion
	}
}
