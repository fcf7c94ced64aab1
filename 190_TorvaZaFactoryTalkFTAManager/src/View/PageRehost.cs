using System;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// Rehost step: the activations of this computer, to tick the ones to move away.
    /// </summary>
    public class PageRehostSelectActivations : PageBaseStepper
    {
        private readonly ConnectionType connectionType;
        private readonly CustomDataGrid grid = new CustomDataGrid();
        private readonly Label labelPrompt = new Label();

        public PageRehostSelectActivations(PageBase parentPage, IUserActionHandler actionHandler, ConnectionType connectionType)
            : base(parentPage, actionHandler)
        {
            this.connectionType = connectionType;
            this.labelPrompt.Dock = DockStyle.Top;
            this.labelPrompt.Height = 32;
            this.grid.Dock = DockStyle.Fill;
            this.grid.Columns.Add(new DataGridViewCheckBoxColumn { Name = "colSelect", HeaderText = string.Empty, Width = 30 });
            this.grid.Columns.Add("colProductName", "Product");
            this.grid.Columns.Add("colSerialNumber", "Serial number");
            this.grid.Columns.Add("colQuantity", "Quantity");
            this.grid.Columns.Add("colBinding", "Host");
            this.grid.CurrentCellDirtyStateChanged += (sender, e) => this.grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            this.grid.CellValueChanged += (sender, e) => NotificationCenter.PostNotification(this, "NextStepEnableUpdated");
            this.Controls.Add(this.grid);
            this.Controls.Add(this.labelPrompt);
        }

        public override string PageNavigationTitle { get { return Strings.NavTitleRehostSelect; } }

        public override PageID GetPageID
        {
            get
            {
                switch (this.connectionType)
                {
                    case ConnectionType.NoInternet: return PageID.RehostSelectActivationsNoInternet;
                    case ConnectionType.InternetOnAnotherComputer: return PageID.RehostSelectActivationsNearInternet;
                    default: return PageID.RehostSelectActivationsWithInternet;
                }
            }
        }

        public override void PageDidBecomeActive()
        {
            this.grid.Rows.Clear();
            foreach (RehostInfo info in this.actionHandler.OnGetRehostList())
            {
                int index = this.grid.Rows.Add(false, info.ProductName, info.SerialNumber, info.Quantity, info.HostID);
                this.grid.Rows[index].Tag = info;
            }
            this.labelPrompt.Text = this.grid.Rows.Count > 0 ? Strings.NavTitleRehostSelect : Strings.AllInvalidRefresh;
        }

        public override bool IsNextStepEnabled
        {
            get
            {
                foreach (DataGridViewRow row in this.grid.Rows)
                {
                    if (row.Cells["colSelect"].Value as bool? == true)
                        return true;
                }
                return false;
            }
        }

        public override bool NavigateToNextPageApproved()
        {
            var selected = new RehostList();
            foreach (DataGridViewRow row in this.grid.Rows)
            {
                if (row.Cells["colSelect"].Value as bool? == true)
                    selected.Add((RehostInfo)row.Tag);
            }
            return this.actionHandler.OnRehost(this, selected).Code != RehostResultCode.FailAndRetry;
        }
    }

    /// <summary>
    /// Rehost step: what became of each activation chosen to rehost.
    /// </summary>
    public class PageRehostEndNoInternet : PageBaseStepper
    {
        private readonly CustomDataGrid grid = new CustomDataGrid();

        public PageRehostEndNoInternet(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            this.grid.Dock = DockStyle.Fill;
            this.grid.ReadOnly = true;
            this.grid.Columns.Add("colProductName", "Product");
            this.grid.Columns.Add("colSerialNumber", "Serial number");
            this.grid.Columns.Add("colBinding", "Host");
            this.grid.Columns.Add("colResult", "Result");
            this.Controls.Add(this.grid);
        }

        public override string PageNavigationTitle { get { return Strings.NavTitleRehostEndNoInternet; } }

        public override PageID GetPageID { get { return PageID.RehostEndNoInternet; } }

        public override void PageDidBecomeActive()
        {
            this.ClearHistory();
            this.grid.Rows.Clear();
            RehostList results = this.actionHandler.OnGetRehostResults();
            if (results == null)
            {
                return;
            }
            foreach (RehostInfo info in results)
            {
                int index = this.grid.Rows.Add(info.ProductName, info.SerialNumber, info.HostID, string.IsNullOrEmpty(info.Error) ? Strings.RehostSuccess : info.Error);
                this.grid.Rows[index].ErrorText = info.Error ?? string.Empty;
            }
        }
    }

    /// <summary>
    /// Rehost step shown when the web service did not rehost: the error, and where to go on.
    /// </summary>
    public class PageRehostEndInternetFail : PageRefreshEndInternetFail
    {
        public PageRehostEndInternetFail(PageBase parentPage, IUserActionHandler actionHandler, string errorMessage)
            : base(parentPage, actionHandler, errorMessage)
        {
        }

        public override PageID GetPageID { get { return PageID.RehostEndInternetFail; } }
    }

    /// <summary>
    /// The licence servers of this computer: their state, start, stop and refresh.
    /// </summary>
    public class PageManageServer : PageBase
    {
        private readonly Label labelStatus = new Label();

        public PageManageServer(PageBase parentPage, IUserActionHandler actionHandler)
            : base(parentPage, actionHandler)
        {
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 36 };
            foreach (var entry in new[] {
                Tuple.Create("Start", (Action)(() => this.actionHandler.OnServerStartRequested())),
                Tuple.Create("Stop", (Action)(() => this.actionHandler.OnServerStopRequested())),
                Tuple.Create("Refresh", (Action)(() => this.RefreshServer(true))) })
            {
                var button = new Button { Text = entry.Item1, Width = 90 };
                Action act = entry.Item2;
                button.Click += (sender, e) => { act(); this.UpdateStatus(); };
                buttons.Controls.Add(button);
            }
            this.labelStatus.Dock = DockStyle.Top;
            this.labelStatus.Height = 48;
            this.Controls.Add(buttons);
            this.Controls.Add(this.labelStatus);
        }

        public override string PageNavigationTitle { get { return Strings.NavTitleManageServer; } }

        public override PageID GetPageID { get { return PageID.ManageServer; } }

        public override void PageDidBecomeActive()
        {
            this.UpdateStatus();
        }

        /// <summary>
        /// Has the servers read their activations again, serving them on the network or not.
        /// </summary>
        public void RefreshServer(bool runAsServer)
        {
            this.actionHandler.OnServerRefreshRequested(runAsServer);
            this.UpdateStatus();
        }

        private void UpdateStatus()
        {
            this.labelStatus.Text = string.Format("FlexNet server: {0}\nCodeMeter server: {1}", this.actionHandler.OnFNPServerGetStatus(), this.actionHandler.OnCMServerGetStatus());
        }
    }
}
