namespace PF700VCStartupWizard
{
	public partial class PF700VC_SpeedTorqueControl_Page : RADrvWizardControls.WizardPage
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label _titleLabel;
		private RADrvWizardControls.ParameterComboBox _speedcontrolComboBox;
		private System.Windows.Forms.Label _speedcontrolLabel;
		private System.Windows.Forms.Label _presetspeed1Label;
		private System.Windows.Forms.Label _presetspeed2Label;
		private System.Windows.Forms.Label _presetspeed3Label;
		private System.Windows.Forms.Label _presetspeed4Label;
		private System.Windows.Forms.Label _presetspeed5Label;
		private System.Windows.Forms.Label _presetspeed6Label;
		private System.Windows.Forms.Label _presetspeed7Label;
		private RADrvWizardControls.ParameterTextBox _presetspeed1TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed2TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed3TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed4TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed5TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed6TextBox;
		private RADrvWizardControls.ParameterTextBox _presetspeed7TextBox;
		private System.Windows.Forms.Label _savepowerdownLabel;
		private System.Windows.Forms.Label _savestopLabel;
		private System.Windows.Forms.Label _moprateLabel;
		private System.Windows.Forms.ComboBox _savepowerdownComboBox;
		private System.Windows.Forms.ComboBox _savestopComboBox;
		private RADrvWizardControls.ParameterTextBox _moprateTextBox;
		private RADrvWizardControls.ParameterTextBox _analogln1hiTextBox;
		private RADrvWizardControls.ParameterTextBox _analogln1loTextBox;
		private RADrvWizardControls.ParameterTextBox _analogln2hiTextBox;
		private RADrvWizardControls.ParameterTextBox _analogln2loTextBox;
		private RADrvWizardControls.ParameterTextBox _speedrefahiTextBox;
		private RADrvWizardControls.ParameterTextBox _speedrefaloTextBox;
		private System.Windows.Forms.Label _speedrefaloLabel2;
		private System.Windows.Forms.Label _speedrefahiLabel2;
		private System.Windows.Forms.ComboBox _signaltype1ComboBox;
		private System.Windows.Forms.ComboBox _signaltype2ComboBox;
		private System.Windows.Forms.Label _analoglnhiLabel2;
		private System.Windows.Forms.Label _analoglnloLabel2;
		private System.Windows.Forms.Label _presetspeedLabel2;
		private System.Windows.Forms.Label _squarerootLabel;
		private System.Windows.Forms.Label _lossLabel;
		private RADrvWizardControls.ParameterComboBox _loss1ComboBox;
		private RADrvWizardControls.ParameterComboBox _loss2ComboBox;
		private System.Windows.Forms.ComboBox _squarerootComboBox;
		private System.Windows.Forms.Panel _analogPanel;
		private System.Windows.Forms.Panel _mopPanel;
		private System.Windows.Forms.Panel _presetPanel;
		private System.Windows.Forms.Label _analog1textvoltsplus;
		private System.Windows.Forms.Label _analog1textvoltsminus;
		private System.Windows.Forms.Label _analog1textcurrentplus;
		private System.Windows.Forms.Label _analog1textcurrentminus;
		private System.Windows.Forms.Label _analog2textvoltsplus;
		private System.Windows.Forms.Label _analog2textvoltsminus;
		private System.Windows.Forms.Label _analog2textcurrentplus;
		private System.Windows.Forms.Label _analog2textcurrentminus;
		private System.Windows.Forms.PictureBox _number6bar;
		private System.Windows.Forms.PictureBox _number7bar;
		private System.Windows.Forms.PictureBox _number8bar;
		private System.Windows.Forms.PictureBox _number5bar;
		private System.Windows.Forms.PictureBox _number4bar;
		private System.Windows.Forms.PictureBox _number3bar;
		private System.Windows.Forms.PictureBox _number2bar;
		private System.Windows.Forms.PictureBox _number1bar;
		private System.Windows.Forms.Label _number6text;
		private System.Windows.Forms.Label _number7text;
		private System.Windows.Forms.Label _number8text;
		private System.Windows.Forms.Label _number5text;
		private System.Windows.Forms.Label _number4text;
		private System.Windows.Forms.Label _number3text;
		private System.Windows.Forms.Label _number2text;
		private System.Windows.Forms.Label _number1text;
		private System.Windows.Forms.Label _digin1Label;
		private System.Windows.Forms.GroupBox _GroupBox2;
		private System.Windows.Forms.Label _moprateLabel2;
		private System.Windows.Forms.Label _lnhiLabel;
		private System.Windows.Forms.Label _lnloLabel;
		private System.Windows.Forms.Panel _picturePanel;
		private System.Windows.Forms.Label _signaltypeLabel;
		private System.Windows.Forms.Panel _scalingPanel;
		private System.Windows.Forms.Panel _DPIPort1Panel;
		private System.Windows.Forms.Label _infoLabel;
		private System.Windows.Forms.Panel _DPIPort3Panel;
		private System.Windows.Forms.Label _DPIPort3Label;
		private System.Windows.Forms.Panel _DPIPort2Panel;
		private System.Windows.Forms.Label _DPIPort2Label;
		private System.Windows.Forms.Panel _DPIPort5Panel;
		private System.Windows.Forms.Label _DPIPort5Label;
		private System.Windows.Forms.Panel _EncoderPanel;
		private System.Windows.Forms.Label _EncoderLabel;
		private System.Windows.Forms.Panel _HighResRefPanel;
		private System.Windows.Forms.Label _HighResRefLabel;
		private System.Windows.Forms.Label _Label2;
		private System.Windows.Forms.Label _HighResRefLabel2;
		private System.Windows.Forms.Label _DPIPort5Label2;
		private System.Windows.Forms.Label _DPIPort2Label2;
		private System.Windows.Forms.PictureBox _DPIPort1Picture;
		private System.Windows.Forms.PictureBox _DPIPort2Box;
		private System.Windows.Forms.PictureBox _PictureBox3;
		private System.Windows.Forms.PictureBox _DPIPort5Picture;
		private System.Windows.Forms.PictureBox _EncoderPicture;
		private System.Windows.Forms.Label _motorfeedbackLabel;
		private System.Windows.Forms.Label _encoderPPRLabel;
		private RADrvWizardControls.ParameterTextBox _encoderpprTextBox;
		private RADrvWizardControls.ParameterComboBox _motorfeedbackComboBox;
		private System.Windows.Forms.PictureBox _PictureBox2;
		private System.Windows.Forms.Label _encoderPPRLabel2;
		private System.Windows.Forms.Label _AnalogValue;
		private System.Windows.Forms.PictureBox _number7_8bar;
		private System.Windows.Forms.PictureBox _number3_4bar;
		private System.Windows.Forms.Label _analogValueLabel;
		protected int ANALOG1INDEX;
		protected int ANALOG2INDEX;
		protected int MOPINDEX;
		protected int PRESETSPEED1INDEX;
		protected int PRESETSPEED2INDEX;
		protected int PRESETSPEED3INDEX;
		protected int PRESETSPEED4INDEX;
		protected int PRESETSPEED5INDEX;
		protected int PRESETSPEED6INDEX;
		protected int PRESETSPEED7INDEX;
		protected int DPIPORT1INDEX;
		protected int DPIPORT2INDEX;
		protected int DPIPORT3INDEX;
		protected int DPIPORT5INDEX;
		protected int ENCODERINDEX;
		protected int HIGHRESREFINDEX;
		protected System.Drawing.Color ACTIVECOLOR;
		protected System.Drawing.Color INACTIVECOLOR;
		protected System.Threading.Thread AnalogValueUpdater;
		protected bool IndicatorUpdate;
		protected const int Bits = 32;

		public PF700VC_SpeedTorqueControl_Page() : base()
		{
			ANALOG1INDEX = 1;
			ANALOG2INDEX = 2;
			MOPINDEX = 9;
			PRESETSPEED1INDEX = 11;
			PRESETSPEED2INDEX = 12;
			PRESETSPEED3INDEX = 13;
			PRESETSPEED4INDEX = 14;
			PRESETSPEED5INDEX = 15;
			PRESETSPEED6INDEX = 16;
			PRESETSPEED7INDEX = 17;
			DPIPORT1INDEX = 18;
			DPIPORT2INDEX = 19;
			DPIPORT3INDEX = 20;
			DPIPORT5INDEX = 22;
			ENCODERINDEX = 8;
			HIGHRESREFINDEX = 30;
            ACTIVECOLOR = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ControlText);
            INACTIVECOLOR = System.Drawing.Color.FromKnownColor(System.Drawing.KnownColor.ActiveBorder);
            //Setup the Thread Object
            AnalogValueUpdater = null;
            IndicatorUpdate = false;

            // This call is required by the designer
            this.InitializeComponent();

		}

		//Component overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				CloseThread();
				if (components != null)
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		protected virtual System.Windows.Forms.Label titleLabel
		{
			get { return _titleLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_titleLabel = value;
			}
		}

		protected virtual RADrvWizardControls.ParameterComboBox speedcontrolComboBox
		{
			get { return _speedcontrolComboBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler SelectedIndexChanged = new System.EventHandler(this.speedcontrolComboBox_SelectedIndexChanged);
				if (_speedcontrolComboBox != null)
				{
					_speedcontrolComboBox.SelectedIndexChanged -= SelectedIndexChanged;
				}
				_speedcontrolComboBox = value;
				if (_speedcontrolComboBox != null)
				{
					_speedcontrolComboBox.SelectedIndexChanged += SelectedIndexChanged;
				}
			}
		}

		protected virtual System.Windows.Forms.Label speedcontrolLabel
		{
			get { return _speedcontrolLabel; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_speedcontrolLabel = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed1Label
		{
			get { return _presetspeed1Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed1Label = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed2Label
		{
			get { return _presetspeed2Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set { _presetspeed2Label = value; }
		}

		protected virtual System.Windows.Forms.Label presetspeed3Label
		{
			get { return _presetspeed3Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed3Label = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed4Label
		{
			get { return _presetspeed4Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed4Label = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed5Label
		{
			get { return _presetspeed5Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed5Label = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed6Label
		{
			get { return _presetspeed6Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed6Label = value;
			}
		}

		protected virtual System.Windows.Forms.Label presetspeed7Label
		{
			get { return _presetspeed7Label; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				_presetspeed7Label = value;
			}
		}

		protected virtual RADrvWizardControls.ParameterTextBox presetspeed1TextBox
		{
			get { return _presetspeed1TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler TextChanged = new System.EventHandler(this.UnsetInfoDueToTextChanged);
				if (_presetspeed1TextBox != null)
				{
					_presetspeed1TextBox.TextChanged -= TextChanged;
				}
				_presetspeed1TextBox = value;
				if (_presetspeed1TextBox != null)
				{
					_presetspeed1TextBox.TextChanged += TextChanged;
				}
			}
		}

		protected virtual RADrvWizardControls.ParameterTextBox presetspeed2TextBox
		{
			get { return _presetspeed2TextBox; }
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set
			{
				System.EventHandler TextChanged = new System.EventHandler(this.UnsetInfoDueToTextChanged);
				if (_presetspeed2TextBox != null)
				{
					_presetspeed2TextBox.TextChanged -= TextChanged;
				}
				_presetspeed2TextBox = value;
				if (_presetspeed2TextBox != null)
				{
					_presetspeed2TextBox.TextChanged += TextChanged;
				}
			}
		}
	}
}
