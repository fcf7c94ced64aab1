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
                var value1 = new System.EventHandler(this.speedcontrolComboBox_SelectedIndexChanged);
                if (_speedcontrolComboBox != null)
                {
                    _speedcontrolComboBox.SelectedIndexChanged -= value1;
                }
                _speedcontrolComboBox = value;
                if (_speedcontrolComboBox != null)
                {
                    _speedcontrolComboBox.SelectedIndexChanged += value1;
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
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed1TextBox != null)
                {
                    _presetspeed1TextBox.TextChanged -= value1;
                }
                _presetspeed1TextBox = value;
                if (_presetspeed1TextBox != null)
                {
                    _presetspeed1TextBox.TextChanged += value1;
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
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed2TextBox != null)
                {
                    _presetspeed2TextBox.TextChanged -= value1;
                }
                _presetspeed2TextBox = value;
                if (_presetspeed2TextBox != null)
                {
                    _presetspeed2TextBox.TextChanged += value1;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed3TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed3TextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeed3TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed3TextBox != null)
                {
                    _presetspeed3TextBox.TextChanged -= value1;
                }
                _presetspeed3TextBox = value;
                if (_presetspeed3TextBox != null)
                {
                    _presetspeed3TextBox.TextChanged += value1;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed4TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed4TextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeed4TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed4TextBox != null)
                {
                    _presetspeed4TextBox.TextChanged -= value1;
                }
                _presetspeed4TextBox = value;
                if (_presetspeed4TextBox != null)
                {
                    _presetspeed4TextBox.TextChanged += value1;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed5TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed5TextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeed5TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed5TextBox != null)
                {
                    _presetspeed5TextBox.TextChanged -= value1;
                }
                _presetspeed5TextBox = value;
                if (_presetspeed5TextBox != null)
                {
                    _presetspeed5TextBox.TextChanged += value1;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed6TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed6TextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeed6TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed6TextBox != null)
                {
                    _presetspeed6TextBox.TextChanged -= value1;
                }
                _presetspeed6TextBox = value;
                if (_presetspeed6TextBox != null)
                {
                    _presetspeed6TextBox.TextChanged += value1;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _presetspeed7TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox presetspeed7TextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeed7TextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                var value1 = new System.EventHandler(this.UnsetInfoDueToTextChanged);
                if (_presetspeed7TextBox != null)
                {
                    _presetspeed7TextBox.TextChanged -= value1;
                }
                _presetspeed7TextBox = value;
                if (_presetspeed7TextBox != null)
                {
                    _presetspeed7TextBox.TextChanged += value1;
                }
            }
        }

        private Label _savepowerdownLabel;

        private Label savepowerdownLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _savepowerdownLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savepowerdownLabel = value;
            }
        }

        private Label _savestopLabel;

        private Label savestopLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _savestopLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savestopLabel = value;
            }
        }

        private Label _moprateLabel;

        private Label moprateLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _moprateLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _moprateLabel = value;
            }
        }

        private ComboBox _savepowerdownComboBox;

        private ComboBox savepowerdownComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _savepowerdownComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savepowerdownComboBox = value;
            }
        }

        private ComboBox _savestopComboBox;

        private ComboBox savestopComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _savestopComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _savestopComboBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _moprateTextBox;

        private RADrvWizardControls.ParameterTextBox moprateTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _moprateTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _moprateTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _analogln1hiTextBox;

        private RADrvWizardControls.ParameterTextBox analogln1hiTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogln1hiTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogln1hiTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _analogln1loTextBox;

        private RADrvWizardControls.ParameterTextBox analogln1loTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogln1loTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogln1loTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _analogln2hiTextBox;

        private RADrvWizardControls.ParameterTextBox analogln2hiTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogln2hiTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogln2hiTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _analogln2loTextBox;

        private RADrvWizardControls.ParameterTextBox analogln2loTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogln2loTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogln2loTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _speedrefahiTextBox;

        private RADrvWizardControls.ParameterTextBox speedrefahiTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _speedrefahiTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefahiTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _speedrefaloTextBox;

        private RADrvWizardControls.ParameterTextBox speedrefaloTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _speedrefaloTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefaloTextBox = value;
            }
        }

        private Label _speedrefaloLabel2;

        private Label speedrefaloLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _speedrefaloLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefaloLabel2 = value;
            }
        }

        private Label _speedrefahiLabel2;

        private Label speedrefahiLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _speedrefahiLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _speedrefahiLabel2 = value;
            }
        }

        private ComboBox _signaltype1ComboBox;

        private ComboBox signaltype1ComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _signaltype1ComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _signaltype1ComboBox = value;
            }
        }

        private ComboBox _signaltype2ComboBox;

        private ComboBox signaltype2ComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _signaltype2ComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _signaltype2ComboBox = value;
            }
        }

        private Label _analoglnhiLabel2;

        private Label analoglnhiLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analoglnhiLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analoglnhiLabel2 = value;
            }
        }

        private Label _analoglnloLabel2;

        private Label analoglnloLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analoglnloLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analoglnloLabel2 = value;
            }
        }

        private Label _presetspeedLabel2;

        private Label presetspeedLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetspeedLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetspeedLabel2 = value;
            }
        }

        private Label _squarerootLabel;

        private Label squarerootLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _squarerootLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _squarerootLabel = value;
            }
        }

        private Label _lossLabel;

        private Label lossLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lossLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lossLabel = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _loss1ComboBox;

        private RADrvWizardControls.ParameterComboBox loss1ComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _loss1ComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _loss1ComboBox = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _loss2ComboBox;

        private RADrvWizardControls.ParameterComboBox loss2ComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _loss2ComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _loss2ComboBox = value;
            }
        }

        private ComboBox _squarerootComboBox;

        private ComboBox squarerootComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _squarerootComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _squarerootComboBox = value;
            }
        }

        private Panel _analogPanel;

        private Panel analogPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogPanel = value;
            }
        }

        private Panel _mopPanel;

        private Panel mopPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _mopPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _mopPanel = value;
            }
        }

        private Panel _presetPanel;

        private Panel presetPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _presetPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _presetPanel = value;
            }
        }

        private Label _analog1textvoltsplus;

        private Label analog1textvoltsplus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog1textvoltsplus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textvoltsplus = value;
            }
        }

        private Label _analog1textvoltsminus;

        private Label analog1textvoltsminus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog1textvoltsminus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textvoltsminus = value;
            }
        }

        private Label _analog1textcurrentplus;

        private Label analog1textcurrentplus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog1textcurrentplus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textcurrentplus = value;
            }
        }

        private Label _analog1textcurrentminus;

        private Label analog1textcurrentminus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog1textcurrentminus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog1textcurrentminus = value;
            }
        }

        private Label _analog2textvoltsplus;

        private Label analog2textvoltsplus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog2textvoltsplus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textvoltsplus = value;
            }
        }

        private Label _analog2textvoltsminus;

        private Label analog2textvoltsminus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog2textvoltsminus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textvoltsminus = value;
            }
        }

        private Label _analog2textcurrentplus;

        private Label analog2textcurrentplus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog2textcurrentplus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textcurrentplus = value;
            }
        }

        private Label _analog2textcurrentminus;

        private Label analog2textcurrentminus
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analog2textcurrentminus;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analog2textcurrentminus = value;
            }
        }

        private PictureBox _number6bar;

        private PictureBox number6bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number6bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number6bar = value;
            }
        }

        private PictureBox _number7bar;

        private PictureBox number7bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number7bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number7bar = value;
            }
        }

        private PictureBox _number8bar;

        private PictureBox number8bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number8bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number8bar = value;
            }
        }

        private PictureBox _number5bar;

        private PictureBox number5bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number5bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number5bar = value;
            }
        }

        private PictureBox _number4bar;

        private PictureBox number4bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number4bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number4bar = value;
            }
        }

        private PictureBox _number3bar;

        private PictureBox number3bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number3bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number3bar = value;
            }
        }

        private PictureBox _number2bar;

        private PictureBox number2bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number2bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number2bar = value;
            }
        }

        private PictureBox _number1bar;

        private PictureBox number1bar
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number1bar;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number1bar = value;
            }
        }

        private Label _number6text;

        private Label number6text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number6text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number6text = value;
            }
        }

        private Label _number7text;

        private Label number7text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number7text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number7text = value;
            }
        }

        private Label _number8text;

        private Label number8text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number8text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number8text = value;
            }
        }

        private Label _number5text;

        private Label number5text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number5text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number5text = value;
            }
        }

        private Label _number4text;

        private Label number4text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number4text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number4text = value;
            }
        }

        private Label _number3text;

        private Label number3text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number3text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number3text = value;
            }
        }

        private Label _number2text;

        private Label number2text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number2text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number2text = value;
            }
        }

        private Label _number1text;

        private Label number1text
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _number1text;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _number1text = value;
            }
        }

        private Label _digin1Label;

        private Label digin1Label
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _digin1Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _digin1Label = value;
            }
        }

        private GroupBox _GroupBox2;

        private GroupBox GroupBox2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _GroupBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private Label _moprateLabel2;

        private Label moprateLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _moprateLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _moprateLabel2 = value;
            }
        }

        private Label _lnhiLabel;

        private Label lnhiLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lnhiLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lnhiLabel = value;
            }
        }

        private Label _lnloLabel;

        private Label lnloLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _lnloLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _lnloLabel = value;
            }
        }

        private Panel _picturePanel;

        private Panel picturePanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _picturePanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _picturePanel = value;
            }
        }

        private Label _signaltypeLabel;

        private Label signaltypeLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _signaltypeLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _signaltypeLabel = value;
            }
        }

        private Panel _scalingPanel;

        private Panel scalingPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _scalingPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _scalingPanel = value;
            }
        }

        private Panel _DPIPort1Panel;

        private Panel DPIPort1Panel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort1Panel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort1Panel = value;
            }
        }

        private Label _infoLabel;

        private Label infoLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _infoLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _infoLabel = value;
            }
        }

        private Panel _DPIPort3Panel;

        private Panel DPIPort3Panel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort3Panel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort3Panel = value;
            }
        }

        private Label _DPIPort3Label;

        private Label DPIPort3Label
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort3Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort3Label = value;
            }
        }

        private Panel _DPIPort2Panel;

        private Panel DPIPort2Panel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort2Panel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort2Panel = value;
            }
        }

        private Label _DPIPort2Label;

        private Label DPIPort2Label
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort2Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort2Label = value;
            }
        }

        private Panel _DPIPort5Panel;

        private Panel DPIPort5Panel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort5Panel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort5Panel = value;
            }
        }

        private Label _DPIPort5Label;

        private Label DPIPort5Label
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort5Label;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort5Label = value;
            }
        }

        private Panel _EncoderPanel;

        private Panel EncoderPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _EncoderPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EncoderPanel = value;
            }
        }

        private Label _EncoderLabel;

        private Label EncoderLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _EncoderLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EncoderLabel = value;
            }
        }

        private Panel _HighResRefPanel;

        private Panel HighResRefPanel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _HighResRefPanel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _HighResRefPanel = value;
            }
        }

        private Label _HighResRefLabel;

        private Label HighResRefLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _HighResRefLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _HighResRefLabel = value;
            }
        }

        private Label _Label2;

        private Label Label2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private Label _HighResRefLabel2;

        private Label HighResRefLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _HighResRefLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _HighResRefLabel2 = value;
            }
        }

        private Label _DPIPort5Label2;

        private Label DPIPort5Label2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort5Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort5Label2 = value;
            }
        }

        private Label _DPIPort2Label2;

        private Label DPIPort2Label2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort2Label2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort2Label2 = value;
            }
        }

        private PictureBox _DPIPort1Picture;

        private PictureBox DPIPort1Picture
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort1Picture;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort1Picture = value;
            }
        }

        private PictureBox _DPIPort2Box;

        private PictureBox DPIPort2Box
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort2Box;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort2Box = value;
            }
        }

        private PictureBox _PictureBox3;

        private PictureBox PictureBox3
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _PictureBox3;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox3 = value;
            }
        }

        private PictureBox _DPIPort5Picture;

        private PictureBox DPIPort5Picture
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _DPIPort5Picture;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _DPIPort5Picture = value;
            }
        }

        private PictureBox _EncoderPicture;

        private PictureBox EncoderPicture
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _EncoderPicture;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _EncoderPicture = value;
            }
        }

        private Label _motorfeedbackLabel;

        private Label motorfeedbackLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _motorfeedbackLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motorfeedbackLabel = value;
            }
        }

        private Label _encoderPPRLabel;

        private Label encoderPPRLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _encoderPPRLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _encoderPPRLabel = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _encoderpprTextBox;

        private RADrvWizardControls.ParameterTextBox encoderpprTextBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _encoderpprTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _encoderpprTextBox = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _motorfeedbackComboBox;

        private RADrvWizardControls.ParameterComboBox motorfeedbackComboBox
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _motorfeedbackComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motorfeedbackComboBox = value;
            }
        }

        private Label _encoderPPRLabel2;

        private Label encoderPPRLabel2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _encoderPPRLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _encoderPPRLabel2 = value;
            }
        }

        private PictureBox _PictureBox2;

        private PictureBox PictureBox2
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _PictureBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox2 = value;
            }
        }

        private Label _analogValueLabel;

        private Label analogValueLabel
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _analogValueLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _analogValueLabel = value;
            }
        }

        private Label _AnalogValue;

        private Label AnalogValue
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return _AnalogValue;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _AnalogValue = value;
            }
        }
    }
}
