/*
 * A wizard page that edits motor data held in device parameters through five parameter text boxes.
 * It also bounds the voltage and current boxes by limits read from the drive's configuration text.
 * The constructor copies the parent wizard's port into every box. OnLoad sets tooltips from cached
 * parameter names, shows the extra current box for product types above 3, and then calls
 * ModifyMinMax. IsPageLegal calls ModifyMinMax again before the base checks run. ModifyMinMax
 * parses volts and amps and hands each limit to SetMinMax, which clamps the cached value and
 * stores the new bounds on the box.
 */
namespace PF400StartupWizard
{
	using System.ComponentModel;
	using System.Diagnostics;
	using System.Drawing;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;
	using ZenmeTro;
	using RADrvWizardControls;
	using Microsoft.VisualBasic.CompilerServices;
	using System.Globalization;

	public class PF400_MotorData_Page : WizardPage
	{
		/// <summary>
		/// Each backing field is paired with the protected property of the same name, and the
		/// designer code assigns controls through those properties.
		/// </summary>
		[AccessedThroughProperty("motorolcurrentTextBox")]
		private ParameterTextBox _motorolcurrentTextBox;

		[AccessedThroughProperty("motornpvoltsTextBox")]
		private ParameterTextBox _motornpvoltsTextBox;

		[AccessedThroughProperty("motornphertzTextBox")]
		private ParameterTextBox _motornphertzTextBox;

		[AccessedThroughProperty("motorolcurrentLabel")]
		private Label _motorolcurrentLabel;

		[AccessedThroughProperty("motornpvoltsLabel")]
		private Label _motornpvoltsLabel;

		[AccessedThroughProperty("motornphertzLabel")]
		private Label _motornphertzLabel;

		[AccessedThroughProperty("motorolcurrentLabel2")]
		private Label _motorolcurrentLabel2;

		[AccessedThroughProperty("motornpvoltsLabel2")]
		private Label _motornpvoltsLabel2;

		[AccessedThroughProperty("motornphertzLabel2")]
		private Label _motornphertzLabel2;

		[AccessedThroughProperty("motornpflaLabel2")]
		private Label _motornpflaLabel2;

		[AccessedThroughProperty("motornpflaLabel")]
		private Label _motornpflaLabel;

		[AccessedThroughProperty("motornpflaTextBox")]
		private ParameterTextBox _motornpflaTextBox;

		[AccessedThroughProperty("motornppolesLabel")]
		private Label _motornppolesLabel;

		[AccessedThroughProperty("motornppolesTextBox")]
		private ParameterTextBox _motornppolesTextBox;

		[AccessedThroughProperty("titleLabel")]
		private Label _titleLabel;

		private IContainer components;

		/// <summary>
		/// Parameterless constructor; no port is copied, so the boxes keep the port 0 set in
		/// InitializeComponent.
		/// </summary>
		public PF400_MotorData_Page()
		{
			InitializeComponent();
		}

		/// <summary>
		/// InitializeComponent must run first, because the boxes are null until it creates them.
		/// The cast throws if the parent is not a PF400StartupWizard.
		/// </summary>
		public PF400_MotorData_Page(TreeWizardForm parent)
		{
			InitializeComponent();
			portNumber = ((PF400StartupWizard)parent).m_Port;
			motorolcurrentTextBox.PortNumber = portNumber;
			motornpvoltsTextBox.PortNumber = portNumber;
			motornphertzTextBox.PortNumber = portNumber;
			motornpflaTextBox.PortNumber = portNumber;
			motornppolesTextBox.PortNumber = portNumber;
		}

		/// <summary>
		/// Disposes the designer container only on an explicit dispose, then lets the base page
		/// release the controls.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if ((disposing && components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected virtual ParameterTextBox motorolcurrentTextBox
		{
			get
			{
				return _motorolcurrentTextBox;
			}
			// The setter detaches the shared handler from the old box and attaches it to the new
			// one. Re-assigning the same instance, as ModifyMinMax does, therefore still leaves
			// exactly one subscription.
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				var handler = new System.EventHandler(UnsetInfoDueToTextChanged);
				var textBox = _motorolcurrentTextBox;
				if (textBox != null)
				{
					textBox.TextChanged -= handler;
				}
				_motorolcurrentTextBox = value;
				textBox = _motorolcurrentTextBox;
				if (textBox != null)
				{
					textBox.TextChanged += handler;
				}
			}
		}

		protected virtual ParameterTextBox motornpvoltsTextBox
		{
			get
			{
				return _motornpvoltsTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler handler = new System.EventHandler(UnsetInfoDueToTextChanged);
				ParameterTextBox textBox = _motornpvoltsTextBox;
				if (textBox != null)
				{
					textBox.TextChanged -= handler;
				}
				_motornpvoltsTextBox = value;
				textBox = _motornpvoltsTextBox;
				if (textBox != null)
				{
					textBox.TextChanged += handler;
				}
			}
		}

		/// <summary>
		/// Unlike the two boxes above, this setter only stores the control and wires no TextChanged
		/// handler.
		/// </summary>
		protected virtual ParameterTextBox motornphertzTextBox
		{
			get
			{
				return _motornphertzTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornphertzTextBox = value;
			}
		}

		protected virtual Label motorolcurrentLabel
		{
			get
			{
				return _motorolcurrentLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motorolcurrentLabel = value;
			}
		}

		protected virtual Label motornpvoltsLabel
		{
			get
			{
				return _motornpvoltsLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornpvoltsLabel = value;
			}
		}

		protected virtual Label motornphertzLabel
		{
			get
			{
				return _motornphertzLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornphertzLabel = value;
			}
		}

		protected virtual Label motorolcurrentLabel2
		{
			get
			{
				return _motorolcurrentLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motorolcurrentLabel2 = value;
			}
		}

		protected virtual Label motornpvoltsLabel2
		{
			get
			{
				return _motornpvoltsLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornpvoltsLabel2 = value;
			}
		}

		protected virtual Label motornphertzLabel2
		{
			get
			{
				return _motornphertzLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornphertzLabel2 = value;
			}
		}

		protected virtual Label motornpflaLabel2
		{
			get
			{
				return _motornpflaLabel2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornpflaLabel2 = value;
			}
		}

		protected virtual Label motornpflaLabel
		{
			get
			{
				return _motornpflaLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornpflaLabel = value;
			}
		}

		protected virtual ParameterTextBox motornpflaTextBox
		{
			get
			{
				return _motornpflaTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornpflaTextBox = value;
			}
		}

		protected virtual Label motornppolesLabel
		{
			get
			{
				return _motornppolesLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornppolesLabel = value;
			}
		}

		protected virtual ParameterTextBox motornppolesTextBox
		{
			get
			{
				return _motornppolesTextBox;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_motornppolesTextBox = value;
			}
		}

		protected virtual Label titleLabel
		{
			get
			{
				return _titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)]
			set
			{
				_titleLabel = value;
			}
		}

		/// <summary>
		/// Creates every control, applies localized layout and text from the resources, and binds
		/// each parameter box to a parameter number. The FLA box gets no number here; OnLoad
		/// assigns 200 to it only for newer product types.
		/// </summary>
		[DebuggerStepThrough()]
		private void InitializeComponent()
		{
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_MotorData_Page));
			this.motorolcurrentTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornpvoltsTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornphertzTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motorolcurrentLabel = new System.Windows.Forms.Label();
			this.motornpvoltsLabel = new System.Windows.Forms.Label();
			this.motornphertzLabel = new System.Windows.Forms.Label();
			this.motorolcurrentLabel2 = new System.Windows.Forms.Label();
			this.motornpvoltsLabel2 = new System.Windows.Forms.Label();
			this.motornphertzLabel2 = new System.Windows.Forms.Label();
			this.titleLabel = new System.Windows.Forms.Label();
			this.motornpflaLabel2 = new System.Windows.Forms.Label();
			this.motornpflaLabel = new System.Windows.Forms.Label();
			this.motornpflaTextBox = new RADrvWizardControls.ParameterTextBox();
			this.motornppolesLabel = new System.Windows.Forms.Label();
			this.motornppolesTextBox = new RADrvWizardControls.ParameterTextBox();
			this.SuspendLayout();
			//
			//motorolcurrentTextBox
			//
			this.motorolcurrentTextBox.AccessibleDescription = null;
			this.motorolcurrentTextBox.AccessibleName = null;
			resources.ApplyResources(this.motorolcurrentTextBox, "motorolcurrentTextBox");
			this.motorolcurrentTextBox.BackgroundImage = null;
			this.motorolcurrentTextBox.Font = null;
			this.motorolcurrentTextBox.KeepFocusWhenInvalid = false;
			this.motorolcurrentTextBox.Name = "motorolcurrentTextBox";
			this.motorolcurrentTextBox.OverrideParameterBounds = false;
			this.motorolcurrentTextBox.ParameterNumber = 33;
			this.motorolcurrentTextBox.PortNumber = 0;
			this.motorolcurrentTextBox.UserEngMaxValue = "0";
			this.motorolcurrentTextBox.UserEngMinValue = "0";
			this.motorolcurrentTextBox.UserInternalMaxValue = 0;
			this.motorolcurrentTextBox.UserInternalMinValue = 0;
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
			this.motornpvoltsTextBox.ParameterNumber = 31;
			this.motornpvoltsTextBox.PortNumber = 0;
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
			this.motornphertzTextBox.ParameterNumber = 32;
			this.motornphertzTextBox.PortNumber = 0;
			this.motornphertzTextBox.UserEngMaxValue = "0";
			this.motornphertzTextBox.UserEngMinValue = "0";
			this.motornphertzTextBox.UserInternalMaxValue = 0;
			this.motornphertzTextBox.UserInternalMinValue = 0;
			//
			//motorolcurrentLabel
			//
			this.motorolcurrentLabel.AccessibleDescription = null;
			this.motorolcurrentLabel.AccessibleName = null;
			resources.ApplyResources(this.motorolcurrentLabel, "motorolcurrentLabel");
			this.motorolcurrentLabel.Font = null;
			this.motorolcurrentLabel.Name = "motorolcurrentLabel";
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
			//motorolcurrentLabel2
			//
			this.motorolcurrentLabel2.AccessibleDescription = null;
			this.motorolcurrentLabel2.AccessibleName = null;
			resources.ApplyResources(this.motorolcurrentLabel2, "motorolcurrentLabel2");
			this.motorolcurrentLabel2.Font = null;
			this.motorolcurrentLabel2.Name = "motorolcurrentLabel2";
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
			//titleLabel
			//
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//motornpflaLabel2
			//
			this.motornpflaLabel2.AccessibleDescription = null;
			this.motornpflaLabel2.AccessibleName = null;
			resources.ApplyResources(this.motornpflaLabel2, "motornpflaLabel2");
			this.motornpflaLabel2.Font = null;
			this.motornpflaLabel2.Name = "motornpflaLabel2";
			//
			//motornpflaLabel
			//
			this.motornpflaLabel.AccessibleDescription = null;
			this.motornpflaLabel.AccessibleName = null;
			resources.ApplyResources(this.motornpflaLabel, "motornpflaLabel");
			this.motornpflaLabel.Font = null;
			this.motornpflaLabel.Name = "motornpflaLabel";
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
			this.motornpflaTextBox.PortNumber = 0;
			this.motornpflaTextBox.UserEngMaxValue = "0";
			this.motornpflaTextBox.UserEngMinValue = "0";
			this.motornpflaTextBox.UserInternalMaxValue = 0;
			this.motornpflaTextBox.UserInternalMinValue = 0;
			//
			//motornppolesLabel
			//
			this.motornppolesLabel.AccessibleDescription = null;
			this.motornppolesLabel.AccessibleName = null;
			resources.ApplyResources(this.motornppolesLabel, "motornppolesLabel");
			this.motornppolesLabel.Font = null;
			this.motornppolesLabel.Name = "motornppolesLabel";
			//
			//motornppolesTextBox
			//
			this.motornppolesTextBox.AccessibleDescription = null;
			this.motornppolesTextBox.AccessibleName = null;
			resources.ApplyResources(this.motornppolesTextBox, "motornppolesTextBox");
			this.motornppolesTextBox.BackgroundImage = null;
			this.motornppolesTextBox.Font = null;
			this.motornppolesTextBox.KeepFocusWhenInvalid = false;
			this.motornppolesTextBox.Name = "motornppolesTextBox";
			this.motornppolesTextBox.OverrideParameterBounds = false;
			this.motornppolesTextBox.ParameterNumber = 199;
			this.motornppolesTextBox.PortNumber = 0;
			this.motornppolesTextBox.UserEngMaxValue = "0";
			this.motornppolesTextBox.UserEngMinValue = "0";
			this.motornppolesTextBox.UserInternalMaxValue = 0;
			this.motornppolesTextBox.UserInternalMinValue = 0;
			//
			//PF400_MotorData_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.motornpflaLabel2);
			this.Controls.Add(this.motornpflaLabel);
			this.Controls.Add(this.motornpflaTextBox);
			this.Controls.Add(this.motornphertzLabel2);
			this.Controls.Add(this.motornpvoltsLabel2);
			this.Controls.Add(this.motorolcurrentLabel2);
			this.Controls.Add(this.motornphertzLabel);
			this.Controls.Add(this.motornpvoltsLabel);
			this.Controls.Add(this.motorolcurrentLabel);
			this.Controls.Add(this.motornphertzTextBox);
			this.Controls.Add(this.motornpvoltsTextBox);
			this.Controls.Add(this.motorolcurrentTextBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.motornppolesTextBox);
			this.Controls.Add(this.motornppolesLabel);
			this.Font = null;
			this.Name = "PF400_MotorData_Page";
			this.ResumeLayout(false);
            this.PerformLayout();
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			// Skipped in the designer, where no port or wizard is set up to query.
			if (!DesignMode)
			{
				//set tooltips to show original parameter name
				Wizard.WizardToolTip.SetToolTip(motorolcurrentLabel, "[P33 - " + Wizard.GetCachedParameter(portNumber, 33).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornpvoltsLabel, "[P31 - " + Wizard.GetCachedParameter(portNumber, 31).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornphertzLabel, "[P32 - " + Wizard.GetCachedParameter(portNumber, 32).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(motornppolesLabel, "[P199 - " + Wizard.GetCachedParameter(portNumber, 199).pi.strName + "]");

				// These initial values are replaced by GetProductRev through its out parameters.
				int prodType = 1;
				int rev = 0;
				string name = null;

				DeviceAccessObj.GetProductRev(portNumber, out prodType, out rev, out name);

				// Product types above 3 get the extra current box. It is bound to parameter 200,
				// initialized from the device, and then given page-controlled bounds.
				if (prodType > 3)
				{
					Wizard.WizardToolTip.SetToolTip(motornpflaLabel, "[P200 - " + Wizard.GetCachedParameter(portNumber, 200).pi.strName + "]");
					motornpflaTextBox.ParameterNumber = 200;
					motornpflaTextBox.Enabled = true;
					motornpflaTextBox.Visible = true;
					motornpflaLabel.Visible = true;
					motornpflaLabel2.Visible = true;
					motornpflaTextBox.Initialize();
					motornpflaTextBox.OverrideParameterBounds = true;
				}

				// Dirty is reset before ModifyMinMax runs, so any clamping that ModifyMinMax does
				// happens after the reset.
				Dirty = false;
				//this query the amp and set the min and max values for the parameters
				motorolcurrentTextBox.OverrideParameterBounds = true;
				motornpvoltsTextBox.OverrideParameterBounds = true;
				this.ModifyMinMax();
			}
		}

		/// <summary>
		/// Bounds are recomputed from the current device configuration before the base legality
		/// check reads them.
		/// </summary>
		public override bool IsPageLegal()
		{
			this.ModifyMinMax();
			return base.IsPageLegal();
		}

		/// <summary>
		/// The box is passed by ref, but it is only read and modified, never replaced. A box with a
		/// parameter number of 0 or less is left untouched. Values are compared as doubles in the
		/// current culture. For example, a cached "500" against a max of "480" shows a warning,
		/// writes "480" into the box and the cache, and then stores 480 and the min as the new
		/// bounds.
		/// </summary>
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			if (myTextBox.ParameterNumber > 0)
			{
				//we check to see if any parameter should be adjusted.
				if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > System.Convert.ToDouble(newMax))
				{
					//we put a warning if we had to adjust
					this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF400_MotorData_Page2.NewMaxChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
					//we set the new value as maximum
					myTextBox.Text = newMax;
					// The cache is updated along with the text, so later reads of this parameter
					// see the clamped value.
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMax);
				}
				else if (System.Convert.ToDouble(Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < System.Convert.ToDouble(newMin))
				{
					//we put a warning if we had to adjust
					this.Wizard.WizardInfoProvider.SetError(myTextBox, string.Format(My.Resources.PF400_MotorData_Page2.NewMinChange, Wizard.GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
					//we set the new value as minmum
					myTextBox.Text = newMin;
					Wizard.SetCachedParameter(portNumber, myTextBox.ParameterNumber, newMin);
				}

				//keep the new bounds on the text box
				myTextBox.UserEngMaxValue = newMax;
				// The bounds are stored even when no clamping was needed.
				myTextBox.UserEngMinValue = newMin;
			}
		}

		/// <summary>
		/// For example, a configuration text of "480V 2.1A" gives volts "480". The amp part starts
		/// as "V 2.1A", loses its leading non-digits to become "2.1A", and is cut at "A" to "2.1".
		/// The current boxes then get a max of 4.2, and every min is 0.0.
		/// </summary>
		protected void ModifyMinMax()
		{
			string pDevConfig = "";
			this.DeviceAccessObj.GetDeviceConfigurationText(portNumber, out pDevConfig);
			string pVoltString = "0";
			string pAmpString = "0";
			ParameterTextBox boundsTextBox;

			// A "V" at index 0, or no "V" at all, counts as no voltage. The box then falls back to
			// its own parameter bounds.
			if (pDevConfig.IndexOf("V") > 0)
			{
				pVoltString = pDevConfig.Substring(0, pDevConfig.IndexOf("V"));
				if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(pVoltString))
				{
					boundsTextBox = motornpvoltsTextBox;
					this.SetMinMax(ref boundsTextBox, pVoltString, "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
					// Properties cannot be passed by ref, so the box goes through a local and is
					// assigned back, which re-runs the setter.
					motornpvoltsTextBox = boundsTextBox;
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

			//get amps
			if (pDevConfig.IndexOf("A") > 0)
			{
				// When a voltage is present, the amp search starts at the "V" so that the voltage
				// digits are not taken as amps.
				if (pDevConfig.IndexOf("V") > 0)
				{
					pAmpString = pDevConfig.Substring(pDevConfig.IndexOf("V"));
				}
				else
				{
					pAmpString = pDevConfig;
				}

				// Drops leading characters that are not numeric; if every character goes, the
				// string ends empty and the "A" check below fails.
				while (pAmpString.Length > 0)
				{
					if (!Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(pAmpString.Substring(0, 1)))
					{
						pAmpString = pAmpString.Substring(1);
					}
					else
					{
						break;
					}
				}
				// An "A" left at index 0, with no digits before it, counts as no amp value.
				if (pAmpString.IndexOf("A") > 0)
				{
					pAmpString = pAmpString.Substring(0, pAmpString.IndexOf("A"));
					if (Microsoft.VisualBasic.CompilerServices.Versioned.IsNumeric(pAmpString))
					{
						//The maximum on this field is twice the amp limit
						boundsTextBox = motorolcurrentTextBox;
						// The max passed for this box is twice the parsed amp value, formatted in
						// the current culture.
						this.SetMinMax(ref boundsTextBox, (System.Convert.ToDouble(pAmpString) * 2).ToString(), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
						motorolcurrentTextBox = boundsTextBox;
						// The FLA box is bounded only when OnLoad or the designer resources left
						// it enabled.
						if (motornpflaTextBox.Enabled)
						{
							boundsTextBox = motornpflaTextBox;
							this.SetMinMax(ref boundsTextBox, (System.Convert.ToDouble(pAmpString) * 2).ToString(), "0" + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
							motornpflaTextBox = boundsTextBox;
						}
					}
					else
					{
						motorolcurrentTextBox.OverrideParameterBounds = false;
						motornpflaTextBox.OverrideParameterBounds = false;
						return;
					}
				}
				else
				{
					motorolcurrentTextBox.OverrideParameterBounds = false;
					motornpflaTextBox.OverrideParameterBounds = false;
					return;
				}
			}
			else
			{
				motorolcurrentTextBox.OverrideParameterBounds = false;
				motornpflaTextBox.OverrideParameterBounds = false;
			}
		}

		/// <summary>
		/// Puts an empty message on the box the user is typing in, replacing any clamp warning that
		/// SetMinMax placed there.
		/// </summary>
		private void UnsetInfoDueToTextChanged(object sender, System.EventArgs e)
		{
			this.Wizard.WizardInfoProvider.SetError((System.Windows.Forms.Control)sender, "");
		}

		/// <summary>
		/// Scales the cached internal value of a parameter and has the device convert the result to
		/// engineering text.
		/// </summary>
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string strEngValue = "";
			int nVal = 0;
			// Math.Round rounds halves to even, so 5 × 0.5 = 2.5 gives 2, while 150 × 1.5 gives
			// 225. The checked cast throws OverflowException when the product is outside the int
			// range.
			nVal = checked((int)System.Math.Round(Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor));
			DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber, Parameter, nVal, out strEngValue);
			return strEngValue;
		}
	}
}
