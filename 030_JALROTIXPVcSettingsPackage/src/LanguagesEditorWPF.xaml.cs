/*
 * Shows an application's language texts in a WinForms DataGridView hosted inside a WPF control,
 * backed by a LanguagesVM. The grid is bound to the VM's TextList, and the VM's PropertyChanged
 * updates the column headers. The startup-language combo box writes back to the VM. Cut, copy and
 * paste work on the editing text box when a cell is being edited; otherwise they work on whole
 * selected cells as quoted, tab- and CRLF-separated text. Shell selection events reload the text
 * list when a SettingsToolWindow frame becomes active. A WinForms container class hosts a
 * SettingsHomePageWPF in an ElementHost and forwards editing, enabling and data calls to it,
 * skipping them once it has been disposed.
 */
using JALROTIX.CommonLibrary.Runtime.ApplicationManager;
using JALROTIX.PVcFileTransferLibrary;
using JALROTIX.PVcGlobalDataService.Interfaces;
using JALROTIX.PVcPrjOrgPackage.Interfaces;
using JALROTIX.PVcReportViewerLibrary;
using JALROTIX.PVcSettingsPackage.Languages.DataGridView;
using JALROTIX.PVcSettingsPackage.Languages.VM;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.VisualStudio.Shell;
using Microsoft.VisualStudio.Shell.Interop;
using System.Diagnostics;
using System.ComponentModel.Design;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.OLE.Interop;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Windows.Interop;
using System.ComponentModel;
using TextBox = System.Windows.Forms.TextBox;
using Clipboard = System.Windows.Forms.Clipboard;
using DataFormats = System.Windows.Forms.DataFormats;
using TextDataFormat = System.Windows.Forms.TextDataFormat;

namespace JALROTIX.PVcSettingsPackage
{
    /// <summary>
    /// Interaction logic for LanguagesEditorWPF.xaml
    /// </summary>
    public partial class LanguagesEditorWPF : System.Windows.Controls.UserControl,
        IVsSelectionEvents
    {
        #region Constructor/Documents events
        /// <summary>
        /// The view model behind the grid, the column headers and the startup combo box. Each
        /// InitializeEditor call replaces it, so the grid's DataSource, both language columns' VM
        /// property and the combo items all come from the instance created last.
        /// </summary>
        private LanguagesVM m_LanguagesVM;

        public LanguagesEditorWPF()
            : base()
        {
            // Must run first, because InitializeEditor below uses m_LangGridView,
            // m_StartupLangCboBox and the buttons that the XAML creates.
            InitializeComponent();

            // Set up selection listening
            IVsMonitorSelection monitorSelection =
                Package.GetGlobalService(typeof(SVsShellMonitorSelection)) as IVsMonitorSelection;

            // Without the shell selection service no IVsSelectionEvents arrive, so
            // OnElementValueChanged never reloads the text list on frame activation.
            if (monitorSelection != null)
            {
                uint pdwCookie;
                // Registers this control as the selection event sink; the returned cookie is only
                // held in this local.
                monitorSelection.AdviseSelectionEvents(this, out pdwCookie);
            }

            // Builds the view model and grid once at construction; the method is public and can be
            // called again to rebuild everything.
            InitializeEditor();

        }


        public void InitializeEditor()
        {
            // Detaching from the previous view model keeps it from changing headers after it has
            // been replaced below.
            if (m_LanguagesVM != null)
            {
                m_LanguagesVM.PropertyChanged -= m_LanguagesVM_PropertyChanged;
            }

            // Unbinding before clearing the columns drops the link to the old TextList before the
            // columns are rebuilt for the new view model.
            m_LangGridView.DataSource = null;
            m_LangGridView.Columns.Clear();

            m_LangGridView.AllowUserToAddRows = false;
            m_LangGridView.AllowUserToDeleteRows = false;
            // Only the four columns added below appear, and other code relies on their positions:
            // index 3 is Text2 for the paste and cut checks, and indexes 0 to 3 are resized in
            // HostGrid_SizeChanged.
            m_LangGridView.AutoGenerateColumns = false;
            m_LangGridView.AllowUserToResizeRows = false;
            m_LangGridView.AllowUserToResizeColumns = true;

            // unregister event to avoid crash
            m_StartupLangCboBox.SelectionChanged -= new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);

            // init VM.
            m_LanguagesVM = new LanguagesVM(null);

            // refresh startup application language combcobox
            RefreshStartupLangCboBox();

            // restore event
            m_StartupLangCboBox.SelectionChanged += new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);

            // Column[0] : read only
            System.Windows.Forms.DataGridViewTextBoxColumn id = new System.Windows.Forms.DataGridViewTextBoxColumn();
            // Name is the key for Columns["..."] lookups, and DataPropertyName is the property
            // read from each TextList item.
            id.Name = "Id";
            id.HeaderText = PVcSettingsPkgStrRes.TextID;
            id.ReadOnly = true;
            id.DataPropertyName = "Id";
            // The grey cell style marks the read-only columns; Text2 keeps the default style
            // because it is the one editable column.
            id.CellTemplate.Style.BackColor = Color.LightGray;
            id.CellTemplate.Style.ForeColor = Color.DarkGray;
            m_LangGridView.Columns.Add(id);

            // Column[1] : read only
            System.Windows.Forms.DataGridViewTextBoxColumn textLocation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            textLocation.Name = "TextLocType";
            textLocation.HeaderText = PVcSettingsPkgStrRes.Location;
            textLocation.ReadOnly = true;
            textLocation.DataPropertyName = "TextLocType";
            textLocation.CellTemplate.Style.BackColor = Color.LightGray;
            textLocation.CellTemplate.Style.ForeColor = Color.DarkGray;
            m_LangGridView.Columns.Add(textLocation);

            // Column[2] : read only
            DataGridViewLanguageTextBoxColumn text1Column = new DataGridViewLanguageTextBoxColumn();
            // "Text1" is the lookup key that m_LanguagesVM_PropertyChanged uses to rename this
            // header when Text1Lang changes.
            text1Column.Name = "Text1";
            text1Column.HeaderText = "";

            text1Column.ReadOnly = true;
            text1Column.DataPropertyName = "Text1";
            // Replaces the empty header set above with the display name of the view model's
            // current Text1Lang.
            text1Column.HeaderText = new VMLanguage(m_LanguagesVM.Text1Lang).DisplayName;
            text1Column.VM = m_LanguagesVM;
            text1Column.CellTemplate.Style.BackColor = Color.LightGray;
            text1Column.CellTemplate.Style.ForeColor = Color.DarkGray;
            // Only this column sets IsVariableText; the Text2 column leaves it untouched.
            text1Column.IsVariableText = false;

            m_LangGridView.Columns.Add(text1Column);

            // Column[3] : editable.
            IPVcGlobalDataService globalDataService = Package.GetGlobalService(typeof(SPVcGlobalDataService)) as IPVcGlobalDataService;

            // Unlike the others, this column is not set read-only, so it is where users type
            // translations.
            DataGridViewLanguageTextBoxColumn text2Column = new DataGridViewLanguageTextBoxColumn();
            text2Column.Name = "Text2";
            text2Column.HeaderText = "";

            text2Column.DataPropertyName = "Text2";
            text2Column.HeaderText = new VMLanguage(m_LanguagesVM.Text2Lang).DisplayName;
            text2Column.VM = m_LanguagesVM;
            text2Column.GlobalDataService = globalDataService;

            // Added fourth, this column has index 3, which
            // IsLangGridViewSelectedCellsAllInText2Column checks for.
            m_LangGridView.Columns.Add(text2Column);

            // bind DGV with language VM
            m_LangGridView.DataSource = m_LanguagesVM.TextList;

            // Register for language change.
            m_LanguagesVM.PropertyChanged += m_LanguagesVM_PropertyChanged;

            // Export and import start hidden and become visible only when the current
            // application's platform series is PV800; they stay hidden if the project organizer
            // service is missing.
            mExportLangListButton.Visibility = Visibility.Hidden;
            mImportLangListButton.Visibility = Visibility.Hidden;

            // Register for project open/close.
            IPVcPrjOrgService projectOrganizerService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (projectOrganizerService != null)
            {
                // Closing or saving an application drops any half-typed cell edit through
                // CleanupDirtyGridData.
                EventHandler<EventArgs> closedEventDelegate = new EventHandler<EventArgs>(OnApplicationClosed);
                EventHandler<EventArgs> savedEventDelegate = new EventHandler<EventArgs>(OnApplicationSaved);

                projectOrganizerService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationClosed, closedEventDelegate);
                projectOrganizerService.SubscribePVcProjectOrganizerEvent(PVcProjectOrganizerEventType.PVcApplicationSaved, savedEventDelegate);

                PVcApplication applicationInfo = projectOrganizerService.GetCurrentApplicationInfo();
                if (applicationInfo.Platform.Series == JALROTIX.CommonLibrary.Runtime.SystemInfo.PlatformSeriesEnum.PV800)
                {
                    mExportLangListButton.Visibility = Visibility.Visible;
                    mImportLangListButton.Visibility = Visibility.Visible;
                }
            }
        }

        // Handle application closed event.
        private void OnApplicationClosed(object sender, EventArgs args)
        {
            // Discards an uncommitted edit in the current cell when the application closes.
            CleanupDirtyGridData();
        }

        // Handle application saved event.
        private void OnApplicationSaved(object sender, EventArgs args)
        {
            // Discards an uncommitted edit in the current cell when the application is saved.
            CleanupDirtyGridData();
        }

        // Clean dirty data in grid view.
        private void CleanupDirtyGridData()
        {
            // Acts only while the current cell holds uncommitted text. CancelEdit restores the
            // cell's original value, then EndEdit leaves edit mode, so the discarded text is never
            // pushed to the bound item.
            if (m_LangGridView.IsCurrentCellDirty == true)
            {
                m_LangGridView.CancelEdit();
                m_LangGridView.EndEdit();
            }
        }


        /// <summary>
        /// Handle language changed event from view model.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_LanguagesVM_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only the two language properties change the grid, and only their headers; all other
            // property names are ignored.
            switch (e.PropertyName)
            {
                case "Text1Lang":
                    // Guards against a missing column, because the lookup by name returns null
                    // when no column has that name.
                    if (m_LangGridView.Columns["Text1"] != null)
                    {
                        m_LangGridView.Columns["Text1"].HeaderText = new VMLanguage(m_LanguagesVM.Text1Lang).DisplayName;
                    }
                    break;
                case "Text2Lang":
                    if (m_LangGridView.Columns["Text2"] != null)
                    {
                        m_LangGridView.Columns["Text2"].HeaderText = new VMLanguage(m_LanguagesVM.Text2Lang).DisplayName;
                    }
                    break;
            }
        }


        /// <summary>
        /// Handle startup application language changed event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_StartupLangCboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The cast works because RefreshStartupLangCboBox fills Items with VMLanguage objects.
            m_LanguagesVM.StartupAppLang = (VMLanguage)m_StartupLangCboBox.SelectedItem;
        }

        private void m_ManageLangListButton_Click(object sender, EventArgs e)
        {
            // Managing languages can change the terminal language list, so the combo box is
            // rebuilt. The handler is detached while the items are cleared and reselected so the
            // temporary change is not written into StartupAppLang.
            m_LanguagesVM.ManageLanguage();

            // refresh startup application language combcobox
            m_StartupLangCboBox.SelectionChanged -= new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);
            RefreshStartupLangCboBox();
            m_StartupLangCboBox.SelectionChanged += new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);
        }

        /// <summary>
        /// refresh startup language list
        /// </summary>
        private void RefreshStartupLangCboBox()
        {
            // Rebuilds the combo from TerminalLanguageList and reselects the entry whose LangId
            // equals the view model's StartupAppLang.LangId. If no entry matches, nothing is
            // selected. StartupAppLang must not be null here.
            m_StartupLangCboBox.Items.Clear();
            foreach (VMLanguage lang in m_LanguagesVM.TerminalLanguageList)
            {
                m_StartupLangCboBox.Items.Add(lang);
            }
            // The items are VMLanguage objects, so these paths tell the combo which properties to
            // use as its value and its shown text.
            m_StartupLangCboBox.SelectedValuePath = "LangId";
            m_StartupLangCboBox.DisplayMemberPath = "DisplayName";
            foreach (VMLanguage lang in m_StartupLangCboBox.Items)
            {
                // Matching by LangId rather than by reference finds the entry even when
                // StartupAppLang is a different VMLanguage object from the list item.
                if (lang.LangId == m_LanguagesVM.StartupAppLang.LangId)
                {
                    m_StartupLangCboBox.SelectedItem = lang;
                    break;
                }
            }
        }

        private void m_TerminalLangSetupButton_Click(object sender, EventArgs e)
        {   
            m_LanguagesVM.SetupTerminalLanguage();
        }

        private void HostGrid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Sizes the host and grid to the surrounding WPF grid and splits the width 1:1:2:2
            // across the four columns. The casts truncate, and the method needs all four columns
            // from InitializeEditor to exist.
            windowsFormsHost1.Width = HostGrid.ActualWidth - 5;
            m_LangGridView.Width = (int)HostGrid.ActualWidth - 5;
            // For a HostGrid width of 905, the host is 900 wide, columns 0 and 1 get 900/6-6 = 144
            // and columns 2 and 3 get 1800/6-23 = 277, which leaves 58 pixels for the row header
            // and scroll bar.
            m_LangGridView.Columns[0].Width = m_LangGridView.Columns[1].Width = ((int)windowsFormsHost1.Width / 6) - 6;
            m_LangGridView.Columns[2].Width = m_LangGridView.Columns[3].Width = ((int)windowsFormsHost1.Width * 2 / 6) - 23;

            windowsFormsHost1.Height = (int)HostGrid.ActualHeight - 1;
            m_LangGridView.Height = (int)HostGrid.ActualHeight - 1;
        }

        /// <summary>
        /// While a cell is being edited in a WinForms TextBox, cutting depends only on text being
        /// selected in that box. Otherwise every selected cell must be in the editable Text2
        /// column, because cutting clears the cells.
        /// </summary>
        public bool CanCut()
        {
            TextBox txtBox = m_LangGridView.EditingControl as TextBox;
            if (txtBox != null)
            {
                return txtBox.SelectionLength > 0;
            }

            return IsLangGridViewSelectedCellsAllInText2Column();
        }

        /// <summary>
        /// In cell mode, copies the selection with the same format as Copy and then sets every
        /// selected cell to an empty string. Exceptions are traced and swallowed, so a failure
        /// partway through can leave only some cells cleared.
        /// </summary>
        public void Cut()
        {
            try
            {
                if (!CanCut())
                {
                    return;
                }

                // Edit mode takes priority: the text box handles the cut itself and the grid cells
                // are left alone.
                TextBox txtBox = m_LangGridView.EditingControl as TextBox;
                if (txtBox != null)
                {
                    txtBox.Cut();
                    return;
                }

                CopySelectedCellsToClipboard();

                // Clearly selectde cells' valuesl
                for (int i = 0; i < m_LangGridView.SelectedCells.Count; i++)
                {
                    m_LangGridView.SelectedCells[i].Value = string.Empty;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Cut Method: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike cut and paste, copying is allowed from any column, including the read-only ones,
        /// as long as at least one cell is selected.
        /// </summary>
        public bool CanCopy()
        {
            TextBox txtBox = m_LangGridView.EditingControl as TextBox;
            if (txtBox != null)
            {
                return txtBox.SelectionLength > 0;
            }

            return (m_LangGridView.SelectedCells.Count > 0);
        }

        public void Copy()
        {
            try
            {
                if (!CanCopy())
                {
                    return;
                }

                // textBox mode
                TextBox txtBox = m_LangGridView.EditingControl as TextBox;
                if (txtBox != null)
                {
                    txtBox.Copy();
                    return;
                }

                CopySelectedCellsToClipboard();
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Copy Method: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Paste is allowed in two cases: in edit mode when the clipboard holds any Unicode text,
        /// or in cell mode when every selected cell is in Text2 and the text has no tab.
        /// </summary>
        public bool CanPaste()
        {
            #region check if clipboard obj can be pasted as one cell value
            bool canPasteToOneCell = false;
            bool clipboardContainsTextData = false;
            // Clipboard access can throw, for example when the clipboard is in use; a failure is
            // only traced, and both flags stay false, so nothing can be pasted.
            try
            {
                if (Clipboard.ContainsData(DataFormats.UnicodeText))
                {
                    string unicodeText = Clipboard.GetData(DataFormats.UnicodeText) as string;
                    if (unicodeText != null)
                    {
                        clipboardContainsTextData = true;
                        // A tab means the text spans several columns and cannot fill one column.
                        // For example, "a\tb" is rejected, while "a\r\nb" is accepted as two rows.
                        canPasteToOneCell = !unicodeText.Contains('\t');
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("CanPaste Method: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
            #endregion

            // textBox mode
            TextBox txtBox = m_LangGridView.EditingControl as TextBox;
            // In edit mode, tabs are allowed because the text box takes the text as it is.
            if (txtBox != null && clipboardContainsTextData)
            {
                return true;
            }

            return (IsLangGridViewSelectedCellsAllInText2Column() && canPasteToOneCell);
        }

        /// <summary>
        /// Re-checks CanPaste, then either lets the editing text box paste or splits the clipboard
        /// text into one value per row and writes those values into the selected Text2 cells.
        /// </summary>
        public void Paste()
        {
            try
            {
                if (!CanPaste())
                {
                    return;
                }

                // textBox mode
                TextBox txtBox = m_LangGridView.EditingControl as TextBox;
                if (txtBox != null)
                {
                    txtBox.Paste();
                    return;
                }

                string unicodeText = string.Empty;
                List<string> textList = null;
                // A clipboard read failure here is ignored. unicodeText stays empty,
                // SplitTextToList returns an empty list, and nothing is written.
                try
                {
                    if (Clipboard.ContainsData(DataFormats.UnicodeText))
                    {
                        unicodeText = Clipboard.GetData(DataFormats.UnicodeText) as string;
                    }
                }
                catch (Exception)
                {
                }

                // GetData returning a non-string gives null, which leaves textList null and skips
                // the paste.
                if (unicodeText != null)
                {
                    SplitTextToList(unicodeText, out textList);
                }

                // Paste text to selected cells.
                if (textList != null)
                {

                    int i = 0;
                    // Sorting by row lets the values go top-down whatever order the cells were
                    // selected in. Only row order matters, because CanPaste confirmed that all the
                    // cells are in column 3.
                    List<DataGridViewCell> selectedCells = m_LangGridView.SelectedCells.OfType<DataGridViewCell>().OrderBy((x) => x.RowIndex).ToList();
                    // Stops at the shorter of the two counts. Three lines into two cells fill only
                    // the two top cells, and one line into three cells fills only the topmost
                    // cell.
                    for (; i < textList.Count && i < m_LangGridView.SelectedCells.Count; i++)
                    {
                        selectedCells.ElementAt(i).Value = textList[i];
                    }
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Paste Method: " + ex.Message);
                Trace.WriteLine(ex.StackTrace);
            }
        }

        /// <summary>
        /// Copy Cells' values to clipboard.
        /// </summary>
        private void CopySelectedCellsToClipboard()
        {
            // Ordered by row index first, then column index
            List<DataGridViewCell> selectedCells = m_LangGridView.SelectedCells.OfType<DataGridViewCell>().OrderBy((x) => x.RowIndex).ThenBy((x) => x.ColumnIndex).ToList();

            // ElementAt(0) needs at least one selected cell. Both callers pass only after CanCopy
            // or CanCut has confirmed a non-empty selection.
            int currentRowIndex = selectedCells.ElementAt(0).RowIndex;

            // Builds CSV-like text: cells in a row are joined by tabs, and rows are joined by a
            // single CRLF no matter how many rows lie between them. For example, row 0 holding Hi
            // and Say "x" followed by row 1 holding ok gives "Hi"\t"Say ""x"""\r\n"ok".
            bool isFirst = true;
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < m_LangGridView.SelectedCells.Count; i++)
            {
                // A new row gets a CRLF instead of a tab, so its first cell is never preceded by a
                // tab.
                if (selectedCells.ElementAt(i).RowIndex != currentRowIndex)
                {
                    sb.Append("\r\n");
                    currentRowIndex = selectedCells.ElementAt(i).RowIndex;
                }
                else
                {
                    if (isFirst)
                    {
                        isFirst = false;
                    }
                    else
                    {
                        sb.Append("\t");
                    }
                }

                // FormattedValue is used, so the clipboard gets the text as the grid shows it.
                object o = selectedCells.ElementAt(i).FormattedValue;

                if (o != null)
                {
                    string text = o.ToString();

                    sb.Append("\"");

                    // Replace " to "" to refer CVS standard.
                    text = text.Replace("\"", "\"\"");

                    // If changed to \r\n in cell value,changed it back to \n in clipboard.
                    text = text.Replace("\n", "\r\n");

                    sb.Append(text);
                }
                sb.Append("\"");
            }

            // A failure to set the clipboard is ignored silently, and the clipboard keeps its old
            // content.
            try
            {
                Clipboard.SetText(sb.ToString(), TextDataFormat.UnicodeText);
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// split one text into lists of text with
        /// format : "A","b","c" : 1,"2" 
        ///                A        b      c
        ///                1       2      
        /// </summary>
        /// <param name="text"></param>
        /// <param name="textList"></param>
        private void SplitTextToList(string text, out List<string> textList)
        {
            // Turns clipboard text into one value per line for a single-column paste. Outside
            // quotes, a quote opens a quoted part, CR is dropped and LF ends the value. Inside
            // quotes, a doubled quote gives a literal quote, a single quote closes the part, and
            // newlines stay in the value. For example, "a""b"\r\n"c\nd" yields a"b and then c\nd.
            textList = new List<string>();

            if (string.IsNullOrEmpty(text))
            {
                return;
            }

            // Any tab means multi-column data, which cannot be pasted, so an empty list is
            // returned, just as for null or empty text.
            if (text.Contains('\t'))
            {
                return;
            }

            StringBuilder result = new StringBuilder();
            bool insideQuotes = false;
            int count = text.Length;

            for (int i = 0; i < count; i++)
            {
                char currentCharacter = text[i];

                if (insideQuotes)
                {

                    if (currentCharacter == '"')
                    {
                        // peek next if close quote or a double quote
                        int away = i + 1;
                        // A quote at the very end of the text ends parsing, and the value built so
                        // far is added after the loop.
                        if (away > count - 1)
                        {
                            break;
                        }
                        
                        char next = text[away];
                        if (next == '"')
                        {
                            result.Append('"');
                            // Skips the second quote of the pair so it is not read as a closing
                            // quote.
                            i++;
                        }
                        else
                        {
                            insideQuotes = false;
                        }
                    }
                    else
                    {
                        result.Append(currentCharacter);
                    }
                }
                else
                {
                    if (currentCharacter == '"')
                    {
                        insideQuotes = true;
                    }
                    else if (currentCharacter == '\r')
                    {
                        // Ignore.
                    }
                    else if (currentCharacter == '\n')
                    {
                        textList.Add(result.ToString());
                        // Clears the builder so the next line starts a new value.
                        result.Remove(0, result.Length);
                    }
                    else
                    {
                        result.Append(currentCharacter);
                    }
                }
            }

            // Only a non-empty final value is added, so "x\n" gives just x and a trailing empty
            // quoted value "" adds nothing.
            if (result.Length > 0)
            {
                textList.Add(result.ToString());
            }
        }

        /// <summary>
        /// Indicate whether all selected cells are in text2 column.
        /// </summary>
        /// <returns></returns>
        private bool IsLangGridViewSelectedCellsAllInText2Column()
        {
            // Starts false for an empty selection, so no selection counts as "not all in Text2".
            bool isAllInTextColumn = m_LangGridView.SelectedCells.Count > 0;
            foreach (DataGridViewCell cell in m_LangGridView.SelectedCells)
            {
                // Column index 3 is Text2, the only editable column in InitializeEditor.
                if (cell.ColumnIndex != 3)
                {
                    isAllInTextColumn = false;
                    break;
                }
            }
            return isAllInTextColumn;
        }

        #endregion

        #region IVsSelectionEvents
        /// <summary>
        /// Command UI context changes are ignored.
        /// </summary>
        public int OnCmdUIContextChanged(uint dwCmdUICookie, int fActive)
        {
            return VSConstants.S_OK;
        }

        /// <summary>
        /// Acts only when the active window or document frame changes. The text list is reloaded
        /// when the newly active frame's document view is a SettingsToolWindow, unless the frame
        /// being left is the Output tool window.
        /// </summary>
        public int OnElementValueChanged(uint elementid, object varValueOld, object varValueNew)
        {
            if (elementid == (uint)VSConstants.VSSELELEMID.SEID_WindowFrame || elementid == (uint)VSConstants.VSSELELEMID.SEID_DocumentFrame)
            {
                // Get Guid HostFrame property from old and new object values
                IVsWindowFrame oldFrame = varValueOld as IVsWindowFrame;
                IVsWindowFrame newFrame = varValueNew as IVsWindowFrame;

                if (oldFrame != null)
                {
                    Guid toolWindowGuid = VSConstants.StandardToolWindows.Output;
                    Guid guid;
                    // The returned HRESULT is not checked; the GUID is compared with the Output
                    // window's persistence slot.
                    oldFrame.GetGuidProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, out guid);
                    // Switching away from the Output window returns early, so no reload happens in
                    // that case.
                    if (guid.Equals(toolWindowGuid))
                    {
                        // Output window
                        return VSConstants.S_OK;
                    }
                }

                if (newFrame != null)
                {
                    object xHostFrame;
                    int hr = newFrame.GetProperty((int)__VSFPROPID.VSFPROPID_DocView, out xHostFrame);
                    // If the new frame has no readable document view, the event is ignored.
                    if (ErrorHandler.Failed(hr))
                    {
                        return VSConstants.S_OK;
                    }


                    SettingsToolWindow HostFrame = xHostFrame as SettingsToolWindow;
                    if (HostFrame != null)
                    {
                        if (m_LanguagesVM != null)
                        {
                            // Reloads the grid's data from the view model each time a settings
                            // tool window frame becomes active.
                            m_LanguagesVM.RefreshTextList();
                        }
                    }
                }
            }

            return VSConstants.S_OK;
        }

        /// <summary>
        /// Hierarchy selection changes are ignored.
        /// </summary>
        public int OnSelectionChanged(IVsHierarchy pHierOld, uint itemidOld, IVsMultiItemSelect pTorvodexOld,
            ISelectionContainer pScOld, IVsHierarchy pHierNew, uint itemidNew, IVsMultiItemSelect pTorvodexNew, ISelectionContainer pScNew)
        {
            return VSConstants.S_OK;
        }
        #endregion

        /// <summary>
        /// Activates the output window through the project organizer and returns a new
        /// PVcDownloadWindow attached to the shell output window and cleared. Returns null when the
        /// project organizer service is missing. Every call creates and clears a new instance.
        /// </summary>
        private PVcDownloadWindow GetOutputWindow()
        {
            PVcDownloadWindow downloadWindow = new PVcDownloadWindow();
            IPVcPrjOrgService projOrgService = Package.GetGlobalService(typeof(SPVcPrjOrgService)) as IPVcPrjOrgService;
            if (projOrgService == null)
            {
                return null;
            }

            // Ensure the PVCBuild window is visible so we can write progress messages and warnings.
            projOrgService.ActivateOutputWindow();

            IVsOutputWindow outputWindow = Package.GetGlobalService(typeof(SVsOutputWindow)) as IVsOutputWindow;
            downloadWindow.iVsOutputWindow = outputWindow;
            downloadWindow.Clear();

            return downloadWindow;
        }

        private void m_ExportLangListButton_Click(object sender, RoutedEventArgs e)
        {
            PVcDownloadWindow dowloadWin = GetOutputWindow();
            // The exporter writes its progress to the download window created just above.
            ExportImportDataToExcel exportDataToExcel = new ExportImportDataToExcel(new OSFactory(), dowloadWin);
            m_LanguagesVM.DoExportLanguage(exportDataToExcel, GetOutputWindow());
        }

        private void m_ImportLangListButton_Click(object sender, RoutedEventArgs e)
        {
            PVcDownloadWindow dowloadWin = GetOutputWindow();
            // Import uses the same download window for the exporter and for the view model call.
            ExportImportDataToExcel exportDataToExcel = new ExportImportDataToExcel(new OSFactory(), dowloadWin);
            // Only a successful import reloads the text list and rebuilds the startup combo, with
            // its handler detached as in m_ManageLangListButton_Click.
            if (m_LanguagesVM.DoImportLanguage(exportDataToExcel, dowloadWin))
            {
                m_LanguagesVM.RefreshTextList();
                // refresh startup application language combcobox
                m_StartupLangCboBox.SelectionChanged -= new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);
                RefreshStartupLangCboBox();
                m_StartupLangCboBox.SelectionChanged += new SelectionChangedEventHandler(m_StartupLangCboBox_SelectedIndexChanged);
            }
        }
    }

    /// <summary>
    /// SettingsContainerWPF Inherits from Usercontrol
    /// </summary>
    public partial class SettingsContainerWPF : System.Windows.Forms.UserControl
    {   
        /// <summary>
        /// The hosted WPF settings page. It is public, and Dispose sets it to null, which is why
        /// every forwarding method below checks for null first.
        /// </summary>
        public SettingsHomePageWPF SettingsHomePageWPF;

        // Delegates
        private delegate void EnableWindowDelegate(bool bEnable);

        /// <summary>
        /// The constructor
        /// </summary>
        public SettingsContainerWPF()
        {
            // Creates m_MainPanel, which the ElementHost is added to below.
            this.InitializeComponent();
            
            // The page receives this container, so it can reach the container's members such as
            // EnableWindow.
            SettingsHomePageWPF = new SettingsHomePageWPF(this);

            // Add the control to the main form
            System.Windows.Forms.Integration.ElementHost elementHost1 = new System.Windows.Forms.Integration.ElementHost();
            // The ElementHost fills the panel and the panel fills this control, so the WPF page
            // resizes with the container.
            m_MainPanel.Controls.Add(elementHost1);
            elementHost1.Child = SettingsHomePageWPF;
            elementHost1.Dock = System.Windows.Forms.DockStyle.Fill;
            m_MainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        }

        /// <summary>
        /// InitializeEditor
        /// </summary>
        public void InitializeEditor()
        {
            this.SettingsHomePageWPF.InitializeEditor();
        }

        /// <summary>
        /// To be called on applictaion events to enable or disable the GUI
        /// </summary>
        public void EnableWindow(bool bEnable)
        {
            // Calls from another thread are re-posted to the UI thread with BeginInvoke. They
            // return at once, so Enabled changes later, when the UI thread runs the queued call.
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new EnableWindowDelegate(EnableWindow), new object[] { bEnable });
                return;
            }

            this.Enabled = bEnable;
        }


        public void GetCommDataSets(out DataTable pvcCommSettingsDS,
                                out DataTable controllerSettingsDS,
                                out string protocol,
                                out string connection,
                                ref ReportSettings pvcReportSettings,
                                ref ReportSettings contReportSettings)

        {
            // Passes the out and ref arguments straight through, so callers get whatever the home
            // page fills in.
            this.SettingsHomePageWPF.GetCommDataSets(out pvcCommSettingsDS,
                                        out controllerSettingsDS,
                                        out protocol,
                                        out connection,
                                        ref pvcReportSettings,
                                        ref contReportSettings);
        }

        #region Cut/Copy/Paste
        public bool CanCut()
        {
            // Returns false once the page has been disposed.
            return (this.SettingsHomePageWPF != null && this.SettingsHomePageWPF.CanCut());
        }

        public void Cut()
        {
            if (this.SettingsHomePageWPF != null)
            {
                this.SettingsHomePageWPF.Cut();
            }
        }

        public bool CanCopy()
        {
            return (this.SettingsHomePageWPF != null && this.SettingsHomePageWPF.CanCopy());
        }

        public void Copy()
        {
            if (this.SettingsHomePageWPF != null)
            {
                this.SettingsHomePageWPF.Copy();
            }
        }

        public bool CanPaste()
        {
            return (this.SettingsHomePageWPF != null && this.SettingsHomePageWPF.CanPaste());
        }

        public void Paste()
        {
            if (this.SettingsHomePageWPF != null)
            {
                this.SettingsHomePageWPF.Paste();
            }
        }


        #endregion Cut/Copy/Paste
           
        /// <summary>
        /// release internal object here
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The designer's components are disposed only when disposing is true.
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            // The hosted page is disposed and cleared whether or not disposing is true; later Cut,
            // Copy and Paste calls then do nothing, and the Can checks return false.
            if (this.SettingsHomePageWPF != null)
            {
                this.SettingsHomePageWPF.Dispose();
                this.SettingsHomePageWPF = null;
            }

            base.Dispose(disposing);
        }
    }
}
