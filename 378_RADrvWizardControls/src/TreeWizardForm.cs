using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>What happened to a page.</summary>
    public enum PageChange
    {
        Shown,
        Unshown,
        Cancel
    }

    public class WizardPageEventArgs : EventArgs
    {
        public WizardPageEventArgs(WizardPage page, PageChange change)
        {
            Page = page;
            Change = change;
        }

        public WizardPage Page { get; private set; }
        public PageChange Change { get; private set; }
    }

    public delegate void WizardPageEventHandler(object sender, WizardPageEventArgs e);

    /// <summary>
    /// Wizard form: a tree of the pages on the left, the current page on the right and the
    /// Back / Next / Finish / Cancel / Apply buttons below. Pages appear in the order added.
    /// Finish applies the changes of every page to the drive and closes; Cancel closes without
    /// writing.
    /// </summary>
    public partial class TreeWizardForm : RADrvAPIForm
    {
        private readonly List<WizardPage> pages = new List<WizardPage>();
        private int current = -1;

        protected Panel treePagePanel;
        protected Panel pagePanel;
        protected SplitContainer WizardsplitContainer;
        protected GroupBox buttonPanelTopBorderGroupBox;
        protected Panel buttonPanel;
        protected Panel wizNavTreeViewPanel;
        protected Label wizNavTreeViewLabel;
        protected TreeView wizNavTreeView;
        protected ImageList wizNavTreeViewImageList;
        protected Button backButton;
        protected Button nextButton;
        protected Button finishButton;
        protected Button cancelBtn;
        protected Button applyButton;
        protected Button hlpButton;

        public TreeWizardForm() : this(null)
        {
        }

        public TreeWizardForm(DeviceAccess da) : base(da)
        {
            treePagePanel = new Panel { Dock = DockStyle.Fill, Name = "treePagePanel" };
            pagePanel = new Panel { Dock = DockStyle.Fill, Name = "pagePanel" };
            buttonPanelTopBorderGroupBox = new GroupBox { Dock = DockStyle.Top, Height = 2, Name = "buttonPanelTopBorderGroupBox" };
            buttonPanel = new Panel { Dock = DockStyle.Bottom, Height = 40, Name = "buttonPanel" };
            buttonPanel.Controls.Add(buttonPanelTopBorderGroupBox);
            wizNavTreeViewPanel = new Panel { Dock = DockStyle.Fill, Name = "wizNavTreeViewPanel" };
            WizardsplitContainer = new SplitContainer { Dock = DockStyle.Fill, Name = "WizardsplitContainer" };
            wizNavTreeViewLabel = new Label { Dock = DockStyle.Top, Height = 20, Name = "wizNavTreeViewLabel" };
            wizNavTreeViewImageList = new ImageList(formComponents);
            // The tree's page-state icons; blank placeholders.
            for (int i = 0; i < 11; i++) wizNavTreeViewImageList.Images.Add(new Bitmap(16, 16));
            wizNavTreeView = new TreeView { Dock = DockStyle.Fill, HideSelection = false, Name = "wizNavTreeView" };
            wizNavTreeView.BeforeSelect += (s, e) =>
            {
                // The tree moves between pages like Back/Next: a jump forward needs every page
                // on the way to be legal.
                int target = pages.IndexOf((WizardPage)e.Node.Tag);
                if (ForceSequentialPages && target > current + 1) e.Cancel = true;
                else if (target != current && !GoTo(target)) e.Cancel = true;
            };
            wizNavTreeViewPanel.Controls.Add(wizNavTreeView);
            wizNavTreeViewPanel.Controls.Add(wizNavTreeViewLabel);

            backButton = AddButton("backButton", "< Back", (s, e) => GoTo(current - 1));
            nextButton = AddButton("nextButton", "Next >", (s, e) => GoTo(current + 1));
            finishButton = AddButton("finishButton", "Finish", (s, e) => OnFinish());
            cancelBtn = AddButton("cancelBtn", "Cancel", (s, e) => OnCancel());
            applyButton = AddButton("applyButton", "Apply", (s, e) => ApplyChanges());
            hlpButton = AddButton("hlpButton", "Help", null);
            hlpButton.Enabled = false;

            ClientSize = new Size(760, 520);
            WizardsplitContainer.Panel1.Controls.Add(wizNavTreeViewPanel);
            WizardsplitContainer.Panel2.Controls.Add(pagePanel);
            treePagePanel.Controls.Add(WizardsplitContainer);
            Controls.Add(treePagePanel);
            Controls.Add(buttonPanel);
            StartPosition = FormStartPosition.CenterScreen;
            WizardsplitContainer.SplitterDistance = 200;
        }

        private Button AddButton(string name, string text, EventHandler click)
        {
            Button b = new Button { Name = name, Text = text, Width = 80, Top = 8 };
            b.Left = 8 + (buttonPanel.Controls.Count - 1) * 88;
            if (click != null) b.Click += click;
            buttonPanel.Controls.Add(b);
            return b;
        }

        /// <summary>Raised when a page is shown or left, and for each shown page when the wizard is
        /// cancelled.</summary>
        public event WizardPageEventHandler WizardPageWasUpdated;

        private void PageUpdated(WizardPage page, PageChange change)
        {
            WizardPageWasUpdated?.Invoke(this, new WizardPageEventArgs(page, change));
        }

        /// <summary>Shows or hides the Apply button.</summary>
        public bool ShowApplyButton
        {
            get { return applyButton.Visible; }
            set { applyButton.Visible = value; }
        }

        /// <summary>Shows the page's TreeItemText (changed since it was added) in the tree.</summary>
        public void UpdateNavTreeItemTextForPage(WizardPage page)
        {
            int index = pages.IndexOf(page);
            if (index >= 0) wizNavTreeView.Nodes[index].Text = page.PageTitle;
        }

        /// <summary>Shows or hides the tree of pages.</summary>
        public bool ShowNavigationTree
        {
            get { return !WizardsplitContainer.Panel1Collapsed; }
            set { WizardsplitContainer.Panel1Collapsed = !value; }
        }

        private string titleWithoutPage;

        /// <summary>Adds "(Page n of m)" to the form's title.</summary>
        public bool ShowPageOfInTitle
        {
            get { return titleWithoutPage != null; }
            set
            {
                if (value == ShowPageOfInTitle) return;
                if (value) titleWithoutPage = Text;
                else
                {
                    Text = titleWithoutPage;
                    titleWithoutPage = null;
                }
                UpdateTitle();
            }
        }

        private void UpdateTitle()
        {
            if (titleWithoutPage != null && current >= 0)
                Text = string.Format("{0} (Page {1} of {2})", titleWithoutPage, current + 1, pages.Count);
        }

        public IList<WizardPage> Pages
        {
            get { return pages.AsReadOnly(); }
        }

        public WizardPage CurrentPage
        {
            get { return current >= 0 && current < pages.Count ? pages[current] : null; }
        }

        public void AddPage(WizardPage page)
        {
            InsertPage(pages.Count, page);
        }

        public void InsertPage(int index, WizardPage page)
        {
            page.Wizard = this;
            page.Visible = false;
            page.Dock = DockStyle.Fill;
            pages.Insert(index, page);
            if (index <= current) current++;
            wizNavTreeView.Nodes.Insert(index, new TreeNode(page.PageTitle) { Tag = page });
        }

        /// <summary>Inserts a page after another one (at the end when that one is not in the
        /// wizard).</summary>
        public void InsertPage(WizardPage page, WizardPage after)
        {
            InsertPage(page, after, false);
        }

        /// <summary>Inserts a page after another one, or before it: pages inserted before the
        /// same page one after the other keep the order of the calls (as the PF700S wizard's
        /// motor control page relies on). A page already in the wizard stays where it is.</summary>
        public void InsertPage(WizardPage page, WizardPage reference, bool before)
        {
            if (pages.Contains(page)) return;
            int index = pages.IndexOf(reference);
            InsertPage(index < 0 ? pages.Count : before ? index : index + 1, page);
        }

        public void RemovePage(WizardPage page)
        {
            int index = pages.IndexOf(page);
            if (index < 0) return;
            if (index == current) GoTo(index > 0 ? index - 1 : 0);
            pages.RemoveAt(index);
            wizNavTreeView.Nodes.RemoveAt(index);
            pagePanel.Controls.Remove(page);
            if (index < current) current--;
        }

        public WizardPage GetPage(int index)
        {
            return pages[index];
        }

        public int PageCount
        {
            get { return pages.Count; }
        }

        public void SetCurrentPage(WizardPage page)
        {
            GoTo(pages.IndexOf(page));
        }

        public void SetCurrentPage(int index)
        {
            GoTo(index);
        }

        /// <summary>When set, the wizard stays on the current page: Back, Next and the tree move
        /// nowhere (Cancel still closes).</summary>
        public bool LockWizardInCurrentPage { get; set; }

        /// <summary>When set, the tree moves forward one page at a time only, as Next does.</summary>
        public bool ForceSequentialPages { get; set; }

        /// <summary>When cleared, Finish closes without writing the pages' changes (the pages write
        /// their parameters themselves).</summary>
        public bool WritePagesOnFinish { get; set; } = true;

        /// <summary>When set, Finish asks before finishing while some pages have not been shown.</summary>
        public bool WarnIfStepsNotCompleted { get; set; }

        /// <summary>Raised once the form has loaded and shown its first page.</summary>
        public event EventHandler OnLoadFinishedHandler;

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            if (pages.Count > 0 && current < 0) GoTo(0);
            OnLoadFinishedHandler?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Shows the page at index. Moving forward needs the current page (and any skipped page
        /// already shown) to be legal; moving back is always allowed.
        /// </summary>
        public bool GoTo(int index)
        {
            if (index < 0 || index >= pages.Count) return false;
            if (LockWizardInCurrentPage && current >= 0 && index != current) return false;
            if (current >= 0 && index > current)
            {
                for (int i = current; i < index; i++)
                    if (pages[i].WizardPageLoaded && !pages[i].IsPageLegal()) return false;
            }
            WizardPage old = CurrentPage;
            if (old != null)
            {
                old.OnPageUnshow();
                old.Visible = false;
                PageUpdated(old, PageChange.Unshown);
            }
            current = index;
            WizardPage page = pages[index];
            if (page.Parent != pagePanel) pagePanel.Controls.Add(page);
            page.Visible = true;
            if (!PageLoaded(page)) return false;
            page.BringToFront();
            page.OnPageShow();
            PageUpdated(page, PageChange.Shown);
            if (wizNavTreeView.SelectedNode != wizNavTreeView.Nodes[index]) wizNavTreeView.SelectedNode = wizNavTreeView.Nodes[index];
            SetActiveButtons();
            UpdateTitle();
            // The focus goes to the page's first control, so that the page's Enter runs.
            page.SelectNextControl(page, true, true, true, false);
            return true;
        }

        /// <summary>Back is enabled after the first page, Next before the last, Finish always (a
        /// wizard's override disables it where it may not finish).</summary>
        public virtual void SetActiveButtons()
        {
            backButton.Enabled = current > 0;
            nextButton.Enabled = current < pages.Count - 1;
            finishButton.Enabled = true;
        }

        public virtual void RefreshPages()
        {
            foreach (WizardPage page in pages)
                if (page.WizardPageLoaded) page.InitializePageParameters();
        }

        /// <summary>Writes the changes of every page that has been shown.</summary>
        public virtual WriteResult ApplyChanges()
        {
            return ApplyChanges(true);
        }

        /// <summary>Writes the changes of every page that has been shown; showErrors lists the
        /// refused writes in a message.</summary>
        public WriteResult ApplyChanges(bool showErrors)
        {
            WriteResult result = new WriteResult();
            foreach (WizardPage page in pages)
                result += page.ApplyChanges();
            if (showErrors && result.HasMajorErrors)
                MessageBox.Show(this, string.Join(Environment.NewLine, (string[])result.Errors.ToArray(typeof(string))), Text, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return result;
        }

        public ArrayList GetPendingChanges()
        {
            ArrayList list = new ArrayList();
            foreach (WizardPage page in pages)
                if (page.WizardPageLoaded) list.AddRange(page.GetPendingChanges());
            return list;
        }

        /// <summary>The pending changes of the pages before the given one (that page's own too when
        /// includePage is set).</summary>
        public ArrayList GetPendingChangesPriorToPage(WizardPage page, bool includePage)
        {
            ArrayList list = new ArrayList();
            foreach (WizardPage p in pages)
            {
                if (p == page && !includePage) break;
                if (p.WizardPageLoaded) list.AddRange(p.GetPendingChanges());
                if (p == page) break;
            }
            return list;
        }

        public ArrayList GetAppliedChanges()
        {
            ArrayList list = new ArrayList();
            foreach (WizardPage page in pages)
                if (page.WizardPageLoaded) list.AddRange(page.GetAppliedChanges());
            return list;
        }

        /// <summary>Finishes: every shown page must be legal; the changes are written and the
        /// form closes with OK, or stays open when the drive refused a write.</summary>
        protected virtual void OnFinish()
        {
            foreach (WizardPage page in pages)
            {
                if (page.WizardPageLoaded && !page.IsPageLegal())
                {
                    SetCurrentPage(page);
                    return;
                }
            }
            if (WarnIfStepsNotCompleted && pages.Exists(p => !p.WizardPageLoaded)
                && MessageBox.Show(this, "Some pages have not been shown. Finish anyway?", Text, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            if (WritePagesOnFinish && ApplyChanges().HasMajorErrors) return;
            DialogResult = DialogResult.OK;
            Close();
        }

        /// <summary>Cancels: the pages undo what they wrote for their own tests; nothing else is
        /// written.</summary>
        protected virtual void OnCancel()
        {
            foreach (WizardPage page in pages)
                if (page.WizardPageLoaded)
                {
                    page.OnWizardCancel();
                    PageUpdated(page, PageChange.Cancel);
                }
            DialogResult = DialogResult.Cancel;
            Close();
        }
    }
}
