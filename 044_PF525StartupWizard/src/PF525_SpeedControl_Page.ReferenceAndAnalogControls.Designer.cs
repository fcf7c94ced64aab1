namespace PF525StartupWizard
{
    public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
    {
        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return _titleLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }
        internal virtual System.Windows.Forms.TabControl TabControl1
        {
            get
            {
                return _TabControl1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = this.TabControl1_SelectedIndexChanged;
                if (_TabControl1 != null)
                {
                    _TabControl1.SelectedIndexChanged -= obj;
                }
                _TabControl1 = value;
                if (_TabControl1 != null)
                {
                    _TabControl1.SelectedIndexChanged += obj;
                }
            }
        }
        internal virtual System.Windows.Forms.TabPage TabPage1
        {
            get
            {
                return _TabPage1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TabPage1 = value;
            }
        }
        internal virtual System.Windows.Forms.TabPage TabPage2
        {
            get
            {
                return _TabPage2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TabPage2 = value;
            }
        }
        internal virtual System.Windows.Forms.TabPage TabPage3
        {
            get
            {
                return _TabPage3;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TabPage3 = value;
            }
        }
        internal virtual System.Windows.Forms.Label lblSpeedReference
        {
            get
            {
                return _lblSpeedReference;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblSpeedReference = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterComboBox cmbSpeedReference
        {
            get
            {
                return _cmbSpeedReference;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = this.cmbSpeedReference_SelectedIndexChanged;
                if (_cmbSpeedReference != null)
                {
                    _cmbSpeedReference.SelectedValueChanged -= obj;
                }
                _cmbSpeedReference = value;
                if (_cmbSpeedReference != null)
                {
                    _cmbSpeedReference.SelectedValueChanged += obj;
                }
            }
        }
        internal virtual RADrvWizardControls.ParameterComboBox cmbSpeedReference2
        {
            get
            {
                return _cmbSpeedReference2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = this.cmbSpeedReference_SelectedIndexChanged;
                if (_cmbSpeedReference2 != null)
                {
                    _cmbSpeedReference2.SelectedValueChanged -= obj;
                }
                _cmbSpeedReference2 = value;
                if (_cmbSpeedReference2 != null)
                {
                    _cmbSpeedReference2.SelectedValueChanged += obj;
                }
            }
        }
        internal virtual System.Windows.Forms.Label lblSpeedReference2
        {
            get
            {
                return _lblSpeedReference2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblSpeedReference2 = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterComboBox cmbSpeedReference3
        {
            get
            {
                return _cmbSpeedReference3;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = this.cmbSpeedReference_SelectedIndexChanged;
                if (_cmbSpeedReference3 != null)
                {
                    _cmbSpeedReference3.SelectedValueChanged -= obj;
                }
                _cmbSpeedReference3 = value;
                if (_cmbSpeedReference3 != null)
                {
                    _cmbSpeedReference3.SelectedValueChanged += obj;
                }
            }
        }
        internal virtual System.Windows.Forms.Label lblSpeedReference3
        {
            get
            {
                return _lblSpeedReference3;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblSpeedReference3 = value;
            }
        }
        protected virtual System.Windows.Forms.Panel pnlNetworkOption
        {
            get
            {
                return _pnlNetworkOption;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlNetworkOption = value;
            }
        }
        protected virtual System.Windows.Forms.Panel pnlSerialDSI
        {
            get
            {
                return _pnlSerialDSI;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlSerialDSI = value;
            }
        }
        protected virtual System.Windows.Forms.Label Label2
        {
            get
            {
                return _Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }
        protected virtual System.Windows.Forms.Label panel
        {
            get
            {
                return _panel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _panel = value;
            }
        }
        protected virtual System.Windows.Forms.Panel pnlAnalog
        {
            get
            {
                return _pnlAnalog;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlAnalog = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblAnalogLoss
        {
            get
            {
                return _lblAnalogLoss;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblAnalogLoss = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterComboBox cmbanaloginloss
        {
            get
            {
                return _cmbanaloginloss;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbanaloginloss = value;
            }
        }
        protected virtual System.Windows.Forms.Panel pnlScaling
        {
            get
            {
                return _pnlScaling;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _pnlScaling = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox txtMinFreq
        {
            get
            {
                return _txtMinFreq;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtMinFreq = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox txtMaxFreq
        {
            get
            {
                return _txtMaxFreq;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtMaxFreq = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblLineLow
        {
            get
            {
                return _lblLineLow;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblLineLow = value;
            }
        }
        protected virtual System.Windows.Forms.Label Label5
        {
            get
            {
                return _Label5;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }
        protected virtual System.Windows.Forms.Label Label6
        {
            get
            {
                return _Label6;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label6 = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblLineHigh
        {
            get
            {
                return _lblLineHigh;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblLineHigh = value;
            }
        }
        protected virtual System.Windows.Forms.Label Label9
        {
            get
            {
                return _Label9;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label9 = value;
            }
        }
        protected virtual System.Windows.Forms.GroupBox GroupBox1
        {
            get
            {
                return _GroupBox1;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblHigh2
        {
            get
            {
                return _lblHigh2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblHigh2 = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblLow2
        {
            get
            {
                return _lblLow2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblLow2 = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox txtLineLow
        {
            get
            {
                return _txtLineLow;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtLineLow = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox txtLineHigh
        {
            get
            {
                return _txtLineHigh;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _txtLineHigh = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox5
        {
            get
            {
                return _ParameterTextBox5;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ParameterTextBox5 = value;
            }
        }
        protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox6
        {
            get
            {
                return _ParameterTextBox6;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ParameterTextBox6 = value;
            }
        }
        internal virtual System.Windows.Forms.Label AnalogValue
        {
            get
            {
                return _AnalogValue;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _AnalogValue = value;
            }
        }
        internal virtual System.Windows.Forms.Label analogValueLabel
        {
            get
            {
                return _analogValueLabel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _analogValueLabel = value;
            }
        }
        protected virtual System.Windows.Forms.Panel picturePanel
        {
            get
            {
                return _picturePanel;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _picturePanel = value;
            }
        }
        protected virtual System.Windows.Forms.Label commonTerminal
        {
            get
            {
                return _commonTerminal;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _commonTerminal = value;
            }
        }
        protected virtual System.Windows.Forms.PictureBox PictureBox2
        {
            get
            {
                return _PictureBox2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _PictureBox2 = value;
            }
        }
        protected virtual System.Windows.Forms.PictureBox number3bar
        {
            get
            {
                return _number3bar;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number3bar = value;
            }
        }
        protected virtual System.Windows.Forms.PictureBox number2bar
        {
            get
            {
                return _number2bar;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number2bar = value;
            }
        }
        protected virtual System.Windows.Forms.PictureBox number1bar
        {
            get
            {
                return _number1bar;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number1bar = value;
            }
        }
        protected virtual System.Windows.Forms.Label number3text
        {
            get
            {
                return _number3text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number3text = value;
            }
        }
        protected virtual System.Windows.Forms.Label number2text
        {
            get
            {
                return _number2text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number2text = value;
            }
        }
        protected virtual System.Windows.Forms.Label number1text
        {
            get
            {
                return _number1text;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _number1text = value;
            }
        }
        protected virtual System.Windows.Forms.Label voltstextplus
        {
            get
            {
                return _voltstextplus;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _voltstextplus = value;
            }
        }
        protected virtual System.Windows.Forms.Label ampstextplus
        {
            get
            {
                return _ampstextplus;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _ampstextplus = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterComboBox cmbBiPolar
        {
            get
            {
                return _cmbBiPolar;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _cmbBiPolar = value;
            }
        }
        protected virtual System.Windows.Forms.Label lblBiPolar
        {
            get
            {
                return _lblBiPolar;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _lblBiPolar = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset15Label2
        {
            get
            {
                return _preset15Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset15Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset15Label
        {
            get
            {
                return _preset15Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset15Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset15TextBox
        {
            get
            {
                return _preset15TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset15TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset14Label2
        {
            get
            {
                return _preset14Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset14Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset14Label
        {
            get
            {
                return _preset14Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset14Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset14TextBox
        {
            get
            {
                return _preset14TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset14TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset13Label2
        {
            get
            {
                return _preset13Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset13Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset13Label
        {
            get
            {
                return _preset13Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset13Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset13TextBox
        {
            get
            {
                return _preset13TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset13TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset12Label2
        {
            get
            {
                return _preset12Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset12Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset12Label
        {
            get
            {
                return _preset12Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset12Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset12TextBox
        {
            get
            {
                return _preset12TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset12TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset11Label2
        {
            get
            {
                return _preset11Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset11Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset11Label
        {
            get
            {
                return _preset11Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset11Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset11TextBox
        {
            get
            {
                return _preset11TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset11TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset10Label2
        {
            get
            {
                return _preset10Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset10Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset10Label
        {
            get
            {
                return _preset10Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset10Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset10TextBox
        {
            get
            {
                return _preset10TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset10TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset9Label2
        {
            get
            {
                return _preset9Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset9Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset9Label
        {
            get
            {
                return _preset9Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset9Label = value;
            }
        }
        internal virtual RADrvWizardControls.ParameterTextBox preset9TextBox
        {
            get
            {
                return _preset9TextBox;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset9TextBox = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset8Label2
        {
            get
            {
                return _preset8Label2;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset8Label2 = value;
            }
        }
        internal virtual System.Windows.Forms.Label preset8Label
        {
            get
            {
                return _preset8Label;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset8Label = value;
            }
        }
    }
}
