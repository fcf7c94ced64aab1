/*
 * Lets the user edit a drive's motor nameplate parameters (41 to 46, plus 49 for one device
 * family) through parameter-bound text boxes and a units combo box. On load, the device family
 * code decides whether the poles box is shown. Tooltips are built from cached parameter names, and
 * the current and voltage boxes get overridable bounds that ModifyMinMax fills in. ModifyMinMax
 * runs again before every legality check. When the device is online it takes limits from cached
 * parameters 28 and 27; offline it parses the device configuration text. SetMinMax clamps
 * out-of-range cached values and flags them, and UnsetInfoDueToTextChanged clears that flag once
 * the user edits the box.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using RADrvWizardControls;

namespace PF70ECStartupWizard
{
	public class PF70_PF70EC_MotorData_Page : RADrvWizardControls.WizardPage
	{
		#region Win Form Designer generated code
		
		private System.ComponentModel.IContainer components;
		
		/// <summary>
		/// Binds each text box to its parameter number and applies localized layout from resources.
		/// The poles box gets no parameter number here, so it stays at 0 until OnLoad assigns 49.
		/// Until then, SetMinMax skips it.
		/// </summary>
		[DebuggerStepThrough()]private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_MotorData_Page));
			this.motornppowerTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornpflaTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornpvoltsTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornphertzTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornprpmTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motorpolesTextBox = new RADrvWizardControls.ParameterTextBox();
			this.powerunitsLabel = new System.Windows.Forms.Label();
			this.motornppowerLabel = new System.Windows.Forms.Label();
			this.motornpflaLabel = new System.Windows.Forms.Label();
			this.motornpvoltsLabel = new System.Windows.Forms.Label();
			this.motornphertzLabel = new System.Windows.Forms.Label();
			this.motornprpmLabel = new System.Windows.Forms.Label();
			this.motorpolesLabel = new System.Windows.Forms.Label();
			this.motornprpmLabel2 = new System.Windows.Forms.Label();
            this.motornpflaLabel2 = new System.Windows.Forms.Label();
			this.motornpvoltsLabel2 = new System.Windows.Forms.Label();
			this.motornphertzLabel2 = new System.Windows.Forms.Label();
			this.motornppowerLabel2 = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
			this.powerunitsComboBox = new RADrvWizardControls.ParameterComboBox();
			this.SuspendLayout();
			//
			//motornppowerTextBox
			//
			this.motornppowerTextBox.AccessibleDescription = null;
			this.motornppowerTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornppowerTextBox, "motornppowerTextBox");
			this.motornppowerTextBox.BackgroundImage = null;
			this.motornppowerTextBox.Font = null;
			this.motornppowerTextBox.KeepFocusWhenInvalid = false;
			this.motornppowerTextBox.Name = "motornppowerTextBox";
			this.motornppowerTextBox.OverrideParameterBounds = false;
			this.motornppowerTextBox.ParameterNumber = 45;
			this.motornppowerTextBox.PortNumber = ((int)(0));
			this.motornppowerTextBox.UserEngMaxValue = "0";
			this.motornppowerTextBox.UserEngMinValue = "0";
			this.motornppowerTextBox.UserInternalMaxValue = 0;
			this.motornppowerTextBox.UserInternalMinValue = 0;
			//
			//motornpflaTextBox
			//
			this.motornpflaTextBox.AccessibleDescription = null;
			this.motornpflaTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornpflaTextBox, "motornpflaTextBox");
			this.motornpflaTextBox.BackgroundImage = null;
			this.motornpflaTextBox.Font = null;
			this.motornpflaTextBox.KeepFocusWhenInvalid = false;
			this.motornpflaTextBox.Name = "motornpflaTextBox";
			this.motornpflaTextBox.OverrideParameterBounds = false;
			this.motornpflaTextBox.ParameterNumber = 42;
			this.motornpflaTextBox.PortNumber = ((int)(0));
			this.motornpflaTextBox.UserEngMaxValue = "0";
			this.motornpflaTextBox.UserEngMinValue = "0";
			this.motornpflaTextBox.UserInternalMaxValue = 0;
			this.motornpflaTextBox.UserInternalMinValue = 0;
			//
			//motornpvoltsTextBox
			//
			this.motornpvoltsTextBox.AccessibleDescription = null;
			this.motornpvoltsTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornpvoltsTextBox, "motornpvoltsTextBox");
			this.motornpvoltsTextBox.BackgroundImage = null;
			this.motornpvoltsTextBox.Font = null;
			this.motornpvoltsTextBox.KeepFocusWhenInvalid = false;
			this.motornpvoltsTextBox.Name = "motornpvoltsTextBox";
			this.motornpvoltsTextBox.OverrideParameterBounds = false;
			this.motornpvoltsTextBox.ParameterNumber = 41;
			this.motornpvoltsTextBox.PortNumber = ((int)(0));
			this.motornpvoltsTextBox.UserEngMaxValue = "0";
			this.motornpvoltsTextBox.UserEngMinValue = "0";
			this.motornpvoltsTextBox.UserInternalMaxValue = 0;
			this.motornpvoltsTextBox.UserInternalMinValue = 0;
			//
			//motornphertzTextBox
			//
			this.motornphertzTextBox.AccessibleDescription = null;
			this.motornphertzTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornphertzTextBox, "motornphertzTextBox");
			this.motornphertzTextBox.BackgroundImage = null;
			this.motornphertzTextBox.Font = null;
			this.motornphertzTextBox.KeepFocusWhenInvalid = false;
			this.motornphertzTextBox.Name = "motornphertzTextBox";
			this.motornphertzTextBox.OverrideParameterBounds = false;
			this.motornphertzTextBox.ParameterNumber = 43;
			this.motornphertzTextBox.PortNumber = ((int)(0));
			this.motornphertzTextBox.UserEngMaxValue = "0";
			this.motornphertzTextBox.UserEngMinValue = "0";
			this.motornphertzTextBox.UserInternalMaxValue = 0;
			this.motornphertzTextBox.UserInternalMinValue = 0;
			//
			//motornprpmTextBox
			//
			this.motornprpmTextBox.AccessibleDescription = null;
			this.motornprpmTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornprpmTextBox, "motornprpmTextBox");
			this.motornprpmTextBox.BackgroundImage = null;
			this.motornprpmTextBox.Font = null;
			this.motornprpmTextBox.KeepFocusWhenInvalid = false;
			this.motornprpmTextBox.Name = "motornprpmTextBox";
			this.motornprpmTextBox.OverrideParameterBounds = false;
			this.motornprpmTextBox.ParameterNumber = 44;
			this.motornprpmTextBox.PortNumber = ((int)(0));
			this.motornprpmTextBox.UserEngMaxValue = "0";
			this.motornprpmTextBox.UserEngMinValue = "0";
			this.motornprpmTextBox.UserInternalMaxValue = 0;
			this.motornprpmTextBox.UserInternalMinValue = 0;
			//
			//motorpolesTextBox
			//
			this.motorpolesTextBox.AccessibleDescription = null;
			this.motorpolesTextBox.AccessibleName = null;
			resources.ApplyResources(this.motorpolesTextBox, "motorpolesTextBox");
			this.motorpolesTextBox.BackgroundImage = null;
			this.motorpolesTextBox.Font = null;
			this.motorpolesTextBox.KeepFocusWhenInvalid = false;
			this.motorpolesTextBox.Name = "motorpolesTextBox";
			this.motorpolesTextBox.OverrideParameterBounds = false;
			this.motorpolesTextBox.PortNumber = ((int)(0));
			this.motorpolesTextBox.UserEngMaxValue = "0";
			this.motorpolesTextBox.UserEngMinValue = "0";
			this.motorpolesTextBox.UserInternalMaxValue = 0;
			this.motorpolesTextBox.UserInternalMinValue = 0;
			//
			//powerunitsLabel
			//
			this.powerunitsLabel.AccessibleDescription = null;
			this.powerunitsLabel.AccessibleName = null;
			resources.ApplyResources(this.powerunitsLabel, "powerunitsLabel");
			this.powerunitsLabel.Font = null;
			this.powerunitsLabel.Name = "powerunitsLabel";
			//
			//motornppowerLabel
			//
			this.motornppowerLabel.AccessibleDescription = null;
			this.motornppowerLabel.AccessibleName = null;
			resources.ApplyResources(this.motornppowerLabel, "motornppowerLabel");
			this.motornppowerLabel.Font = null;
			this.motornppowerLabel.Name = "motornppowerLabel";
			//
			//motornpflaLabel
			//
			this.motornpflaLabel.AccessibleDescription = null;
			this.motornpflaLabel.AccessibleName = null;
			resources.ApplyResources(this.motornpflaLabel, "motornpflaLabel");
			this.motornpflaLabel.Font = null;
			this.motornpflaLabel.Name = "motornpflaLabel";
			//
			//motornpvoltsLabel
			//
			this.motornpvoltsLabel.AccessibleDescription = null;
			this.motornpvoltsLabel.AccessibleName = null;
			resources.ApplyResources(this.motornpvoltsLabel, "motornpvoltsLabel");
			this.motornpvoltsLabel.Font = null;
			this.motornpvoltsLabel.Name = "motornpvoltsLabel";
			//
			//motornphertzLabel
			//
			this.motornphertzLabel.AccessibleDescription = null;
			this.motornphertzLabel.AccessibleName = null;
			resources.ApplyResources(this.motornphertzLabel, "motornphertzLabel");
			this.motornphertzLabel.Font = null;
			this.motornphertzLabel.Name = "motornphertzLabel";
			//
			//motornprpmLabel
			//
			this.motornprpmLabel.AccessibleDescription = null;
			this.motornprpmLabel.AccessibleName = null;
			resources.ApplyResources(this.motornprpmLabel, "motornprpmLabel");
			this.motornprpmLabel.Font = null;
			this.motornprpmLabel.Name = "motornprpmLabel";
			//
			//motorpolesLabel
			//
			this.motorpolesLabel.AccessibleDescription = null;
			this.motorpolesLabel.AccessibleName = null;
			resources.ApplyResources(this.motorpolesLabel, "motorpolesLabel");
			this.motorpolesLabel.Font = null;
			this.motorpolesLabel.Name = "motorpolesLabel";
			//
			//motornprpmLabel2
			//
			this.motornprpmLabel2.AccessibleDescription = null;
			this.motornprpmLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornprpmLabel2, "motornprpmLabel2");
			this.motornprpmLabel2.Font = null;
			this.motornprpmLabel2.Name = "motornprpmLabel2";
			//
			//motornpflaLabel2
			//
			this.motornpflaLabel2.AccessibleDescription = null;
			this.motornpflaLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornpflaLabel2, "motornpflaLabel2");
			this.motornpflaLabel2.Font = null;
			this.motornpflaLabel2.Name = "motornpflaLabel2";
			//
			//motornpvoltsLabel2
			//
			this.motornpvoltsLabel2.AccessibleDescription = null;
			this.motornpvoltsLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornpvoltsLabel2, "motornpvoltsLabel2");
			this.motornpvoltsLabel2.Font = null;
			this.motornpvoltsLabel2.Name = "motornpvoltsLabel2";
			//
			//motornphertzLabel2
			//
			this.motornphertzLabel2.AccessibleDescription = null;
			this.motornphertzLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornphertzLabel2, "motornphertzLabel2");
			this.motornphertzLabel2.Font = null;
			this.motornphertzLabel2.Name = "motornphertzLabel2";
			//
			//motornppowerLabel2
			//
			this.motornppowerLabel2.AccessibleDescription = null;
			this.motornppowerLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornppowerLabel2, "motornppowerLabel2");
			this.motornppowerLabel2.Font = null;
			this.motornppowerLabel2.Name = "motornppowerLabel2";
			//
			//titleLabel
			//
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//powerunitsComboBox
			//
			this.powerunitsComboBox.AccessibleDescription = null;
			this.powerunitsComboBox.AccessibleName = null;
			this.powerunitsComboBox.AllowReserved = false;
			resources.ApplyResources(this.powerunitsComboBox, "powerunitsComboBox");
			this.powerunitsComboBox.BackgroundImage = null;
			this.powerunitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.powerunitsComboBox.Font = null;
			this.powerunitsComboBox.HideReserved = true;
			this.powerunitsComboBox.KeepFocusWhenInvalid = false;
			this.powerunitsComboBox.Name = "powerunitsComboBox";
			this.powerunitsComboBox.ParameterNumber = 46;
			this.powerunitsComboBox.PortNumber = ((int)(0));
			this.powerunitsComboBox.SelectedEnum = -1;
			//
			//PF70_PF70EC_MotorData_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.powerunitsComboBox);
			this.Controls.Add(this.motornppowerLabel2);
			this.Controls.Add(this.motornphertzLabel2);
			this.Controls.Add(this.motornpvoltsLabel2);
			this.Controls.Add(this.motornpflaLabel2);
			this.Controls.Add(this.motornprpmLabel2);
			this.Controls.Add(this.motorpolesLabel);
			this.Controls.Add(this.motornprpmLabel);
			this.Controls.Add(this.motornphertzLabel);
			this.Controls.Add(this.motornpvoltsLabel);
			this.Controls.Add(this.motornpflaLabel);
			this.Controls.Add(this.motornppowerLabel);
			this.Controls.Add(this.powerunitsLabel);
			this.Controls.Add(this.motorpolesTextBox);
			this.Controls.Add(this.motornprpmTextBox);
			this.Controls.Add(this.motornphertzTextBox);
			this.Controls.Add(this.motornpvoltsTextBox);
			this.Controls.Add(this.motornpflaTextBox);
			this.Controls.Add(this.motornppowerTextBox);
			this.Controls.Add(this.titleLabel);
			this.Font = null;
			this.Name = "PF70_PF70EC_MotorData_Page";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		/// <summary>
		/// Control properties wrap backing fields; most setters only store the value, and the
		/// marked ones also move event subscriptions.
		/// </summary>
		protected virtual ParameterTextBox motornppowerTextBox
		{
			get { return _motornppowerTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornppowerTextBox = value; }
		}
        private ParameterTextBox _motornppowerTextBox;
		
		protected virtual ParameterTextBox motornpflaTextBox
		{
			get { return _motornpflaTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // The handler is detached from the old box before the new one is attached.
                // ModifyMinMax reassigns the same box through this setter on every run, and two
                // delegates for the same method and target compare equal. Because of that, the
                // detach and reattach keep a single TextChanged subscription instead of stacking
                // one per call.
                EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if (_motornpflaTextBox != null)
                    _motornpflaTextBox.TextChanged -= eventHandler;
                _motornpflaTextBox = value;
                if (_motornpflaTextBox != null)
                    _motornpflaTextBox.TextChanged += eventHandler;
            }
		}
        private ParameterTextBox _motornpflaTextBox;

        protected virtual ParameterTextBox motornpvoltsTextBox
        {
            get { return _motornpvoltsTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler eventHandler = new EventHandler(this.UnsetInfoDueToTextChanged);
                if (_motornpvoltsTextBox != null)
                    _motornpvoltsTextBox.TextChanged -= eventHandler;
                _motornpvoltsTextBox = value;
                if (_motornpvoltsTextBox != null)
                    _motornpvoltsTextBox.TextChanged += eventHandler;
            }
        }
        private ParameterTextBox _motornpvoltsTextBox;

        protected virtual ParameterTextBox motornphertzTextBox
        {
            get { return _motornphertzTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornphertzTextBox = value; }
        }
        private ParameterTextBox _motornphertzTextBox;

		protected virtual ParameterTextBox motornprpmTextBox
		{
			get { return _motornprpmTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornprpmTextBox = value; }
		}
        private ParameterTextBox _motornprpmTextBox;

        protected virtual ParameterTextBox motorpolesTextBox
		{
			get { return _motorpolesTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motorpolesTextBox = value; }
		}
        private ParameterTextBox _motorpolesTextBox;

        protected virtual Label powerunitsLabel
        {
            get { return _powerunitsLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _powerunitsLabel = value; }
        }
        private Label _powerunitsLabel;

		protected virtual Label motornppowerLabel
		{
			get { return _motornppowerLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornppowerLabel = value; }
		}
        private Label _motornppowerLabel;

        protected virtual Label motornpflaLabel
		{
			get { return _motornpflaLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornpflaLabel = value; }
		}
        private Label _motornpflaLabel;
		
		protected virtual Label motornpvoltsLabel
		{
			get { return _motornpvoltsLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornpvoltsLabel = value; }
		}
        private Label _motornpvoltsLabel;
		
		protected virtual Label motornphertzLabel
		{
			get { return _motornphertzLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornphertzLabel = value; }
		}
        private Label _motornphertzLabel;
		
		protected virtual Label motornprpmLabel
		{
			get { return _motornprpmLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornprpmLabel = value; }
		}
        private Label _motornprpmLabel;

        protected virtual Label motorpolesLabel
		{
			get { return _motorpolesLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motorpolesLabel = value; }
		}
        private Label _motorpolesLabel;

		protected virtual Label motornprpmLabel2
		{
			get { return _motornprpmLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornprpmLabel2 = value; }
		}
        private Label _motornprpmLabel2;

        protected virtual Label motornpflaLabel2
		{
			get { return _motornpflaLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornpflaLabel2 = value; }
		}
        private Label _motornpflaLabel2;
		
		protected virtual Label motornpvoltsLabel2
		{
			get { return _motornpvoltsLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornpvoltsLabel2 = value; }
		}
        private Label _motornpvoltsLabel2;
		
		protected virtual Label motornphertzLabel2
		{
			get { return _motornphertzLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornphertzLabel2 = value; }
		}
        private Label _motornphertzLabel2;
		
		protected virtual Label motornppowerLabel2
		{
			get { return _motornppowerLabel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _motornppowerLabel2 = value; }
		}
        private Label _motornppowerLabel2;

        protected virtual Label titleLabel
        {
            get { return _titleLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _titleLabel = value; }
        }
        private Label _titleLabel;

		protected virtual ParameterComboBox powerunitsComboBox
		{
			get { return _powerunitsComboBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                // Same detach-then-attach pattern, so unit changes update the power units label
                // exactly once per selection change.
                EventHandler eventHandler = new EventHandler(this.powerunitsComboBox_SelectedIndexChanged);
                if (_powerunitsComboBox != null)
                    _powerunitsComboBox.SelectedIndexChanged -= eventHandler;
                _powerunitsComboBox = value;
                if (_powerunitsComboBox != null)
                    _powerunitsComboBox.SelectedIndexChanged += eventHandler;
            }
        }
        private ParameterComboBox _powerunitsComboBox;
		#endregion
		
	    #region ICustomWizardPage Members
	
		/// <summary>
		/// Called when the page is loaded.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			
			// In the designer there is no device, so all device and cache lookups are skipped.
			if (DesignMode == false)
			{
								
				int nFamilyCode;

				DeviceAccessObj.GetFamilyCode(portNumber, out nFamilyCode);

				// Family 48 hides and disables the poles box, and family 50 shows it. Any other
				// code leaves the designer state, which is visible but unbound (parameter number
				// 0).
				if (nFamilyCode == 48)
				{
					motorpolesTextBox.Visible = false;
					motorpolesTextBox.Enabled = false;
					motorpolesLabel.Visible = false;
				}
                else if (nFamilyCode == 50)
                {
					motorpolesTextBox.Visible = true;
					motorpolesTextBox.Enabled = true;
					motorpolesLabel.Visible = true;
					
					// The parameter number must be set before Initialize so the box loads
					// parameter 49's value and bounds.
					motorpolesTextBox.ParameterNumber = 49;
					motorpolesTextBox.Initialize();
					Wizard.WizardToolTip.SetToolTip(motorpolesLabel, "[P49 - " + Wizard.GetCachedParameter(portNumber, 49).pi.strName + "]");
                }

			    // Tooltips read "[P<number> - <cached parameter name>]" for each visible field
			    // label.
			    Wizard.WizardToolTip.SetToolTip(powerunitsLabel, "[P46 - " + Wizard.GetCachedParameter(portNumber, 46).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornppowerLabel, "[P45 - " + Wizard.GetCachedParameter(portNumber, 45).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornpflaLabel, "[P42 - " + Wizard.GetCachedParameter(portNumber, 42).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornpvoltsLabel, "[P41 - " + Wizard.GetCachedParameter(portNumber, 41).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornphertzLabel, "[P43 - " + Wizard.GetCachedParameter(portNumber, 43).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornprpmLabel, "[P44 - " + Wizard.GetCachedParameter(portNumber, 44).pi.strName + "]");
				
				Dirty = false;
				
				// Only these two boxes get limits computed by ModifyMinMax. Offline, ModifyMinMax
				// turns the flag back off when the configuration text yields no usable number.
				motornpflaTextBox.OverrideParameterBounds = true;
				motornpvoltsTextBox.OverrideParameterBounds = true;
				ModifyMinMax();
			}
		}
		
		public override bool IsPageLegal()
		{
			// Limits are recomputed, and out-of-range values clamped, before the base class
			// validates the page.
			ModifyMinMax();
			
			return base.IsPageLegal();
		}
		
		
		public override void InitializePageParameters()
		{
			base.InitializePageParameters ();
			
			// Refreshes the power units label for the loaded selection, not only when the
			// selection changes.
			ChangeUnitsMotorPower();
		}
		#endregion
	
	    #region Private Support Methods
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			// A box with no bound parameter, such as the poles box before OnLoad assigns 49, is
			// left untouched.
			if (myTextBox.ParameterNumber > 0)
			{
			    if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
				{
				    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_MotorData_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					myTextBox.Text = newMax;
				    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				}
			    else if (Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
				{
				    Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF70_PF70EC_MotorData_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					myTextBox.Text = newMin;
				    Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}

				// Limits are stored after any clamping, so the box's bounds always match the
				// values just compared.
				myTextBox.UserEngMaxValue = newMax;
				myTextBox.UserEngMinValue = newMin;
			}
		}
		
		protected void ModifyMinMax()
		{
			bool OnLineStatus;
            string strCurrent = "";
            string	strVoltage = "0";
            string strFrequency = "0";
			ParameterTextBox textBox;
			
			DeviceAccessObj.IsDeviceOnline(out OnLineStatus);
			
			if (OnLineStatus == true)
			{
				textBox = this.motornpflaTextBox;
				SetMinMax(ref textBox, MultInternaltoEng(28, 2), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
				this.motornpflaTextBox = textBox;
				textBox = this.motornpvoltsTextBox;
				// The voltage limit is parameter 27's engineering text as-is, with a minimum of 0.
				SetMinMax(ref textBox, Wizard.GetCachedParameter(portNumber, 27).piEng.strEngValue, "0");
				this.motornpvoltsTextBox = textBox;
			}
			else
			{
				string strFamilyText = "";
				
				DeviceAccessObj.GetDeviceConfigurationText(portNumber, out strFamilyText);
				
				// Requiring the index to be greater than 0 means a "V" must have at least one
				// character before it. For example, "460V, 5.5A" gives index 3 and a voltage of
				// "460".
				if (strFamilyText.IndexOf("V") > 0)
				{
				    strVoltage = strFamilyText.Substring(0, strFamilyText.IndexOf("V"));
				    if (Information.IsNumeric(strVoltage))
					{
					    textBox = this.motornpvoltsTextBox;
					    SetMinMax(ref textBox, strVoltage, "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
					    this.motornpvoltsTextBox = textBox;
					}
					else
					{
						motornpvoltsTextBox.OverrideParameterBounds = false;
					}
				}
				else
				{
					motornpvoltsTextBox.OverrideParameterBounds = false;
				}
				
				if (strFamilyText.IndexOf("A") > 0)
				{
				    if (strFamilyText.IndexOf("V") > 0)
					{
					    // The current is searched for from the "V" onward, so digits before the
					    // voltage's "V" are not mistaken for the current. In the example this
					    // gives "V, 5.5A".
					    strCurrent = strFamilyText.Substring(strFamilyText.IndexOf("V"));
					}
					else
					{
						strCurrent = strFamilyText;
					}

				    // Leading characters are dropped until the first one is a digit, so "V, 5.5A"
				    // becomes "5.5A". Text with no digits ends up empty.
				    while ((strCurrent.Length > 0) && (!Information.IsNumeric(strCurrent.Substring(0, 1))))
				    {
					    strCurrent = strCurrent.Substring(1);
				    }

				    // An "A" at position 0 or no "A" at all means no current was found, so the
				    // bounds override is turned off.
				    if (strCurrent.IndexOf("A") > 0)
				    {
					    strCurrent = strCurrent.Substring(0, strCurrent.IndexOf("A"));
					    if (Information.IsNumeric(strCurrent))
						{
						    textBox = this.motornpflaTextBox;
						    // The parsed current is doubled to form the maximum, so "5.5" gives a
						    // limit of 11.
						    SetMinMax(ref textBox, (Convert.ToDouble(strCurrent) * 2).ToString(), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
						    this.motornpflaTextBox = textBox;
						    // The voltage branch has already run, so these returns only end the
						    // method early.
						    return;
					    }
					    else
					    {
						    motornpflaTextBox.OverrideParameterBounds = false;
						    return;
					    }
				    }
					else
					{
						motornpflaTextBox.OverrideParameterBounds = false;
						return;
					}
				}
				else
				{
					motornpflaTextBox.OverrideParameterBounds = false;
				}
			}
		}
		
		/// <summary>
		/// Wired only to the current and voltage boxes. Any edit clears the clamp message that
		/// SetMinMax placed there.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, EventArgs e)
		{
		    Wizard.WizardInfoProvider.SetError((Control) sender, "");
		}
		
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
            string strResult = "";
			// The cached internal value is multiplied and rounded before the device converts it.
			// For example, an internal 50 with factor 2 gives 100. A product beyond the Int32
			// range makes Convert.ToInt32 throw.
			int nSupportValue = Convert.ToInt32(Math.Round(Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
			DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, nSupportValue, out strResult);
			return strResult;
		}
		
		protected void powerunitsComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			ChangeUnitsMotorPower();
		}
		
		public void ChangeUnitsMotorPower()
		{
			// Index 0 shows the Hp text, and any other index, including -1 with nothing selected,
			// shows kW.
			if (powerunitsComboBox.SelectedIndex == 0)
			{
				motornppowerLabel2.Text = My.Resources.PF70_PF70EC_MotorData_Page2.Hp;
			}
			else
			{
				motornppowerLabel2.Text = My.Resources.PF70_PF70EC_MotorData_Page2.kW;
			}			
		}
		#endregion
		
		#region Component Designer generated code
 
		public PF70_PF70EC_MotorData_Page() : base()
		{
			//This call is required by the Component Designer.
			InitializeComponent();
		}
 
		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
            // Disposes designer components only on explicit disposal, then lets the base class
            // release its own resources.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
		}
		#endregion
	}
}
