namespace PF4StartupWizard
{
	public partial class PF4_RampRates_Page : RADrvWizardControls.WizardPage
	{
		System.ComponentModel.IContainer components;


		protected virtual System.Windows.Forms.Label titleLabel {
			get { return _titleLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_titleLabel = value;
			}
		}
		private System.Windows.Forms.Label _titleLabel;
		protected virtual System.Windows.Forms.Label scurveLabel2 {
			get { return _scurveLabel2; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_scurveLabel2 = value;
			}
		}
		private System.Windows.Forms.Label _scurveLabel2;
		protected virtual System.Windows.Forms.Label acceltime1Label2 {
			get { return _acceltime1Label2; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_acceltime1Label2 = value;
			}
		}
		private System.Windows.Forms.Label _acceltime1Label2;
		protected virtual System.Windows.Forms.Label deceltime1Label2 {
			get { return _deceltime1Label2; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_deceltime1Label2 = value;
			}
		}
		private System.Windows.Forms.Label _deceltime1Label2;
		protected virtual RADrvWizardControls.ParameterTextBox scurveTextBox {
			get { return _scurveTextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.scurveTextBox_TextChanged;
				RADrvWizardControls.ParameterTextBox temp_scurveTextBox = this._scurveTextBox;
				if (temp_scurveTextBox != null)
					temp_scurveTextBox.TextChanged -= TextChangedEventHandler;
				this._scurveTextBox = value;
				temp_scurveTextBox = this._scurveTextBox;
				if (temp_scurveTextBox != null)
					temp_scurveTextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private RADrvWizardControls.ParameterTextBox _scurveTextBox;
		protected virtual RADrvWizardControls.ParameterTextBox deceltime1TextBox {
			get { return _deceltime1TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.deceltime1TextBox_TextChanged;
				RADrvWizardControls.ParameterTextBox temp_deceltime1TextBox = this._deceltime1TextBox;
				if (temp_deceltime1TextBox != null)
					temp_deceltime1TextBox.TextChanged -= TextChangedEventHandler;
				this._deceltime1TextBox = value;
				temp_deceltime1TextBox = this._deceltime1TextBox;
				if (temp_deceltime1TextBox != null)
					temp_deceltime1TextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private RADrvWizardControls.ParameterTextBox _deceltime1TextBox;
		protected virtual RADrvWizardControls.ParameterTextBox acceltime1TextBox {
			get { return _acceltime1TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.acceltime1TextBox_TextChanged;
				RADrvWizardControls.ParameterTextBox temp_acceltime1TextBox = this._acceltime1TextBox;
				if (temp_acceltime1TextBox != null)
					temp_acceltime1TextBox.TextChanged -= TextChangedEventHandler;
				this._acceltime1TextBox = value;
				temp_acceltime1TextBox = this._acceltime1TextBox;
				if (temp_acceltime1TextBox != null)
					temp_acceltime1TextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private RADrvWizardControls.ParameterTextBox _acceltime1TextBox;
		protected virtual System.Windows.Forms.Label scurveLabel {
			get { return _scurveLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_scurveLabel = value;
			}
		}
		private System.Windows.Forms.Label _scurveLabel;
		protected virtual System.Windows.Forms.Label minfreqLabel2 {
			get { return _minfreqLabel2; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_minfreqLabel2 = value;
			}
		}
		private System.Windows.Forms.Label _minfreqLabel2;
		protected virtual System.Windows.Forms.Label maxfreqLabel2 {
			get { return _maxfreqLabel2; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_maxfreqLabel2 = value;
			}
		}
		private System.Windows.Forms.Label _maxfreqLabel2;
		protected virtual RADrvWizardControls.ParameterTextBox minfreqTextBox {
			get { return _minfreqTextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.UnsetInfoDueToTextChanged;
				RADrvWizardControls.ParameterTextBox temp_minfreqTextBox = this._minfreqTextBox;
				if (temp_minfreqTextBox != null)
					temp_minfreqTextBox.TextChanged -= TextChangedEventHandler;
				this._minfreqTextBox = value;
				temp_minfreqTextBox = this._minfreqTextBox;
				if (temp_minfreqTextBox != null)
					temp_minfreqTextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private RADrvWizardControls.ParameterTextBox _minfreqTextBox;
		protected virtual RADrvWizardControls.ParameterTextBox maxfreqTextBox {
			get { return _maxfreqTextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.maxspeedTextBox_TextChanged;
				RADrvWizardControls.ParameterTextBox temp_maxfreqTextBox = this._maxfreqTextBox;
				if (temp_maxfreqTextBox != null)
					temp_maxfreqTextBox.TextChanged -= TextChangedEventHandler;
				this._maxfreqTextBox = value;
				temp_maxfreqTextBox = this._maxfreqTextBox;
				if (temp_maxfreqTextBox != null)
					temp_maxfreqTextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private RADrvWizardControls.ParameterTextBox _maxfreqTextBox;
		protected virtual System.Windows.Forms.Label minfreqLabel {
			get { return _minfreqLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_minfreqLabel = value;
			}
		}
		private System.Windows.Forms.Label _minfreqLabel;
		protected virtual System.Windows.Forms.Label maxfreqLabel {
			get { return _maxfreqLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_maxfreqLabel = value;
			}
		}
		private System.Windows.Forms.Label _maxfreqLabel;
		protected virtual System.Windows.Forms.PictureBox rampPicture {
			get { return _rampPicture; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_rampPicture = value;
			}
		}
		private System.Windows.Forms.PictureBox _rampPicture;
		protected virtual System.Windows.Forms.PictureBox srampPicture {
			get { return _srampPicture; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_srampPicture = value;
			}
		}
		private System.Windows.Forms.PictureBox _srampPicture;
		protected virtual System.Windows.Forms.CheckBox revoperationCheckBox {
			get { return _revoperationCheckBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler CheckedChangedEventHandler = this.revoperationCheckBox_CheckedChanged;
				System.Windows.Forms.CheckBox temp_revoperationCheckBox = this._revoperationCheckBox;
				if (temp_revoperationCheckBox != null)
					temp_revoperationCheckBox.CheckedChanged -= CheckedChangedEventHandler;
				this._revoperationCheckBox = value;
				temp_revoperationCheckBox = this._revoperationCheckBox;
				if (temp_revoperationCheckBox != null)
					temp_revoperationCheckBox.CheckedChanged += CheckedChangedEventHandler;
			}
		}
		private System.Windows.Forms.CheckBox _revoperationCheckBox;
		private bool Modify;
		protected virtual System.Windows.Forms.Label Label3 {
			get { return _Label3; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label3 = value;
			}
		}
		private System.Windows.Forms.Label _Label3;
		protected virtual System.Windows.Forms.Label Label4 {
			get { return _Label4; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label4 = value;
			}
		}
		private System.Windows.Forms.Label _Label4;
		protected virtual System.Windows.Forms.TextBox acceltime2TextBox {
			get { return _acceltime2TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.acceltime2TextBox_TextChanged;
				System.Windows.Forms.TextBox temp_acceltime2TextBox = this._acceltime2TextBox;
				if (temp_acceltime2TextBox != null)
					temp_acceltime2TextBox.TextChanged -= TextChangedEventHandler;
				this._acceltime2TextBox = value;
				temp_acceltime2TextBox = this._acceltime2TextBox;
				if (temp_acceltime2TextBox != null)
					temp_acceltime2TextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private System.Windows.Forms.TextBox _acceltime2TextBox;
		protected virtual System.Windows.Forms.TextBox deceltime2TextBox {
			get { return _deceltime2TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				System.EventHandler TextChangedEventHandler = this.deceltime2TextBox_TextChanged;
				System.Windows.Forms.TextBox temp_deceltime2TextBox = this._deceltime2TextBox;
				if (temp_deceltime2TextBox != null)
					temp_deceltime2TextBox.TextChanged -= TextChangedEventHandler;
				this._deceltime2TextBox = value;
				temp_deceltime2TextBox = this._deceltime2TextBox;
				if (temp_deceltime2TextBox != null)
					temp_deceltime2TextBox.TextChanged += TextChangedEventHandler;
			}
		}
		private System.Windows.Forms.TextBox _deceltime2TextBox;
		protected virtual System.Windows.Forms.Label deceltimeLabel {
			get { return _deceltimeLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_deceltimeLabel = value;
			}
		}
		private System.Windows.Forms.Label _deceltimeLabel;
		protected virtual System.Windows.Forms.Label acceltimeLabel {
			get { return _acceltimeLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_acceltimeLabel = value;
			}
		}
		private System.Windows.Forms.Label _acceltimeLabel;
		protected virtual System.Windows.Forms.Label acceltime1Label {
			get { return _acceltime1Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_acceltime1Label = value;
			}
		}
		private System.Windows.Forms.Label _acceltime1Label;
		protected virtual System.Windows.Forms.Label acceltime2Label {
			get { return _acceltime2Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_acceltime2Label = value;
			}
		}
		private System.Windows.Forms.Label _acceltime2Label;

		protected virtual System.Windows.Forms.Label deceltime2Label {
			get { return _deceltime2Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_deceltime2Label = value;
			}
		}
		private System.Windows.Forms.Label _deceltime2Label;
		protected virtual System.Windows.Forms.Label deceltime1Label {
			get { return _deceltime1Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_deceltime1Label = value;
			}
		}
		private System.Windows.Forms.Label _deceltime1Label;
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF4_RampRates_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.scurveLabel2 = new System.Windows.Forms.Label();
			this.acceltime1Label2 = new System.Windows.Forms.Label();
			this.deceltime1Label2 = new System.Windows.Forms.Label();
			this.scurveTextBox = new RADrvWizardControls.ParameterTextBox();
			this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.scurveLabel = new System.Windows.Forms.Label();
			this.deceltimeLabel = new System.Windows.Forms.Label();
			this.acceltimeLabel = new System.Windows.Forms.Label();
			this.minfreqLabel2 = new System.Windows.Forms.Label();
			this.maxfreqLabel2 = new System.Windows.Forms.Label();
			this.minfreqTextBox = new RADrvWizardControls.ParameterTextBox();
			this.maxfreqTextBox = new RADrvWizardControls.ParameterTextBox();
			this.minfreqLabel = new System.Windows.Forms.Label();
			this.maxfreqLabel = new System.Windows.Forms.Label();
			this.rampPicture = new System.Windows.Forms.PictureBox();
			this.srampPicture = new System.Windows.Forms.PictureBox();
			this.revoperationCheckBox = new System.Windows.Forms.CheckBox();
			this.acceltime1Label = new System.Windows.Forms.Label();
			this.acceltime2Label = new System.Windows.Forms.Label();
			this.acceltime2TextBox = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.deceltime2TextBox = new System.Windows.Forms.TextBox();
			this.deceltime2Label = new System.Windows.Forms.Label();
			this.deceltime1Label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)this.rampPicture).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.srampPicture).BeginInit();
			this.SuspendLayout();
			//
			//titleLabel
			//
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			//
			//scurveLabel2
			//
			this.scurveLabel2.AccessibleDescription = null;
			this.scurveLabel2.AccessibleName = null;
			resources.ApplyResources(this.scurveLabel2, "scurveLabel2");
			this.scurveLabel2.Font = null;
			this.scurveLabel2.Name = "scurveLabel2";
			//
			//acceltime1Label2
			//
			this.acceltime1Label2.AccessibleDescription = null;
			this.acceltime1Label2.AccessibleName = null;
			resources.ApplyResources(this.acceltime1Label2, "acceltime1Label2");
			this.acceltime1Label2.Font = null;
			this.acceltime1Label2.Name = "acceltime1Label2";
			//
			//deceltime1Label2
			//
			this.deceltime1Label2.AccessibleDescription = null;
			this.deceltime1Label2.AccessibleName = null;
			resources.ApplyResources(this.deceltime1Label2, "deceltime1Label2");
			this.deceltime1Label2.Font = null;
			this.deceltime1Label2.Name = "deceltime1Label2";
			//
			//scurveTextBox
			//
			this.scurveTextBox.AccessibleDescription = null;
			this.scurveTextBox.AccessibleName = null;
			resources.ApplyResources(this.scurveTextBox, "scurveTextBox");
			this.scurveTextBox.BackgroundImage = null;
			this.scurveTextBox.Font = null;
			this.scurveTextBox.KeepFocusWhenInvalid = false;
			this.scurveTextBox.Name = "scurveTextBox";
			this.scurveTextBox.OverrideParameterBounds = false;
			this.scurveTextBox.ParameterNumber = 83;
			this.scurveTextBox.PortNumber = 0;
			this.scurveTextBox.UserEngMaxValue = "0";
			this.scurveTextBox.UserEngMinValue = "0";
			this.scurveTextBox.UserInternalMaxValue = 0;
			this.scurveTextBox.UserInternalMinValue = 0;
			//
			//deceltime1TextBox
			//
			this.deceltime1TextBox.AccessibleDescription = null;
			this.deceltime1TextBox.AccessibleName = null;
			resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
			this.deceltime1TextBox.BackgroundImage = null;
			this.deceltime1TextBox.Font = null;
			this.deceltime1TextBox.KeepFocusWhenInvalid = false;
			this.deceltime1TextBox.Name = "deceltime1TextBox";
			this.deceltime1TextBox.OverrideParameterBounds = false;
			this.deceltime1TextBox.ParameterNumber = 40;
			this.deceltime1TextBox.PortNumber = 0;
			this.deceltime1TextBox.UserEngMaxValue = "0";
			this.deceltime1TextBox.UserEngMinValue = "0";
			this.deceltime1TextBox.UserInternalMaxValue = 0;
			this.deceltime1TextBox.UserInternalMinValue = 0;
			//
			//acceltime1TextBox
			//
			this.acceltime1TextBox.AccessibleDescription = null;
			this.acceltime1TextBox.AccessibleName = null;
			resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
			this.acceltime1TextBox.BackgroundImage = null;
			this.acceltime1TextBox.Font = null;
			this.acceltime1TextBox.KeepFocusWhenInvalid = false;
			this.acceltime1TextBox.Name = "acceltime1TextBox";
			this.acceltime1TextBox.OverrideParameterBounds = false;
			this.acceltime1TextBox.ParameterNumber = 39;
			this.acceltime1TextBox.PortNumber = 0;
			this.acceltime1TextBox.UserEngMaxValue = "0";
			this.acceltime1TextBox.UserEngMinValue = "0";
			this.acceltime1TextBox.UserInternalMaxValue = 0;
			this.acceltime1TextBox.UserInternalMinValue = 0;
			//
			//scurveLabel
			//
			this.scurveLabel.AccessibleDescription = null;
			this.scurveLabel.AccessibleName = null;
			resources.ApplyResources(this.scurveLabel, "scurveLabel");
			this.scurveLabel.Font = null;
			this.scurveLabel.Name = "scurveLabel";
			//
			//deceltimeLabel
			//
			this.deceltimeLabel.AccessibleDescription = null;
			this.deceltimeLabel.AccessibleName = null;
			resources.ApplyResources(this.deceltimeLabel, "deceltimeLabel");
			this.deceltimeLabel.BackColor = System.Drawing.Color.Transparent;
			this.deceltimeLabel.Font = null;
			this.deceltimeLabel.ForeColor = System.Drawing.Color.Red;
			this.deceltimeLabel.Name = "deceltimeLabel";
			//
			//acceltimeLabel
			//
			this.acceltimeLabel.AccessibleDescription = null;
			this.acceltimeLabel.AccessibleName = null;
			resources.ApplyResources(this.acceltimeLabel, "acceltimeLabel");
			this.acceltimeLabel.BackColor = System.Drawing.Color.Transparent;
			this.acceltimeLabel.Font = null;
			this.acceltimeLabel.ForeColor = System.Drawing.Color.Green;
			this.acceltimeLabel.Name = "acceltimeLabel";
			//
			//minfreqLabel2
			//
			this.minfreqLabel2.AccessibleDescription = null;
			this.minfreqLabel2.AccessibleName = null;
			resources.ApplyResources(this.minfreqLabel2, "minfreqLabel2");
			this.minfreqLabel2.Font = null;
			this.minfreqLabel2.Name = "minfreqLabel2";
			//
			//maxfreqLabel2
			//
			this.maxfreqLabel2.AccessibleDescription = null;
			this.maxfreqLabel2.AccessibleName = null;
			resources.ApplyResources(this.maxfreqLabel2, "maxfreqLabel2");
			this.maxfreqLabel2.Font = null;
			this.maxfreqLabel2.Name = "maxfreqLabel2";
			//
			//minfreqTextBox
			//
			this.minfreqTextBox.AccessibleDescription = null;
			this.minfreqTextBox.AccessibleName = null;
			resources.ApplyResources(this.minfreqTextBox, "minfreqTextBox");
			this.minfreqTextBox.BackgroundImage = null;
			this.minfreqTextBox.Font = null;
			this.minfreqTextBox.KeepFocusWhenInvalid = false;
			this.minfreqTextBox.Name = "minfreqTextBox";
			this.minfreqTextBox.OverrideParameterBounds = false;
			this.minfreqTextBox.ParameterNumber = 34;
			this.minfreqTextBox.PortNumber = 0;
			this.minfreqTextBox.UserEngMaxValue = "0";
			this.minfreqTextBox.UserEngMinValue = "0";
			this.minfreqTextBox.UserInternalMaxValue = 0;
			this.minfreqTextBox.UserInternalMinValue = 0;
			//
			//maxfreqTextBox
			//
			this.maxfreqTextBox.AccessibleDescription = null;
			this.maxfreqTextBox.AccessibleName = null;
			resources.ApplyResources(this.maxfreqTextBox, "maxfreqTextBox");
			this.maxfreqTextBox.BackgroundImage = null;
			this.maxfreqTextBox.Font = null;
			this.maxfreqTextBox.KeepFocusWhenInvalid = false;
			this.maxfreqTextBox.Name = "maxfreqTextBox";
			this.maxfreqTextBox.OverrideParameterBounds = false;
			this.maxfreqTextBox.ParameterNumber = 35;
			this.maxfreqTextBox.PortNumber = 0;
			this.maxfreqTextBox.UserEngMaxValue = "0";
			this.maxfreqTextBox.UserEngMinValue = "0";
			this.maxfreqTextBox.UserInternalMaxValue = 0;
			this.maxfreqTextBox.UserInternalMinValue = 0;
			//
			//minfreqLabel
			//
			this.minfreqLabel.AccessibleDescription = null;
			this.minfreqLabel.AccessibleName = null;
			resources.ApplyResources(this.minfreqLabel, "minfreqLabel");
			this.minfreqLabel.Font = null;
			this.minfreqLabel.Name = "minfreqLabel";
			//
			//maxfreqLabel
			//
			this.maxfreqLabel.AccessibleDescription = null;
			this.maxfreqLabel.AccessibleName = null;
			resources.ApplyResources(this.maxfreqLabel, "maxfreqLabel");
			this.maxfreqLabel.Font = null;
			this.maxfreqLabel.ForeColor = System.Drawing.Color.MediumBlue;
			this.maxfreqLabel.Name = "maxfreqLabel";
			//
			//rampPicture
			//
			this.rampPicture.AccessibleDescription = null;
			this.rampPicture.AccessibleName = null;
			resources.ApplyResources(this.rampPicture, "rampPicture");
			this.rampPicture.BackgroundImage = null;
			this.rampPicture.Font = null;
			this.rampPicture.ImageLocation = null;
			this.rampPicture.Name = "rampPicture";
			this.rampPicture.TabStop = false;
			//
			//srampPicture
			//
			this.srampPicture.AccessibleDescription = null;
			this.srampPicture.AccessibleName = null;
			resources.ApplyResources(this.srampPicture, "srampPicture");
			this.srampPicture.BackgroundImage = null;
			this.srampPicture.Font = null;
			this.srampPicture.ImageLocation = null;
			this.srampPicture.Name = "srampPicture";
			this.srampPicture.TabStop = false;
			//
			//revoperationCheckBox
			//
			this.revoperationCheckBox.AccessibleDescription = null;
			this.revoperationCheckBox.AccessibleName = null;
			resources.ApplyResources(this.revoperationCheckBox, "revoperationCheckBox");
			this.revoperationCheckBox.BackgroundImage = null;
			this.revoperationCheckBox.Font = null;
			this.revoperationCheckBox.Name = "revoperationCheckBox";
			//
			//acceltime1Label
			//
			this.acceltime1Label.AccessibleDescription = null;
			this.acceltime1Label.AccessibleName = null;
			resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
			this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime1Label.Font = null;
			this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime1Label.Name = "acceltime1Label";
			//
			//acceltime2Label
			//
			this.acceltime2Label.AccessibleDescription = null;
			this.acceltime2Label.AccessibleName = null;
			resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
			this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime2Label.Font = null;
			this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime2Label.Name = "acceltime2Label";
			//
			//acceltime2TextBox
			//
			this.acceltime2TextBox.AccessibleDescription = null;
			this.acceltime2TextBox.AccessibleName = null;
			resources.ApplyResources(this.acceltime2TextBox, "acceltime2TextBox");
			this.acceltime2TextBox.BackgroundImage = null;
			this.acceltime2TextBox.Font = null;
			this.acceltime2TextBox.Name = "acceltime2TextBox";
			//
			//Label3
			//
			this.Label3.AccessibleDescription = null;
			this.Label3.AccessibleName = null;
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Font = null;
			this.Label3.Name = "Label3";
			//
			//Label4
			//
			this.Label4.AccessibleDescription = null;
			this.Label4.AccessibleName = null;
			resources.ApplyResources(this.Label4, "Label4");
			this.Label4.Font = null;
			this.Label4.Name = "Label4";
			//
			//deceltime2TextBox
			//
			this.deceltime2TextBox.AccessibleDescription = null;
			this.deceltime2TextBox.AccessibleName = null;
			resources.ApplyResources(this.deceltime2TextBox, "deceltime2TextBox");
			this.deceltime2TextBox.BackgroundImage = null;
			this.deceltime2TextBox.Font = null;
			this.deceltime2TextBox.Name = "deceltime2TextBox";
			//
			//deceltime2Label
			//
			this.deceltime2Label.AccessibleDescription = null;
			this.deceltime2Label.AccessibleName = null;
			resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
			this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime2Label.Font = null;
			this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime2Label.Name = "deceltime2Label";
			//
			//deceltime1Label
			//
			this.deceltime1Label.AccessibleDescription = null;
			this.deceltime1Label.AccessibleName = null;
			resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
			this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime1Label.Font = null;
			this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime1Label.Name = "deceltime1Label";
			//
			//PF4_RampRates_Page
			//
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.maxfreqLabel2);
			this.Controls.Add(this.deceltime2Label);
			this.Controls.Add(this.deceltime1Label);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.deceltime2TextBox);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.acceltime2TextBox);
			this.Controls.Add(this.acceltime2Label);
			this.Controls.Add(this.acceltime1Label);
			this.Controls.Add(this.revoperationCheckBox);
			this.Controls.Add(this.scurveLabel2);
			this.Controls.Add(this.scurveTextBox);
			this.Controls.Add(this.scurveLabel);
			this.Controls.Add(this.minfreqLabel2);
			this.Controls.Add(this.minfreqTextBox);
			this.Controls.Add(this.maxfreqTextBox);
			this.Controls.Add(this.minfreqLabel);
			this.Controls.Add(this.maxfreqLabel);
			this.Controls.Add(this.acceltime1Label2);
			this.Controls.Add(this.deceltime1Label2);
			this.Controls.Add(this.deceltime1TextBox);
			this.Controls.Add(this.acceltime1TextBox);
			this.Controls.Add(this.deceltimeLabel);
			this.Controls.Add(this.acceltimeLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.rampPicture);
			this.Controls.Add(this.srampPicture);
			this.Font = null;
			this.Name = "PF4_RampRates_Page";
			((System.ComponentModel.ISupportInitialize)this.rampPicture).EndInit();
			((System.ComponentModel.ISupportInitialize)this.srampPicture).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
