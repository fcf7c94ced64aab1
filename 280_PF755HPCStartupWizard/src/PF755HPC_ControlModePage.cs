/*
 * Builds a wizard page that reads the drive's control-mode parameter once when the page loads and
 * shows only the settings that apply to that mode. OnLoad first hides every option control. It
 * then fetches the cached mode value, rebinds the option controls to port 10 parameter IDs where
 * needed, and reveals the group that matches; any other value shows the drive's own mode text with
 * an unsupported notice. Afterwards the VHz combo's change handler switches the individual option
 * rows on and off. When the user leaves the page in mode 4, the speed/torque selection decides
 * which later wizard pages remain. m_controlMode is set in OnLoad and read again in OnPageUnshow,
 * so OnLoad must have run before the page is left.
 */
#region Signatures
#undef DEBUG

#endregion

using System;
using System.Windows.Forms;
using RADrvWizardControls;
using PF755HPC_StartupWizard.Resources;
using ZenmeTro;

namespace PF755HPC_StartupWizard
{
    public class PF755HPC_ControlModePage : WizardPageHPC
    {
        /// <summary>
        /// Cached control-mode parameter read in OnLoad. Its pi.nValue picks the option group shown
        /// here and decides whether OnPageUnshow filters the wizard's pages.
        /// </summary>
        private CachedParameter m_controlMode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label LabelHeader;
        private System.Windows.Forms.Label RealControlModeLabel;
        private System.Windows.Forms.Label ControlLabel;
        private System.Windows.Forms.Panel ControlModeOptionsPanel;
        private ParameterDescUnits VHzCurveDescUnits;
        private ParameterComboBox VHzCombo;
        private RADrvWizardControls.ParameterDescUnits MaxVoltageDescUnits;
        private RADrvWizardControls.ParameterTextBox MaxVoltageBox;
        private RADrvWizardControls.ParameterDescUnits BreakFreqDescUnits;
        private RADrvWizardControls.ParameterTextBox BreakFreqBox;
        private RADrvWizardControls.ParameterDescUnits StartAccelDescUnits;
        private RADrvWizardControls.ParameterTextBox StartAccelBox;
        private RADrvWizardControls.ParameterDescUnits BreakVoltageDescUnits;
        private RADrvWizardControls.ParameterTextBox BreakVoltageBox;
        private RADrvWizardControls.ParameterDescUnits RunBoostDescUnits;
        private RADrvWizardControls.ParameterTextBox RunBoostBox;
        private Label NoOptionsLabel;
        private ParameterDescUnits SpdTrqRefDescUnits;
        private RADrvWizardControls.ParameterComboBox SpdTrqRefBox;
        
        /// <summary>
        /// Builds only the designer controls and passes no TreeWizardFormHPC to the base class.
        /// </summary>
        public PF755HPC_ControlModePage()
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="t"> a handle to the WizardTreeForm that gets passed to the base class constructor.  This handle is 
        /// needed to call functions in the base class WizardPageHPC.  The handle must be kept as a TreeWizardFormHPC 
        /// because this restricts outside access to the master form to only those first defined in WizardPageHPC</param>
        public PF755HPC_ControlModePage(RADrvWizardControls.TreeWizardFormHPC t) : base(t)
        {
            InitializeComponent();
        }
        
        /// <summary>
        /// Event handler which is called before the page is added to the form (just after the constructor). 
        /// This can be used to do things that should only be called once, whereas the majority of page initialization
        /// should be done in OnPageShow().
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            // Must run first: the switch below only turns controls on, so each case starts from a
            // fully hidden, disabled page and reveals just its own group.
            HideControlModeOptions();
            
            // Reads the mode through the wizard's parameter cache. Wizard must be an RADrvAPIForm,
            // or the cast throws InvalidCastException.
            m_controlMode = ((RADrvAPIForm)Wizard).GetCachedParameter(new ParameterID(0, 65, ParameterType.RealParameter));
            
            #region Volts/Hz Option
            // Stays null for every mode except 1, and case 1 checks that before reading the curve
            // value.
            RADrvWizardControls.CachedParameter vHzOption = null; 
            
            // The option text boxes and the curve combo are rebound only in mode 1; in other modes
            // they keep the IDs set in InitializeComponent.
            if (m_controlMode.pi.nValue == 1)
            {
                StartAccelBox.ParameterID          = new ParameterID(10, 480, ParameterType.RealParameter);  // StartBoostTime
                RunBoostBox.ParameterID            = new ParameterID(10, 481, ParameterType.RealParameter);  // RunBoost
                BreakVoltageBox.ParameterID        = new ParameterID(10, 483, ParameterType.RealParameter);
                BreakFreqBox.ParameterID           = new ParameterID(10, 484, ParameterType.RealParameter);
                VHzCombo.ParameterID               = new ParameterID(10, 486, ParameterType.RealParameter);  // VHzCurve
                // Looked up after VHzCombo.ParameterID is reassigned, so the cache is queried with
                // the rebound ID.
                vHzOption                          = ((RADrvAPIForm)Wizard).GetCachedParameter(VHzCombo.ParameterID);
            }
            #endregion
            
            switch (m_controlMode.pi.nValue)
            {
                case 1:
                    RealControlModeLabel.Text = Resources.PF755HPC_ControlModePage.InductVHzText;
                    if (vHzOption != null)
                    {
                        // Only a curve value of 0 shows and enables the options panel here. The
                        // VHzCurveDescUnits row set below sits inside that panel, so it appears
                        // only when the panel does.
                        if(vHzOption.pi.nValue == 0)
                        {
                            ControlModeOptionsPanel.Visible = true;
                            ControlModeOptionsPanel.Enabled = true;
                        }
                    }
                    VHzCurveDescUnits.Visible  = true;
                    // Turns the combo inside the row back on; HideControlModeOptions switched it
                    // off.
                    VHzCurveDescUnits.AuxEnabled = true;
                    break;
                case 2:
                    RealControlModeLabel.Text = Resources.PF755HPC_ControlModePage.InductSVText;
                    NoOptionsLabel.Visible      = true;
                    break;
                case 3:
                    RealControlModeLabel.Text = Resources.PF755HPC_ControlModePage.InductEconText;
                    NoOptionsLabel.Visible      = true;
                    break;
                case 4:
                    RealControlModeLabel.Text            = Resources.PF755HPC_ControlModePage.InductFVText;
                    // The row and its combo get the same ID (10, 30), so the description, units
                    // and selection all refer to one parameter.
                    SpdTrqRefDescUnits.ParameterID       = new ParameterID(10, 30, ParameterType.RealParameter);
                    SpdTrqRefBox.ParameterID             = new ParameterID(10, 30, ParameterType.RealParameter);
                    SpdTrqRefDescUnits.Visible           = true;
                    SpdTrqRefDescUnits.AuxEnabled        = true;
                    break;

                // anything else... let the user know the drive is currently in a mode other than
                // one of the modes that this wizard supports, and they should use the
                // regular configuration tool for the drive to do more tuning
                default:
                    // Trim(' ') strips only space padding from the drive's mode text before the
                    // unsupported notice is appended.
                    RealControlModeLabel.Text = m_controlMode.Value.Trim(' ') + " - " + Resources.PF755HPC_ControlModePage.UnsupportedText;
                    NoOptionsLabel.Visible    = true;
                    break;
            }
            
            // Raises the Load event only after IDs and visibility are settled, so Load subscribers
            // see the final page state.
            base.OnLoad(e);
        }
        
        /// <summary>
        /// Event handler which is called after the user navigates to this page (using Next/Back button)
        /// </summary>
        public override void OnPageShow()
        {
            base.OnPageShow();
        }
           
        /// <summary>
        /// Occurs as the user is leaving the wizard page. In flux vector mode the remaining pages of the
        /// wizard are filtered according to the selected speed/torque reference.
        /// </summary>
        public override void OnPageUnshow()
        {
            // Only mode 4 filters pages; in every other mode the page list is left as it is. The
            // value passed is the combo's position, not the parameter value, and it is -1 when
            // nothing is selected.
            if(m_controlMode.pi.nValue == 4)
            {
                WizardHPC.FilterPagesTorqueMode(SpdTrqRefBox.SelectedIndex);
            }
            base.OnPageUnshow();
        }       
      
        /// <summary>
        /// This function has to be here because we inherit from WizardPageHPC.cs, which declares the abstract function
        /// which chages the source for displayed help information. Basically overriding this function allows this
        /// wizard page to change the source for the Wizard help it is displaying.
        /// </summary>
        public override string HelpInfo()
        {
			// The RTF text returned here becomes the help content shown for this page.
			return Properties.Resources.ControlModeRTF;
        }
      
        /// <summary>
        /// Hides all of the panels for the control modes which have options
        /// </summary>
        private void HideControlModeOptions()
        {
            // Assumption: This gets run in the OnLoad() function. Since all these controls are in the design as 
            // visible=true, this will set up the defaults to be false.
            NoOptionsLabel.Visible          = false;     
            VHzCurveDescUnits.Visible       = false;
            VHzCurveDescUnits.AuxEnabled    = false;         // Disable the underlying combo box
            SpdTrqRefDescUnits.Visible      = false;
            SpdTrqRefDescUnits.AuxEnabled   = false;         // This disables the underlying combo box
            // The panel contains the VHz row and all the boost, break and voltage rows, so hiding
            // it hides them all, and Enabled = false also blocks input to them.
            ControlModeOptionsPanel.Visible = false;
            ControlModeOptionsPanel.Enabled = false;
        }
        
        /// <summary>
        /// Event handler for the 'Panel' VHzCurve selection combobox: This event handler shows the 
        /// startBoost, RunBoost, BreakFreq, BreakVoltage and MaxVoltage settings when the first 
        /// VHz Curve option is selected, and hides them otherwise.
        /// </summary>
        private void VHzCombo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // NoOptionsLabel is visible for modes 2, 3 and any unsupported value, so combo changes
            // are ignored in those modes.
            if (!NoOptionsLabel.Visible)
            {
                // Decides from the cached parameter value rather than from the combo's
                // SelectedIndex.
                if (((RADrvAPIForm)Wizard).GetCachedParameter(VHzCombo.ParameterID).pi.nValue == 0)
                {
                    ControlModeOptionsPanel.Visible  = true;
                    ControlModeOptionsPanel.Enabled  = true;
                    RunBoostDescUnits.Visible        = true;
                    StartAccelDescUnits.Visible      = true;
                    BreakVoltageDescUnits.Visible    = true;
                    BreakFreqDescUnits.Visible       = true;
                    MaxVoltageDescUnits.Visible      = true;   
                }
                else
                {
                    // Both branches keep the panel shown and enabled, so only the five detail rows
                    // switch; the VHz row itself stays visible either way.
                    ControlModeOptionsPanel.Visible  = true;
                    ControlModeOptionsPanel.Enabled  = true;
                    RunBoostDescUnits.Visible        = false;
                    StartAccelDescUnits.Visible      = false;
                    BreakVoltageDescUnits.Visible    = false;
                    BreakFreqDescUnits.Visible       = false;
                    MaxVoltageDescUnits.Visible      = false;
                }
            }
        }
        
        /// <summary>
        /// Cleans up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Child components are released only on an explicit Dispose (disposing true) and only
            // when the container exists; the base class is disposed in every case.
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
        
        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF755HPC_ControlModePage));
            this.LabelHeader = new System.Windows.Forms.Label();
            this.RealControlModeLabel = new System.Windows.Forms.Label();
            this.ControlLabel = new System.Windows.Forms.Label();
            this.ControlModeOptionsPanel = new System.Windows.Forms.Panel();
            this.MaxVoltageDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.MaxVoltageBox = new RADrvWizardControls.ParameterTextBox();
            this.BreakFreqDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.BreakFreqBox = new RADrvWizardControls.ParameterTextBox();
            this.StartAccelDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.StartAccelBox = new RADrvWizardControls.ParameterTextBox();
            this.VHzCurveDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.VHzCombo = new RADrvWizardControls.ParameterComboBox();
            this.BreakVoltageDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.BreakVoltageBox = new RADrvWizardControls.ParameterTextBox();
            this.RunBoostDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.RunBoostBox = new RADrvWizardControls.ParameterTextBox();
            this.NoOptionsLabel = new System.Windows.Forms.Label();
            this.SpdTrqRefDescUnits = new RADrvWizardControls.ParameterDescUnits();
            this.SpdTrqRefBox = new RADrvWizardControls.ParameterComboBox();
            this.ControlModeOptionsPanel.SuspendLayout();
            this.MaxVoltageDescUnits.SuspendLayout();
            this.BreakFreqDescUnits.SuspendLayout();
            this.StartAccelDescUnits.SuspendLayout();
            this.VHzCurveDescUnits.SuspendLayout();
            this.BreakVoltageDescUnits.SuspendLayout();
            this.RunBoostDescUnits.SuspendLayout();
            this.SpdTrqRefDescUnits.SuspendLayout();
            this.SuspendLayout();
            // 
            // LabelHeader
            // 
            resources.ApplyResources(this.LabelHeader, "LabelHeader");
            this.LabelHeader.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(51)))), ((int)(((byte)(153)))));
            this.LabelHeader.Name = "LabelHeader";
            // 
            // RealControlModeLabel
            // 
            resources.ApplyResources(this.RealControlModeLabel, "RealControlModeLabel");
            this.RealControlModeLabel.Name = "RealControlModeLabel";
            // 
            // ControlLabel
            // 
            resources.ApplyResources(this.ControlLabel, "ControlLabel");
            this.ControlLabel.Name = "ControlLabel";
            // 
            // ControlModeOptionsPanel
            // 
            this.ControlModeOptionsPanel.Controls.Add(this.MaxVoltageDescUnits);
            this.ControlModeOptionsPanel.Controls.Add(this.BreakFreqDescUnits);
            this.ControlModeOptionsPanel.Controls.Add(this.StartAccelDescUnits);
            this.ControlModeOptionsPanel.Controls.Add(this.VHzCurveDescUnits);
            this.ControlModeOptionsPanel.Controls.Add(this.BreakVoltageDescUnits);
            this.ControlModeOptionsPanel.Controls.Add(this.RunBoostDescUnits);
            resources.ApplyResources(this.ControlModeOptionsPanel, "ControlModeOptionsPanel");
            this.ControlModeOptionsPanel.Name = "ControlModeOptionsPanel";
            // 
            // MaxVoltageDescUnits
            // 
            this.MaxVoltageDescUnits.Controls.Add(this.MaxVoltageBox);
            resources.ApplyResources(this.MaxVoltageDescUnits, "MaxVoltageDescUnits");
            this.MaxVoltageDescUnits.Name = "MaxVoltageDescUnits";
            this.MaxVoltageDescUnits.ParameterID = new ParameterID(10, 421, ParameterType.RealParameter);
            this.MaxVoltageDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // MaxVoltageBox
            // 
            resources.ApplyResources(this.MaxVoltageBox, "MaxVoltageBox");
            this.MaxVoltageBox.KeepFocusWhenInvalid = false;
            this.MaxVoltageBox.Name = "MaxVoltageBox";
            this.MaxVoltageBox.OverrideParameterBounds = false;
            this.MaxVoltageBox.ParameterID = new ParameterID(10, 421, ParameterType.RealParameter);
            this.MaxVoltageBox.ParameterNumber = ((ushort)(421));
            this.MaxVoltageBox.PortNumber = ((ushort)(10));
            this.MaxVoltageBox.UserEngMaxValue = "0";
            this.MaxVoltageBox.UserEngMinValue = "0";
            this.MaxVoltageBox.UserInternalMaxValue = 0;
            this.MaxVoltageBox.UserInternalMinValue = 0;
            // 
            // BreakFreqDescUnits
            // 
            this.BreakFreqDescUnits.Controls.Add(this.BreakFreqBox);
            resources.ApplyResources(this.BreakFreqDescUnits, "BreakFreqDescUnits");
            this.BreakFreqDescUnits.Name = "BreakFreqDescUnits";
            this.BreakFreqDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.BreakFreqDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // BreakFreqBox
            // 
            resources.ApplyResources(this.BreakFreqBox, "BreakFreqBox");
            this.BreakFreqBox.KeepFocusWhenInvalid = false;
            this.BreakFreqBox.Name = "BreakFreqBox";
            this.BreakFreqBox.OverrideParameterBounds = false;
            this.BreakFreqBox.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.BreakFreqBox.PortNumber = ((ushort)(10));
            this.BreakFreqBox.UserEngMaxValue = "0";
            this.BreakFreqBox.UserEngMinValue = "0";
            this.BreakFreqBox.UserInternalMaxValue = 0;
            this.BreakFreqBox.UserInternalMinValue = 0;
            // 
            // StartAccelDescUnits
            // 
            this.StartAccelDescUnits.Controls.Add(this.StartAccelBox);
            resources.ApplyResources(this.StartAccelDescUnits, "StartAccelDescUnits");
            this.StartAccelDescUnits.Name = "StartAccelDescUnits";
            this.StartAccelDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.StartAccelDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // StartAccelBox
            // 
            resources.ApplyResources(this.StartAccelBox, "StartAccelBox");
            this.StartAccelBox.KeepFocusWhenInvalid = false;
            this.StartAccelBox.Name = "StartAccelBox";
            this.StartAccelBox.OverrideParameterBounds = false;
            this.StartAccelBox.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.StartAccelBox.PortNumber = ((ushort)(10));
            this.StartAccelBox.UserEngMaxValue = "0";
            this.StartAccelBox.UserEngMinValue = "0";
            this.StartAccelBox.UserInternalMaxValue = 0;
            this.StartAccelBox.UserInternalMinValue = 0;
            // 
            // VHzCurveDescUnits
            // 
            this.VHzCurveDescUnits.Controls.Add(this.VHzCombo);
            resources.ApplyResources(this.VHzCurveDescUnits, "VHzCurveDescUnits");
            this.VHzCurveDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.VHzCurveDescUnits.Name = "VHzCurveDescUnits";
            this.VHzCurveDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.VHzCurveDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // VHzCombo
            // 
            this.VHzCombo.AllowReserved = false;
            this.VHzCombo.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.VHzCombo, "VHzCombo");
            this.VHzCombo.FormattingEnabled = true;
            this.VHzCombo.HideReserved = true;
            this.VHzCombo.KeepFocusWhenInvalid = false;
            this.VHzCombo.Name = "VHzCombo";
            this.VHzCombo.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.VHzCombo.PortNumber = ((ushort)(10));
            this.VHzCombo.SelectedEnum = -1;
            this.VHzCombo.SelectedIndexChanged += new System.EventHandler(this.VHzCombo_SelectedIndexChanged);
            // 
            // BreakVoltageDescUnits
            // 
            this.BreakVoltageDescUnits.Controls.Add(this.BreakVoltageBox);
            resources.ApplyResources(this.BreakVoltageDescUnits, "BreakVoltageDescUnits");
            this.BreakVoltageDescUnits.Name = "BreakVoltageDescUnits";
            this.BreakVoltageDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.BreakVoltageDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // BreakVoltageBox
            // 
            resources.ApplyResources(this.BreakVoltageBox, "BreakVoltageBox");
            this.BreakVoltageBox.KeepFocusWhenInvalid = false;
            this.BreakVoltageBox.Name = "BreakVoltageBox";
            this.BreakVoltageBox.OverrideParameterBounds = false;
            this.BreakVoltageBox.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.BreakVoltageBox.PortNumber = ((ushort)(10));
            this.BreakVoltageBox.UserEngMaxValue = "0";
            this.BreakVoltageBox.UserEngMinValue = "0";
            this.BreakVoltageBox.UserInternalMaxValue = 0;
            this.BreakVoltageBox.UserInternalMinValue = 0;
            // 
            // RunBoostDescUnits
            // 
            this.RunBoostDescUnits.Controls.Add(this.RunBoostBox);
            resources.ApplyResources(this.RunBoostDescUnits, "RunBoostDescUnits");
            this.RunBoostDescUnits.Name = "RunBoostDescUnits";
            this.RunBoostDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.RunBoostDescUnits.UnitsFont = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            // 
            // RunBoostBox
            // 
            resources.ApplyResources(this.RunBoostBox, "RunBoostBox");
            this.RunBoostBox.KeepFocusWhenInvalid = false;
            this.RunBoostBox.Name = "RunBoostBox";
            this.RunBoostBox.OverrideParameterBounds = false;
            this.RunBoostBox.ParameterID = new ParameterID(10, 0, ParameterType.RealParameter);
            this.RunBoostBox.PortNumber = ((ushort)(10));
            this.RunBoostBox.UserEngMaxValue = "0";
            this.RunBoostBox.UserEngMinValue = "0";
            this.RunBoostBox.UserInternalMaxValue = 0;
            this.RunBoostBox.UserInternalMinValue = 0;
            // 
            // NoOptionsLabel
            // 
            resources.ApplyResources(this.NoOptionsLabel, "NoOptionsLabel");
            this.NoOptionsLabel.Name = "NoOptionsLabel";
            // 
            // SpdTrqRefDescUnits
            // 
            this.SpdTrqRefDescUnits.Controls.Add(this.SpdTrqRefBox);
            resources.ApplyResources(this.SpdTrqRefDescUnits, "SpdTrqRefDescUnits");
            this.SpdTrqRefDescUnits.DescriptionFont = new System.Drawing.Font("Segoe UI", 9.75F);
            this.SpdTrqRefDescUnits.ForeColor = System.Drawing.SystemColors.ControlText;
            this.SpdTrqRefDescUnits.Name = "SpdTrqRefDescUnits";
            this.SpdTrqRefDescUnits.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.SpdTrqRefDescUnits.UnitsFont = new System.Drawing.Font("Microsoft Sans Serif", 9.25F);
            // 
            // SpdTrqRefBox
            // 
            this.SpdTrqRefBox.AllowReserved = false;
            this.SpdTrqRefBox.AutoCompleteCustomSource.AddRange(new string[] {
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource1"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource2"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource3"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource4"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource5"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource6"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource7"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource8"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource9"),
            resources.GetString("SpdTrqRefBox.AutoCompleteCustomSource10")});
            this.SpdTrqRefBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.SpdTrqRefBox, "SpdTrqRefBox");
            this.SpdTrqRefBox.FormattingEnabled = true;
            this.SpdTrqRefBox.HideReserved = true;
            this.SpdTrqRefBox.Items.AddRange(new object[] {
            resources.GetString("SpdTrqRefBox.Items"),
            resources.GetString("SpdTrqRefBox.Items1"),
            resources.GetString("SpdTrqRefBox.Items2")});
            this.SpdTrqRefBox.KeepFocusWhenInvalid = false;
            this.SpdTrqRefBox.Name = "SpdTrqRefBox";
            this.SpdTrqRefBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
            this.SpdTrqRefBox.PortNumber = ((ushort)(0));
            this.SpdTrqRefBox.SelectedEnum = -1;
            // 
            // PF755HPC_ControlModePage
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.NoOptionsLabel);
            this.Controls.Add(this.ControlLabel);
            this.Controls.Add(this.RealControlModeLabel);
            this.Controls.Add(this.LabelHeader);
            this.Controls.Add(this.SpdTrqRefDescUnits);
            this.Controls.Add(this.ControlModeOptionsPanel);
            this.Name = "PF755HPC_ControlModePage";
            this.ControlModeOptionsPanel.ResumeLayout(false);
            this.MaxVoltageDescUnits.ResumeLayout(false);
            this.MaxVoltageDescUnits.PerformLayout();
            this.BreakFreqDescUnits.ResumeLayout(false);
            this.BreakFreqDescUnits.PerformLayout();
            this.StartAccelDescUnits.ResumeLayout(false);
            this.StartAccelDescUnits.PerformLayout();
            this.VHzCurveDescUnits.ResumeLayout(false);
            this.BreakVoltageDescUnits.ResumeLayout(false);
            this.BreakVoltageDescUnits.PerformLayout();
            this.RunBoostDescUnits.ResumeLayout(false);
            this.RunBoostDescUnits.PerformLayout();
            this.SpdTrqRefDescUnits.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }		
        #endregion
    }
}
