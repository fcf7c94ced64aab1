/*
 * Edits a search path shown as a grid with one row per path element, where each row's Tag holds
 * that PathElement and row i matches element i of workingPath. Edits go from grid events through
 * CommitChanges into the element, then ValidateRow sets the row error and UpdateStates refreshes
 * the buttons. A "SearchPathDidChange" notification replaces the working list and rebuilds the
 * grid on the UI thread. Save may ask for a restart warning before handing workingPath to the
 * action handler, and closing without OK asks before discarding changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTACommon;

using TorvaZa.FactoryTalk.FTACore.Security;
using TorvaZa.FactoryTalk.FTAManager.View;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    public class DialogSearchPath : System.Windows.Forms.Form
    {
        /// <summary>
        /// Supplies the current search path and the local activation folder, and receives save and
        /// merge requests.
        /// </summary>
        IUserActionHandler actionHandler;
        /// <summary>
        /// List being edited; add, delete, up and down change it and the grid at the same index, so
        /// the two must stay in step.
        /// </summary>
        PathList workingPath;

        /// <summary>
        /// InitializeComponent must run before labelMergeInset is used; the grid is filled before
        /// the observer is registered, and every row is then validated so bad entries show errors
        /// as soon as the dialog opens.
        /// </summary>
        public DialogSearchPath(IUserActionHandler actionHandler)
        {
            this.actionHandler = actionHandler;
            InitializeComponent();

            String mergePrompt = String.Format(Strings.MergeToDefaultPrompt, actionHandler.LocalActivationFolder);
            this.labelMergeInset.Text = mergePrompt;

            UpdatePath(actionHandler.SearchPath);

            // Removed again in Dispose, and in buttonSave_Click just before saving.
            NotificationCenter.AddObserver(new NotificationHandler(this.OnSearchPathDidChange), "SearchPathDidChange");
            foreach (DataGridViewRow row in dataGridViewPaths.Rows)
            {
                ValidateRow(row);
            }
        }

        /// <summary>
        /// Unregisters from NotificationCenter so later path notifications are not delivered to a
        /// disposed form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                NotificationCenter.RemoveObserver(this);
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Used as the browse handler of each path cell; an empty or null choice from the network
        /// browser keeps the text the cell already had.
        /// </summary>
        private string BrowseForServer(string initialServer)
        {
            NetworkBrowser browser = new NetworkBrowser();

            string result = browser.ChooseServer(this);
            if (!string.IsNullOrEmpty(result))
                return result;

            return initialServer;
        }

        /// <summary>
        /// The Tag set here is how every other method maps a row back to its element. For the local
        /// default element, the selection cell is replaced with an always-checked cell and the path
        /// is made read-only, which UpdateStates reads to disable Delete for that row.
        /// </summary>
        public void UpdateAtIndex(int index, PathElement item)
        {
            dataGridViewPaths.Rows[index].Cells["colPathSelected"].Value = item.Selected;
            dataGridViewPaths.Rows[index].Cells["colPathPath"].Value = item.Text;
            dataGridViewPaths.Rows[index].Tag = item;
            if (item.IsLocalDefault)
            {
                DataGridViewAlwaysCheckedCell newCell = new DataGridViewAlwaysCheckedCell();
                dataGridViewPaths.Rows[index].Cells["colPathSelected"] = newCell;
                dataGridViewPaths.Rows[index].Cells["colPathPath"].ReadOnly = true;
            }
        }

        /// <summary>
        /// Inserts a blank row, swaps in a text cell with a browse button, then fills it. Setting
        /// CurrentCell raises CurrentCellChanged, so UpdateStates runs on every insert.
        /// </summary>
        public void InsertAtIndex(int rowIndex, int columnIndex, PathElement item)
        {
            dataGridViewPaths.Rows.Insert(rowIndex, 1);
            DataGridTextBrowseCell newCell = new DataGridTextBrowseCell();
            newCell.BrowseHandler = new BrowseTextHandler(this.BrowseForServer);
            dataGridViewPaths.Rows[rowIndex].Cells["colPathPath"] = newCell;
            UpdateAtIndex(rowIndex, item);
            dataGridViewPaths.CurrentCell = dataGridViewPaths.Rows[rowIndex].Cells[columnIndex];
        }

        delegate void UpdatePathDelegate(PathList searchPath);
        /// <summary>
        /// When called off the UI thread (for example from a notification), it re-posts itself with
        /// BeginInvoke and returns at once, so the rebuild happens later. Otherwise it rebuilds
        /// every row from the list with layout suspended.
        /// </summary>
        void UpdatePath(PathList searchPath)
        {
            if (this.InvokeRequired)
            {
                BeginInvoke(new UpdatePathDelegate(this.UpdatePath), searchPath);
                return;
            }

            this.workingPath = searchPath;

            dataGridViewPaths.SuspendLayout();

            dataGridViewPaths.Rows.Clear();
            int rowIndex = 0;
            foreach (PathElement listItem in this.workingPath)
            {
                InsertAtIndex(rowIndex, 0, listItem);
                ++rowIndex;
            }

            // An empty list leaves no current cell, and UpdateStates then disables Delete.
            if (dataGridViewPaths.Rows.Count > 0)
                dataGridViewPaths.CurrentCell = dataGridViewPaths.Rows[0].Cells["colPathPath"];

            dataGridViewPaths.ResumeLayout();
        }

        /// <summary>
        /// Payloads without a PathList under "SearchPath" are ignored; exceptions are traced
        /// instead of going back to the notifier.
        /// </summary>
        void OnSearchPathDidChange(object sender, NotificationEventArgs e)
        {
            try
            {
                PathList newPath = e["SearchPath"] as PathList;
                if (null == newPath)
                    return;
                UpdatePath(newPath);
            }
            catch (Exception exception)
            {
                Tracer.TraceCritical("PageFindAvailable.OnSearchPathDidChange exception: ", exception.Message);
            }
        }

        /// <summary>
        /// A single row with non-empty ErrorText is enough to disable both Save buttons.
        /// </summary>
        private bool IsFreeOfErrors()
        {
            foreach (DataGridViewRow listItem in dataGridViewPaths.Rows)
            {
                if (!String.IsNullOrEmpty(listItem.ErrorText))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Move buttons depend on the current row's position. For example, with 3 rows and row 2
        /// current, isFirst is false and isLast is true (2 &gt;= 3 - 1), so Up is enabled and Down
        /// is not. All edit buttons also need the ModifyingSearchPath permission.
        /// </summary>
        private void UpdateStates()
        {
            bool isFirst = false;
            bool isLast = false;
            DataGridViewRow currentRow = dataGridViewPaths.CurrentRow;
            if (null != currentRow && dataGridViewPaths.Rows.Count > 0)
            {
                isFirst = currentRow.Index == 0;
                isLast = currentRow.Index >= (dataGridViewPaths.Rows.Count - 1);
                this.buttonDelete.Enabled = !currentRow.Cells["colPathPath"].ReadOnly && Security.Allows.ModifyingSearchPath;
            }
            else
            {
                this.buttonDelete.Enabled = false;
            }
            this.buttonUp.Enabled = !isFirst && Security.Allows.ModifyingSearchPath;
            this.buttonDown.Enabled = !isLast && Security.Allows.ModifyingSearchPath;
            this.buttonAdd.Enabled = Security.Allows.ModifyingSearchPath;

            bool freeOfErrors = IsFreeOfErrors();
            this.buttonSave1.Enabled = freeOfErrors;
            this.buttonSave2.Enabled = freeOfErrors;

            // Reads the action handler's path, not workingPath. When it holds just the default,
            // the upper Save/Cancel pair shows and the merge panel is hidden; otherwise the merge
            // panel and the lower pair show.
            bool pathContainsJustDefault = this.actionHandler.SearchPath.IsLocalPathJustDefault();
            panelMergeInset.Visible = !pathContainsJustDefault;
            buttonSave1.Visible = pathContainsJustDefault;
            buttonCancel1.Visible = pathContainsJustDefault;
            buttonSave2.Visible = !pathContainsJustDefault;
            buttonCancel2.Visible = !pathContainsJustDefault;
        }

        /// <summary>
        /// Appends an unselected server element and inserts its row at the same last index. Editing
        /// then starts in the path column so the user can type the new entry at once.
        /// </summary>
        void buttonAdd_Click(object sender, EventArgs e)
        {
            if (!Security.Allows.ModifyingSearchPath)
                return;

            PathElementServer newItem = new PathElementServer();
            newItem.Selected = false;
            workingPath.Add(newItem);

            // InsertAtIndex takes a column index, so the path column's index is looked up by name.
            int columnIndex = dataGridViewPaths.Columns.IndexOf(dataGridViewPaths.Columns["colPathPath"]);
            InsertAtIndex(workingPath.Count - 1, columnIndex, newItem);
            dataGridViewPaths.BeginEdit(true);
        }

        /// <summary>
        /// Only entries with text ask for confirmation, and the default answer is No; blank rows
        /// are removed without a prompt. The row index is found by reference in workingPath, and
        /// the grid row at that same index is removed.
        /// </summary>
        void buttonDelete_Click(object sender, EventArgs e)
        {
            if (!Security.Allows.ModifyingSearchPath)
                return;

            DataGridViewRow currentRow = dataGridViewPaths.CurrentRow;
            if (null == currentRow)
                return;

            PathElement element = currentRow.Tag as PathElement;
            if (null == element)
                return;

            if (!String.IsNullOrEmpty(element.Text))
            {
                String warningText = String.Format(Strings.DeletePathElementWarning, element.Text);
                if (MessageBox.Show(this, warningText, Strings.DeletePathElementWarningCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                    return;
            }

            int rowIndex = workingPath.FindIndex(delegate(PathElement other)
            {
                return other == element;
            });

            if (rowIndex < 0)
                return;

            this.workingPath.RemoveAt(rowIndex);
            this.dataGridViewPaths.Rows.RemoveAt(rowIndex);
        }

        /// <summary>
        /// An index below 1 means the element was not found (-1) or is already first (0). For
        /// example, index 2 is removed and re-inserted at 1, and the rebuilt row becomes current in
        /// the same column. The finally block runs UpdateStates even on the early returns inside
        /// try, but not when the permission check fails.
        /// </summary>
        void buttonUp_Click(object sender, EventArgs e)
        {
            if (!Security.Allows.ModifyingSearchPath)
                return;

            PathElement element = GetSelectedClientPathElement();
            try
            {
                if (null == element)
                    return;

                int rowIndex = workingPath.FindIndex(delegate(PathElement other)
                {
                    return other == element;
                });

                if (rowIndex < 1)
                    return;

                this.workingPath.RemoveAt(rowIndex);
                this.dataGridViewPaths.Rows.RemoveAt(rowIndex);
                this.workingPath.Insert(rowIndex - 1, element);

                InsertAtIndex(rowIndex - 1, dataGridViewPaths.CurrentCell.ColumnIndex, element);

                // The recreated row has no ErrorText yet, so it must be validated again.
                ValidateRow(dataGridViewPaths.Rows[rowIndex - 1]);
            }
            finally
            {
                UpdateStates();
            }
        }

        /// <summary>
        /// Mirrors buttonUp_Click. The second guard stops a move of the last element; for example,
        /// with 4 elements index 3 returns.
        /// </summary>
        void buttonDown_Click(object sender, EventArgs e)
        {
            if (!Security.Allows.ModifyingSearchPath)
                return;

            PathElement element = GetSelectedClientPathElement();
            try
            {
                if (null == element)
                    return;

                int rowIndex = workingPath.FindIndex(delegate(PathElement other)
                {
                    return other == element;
                });

                if (rowIndex < 0)
                    return;

                if (rowIndex >= this.workingPath.Count - 1)
                    return;

                this.workingPath.RemoveAt(rowIndex);
                this.dataGridViewPaths.Rows.RemoveAt(rowIndex);
                this.workingPath.Insert(rowIndex + 1, element);

                InsertAtIndex(rowIndex + 1, dataGridViewPaths.CurrentCell.ColumnIndex, element);

                ValidateRow(dataGridViewPaths.Rows[rowIndex + 1]);
            }
            finally
            {
                UpdateStates();
            }
        }

        /// <summary>
        /// Copies the row's text and checkbox into its element. If the element rejects the text by
        /// throwing, the exception message becomes the row error and selection is forced off and
        /// locked. ValidateRow then re-checks the text and UpdateStates refreshes Save.
        /// </summary>
        private void CommitChanges(int rowIndex)
        {
            DataGridViewRow row = dataGridViewPaths.Rows[rowIndex];
            if (null == row)
                return;

            PathElement element = row.Tag as PathElement;
            if (null == element)
                return;

            DataGridViewCellCollection cells = row.Cells;
            if (null == cells)
                return;

            // Nothing is committed when the selection cell is not a DataGridViewCheckBoxCell.
            DataGridViewCheckBoxCell check = cells["colPathSelected"] as DataGridViewCheckBoxCell;
            if (null == check)
                return;
            try
            {
                element.Text = cells["colPathPath"].Value as String;
                // An unset (null) checkbox value counts as not selected.
                element.Selected = check != null && check.Value != null && (bool)check.Value;
            }
            catch (Exception e)
            {
                row.ErrorText = e.Message;
                element.Selected = false;
                check.Value = false;
                check.ReadOnly = true;
            }
            ValidateRow(row);
            UpdateStates();
        }

        /// <summary>
        /// Commits a row's values when the user leaves a cell.
        /// </summary>
        private void dataGridViewPaths_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            CommitChanges(e.RowIndex);
        }

        /// <summary>
        /// Null text is checked as empty. A path that passes validation clears the error and
        /// unlocks the checkbox. Any failure shows a message, unchecks the box and makes it
        /// read-only, so an invalid path can't stay selected.
        /// </summary>
        private void ValidateRow(DataGridViewRow rowToValidate)
        {
            String candidatePath = rowToValidate.Cells["colPathPath"].Value as String;
            if (null == candidatePath)
                candidatePath = String.Empty;
            PathElement element = rowToValidate.Tag as PathElement;
            if (null == element)
            {
                Tracer.TraceCritical("DialogSearchPath.ValidateRow: row's Tag property must be of type PathElement");
                return;
            }
            DataGridViewCheckBoxCell cbsel = rowToValidate.Cells["colPathSelected"] as DataGridViewCheckBoxCell;
            if (null == cbsel)
                return;

            PathElement.ValidationError validate = element.Validate(candidatePath);
            if (PathElement.ValidationError.None == validate)
            {
                rowToValidate.ErrorText = String.Empty;
                cbsel.ReadOnly = false;
                return;
            }

            rowToValidate.ErrorText = ErrorTextForValidationError(validate);
            cbsel.Value =false;
            cbsel.ReadOnly = true;
        }

        /// <summary>
        /// Maps each validation result to its localized message; values not listed fall back to the
        /// generic unknown message.
        /// </summary>
        private string ErrorTextForValidationError(PathElement.ValidationError error)
        {
            switch (error)
            {
            case PathElement.ValidationError.None:
                return Strings.PathValidationErrorNone;
            case PathElement.ValidationError.Null:
                return Strings.PathValidationErrorNull;
            case PathElement.ValidationError.IllegalCharacters:
                return Strings.PathValidationIllegalCharacters;
            case PathElement.ValidationError.IllegalPortNumber:
                return Strings.PathValidationIllegalPortNumber;
            case PathElement.ValidationError.OverallPathTooLong:
                return Strings.PathValidationOverallPathTooLong;
            case PathElement.ValidationError.OverallPathTooShort:
                return Strings.PathValidationOverallPathTooShort;
            case PathElement.ValidationError.PathElementTooLong:
                return Strings.PathValidationPathElementTooLong;
            case PathElement.ValidationError.PathElementTooShort:
                return Strings.PathValidationPathElementTooShort;
            case PathElement.ValidationError.PathNotRooted:
                return Strings.PathValidationNotRooted;
            default:
                return Strings.PathValidationUnknown;
            }
        }

        /// <summary>
        /// Validates as soon as the current cell becomes dirty, then commits the edit so
        /// CellValueChanged and CommitChanges run without waiting for the cell to lose focus.
        /// </summary>
        private void dataGridViewPaths_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = dataGridViewPaths.CurrentRow;
            if (null == row)
                return;
            this.ValidateRow(row);

            dataGridViewPaths.CommitEdit(DataGridViewDataErrorContexts.Commit);
        }

        private void dataGridViewPaths_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // A row index of -1 is a header cell and has no element to commit.
            if (e.RowIndex >= 0)
                CommitChanges(e.RowIndex);
        }

        /// <summary>
        /// Handling DataError at all stops DataGridView from showing its default error dialog for
        /// conversion failures.
        /// </summary>
        private void dataGridViewPaths_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Returns the current row's element, or null when there is no current row or its Tag is
        /// not a PathElement.
        /// </summary>
        public PathElement GetSelectedClientPathElement()
        {
            DataGridViewRow selectedRow = dataGridViewPaths.CurrentRow;

            if (null == selectedRow)
                return null;

            return (selectedRow.Tag as PathElement) ;
        }

        private void dataGridViewPaths_CurrentCellChanged(object sender, EventArgs e)
        {
            UpdateStates();
        }

        /// <summary>
        /// The form's own Click event is also wired here, and the sender check ignores it.
        /// Cancelling the restart warning sets DialogResult to None so the dialog stays open. The
        /// observer is removed before saving so a later path notification no longer rebuilds the
        /// grid, and DialogResult OK closes the form and skips the discard prompt.
        /// </summary>
        void buttonSave_Click(object sender, EventArgs e)
        {
            if (sender == this)
                return;

            if (actionHandler.SearchPath.WouldRequireServerRestart(this.workingPath))
            {
                using (DialogRestartWarning warning = new DialogRestartWarning())
                {
                    DialogResult restartResult = warning.ShowDialog(this);
                    if (DialogResult.Cancel == restartResult)
                    {
                        this.DialogResult = System.Windows.Forms.DialogResult.None;
                        return;
                    }
                }
            }

            NotificationCenter.RemoveObserver(this);
            actionHandler.SaveSearchPath(workingPath);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Closing with Cancel still goes through FormClosing, which asks about unsaved changes.
        /// </summary>
        void buttonCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Any close without OK compares the saved path with workingPath; if they differ and the
        /// user does not answer Yes (default No), the close is cancelled.
        /// </summary>
        private void DialogSearchPath_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.DialogResult != System.Windows.Forms.DialogResult.OK)
            {
                if (!actionHandler.SearchPath.IsEquivalent(workingPath))
                {
                    if (MessageBox.Show(this, Strings.PromptDiscardPathChanges, Strings.Confirm, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != System.Windows.Forms.DialogResult.Yes)
                    {
                        e.Cancel = true;
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Asks first with No as the default. The success message is shown whenever
        /// OnMergeLocalPathsToDefault returns without throwing.
        /// </summary>
        private void buttonMerge_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(this, String.Format(Strings.UpdateServerPathConfirm, actionHandler.LocalActivationFolder),
                                Strings.UpdateServerPathCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning,
                                MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                return;

            actionHandler.OnMergeLocalPathsToDefault();

            MessageBox.Show(this, Strings.UpdateServerPathSuccess, Strings.UpdateServerPathCaption, MessageBoxButtons.OK,
                            MessageBoxIcon.Information);
        }

        /// <summary>
        /// Sets the first button enablement and the choice between the two button layouts before
        /// the dialog is shown.
        /// </summary>
        private void DialogSearchPath_Load(object sender, EventArgs e)
        {
            UpdateStates();
        }

        /// <summary>
        /// Wires the grid events used for editing, points the form's Click at the save handler and
        /// makes buttonCancel1 the Escape target. Path text is limited to 255 characters by the
        /// column.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DialogSearchPath));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridViewPaths = new TorvaZa.FactoryTalk.FTAManager.View.CustomDataGrid();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.flowLayoutPanelUpperButtonsLeft = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.buttonDelete = new System.Windows.Forms.Button();
            this.buttonUp = new System.Windows.Forms.Button();
            this.buttonDown = new System.Windows.Forms.Button();
            this.flowLayoutPanelUpperButtonsRight = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel1 = new System.Windows.Forms.Button();
            this.buttonSave1 = new System.Windows.Forms.Button();
            this.panelMergeInset = new System.Windows.Forms.Panel();
            this.tableLayoutPanelMergeInset = new System.Windows.Forms.TableLayoutPanel();
            this.labelMergeInset = new System.Windows.Forms.Label();
            this.buttonMerge = new System.Windows.Forms.Button();
            this.flowLayoutPanelLowerButtons = new System.Windows.Forms.FlowLayoutPanel();
            this.buttonCancel2 = new System.Windows.Forms.Button();
            this.buttonSave2 = new System.Windows.Forms.Button();
            this.colPathSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colPathPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.flowLayoutPanelUpperButtonsLeft.SuspendLayout();
            this.flowLayoutPanelUpperButtonsRight.SuspendLayout();
            this.panelMergeInset.SuspendLayout();
            this.tableLayoutPanelMergeInset.SuspendLayout();
            this.flowLayoutPanelLowerButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridViewPaths, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.tableLayoutPanel1, 0, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.panelMergeInset, 0, 3);
            this.tableLayoutPanelOuter.Controls.Add(this.flowLayoutPanelLowerButtons, 0, 4);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // dataGridViewPaths
            // 
            this.dataGridViewPaths.CheckboxMultiSelectEnable = false;
            this.dataGridViewPaths.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colPathSelected,
            this.colPathPath});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Arial", 9.75F);
            dataGridViewCellStyle1.ForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewPaths.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewPaths, "dataGridViewPaths");
            this.dataGridViewPaths.MultiSelect = false;
            this.dataGridViewPaths.Name = "dataGridViewPaths";
            this.dataGridViewPaths.RowTemplate.Height = 24;
            this.dataGridViewPaths.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPaths_CellValueChanged);
            this.dataGridViewPaths.CellValidated += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewPaths_CellValidated);
            this.dataGridViewPaths.CurrentCellChanged += new System.EventHandler(this.dataGridViewPaths_CurrentCellChanged);
            this.dataGridViewPaths.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridViewPaths_CurrentCellDirtyStateChanged);
            this.dataGridViewPaths.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewPaths_DataError);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelUpperButtonsLeft, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelUpperButtonsRight, 1, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // flowLayoutPanelUpperButtonsLeft
            // 
            resources.ApplyResources(this.flowLayoutPanelUpperButtonsLeft, "flowLayoutPanelUpperButtonsLeft");
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonAdd);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonDelete);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonUp);
            this.flowLayoutPanelUpperButtonsLeft.Controls.Add(this.buttonDown);
            this.flowLayoutPanelUpperButtonsLeft.Name = "flowLayoutPanelUpperButtonsLeft";
            // 
            // buttonAdd
            // 
            resources.ApplyResources(this.buttonAdd, "buttonAdd");
            this.buttonAdd.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // buttonDelete
            // 
            resources.ApplyResources(this.buttonDelete, "buttonDelete");
            this.buttonDelete.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonDelete.Name = "buttonDelete";
            this.buttonDelete.UseVisualStyleBackColor = false;
            this.buttonDelete.Click += new System.EventHandler(this.buttonDelete_Click);
            // 
            // buttonUp
            // 
            resources.ApplyResources(this.buttonUp, "buttonUp");
            this.buttonUp.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonUp.Name = "buttonUp";
            this.buttonUp.UseVisualStyleBackColor = false;
            this.buttonUp.Click += new System.EventHandler(this.buttonUp_Click);
            // 
            // buttonDown
            // 
            resources.ApplyResources(this.buttonDown, "buttonDown");
            this.buttonDown.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonDown.Name = "buttonDown";
            this.buttonDown.UseVisualStyleBackColor = false;
            this.buttonDown.Click += new System.EventHandler(this.buttonDown_Click);
            // 
            // flowLayoutPanelUpperButtonsRight
            // 
            resources.ApplyResources(this.flowLayoutPanelUpperButtonsRight, "flowLayoutPanelUpperButtonsRight");
            this.flowLayoutPanelUpperButtonsRight.Controls.Add(this.buttonCancel1);
            this.flowLayoutPanelUpperButtonsRight.Controls.Add(this.buttonSave1);
            this.flowLayoutPanelUpperButtonsRight.Name = "flowLayoutPanelUpperButtonsRight";
            // 
            // buttonCancel1
            // 
            resources.ApplyResources(this.buttonCancel1, "buttonCancel1");
            this.buttonCancel1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCancel1.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel1.Name = "buttonCancel1";
            this.buttonCancel1.UseVisualStyleBackColor = false;
            this.buttonCancel1.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave1
            // 
            resources.ApplyResources(this.buttonSave1, "buttonSave1");
            this.buttonSave1.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSave1.Name = "buttonSave1";
            this.buttonSave1.UseVisualStyleBackColor = false;
            this.buttonSave1.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // panelMergeInset
            // 
            resources.ApplyResources(this.panelMergeInset, "panelMergeInset");
            this.panelMergeInset.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.panelMergeInset.Controls.Add(this.tableLayoutPanelMergeInset);
            this.panelMergeInset.Name = "panelMergeInset";
            // 
            // tableLayoutPanelMergeInset
            // 
            resources.ApplyResources(this.tableLayoutPanelMergeInset, "tableLayoutPanelMergeInset");
            this.tableLayoutPanelMergeInset.Controls.Add(this.labelMergeInset, 0, 0);
            this.tableLayoutPanelMergeInset.Controls.Add(this.buttonMerge, 0, 0);
            this.tableLayoutPanelMergeInset.Name = "tableLayoutPanelMergeInset";
            // 
            // labelMergeInset
            // 
            resources.ApplyResources(this.labelMergeInset, "labelMergeInset");
            this.labelMergeInset.Name = "labelMergeInset";
            // 
            // buttonMerge
            // 
            resources.ApplyResources(this.buttonMerge, "buttonMerge");
            this.buttonMerge.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonMerge.Name = "buttonMerge";
            this.buttonMerge.UseVisualStyleBackColor = false;
            this.buttonMerge.Click += new System.EventHandler(this.buttonMerge_Click);
            // 
            // flowLayoutPanelLowerButtons
            // 
            resources.ApplyResources(this.flowLayoutPanelLowerButtons, "flowLayoutPanelLowerButtons");
            this.flowLayoutPanelLowerButtons.Controls.Add(this.buttonCancel2);
            this.flowLayoutPanelLowerButtons.Controls.Add(this.buttonSave2);
            this.flowLayoutPanelLowerButtons.Name = "flowLayoutPanelLowerButtons";
            // 
            // buttonCancel2
            // 
            resources.ApplyResources(this.buttonCancel2, "buttonCancel2");
            this.buttonCancel2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonCancel2.Name = "buttonCancel2";
            this.buttonCancel2.UseVisualStyleBackColor = false;
            this.buttonCancel2.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonSave2
            // 
            resources.ApplyResources(this.buttonSave2, "buttonSave2");
            this.buttonSave2.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonSave2.Name = "buttonSave2";
            this.buttonSave2.UseVisualStyleBackColor = false;
            this.buttonSave2.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // colPathSelected
            // 
            this.colPathSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colPathSelected, "colPathSelected");
            this.colPathSelected.Name = "colPathSelected";
            this.colPathSelected.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colPathPath
            // 
            this.colPathPath.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colPathPath, "colPathPath");
            this.colPathPath.MaxInputLength = 255;
            this.colPathPath.Name = "colPathPath";
            this.colPathPath.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPathPath.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // DialogSearchPath
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel1;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DialogSearchPath";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.DialogSearchPath_Load);
            this.Click += new System.EventHandler(this.buttonSave_Click);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.DialogSearchPath_FormClosing);
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPaths)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.flowLayoutPanelUpperButtonsLeft.ResumeLayout(false);
            this.flowLayoutPanelUpperButtonsRight.ResumeLayout(false);
            this.panelMergeInset.ResumeLayout(false);
            this.panelMergeInset.PerformLayout();
            this.tableLayoutPanelMergeInset.ResumeLayout(false);
            this.flowLayoutPanelLowerButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        System.ComponentModel.IContainer components;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        System.Windows.Forms.Label label1;
        /// <summary>
        /// CustomDataGrid with checkbox multi-select turned off and one selected row at a time.
        /// </summary>
        CustomDataGrid dataGridViewPaths;
        System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsLeft;
        System.Windows.Forms.Button buttonAdd;
        System.Windows.Forms.Button buttonDelete;
        System.Windows.Forms.FlowLayoutPanel flowLayoutPanelUpperButtonsRight;
        System.Windows.Forms.Button buttonUp;
        System.Windows.Forms.Button buttonDown;
        System.Windows.Forms.Button buttonCancel1;
        System.Windows.Forms.Button buttonSave1;
        System.Windows.Forms.Panel panelMergeInset;
        System.Windows.Forms.FlowLayoutPanel flowLayoutPanelLowerButtons;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelMergeInset;
        private System.Windows.Forms.Label labelMergeInset;
        private System.Windows.Forms.Button buttonMerge;
        System.Windows.Forms.Button buttonCancel2;
        System.Windows.Forms.Button buttonSave2;
        /// <summary>
        /// The column names "colPathSelected" and "colPathPath" are used as string keys in every
        /// cell lookup, so renaming a column breaks those lookups.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colPathSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPathPath;
    }
}
