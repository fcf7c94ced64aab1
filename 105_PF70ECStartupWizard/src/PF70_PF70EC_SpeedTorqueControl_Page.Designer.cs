using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;

namespace PF70ECStartupWizard
{
    public partial class PF70_PF70EC_SpeedTorqueControl_Page : RADrvWizardControls.WizardPage
    {

        protected int ANALOG1INDEX = 1;

        protected int ANALOG2INDEX = 2;

        protected int MOPINDEX = 9;

        protected int PRESETSPEED1INDEX = 11;

        protected int PRESETSPEED2INDEX = 12;

        protected int PRESETSPEED3INDEX = 13;

        protected int PRESETSPEED4INDEX = 14;

        protected int PRESETSPEED5INDEX = 15;

        protected int PRESETSPEED6INDEX = 16;

        protected int PRESETSPEED7INDEX = 17;

        protected int DPIPORT1INDEX = 18;

        protected int DPIPORT2INDEX = 19;

        protected int DPIPORT3INDEX = 20;

        protected int DPIPORT5INDEX = 22;

        protected int ENCODERINDEX = 8;

        protected int HIGHRESREFINDEX = 30;

        protected Color ACTIVECOLOR = Color.FromKnownColor(KnownColor.ControlText);

        protected Color INACTIVECOLOR = Color.FromKnownColor(KnownColor.ActiveBorder);

        private System.Threading.Thread AnalogValueUpdater = null;

        protected bool UpdateAnalogValue = false;

        protected int Bits = 16;

        //Required by the Windows Form Designer
        private IContainer components;
        public PF70_PF70EC_SpeedTorqueControl_Page()
        {
            InitializeComponent();
        }
        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                CloseThread();
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
        //Required by the Windows Form Designer

        private Label _titleLabel;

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

        private RADrvWizardControls.ParameterComboBox _speedcontrolComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox speedcontrolComboBox
        {
            get
            {
                return _speedcontrolComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var handler = new System.EventHandler(this.speedcontrolComboBox_SelectedIndexChanged);
                if (_speedcontrolComboBox != null)
                {
                    _speedcontrolComboBox.SelectedIndexChanged -= handler;
                }
                _speedcontrolComboBox = value;
                if (_speedcontrolComboBox != null)
                {
                    _speedcontrolComboBox.SelectedIndexChanged += handler;
                }
            }
        }

        private Label _speedcontrolLabel;

        protected virtual Label speedcontrolLabel
        {
            get
            {
                return _speedcontrolLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedcontrolLabel = value;
            }
        }

        private Label _presetspeed1Label;

        protected virtual Label presetspeed1Label
        {
            get
            {
                return _presetspeed1Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed1Label = value;
            }
        }

        private Label _presetspeed2Label;

        protected virtual Label presetspeed2Label
        {
            get
            {
                return _presetspeed2Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed2Label = value;
            }
        }

        private Label _presetspeed3Label;

        protected virtual Label presetspeed3Label
        {
            get
            {
                return _presetspeed3Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed3Label = value;
            }
        }

        private Label _presetspeed4Label;

        protected virtual Label presetspeed4Label
        {
            get
            {
                return _presetspeed4Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed4Label = value;
            }
        }

        private Label _presetspeed5Label;

        protected virtual Label presetspeed5Label
        {
            get
            {
                return _presetspeed5Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed5Label = value;
            }
        }

        private Label _presetspeed6Label;

        protected virtual Label presetspeed6Label
        {
            get
            {
                return _presetspeed6Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed6Label = value;
            }
        }

        private Label _presetspeed7Label;

        protected virtual Label presetspeed7Label
        {
            get
            {
                return _presetspeed7Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeed7Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed1TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed1TextBox
        {
            get
            {
                return _presetspeed1TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var handler = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed1TextBox != null)
                {
                    _presetspeed1TextBox.TextChanged -= handler;
                }
                _presetspeed1TextBox = value;
                if (_presetspeed1TextBox != null)
                {
                    _presetspeed1TextBox.TextChanged += handler;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed2TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed2TextBox
        {
            get
            {
                return _presetspeed2TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var handler = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed2TextBox != null)
                {
                    _presetspeed2TextBox.TextChanged -= handler;
                }
                _presetspeed2TextBox = value;
                if (_presetspeed2TextBox != null)
                {
                    _presetspeed2TextBox.TextChanged += handler;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed3TextBox;


        private RADrvWizardControls.ParameterTextBox _presetspeed4TextBox;


        private RADrvWizardControls.ParameterTextBox _presetspeed5TextBox;


        private RADrvWizardControls.ParameterTextBox _presetspeed6TextBox;


        private RADrvWizardControls.ParameterTextBox _presetspeed7TextBox;


        private Label _savepowerdownLabel;


        private Label _savestopLabel;


        private Label _moprateLabel;


        private ComboBox _savepowerdownComboBox;


        private ComboBox _savestopComboBox;


        private RADrvWizardControls.ParameterTextBox _moprateTextBox;


        private RADrvWizardControls.ParameterTextBox _analogln1hiTextBox;


        private RADrvWizardControls.ParameterTextBox _analogln1loTextBox;


        private RADrvWizardControls.ParameterTextBox _analogln2hiTextBox;


        private RADrvWizardControls.ParameterTextBox _analogln2loTextBox;


        private RADrvWizardControls.ParameterTextBox _speedrefahiTextBox;


        private RADrvWizardControls.ParameterTextBox _speedrefaloTextBox;


        private Label _speedrefaloLabel2;


        private Label _speedrefahiLabel2;


        private ComboBox _signaltype1ComboBox;


        private ComboBox _signaltype2ComboBox;


        private Label _analoglnhiLabel2;


        private Label _analoglnloLabel2;


        private Label _presetspeedLabel2;


        private Label _squarerootLabel;


        private Label _lossLabel;


        private RADrvWizardControls.ParameterComboBox _loss1ComboBox;


        private RADrvWizardControls.ParameterComboBox _loss2ComboBox;


        private ComboBox _squarerootComboBox;


        private Panel _analogPanel;


        private Panel _mopPanel;


        private Panel _presetPanel;


        private Label _analog1textvoltsplus;


        private Label _analog1textvoltsminus;


        private Label _analog1textcurrentplus;


        private Label _analog1textcurrentminus;


        private Label _analog2textvoltsplus;


        private Label _analog2textvoltsminus;


        private Label _analog2textcurrentplus;


        private Label _analog2textcurrentminus;


        private PictureBox _number6bar;


        private PictureBox _number7bar;


        private PictureBox _number8bar;


        private PictureBox _number5bar;


        private PictureBox _number4bar;


        private PictureBox _number3bar;


        private PictureBox _number2bar;


        private PictureBox _number1bar;


        private Label _number6text;


        private Label _number7text;


        private Label _number8text;


        private Label _number5text;


        private Label _number4text;


        private Label _number3text;


        private Label _number2text;


        private Label _number1text;


        private Label _digin1Label;


        private GroupBox _GroupBox2;


        private Label _moprateLabel2;


        private Label _lnhiLabel;


        private Label _lnloLabel;


        private Panel _picturePanel;


        private Label _signaltypeLabel;


        private Panel _scalingPanel;


        private Panel _DPIPort1Panel;


        private Label _infoLabel;


        private Panel _DPIPort3Panel;


        private Label _DPIPort3Label;


        private Panel _DPIPort2Panel;


        private Label _DPIPort2Label;


        private Panel _DPIPort5Panel;


        private Label _DPIPort5Label;


        private Panel _EncoderPanel;


        private Label _EncoderLabel;


        private Panel _HighResRefPanel;


        private Label _HighResRefLabel;


        private Label _Label2;


        private Label _HighResRefLabel2;


        private Label _DPIPort5Label2;


        private Label _DPIPort2Label2;


        private PictureBox _DPIPort1Picture;


        private PictureBox _DPIPort2Box;


        private PictureBox _PictureBox3;


        private PictureBox _DPIPort5Picture;


        private PictureBox _EncoderPicture;


        private Label _motorfeedbackLabel;


        private Label _encoderPPRLabel;


        private RADrvWizardControls.ParameterTextBox _encoderpprTextBox;


        private RADrvWizardControls.ParameterComboBox _motorfeedbackComboBox;


        private Label _encoderPPRLabel2;


        private PictureBox _PictureBox2;


        private Label _analogValueLabel;


        private Label _AnalogValue;

    }
}
