using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using TorvaZa.FactoryTalk.FTACore;
using TorvaZa.FactoryTalk.FTAManager.Presenter;

namespace TorvaZa.FactoryTalk.FTAManager.View
{
    /// <summary>
    /// Keeps the items of a list that no page shows, in the presenter's order.
    /// </summary>
    public class ListFacade<TItem> : IListFacade<TItem> where TItem : class
    {
        public readonly List<TItem> Items = new List<TItem>();

        public void InsertAtIndex(int index, TItem item) { this.Items.Insert(index, item); }
        public void RemoveAtIndex(int index) { this.Items.RemoveAt(index); }
        public void UpdateAtIndex(int index, TItem item) { this.Items[index] = item; }
        public void Clear() { this.Items.Clear(); }
    }

    /// <summary>
    /// The Activation Manager's window: the pages on the left, the chosen page on the right, and
    /// the progress window of the presenter's background operations.
    /// </summary>
    public class FTAManagerForm : Form, IView
    {
        private readonly IUserActionHandler actionHandler;
        private readonly ListBox navigation = new ListBox();
        private readonly Panel pageHost = new Panel();
        private readonly Dictionary<PageID, PageBase> pages = new Dictionary<PageID, PageBase>();
        private readonly Dictionary<PageID, string> titles = new Dictionary<PageID, string>();
        private readonly List<KeyValuePair<PageID, Func<PageBase>>> pageFactories = new List<KeyValuePair<PageID, Func<PageBase>>>();
        private readonly ListFacade<FeatureInfo> listBorrow = new ListFacade<FeatureInfo>();
        private readonly ListFacade<FeatureInfo> listFindActivations = new ListFacade<FeatureInfo>();
        private readonly ManualResetEvent progressLoaded = new ManualResetEvent(false);
        private readonly PageID startPage;
        private ProgressForm progressForm;
        private PageBase currentPage;

        public FTAManagerForm(IUserActionHandler actionHandler, PageID startPage)
        {
            this.actionHandler = actionHandler;
            this.startPage = startPage;
            this.Text = "Activation Manager";
            this.Size = new Size(900, 560);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.AddPage(PageID.GetNewActivations, Strings.NavTitleGetNewActivations, () => new PageGetNewActivations(null, this.actionHandler));
            this.AddPage(PageID.Refresh, Strings.NavTitleRefresh, () => new PageRefresh(null, this.actionHandler));
            this.AddPage(PageID.ManualRehost, Strings.NavTitleManualRehost, () => new PageManualRehost(null, this.actionHandler));
            this.AddPage(PageID.ManageServer, Strings.NavTitleManageServer, () => new PageManageServer(null, this.actionHandler));
            this.AddPage(PageID.ConfigCMServer, Strings.NavTitleConfigCMServer, () => new PageConfigCMServer(null, this.actionHandler, (PageManageServer)this.GetPage(PageID.ManageServer)));
            this.AddPage(PageID.FileAccess, Strings.NavTitleFileAccess, () => new PageFileAccess(null, this.actionHandler));
            this.navigation.FormattingEnabled = true;
            this.navigation.Format += (sender, e) => e.Value = this.titles[(PageID)e.ListItem];
            this.navigation.Dock = DockStyle.Left;
            this.navigation.Width = 210;
            this.navigation.SelectedIndexChanged += this.OnNavigationSelected;
            this.pageHost.Dock = DockStyle.Fill;
            this.pageHost.Padding = new Padding(8);
            this.Controls.Add(this.pageHost);
            this.Controls.Add(this.navigation);
            this.Load += (sender, e) => this.actionHandler.OnNavigationRequest(this.startPage);
        }

        private void AddPage(PageID id, string title, Func<PageBase> create)
        {
            this.titles[id] = title;
            this.pageFactories.Add(new KeyValuePair<PageID, Func<PageBase>>(id, create));
            this.navigation.Items.Add(id);
        }

        private PageBase GetPage(PageID id)
        {
            PageBase page;
            if (!this.pages.TryGetValue(id, out page))
            {
                Func<PageBase> create = this.pageFactories.Find(f => f.Key == id).Value;
                if (create == null)
                {
                    return null;
                }
                page = create();
                page.Dock = DockStyle.Fill;
                page.Visible = false;
                this.pages[id] = page;
                this.pageHost.Controls.Add(page);
            }
            return page;
        }

        private void OnNavigationSelected(object sender, EventArgs e)
        {
            if (this.navigation.SelectedItem is PageID && (this.currentPage == null || (PageID)this.navigation.SelectedItem != this.currentPage.GetPageID))
            {
                this.actionHandler.OnNavigationRequest((PageID)this.navigation.SelectedItem);
            }
        }

        public Control InvocationControl { get { return this; } }

        public IListFacade<FeatureInfo> ListBorrow { get { return this.listBorrow; } }

        public IListFacade<FeatureInfo> ListFindActivations { get { return this.listFindActivations; } }

        public List<FeatureInfo> BorrowedFeatures { get; private set; }

        public bool RefreshFeaturesEnabled { get; private set; }

        public void SetRefreshFeaturesEnabled(bool shouldEnable)
        {
            this.RefreshFeaturesEnabled = shouldEnable;
        }

        public void SetBorrowedFeatures(List<FeatureInfo> features)
        {
            this.BorrowedFeatures = features;
        }

        /// <summary>
        /// Shows the page; a page that is not in this window leaves the current one in place.
        /// </summary>
        public void NavigateToPage(PageID page)
        {
            PageBase next = this.GetPage(page);
            if (next == null || next == this.currentPage)
            {
                return;
            }
            if (this.currentPage != null)
            {
                if (!this.currentPage.PageDidBecomeInactive())
                {
                    return;
                }
                this.currentPage.Visible = false;
            }
            this.currentPage = next;
            next.Visible = true;
            this.navigation.SelectedItem = page;
            this.Text = "Activation Manager - " + next.PageNavigationTitle;
            next.PageDidBecomeActive();
        }

        public void ShowHelp(string helpFile)
        {
            if (File.Exists(helpFile))
            {
                Process.Start(helpFile);
            }
            else
            {
                MessageBox.Show(this, helpFile, Strings.CaptionCantBrowse, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        public void ProgressFormCreate(string caption)
        {
            this.progressLoaded.Reset();
            this.progressForm = new ProgressForm(caption, string.Empty, false, this.progressLoaded);
        }

        public void ProgressFormIndeterminateCreate(string caption, string initialStatus)
        {
            this.progressLoaded.Reset();
            this.progressForm = new ProgressForm(caption, initialStatus, true, this.progressLoaded);
        }

        public void ProgressFormShowModal()
        {
            this.progressForm.ShowDialog(this);
            this.progressForm.Dispose();
        }

        public void ProgressFormWaitForLoad()
        {
            this.progressLoaded.WaitOne();
        }

        public bool ProgressFormUserCanceled { get { return this.progressForm != null && this.progressForm.UserCanceled; } }

        private void OnProgressForm(Action<ProgressForm> action)
        {
            ProgressForm form = this.progressForm;
            if (form.InvokeRequired)
            {
                form.Invoke(action, form);
            }
            else
            {
                action(form);
            }
        }

        public void ProgressFormReportProgress(string message, int percentDone)
        {
            this.OnProgressForm(f => f.ReportProgress(message, percentDone));
        }

        public void ProgressFormUpdateProgress(string message)
        {
            this.OnProgressForm(f => f.UpdateProgress(message));
        }

        public void ProgressFormAddResult(string result)
        {
            this.OnProgressForm(f => f.AddResult(result));
        }

        public void ProgressFormClose()
        {
            this.OnProgressForm(f => f.Finish());
        }
    }
}
