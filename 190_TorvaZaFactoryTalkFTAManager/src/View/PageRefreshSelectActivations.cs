/*
 * Lists refreshable activations in a checkbox grid, lets the user tick rows, and sends the ticked
 * items to the presenter when moving on. On activation the grid is rebuilt from the presenter's
 * refresh list, which the presenter groups and sorts. Each group becomes one row, and the group's
 * items are stored in the row's Tag so that selecting a row returns all of them. ValidateRow
 * decides whether a row counts as refreshable and posts NextStepEnableUpdated, and the grid's
 * dirty-state and value-changed handlers keep posting it as boxes are ticked. IsNextStepEnabled
 * then needs at least one ticked row with empty error text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    public class PageRefreshSelectActivations : PageBaseStepper
    {
        /// <summary>
        /// This is the parent cast to StepControl. It is set once in the constructor, and
        /// construction fails rather than leave it null.
        /// </summary>
        private StepControl stepper;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="parentPage">Parent UI component -- must derive from <see cref="StepControl"/></param>
        /// <param name="actionHandler">The action handler, which is the presenter</param>
        public PageRefreshSelectActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            InitializeComponent();
            this.stepper = this.ParentPage as StepControl;
            // When the parent is not a StepControl, or is null, the as-cast yields null and the
            // constructor throws InvalidCastException.
            if (this.stepper == null)
            {
                throw new InvalidCastException("Parent of PageRehostSelectActivations must derive from StepControl");
            }
        }

        #region PageBase

        /// <summary>
        /// Page title for navigation
        /// </summary>
        public override string PageNavigationTitle
        {
            get
            {
                return Strings.NavTitleRefreshSelect;
            }
        }

        /// <summary>
        /// Page ID
        /// </summary>
        public override PageID GetPageID
        {
            get
            {
                return PageID.RefreshSelections;
            }
        }

        /// <summary>
        /// Called when this page becomes active
        /// Good idea to override this and set up initial state for the page
        /// </summary>
        public override void PageDidBecomeActive()
        {
            // The prompt starts as the all-invalid text, and PopulateGrid replaces it if any row
            // validates.
            this.labelPrompt.Text = Strings.AllInvalidRefresh;
            this.gridSelect.Rows.Clear();
            RefreshList refreshable = this.actionHandler.OnGetRefreshList();
            this.PopulateGrid(refreshable);
        }

        /// <summary>
        /// Called when this page becomes inactive
        /// </summary>
        /// <remarks>Return true to approve the transition to another page, false to disapprove</remarks>
        public override bool PageDidBecomeInactive()
        {
            // Rows are dropped when the page is left, so stale rows never carry over into the next
            // activation. Leaving is always approved.
            this.gridSelect.Rows.Clear();
            return true;
        }

        /// <summary>
        /// Populate the data grid with refresh-able items
        /// </summary>
        /// <param name="list"></param>
        private void PopulateGrid(RefreshList list)
        {
            this.gridSelect.Rows.Clear();
            bool allInvalid = true;
            foreach (var group in this.actionHandler.OnGetSortedListOfRefreshableItems(list))
            {
                // The first item of each group supplies every displayed value in the row, and the
                // other items travel only in the Tag.
                RefreshInfo refreshInfo = group.FirstOrDefault();
                RehostInfo rehostInfo = refreshInfo.RehostInfo;
                int rowIndex = this.gridSelect.Rows.Add();
                var dataGridViewRow = this.gridSelect.Rows[rowIndex];
                // The Tag holds the whole group as a list. ValidateRow and
                // GetSelectedRefreshItemsFromGrid read it back from there.
                dataGridViewRow.Tag = group.ToList();
                dataGridViewRow.Cells[colProductName.Name].Value = rehostInfo.ProductName;
                dataGridViewRow.Cells[colSerialNumber.Name].Value = rehostInfo.SerialNumber;

                // Items of type RehostCm show their binding's description in the binding column,
                // and all other items show their host ID.
                if (rehostInfo is RehostCm)
                {
                    dataGridViewRow.Cells[colBinding.Name].Value = (rehostInfo as RehostCm).Binding.Description;
                }
                else
                {
                    dataGridViewRow.Cells[colBinding.Name].Value = rehostInfo.HostID;
                }

                // The available count sums the quantities of the items that share the first item's
                // host ID, then adds one for each of those items with quantity zero. For example,
                // quantities 3, 0 and 2 on that host give 5 + 1 = 6. Items in the group on other
                // hosts are ignored.
                int total = group.Where(r => r.RehostInfo.HostID == rehostInfo.HostID).Sum(r => r.RehostInfo.Quantity);
                int mixedTypeCount = group.Count(r => r.RehostInfo.HostID == rehostInfo.HostID && r.RehostInfo.Quantity == 0);
                total += mixedTypeCount;                                
                // A total of zero or less is shown as the not-applicable text instead of a number.
                if (total > 0)
                {
                    dataGridViewRow.Cells[colAvailable.Name].Value = new IntString(total);
                }
                else
                {
                    dataGridViewRow.Cells[colAvailable.Name].Value = new IntString(Strings.NotApplicableAbbr);
                }

                // format expiration fields
                if (rehostInfo.Expiration != null)
                {
                    DateTime expires = (DateTime)rehostInfo.Expiration;
                    dataGridViewRow.Cells[colExpires.Name].Value = expires.ToShortDateString();

                    TimeSpan toGo = expires - DateTime.Now;
                    // TimeSpan.Days truncates toward zero. So 23 hours left and 5 hours past both
                    // give 0 and read as expiring today, and only a full day or more past gives
                    // the expired note. Exactly 1 day uses the singular text, and 2 or more use
                    // the plural.
                    int days = toGo.Days;
                    if (days < 0)
                    {
                        dataGridViewRow.Cells[colNotes.Name].Value = Strings.RenewNoteExpired;
                    }
                    else if (days == 0)
                    {
                        dataGridViewRow.Cells[colNotes.Name].Value = Strings.RenewNoteExpiresToday;
                    }
                    else if (days <= 1)
                    {
                        dataGridViewRow.Cells[colNotes.Name].Value = string.Format(Strings.RenewNoteDay, days.ToString("0.##"));
                    }
                    else
                    {
                        dataGridViewRow.Cells[colNotes.Name].Value = string.Format(Strings.RenewNoteDays, days.ToString("0.##"));
                    }
                }
                else
                {
                    dataGridViewRow.Cells[colExpires.Name].Value = Strings.Permanent;
                }

                if (refreshInfo.ExpirationDate != null)
                {
                    DateTime expires = (DateTime)refreshInfo.ExpirationDate;
                    dataGridViewRow.Cells[colNewExpiration.Name].Value = expires.ToShortDateString();
                }
                else
                {
                    dataGridViewRow.Cells[colNewExpiration.Name].Value = Strings.Permanent;
                }

                // When the new expiration equals the current one, the new-version note replaces
                // any expiry note written above.
                if (refreshInfo.ExpirationDate == rehostInfo.Expiration)
                {
                    dataGridViewRow.Cells[colNotes.Name].Value = Strings.RenewNewVersion;
                }

                // configure Select cell
                CustomDataGrid.SetCellState(dataGridViewRow.Cells[colSelect.Name], false);

                // A single row that validates is enough to switch the prompt to the standard text.
                // An empty grid keeps the all-invalid text.
                if (this.ValidateRow(dataGridViewRow))
                {
                    allInvalid = false;
                }
            }

            if (allInvalid)
            {
                this.labelPrompt.Text = Strings.AllInvalidRefresh;
            }
            else
            {
                // The standard prompt includes the navigation title of the next page.
                this.labelPrompt.Text = string.Format(Strings.StandardRefresh, this.NextPageNavigationTitle);
            }
        }

        public override bool IsNextStepEnabled
        {
            get
            {
                // An empty grid always keeps Next disabled.
                if (this.gridSelect.Rows.Count < 1)
                {
                    return false;
                }
                foreach (DataGridViewRow row in this.gridSelect.Rows)
                {
                    // A checkbox value that is null or false counts as not selected. The first
                    // ticked row with empty error text enables Next.
                    if (row.Cells[colSelect.Name].Value as bool? == true && string.IsNullOrEmpty(row.ErrorText))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Ticked items go to the presenter only when there are any. On Success the grid is
        /// emptied. Navigation is refused only for FailButContinue, so any other result code still
        /// lets the wizard move on.
        /// </summary>
        public override bool NavigateToNextPageApproved()
        {
            RefreshResult result = null;
            RefreshList list = GetSelectedRefreshItemsFromGrid(this.gridSelect);

            if (list.Any())
            {
                result = this.actionHandler.OnRefresh(list);
            }
            if (result.Code == RefreshResultCode.Success)
            {
                this.gridSelect.Rows.Clear();
            }
            return result.Code != RefreshResultCode.FailButContinue;
        }

        private RefreshList GetSelectedRefreshItemsFromGrid(DataGridView grid)
        {
            RefreshList returnList = new RefreshList();
            foreach (DataGridViewRow row in grid.Rows)
            {
                // Only rows whose checkbox value is true contribute. Each such row adds every item
                // of its group, not just the displayed first item.
                if ((bool?)row.Cells[this.colSelect.Name].Value == true)
                {
                    if (row.Tag is List<RefreshInfo> listOfRefreshInfos)
                    {
                        foreach (RefreshInfo refreshInfo in listOfRefreshInfos)
                        {
                            returnList.Add(refreshInfo);
                        }
                    }
                }
            }
            return returnList;
        }

        /// <summary>
        /// Hook to handle checkbox clicks immediately
        /// </summary>
        /// <remarks>
        /// See more details here:
        /// http://msdn.microsoft.com/en-us/library/system.windows.forms.datagridview.currentcelldirtystatechanged.aspx
        /// </remarks>
        private void gridSelect_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            DataGridViewRow row = this.gridSelect.CurrentRow;
            // CurrentRow is null when the grid has no current cell. In that case the method
            // returns without committing anything.
            if (row == null)
            {
                return;
            }

            if (row.Cells[this.colSelect.Name].Value as bool? == true)
            {
                // Revalidating the row also posts NextStepEnableUpdated.
                this.ValidateRow(row);
            }
            // Commit the change so checkbox changes are valid
            this.gridSelect.CommitEdit(DataGridViewDataErrorContexts.Commit);            
        }

        /// <summary>
        /// Validates a row.  Must be called after each permutation within the row.
        /// </summary>
        /// <param name="rowToValidate"></param>
        /// <returns>True if the row holds an item that is displayed as refreshable</returns>
        private bool ValidateRow(DataGridViewRow rowToValidate)
        {
            // Error text from any earlier check is cleared first, because IsNextStepEnabled reads
            // it to decide whether a ticked row counts.
            rowToValidate.ErrorText = string.Empty;
            RefreshInfo refreshInfo = (rowToValidate.Tag as List<RefreshInfo>).FirstOrDefault();
            // A row with no items, or whose first item is not marked for display as refreshable,
            // returns false and posts no notification.
            if (refreshInfo == null || refreshInfo.DisplayOnRefreshable == false)
            {
                return false;
            }
            if (!string.IsNullOrEmpty(refreshInfo.RehostInfo.Error))
            {
                // An item with a rehost error still counts as refreshable, but its row is
                // deemphasized and the state of its select cell is set. The error text replaces
                // the notes only when the item has an expiration.
                CustomDataGrid.SetRowState(rowToValidate, CustomDataGrid.RowState.Deemphasized);
                CustomDataGrid.SetCellState(rowToValidate.Cells[this.colSelect.Name], true);
                if (refreshInfo.RehostInfo.Expiration != null)
                {
                    rowToValidate.Cells[colNotes.Name].Value = refreshInfo.RehostInfo.Error;
                }
            }

            NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            return true;
        }

        private void gridSelect_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            try
            {
                if (this.gridSelect.CurrentRow == null)
                {
                    return;
                }

                // Every committed value change, in any column, asks the wizard to re-read
                // IsNextStepEnabled. Any exception raised here is swallowed.
                NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            }
            catch { }
        }

        private void QuantityToRehost_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only control keys, such as Backspace, and digits get through. Any other key is
            // marked as handled and never reaches the text.
            if (char.IsControl(e.KeyChar) == false && char.IsDigit(e.KeyChar) == false)
            {
                e.Handled = true;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Region Form Designer Generated Code

        private IContainer components;
        private TableLayoutPanel tableLayoutPanel1;
        private Label labelPrompt;
        private CustomDataGrid gridSelect;
        private FlowLayoutPanel flowLayoutPanelImport;
        private DataGridViewCheckBoxColumn colSelect;
        private DataGridViewTextBoxColumn colProductName;
        private DataGridViewTextBoxColumn colSerialNumber;
        private DataGridViewTextBoxColumn colBinding;
        private DataGridViewTextBoxColumn colAvailable;
        private DataGridViewTextBoxColumn colExpires;
        private DataGridViewTextBoxColumn colNewExpiration;
        private DataGridViewTextBoxColumn colNotes;
        private DataGridViewTextBoxColumn colBlank;

        /// <summary>
        /// Fixes the grid's column order: select, product, serial, binding, available, expires, new
        /// expiration, notes, and a Fill column that takes the remaining width. Every column except
        /// select is read-only.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PageRefreshSelectActivations));
            DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
            this.tableLayoutPanel1 = new TableLayoutPanel();
            this.labelPrompt = new Label();
            this.gridSelect = new CustomDataGrid();
            this.flowLayoutPanelImport = new FlowLayoutPanel();
            this.colSelect = new DataGridViewCheckBoxColumn();
            this.colProductName = new DataGridViewTextBoxColumn();
            this.colSerialNumber = new DataGridViewTextBoxColumn();
            this.colBinding = new DataGridViewTextBoxColumn();
            this.colAvailable = new DataGridViewTextBoxColumn();
            this.colExpires = new DataGridViewTextBoxColumn();
            this.colNewExpiration = new DataGridViewTextBoxColumn();
            this.colNotes = new DataGridViewTextBoxColumn();
            this.colBlank = new DataGridViewTextBoxColumn();
            this.tableLayoutPanel1.SuspendLayout();
            ((ISupportInitialize)(this.gridSelect)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.gridSelect, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.flowLayoutPanelImport, 0, 2);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelPrompt
            // 
            resources.ApplyResources(this.labelPrompt, "labelPrompt");
            this.labelPrompt.Name = "labelPrompt";
            // 
            // gridSelect
            // 
            this.gridSelect.Columns.AddRange(new DataGridViewColumn[] {
            this.colSelect,
            this.colProductName,
            this.colSerialNumber,
            this.colBinding,
            this.colAvailable,
            this.colExpires,
            this.colNewExpiration,
            this.colNotes,
            this.colBlank});
            dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle.BackColor = SystemColors.Window;
            dataGridViewCellStyle.Font = new Font("Arial", 9.75F);
            dataGridViewCellStyle.ForeColor = Color.Black;
            dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
            dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
            dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
            this.gridSelect.DefaultCellStyle = dataGridViewCellStyle;
            resources.ApplyResources(this.gridSelect, "gridSelect");
            this.gridSelect.Name = "gridSelect";
            this.gridSelect.CellValueChanged += new DataGridViewCellEventHandler(this.gridSelect_CellValueChanged);
            this.gridSelect.CurrentCellDirtyStateChanged += new EventHandler(this.gridSelect_CurrentCellDirtyStateChanged);
            // 
            // flowLayoutPanelImport
            // 
            resources.ApplyResources(this.flowLayoutPanelImport, "flowLayoutPanelImport");
            this.flowLayoutPanelImport.Name = "flowLayoutPanelImport";
            // 
            // colSelect
            // 
            this.colSelect.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSelect, "colSelect");
            this.colSelect.Name = "colSelect";
            // 
            // colProductName
            // 
            this.colProductName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colProductName, "colProductName");
            this.colProductName.Name = "colProductName";
            this.colProductName.ReadOnly = true;
            // 
            // colSerialNumber
            // 
            this.colSerialNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colSerialNumber, "colSerialNumber");
            this.colSerialNumber.Name = "colSerialNumber";
            this.colSerialNumber.ReadOnly = true;
            // 
            // colBinding
            // 
            this.colBinding.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colBinding, "colBinding");
            this.colBinding.Name = "colBinding";
            this.colBinding.ReadOnly = true;
            // 
            // colAvailable
            // 
            this.colAvailable.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colAvailable, "colAvailable");
            this.colAvailable.Name = "colAvailable";
            this.colAvailable.ReadOnly = true;
            // 
            // colExpires
            // 
            this.colExpires.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colExpires, "colExpires");
            this.colExpires.Name = "colExpires";
            this.colExpires.ReadOnly = true;
            // 
            // colNewExpiration
            // 
            this.colNewExpiration.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colNewExpiration, "colNewExpiration");
            this.colNewExpiration.Name = "colNewExpiration";
            this.colNewExpiration.ReadOnly = true;
            // 
            // colNotes
            // 
            this.colNotes.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.colNotes, "colNotes");
            this.colNotes.Name = "colNotes";
            this.colNotes.ReadOnly = true;
            // 
            // colBlank
            // 
            this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.colBlank, "colBlank");
            this.colBlank.Name = "colBlank";
            this.colBlank.ReadOnly = true;
            // 
            // PageRefreshSelectActivations
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "PageRefreshSelectActivations";
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            ((ISupportInitialize)(this.gridSelect)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
