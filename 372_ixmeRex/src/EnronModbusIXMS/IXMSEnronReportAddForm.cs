/*
 * Dialog that collects a register reference and a base tag for a new report, checking them against
 * the reports already in the given configuration. On load it proposes the first free register from
 * 701 to 749. Every edit of either text box, and every return from the tag browser, reruns one
 * validation routine that shows a warning and enables or disables Ok. Ok validates once more
 * before copying the base tag and setting Accepted, so callers should read RegisterReference and
 * BaseTag only when Accepted is true.
 */
using System;
using System.Windows.Forms;

namespace ixmeRex.EnronModbusIXMS
{
    public partial class IXMSEnronReportAddForm : Form
    {
        #region Local Private Declarations

        IXMSEnronModbusConfig config;
        /// <summary>
        /// Stays false unless Accept succeeds, so closing the window any other way reports a
        /// cancel.
        /// </summary>
        private bool accepted;
        private UInt32 registerReference;
        private string baseTag;
        private ZalveLia.ZalveLiaTagSet zalveLiaTagSet;

        #endregion
        #region Properties
        public bool Accepted
        {
            get { return this.accepted; }
        }
        public UInt32 RegisterReference
        {
            get { return this.registerReference; }
        }
        public string BaseTag
        {
            get { return this.baseTag; }
        }
        #endregion
        #region Public Constructors
        public IXMSEnronReportAddForm(IXMSEnronModbusConfig mapConfig,ZalveLia.ZalveLiaTagSet mapZalveLiaTagSet)
        {
            InitializeComponent();
            this.config = mapConfig;
            this.zalveLiaTagSet = mapZalveLiaTagSet;
        }
        #endregion
        #region Private methods
        /// <summary>
        /// Order matters: a zero register is reported as Invalid before the duplicate check runs.
        /// An empty base tag only disables Ok and leaves the warning label as it was.
        /// registerReference is updated on every call, even when validation fails.
        /// </summary>
        bool RefreshAfterEdit()
        {
            this.registerReference = telvoTor.Utility.StringHelper.ToUInt32(this.txtRegisterReference.Text, 0);
            if (this.registerReference == 0)
            {
                this.lblWarning.Text = "Invalid!";
                this.lblWarning.Visible = true;
                this.cmdOk.Enabled = false;
                return false;
            }
            if (CheckRegisterExists(registerReference))
            {
                this.lblWarning.Text = "Already allocated!";
                this.lblWarning.Visible = true;
                this.cmdOk.Enabled = false;
                return false;
            }
            if (String.IsNullOrEmpty(this.txtEnronReportBaseTag.Text))
            {
                this.cmdOk.Enabled = false;
                return false;
            }
            this.lblWarning.Visible = false;
            this.cmdOk.Enabled = true;
            return true;
        }
        /// <summary>
        /// Setting the text fires TextChanged, which validates the proposal. If every register from
        /// 701 to 749 is taken, the box is left unchanged and no validation runs until the user
        /// edits it or presses Ok.
        /// </summary>
        void InitialValues()
        {
            for(uint i=701; i < 750; i++)
            {
                if(!CheckRegisterExists(i))
                {
                    this.txtRegisterReference.Text = i.ToString();
                    return;
                }
            }
        }
        void BrowseBaseTag()
        {
            ZalveLia.ZalveLiaTagFilter zalveLiaTagFilter = new ZalveLia.ZalveLiaTagFilter();
            // The browser is limited to structure tags with exactly one dimension. This matches
            // what IXMSEnronReport.Encode reads: the first member's size and the first dimension's
            // bounds.
            zalveLiaTagFilter.DisableAtomics();
            zalveLiaTagFilter.AllowSTRUCT = true;
            zalveLiaTagFilter.AllowDim0 = false;
            zalveLiaTagFilter.AllowDim1 = true;
            zalveLiaTagFilter.AllowDim2 = false;
            zalveLiaTagFilter.AllowDim3 = false;
            ZalveLia.ZalveLiaTagBrowser zalveLiaTagBrowser = new ZalveLia.ZalveLiaTagBrowser(this.zalveLiaTagSet, zalveLiaTagFilter);
            zalveLiaTagBrowser.ShowDialog();
            if (zalveLiaTagBrowser.SelectedTag != null)
            {
                this.txtEnronReportBaseTag.Text = zalveLiaTagBrowser.SelectedTag.Path;
            }
            // Called directly because TextChanged does not fire when the browser is cancelled or
            // returns the path already shown.
            RefreshAfterEdit();
        }
        /// <summary>
        /// Linear scan of config.Reports. A missing configuration or report list counts as no
        /// conflict.
        /// </summary>
        bool CheckRegisterExists(UInt32 register)
        {
            if (this.config == null) return false;
            if (this.config.Reports == null) return false;
            foreach(IXMSEnronReport report in this.config.Reports)
            {
                if (report.RegisterReference == register)
                {
                    return true;
                }
            }
            return false;
        }

        private void txtRegisterReference_TextChanged(object sender, EventArgs e)
        {
            RefreshAfterEdit();
        }
        private void txtEnronReportBaseTag_TextChanged(object sender, EventArgs e)
        {
            RefreshAfterEdit();
        }
        void Accept()
        {
            // Validation runs again here because Ok starts enabled and, as the AcceptButton, can
            // be pressed before any TextChanged has run.
            if(RefreshAfterEdit())
            {
                this.baseTag = this.txtEnronReportBaseTag.Text;
                this.accepted = true;
                Close();
            } 
        }
        void Cancel()
        {
            this.accepted = false;
            Close();
        }
        #endregion

        private void cmdOk_Click(object sender, EventArgs e)
        {
            Accept();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            Cancel();
        }

        private void cmdEnronReportBaseTagBrowse_Click(object sender, EventArgs e)
        {
            BrowseBaseTag();
        }

        private void IXMSEnronReportAddForm_Load(object sender, EventArgs e)
        {
            InitialValues();
        }
    }
}
