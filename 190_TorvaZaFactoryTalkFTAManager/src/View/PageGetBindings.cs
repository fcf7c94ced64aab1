/*
 * Lists the bindings received in a "BindingsUpdated" notification as grid rows, lets the user tick
 * the ones to keep and edit their names, and writes the ticked ones out through the action handler
 * when the wizard moves on. Activating the page only asks for a refresh, and OnBindingsRefreshed
 * rebuilds the grid whenever the notification is posted. bindingSelections carries tick states
 * across rebuilds, keyed by host ID. firstTime makes the first fill tick only local host bindings.
 * Checkbox clicks are committed at once, so each tick posts "NextStepEnableUpdated" as it happens.
 */
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    public class PageGetBindings : PageBaseStepper
    {
        #region Resource management
        /// <summary>
        /// Removes the page from NotificationCenter before the designer components are released, so
        /// a disposed page no longer receives BindingsUpdated.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                NotificationCenter.RemoveObserver(this);

            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }
        #endregion

        #region Private DataMembers
        /// <summary>
        /// Stays true until a rebuild reaches the finally block in OnBindingsRefreshed; until then
        /// the fill uses the default-tick rule instead of the remembered selections.
        /// </summary>
        private bool firstTime = true;
        /// <summary>
        /// Holds the last collection received, which NavigateToNextPageApproved enumerates; it is
        /// null until a notification has arrived.
        /// </summary>
        private BindingCollection bindings = null;
        /// <summary>
        /// Maps host ID to tick state, captured from the grid before each rebuild; entries are
        /// overwritten and never removed.
        /// </summary>
        private Dictionary<string, bool> bindingSelections = new Dictionary<string, bool>();
        #endregion

        #region Constructor

        public PageGetBindings(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            NotificationCenter.AddObserver(OnBindingsRefreshed, "BindingsUpdated");
        }

        #endregion

        #region PageBase Specific
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleGetBindings;
            }
        }
        public override PageID GetPageID
        {
            get
            {
                return PageID.GetNewActivationStepGetBindings;
            }
        }
        public override void PageDidBecomeActive()
        {
            // Only requests a refresh; the grid is rebuilt later in OnBindingsRefreshed when
            // BindingsUpdated is posted.
            actionHandler.OnBindingRefreshRequest();
        }
        public override bool IsNextStepEnabled
        {
            get
            {
                // Returns true at the first ticked row, so an empty grid gives false; the cast
                // relies on OnBindingsRefreshed giving each checkbox cell a bool.
                foreach (DataGridViewRow row in dataGridBindings.Rows)
                {
                    if ((bool)row.Cells[colSelected.Name].Value)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Copies the edited Name cell of each row back into the BindingInfo kept in its Tag,
        /// turning a cleared cell into an empty string.
        /// </summary>
        private void UpdateBindingNames()
        {
            foreach (DataGridViewRow row in dataGridBindings.Rows)
            {
                BindingInfo info = row.Tag as BindingInfo;
                if (info != null)
                {
                    object value = row.Cells[colName.Name].Value;
                    info.Name = value != null ? value.ToString() : string.Empty;
                }
            }
        }
        public override bool NavigateToNextPageApproved()
        {
            // Names are pushed first so the written bindings carry the user's edits.
            UpdateBindingNames();

            int count = 0;
            BindingCollection selected = new BindingCollection();
            // Walks DefaultEnumerator order while the grid was filled in CmByBindingEnumerator
            // order, which is harmless because selection is looked up by host ID. For example,
            // with three bindings and two ticked, count ends at 2 and both are written.
            foreach (BindingInfo info in this.bindings.DefaultEnumerator)
            {
                if (BindingIsSelected(info.HostID))
                {
                    selected.Add(info);
                    count += 1;
                }
            }
            // With nothing ticked, no file is written and navigation is refused; a
            // TransportFileException is shown and the page stays.
            if (count > 0)
            {
                try
                {
                    actionHandler.OnWriteDataFile(selected);
                    return true;
                }
                catch (TransportFileException tfx)
                {
                    MessageBox.Show(this, tfx.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return false;
                }
            }
            return false;
        }

        /// <summary>
        /// Scans the rows for the first binding cell whose text equals the host ID and returns its
        /// tick; a host ID not in the grid counts as unselected.
        /// </summary>
        private bool BindingIsSelected(string binding)
        {
            foreach (DataGridViewRow row in dataGridBindings.Rows)
            {
                if (row.Cells[colBinding.Name].Value.ToString() == binding)
                    return (bool)row.Cells[colSelected.Name].Value;
            }
            return false;
        }
        #endregion

        #region internal logic
        void OnBindingsRefreshed(object sender, NotificationEventArgs e)
        {
            // Must run before Rows.Clear, or the user's current ticks would be lost in the
            // rebuild.
            foreach (DataGridViewRow row in this.dataGridBindings.Rows)
            {
                bool selected = (bool)row.Cells[colSelected.Name].Value;
                bindingSelections[(string)row.Cells[colBinding.Name].Value] = selected;
            }

            this.bindings = e["LocalBindings"] as BindingCollection;
            // A missing or non-collection "LocalBindings" entry returns before the try, leaving
            // the old rows and firstTime unchanged.
            if (this.bindings == null)
                return;

            // Suspending layout avoids relayout for each added row; the finally block resumes it
            // even if a row throws.
            this.dataGridBindings.SuspendLayout();
            try
            {
                this.dataGridBindings.Rows.Clear();

                foreach (BindingInfo info in this.bindings.CmByBindingEnumerator)
                {
                    int index = this.dataGridBindings.Rows.Add();
                    DataGridViewRow row = dataGridBindings.Rows[index];
                    row.Tag = info;
                    row.Cells[colBinding.Name].Value = info.HostID;
                    row.Cells[colDescription.Name].Value = info.Description;
                    row.Cells[colName.Name].Value = info.Name;
                    DataGridViewCheckBoxCell cell = row.Cells[colSelected.Name] as DataGridViewCheckBoxCell;
                    if (cell != null)
                    {
                        // The first fill ticks only LocalHostBinding rows; later fills restore
                        // saved ticks and leave new host IDs unticked. Example: A ticked and B
                        // unticked, then a refresh adding C gives A true, B false, C false.
                        if (firstTime)
                        {
                            //We want to select this by default so that customers don't forget to include it in their Activation Vendor Item file.
                            if (info.BindingType == BindingTypeCode.LocalHostBinding)
                                cell.Value = true;
                            else
                                cell.Value = false;
                        }
                        else
                        {
                            if (bindingSelections.ContainsKey(info.HostID))
                                cell.Value = bindingSelections[info.HostID];
                            else
                                cell.Value = false;
                        }
                    }
                }
            }
            finally
            {
                dataGridBindings.RefreshEdit();
                dataGridBindings.ResumeLayout(true);
                // Cleared in finally, so the default ticks are applied on at most one rebuild.
                firstTime = false;
            }
        }
        #endregion

        #region Control Events
        /// <summary>
        /// Pushes the edited names, reads the data file through the action handler and shows it in
        /// a modal dialog; a TransportFileException is shown as an error instead.
        /// </summary>
        private void buttonShowCollection_Click(object sender, EventArgs e)
        {
            try
            {
                UpdateBindingNames();
                BindingCollection fileBindings = actionHandler.OnReadDataFile(false);
                DialogBindingCollection dbg = new DialogBindingCollection(actionHandler.OnGetDataFileSpec(), fileBindings);
                dbg.ShowDialog();
            }
            catch (TransportFileException tfx)
            {
                MessageBox.Show(this, tfx.Message, Strings.BindingFileErrorCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Committing at once makes CellValueChanged fire on the click itself rather than when the
        /// checkbox cell loses focus.
        /// </summary>
        private void dataGridBindings_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            if (this.dataGridBindings.CurrentCell is DataGridViewCheckBoxCell)
            {
                if (this.dataGridBindings.IsCurrentCellDirty)
                {
                    this.dataGridBindings.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
        }

        private void dataGridBindings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                // A negative row index comes from header cells, which have no checkbox to report.
                if (e.RowIndex < 0)
                    return;
                DataGridViewCell cell = this.dataGridBindings.Rows[e.RowIndex].Cells[e.ColumnIndex];
                if (cell is DataGridViewCheckBoxCell)
                    NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch { } // we must swallow errors since we have reports of Exceptions when the Binding is refreshed
        }

        #endregion

        #region event for suppressing datagridview autosize behaviors
        private void dataGridBindings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            if (e.Control is TextBoxBase)
                ((TextBoxBase)e.Control).AutoSize = false;
        }
        #endregion

        #region Windows Form Designer generated code
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanelOuter;
        private System.Windows.Forms.Label label1;
        private CustomDataGrid dataGridBindings;
        private System.Windows.Forms.Button buttonShowCollection;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        /// <summary>
        /// Only colSelected and colName are editable; InitializeComponent makes the other three
        /// read-only and lets colBlank fill the leftover width.
        /// </summary>
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelected;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBinding;
        private System.Windows.Forms.DataGridViewTextBoxColumn colDescription;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBlank;

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageGetBindings));
            System.Windows.Forms.DataGridViewCellStyle defaultCellStyle = new System.Windows.Forms.DataGridViewCellStyle();
            this.tableLayoutPanelOuter = new System.Windows.Forms.TableLayoutPanel();
            this.label1 = new System.Windows.Forms.Label();
            this.dataGridBindings = new CustomDataGrid();
            this.colSelected = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBinding = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDescription = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBlank = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonShowCollection = new System.Windows.Forms.Button();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.tableLayoutPanelOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanelOuter
            // 
            resources.ApplyResources(this.tableLayoutPanelOuter, "tableLayoutPanelOuter");
            this.tableLayoutPanelOuter.Controls.Add(this.label1, 0, 0);
            this.tableLayoutPanelOuter.Controls.Add(this.dataGridBindings, 0, 1);
            this.tableLayoutPanelOuter.Controls.Add(this.buttonShowCollection, 1, 2);
            this.tableLayoutPanelOuter.Controls.Add(this.label2, 0, 3);
            this.tableLayoutPanelOuter.Controls.Add(this.label3, 0, 2);
            this.tableLayoutPanelOuter.Name = "tableLayoutPanelOuter";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.tableLayoutPanelOuter.SetColumnSpan(this.label1, 2);
            this.label1.Name = "label1";
            // 
            // dataGridBindings
            // 
            this.dataGridBindings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
                this.colSelected,
                this.colName,
                this.colBinding,
                this.colDescription,
                this.colBlank});
            this.tableLayoutPanelOuter.SetColumnSpan(this.dataGridBindings, 2);
            defaultCellStyle.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            defaultCellStyle.BackColor = System.Drawing.SystemColors.Window;
            defaultCellStyle.Font = new System.Drawing.Font("Arial", 9.75F);
            defaultCellStyle.ForeColor = System.Drawing.Color.Black;
            defaultCellStyle.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            defaultCellStyle.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            defaultCellStyle.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridBindings.DefaultCellStyle = defaultCellStyle;
            resources.ApplyResources(this.dataGridBindings, "dataGridBindings");
            this.dataGridBindings.Name = "dataGridBindings";
            this.dataGridBindings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridBindings_CellValueChanged);
            this.dataGridBindings.CurrentCellDirtyStateChanged += new System.EventHandler(this.dataGridBindings_CurrentCellDirtyStateChanged);
            this.dataGridBindings.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridBindings_EditingControlShowing);
            // 
            // colSelected
            // 
            this.colSelected.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSelected, "colSelected");
            this.colSelected.Name = "colSelected";
            // 
            // colName
            // 
            this.colName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            // 
            // colDescription
            // 
            this.colDescription.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colDescription, "colDescription");
            this.colDescription.Name = "colDescription";
            this.colDescription.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // buttonShowCollection
            // 
            resources.ApplyResources(this.buttonShowCollection, "buttonShowCollection");
            this.buttonShowCollection.BackColor = System.Drawing.SystemColors.ButtonFace;
            this.buttonShowCollection.Name = "buttonShowCollection";
            this.buttonShowCollection.UseVisualStyleBackColor = false;
            this.buttonShowCollection.Click += new System.EventHandler(this.buttonShowCollection_Click);
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.tableLayoutPanelOuter.SetColumnSpan(this.label2, 2);
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // PageGetBindings
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.tableLayoutPanelOuter);
            this.Name = "PageGetBindings";
            this.tableLayoutPanelOuter.ResumeLayout(false);
            this.tableLayoutPanelOuter.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridBindings)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
