/*
 * Runs the ADC audit wizard as four pages over one shared AdcInfo: start, download, write-error
 * and summary. The runtime constructor adds the pages in that order, and that order decides which
 * page follows which. After a download, DownloadPage calls ShowPageAfterDownload. That goes to the
 * write-error page if any port reported a failed write or a configuration problem, and otherwise
 * to the page after it. When the write-error page holds unsaved edits, closing the form offers to
 * download them instead.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using RADrvWizardControls;
using AdcAuditorWizard.Properties;
using PelreVo;
using ZenmeTro;

namespace AdcAuditorWizard
{
    /// <summary>
    /// Kept out of COM type export; CoCOMAdcAuditLauncher is the class exposed to COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)] 
    public class AdcAuditorForm : TreeWizardForm
    {
        private DownloadPage m_downloadPage;
        private SummaryPage m_summaryPage;
        private AdcInfo m_adcInfo;
        private IContainer components;
        private AutoHelp autoHelp1;

        public DownloadPage DownloadPage
        {
            get { return m_downloadPage; }
        }

        /// <summary>
        /// Assigned only in the AdcInfo constructor, so it stays null when the designer constructor
        /// is used.
        /// </summary>
        public WriteErrSolPage WriteErrorPage { get; private set; }
        
        public SummaryPage SummaryPage
        {
            get { return m_summaryPage; }
        }

        public AdcInfo AdcInfo 
        {
            get { return m_adcInfo; } 
        }

        /// <summary>
        /// DownloadPage sets this to true at the start of each download. It is cleared by an
        /// error-level configuration problem, a failed port write or an aborted download.
        /// </summary>
        public bool FinishSuccessful { get; set; }
        /// <summary>
        /// Built on the same FullDA instance that is handed to the base wizard.
        /// </summary>
        internal ValidateDevice Validator { get; private set; }

        /// <summary>
        /// For use in the designer only
        /// </summary>
        public AdcAuditorForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// adcInfo must be non-null, because its FullDA is read before the body runs.
        /// </summary>
        public AdcAuditorForm(AdcInfo adcInfo) : base(adcInfo.FullDA)
        {
            m_adcInfo = adcInfo;
            Validator = new ValidateDevice(this, adcInfo.FullDA);
            InitializeComponent();

            // Set after InitializeComponent has applied the resource layout, leaving 24 pixels of
            // client area below the split container.
            WizardsplitContainer.Height = ClientRectangle.Height - 24;

            AdcAuditorStartPage page1 = new AdcAuditorStartPage(this);
            autoHelp1.SetUseAutoHelp(page1, true);
            AddPage(page1);

            m_downloadPage = new DownloadPage(this);
            autoHelp1.SetUseAutoHelp(m_downloadPage, true);
            AddPage(m_downloadPage);

            WriteErrorPage = new WriteErrSolPage(this);
            autoHelp1.SetUseAutoHelp(WriteErrorPage, true);
            AddPage(WriteErrorPage);

            m_summaryPage = new SummaryPage(this);
            autoHelp1.SetUseAutoHelp(m_summaryPage, true);
            AddPage(m_summaryPage);
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Answering Yes cancels the close and tries to start a download of the edits.
            // Answering No lets the form close.
            if (WriteErrorPage.HasEdits)
            {
                if (MessageBox.Show(Resources.ConfirmClose_Edit, string.Empty, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                {
                    e.Cancel = true;
                    TryStartDownload();
                    return;
                }
            }

            foreach (WizardPage item in Pages)
            {
                item.Dirty = false;
            }

            base.OnFormClosing(e);
        }

        public void TryStartDownload()
        {
            // A non-empty status means the download is blocked; the message is shown and the
            // current page stays.
            string status = ValidateDevice.UpdateToDownload(AdcInfo);
            if (!String.IsNullOrEmpty(status))
            {
                MessageBox.Show(status);
                return;
            }

            // Making the download page current runs its OnPageShow, which starts the download
            // thread.
            SetCurrentPage(m_downloadPage);
        }

        internal void ShowSummaryPage()
        {
            SetCurrentPage(m_summaryPage);
        }

        internal void ShowPageAfterDownload()
        {
            // Example: if any port has one FailedMessages entry or one AdcConfigProblems entry,
            // the write-error page is shown. If none do, the next tree node after it is shown,
            // which with the constructor's page order is the summary page.
            if (m_adcInfo.HasAtLeastOneWriteError() || m_adcInfo.HasAtLeastOneConfigProblem())
            {
                SetCurrentPage(WriteErrorPage);
            } 
            else
            {
                SetCurrentPage(GetNextWizardPageTreeNode(FindWizardPageTreeNode(WriteErrorPage)));
            }
        }

        public void RequestHelp(Control control)
        {
            autoHelp1.RequestHelp(control);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The help registry key depends on PROCESSOR_ARCHITEW6432, which is set for a 32-bit
        /// process on 64-bit Windows; in that case the Wow6432Node path is used.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AdcAuditorForm));
            autoHelp1 = new AutoHelp(components);
            treePagePanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            WizardsplitContainer.Panel1.SuspendLayout();
            WizardsplitContainer.SuspendLayout();
            ((ISupportInitialize)wizardInfoProvider).BeginInit();
            ((ISupportInitialize)wizardErrorProvider).BeginInit();
            SuspendLayout();
            // 
            // cancelBtn
            // 
            resources.ApplyResources(cancelBtn, "cancelBtn");
            wizardToolTip.SetToolTip(cancelBtn, resources.GetString("cancelBtn.ToolTip"));
            // 
            // hlpButton
            // 
            wizardToolTip.SetToolTip(hlpButton, resources.GetString("hlpButton.ToolTip"));
            // 
            // nextButton
            // 
            resources.ApplyResources(nextButton, "nextButton");
            wizardToolTip.SetToolTip(nextButton, resources.GetString("nextButton.ToolTip"));
            // 
            // finishButton
            // 
            resources.ApplyResources(finishButton, "finishButton");
            wizardToolTip.SetToolTip(finishButton, resources.GetString("finishButton.ToolTip"));
            // 
            // treePagePanel
            // 
            resources.ApplyResources(treePagePanel, "treePagePanel");
            // 
            // pagePanel
            // 
            resources.ApplyResources(pagePanel, "pagePanel");
            // 
            // wizNavTreeViewPanel
            // 
            resources.ApplyResources(wizNavTreeViewPanel, "wizNavTreeViewPanel");
            // 
            // wizNavTreeView
            // 
            wizNavTreeView.LineColor = Color.Black;
            // 
            // buttonPanel
            // 
            resources.ApplyResources(buttonPanel, "buttonPanel");
            // 
            // buttonPanelTopBorderGroupBox
            // 
            resources.ApplyResources(buttonPanelTopBorderGroupBox, "buttonPanelTopBorderGroupBox");
            // 
            // backButton
            // 
            resources.ApplyResources(backButton, "backButton");
            wizardToolTip.SetToolTip(backButton, resources.GetString("backButton.ToolTip"));
            // 
            // wizNavTreeViewImageList
            // 
            wizNavTreeViewImageList.ImageStream = (ImageListStreamer)resources.GetObject("wizNavTreeViewImageList.ImageStream") ?? wizNavTreeViewImageList.ImageStream;
            wizNavTreeViewImageList.Images.SetKeyName(0, "");
            wizNavTreeViewImageList.Images.SetKeyName(1, "");
            wizNavTreeViewImageList.Images.SetKeyName(2, "");
            wizNavTreeViewImageList.Images.SetKeyName(3, "");
            wizNavTreeViewImageList.Images.SetKeyName(4, "");
            wizNavTreeViewImageList.Images.SetKeyName(5, "");
            wizNavTreeViewImageList.Images.SetKeyName(6, "");
            wizNavTreeViewImageList.Images.SetKeyName(7, "");
            wizNavTreeViewImageList.Images.SetKeyName(8, "");
            wizNavTreeViewImageList.Images.SetKeyName(9, "");
            wizNavTreeViewImageList.Images.SetKeyName(10, "");
            // 
            // WizardsplitContainer
            // 
            WizardsplitContainer.Panel1Collapsed = true;
            // 
            // applyButton
            // 
            wizardToolTip.SetToolTip(applyButton, resources.GetString("applyButton.ToolTip"));
            // 
            // autoHelp1
            // 
            autoHelp1.OverrideHelpFileName = "PVDrives";
            if (!string.IsNullOrEmpty(Environment.GetEnvironmentVariable("PROCESSOR_ARCHITEW6432")))
            {
                autoHelp1.RegistryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Wow6432Node\\Fenlevio Software\\DrivesAOP";
            }
            else
            {
                autoHelp1.RegistryKeyPath = "HKEY_LOCAL_MACHINE\\SOFTWARE\\Fenlevio Software\\DrivesAOP";
            }
            autoHelp1.RegistryKeyValue = "PeripheralGroupsPath";
            // 
            // AdcAuditorForm
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = AutoScaleMode.Font;
            Name = "AdcAuditorForm";
            ShowIcon = false;
            ShowNavigationTree = false;
            ShowPageOfInTitle = false;
            autoHelp1.SetUseAutoHelp(this, true);
            treePagePanel.ResumeLayout(false);
            buttonPanel.ResumeLayout(false);
            buttonPanel.PerformLayout();
            WizardsplitContainer.Panel1.ResumeLayout(false);
            WizardsplitContainer.ResumeLayout(false);
            ((ISupportInitialize)wizardInfoProvider).EndInit();
            ((ISupportInitialize)wizardErrorProvider).EndInit();
            ResumeLayout(false);
        }
    }
}
