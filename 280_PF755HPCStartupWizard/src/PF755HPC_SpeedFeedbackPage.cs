/*
 * Drives a wizard page for configuring a speed-feedback device, choosing which of two panels to
 * show from the device that the indirect control's parameter links to. On load the page runs the
 * link-change handler once, and it also subscribes it to value changes when cached parameter 65 on
 * port 0 equals 4. The handler acts only when the linked ParameterID differs from the one it last
 * saw. It then hides both panels and reads the linked port's family and config codes to pick one
 * panel, binding its controls to parameter numbers derived from the link. Inside the second panel,
 * changing the FSelectCBS selection reruns SetupParamEnables. That method hides every row of the
 * flow panel and shows the subset matching the selected parameter value.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using RADrvWizardControls;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    /// <summary>
    /// Wizard page whose two panels share one scroll area, with SpeedEncPanel or SpeedUFBPanel
    /// shown at a time, or neither.
    /// </summary>
    public class PF755HPC_SpeedFeedbackPage : WizardPageHPC
    {
        /// <summary>
        /// Link ID last handled by SpeedIndirectControl_ParameterLinkIDChange; until the first call
        /// it holds the field's default value, so the first comparison decides whether panels are
        /// built on load.
        /// </summary>
        private ParameterID m_pidOldPrimarySpeedFdbkLinked;
        /// <summary>
        /// Dual flag last passed to SpeedEncSetup, which uses it to pick the parameter number
        /// block.
        /// </summary>
        private bool m_isdual;

        /// <summary>
        /// InitializeComponent must run before the next statement because every control field is
        /// null until it creates them.
        /// </summary>
        public PF755HPC_SpeedFeedbackPage()
        {
            // Creates the controls; SpeedIndirectControl's designer ParameterID is then copied
            // onto SpeedDescUnits so both refer to one parameter.
            InitializeComponent();

            // Set up unit strings on desc-unit objects
            SpeedDescUnits.ParameterID = this.SpeedIndirectControl.ParameterID;
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but hands the owning wizard form to the
        /// base page.
        /// </summary>
        public PF755HPC_SpeedFeedbackPage(TreeWizardFormHPC t)
            : base(t)
        {
            InitializeComponent();

            // Set up unit strings on desc-unit objects
            SpeedDescUnits.ParameterID = this.SpeedIndirectControl.ParameterID;
        }

        protected override void OnLoad(EventArgs e)
        {
            if (this.DesignMode)
            {
                // Don't call OnLoad in design time, it causes problems.
                // See the help topic for 'DesignMode Property'.
                return;
            }

            // Direct cast, so a Wizard that is not a RADrvAPIForm throws InvalidCastException
            // here.
            RADrvAPIForm wiz = (RADrvAPIForm)this.Wizard;

            // Only when this cached value equals 4 is the handler subscribed; otherwise panels are
            // chosen just once, by the explicit call below, and later link changes are not
            // tracked.
            if (wiz.GetCachedParameter(new ParameterID(0, 65, ParameterType.RealParameter)).pi.nValue == 4)
            {
                wiz.GetCachedParameter(SpeedIndirectControl.ParameterID).ParameterValueChangeEvent += new ParameterValueEventHandler(SpeedIndirectControl_ParameterLinkIDChange);
            }

            base.OnLoad(e);

            // The handler ignores its arguments, so empty event args are enough to run the link
            // comparison and build the initial panel.
            SpeedIndirectControl_ParameterLinkIDChange(this, new ParameterValueEventArgs(string.Empty, 0, 0, 0));
        }

        public override void OnPageShow()
        {
            base.OnPageShow();
        }

        public override void OnPageUnshow()
        {
            base.OnPageUnshow();
        }

        public override string HelpInfo()
        {
            return Properties.Resources.SpeedFeedbackRTF;
        }

        #region Event Handlers

        /// <summary>
        /// Rebuilds the panel layout only when the link target actually changed, so repeated value
        /// events leave the user's current panel untouched.
        /// </summary>
        private void SpeedIndirectControl_ParameterLinkIDChange(
        object sender, ParameterValueEventArgs e)
        {
            // Check for changes in linked freq feedback device ID
            if (m_pidOldPrimarySpeedFdbkLinked != SpeedIndirectControl.ParameterLinkID)
            {
                // Update reference
                m_pidOldPrimarySpeedFdbkLinked = SpeedIndirectControl.ParameterLinkID;

                // Hide the speed panels.
                HideSpeedPanels();

                // Show the selected speedpanel
                SpeedPortSetup(SpeedIndirectControl.ParameterLinkID);
            } // endif ID has changed
        }
        #endregion

        #region backend functions

        /// <summary>
        /// Turns both panels invisible and disabled; SpeedEncSetup and SpeedUFBSetup each re-enable
        /// only their own panel.
        /// </summary>
        private void HideSpeedPanels()
        {

            this.SpeedEncPanel.Visible = false;
            this.SpeedUFBPanel.Visible = false;

            this.SpeedEncPanel.Enabled = false;
            this.SpeedUFBPanel.Enabled = false;
        }

        /// <summary>
        /// Uses only the port of the linked ID to query the device. A family code other than 0xA0
        /// ends setup. Config code 32 binds the encoder panel for one encoder, 36 for two, and 33
        /// the UFB panel; for example, port 5 reporting 36 calls SpeedEncSetup(linkedPID, true).
        /// </summary>
        private void SpeedPortSetup(ParameterID linkedPID)
        {
            // Get the family and config code
            int port = 0;
            port = linkedPID.Port;
            int nFamilyCode = 0;
            int nConfigCode = 0;

            DeviceAccessObj.GetFamilyCode(port, out nFamilyCode);
            if (nFamilyCode != 0xA0)
                return;

            // Queried only after the family check passes, so config codes from other families are
            // never looked at.
            DeviceAccessObj.GetConfigCode(port, out nConfigCode);
            // Enable the corresponding panel and controls and disable the other panel.
            switch (nConfigCode)
            {
                // Unknown config codes return with both panels still hidden from the handler's
                // earlier call.
                default:
                    return;
                case 32:
                    SpeedEncSetup(linkedPID, false);
                    break;
                case 33:
                    SpeedUFBSetup(linkedPID);
                    break;
                case 36:
                    SpeedEncSetup(linkedPID, true);
                    break;
                // 34 and 35 are accepted but bind nothing, leaving both panels hidden just like
                // the default case.
                case 34:
                case 35:
                    break;
            }
        }
        /// <summary>
        /// Binds the seven encoder controls to three consecutive parameters on the linked port. In
        /// dual mode a link number of 4 selects 1, 2 and 3, and any other number selects 11, 12 and
        /// 13. In single mode the block is always 1, 2 and 3. Example: dual with link (port 6,
        /// number 14) gives config 11, pulses 12, loss 13.
        /// </summary>
        protected void SpeedEncSetup(ParameterID paramID, Boolean dualEncoder)
        {
            m_isdual = dualEncoder;
            if (m_isdual)
            {
                if (paramID.Number == 4)
                {
                    // The five check boxes share one parameter; the BitNumber values set in
                    // InitializeComponent make each one edit a different bit of it.
                    E0ConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck1S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck5S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    Enc0PPRS.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
                    F0LossConfigCBS.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
                }
                else
                {
                    E0ConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck1S.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck5S.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    Enc0PPRS.ParameterID = new ParameterID(paramID.Port, 12, ParameterType.RealParameter);
                    F0LossConfigCBS.ParameterID = new ParameterID(paramID.Port, 13, ParameterType.RealParameter);
                }

            }
            else
            {
                E0ConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck1S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck5S.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                Enc0PPRS.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
                F0LossConfigCBS.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
            }
            // The panel is revealed only after every control has its new ParameterID.
            this.SpeedEncPanel.Visible = true;
            this.SpeedEncPanel.Enabled = true;
        }
        /// <summary>
        /// Shows the panel, then binds its controls by the link number. Number 5 uses the block 6
        /// to 26, and number 35 uses the same layout shifted by 30, so 15 becomes 45. Any other
        /// number leaves the controls on their previous IDs, which are the designer's (0, 0) on
        /// first use.
        /// </summary>
        protected void SpeedUFBSetup(ParameterID paramID)
        {

            this.SpeedUFBPanel.Visible = true;
            this.SpeedUFBPanel.Enabled = true;
            if (paramID.Number == 5)
            {
                this.FSelectCBS.ParameterID       = new ParameterID(paramID.Port, 6, ParameterType.RealParameter);
                this.FLossConfigCBS.ParameterID   = new ParameterID(paramID.Port, 9, ParameterType.RealParameter);

                // Incremental
                this.FIncSCPPRTBS.ParameterID      = new ParameterID(paramID.Port, 15, ParameterType.RealParameter);
                // Four check boxes share one parameter and differ only in the bit each edits.
                this.FIncConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                this.FIncConfigCheck1S.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                this.FIncConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                this.FIncConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);

                // SSI
                this.FSSIConfigCheck0S.ParameterID   = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                this.FSSIConfigCheck2S.ParameterID   = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                this.FSSIConfigCheck3S.ParameterID   = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                this.FSSIConfigCheck4S.ParameterID   = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                this.FSSIResolutionTBS.ParameterID   = new ParameterID(paramID.Port, 21, ParameterType.RealParameter);
                this.FSSITurnsTBS.ParameterID        = new ParameterID(paramID.Port, 22, ParameterType.RealParameter);

                // Linear
                this.FLinearCPRTBS.ParameterID     = new ParameterID(paramID.Port, 25, ParameterType.RealParameter);
                this.FLinearUpdRateCBS.ParameterID = new ParameterID(paramID.Port, 26, ParameterType.RealParameter);
                return;
            }
            // Every number in this block is the matching number above plus 30.
            if (paramID.Number == 35)
            {
                this.FSelectCBS.ParameterID = new ParameterID(paramID.Port, 36, ParameterType.RealParameter);
                this.FLossConfigCBS.ParameterID = new ParameterID(paramID.Port, 39, ParameterType.RealParameter);

                // Incremental
                this.FIncSCPPRTBS.ParameterID = new ParameterID(paramID.Port, 45, ParameterType.RealParameter);
                this.FIncConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                this.FIncConfigCheck1S.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                this.FIncConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                this.FIncConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);

                // SSI
                this.FSSIConfigCheck0S.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                this.FSSIConfigCheck2S.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                this.FSSIConfigCheck3S.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                this.FSSIConfigCheck4S.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                this.FSSIResolutionTBS.ParameterID = new ParameterID(paramID.Port, 51, ParameterType.RealParameter);
                this.FSSITurnsTBS.ParameterID = new ParameterID(paramID.Port, 52, ParameterType.RealParameter);

                // Linear
                this.FLinearCPRTBS.ParameterID     = new ParameterID(paramID.Port, 55, ParameterType.RealParameter);
                this.FLinearUpdRateCBS.ParameterID = new ParameterID(paramID.Port, 56, ParameterType.RealParameter);

            }
        }
        /// <summary>
        /// Hides every row of the flow panel without removing it, so SetupParamEnables can turn
        /// rows back on individually.
        /// </summary>
        private void ClearParamFlowPanel()
        {
            // Suspending layout lets the flow panel reflow once on ResumeLayout instead of after
            // each row is hidden.
            this.speedFlowLayoutPanel.SuspendLayout();
            for (int i = this.speedFlowLayoutPanel.Controls.Count - 1; i >= 0; --i)
            {
                this.speedFlowLayoutPanel.Controls[i].Visible = false;
            }
            this.speedFlowLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Shows only the rows relevant to the feedback type currently stored in FSelectCBS's
        /// parameter.
        /// </summary>
        protected void SetupParamEnables()
        {
            // FSelectCBS starts with the designer ID (0, 0); this exits until SpeedUFBSetup has
            // given it an ID that IsValid accepts.
            if (!this.FSelectCBS.ParameterID.IsValid)
            {
                // Do nothing since the controls are not connected yet.
                return;
            }

            RADrvAPIForm wiz = (RADrvAPIForm)this.Wizard;
            // Reads the wizard's cached parameter value rather than the combo box text, and casts
            // it to int for the checks below.
            CachedParameter wmode = wiz.GetCachedParameter(this.FSelectCBS.ParameterID);
            // A nonzero value enables the panel, but zero does not disable it here.
            if ((int)wmode.pi.nValue != 0)
            {
                this.SpeedUFBPanel.Enabled = true;
            }
            // Every row starts hidden so each case below only has to list what to show;
            // FLossConfigDUS sits outside the flow panel and is set on its own.
            ClearParamFlowPanel();

            this.FLossConfigDUS.Visible = true;
            // Value 0 hides the loss row too. Values 1 to 3 and 5 to 8 show only the loss row.
            // Value 11 adds one row, 12 or 13 add five incremental rows, and 14 to 17 add the two
            // linear rows. Values 18 and 19 show SSI rows without turns, while 4 mixes SSI and
            // update-rate rows. Any other value, such as 9 or 20, shows every row.
            switch ((int)wmode.pi.nValue)
            {
                case 4:
                    this.FIncSCPPRDUS.Visible = true;
                    this.FSSIConfigDU0S.Visible = true;
                    this.FSSIConfigDU3S.Visible = true;
                    this.FSSIConfigDU2S.Visible = true;
                    this.FSSIConfigDU4S.Visible = true;
                    this.FSSIResolutionDUS.Visible = true;
                    this.FSSITurnsDUS.Visible = true;
                    this.FLinearUpdRateDUS.Visible = true;
                    break;
                case 11:
                    this.FIncSCPPRDUS.Visible = true;
                    break;
                case 12:
                case 13:
                    this.FIncSCPPRDUS.Visible = true;
                    this.FIncConfigDU0S.Visible = true;
                    this.FIncConfigDU2S.Visible = true;
                    this.FIncConfigDU1S.Visible = true;
                    this.FIncConfigDU4S.Visible = true;
                    break;
                case 14:
                case 15:
                case 16:
                case 17:
                    this.FLinearCPRDUS.Visible = true;
                    this.FLinearUpdRateDUS.Visible = true;
                    break;
                case 18:
                case 19:
                    this.FSSIConfigDU0S.Visible = true;
                    this.FSSIConfigDU3S.Visible = true;
                    this.FSSIConfigDU2S.Visible = true;
                    this.FSSIConfigDU4S.Visible = true;
                    this.FSSIResolutionDUS.Visible = true;
                    this.FLinearUpdRateDUS.Visible = true;
                    break;
                case 0:
                    this.FLossConfigDUS.Visible = false;
                    break;
                case 1:
                case 2:
                case 3:
                case 5:
                case 6:
                case 7:
                case 8:
                    break;
                default:
                    this.FLossConfigDUS.Visible = true;
                    this.FIncSCPPRDUS.Visible = true;
                    this.FIncConfigDU0S.Visible = true;
                    this.FIncConfigDU1S.Visible = true;
                    this.FIncConfigDU2S.Visible = true;
                    this.FIncConfigDU4S.Visible = true;

                    this.FSSIConfigDU0S.Visible = true;
                    this.FSSIConfigDU3S.Visible = true;
                    this.FSSIConfigDU2S.Visible = true;
                    this.FSSIConfigDU4S.Visible = true;
                    this.FSSIResolutionDUS.Visible = true;
                    this.FSSITurnsDUS.Visible = true;

                    this.FLinearCPRDUS.Visible = true;
                    this.FLinearUpdRateDUS.Visible = true;
                    break;
            }
        }

        // Re-evaluate widget enabling.
        private void FSelectCBS_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Wired to FSelectCBS.SelectedIndexChanged in InitializeComponent, so each new
            // selection re-filters the rows.
            SetupParamEnables();
        }

        #endregion


        #region Windows Form Designer generated code

        /// <summary>
        /// Container passed to Dispose; Dispose skips it while it is null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private RADrvWizardControls.ParameterDescUnits SpeedDescUnits;
        private RADrvWizardControls.PopupParameterHolder SpeedParameterHolder;
        private System.Windows.Forms.Panel SpeedEncPanel;
        private RADrvWizardControls.ParameterDescUnits E0ConfigDU0S;
        private RADrvWizardControls.ParameterCheckBox E0ConfigCheck0S;
        private RADrvWizardControls.ParameterDescUnits F0LossConfigDUS;
        private RADrvWizardControls.ParameterComboBox F0LossConfigCBS;
        private RADrvWizardControls.ParameterDescUnits E0ConfigDU2S;
        private RADrvWizardControls.ParameterCheckBox E0ConfigCheck2S;
        private RADrvWizardControls.ParameterDescUnits Enc0PPRDUS;
        private RADrvWizardControls.ParameterTextBox Enc0PPRS;
        private RADrvWizardControls.ParameterDescUnits E0ConfigDU1S;
        private RADrvWizardControls.ParameterCheckBox E0ConfigCheck1S;
        private RADrvWizardControls.ParameterDescUnits E0ConfigDU5S;
        private RADrvWizardControls.ParameterCheckBox E0ConfigCheck5S;
        private RADrvWizardControls.ParameterDescUnits E0ConfigDU4S;
        private RADrvWizardControls.ParameterCheckBox E0ConfigCheck4S;
        private System.Windows.Forms.Panel SpeedUFBPanel;
        private RADrvWizardControls.ParameterDescUnits FSSIResolutionDUS;
        private RADrvWizardControls.ParameterTextBox FSSIResolutionTBS;
        private RADrvWizardControls.ParameterDescUnits FLinearCPRDUS;
        private RADrvWizardControls.ParameterTextBox FLinearCPRTBS;
        private RADrvWizardControls.ParameterDescUnits FSSITurnsDUS;
        private RADrvWizardControls.ParameterTextBox FSSITurnsTBS;
        private RADrvWizardControls.ParameterDescUnits FLinearUpdRateDUS;
        private RADrvWizardControls.ParameterComboBox FLinearUpdRateCBS;
        private RADrvWizardControls.ParameterDescUnits FSSIConfigDU4S;
        private RADrvWizardControls.ParameterCheckBox FSSIConfigCheck4S;
        private RADrvWizardControls.ParameterDescUnits FSSIConfigDU3S;
        private RADrvWizardControls.ParameterCheckBox FSSIConfigCheck3S;
        private RADrvWizardControls.ParameterDescUnits FSSIConfigDU2S;
        private RADrvWizardControls.ParameterCheckBox FSSIConfigCheck2S;
        private RADrvWizardControls.ParameterDescUnits FSSIConfigDU0S;
        private RADrvWizardControls.ParameterCheckBox FSSIConfigCheck0S;
        private RADrvWizardControls.ParameterDescUnits FIncConfigDU4S;
        private RADrvWizardControls.ParameterCheckBox FIncConfigCheck4S;
        private RADrvWizardControls.ParameterDescUnits FIncConfigDU2S;
        private RADrvWizardControls.ParameterCheckBox FIncConfigCheck2S;
        private RADrvWizardControls.ParameterDescUnits FIncConfigDU1S;
        private RADrvWizardControls.ParameterCheckBox FIncConfigCheck1S;
        private RADrvWizardControls.ParameterDescUnits FIncConfigDU0S;
        private RADrvWizardControls.ParameterCheckBox FIncConfigCheck0S;
        private RADrvWizardControls.ParameterDescUnits FIncSCPPRDUS;
        private RADrvWizardControls.ParameterTextBox FIncSCPPRTBS;
        private RADrvWizardControls.ParameterDescUnits FLossConfigDUS;
        private RADrvWizardControls.ParameterComboBox FLossConfigCBS;
        private RADrvWizardControls.ParameterDescUnits FSelectDUS;
        private RADrvWizardControls.ParameterComboBox FSelectCBS;
        private System.Windows.Forms.Label LabelHeader;
        /// <summary>
        /// Its ParameterLinkID, not its own ParameterID, decides which panel SpeedPortSetup shows.
        /// </summary>
        private RADrvWizardControls.ParameterIndirectControl SpeedIndirectControl;
        /// <summary>
        /// Holds the thirteen optional rows of the UFB panel that ClearParamFlowPanel and
        /// SetupParamEnables toggle.
        /// </summary>
        private System.Windows.Forms.FlowLayoutPanel speedFlowLayoutPanel;
        private System.Windows.Forms.Panel ScrollPanel;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Managed child components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates every control with the placeholder ID (0, 0), applies localized resources, sets
        /// each check box's bit, nests the rows in their panels and resumes layout. The setup
        /// methods above refer to these field names, so renaming a control here means updating them
        /// too.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_SpeedFeedbackPage));
            this.SpeedDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SpeedParameterHolder = new RADrvWizardControls.PopupParameterHolder();
            this.SpeedIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.SpeedEncPanel = new System.Windows.Forms.Panel();
            this.E0ConfigDU0S = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck0S = new RADrvWizardControls.ParameterCheckBox();
            this.F0LossConfigDUS = new RADrvWizardControls.ParameterDescUnits();
            this.F0LossConfigCBS = new RADrvWizardControls.ParameterComboBox();
            this.E0ConfigDU2S = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck2S = new RADrvWizardControls.ParameterCheckBox();
            this.Enc0PPRDUS = new RADrvWizardControls.ParameterDescUnits();
            this.Enc0PPRS = new RADrvWizardControls.ParameterTextBox();
            this.E0ConfigDU1S = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck1S = new RADrvWizardControls.ParameterCheckBox();
            this.E0ConfigDU5S = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck5S = new RADrvWizardControls.ParameterCheckBox();
            this.E0ConfigDU4S = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck4S = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU3S = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck3S = new RADrvWizardControls.ParameterCheckBox();
            this.SpeedUFBPanel = new System.Windows.Forms.Panel();
            this.speedFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FIncSCPPRDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FIncSCPPRTBS = new RADrvWizardControls.ParameterTextBox();
            this.FIncConfigDU0S = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck0S = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU2S = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck2S = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU1S = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck1S = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU0S = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck0S = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU2S = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck2S = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU4S = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck4S = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU4S = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck4S = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIResolutionDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIResolutionTBS = new RADrvWizardControls.ParameterTextBox();
            this.FSSITurnsDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FSSITurnsTBS = new RADrvWizardControls.ParameterTextBox();
            this.FLinearCPRDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FLinearCPRTBS = new RADrvWizardControls.ParameterTextBox();
            this.FLinearUpdRateDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FLinearUpdRateCBS = new RADrvWizardControls.ParameterComboBox();
            this.FLossConfigDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FLossConfigCBS = new RADrvWizardControls.ParameterComboBox();
            this.FSelectDUS = new RADrvWizardControls.ParameterDescUnits();
            this.FSelectCBS = new RADrvWizardControls.ParameterComboBox();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.ScrollPanel = new System.Windows.Forms.Panel();
            this.SpeedDescUnits.SuspendLayout();
            this.SpeedEncPanel.SuspendLayout();
            this.E0ConfigDU0S.SuspendLayout();
            this.F0LossConfigDUS.SuspendLayout();
            this.E0ConfigDU2S.SuspendLayout();
            this.Enc0PPRDUS.SuspendLayout();
            this.E0ConfigDU1S.SuspendLayout();
            this.E0ConfigDU5S.SuspendLayout();
            this.E0ConfigDU4S.SuspendLayout();
            this.FSSIConfigDU3S.SuspendLayout();
            this.SpeedUFBPanel.SuspendLayout();
            this.speedFlowLayoutPanel.SuspendLayout();
            this.FIncSCPPRDUS.SuspendLayout();
            this.FIncConfigDU0S.SuspendLayout();
            this.FIncConfigDU2S.SuspendLayout();
            this.FIncConfigDU1S.SuspendLayout();
            this.FSSIConfigDU0S.SuspendLayout();
            this.FSSIConfigDU2S.SuspendLayout();
            this.FSSIConfigDU4S.SuspendLayout();
            this.FIncConfigDU4S.SuspendLayout();
            this.FSSIResolutionDUS.SuspendLayout();
            this.FSSITurnsDUS.SuspendLayout();
            this.FLinearCPRDUS.SuspendLayout();
            this.FLinearUpdRateDUS.SuspendLayout();
            this.FLossConfigDUS.SuspendLayout();
            this.FSelectDUS.SuspendLayout();
            this.ScrollPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // SpeedDescUnits
            // 
            this.SpeedDescUnits.Controls.Add(this.SpeedParameterHolder);
            resources.ApplyResources(this.SpeedDescUnits, "SpeedDescUnits");
            this.SpeedDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.SpeedDescUnits.Name = "SpeedDescUnits";
            this.SpeedDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.SpeedDescUnits.TabStop = true;
            this.SpeedDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // SpeedParameterHolder
            // 
            this.SpeedParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.SpeedParameterHolder.CollapsibleControl = this.SpeedIndirectControl;
            resources.ApplyResources(this.SpeedParameterHolder, "SpeedParameterHolder");
            this.SpeedParameterHolder.Name = "SpeedParameterHolder";
            // 
            // SpeedIndirectControl
            // 
            resources.ApplyResources(this.SpeedIndirectControl, "SpeedIndirectControl");
            this.SpeedIndirectControl.HideReserved = true;
            this.SpeedIndirectControl.KeepFocusWhenInvalid = false;
            this.SpeedIndirectControl.Name = "SpeedIndirectControl";
            this.SpeedIndirectControl.ParameterID = new ZenmeTro.ParameterID(0xA, 0x3E8, ZenmeTro.ParameterType.RealParameter);
            // 
            // SpeedEncPanel
            // 
            resources.ApplyResources(this.SpeedEncPanel, "SpeedEncPanel");
            this.SpeedEncPanel.Controls.Add(this.E0ConfigDU0S);
            this.SpeedEncPanel.Controls.Add(this.F0LossConfigDUS);
            this.SpeedEncPanel.Controls.Add(this.E0ConfigDU2S);
            this.SpeedEncPanel.Controls.Add(this.Enc0PPRDUS);
            this.SpeedEncPanel.Controls.Add(this.E0ConfigDU1S);
            this.SpeedEncPanel.Controls.Add(this.E0ConfigDU5S);
            this.SpeedEncPanel.Controls.Add(this.E0ConfigDU4S);
            this.SpeedEncPanel.Name = "SpeedEncPanel";
            // 
            // E0ConfigDU0S
            // 
            this.E0ConfigDU0S.Controls.Add(this.E0ConfigCheck0S);
            resources.ApplyResources(this.E0ConfigDU0S, "E0ConfigDU0S");
            this.E0ConfigDU0S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU0S.Name = "E0ConfigDU0S";
            this.E0ConfigDU0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU0S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck0S
            // 
            resources.ApplyResources(this.E0ConfigCheck0S, "E0ConfigCheck0S");
            this.E0ConfigCheck0S.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck0S.Name = "E0ConfigCheck0S";
            this.E0ConfigCheck0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck0S.Tag = "";
            this.E0ConfigCheck0S.UseVisualStyleBackColor = true;
            // 
            // F0LossConfigDUS
            // 
            this.F0LossConfigDUS.Controls.Add(this.F0LossConfigCBS);
            resources.ApplyResources(this.F0LossConfigDUS, "F0LossConfigDUS");
            this.F0LossConfigDUS.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.F0LossConfigDUS.Name = "F0LossConfigDUS";
            this.F0LossConfigDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.F0LossConfigDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // F0LossConfigCBS
            // 
            this.F0LossConfigCBS.AllowReserved = false;
            this.F0LossConfigCBS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.F0LossConfigCBS, "F0LossConfigCBS");
            this.F0LossConfigCBS.FormattingEnabled = true;
            this.F0LossConfigCBS.HideReserved = true;
            this.F0LossConfigCBS.KeepFocusWhenInvalid = false;
            this.F0LossConfigCBS.Name = "F0LossConfigCBS";
            this.F0LossConfigCBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.F0LossConfigCBS.PortNumber = 0;
            this.F0LossConfigCBS.SelectedEnum = -1;
            // 
            // E0ConfigDU2S
            // 
            this.E0ConfigDU2S.Controls.Add(this.E0ConfigCheck2S);
            resources.ApplyResources(this.E0ConfigDU2S, "E0ConfigDU2S");
            this.E0ConfigDU2S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU2S.Name = "E0ConfigDU2S";
            this.E0ConfigDU2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU2S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck2S
            // 
            resources.ApplyResources(this.E0ConfigCheck2S, "E0ConfigCheck2S");
            this.E0ConfigCheck2S.BitNumber = 2;
            this.E0ConfigCheck2S.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck2S.Name = "E0ConfigCheck2S";
            this.E0ConfigCheck2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck2S.Tag = "";
            this.E0ConfigCheck2S.UseVisualStyleBackColor = true;
            // 
            // Enc0PPRDUS
            // 
            this.Enc0PPRDUS.Controls.Add(this.Enc0PPRS);
            resources.ApplyResources(this.Enc0PPRDUS, "Enc0PPRDUS");
            this.Enc0PPRDUS.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Enc0PPRDUS.Name = "Enc0PPRDUS";
            this.Enc0PPRDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.Enc0PPRDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // Enc0PPRS
            // 
            resources.ApplyResources(this.Enc0PPRS, "Enc0PPRS");
            this.Enc0PPRS.KeepFocusWhenInvalid = false;
            this.Enc0PPRS.Name = "Enc0PPRS";
            this.Enc0PPRS.OverrideParameterBounds = false;
            this.Enc0PPRS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.Enc0PPRS.PortNumber = 0;
            this.Enc0PPRS.UserEngMaxValue = "0";
            this.Enc0PPRS.UserEngMinValue = "0";
            this.Enc0PPRS.UserInternalMaxValue = 0;
            this.Enc0PPRS.UserInternalMinValue = 0;
            // 
            // E0ConfigDU1S
            // 
            this.E0ConfigDU1S.Controls.Add(this.E0ConfigCheck1S);
            resources.ApplyResources(this.E0ConfigDU1S, "E0ConfigDU1S");
            this.E0ConfigDU1S.Name = "E0ConfigDU1S";
            this.E0ConfigDU1S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU1S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck1S
            // 
            resources.ApplyResources(this.E0ConfigCheck1S, "E0ConfigCheck1S");
            this.E0ConfigCheck1S.BitNumber = 1;
            this.E0ConfigCheck1S.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck1S.Name = "E0ConfigCheck1S";
            this.E0ConfigCheck1S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck1S.Tag = "";
            this.E0ConfigCheck1S.UseVisualStyleBackColor = true;
            // 
            // E0ConfigDU5S
            // 
            this.E0ConfigDU5S.Controls.Add(this.E0ConfigCheck5S);
            resources.ApplyResources(this.E0ConfigDU5S, "E0ConfigDU5S");
            this.E0ConfigDU5S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU5S.Name = "E0ConfigDU5S";
            this.E0ConfigDU5S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU5S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck5S
            // 
            resources.ApplyResources(this.E0ConfigCheck5S, "E0ConfigCheck5S");
            this.E0ConfigCheck5S.BitNumber = 5;
            this.E0ConfigCheck5S.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck5S.Name = "E0ConfigCheck5S";
            this.E0ConfigCheck5S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck5S.Tag = "";
            this.E0ConfigCheck5S.UseVisualStyleBackColor = true;
            // 
            // E0ConfigDU4S
            // 
            this.E0ConfigDU4S.Controls.Add(this.E0ConfigCheck4S);
            resources.ApplyResources(this.E0ConfigDU4S, "E0ConfigDU4S");
            this.E0ConfigDU4S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU4S.Name = "E0ConfigDU4S";
            this.E0ConfigDU4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU4S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck4S
            // 
            resources.ApplyResources(this.E0ConfigCheck4S, "E0ConfigCheck4S");
            this.E0ConfigCheck4S.BitNumber = 4;
            this.E0ConfigCheck4S.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck4S.Name = "E0ConfigCheck4S";
            this.E0ConfigCheck4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck4S.Tag = "";
            this.E0ConfigCheck4S.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU3S
            // 
            this.FSSIConfigDU3S.Controls.Add(this.FSSIConfigCheck3S);
            resources.ApplyResources(this.FSSIConfigDU3S, "FSSIConfigDU3S");
            this.FSSIConfigDU3S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU3S.Name = "FSSIConfigDU3S";
            this.FSSIConfigDU3S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU3S.TabStop = true;
            this.FSSIConfigDU3S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck3S
            // 
            resources.ApplyResources(this.FSSIConfigCheck3S, "FSSIConfigCheck3S");
            this.FSSIConfigCheck3S.BitNumber = 3;
            this.FSSIConfigCheck3S.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck3S.Name = "FSSIConfigCheck3S";
            this.FSSIConfigCheck3S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck3S.Tag = "";
            this.FSSIConfigCheck3S.UseVisualStyleBackColor = true;
            // 
            // SpeedUFBPanel
            // 
            this.SpeedUFBPanel.Controls.Add(this.speedFlowLayoutPanel);
            this.SpeedUFBPanel.Controls.Add(this.FLossConfigDUS);
            this.SpeedUFBPanel.Controls.Add(this.FSelectDUS);
            resources.ApplyResources(this.SpeedUFBPanel, "SpeedUFBPanel");
            this.SpeedUFBPanel.Name = "SpeedUFBPanel";
            this.SpeedUFBPanel.TabStop = true;
            // 
            // speedFlowLayoutPanel
            // 
            this.speedFlowLayoutPanel.Controls.Add(this.FIncSCPPRDUS);
            this.speedFlowLayoutPanel.Controls.Add(this.FIncConfigDU0S);
            this.speedFlowLayoutPanel.Controls.Add(this.FIncConfigDU2S);
            this.speedFlowLayoutPanel.Controls.Add(this.FIncConfigDU1S);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSIConfigDU0S);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSIConfigDU3S);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSIConfigDU2S);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSIConfigDU4S);
            this.speedFlowLayoutPanel.Controls.Add(this.FIncConfigDU4S);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSIResolutionDUS);
            this.speedFlowLayoutPanel.Controls.Add(this.FSSITurnsDUS);
            this.speedFlowLayoutPanel.Controls.Add(this.FLinearCPRDUS);
            this.speedFlowLayoutPanel.Controls.Add(this.FLinearUpdRateDUS);
            resources.ApplyResources(this.speedFlowLayoutPanel, "speedFlowLayoutPanel");
            this.speedFlowLayoutPanel.Name = "speedFlowLayoutPanel";
            // 
            // FIncSCPPRDUS
            // 
            this.FIncSCPPRDUS.Controls.Add(this.FIncSCPPRTBS);
            resources.ApplyResources(this.FIncSCPPRDUS, "FIncSCPPRDUS");
            this.FIncSCPPRDUS.Name = "FIncSCPPRDUS";
            this.FIncSCPPRDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncSCPPRDUS.TabStop = true;
            this.FIncSCPPRDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncSCPPRTBS
            // 
            resources.ApplyResources(this.FIncSCPPRTBS, "FIncSCPPRTBS");
            this.FIncSCPPRTBS.KeepFocusWhenInvalid = false;
            this.FIncSCPPRTBS.Name = "FIncSCPPRTBS";
            this.FIncSCPPRTBS.OverrideParameterBounds = false;
            this.FIncSCPPRTBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncSCPPRTBS.PortNumber = 0;
            this.FIncSCPPRTBS.UserEngMaxValue = "0";
            this.FIncSCPPRTBS.UserEngMinValue = "0";
            this.FIncSCPPRTBS.UserInternalMaxValue = 0;
            this.FIncSCPPRTBS.UserInternalMinValue = 0;
            // 
            // FIncConfigDU0S
            // 
            this.FIncConfigDU0S.Controls.Add(this.FIncConfigCheck0S);
            resources.ApplyResources(this.FIncConfigDU0S, "FIncConfigDU0S");
            this.FIncConfigDU0S.Name = "FIncConfigDU0S";
            this.FIncConfigDU0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU0S.TabStop = true;
            this.FIncConfigDU0S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck0S
            // 
            resources.ApplyResources(this.FIncConfigCheck0S, "FIncConfigCheck0S");
            this.FIncConfigCheck0S.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck0S.Name = "FIncConfigCheck0S";
            this.FIncConfigCheck0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck0S.Tag = "";
            this.FIncConfigCheck0S.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU2S
            // 
            this.FIncConfigDU2S.Controls.Add(this.FIncConfigCheck2S);
            resources.ApplyResources(this.FIncConfigDU2S, "FIncConfigDU2S");
            this.FIncConfigDU2S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU2S.Name = "FIncConfigDU2S";
            this.FIncConfigDU2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU2S.TabStop = true;
            this.FIncConfigDU2S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck2S
            // 
            resources.ApplyResources(this.FIncConfigCheck2S, "FIncConfigCheck2S");
            this.FIncConfigCheck2S.BitNumber = 2;
            this.FIncConfigCheck2S.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck2S.Name = "FIncConfigCheck2S";
            this.FIncConfigCheck2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck2S.Tag = "";
            this.FIncConfigCheck2S.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU1S
            // 
            this.FIncConfigDU1S.Controls.Add(this.FIncConfigCheck1S);
            resources.ApplyResources(this.FIncConfigDU1S, "FIncConfigDU1S");
            this.FIncConfigDU1S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU1S.Name = "FIncConfigDU1S";
            this.FIncConfigDU1S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU1S.TabStop = true;
            this.FIncConfigDU1S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck1S
            // 
            resources.ApplyResources(this.FIncConfigCheck1S, "FIncConfigCheck1S");
            this.FIncConfigCheck1S.BitNumber = 1;
            this.FIncConfigCheck1S.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck1S.Name = "FIncConfigCheck1S";
            this.FIncConfigCheck1S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck1S.Tag = "";
            this.FIncConfigCheck1S.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU0S
            // 
            this.FSSIConfigDU0S.Controls.Add(this.FSSIConfigCheck0S);
            resources.ApplyResources(this.FSSIConfigDU0S, "FSSIConfigDU0S");
            this.FSSIConfigDU0S.Name = "FSSIConfigDU0S";
            this.FSSIConfigDU0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU0S.TabStop = true;
            this.FSSIConfigDU0S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck0S
            // 
            resources.ApplyResources(this.FSSIConfigCheck0S, "FSSIConfigCheck0S");
            this.FSSIConfigCheck0S.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck0S.Name = "FSSIConfigCheck0S";
            this.FSSIConfigCheck0S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck0S.Tag = "";
            this.FSSIConfigCheck0S.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU2S
            // 
            this.FSSIConfigDU2S.Controls.Add(this.FSSIConfigCheck2S);
            resources.ApplyResources(this.FSSIConfigDU2S, "FSSIConfigDU2S");
            this.FSSIConfigDU2S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU2S.Name = "FSSIConfigDU2S";
            this.FSSIConfigDU2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU2S.TabStop = true;
            this.FSSIConfigDU2S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck2S
            // 
            resources.ApplyResources(this.FSSIConfigCheck2S, "FSSIConfigCheck2S");
            this.FSSIConfigCheck2S.BitNumber = 2;
            this.FSSIConfigCheck2S.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck2S.Name = "FSSIConfigCheck2S";
            this.FSSIConfigCheck2S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck2S.Tag = "";
            this.FSSIConfigCheck2S.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU4S
            // 
            this.FSSIConfigDU4S.Controls.Add(this.FSSIConfigCheck4S);
            resources.ApplyResources(this.FSSIConfigDU4S, "FSSIConfigDU4S");
            this.FSSIConfigDU4S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU4S.Name = "FSSIConfigDU4S";
            this.FSSIConfigDU4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU4S.TabStop = true;
            this.FSSIConfigDU4S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck4S
            // 
            resources.ApplyResources(this.FSSIConfigCheck4S, "FSSIConfigCheck4S");
            this.FSSIConfigCheck4S.BitNumber = 4;
            this.FSSIConfigCheck4S.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck4S.Name = "FSSIConfigCheck4S";
            this.FSSIConfigCheck4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck4S.Tag = "";
            this.FSSIConfigCheck4S.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU4S
            // 
            this.FIncConfigDU4S.Controls.Add(this.FIncConfigCheck4S);
            resources.ApplyResources(this.FIncConfigDU4S, "FIncConfigDU4S");
            this.FIncConfigDU4S.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU4S.Name = "FIncConfigDU4S";
            this.FIncConfigDU4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU4S.TabStop = true;
            this.FIncConfigDU4S.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck4S
            // 
            resources.ApplyResources(this.FIncConfigCheck4S, "FIncConfigCheck4S");
            this.FIncConfigCheck4S.BitNumber = 4;
            this.FIncConfigCheck4S.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck4S.Name = "FIncConfigCheck4S";
            this.FIncConfigCheck4S.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck4S.Tag = "";
            this.FIncConfigCheck4S.UseVisualStyleBackColor = true;
            // 
            // FSSIResolutionDUS
            // 
            this.FSSIResolutionDUS.Controls.Add(this.FSSIResolutionTBS);
            resources.ApplyResources(this.FSSIResolutionDUS, "FSSIResolutionDUS");
            this.FSSIResolutionDUS.Name = "FSSIResolutionDUS";
            this.FSSIResolutionDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIResolutionDUS.TabStop = true;
            this.FSSIResolutionDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIResolutionTBS
            // 
            resources.ApplyResources(this.FSSIResolutionTBS, "FSSIResolutionTBS");
            this.FSSIResolutionTBS.KeepFocusWhenInvalid = false;
            this.FSSIResolutionTBS.Name = "FSSIResolutionTBS";
            this.FSSIResolutionTBS.OverrideParameterBounds = false;
            this.FSSIResolutionTBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIResolutionTBS.PortNumber = 0;
            this.FSSIResolutionTBS.UserEngMaxValue = "0";
            this.FSSIResolutionTBS.UserEngMinValue = "0";
            this.FSSIResolutionTBS.UserInternalMaxValue = 0;
            this.FSSIResolutionTBS.UserInternalMinValue = 0;
            // 
            // FSSITurnsDUS
            // 
            this.FSSITurnsDUS.Controls.Add(this.FSSITurnsTBS);
            resources.ApplyResources(this.FSSITurnsDUS, "FSSITurnsDUS");
            this.FSSITurnsDUS.Name = "FSSITurnsDUS";
            this.FSSITurnsDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSITurnsDUS.TabStop = true;
            this.FSSITurnsDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSITurnsTBS
            // 
            resources.ApplyResources(this.FSSITurnsTBS, "FSSITurnsTBS");
            this.FSSITurnsTBS.KeepFocusWhenInvalid = false;
            this.FSSITurnsTBS.Name = "FSSITurnsTBS";
            this.FSSITurnsTBS.OverrideParameterBounds = false;
            this.FSSITurnsTBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSITurnsTBS.PortNumber = 0;
            this.FSSITurnsTBS.UserEngMaxValue = "0";
            this.FSSITurnsTBS.UserEngMinValue = "0";
            this.FSSITurnsTBS.UserInternalMaxValue = 0;
            this.FSSITurnsTBS.UserInternalMinValue = 0;
            // 
            // FLinearCPRDUS
            // 
            this.FLinearCPRDUS.Controls.Add(this.FLinearCPRTBS);
            resources.ApplyResources(this.FLinearCPRDUS, "FLinearCPRDUS");
            this.FLinearCPRDUS.Name = "FLinearCPRDUS";
            this.FLinearCPRDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearCPRDUS.TabStop = true;
            this.FLinearCPRDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLinearCPRTBS
            // 
            resources.ApplyResources(this.FLinearCPRTBS, "FLinearCPRTBS");
            this.FLinearCPRTBS.KeepFocusWhenInvalid = false;
            this.FLinearCPRTBS.Name = "FLinearCPRTBS";
            this.FLinearCPRTBS.OverrideParameterBounds = false;
            this.FLinearCPRTBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearCPRTBS.PortNumber = 0;
            this.FLinearCPRTBS.UserEngMaxValue = "0";
            this.FLinearCPRTBS.UserEngMinValue = "0";
            this.FLinearCPRTBS.UserInternalMaxValue = 0;
            this.FLinearCPRTBS.UserInternalMinValue = 0;
            // 
            // FLinearUpdRateDUS
            // 
            this.FLinearUpdRateDUS.Controls.Add(this.FLinearUpdRateCBS);
            resources.ApplyResources(this.FLinearUpdRateDUS, "FLinearUpdRateDUS");
            this.FLinearUpdRateDUS.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FLinearUpdRateDUS.Name = "FLinearUpdRateDUS";
            this.FLinearUpdRateDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearUpdRateDUS.TabStop = true;
            this.FLinearUpdRateDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLinearUpdRateCBS
            // 
            this.FLinearUpdRateCBS.AllowReserved = false;
            this.FLinearUpdRateCBS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FLinearUpdRateCBS, "FLinearUpdRateCBS");
            this.FLinearUpdRateCBS.FormattingEnabled = true;
            this.FLinearUpdRateCBS.HideReserved = true;
            this.FLinearUpdRateCBS.KeepFocusWhenInvalid = false;
            this.FLinearUpdRateCBS.Name = "FLinearUpdRateCBS";
            this.FLinearUpdRateCBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearUpdRateCBS.PortNumber = 0;
            this.FLinearUpdRateCBS.SelectedEnum = -1;
            // 
            // FLossConfigDUS
            // 
            this.FLossConfigDUS.Controls.Add(this.FLossConfigCBS);
            resources.ApplyResources(this.FLossConfigDUS, "FLossConfigDUS");
            this.FLossConfigDUS.Name = "FLossConfigDUS";
            this.FLossConfigDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLossConfigDUS.TabStop = true;
            this.FLossConfigDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLossConfigCBS
            // 
            this.FLossConfigCBS.AllowReserved = false;
            this.FLossConfigCBS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FLossConfigCBS, "FLossConfigCBS");
            this.FLossConfigCBS.FormattingEnabled = true;
            this.FLossConfigCBS.HideReserved = true;
            this.FLossConfigCBS.KeepFocusWhenInvalid = false;
            this.FLossConfigCBS.Name = "FLossConfigCBS";
            this.FLossConfigCBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLossConfigCBS.PortNumber = 0;
            this.FLossConfigCBS.SelectedEnum = -1;
            // 
            // FSelectDUS
            // 
            this.FSelectDUS.Controls.Add(this.FSelectCBS);
            resources.ApplyResources(this.FSelectDUS, "FSelectDUS");
            this.FSelectDUS.Name = "FSelectDUS";
            this.FSelectDUS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSelectDUS.TabStop = true;
            this.FSelectDUS.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSelectCBS
            // 
            this.FSelectCBS.AllowReserved = false;
            this.FSelectCBS.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FSelectCBS, "FSelectCBS");
            this.FSelectCBS.HideReserved = true;
            this.FSelectCBS.KeepFocusWhenInvalid = false;
            this.FSelectCBS.Name = "FSelectCBS";
            this.FSelectCBS.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSelectCBS.PortNumber = 0;
            this.FSelectCBS.SelectedEnum = -1;
            this.FSelectCBS.SelectedIndexChanged += new System.EventHandler(this.FSelectCBS_SelectedIndexChanged);
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // ScrollPanel
            // 
            resources.ApplyResources(this.ScrollPanel, "ScrollPanel");
            this.ScrollPanel.Controls.Add(this.SpeedEncPanel);
            this.ScrollPanel.Controls.Add(this.SpeedUFBPanel);
            this.ScrollPanel.Name = "ScrollPanel";
            // 
            // PF755HPC_SpeedFeedbackPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.SpeedDescUnits);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.ScrollPanel);
            this.Name = "PF755HPC_SpeedFeedbackPage";
            this.SpeedDescUnits.ResumeLayout(false);
            this.SpeedEncPanel.ResumeLayout(false);
            this.E0ConfigDU0S.ResumeLayout(false);
            this.E0ConfigDU0S.PerformLayout();
            this.F0LossConfigDUS.ResumeLayout(false);
            this.E0ConfigDU2S.ResumeLayout(false);
            this.E0ConfigDU2S.PerformLayout();
            this.Enc0PPRDUS.ResumeLayout(false);
            this.Enc0PPRDUS.PerformLayout();
            this.E0ConfigDU1S.ResumeLayout(false);
            this.E0ConfigDU1S.PerformLayout();
            this.E0ConfigDU5S.ResumeLayout(false);
            this.E0ConfigDU5S.PerformLayout();
            this.E0ConfigDU4S.ResumeLayout(false);
            this.E0ConfigDU4S.PerformLayout();
            this.FSSIConfigDU3S.ResumeLayout(false);
            this.FSSIConfigDU3S.PerformLayout();
            this.SpeedUFBPanel.ResumeLayout(false);
            this.speedFlowLayoutPanel.ResumeLayout(false);
            this.FIncSCPPRDUS.ResumeLayout(false);
            this.FIncSCPPRDUS.PerformLayout();
            this.FIncConfigDU0S.ResumeLayout(false);
            this.FIncConfigDU0S.PerformLayout();
            this.FIncConfigDU2S.ResumeLayout(false);
            this.FIncConfigDU2S.PerformLayout();
            this.FIncConfigDU1S.ResumeLayout(false);
            this.FIncConfigDU1S.PerformLayout();
            this.FSSIConfigDU0S.ResumeLayout(false);
            this.FSSIConfigDU0S.PerformLayout();
            this.FSSIConfigDU2S.ResumeLayout(false);
            this.FSSIConfigDU2S.PerformLayout();
            this.FSSIConfigDU4S.ResumeLayout(false);
            this.FSSIConfigDU4S.PerformLayout();
            this.FIncConfigDU4S.ResumeLayout(false);
            this.FIncConfigDU4S.PerformLayout();
            this.FSSIResolutionDUS.ResumeLayout(false);
            this.FSSIResolutionDUS.PerformLayout();
            this.FSSITurnsDUS.ResumeLayout(false);
            this.FSSITurnsDUS.PerformLayout();
            this.FLinearCPRDUS.ResumeLayout(false);
            this.FLinearCPRDUS.PerformLayout();
            this.FLinearUpdRateDUS.ResumeLayout(false);
            this.FLossConfigDUS.ResumeLayout(false);
            this.FSelectDUS.ResumeLayout(false);
            this.ScrollPanel.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
