/*
 * Acts as the results step of the refresh wizard. Each time it becomes active, it clears its
 * history and the grid and then asks the action handler for the refresh results. It writes one row
 * for each distinct pair of serial number and host ID, with the quantities in that pair added
 * together. A row whose first entry has an error shows that error and is marked with it. The
 * prompt reports partial success if any row had an error and total success otherwise.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACommon;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
	public class PageRefreshEndSuccess : PageBaseStepper
	{
		public PageRefreshEndSuccess(PageBase parentPage, IUserActionHandler actionHandler) : base(parentPage, actionHandler)
		{
			this.InitializeComponent();
		}

		public override string PageNavigationTitle
		{
			get
			{
				return Strings.NavTitleRefreshEndSuccess;
			}
		}

		public override PageID GetPageID
		{
			get
			{
				return PageID.RefreshEndSuccess;
			}
		}

		public override void PageDidBecomeActive()
		{
			// flag stays true, so OR-ing it into flag2 sets flag2 as soon as any row has an error.
			bool flag = true;
			this.ClearHistory();
			bool flag2 = false;
			this.gridRehost.Rows.Clear();
			// A null list leaves the grid empty, and the prompt then shows total success.
			RefreshList refreshList = this.actionHandler.OnGetRefreshResults();
			if (refreshList != null)
			{
				// The anonymous-type key compares serial number and host ID by value. For example,
				// three entries with the same pair and quantities 2, 3 and 5 become one row with
				// quantity 10.
				foreach (IGrouping<object, RefreshInfo> grouping in from item in refreshList
				group item by new
				{
					SerialNumber = item.RehostInfo.SerialNumber,
					HostID = item.RehostInfo.HostID
				} into itemGroup
				select itemGroup)
				{
					// Every group has at least one entry. Product name, binding and error are
					// taken only from its first entry, so an error on a later entry in the same
					// group does not appear.
					RehostInfo rehostInfo = grouping.FirstOrDefault<RefreshInfo>().RehostInfo;
					int index = this.gridRehost.Rows.Add();
					DataGridViewRow dataGridViewRow = this.gridRehost.Rows[index];
					dataGridViewRow.Cells["colProductName"].Value = rehostInfo.ProductName;
					dataGridViewRow.Cells["colSerialNumber"].Value = rehostInfo.SerialNumber;
					// RehostCm entries show their binding description, and all other entries show
					// the raw host ID.
					if (rehostInfo is RehostCm)
					{
						dataGridViewRow.Cells["colBinding"].Value = rehostInfo.Binding.Description;
					}
					else
					{
						dataGridViewRow.Cells["colBinding"].Value = rehostInfo.HostID;
					}
					dataGridViewRow.Cells["colQuantity"].Value = grouping.Sum((RefreshInfo r) => r.RehostInfo.Quantity);
					if (!string.IsNullOrEmpty(rehostInfo.Error))
					{
						dataGridViewRow.Cells["colResult"].Value = rehostInfo.Error;
						dataGridViewRow.ErrorText = rehostInfo.Error;
						flag2 |= flag;
					}
					else
					{
						dataGridViewRow.Cells["colResult"].Value = Strings.RehostSuccess;
					}
				}
			}
			if (flag2)
			{
				this.labelPrompt.Text = Strings.RefreshEndNotTotalSuccess;
				return;
			}
			this.labelPrompt.Text = Strings.RefreshEndTotalSuccess;
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PageRefreshEndSuccess));
			DataGridViewCellStyle dataGridViewCellStyle = new DataGridViewCellStyle();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this.labelPrompt = new Label();
			this.gridRehost = new CustomDataGrid();
			this.colProductName = new DataGridViewTextBoxColumn();
			this.colSerialNumber = new DataGridViewTextBoxColumn();
			this.colBinding = new DataGridViewTextBoxColumn();
			this.colQuantity = new DataGridViewTextBoxColumn();
			this.colResult = new DataGridViewTextBoxColumn();
			this.colBlank = new DataGridViewTextBoxColumn();
			this.tableLayoutPanel1.SuspendLayout();
			((ISupportInitialize)this.gridRehost).BeginInit();
			base.SuspendLayout();
			componentResourceManager.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
			this.tableLayoutPanel1.Controls.Add(this.labelPrompt, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.gridRehost, 0, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			componentResourceManager.ApplyResources(this.labelPrompt, "labelPrompt");
			this.labelPrompt.Name = "labelPrompt";
			this.gridRehost.Columns.AddRange(new DataGridViewColumn[]
			{
				this.colProductName,
				this.colSerialNumber,
				this.colBinding,
				this.colQuantity,
				this.colResult,
				this.colBlank
			});
			dataGridViewCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			dataGridViewCellStyle.BackColor = SystemColors.Window;
			dataGridViewCellStyle.Font = new Font("Arial", 9.75f);
			dataGridViewCellStyle.ForeColor = Color.Black;
			dataGridViewCellStyle.SelectionBackColor = SystemColors.Highlight;
			dataGridViewCellStyle.SelectionForeColor = SystemColors.HighlightText;
			dataGridViewCellStyle.WrapMode = DataGridViewTriState.False;
			this.gridRehost.DefaultCellStyle = dataGridViewCellStyle;
			componentResourceManager.ApplyResources(this.gridRehost, "gridRehost");
			this.gridRehost.Name = "gridRehost";
			this.colProductName.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			componentResourceManager.ApplyResources(this.colProductName, "colProductName");
			this.colProductName.Name = "colProductName";
			this.colProductName.ReadOnly = true;
			this.colSerialNumber.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			componentResourceManager.ApplyResources(this.colSerialNumber, "colSerialNumber");
			this.colSerialNumber.Name = "colSerialNumber";
			this.colSerialNumber.ReadOnly = true;
			this.colBinding.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			componentResourceManager.ApplyResources(this.colBinding, "colBinding");
			this.colBinding.Name = "colBinding";
			this.colBinding.ReadOnly = true;
			this.colQuantity.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			componentResourceManager.ApplyResources(this.colQuantity, "colQuantity");
			this.colQuantity.Name = "colQuantity";
			this.colQuantity.ReadOnly = true;
			this.colResult.AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
			componentResourceManager.ApplyResources(this.colResult, "colResult");
			this.colResult.Name = "colResult";
			this.colResult.ReadOnly = true;
			this.colBlank.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
			componentResourceManager.ApplyResources(this.colBlank, "colBlank");
			this.colBlank.Name = "colBlank";
			this.colBlank.ReadOnly = true;
			componentResourceManager.ApplyResources(this, "$this");
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.Controls.Add(this.tableLayoutPanel1);
			base.Name = "PageRefreshEndSuccess";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			((ISupportInitialize)this.gridRehost).EndInit();
			base.ResumeLayout(false);
		}

		private IContainer components;

		private TableLayoutPanel tableLayoutPanel1;

		private Label labelPrompt;

		private CustomDataGrid gridRehost;

		private DataGridViewTextBoxColumn colProductName;

		private DataGridViewTextBoxColumn colSerialNumber;

		private DataGridViewTextBoxColumn colBinding;

		private DataGridViewTextBoxColumn colQuantity;

		private DataGridViewTextBoxColumn colResult;

		private DataGridViewTextBoxColumn colBlank;
	}
}
