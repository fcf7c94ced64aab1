/*
 * Builds the wizard page where the motor feedback type is picked, then edits the related feedback
 * and speed-loop settings. A drop-down is bound to parameter 535 and four text boxes to parameters
 * 536–539. The constructor points every bound control at the wizard's port. When the page loads
 * outside the designer, it fills the label tooltips from the wizard's cached parameter names and
 * then enables only the fields that suit the selected feedback type. The drop-down's property
 * setter attaches a selection handler that reruns that same enable logic whenever the user picks
 * another type.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic.CompilerServices;

namespace PF525StartupWizard
{
    [DesignerGenerated()]
    public class PF525_Feedback_Page : RADrvWizardControls.WizardPage
    {

        /// <summary>
        /// The parent must be a RADrvAPIForm or the cast throws InvalidCastException.
        /// InitializeComponent has to run first, because it creates the controls and sets each
        /// PortNumber to 0, which the assignments below then overwrite.
        /// </summary>
        public PF525_Feedback_Page(RADrvWizardControls.TreeWizardForm parent)
        {

            // This call is required by the Windows Form Designer.
            InitializeComponent();

            // Set the port number for this page. 

            // Get the port number from the wizard.
            this.portNumber = ((RADrvWizardControls.RADrvAPIForm)parent).PortNumber;

            //channge all instances below to reflect this PortNumber
            this.cmbMotorFdbkType.PortNumber = this.portNumber;
            this.txtEncoderPPR.PortNumber = this.portNumber;
            this.txtPulseInScale.PortNumber = this.portNumber;
            this.txtKiSpeedLoop.PortNumber = this.portNumber;
            this.txtKpSpeedLoop.PortNumber = this.portNumber;
        }

        //Form overrides dispose to clean up the component list.
        [DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                // The components field is not assigned anywhere here, so the null check keeps
                // disposal from failing. The finally block makes sure the base class is disposed
                // even if that call throws.
                if (disposing && this.components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_Feedback_Page));
            this.lblMotorFdbkType = new System.Windows.Forms.Label();
            this.lblEncoderPPR = new System.Windows.Forms.Label();
            this.lblPulseInScale = new System.Windows.Forms.Label();
            this.lblKiSpeedLoop = new System.Windows.Forms.Label();
            this.lblKpSpeedLoop = new System.Windows.Forms.Label();
            this.cmbMotorFdbkType = new RADrvWizardControls.ParameterComboBox();
            this.txtEncoderPPR = new RADrvWizardControls.ParameterTextBox();
            this.txtPulseInScale = new RADrvWizardControls.ParameterTextBox();
            this.txtKiSpeedLoop = new RADrvWizardControls.ParameterTextBox();
            this.txtKpSpeedLoop = new RADrvWizardControls.ParameterTextBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            //
            //lblMotorFdbkType
            //
            resources.ApplyResources(this.lblMotorFdbkType, "lblMotorFdbkType");
            this.lblMotorFdbkType.Name = "lblMotorFdbkType";
            //
            //lblEncoderPPR
            //
            resources.ApplyResources(this.lblEncoderPPR, "lblEncoderPPR");
            this.lblEncoderPPR.Name = "lblEncoderPPR";
            //
            //lblPulseInScale
            //
            resources.ApplyResources(this.lblPulseInScale, "lblPulseInScale");
            this.lblPulseInScale.Name = "lblPulseInScale";
            //
            //lblKiSpeedLoop
            //
            resources.ApplyResources(this.lblKiSpeedLoop, "lblKiSpeedLoop");
            this.lblKiSpeedLoop.Name = "lblKiSpeedLoop";
            //
            //lblKpSpeedLoop
            //
            resources.ApplyResources(this.lblKpSpeedLoop, "lblKpSpeedLoop");
            this.lblKpSpeedLoop.Name = "lblKpSpeedLoop";
            //
            //cmbMotorFdbkType
            //
            this.cmbMotorFdbkType.AllowReserved = false;
            this.cmbMotorFdbkType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMotorFdbkType.FormattingEnabled = true;
            this.cmbMotorFdbkType.HideReserved = true;
            this.cmbMotorFdbkType.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.cmbMotorFdbkType, "cmbMotorFdbkType");
            this.cmbMotorFdbkType.Name = "cmbMotorFdbkType";
            this.cmbMotorFdbkType.ParameterID = new ZenmeTro.ParameterID(0, 535, ZenmeTro.ParameterType.RealParameter);
            this.cmbMotorFdbkType.ParameterNumber = 535;
            this.cmbMotorFdbkType.PortNumber = 0;
            this.cmbMotorFdbkType.SelectedEnum = -1;
            //
            //txtEncoderPPR
            //
            resources.ApplyResources(this.txtEncoderPPR, "txtEncoderPPR");
            this.txtEncoderPPR.KeepFocusWhenInvalid = false;
            this.txtEncoderPPR.Name = "txtEncoderPPR";
            this.txtEncoderPPR.OverrideParameterBounds = false;
            this.txtEncoderPPR.ParameterID = new ZenmeTro.ParameterID(0, 536, ZenmeTro.ParameterType.RealParameter);
            this.txtEncoderPPR.ParameterNumber = 536;
            this.txtEncoderPPR.PortNumber = 0;
            this.txtEncoderPPR.UserEngMaxValue = "0";
            this.txtEncoderPPR.UserEngMinValue = "0";
            this.txtEncoderPPR.UserInternalMaxValue = 0;
            this.txtEncoderPPR.UserInternalMinValue = 0;
            //
            //txtPulseInScale
            //
            resources.ApplyResources(this.txtPulseInScale, "txtPulseInScale");
            this.txtPulseInScale.KeepFocusWhenInvalid = false;
            this.txtPulseInScale.Name = "txtPulseInScale";
            this.txtPulseInScale.OverrideParameterBounds = false;
            this.txtPulseInScale.ParameterID = new ZenmeTro.ParameterID(0, 537, ZenmeTro.ParameterType.RealParameter);
            this.txtPulseInScale.ParameterNumber = 537;
            this.txtPulseInScale.PortNumber = 0;
            this.txtPulseInScale.UserEngMaxValue = "0";
            this.txtPulseInScale.UserEngMinValue = "0";
            this.txtPulseInScale.UserInternalMaxValue = 0;
            this.txtPulseInScale.UserInternalMinValue = 0;
            //
            //txtKiSpeedLoop
            //
            resources.ApplyResources(this.txtKiSpeedLoop, "txtKiSpeedLoop");
            this.txtKiSpeedLoop.KeepFocusWhenInvalid = false;
            this.txtKiSpeedLoop.Name = "txtKiSpeedLoop";
            this.txtKiSpeedLoop.OverrideParameterBounds = false;
            this.txtKiSpeedLoop.ParameterID = new ZenmeTro.ParameterID(0, 538, ZenmeTro.ParameterType.RealParameter);
            this.txtKiSpeedLoop.ParameterNumber = 538;
            this.txtKiSpeedLoop.PortNumber = 0;
            this.txtKiSpeedLoop.UserEngMaxValue = "0";
            this.txtKiSpeedLoop.UserEngMinValue = "0";
            this.txtKiSpeedLoop.UserInternalMaxValue = 0;
            this.txtKiSpeedLoop.UserInternalMinValue = 0;
            //
            //txtKpSpeedLoop
            //
            resources.ApplyResources(this.txtKpSpeedLoop, "txtKpSpeedLoop");
            this.txtKpSpeedLoop.KeepFocusWhenInvalid = false;
            this.txtKpSpeedLoop.Name = "txtKpSpeedLoop";
            this.txtKpSpeedLoop.OverrideParameterBounds = false;
            this.txtKpSpeedLoop.ParameterID = new ZenmeTro.ParameterID(0, 539, ZenmeTro.ParameterType.RealParameter);
            this.txtKpSpeedLoop.ParameterNumber = 539;
            this.txtKpSpeedLoop.PortNumber = 0;
            this.txtKpSpeedLoop.UserEngMaxValue = "0";
            this.txtKpSpeedLoop.UserEngMinValue = "0";
            this.txtKpSpeedLoop.UserInternalMaxValue = 0;
            this.txtKpSpeedLoop.UserInternalMinValue = 0;
            //
            //Label1
            //
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            //
            //PF525_Feedback_Page
            //
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.txtKpSpeedLoop);
            this.Controls.Add(this.txtKiSpeedLoop);
            this.Controls.Add(this.txtPulseInScale);
            this.Controls.Add(this.txtEncoderPPR);
            this.Controls.Add(this.cmbMotorFdbkType);
            this.Controls.Add(this.lblKpSpeedLoop);
            this.Controls.Add(this.lblKiSpeedLoop);
            this.Controls.Add(this.lblPulseInScale);
            this.Controls.Add(this.lblEncoderPPR);
            this.Controls.Add(this.lblMotorFdbkType);
            this.Name = "PF525_Feedback_Page";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        /// <summary>
        /// Each control property wraps a private field, and its setter is marked Synchronized, so
        /// assignments lock on this instance.
        /// </summary>
        internal virtual Label lblMotorFdbkType
        {
            get
            {
                return _lblMotorFdbkType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblMotorFdbkType = value;
            }
        }

        private Label _lblMotorFdbkType;

        internal virtual Label lblEncoderPPR
        {
            get
            {
                return _lblEncoderPPR;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblEncoderPPR = value;
            }
        }

        private Label _lblEncoderPPR;

        internal virtual Label lblPulseInScale
        {
            get
            {
                return _lblPulseInScale;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblPulseInScale = value;
            }
        }

        private Label _lblPulseInScale;

        internal virtual Label lblKiSpeedLoop
        {
            get
            {
                return _lblKiSpeedLoop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblKiSpeedLoop = value;
            }
        }

        private Label _lblKiSpeedLoop;

        internal virtual Label lblKpSpeedLoop
        {
            get
            {
                return _lblKpSpeedLoop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lblKpSpeedLoop = value;
            }
        }

        private Label _lblKpSpeedLoop;

        internal virtual RADrvWizardControls.ParameterComboBox cmbMotorFdbkType
        {
            get
            {
                return _cmbMotorFdbkType;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The old control is unhooked before the field is replaced, so assigning a new
                // combo box never leaves the handler attached twice or attached to a discarded
                // control. Removal works with a freshly created delegate because delegates compare
                // equal by target and method. The assignment in InitializeComponent is what first
                // wires toggleMotorFdbk to selection changes.
                EventHandler SelectedIndexChangedEventHandler = cmbMotorFdbkType_SelectedIndexChanged;
                if (_cmbMotorFdbkType != null)
                {
                    _cmbMotorFdbkType.SelectedIndexChanged -= SelectedIndexChangedEventHandler;
                }

                _cmbMotorFdbkType = value;
                if (_cmbMotorFdbkType != null)
                {
                    _cmbMotorFdbkType.SelectedIndexChanged += SelectedIndexChangedEventHandler;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _cmbMotorFdbkType;

        internal virtual RADrvWizardControls.ParameterTextBox txtEncoderPPR
        {
            get
            {
                return _txtEncoderPPR;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtEncoderPPR = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtEncoderPPR;

        internal virtual RADrvWizardControls.ParameterTextBox txtPulseInScale
        {
            get
            {
                return _txtPulseInScale;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtPulseInScale = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtPulseInScale;

        internal virtual RADrvWizardControls.ParameterTextBox txtKiSpeedLoop
        {
            get
            {
                return _txtKiSpeedLoop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtKiSpeedLoop = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtKiSpeedLoop;

        internal virtual RADrvWizardControls.ParameterTextBox txtKpSpeedLoop
        {
            get
            {
                return _txtKpSpeedLoop;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _txtKpSpeedLoop = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _txtKpSpeedLoop;

        internal virtual Label Label1
        {
            get
            {
                return _Label1;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private Label _Label1;

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);
            // Everything below casts Wizard and reads cached parameters, so it is skipped while
            // the page is open in the designer. Each tooltip takes the form "[P535 - " plus the
            // parameter name plus "]". toggleMotorFdbk runs last so the enabled fields match the
            // selection that is loaded.
            if (!this.DesignMode)
            {
                //change all applicable tooltip code here
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblMotorFdbkType, "[P535 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 535).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblEncoderPPR, "[P536 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 536).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblPulseInScale, "[P537 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 537).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblKiSpeedLoop, "[P538 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 538).pi.strName + "]");
                ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.lblKpSpeedLoop, "[P539 - " + ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, 539).pi.strName + "]");

                //self configuring/reconfiguring behavior for form controls goes here
                toggleMotorFdbk();
            }
        }

        /// <summary>
        /// Runs on every selection change, so the enabled fields always follow the current feedback
        /// type.
        /// </summary>
        private void cmbMotorFdbkType_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            toggleMotorFdbk();
        }

        /// <summary>
        /// The feedback-type label and drop-down are left alone, so the user can still change the
        /// type after everything else is greyed out.
        /// </summary>
        private void disableAll()
        {
            this.lblEncoderPPR.Enabled = false;
            this.lblPulseInScale.Enabled = false;
            this.lblKiSpeedLoop.Enabled = false;
            this.lblKpSpeedLoop.Enabled = false;

            this.txtEncoderPPR.Enabled = false;
            this.txtPulseInScale.Enabled = false;
            this.txtKiSpeedLoop.Enabled = false;
            this.txtKpSpeedLoop.Enabled = false;
        }

        /// <summary>
        /// Starts from all fields disabled, so a selection with no matching branch leaves every
        /// dependent field off. The gate uses SelectedEnum, where the initial -1 and also 0 enable
        /// nothing, but the branches test SelectedIndex. Index 1 enables pulse scaling plus Ki and
        /// Kp. Indexes 2 to 5 enable encoder PPR plus Ki and Kp. The non-short-circuit | evaluates
        /// all four comparisons, with the same result as ||. For example, index 3 turns on encoder
        /// PPR, Ki and Kp while pulse scaling stays disabled.
        /// </summary>
        private void toggleMotorFdbk()
        {
            disableAll();
            if (this.cmbMotorFdbkType.SelectedEnum > 0)
            {
                if (this.cmbMotorFdbkType.SelectedIndex == 1)
                {
                    this.lblPulseInScale.Enabled = true;
                    this.lblKiSpeedLoop.Enabled = true;
                    this.lblKpSpeedLoop.Enabled = true;
                    this.txtPulseInScale.Enabled = true;
                    this.txtKiSpeedLoop.Enabled = true;
                    this.txtKpSpeedLoop.Enabled = true;
                }
                else if (this.cmbMotorFdbkType.SelectedIndex == 2 | this.cmbMotorFdbkType.SelectedIndex == 3 | this.cmbMotorFdbkType.SelectedIndex == 4 | this.cmbMotorFdbkType.SelectedIndex == 5)
                {
                    this.lblEncoderPPR.Enabled = true;
                    this.lblKiSpeedLoop.Enabled = true;
                    this.lblKpSpeedLoop.Enabled = true;
                    this.txtEncoderPPR.Enabled = true;
                    this.txtKiSpeedLoop.Enabled = true;
                    this.txtKpSpeedLoop.Enabled = true;
                }
            }
        }

        protected void ModifyMinMax()
        {
        }
        protected void SetMinMax(ref RADrvWizardControls.ParameterTextBox myTextBox, string newMax, string newMin)
        {
            //Change parameter Engineering Max/Min
            if (myTextBox.ParameterNumber > 0)
            {
                //Change if Engineering value is above defined UserMax
                if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
                {
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_Feedback_Page2.NewMaxChange, ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
                }
                //Change if Engineering Value is below defined UserMin
                else if (System.Convert.ToDouble(((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
                {
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_Feedback_Page2.NewMinChange, ((RADrvWizardControls.RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    myTextBox.Text = newMin;
                    ((RADrvWizardControls.RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
                }

                //Set the new max and min values
                myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
    }
}
