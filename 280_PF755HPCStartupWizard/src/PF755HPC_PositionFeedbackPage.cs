/*
 * Builds a wizard page that edits position feedback settings for whatever device port a selector
 * parameter links to. On load, the page binds one panel for the linked device. When a cached drive
 * parameter reads 4, it also rebinds on each value change of that selector. The handler first
 * compares the current link with the one it last handled; if the link moved, it hides both panels,
 * checks the linked port's family and configuration codes, and binds one panel's controls to
 * parameters on that port. The encoder panel takes parameter numbers from a fixed table per link
 * number, while the other panel uses numbers offset from the link number. A selection change in
 * that panel's select box then shows only the field groups matching the selected value, laid out
 * through a flow panel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF755HPC_StartupWizard
{
    /// <summary>
    /// Summary description for PF755HPC_PositionFeedbackPage.
    /// </summary>
    public class PF755HPC_PositionFeedbackPage : WizardPageHPC
    {
        /// <summary>
        /// Link target handled last; it is compared with the control's current ParameterLinkID so
        /// an unchanged link does not hide and rebind the panels again.
        /// </summary>
        private ParameterID m_pidOldPositionFdbkkLinked;
        /// <summary>
        /// Set by PositionEncSetup from its dualEncoder argument, which is true only for
        /// configuration code 36.
        /// </summary>
        private bool m_isdual = false;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Header row bound in the constructors to the same parameter as PositionIndirectControl;
        /// it hosts PositionParameterHolder, which collapses that control.
        /// </summary>
        private ParameterDescUnits PositionDescUnits;
        private PopupParameterHolder PositionParameterHolder;
        private System.Windows.Forms.Label LabelHeader;
        /// <summary>
        /// Selector whose ParameterLinkID names the port and parameter number the feedback panels
        /// are bound to; InitializeComponent gives it parameter 1013 on port 10.
        /// </summary>
        private RADrvWizardControls.ParameterIndirectControl PositionIndirectControl;
        private Panel ScrollPanel;
        /// <summary>
        /// Panel for encoder-style devices; its check boxes, text box and combo box get their
        /// parameter IDs in PositionEncSetup.
        /// </summary>
        private Panel PositionEncPanel;
        private ParameterDescUnits E0ConfigDU0P;
        /// <summary>
        /// The five E0ConfigCheck boxes all bind to one parameter; those given a BitNumber in
        /// InitializeComponent use bits 1, 2, 4 and 5.
        /// </summary>
        private ParameterCheckBox E0ConfigCheck0P;
        private ParameterDescUnits F0LossConfigDUP;
        private ParameterComboBox F0LossConfigCBP;
        private ParameterDescUnits E0ConfigDU2P;
        private ParameterCheckBox E0ConfigCheck2P;
        private ParameterDescUnits Enc0PPRDUP;
        private ParameterTextBox Enc0PPRP;
        private ParameterDescUnits E0ConfigDU1P;
        private ParameterCheckBox E0ConfigCheck1P;
        private ParameterDescUnits E0ConfigDU5P;
        private ParameterCheckBox E0ConfigCheck5P;
        private ParameterDescUnits E0ConfigDU4P;
        private ParameterCheckBox E0ConfigCheck4P;
        /// <summary>
        /// Panel for configuration code 33; it holds FSelectDUP and FLossConfigDUP directly and the
        /// optional fields inside PositionFlowLayoutPanel.
        /// </summary>
        private Panel PositionUFBPanel;
        /// <summary>
        /// Holds every field SetupParamEnables can hide, so hidden fields leave no gap in the flow
        /// layout.
        /// </summary>
        private FlowLayoutPanel PositionFlowLayoutPanel;
        private ParameterDescUnits FIncSCPPRDUP;
        private ParameterTextBox FIncSCPPRTBP;
        private ParameterDescUnits FIncConfigDU0P;
        private ParameterCheckBox FIncConfigCheck0P;
        private ParameterDescUnits FIncConfigDU2P;
        private ParameterCheckBox FIncConfigCheck2P;
        private ParameterDescUnits FIncConfigDU1P;
        private ParameterCheckBox FIncConfigCheck1P;
        private ParameterDescUnits FSSIConfigDU0P;
        private ParameterCheckBox FSSIConfigCheck0P;
        private ParameterDescUnits FSSIConfigDU3P;
        private ParameterCheckBox FSSIConfigCheck3P;
        private ParameterDescUnits FSSIConfigDU2P;
        private ParameterCheckBox FSSIConfigCheck2P;
        private ParameterDescUnits FSSIConfigDU4P;
        private ParameterCheckBox FSSIConfigCheck4P;
        private ParameterDescUnits FIncConfigDU4P;
        private ParameterCheckBox FIncConfigCheck4P;
        private ParameterDescUnits FSSIResolutionDUP;
        private ParameterTextBox FSSIResolutionTBP;
        private ParameterDescUnits FSSITurnsDUP;
        private ParameterTextBox FSSITurnsTBP;
        private ParameterDescUnits FLinearCPRDUP;
        private ParameterTextBox FLinearCPRTBP;
        private ParameterDescUnits FLinearUpdRateDUP;
        private ParameterComboBox FLinearUpdRateCBP;
        private ParameterDescUnits FLossConfigDUP;
        private ParameterComboBox FLossConfigCBP;
        /// <summary>
        /// The value of FSelectCBP's parameter picks which flow-panel fields SetupParamEnables
        /// shows; its change event calls that method.
        /// </summary>
        private ParameterDescUnits FSelectDUP;
        private ParameterComboBox FSelectCBP;

        /// <summary>
        /// Parameterless constructor, which the Windows Forms designer needs to build the page; it
        /// does the same setup as the wizard constructor.
        /// </summary>
        public PF755HPC_PositionFeedbackPage()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // set the parameter ID for collapsable control to parameterID of the parent
            PositionDescUnits.ParameterID = PositionIndirectControl.ParameterID;
        }

        /// <summary>
        /// Constructor used by the wizard; it passes the owning tree form to the base page.
        /// </summary>
        public PF755HPC_PositionFeedbackPage(TreeWizardFormHPC t) : base(t)
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // set the parameter ID for collapsable control to parameterID of the parent
            PositionDescUnits.ParameterID = PositionIndirectControl.ParameterID;
        }



        /// <summary>
        /// Subscribes to the selector's value events when the condition below holds, then binds the
        /// panels once for the link present at load.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // bail out if design mode to make the designer happy
            if (this.DesignMode)
                return;

            // Live rebinding on selector changes is subscribed only when cached parameter 65 on
            // port 0 reads 4; otherwise the panels are bound once, from the link present at load.
            if (Wizard.GetCachedParameter(new ParameterID(0, 65, ParameterType.RealParameter)).pi.nValue == 4)
            {
                Wizard.GetCachedParameter(PositionIndirectControl.ParameterID).ParameterValueChangeEvent += new ParameterValueEventHandler(PositionIndirectControl_ParameterLinkIDChange);
            }

            base.OnLoad(e);
            // show the info for the current port
            PositionIndirectControl_ParameterLinkIDChange(this, new ParameterValueEventArgs(string.Empty, 0, 1050, 10));
        }

        public override void OnPageShow()
        {
            // call the base first
            base.OnPageShow();
        }

        public override void OnPageUnshow()
        {
            // call the base first
            base.OnPageUnshow();
        }



        /// <summary>
        /// Provide pagespecific helpdata
        /// </summary>
        /// <returns></returns>
        public override string HelpInfo()
        {
            // Returns the page's help as RTF text from the project resources.
            return PF755HPC_StartupWizard.Properties.Resources.PositionFeedbackRTF;
        }

        /// <summary>
        /// Runs on value changes of the selector's parameter and once from OnLoad.
        /// </summary>
        private void PositionIndirectControl_ParameterLinkIDChange(object sender, ParameterValueEventArgs e)
        {
            // Rebinding only when the link has moved keeps repeated value events from hiding and
            // rebuilding the panels.
            if(m_pidOldPositionFdbkkLinked != PositionIndirectControl.ParameterLinkID)
            {
                m_pidOldPositionFdbkkLinked = PositionIndirectControl.ParameterLinkID;
                // Both panels are hidden and disabled first, so if PositionPortSelector matches no
                // device case they stay hidden.
                HidePositionPanels();
                PositionPortSelector(PositionIndirectControl.ParameterLinkID);
            }
        }
 
        #region Postion Feedback support

        /// <summary>
        /// Hides and disables both panels; PositionEncSetup or PositionUFBSetup turns one back on.
        /// </summary>
        private void HidePositionPanels()
        {
            PositionEncPanel.Visible = false;
            PositionUFBPanel.Visible = false;
            PositionEncPanel.Enabled = false;
            PositionUFBPanel.Enabled = false;
        }

        /// <summary>
        /// Picks the panel for the device on the linked port from its family code and then its
        /// configuration code.
        /// </summary>
        private void PositionPortSelector(ParameterID linkedPID)
        {
            int deviceFamily;
            DeviceAccessObj.GetFamilyCode(linkedPID.Port, out deviceFamily);

            // Devices of any other family get no panel, and both stay hidden.
            if (deviceFamily != 160)
                return;

            int deviceConfig;
            DeviceAccessObj.GetConfigCode(linkedPID.Port, out deviceConfig);

            // Codes 32 and 36 both use the encoder panel, 36 with dualEncoder true; 33 uses the
            // other panel; any other code leaves both hidden.
            switch (deviceConfig)
            {
                case 32:
                    PositionEncSetup(linkedPID, false);
                    break;
                case 33:
                    PositionUFBSetup(linkedPID);
                    break;
                case 36:
                    PositionEncSetup(linkedPID, true);
                    break;                               
                default:
                    break;              
            }
        }

        /// <summary>
        /// Binds the encoder panel's controls to parameters on the linked port and then shows it.
        /// Single mode always uses parameters 1, 2 and 3; dual mode uses 1 to 3 when the link
        /// number is 4 and 11 to 13 when it is 14.
        /// </summary>
        protected void PositionEncSetup(ParameterID paramID, bool dualEncoder)
        {
            m_isdual = dualEncoder;
            // set up for dual encoder
            if (m_isdual)
            {
                // In dual mode a link number other than 4 or 14 rebinds nothing, yet the panel is
                // still shown with whatever parameter IDs its controls already had.
                if (paramID.Number == 4)
                {

                    // set up the param IDs for the appropriate link
                    E0ConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck1P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    E0ConfigCheck5P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                    Enc0PPRP.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
                    F0LossConfigCBP.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
                }
                else if (paramID.Number == 14)
                {
                    // set up the param IDs for the appropriate link
                    E0ConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck1P.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    E0ConfigCheck5P.ParameterID = new ParameterID(paramID.Port, 11, ParameterType.RealParameter);
                    Enc0PPRP.ParameterID = new ParameterID(paramID.Port, 12, ParameterType.RealParameter);
                    F0LossConfigCBP.ParameterID = new ParameterID(paramID.Port, 13, ParameterType.RealParameter);
                }
            }
            else
            {
                // set up the param IDs for the appropriate link
                E0ConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck1P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                E0ConfigCheck5P.ParameterID = new ParameterID(paramID.Port, 1, ParameterType.RealParameter);
                Enc0PPRP.ParameterID = new ParameterID(paramID.Port, 2, ParameterType.RealParameter);
                F0LossConfigCBP.ParameterID = new ParameterID(paramID.Port, 3, ParameterType.RealParameter);
            }
             
            // Make it visible
            PositionEncPanel.Visible = true;
            PositionEncPanel.Enabled = true;

        }

        /// <summary>
        /// Shows the panel, then binds its controls to parameters at fixed offsets from the link
        /// number. For link 5 these are 6, 9, 15, 16, 20, 21, 22, 25 and 26. For link 35 the same
        /// offsets give 36, 39, 45, 46, 50, 51, 52, 55 and 56.
        /// </summary>
        protected void PositionUFBSetup(ParameterID paramID)
        {
            PositionUFBPanel.Visible = true;
            PositionUFBPanel.Enabled = true;

             // Any other link number leaves the controls on their earlier parameter IDs while the
             // panel is visible.
             if (paramID.Number == 5)
            {
                // set up the param IDs for the appropriate link
                FSelectCBP.ParameterID = new ParameterID(paramID.Port, 6, ParameterType.RealParameter);
                FLossConfigCBP.ParameterID = new ParameterID(paramID.Port, 9, ParameterType.RealParameter);
                FIncSCPPRTBP.ParameterID = new ParameterID(paramID.Port, 15, ParameterType.RealParameter);
                
                // mutlimple checkboxes to one parameter
                FIncConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                // These four check boxes share parameter 16 (or 46) and differ by the BitNumber
                // each was given in InitializeComponent.
                FIncConfigCheck1P.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                FIncConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);
                FIncConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 16, ParameterType.RealParameter);

                // The FSSIConfig check boxes likewise share parameter 20 (or 50).
                FSSIConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                FSSIConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                FSSIConfigCheck3P.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
                FSSIConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 20, ParameterType.RealParameter);
       
                FSSIResolutionTBP.ParameterID = new ParameterID(paramID.Port, 21, ParameterType.RealParameter);
                FSSITurnsTBP.ParameterID = new ParameterID(paramID.Port, 22, ParameterType.RealParameter);
                FLinearCPRTBP.ParameterID = new ParameterID(paramID.Port, 25, ParameterType.RealParameter);
                FLinearUpdRateCBP.ParameterID = new ParameterID(paramID.Port, 26, ParameterType.RealParameter);
            }
            else if (paramID.Number == 35)
            {
                // set up the param IDs for the appropriate link
                FSelectCBP.ParameterID = new ParameterID(paramID.Port, 36, ParameterType.RealParameter);
                FLossConfigCBP.ParameterID = new ParameterID(paramID.Port, 39, ParameterType.RealParameter);
                FIncSCPPRTBP.ParameterID = new ParameterID(paramID.Port, 45, ParameterType.RealParameter);

                // mutlimple checkboxes to one parameter
                FIncConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                FIncConfigCheck1P.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                FIncConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);
                FIncConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 46, ParameterType.RealParameter);

                FSSIConfigCheck0P.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                FSSIConfigCheck2P.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                FSSIConfigCheck3P.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);
                FSSIConfigCheck4P.ParameterID = new ParameterID(paramID.Port, 50, ParameterType.RealParameter);

                FSSIResolutionTBP.ParameterID = new ParameterID(paramID.Port, 51, ParameterType.RealParameter);
                FSSITurnsTBP.ParameterID = new ParameterID(paramID.Port, 52, ParameterType.RealParameter);
                FLinearCPRTBP.ParameterID = new ParameterID(paramID.Port, 55, ParameterType.RealParameter);
                FLinearUpdRateCBP.ParameterID = new ParameterID(paramID.Port, 56, ParameterType.RealParameter);
            }  

        }
        #endregion

        #region Unintellegent auto layout of maintain console
        /// <summary>
        /// Hides every field in the flow panel; layout is suspended so the panel reflows once at
        /// ResumeLayout rather than after each change.
        /// </summary>
        private void ClearParamFlowPanel()
        {
            PositionFlowLayoutPanel.SuspendLayout();
            for (int i = PositionFlowLayoutPanel.Controls.Count - 1; i >= 0; i--)
            {
               PositionFlowLayoutPanel.Controls[i].Visible = false;
            }
            PositionFlowLayoutPanel.ResumeLayout();
        }

        /// <summary>
        /// Shows only the flow-panel fields used by the value of FSelectCBP's parameter, read from
        /// the wizard's cache. For example, value 13 shows the PPR field and the four FIncConfig
        /// bit boxes, while value 14 shows the linear count and update-rate fields.
        /// </summary>
        protected void SetupParamEnables()
        {
            // Until PositionUFBSetup has given the select box a valid parameter there is nothing
            // to read, so the layout is left as it is.
            if (!FSelectCBP.ParameterID.IsValid)
                return;

            RADrvWizardControls.CachedParameter tempparam = Wizard.GetCachedParameter(FSelectCBP.ParameterID);

            // A nonzero selection enables the panel; zero leaves its Enabled state unchanged.
            if (tempparam.pi.nValue != 0)
                PositionUFBPanel.Enabled = true;

            // Starts from an empty flow panel so fields shown for an earlier selection do not
            // linger.
            ClearParamFlowPanel();
            // FLossConfigDUP sits outside the flow panel, so ClearParamFlowPanel does not hide it;
            // case 0 below turns it off.
            FLossConfigDUP.Visible = true;   // always visible

            switch (tempparam.pi.nValue)
            {          
                case 4:     // Heidenhein EnDat
                    FIncSCPPRDUP.Visible = true;
                    FSSIConfigDU0P.Visible = true;
                    FSSIConfigDU2P.Visible = true;
                    FSSIConfigDU3P.Visible = true;
                    FSSIConfigDU4P.Visible = true;
                    FSSIResolutionDUP.Visible = true;
                    FSSITurnsDUP.Visible = true;
                    FLinearUpdRateDUP.Visible = true;
                    break;
                    
                case 11:    // Incremental UFB
                    FIncSCPPRDUP.Visible = true;
                    break; 
                
                case 12:    // Babbitt
                case 13:    // SIN/COS
                    FIncSCPPRDUP.Visible = true;
                    FIncConfigDU0P.Visible = true;
                    FIncConfigDU1P.Visible = true;
                    FIncConfigDU2P.Visible = true;
                    FIncConfigDU4P.Visible = true;
                    break;

                case 14:    // Renishaw
                case 15:    // Mitutoyo
                case 16:    // Fagor
                case 17:    // Heidenhein
                    FLinearCPRDUP.Visible = true;
                    FLinearUpdRateDUP.Visible = true;
                    break;

                case 18:    // Tamgawa
                case 19:    // Nikon
                    FSSIConfigDU0P.Visible = true;
                    FSSIConfigDU2P.Visible = true;
                    FSSIConfigDU3P.Visible = true;
                    FSSIConfigDU4P.Visible = true;
                    FSSIResolutionDUP.Visible = true;
                    FLinearUpdRateDUP.Visible = true;
                    break;
 
                // Zero hides the loss field as well, leaving only the select box.
                case 0:     // Not used
                    FLossConfigDUP.Visible = false;
                    break;

                // These values show no flow-panel fields, only the loss field.
                case 1:     // SSI only
                case 2:     // Resolver only
                case 3:     // Inc and reserved
                case 5:     // SSI incremental master
                case 6:     // SSI Absolite
                case 7:     // BiSS
                case 8:     // EnDat Absolute
                    break;

                // Values outside the listed cases show every field.
                default:    // Otherwise just make them all visible
                    FLossConfigDUP.Visible = true;
                    FIncSCPPRDUP.Visible = true;
                    FIncConfigDU0P.Visible = true;
                    FIncConfigDU1P.Visible = true;
                    FIncConfigDU2P.Visible = true;
                    FIncConfigDU4P.Visible = true;
                    FSSIConfigDU0P.Visible = true;
                    FSSIConfigDU2P.Visible = true;
                    FSSIConfigDU3P.Visible = true;
                    FSSIConfigDU4P.Visible = true;
                    FSSIResolutionDUP.Visible = true;
                    FSSITurnsDUP.Visible = true;
                    FLinearCPRDUP.Visible = true;
                    FLinearUpdRateDUP.Visible = true;
                    break;
            }
        }

        /// <summary>
        /// Wired to FSelectCBP in InitializeComponent, so each selection change recomputes the
        /// visible fields.
        /// </summary>
        private void FSelectCBP_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetupParamEnables();
        }
        #endregion


        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Designer-owned components are released only on an explicit dispose, not from a
            // finalizer.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_PositionFeedbackPage));
            this.PositionDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.PositionParameterHolder = new RADrvWizardControls.PopupParameterHolder();
            this.PositionIndirectControl = new RADrvWizardControls.ParameterIndirectControl();
            this.LabelHeader = new System.Windows.Forms.Label();
            this.ScrollPanel = new System.Windows.Forms.Panel();
            this.PositionEncPanel = new System.Windows.Forms.Panel();
            this.E0ConfigDU0P = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck0P = new RADrvWizardControls.ParameterCheckBox();
            this.F0LossConfigDUP = new RADrvWizardControls.ParameterDescUnits();
            this.F0LossConfigCBP = new RADrvWizardControls.ParameterComboBox();
            this.E0ConfigDU2P = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck2P = new RADrvWizardControls.ParameterCheckBox();
            this.Enc0PPRDUP = new RADrvWizardControls.ParameterDescUnits();
            this.Enc0PPRP = new RADrvWizardControls.ParameterTextBox();
            this.E0ConfigDU1P = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck1P = new RADrvWizardControls.ParameterCheckBox();
            this.E0ConfigDU5P = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck5P = new RADrvWizardControls.ParameterCheckBox();
            this.E0ConfigDU4P = new RADrvWizardControls.ParameterDescUnits();
            this.E0ConfigCheck4P = new RADrvWizardControls.ParameterCheckBox();
            this.PositionUFBPanel = new System.Windows.Forms.Panel();
            this.PositionFlowLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
            this.FIncSCPPRDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FIncSCPPRTBP = new RADrvWizardControls.ParameterTextBox();
            this.FIncConfigDU0P = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck0P = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU2P = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck2P = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU1P = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck1P = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU0P = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck0P = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU3P = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck3P = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU2P = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck2P = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIConfigDU4P = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIConfigCheck4P = new RADrvWizardControls.ParameterCheckBox();
            this.FIncConfigDU4P = new RADrvWizardControls.ParameterDescUnits();
            this.FIncConfigCheck4P = new RADrvWizardControls.ParameterCheckBox();
            this.FSSIResolutionDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FSSIResolutionTBP = new RADrvWizardControls.ParameterTextBox();
            this.FSSITurnsDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FSSITurnsTBP = new RADrvWizardControls.ParameterTextBox();
            this.FLinearCPRDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FLinearCPRTBP = new RADrvWizardControls.ParameterTextBox();
            this.FLinearUpdRateDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FLinearUpdRateCBP = new RADrvWizardControls.ParameterComboBox();
            this.FLossConfigDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FLossConfigCBP = new RADrvWizardControls.ParameterComboBox();
            this.FSelectDUP = new RADrvWizardControls.ParameterDescUnits();
            this.FSelectCBP = new RADrvWizardControls.ParameterComboBox();
            this.PositionDescUnits.SuspendLayout();
            this.ScrollPanel.SuspendLayout();
            this.PositionEncPanel.SuspendLayout();
            this.E0ConfigDU0P.SuspendLayout();
            this.F0LossConfigDUP.SuspendLayout();
            this.E0ConfigDU2P.SuspendLayout();
            this.Enc0PPRDUP.SuspendLayout();
            this.E0ConfigDU1P.SuspendLayout();
            this.E0ConfigDU5P.SuspendLayout();
            this.E0ConfigDU4P.SuspendLayout();
            this.PositionUFBPanel.SuspendLayout();
            this.PositionFlowLayoutPanel.SuspendLayout();
            this.FIncSCPPRDUP.SuspendLayout();
            this.FIncConfigDU0P.SuspendLayout();
            this.FIncConfigDU2P.SuspendLayout();
            this.FIncConfigDU1P.SuspendLayout();
            this.FSSIConfigDU0P.SuspendLayout();
            this.FSSIConfigDU3P.SuspendLayout();
            this.FSSIConfigDU2P.SuspendLayout();
            this.FSSIConfigDU4P.SuspendLayout();
            this.FIncConfigDU4P.SuspendLayout();
            this.FSSIResolutionDUP.SuspendLayout();
            this.FSSITurnsDUP.SuspendLayout();
            this.FLinearCPRDUP.SuspendLayout();
            this.FLinearUpdRateDUP.SuspendLayout();
            this.FLossConfigDUP.SuspendLayout();
            this.FSelectDUP.SuspendLayout();
            this.SuspendLayout();
            // 
            // PositionDescUnits
            // 
            this.PositionDescUnits.Controls.Add(this.PositionParameterHolder);
            resources.ApplyResources(this.PositionDescUnits, "PositionDescUnits");
            this.PositionDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.PositionDescUnits.Name = "PositionDescUnits";
            this.PositionDescUnits.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.PositionDescUnits.TabStop = true;
            this.PositionDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // PositionParameterHolder
            // 
            this.PositionParameterHolder.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.PositionParameterHolder.CollapsibleControl = this.PositionIndirectControl;
            resources.ApplyResources(this.PositionParameterHolder, "PositionParameterHolder");
            this.PositionParameterHolder.Name = "PositionParameterHolder";
            // 
            // PositionIndirectControl
            // 
            resources.ApplyResources(this.PositionIndirectControl, "PositionIndirectControl");
            this.PositionIndirectControl.HideReserved = true;
            this.PositionIndirectControl.KeepFocusWhenInvalid = false;
            this.PositionIndirectControl.Name = "PositionIndirectControl";
            this.PositionIndirectControl.ParameterID = new ZenmeTro.ParameterID(10, 1013, ZenmeTro.ParameterType.RealParameter);
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.BackColor = System.Drawing.Color.Transparent;
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // ScrollPanel
            // 
            resources.ApplyResources(this.ScrollPanel, "ScrollPanel");
            this.ScrollPanel.Controls.Add(this.PositionEncPanel);
            this.ScrollPanel.Controls.Add(this.PositionUFBPanel);
            this.ScrollPanel.Name = "ScrollPanel";
            // 
            // PositionEncPanel
            // 
            resources.ApplyResources(this.PositionEncPanel, "PositionEncPanel");
            this.PositionEncPanel.Controls.Add(this.E0ConfigDU0P);
            this.PositionEncPanel.Controls.Add(this.F0LossConfigDUP);
            this.PositionEncPanel.Controls.Add(this.E0ConfigDU2P);
            this.PositionEncPanel.Controls.Add(this.Enc0PPRDUP);
            this.PositionEncPanel.Controls.Add(this.E0ConfigDU1P);
            this.PositionEncPanel.Controls.Add(this.E0ConfigDU5P);
            this.PositionEncPanel.Controls.Add(this.E0ConfigDU4P);
            this.PositionEncPanel.Name = "PositionEncPanel";
            // 
            // E0ConfigDU0P
            // 
            this.E0ConfigDU0P.Controls.Add(this.E0ConfigCheck0P);
            resources.ApplyResources(this.E0ConfigDU0P, "E0ConfigDU0P");
            this.E0ConfigDU0P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU0P.Name = "E0ConfigDU0P";
            this.E0ConfigDU0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU0P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck0P
            // 
            resources.ApplyResources(this.E0ConfigCheck0P, "E0ConfigCheck0P");
            this.E0ConfigCheck0P.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck0P.Name = "E0ConfigCheck0P";
            this.E0ConfigCheck0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck0P.Tag = "";
            this.E0ConfigCheck0P.UseVisualStyleBackColor = true;
            // 
            // F0LossConfigDUP
            // 
            this.F0LossConfigDUP.Controls.Add(this.F0LossConfigCBP);
            resources.ApplyResources(this.F0LossConfigDUP, "F0LossConfigDUP");
            this.F0LossConfigDUP.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.F0LossConfigDUP.Name = "F0LossConfigDUP";
            this.F0LossConfigDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.F0LossConfigDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // F0LossConfigCBP
            // 
            this.F0LossConfigCBP.AllowReserved = false;
            this.F0LossConfigCBP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.F0LossConfigCBP, "F0LossConfigCBP");
            this.F0LossConfigCBP.FormattingEnabled = true;
            this.F0LossConfigCBP.HideReserved = true;
            this.F0LossConfigCBP.KeepFocusWhenInvalid = false;
            this.F0LossConfigCBP.Name = "F0LossConfigCBP";
            this.F0LossConfigCBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.F0LossConfigCBP.PortNumber = 0;
            this.F0LossConfigCBP.SelectedEnum = -1;
            // 
            // E0ConfigDU2P
            // 
            this.E0ConfigDU2P.Controls.Add(this.E0ConfigCheck2P);
            resources.ApplyResources(this.E0ConfigDU2P, "E0ConfigDU2P");
            this.E0ConfigDU2P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU2P.Name = "E0ConfigDU2P";
            this.E0ConfigDU2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU2P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck2P
            // 
            resources.ApplyResources(this.E0ConfigCheck2P, "E0ConfigCheck2P");
            this.E0ConfigCheck2P.BitNumber = 2;
            this.E0ConfigCheck2P.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck2P.Name = "E0ConfigCheck2P";
            this.E0ConfigCheck2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck2P.Tag = "";
            this.E0ConfigCheck2P.UseVisualStyleBackColor = true;
            // 
            // Enc0PPRDUP
            // 
            this.Enc0PPRDUP.Controls.Add(this.Enc0PPRP);
            resources.ApplyResources(this.Enc0PPRDUP, "Enc0PPRDUP");
            this.Enc0PPRDUP.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Enc0PPRDUP.Name = "Enc0PPRDUP";
            this.Enc0PPRDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.Enc0PPRDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // Enc0PPRP
            // 
            resources.ApplyResources(this.Enc0PPRP, "Enc0PPRP");
            this.Enc0PPRP.KeepFocusWhenInvalid = false;
            this.Enc0PPRP.Name = "Enc0PPRP";
            this.Enc0PPRP.OverrideParameterBounds = false;
            this.Enc0PPRP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.Enc0PPRP.PortNumber = 0;
            this.Enc0PPRP.UserEngMaxValue = "0";
            this.Enc0PPRP.UserEngMinValue = "0";
            this.Enc0PPRP.UserInternalMaxValue = 0;
            this.Enc0PPRP.UserInternalMinValue = 0;
            // 
            // E0ConfigDU1P
            // 
            this.E0ConfigDU1P.Controls.Add(this.E0ConfigCheck1P);
            resources.ApplyResources(this.E0ConfigDU1P, "E0ConfigDU1P");
            this.E0ConfigDU1P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU1P.Name = "E0ConfigDU1P";
            this.E0ConfigDU1P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU1P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck1P
            // 
            resources.ApplyResources(this.E0ConfigCheck1P, "E0ConfigCheck1P");
            this.E0ConfigCheck1P.BitNumber = 1;
            this.E0ConfigCheck1P.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck1P.Name = "E0ConfigCheck1P";
            this.E0ConfigCheck1P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck1P.Tag = "";
            this.E0ConfigCheck1P.UseVisualStyleBackColor = true;
            // 
            // E0ConfigDU5P
            // 
            this.E0ConfigDU5P.Controls.Add(this.E0ConfigCheck5P);
            resources.ApplyResources(this.E0ConfigDU5P, "E0ConfigDU5P");
            this.E0ConfigDU5P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU5P.Name = "E0ConfigDU5P";
            this.E0ConfigDU5P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU5P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck5P
            // 
            resources.ApplyResources(this.E0ConfigCheck5P, "E0ConfigCheck5P");
            this.E0ConfigCheck5P.BitNumber = 5;
            this.E0ConfigCheck5P.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck5P.Name = "E0ConfigCheck5P";
            this.E0ConfigCheck5P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck5P.Tag = "";
            this.E0ConfigCheck5P.UseVisualStyleBackColor = true;
            // 
            // E0ConfigDU4P
            // 
            this.E0ConfigDU4P.Controls.Add(this.E0ConfigCheck4P);
            resources.ApplyResources(this.E0ConfigDU4P, "E0ConfigDU4P");
            this.E0ConfigDU4P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.E0ConfigDU4P.Name = "E0ConfigDU4P";
            this.E0ConfigDU4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigDU4P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // E0ConfigCheck4P
            // 
            resources.ApplyResources(this.E0ConfigCheck4P, "E0ConfigCheck4P");
            this.E0ConfigCheck4P.BitNumber = 4;
            this.E0ConfigCheck4P.KeepFocusWhenInvalid = false;
            this.E0ConfigCheck4P.Name = "E0ConfigCheck4P";
            this.E0ConfigCheck4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.E0ConfigCheck4P.Tag = "";
            this.E0ConfigCheck4P.UseVisualStyleBackColor = true;
            // 
            // PositionUFBPanel
            // 
            this.PositionUFBPanel.Controls.Add(this.PositionFlowLayoutPanel);
            this.PositionUFBPanel.Controls.Add(this.FLossConfigDUP);
            this.PositionUFBPanel.Controls.Add(this.FSelectDUP);
            resources.ApplyResources(this.PositionUFBPanel, "PositionUFBPanel");
            this.PositionUFBPanel.Name = "PositionUFBPanel";
            this.PositionUFBPanel.TabStop = true;
            // 
            // PositionFlowLayoutPanel
            // 
            this.PositionFlowLayoutPanel.Controls.Add(this.FIncSCPPRDUP);
            this.PositionFlowLayoutPanel.Controls.Add(this.FIncConfigDU0P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FIncConfigDU2P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FIncConfigDU1P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSIConfigDU0P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSIConfigDU3P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSIConfigDU2P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSIConfigDU4P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FIncConfigDU4P);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSIResolutionDUP);
            this.PositionFlowLayoutPanel.Controls.Add(this.FSSITurnsDUP);
            this.PositionFlowLayoutPanel.Controls.Add(this.FLinearCPRDUP);
            this.PositionFlowLayoutPanel.Controls.Add(this.FLinearUpdRateDUP);
            resources.ApplyResources(this.PositionFlowLayoutPanel, "PositionFlowLayoutPanel");
            this.PositionFlowLayoutPanel.Name = "PositionFlowLayoutPanel";
            // 
            // FIncSCPPRDUP
            // 
            this.FIncSCPPRDUP.Controls.Add(this.FIncSCPPRTBP);
            resources.ApplyResources(this.FIncSCPPRDUP, "FIncSCPPRDUP");
            this.FIncSCPPRDUP.Name = "FIncSCPPRDUP";
            this.FIncSCPPRDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncSCPPRDUP.TabStop = true;
            this.FIncSCPPRDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncSCPPRTBP
            // 
            resources.ApplyResources(this.FIncSCPPRTBP, "FIncSCPPRTBP");
            this.FIncSCPPRTBP.KeepFocusWhenInvalid = false;
            this.FIncSCPPRTBP.Name = "FIncSCPPRTBP";
            this.FIncSCPPRTBP.OverrideParameterBounds = false;
            this.FIncSCPPRTBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncSCPPRTBP.PortNumber = 0;
            this.FIncSCPPRTBP.UserEngMaxValue = "0";
            this.FIncSCPPRTBP.UserEngMinValue = "0";
            this.FIncSCPPRTBP.UserInternalMaxValue = 0;
            this.FIncSCPPRTBP.UserInternalMinValue = 0;
            // 
            // FIncConfigDU0P
            // 
            this.FIncConfigDU0P.Controls.Add(this.FIncConfigCheck0P);
            resources.ApplyResources(this.FIncConfigDU0P, "FIncConfigDU0P");
            this.FIncConfigDU0P.Name = "FIncConfigDU0P";
            this.FIncConfigDU0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU0P.TabStop = true;
            this.FIncConfigDU0P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck0P
            // 
            resources.ApplyResources(this.FIncConfigCheck0P, "FIncConfigCheck0P");
            this.FIncConfigCheck0P.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck0P.Name = "FIncConfigCheck0P";
            this.FIncConfigCheck0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck0P.Tag = "";
            this.FIncConfigCheck0P.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU2P
            // 
            this.FIncConfigDU2P.Controls.Add(this.FIncConfigCheck2P);
            resources.ApplyResources(this.FIncConfigDU2P, "FIncConfigDU2P");
            this.FIncConfigDU2P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU2P.Name = "FIncConfigDU2P";
            this.FIncConfigDU2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU2P.TabStop = true;
            this.FIncConfigDU2P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck2P
            // 
            resources.ApplyResources(this.FIncConfigCheck2P, "FIncConfigCheck2P");
            this.FIncConfigCheck2P.BitNumber = 2;
            this.FIncConfigCheck2P.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck2P.Name = "FIncConfigCheck2P";
            this.FIncConfigCheck2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck2P.Tag = "";
            this.FIncConfigCheck2P.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU1P
            // 
            this.FIncConfigDU1P.Controls.Add(this.FIncConfigCheck1P);
            resources.ApplyResources(this.FIncConfigDU1P, "FIncConfigDU1P");
            this.FIncConfigDU1P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU1P.Name = "FIncConfigDU1P";
            this.FIncConfigDU1P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU1P.TabStop = true;
            this.FIncConfigDU1P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck1P
            // 
            resources.ApplyResources(this.FIncConfigCheck1P, "FIncConfigCheck1P");
            this.FIncConfigCheck1P.BitNumber = 1;
            this.FIncConfigCheck1P.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck1P.Name = "FIncConfigCheck1P";
            this.FIncConfigCheck1P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck1P.Tag = "";
            this.FIncConfigCheck1P.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU0P
            // 
            this.FSSIConfigDU0P.Controls.Add(this.FSSIConfigCheck0P);
            resources.ApplyResources(this.FSSIConfigDU0P, "FSSIConfigDU0P");
            this.FSSIConfigDU0P.Name = "FSSIConfigDU0P";
            this.FSSIConfigDU0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU0P.TabStop = true;
            this.FSSIConfigDU0P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck0P
            // 
            resources.ApplyResources(this.FSSIConfigCheck0P, "FSSIConfigCheck0P");
            this.FSSIConfigCheck0P.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck0P.Name = "FSSIConfigCheck0P";
            this.FSSIConfigCheck0P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck0P.Tag = "";
            this.FSSIConfigCheck0P.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU3P
            // 
            this.FSSIConfigDU3P.Controls.Add(this.FSSIConfigCheck3P);
            resources.ApplyResources(this.FSSIConfigDU3P, "FSSIConfigDU3P");
            this.FSSIConfigDU3P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU3P.Name = "FSSIConfigDU3P";
            this.FSSIConfigDU3P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU3P.TabStop = true;
            this.FSSIConfigDU3P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck3P
            // 
            resources.ApplyResources(this.FSSIConfigCheck3P, "FSSIConfigCheck3P");
            this.FSSIConfigCheck3P.BitNumber = 3;
            this.FSSIConfigCheck3P.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck3P.Name = "FSSIConfigCheck3P";
            this.FSSIConfigCheck3P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck3P.Tag = "";
            this.FSSIConfigCheck3P.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU2P
            // 
            this.FSSIConfigDU2P.Controls.Add(this.FSSIConfigCheck2P);
            resources.ApplyResources(this.FSSIConfigDU2P, "FSSIConfigDU2P");
            this.FSSIConfigDU2P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU2P.Name = "FSSIConfigDU2P";
            this.FSSIConfigDU2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU2P.TabStop = true;
            this.FSSIConfigDU2P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck2P
            // 
            resources.ApplyResources(this.FSSIConfigCheck2P, "FSSIConfigCheck2P");
            this.FSSIConfigCheck2P.BitNumber = 2;
            this.FSSIConfigCheck2P.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck2P.Name = "FSSIConfigCheck2P";
            this.FSSIConfigCheck2P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck2P.Tag = "";
            this.FSSIConfigCheck2P.UseVisualStyleBackColor = true;
            // 
            // FSSIConfigDU4P
            // 
            this.FSSIConfigDU4P.Controls.Add(this.FSSIConfigCheck4P);
            resources.ApplyResources(this.FSSIConfigDU4P, "FSSIConfigDU4P");
            this.FSSIConfigDU4P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FSSIConfigDU4P.Name = "FSSIConfigDU4P";
            this.FSSIConfigDU4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigDU4P.TabStop = true;
            this.FSSIConfigDU4P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIConfigCheck4P
            // 
            resources.ApplyResources(this.FSSIConfigCheck4P, "FSSIConfigCheck4P");
            this.FSSIConfigCheck4P.BitNumber = 4;
            this.FSSIConfigCheck4P.KeepFocusWhenInvalid = false;
            this.FSSIConfigCheck4P.Name = "FSSIConfigCheck4P";
            this.FSSIConfigCheck4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIConfigCheck4P.Tag = "";
            this.FSSIConfigCheck4P.UseVisualStyleBackColor = true;
            // 
            // FIncConfigDU4P
            // 
            this.FIncConfigDU4P.Controls.Add(this.FIncConfigCheck4P);
            resources.ApplyResources(this.FIncConfigDU4P, "FIncConfigDU4P");
            this.FIncConfigDU4P.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FIncConfigDU4P.Name = "FIncConfigDU4P";
            this.FIncConfigDU4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigDU4P.TabStop = true;
            this.FIncConfigDU4P.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FIncConfigCheck4P
            // 
            resources.ApplyResources(this.FIncConfigCheck4P, "FIncConfigCheck4P");
            this.FIncConfigCheck4P.BitNumber = 4;
            this.FIncConfigCheck4P.KeepFocusWhenInvalid = false;
            this.FIncConfigCheck4P.Name = "FIncConfigCheck4P";
            this.FIncConfigCheck4P.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FIncConfigCheck4P.Tag = "";
            this.FIncConfigCheck4P.UseVisualStyleBackColor = true;
            // 
            // FSSIResolutionDUP
            // 
            this.FSSIResolutionDUP.Controls.Add(this.FSSIResolutionTBP);
            resources.ApplyResources(this.FSSIResolutionDUP, "FSSIResolutionDUP");
            this.FSSIResolutionDUP.Name = "FSSIResolutionDUP";
            this.FSSIResolutionDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIResolutionDUP.TabStop = true;
            this.FSSIResolutionDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSIResolutionTBP
            // 
            resources.ApplyResources(this.FSSIResolutionTBP, "FSSIResolutionTBP");
            this.FSSIResolutionTBP.KeepFocusWhenInvalid = false;
            this.FSSIResolutionTBP.Name = "FSSIResolutionTBP";
            this.FSSIResolutionTBP.OverrideParameterBounds = false;
            this.FSSIResolutionTBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSIResolutionTBP.PortNumber = 0;
            this.FSSIResolutionTBP.UserEngMaxValue = "0";
            this.FSSIResolutionTBP.UserEngMinValue = "0";
            this.FSSIResolutionTBP.UserInternalMaxValue = 0;
            this.FSSIResolutionTBP.UserInternalMinValue = 0;
            // 
            // FSSITurnsDUP
            // 
            this.FSSITurnsDUP.Controls.Add(this.FSSITurnsTBP);
            resources.ApplyResources(this.FSSITurnsDUP, "FSSITurnsDUP");
            this.FSSITurnsDUP.Name = "FSSITurnsDUP";
            this.FSSITurnsDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSITurnsDUP.TabStop = true;
            this.FSSITurnsDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSSITurnsTBP
            // 
            resources.ApplyResources(this.FSSITurnsTBP, "FSSITurnsTBP");
            this.FSSITurnsTBP.KeepFocusWhenInvalid = false;
            this.FSSITurnsTBP.Name = "FSSITurnsTBP";
            this.FSSITurnsTBP.OverrideParameterBounds = false;
            this.FSSITurnsTBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSSITurnsTBP.PortNumber = 0;
            this.FSSITurnsTBP.UserEngMaxValue = "0";
            this.FSSITurnsTBP.UserEngMinValue = "0";
            this.FSSITurnsTBP.UserInternalMaxValue = 0;
            this.FSSITurnsTBP.UserInternalMinValue = 0;
            // 
            // FLinearCPRDUP
            // 
            this.FLinearCPRDUP.Controls.Add(this.FLinearCPRTBP);
            resources.ApplyResources(this.FLinearCPRDUP, "FLinearCPRDUP");
            this.FLinearCPRDUP.Name = "FLinearCPRDUP";
            this.FLinearCPRDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearCPRDUP.TabStop = true;
            this.FLinearCPRDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLinearCPRTBP
            // 
            resources.ApplyResources(this.FLinearCPRTBP, "FLinearCPRTBP");
            this.FLinearCPRTBP.KeepFocusWhenInvalid = false;
            this.FLinearCPRTBP.Name = "FLinearCPRTBP";
            this.FLinearCPRTBP.OverrideParameterBounds = false;
            this.FLinearCPRTBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearCPRTBP.PortNumber = 0;
            this.FLinearCPRTBP.UserEngMaxValue = "0";
            this.FLinearCPRTBP.UserEngMinValue = "0";
            this.FLinearCPRTBP.UserInternalMaxValue = 0;
            this.FLinearCPRTBP.UserInternalMinValue = 0;
            // 
            // FLinearUpdRateDUP
            // 
            this.FLinearUpdRateDUP.Controls.Add(this.FLinearUpdRateCBP);
            resources.ApplyResources(this.FLinearUpdRateDUP, "FLinearUpdRateDUP");
            this.FLinearUpdRateDUP.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FLinearUpdRateDUP.Name = "FLinearUpdRateDUP";
            this.FLinearUpdRateDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearUpdRateDUP.TabStop = true;
            this.FLinearUpdRateDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLinearUpdRateCBP
            // 
            this.FLinearUpdRateCBP.AllowReserved = false;
            this.FLinearUpdRateCBP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FLinearUpdRateCBP, "FLinearUpdRateCBP");
            this.FLinearUpdRateCBP.FormattingEnabled = true;
            this.FLinearUpdRateCBP.HideReserved = true;
            this.FLinearUpdRateCBP.KeepFocusWhenInvalid = false;
            this.FLinearUpdRateCBP.Name = "FLinearUpdRateCBP";
            this.FLinearUpdRateCBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLinearUpdRateCBP.PortNumber = 0;
            this.FLinearUpdRateCBP.SelectedEnum = -1;
            // 
            // FLossConfigDUP
            // 
            this.FLossConfigDUP.Controls.Add(this.FLossConfigCBP);
            resources.ApplyResources(this.FLossConfigDUP, "FLossConfigDUP");
            this.FLossConfigDUP.Name = "FLossConfigDUP";
            this.FLossConfigDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLossConfigDUP.TabStop = true;
            this.FLossConfigDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FLossConfigCBP
            // 
            this.FLossConfigCBP.AllowReserved = false;
            this.FLossConfigCBP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FLossConfigCBP, "FLossConfigCBP");
            this.FLossConfigCBP.FormattingEnabled = true;
            this.FLossConfigCBP.HideReserved = true;
            this.FLossConfigCBP.KeepFocusWhenInvalid = false;
            this.FLossConfigCBP.Name = "FLossConfigCBP";
            this.FLossConfigCBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FLossConfigCBP.PortNumber = 0;
            this.FLossConfigCBP.SelectedEnum = -1;
            // 
            // FSelectDUP
            // 
            this.FSelectDUP.Controls.Add(this.FSelectCBP);
            resources.ApplyResources(this.FSelectDUP, "FSelectDUP");
            this.FSelectDUP.Name = "FSelectDUP";
            this.FSelectDUP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSelectDUP.TabStop = true;
            this.FSelectDUP.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // FSelectCBP
            // 
            this.FSelectCBP.AllowReserved = false;
            this.FSelectCBP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.FSelectCBP, "FSelectCBP");
            this.FSelectCBP.HideReserved = true;
            this.FSelectCBP.KeepFocusWhenInvalid = false;
            this.FSelectCBP.Name = "FSelectCBP";
            this.FSelectCBP.ParameterID = new ZenmeTro.ParameterID(0, 0, ZenmeTro.ParameterType.RealParameter);
            this.FSelectCBP.PortNumber = 0;
            this.FSelectCBP.SelectedEnum = -1;
            this.FSelectCBP.SelectedIndexChanged += new System.EventHandler(this.FSelectCBP_SelectedIndexChanged);
            // 
            // PF755HPC_PositionFeedbackPage
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ScrollPanel);
            this.Controls.Add(this.PositionDescUnits);
            this.Controls.Add(this.LabelHeader);
            this.Name = "PF755HPC_PositionFeedbackPage";
            this.PositionDescUnits.ResumeLayout(false);
            this.ScrollPanel.ResumeLayout(false);
            this.PositionEncPanel.ResumeLayout(false);
            this.E0ConfigDU0P.ResumeLayout(false);
            this.E0ConfigDU0P.PerformLayout();
            this.F0LossConfigDUP.ResumeLayout(false);
            this.E0ConfigDU2P.ResumeLayout(false);
            this.E0ConfigDU2P.PerformLayout();
            this.Enc0PPRDUP.ResumeLayout(false);
            this.Enc0PPRDUP.PerformLayout();
            this.E0ConfigDU1P.ResumeLayout(false);
            this.E0ConfigDU1P.PerformLayout();
            this.E0ConfigDU5P.ResumeLayout(false);
            this.E0ConfigDU5P.PerformLayout();
            this.E0ConfigDU4P.ResumeLayout(false);
            this.E0ConfigDU4P.PerformLayout();
            this.PositionUFBPanel.ResumeLayout(false);
            this.PositionFlowLayoutPanel.ResumeLayout(false);
            this.FIncSCPPRDUP.ResumeLayout(false);
            this.FIncSCPPRDUP.PerformLayout();
            this.FIncConfigDU0P.ResumeLayout(false);
            this.FIncConfigDU0P.PerformLayout();
            this.FIncConfigDU2P.ResumeLayout(false);
            this.FIncConfigDU2P.PerformLayout();
            this.FIncConfigDU1P.ResumeLayout(false);
            this.FIncConfigDU1P.PerformLayout();
            this.FSSIConfigDU0P.ResumeLayout(false);
            this.FSSIConfigDU0P.PerformLayout();
            this.FSSIConfigDU3P.ResumeLayout(false);
            this.FSSIConfigDU3P.PerformLayout();
            this.FSSIConfigDU2P.ResumeLayout(false);
            this.FSSIConfigDU2P.PerformLayout();
            this.FSSIConfigDU4P.ResumeLayout(false);
            this.FSSIConfigDU4P.PerformLayout();
            this.FIncConfigDU4P.ResumeLayout(false);
            this.FIncConfigDU4P.PerformLayout();
            this.FSSIResolutionDUP.ResumeLayout(false);
            this.FSSIResolutionDUP.PerformLayout();
            this.FSSITurnsDUP.ResumeLayout(false);
            this.FSSITurnsDUP.PerformLayout();
            this.FLinearCPRDUP.ResumeLayout(false);
            this.FLinearCPRDUP.PerformLayout();
            this.FLinearUpdRateDUP.ResumeLayout(false);
            this.FLossConfigDUP.ResumeLayout(false);
            this.FSelectDUP.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion


    }
}
