using System;
using System.Linq;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// Get new activations: one row a serial number and product key. Next asks the activation web
    /// service about every row; each row's result column says what the service answered, and the
    /// activations of accepted rows are then fetched to this computer.
    /// </summary>
    public class PageGetNewActivations : PageBase
    {
        private readonly CustomDataGrid grid = new CustomDataGrid();
        private readonly Label labelPrompt = new Label();
        private readonly Button buttonNext = new Button();
        private BindingCollection localBindings = new BindingCollection();

        public PageGetNewActivations(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            this.labelPrompt.Dock = DockStyle.Top;
            this.labelPrompt.Height = 40;
            this.labelPrompt.Text = "Enter the serial number and product key of each product to activate, then press Next.";
            this.grid.Dock = DockStyle.Fill;
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colSerialNumber", HeaderText = "Serial number", Width = 120 });
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colProductKey", HeaderText = "Product key", Width = 120 });
            this.grid.Columns.Add(new DataGridViewTextBoxColumn { Name = "colResult", HeaderText = "Result", ReadOnly = true, AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill });
            this.grid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 36 };
            var buttonAdd = new Button { Text = "Add", Width = 90 };
            var buttonRemove = new Button { Text = "Remove", Width = 90 };
            this.buttonNext.Text = "Next >";
            this.buttonNext.Width = 90;
            buttonAdd.Click += (sender, e) => { this.CommitRows(); this.actionHandler.OnAddActivationInfoRequest(); };
            buttonRemove.Click += this.OnRemove;
            this.buttonNext.Click += this.OnNext;
            buttons.Controls.AddRange(new Control[] { this.buttonNext, buttonRemove, buttonAdd });
            this.Controls.Add(this.grid);
            this.Controls.Add(buttons);
            this.Controls.Add(this.labelPrompt);
            NotificationCenter.AddObserver(this.OnRowsChanged, "GetActivationRowAppended");
            NotificationCenter.AddObserver(this.OnRowsChanged, "GetActivationRowsRemoved");
            NotificationCenter.AddObserver(this.OnRowsChanged, "QueryWSHadErrors");
            NotificationCenter.AddObserver(this.OnRowsChanged, "GetActivationWSHadErrors");
            NotificationCenter.AddObserver(this.OnBindingsUpdated, "BindingsUpdated");
        }

        public override string PageNavigationTitle { get { return Strings.NavTitleGetNewActivations; } }

        public override PageID GetPageID { get { return PageID.GetNewActivations; } }

        public override void PageDidBecomeActive()
        {
            if (this.actionHandler.OnGetActivationRequestList().Count == 0)
            {
                this.actionHandler.OnAddActivationInfoRequest();
            }
            this.ShowRows();
        }

        /// <summary>
        /// Grid edits go into the requests before the web service is asked.
        /// </summary>
        private void CommitRows()
        {
            this.grid.EndEdit();
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                var request = (ActRequest)row.Tag;
                request.serial = Convert.ToString(row.Cells["colSerialNumber"].Value).Trim().ToUpperInvariant();
                request.productKey = Convert.ToString(row.Cells["colProductKey"].Value).Replace("-", string.Empty).Trim().ToUpperInvariant();
                request.numberRequest = Math.Max(request.numberRequest, 1);
            }
        }

        private void ShowRows()
        {
            this.grid.Rows.Clear();
            foreach (ActRequest request in this.actionHandler.OnGetActivationRequestList())
            {
                int index = this.grid.Rows.Add(request.serial, request.productKey, ResultText(request));
                this.grid.Rows[index].Tag = request;
                this.grid.Rows[index].ErrorText = request.success == eActReqSuccess.Failure ? request.queryErrorMessage ?? string.Empty : string.Empty;
            }
        }

        private static string ResultText(ActRequest request)
        {
            switch (request.success)
            {
                case eActReqSuccess.Failure:
                    return request.queryErrorMessage;
                case eActReqSuccess.Insufficient:
                    return string.Format("{0} {1}", request.productDesc, string.Join(", ", (request.ProductVersionItems ?? new System.Collections.Generic.List<ProductVersionItem>()).Select(v => v.ProductVersion)));
                case eActReqSuccess.Success:
                    return Strings.RehostSuccess;
                default:
                    return string.Empty;
            }
        }

        private void OnRemove(object sender, EventArgs e)
        {
            this.CommitRows();
            var remove = new ActRequestList();
            foreach (DataGridViewCell cell in this.grid.SelectedCells)
            {
                var request = (ActRequest)this.grid.Rows[cell.RowIndex].Tag;
                if (!remove.Contains(request))
                    remove.Add(request);
            }
            this.actionHandler.OnRemoveActivationInfoRequest(remove);
        }

        private void OnNext(object sender, EventArgs e)
        {
            this.CommitRows();
            bool found = this.actionHandler.OnQueryWebService();
            this.ShowRows();
            if (!found)
            {
                return;
            }
            this.actionHandler.OnBindingRefreshRequest();
            foreach (ActRequest request in this.actionHandler.OnGetActivationRequestList().Where(r => r.success == eActReqSuccess.Insufficient))
            {
                ProductVersionItem version = request.SelectedProductVersionItem ?? (request.ProductVersionItems ?? Enumerable.Empty<ProductVersionItem>().ToList()).FirstOrDefault();
                request.SelectedProductVersionItem = version;
                request.HostID = this.actionHandler.GetBinding(request.HostID, this.localBindings, request.ProductVersionItems, version);
                request.Destination = this.actionHandler.GetActivationFileDestination();
            }
            this.actionHandler.OnRequestActivationsFromWebService();
            this.ShowRows();
        }

        private void OnBindingsUpdated(object sender, NotificationEventArgs e)
        {
            this.localBindings = e["LocalBindings"] as BindingCollection ?? new BindingCollection();
        }

        private void OnRowsChanged(object sender, NotificationEventArgs e)
        {
            if (this.InvokeRequired)
            {
                this.BeginInvoke(new NotificationHandler(this.OnRowsChanged), sender, e);
                return;
            }
            this.ShowRows();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                NotificationCenter.RemoveObserver(this);
            }
            base.Dispose(disposing);
        }
    }
}
