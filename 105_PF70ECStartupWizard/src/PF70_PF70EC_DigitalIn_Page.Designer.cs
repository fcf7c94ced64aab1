namespace PF70ECStartupWizard
{
    partial class PF70_PF70EC_DigitalIn_Page
    {
        
        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Label _digin1Label;

        protected virtual System.Windows.Forms.Label digin1Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin1Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin1Label = value;
            }
        }

        private System.Windows.Forms.Label _digin2Label;

        protected virtual System.Windows.Forms.Label digin2Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin2Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin2Label = value;
            }
        }

        private System.Windows.Forms.Label _digin3Label;

        protected virtual System.Windows.Forms.Label digin3Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin3Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin3Label = value;
            }
        }

        private System.Windows.Forms.Label _digin4Label;

        protected virtual System.Windows.Forms.Label digin4Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin4Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin4Label = value;
            }
        }

        private System.Windows.Forms.Label _digin5Label;

        protected virtual System.Windows.Forms.Label digin5Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin5Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin5Label = value;
            }
        }

        private System.Windows.Forms.Label _digin6Label;

        protected virtual System.Windows.Forms.Label digin6Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin6Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _digin6Label = value;
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin1ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin1ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin1ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin1ComboBox != null)
                {
                    _digin1ComboBox.SelectedIndexChanged -= obj;
                }
                _digin1ComboBox = value;
                if (_digin1ComboBox != null)
                {
                    _digin1ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin2ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin2ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin2ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin2ComboBox != null)
                {
                    _digin2ComboBox.SelectedIndexChanged -= obj;
                }
                _digin2ComboBox = value;
                if (_digin2ComboBox != null)
                {
                    _digin2ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin3ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin3ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin3ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin3ComboBox != null)
                {
                    _digin3ComboBox.SelectedIndexChanged -= obj;
                }
                _digin3ComboBox = value;
                if (_digin3ComboBox != null)
                {
                    _digin3ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin4ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin4ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin4ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin4ComboBox != null)
                {
                    _digin4ComboBox.SelectedIndexChanged -= obj;
                }
                _digin4ComboBox = value;
                if (_digin4ComboBox != null)
                {
                    _digin4ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin5ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin5ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin5ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin5ComboBox != null)
                {
                    _digin5ComboBox.SelectedIndexChanged -= obj;
                }
                _digin5ComboBox = value;
                if (_digin5ComboBox != null)
                {
                    _digin5ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private RADrvWizardControls.ParameterComboBox _digin6ComboBox;

        protected virtual RADrvWizardControls.ParameterComboBox digin6ComboBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _digin6ComboBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = diginComboBox_SelectedIndexChanged;
                if (_digin6ComboBox != null)
                {
                    _digin6ComboBox.SelectedIndexChanged -= obj;
                }
                _digin6ComboBox = value;
                if (_digin6ComboBox != null)
                {
                    _digin6ComboBox.SelectedIndexChanged += obj;
                }
            }
        }

        private System.Windows.Forms.Label _titleLabel;

        protected virtual System.Windows.Forms.Label titleLabel
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _titleLabel;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

        private System.Windows.Forms.Label _Label11;

        protected virtual System.Windows.Forms.Label Label11
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label11;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label11 = value;
            }
        }

        private System.Windows.Forms.Label _Label12;

        protected virtual System.Windows.Forms.Label Label12
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label12;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label12 = value;
            }
        }

        private System.Windows.Forms.Label _Label13;

        protected virtual System.Windows.Forms.Label Label13
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label13;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label13 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line1;

        protected virtual System.Windows.Forms.PictureBox line1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line1 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line2;

        protected virtual System.Windows.Forms.PictureBox line2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line2 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line3;

        protected virtual System.Windows.Forms.PictureBox line3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line3;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line3 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line4;

        protected virtual System.Windows.Forms.PictureBox line4
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line4;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line4 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line5;

        protected virtual System.Windows.Forms.PictureBox line5
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line5;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line5 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line9;

        protected virtual System.Windows.Forms.PictureBox line9
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line9;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line9 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line8;

        protected virtual System.Windows.Forms.PictureBox line8
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line8;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line8 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line7;

        protected virtual System.Windows.Forms.PictureBox line7
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line7;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line7 = value;
            }
        }

        private System.Windows.Forms.PictureBox _line6;

        protected virtual System.Windows.Forms.PictureBox line6
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _line6;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _line6 = value;
            }
        }

        private System.Windows.Forms.PictureBox _TerminalBlock;

        protected virtual System.Windows.Forms.PictureBox TerminalBlock
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _TerminalBlock;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _TerminalBlock = value;
            }
        }

        private System.Windows.Forms.Button _rev2wire;

        protected virtual System.Windows.Forms.Button rev2wire
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rev2wire;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rev2wire_Click;
                if (_rev2wire != null)
                {
                    _rev2wire.Click -= obj;
                }
                _rev2wire = value;
                if (_rev2wire != null)
                {
                    _rev2wire.Click += obj;
                }
            }
        }

        private System.Windows.Forms.Button _nonrev2wire;

        protected virtual System.Windows.Forms.Button nonrev2wire
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _nonrev2wire;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nonrev2wire_Click;
                if (_nonrev2wire != null)
                {
                    _nonrev2wire.Click -= obj;
                }
                _nonrev2wire = value;
                if (_nonrev2wire != null)
                {
                    _nonrev2wire.Click += obj;
                }
            }
        }

        private System.Windows.Forms.Button _nonrev3wire;

        protected virtual System.Windows.Forms.Button nonrev3wire
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _nonrev3wire;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = nonrev3wire_Click;
                if (_nonrev3wire != null)
                {
                    _nonrev3wire.Click -= obj;
                }
                _nonrev3wire = value;
                if (_nonrev3wire != null)
                {
                    _nonrev3wire.Click += obj;
                }
            }
        }

        private System.Windows.Forms.Button _rev3wire;

        protected virtual System.Windows.Forms.Button rev3wire
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _rev3wire;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                System.EventHandler obj = rev3wire_Click;
                if (_rev3wire != null)
                {
                    _rev3wire.Click -= obj;
                }
                _rev3wire = value;
                if (_rev3wire != null)
                {
                    _rev3wire.Click += obj;
                }
            }
        }

        private System.Windows.Forms.Label _Label1;

        protected virtual System.Windows.Forms.Label Label1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label1 = value;
            }
        }

        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label2 = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset1TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset1TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset1TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset1TextBox = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox2;

        protected virtual System.Windows.Forms.GroupBox GroupBox2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GroupBox2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox2 = value;
            }
        }

        private System.Windows.Forms.Label _preset1Label;

        internal virtual System.Windows.Forms.Label preset1Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset1Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset1Label = value;
            }
        }

        private System.Windows.Forms.Label _preset1Label2;

        internal virtual System.Windows.Forms.Label preset1Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset1Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset1Label2 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox1;

        protected virtual System.Windows.Forms.GroupBox GroupBox1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GroupBox1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox1 = value;
            }
        }

        private System.Windows.Forms.GroupBox _GroupBox3;

        protected virtual System.Windows.Forms.GroupBox GroupBox3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _GroupBox3;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _GroupBox3 = value;
            }
        }

        private System.Windows.Forms.Label _preset2Label2;

        internal virtual System.Windows.Forms.Label preset2Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset2Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset2Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset2Label;

        internal virtual System.Windows.Forms.Label preset2Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset2Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset2Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset2TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset2TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset2TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset2TextBox = value;
            }
        }

        private System.Windows.Forms.Label _preset3Label2;

        internal virtual System.Windows.Forms.Label preset3Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset3Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset3Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset3Label;

        internal virtual System.Windows.Forms.Label preset3Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset3Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset3Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset3TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset3TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset3TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset3TextBox = value;
            }
        }

        private System.Windows.Forms.Label _preset4Label2;

        internal virtual System.Windows.Forms.Label preset4Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset4Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset4Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset4Label;

        internal virtual System.Windows.Forms.Label preset4Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset4Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset4Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset4TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset4TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset4TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset4TextBox = value;
            }
        }

        private System.Windows.Forms.Label _preset7Label2;

        internal virtual System.Windows.Forms.Label preset7Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset7Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset7Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset7Label;

        internal virtual System.Windows.Forms.Label preset7Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset7Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset7Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset7TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset7TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset7TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset7TextBox = value;
            }
        }

        private System.Windows.Forms.Label _preset6Label2;

        internal virtual System.Windows.Forms.Label preset6Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset6Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset6Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset6Label;

        internal virtual System.Windows.Forms.Label preset6Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset6Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset6Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset6TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset6TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset6TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset6TextBox = value;
            }
        }

        private System.Windows.Forms.Label _preset5Label2;

        internal virtual System.Windows.Forms.Label preset5Label2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset5Label2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset5Label2 = value;
            }
        }

        private System.Windows.Forms.Label _preset5Label;

        internal virtual System.Windows.Forms.Label preset5Label
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset5Label;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset5Label = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _preset5TextBox;

        internal virtual RADrvWizardControls.ParameterTextBox preset5TextBox
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _preset5TextBox;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _preset5TextBox = value;
            }
        }

        private System.Windows.Forms.Label _diginnum1;

        protected virtual System.Windows.Forms.Label diginnum1
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum1;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum1 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum2;

        protected virtual System.Windows.Forms.Label diginnum2
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum2;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum2 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum3;

        protected virtual System.Windows.Forms.Label diginnum3
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum3;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum3 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum4;

        protected virtual System.Windows.Forms.Label diginnum4
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum4;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum4 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum5;

        protected virtual System.Windows.Forms.Label diginnum5
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum5;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum5 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum9;

        protected virtual System.Windows.Forms.Label diginnum9
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum9;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum9 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum8;

        protected virtual System.Windows.Forms.Label diginnum8
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum8;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum8 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum7;

        protected virtual System.Windows.Forms.Label diginnum7
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum7;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum7 = value;
            }
        }

        private System.Windows.Forms.Label _diginnum6;

        protected virtual System.Windows.Forms.Label diginnum6
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _diginnum6;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _diginnum6 = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn1Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn1Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn1Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn1Indicator = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn2Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn2Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn2Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn2Indicator = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn3Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn3Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn3Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn3Indicator = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn4Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn4Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn4Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn4Indicator = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn5Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn5Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn5Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn5Indicator = value;
            }
        }

        private System.Windows.Forms.PictureBox _DigIn6Indicator;

        internal virtual System.Windows.Forms.PictureBox DigIn6Indicator
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _DigIn6Indicator;
            }
            [System.Diagnostics.DebuggerNonUserCode()]
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _DigIn6Indicator = value;
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_DigitalIn_Page));
            titleLabel = new System.Windows.Forms.Label();
            digin1Label = new System.Windows.Forms.Label();
            digin2Label = new System.Windows.Forms.Label();
            digin3Label = new System.Windows.Forms.Label();
            digin4Label = new System.Windows.Forms.Label();
            digin5Label = new System.Windows.Forms.Label();
            digin6Label = new System.Windows.Forms.Label();
            digin1ComboBox = new RADrvWizardControls.ParameterComboBox();
            digin2ComboBox = new RADrvWizardControls.ParameterComboBox();
            digin3ComboBox = new RADrvWizardControls.ParameterComboBox();
            digin4ComboBox = new RADrvWizardControls.ParameterComboBox();
            digin5ComboBox = new RADrvWizardControls.ParameterComboBox();
            digin6ComboBox = new RADrvWizardControls.ParameterComboBox();
            TerminalBlock = new System.Windows.Forms.PictureBox();
            Label11 = new System.Windows.Forms.Label();
            Label12 = new System.Windows.Forms.Label();
            Label13 = new System.Windows.Forms.Label();
            line1 = new System.Windows.Forms.PictureBox();
            diginnum1 = new System.Windows.Forms.Label();
            line2 = new System.Windows.Forms.PictureBox();
            diginnum2 = new System.Windows.Forms.Label();
            line3 = new System.Windows.Forms.PictureBox();
            diginnum3 = new System.Windows.Forms.Label();
            line4 = new System.Windows.Forms.PictureBox();
            diginnum4 = new System.Windows.Forms.Label();
            line5 = new System.Windows.Forms.PictureBox();
            diginnum5 = new System.Windows.Forms.Label();
            line9 = new System.Windows.Forms.PictureBox();
            diginnum9 = new System.Windows.Forms.Label();
            line8 = new System.Windows.Forms.PictureBox();
            diginnum8 = new System.Windows.Forms.Label();
            line7 = new System.Windows.Forms.PictureBox();
            diginnum7 = new System.Windows.Forms.Label();
            line6 = new System.Windows.Forms.PictureBox();
            diginnum6 = new System.Windows.Forms.Label();
            rev2wire = new System.Windows.Forms.Button();
            nonrev2wire = new System.Windows.Forms.Button();
            nonrev3wire = new System.Windows.Forms.Button();
            rev3wire = new System.Windows.Forms.Button();
            Label1 = new System.Windows.Forms.Label();
            preset1TextBox = new RADrvWizardControls.ParameterTextBox();
            Label2 = new System.Windows.Forms.Label();
            GroupBox2 = new System.Windows.Forms.GroupBox();
            GroupBox1 = new System.Windows.Forms.GroupBox();
            preset1Label = new System.Windows.Forms.Label();
            preset1Label2 = new System.Windows.Forms.Label();
            preset2Label2 = new System.Windows.Forms.Label();
            preset2Label = new System.Windows.Forms.Label();
            preset2TextBox = new RADrvWizardControls.ParameterTextBox();
            preset3Label2 = new System.Windows.Forms.Label();
            preset3Label = new System.Windows.Forms.Label();
            preset3TextBox = new RADrvWizardControls.ParameterTextBox();
            preset4Label2 = new System.Windows.Forms.Label();
            preset4Label = new System.Windows.Forms.Label();
            preset4TextBox = new RADrvWizardControls.ParameterTextBox();
            preset7Label2 = new System.Windows.Forms.Label();
            preset7Label = new System.Windows.Forms.Label();
            preset7TextBox = new RADrvWizardControls.ParameterTextBox();
            preset6Label2 = new System.Windows.Forms.Label();
            preset6Label = new System.Windows.Forms.Label();
            preset6TextBox = new RADrvWizardControls.ParameterTextBox();
            preset5Label2 = new System.Windows.Forms.Label();
            preset5Label = new System.Windows.Forms.Label();
            preset5TextBox = new RADrvWizardControls.ParameterTextBox();
            GroupBox3 = new System.Windows.Forms.GroupBox();
            DigIn1Indicator = new System.Windows.Forms.PictureBox();
            DigIn2Indicator = new System.Windows.Forms.PictureBox();
            DigIn3Indicator = new System.Windows.Forms.PictureBox();
            DigIn4Indicator = new System.Windows.Forms.PictureBox();
            DigIn5Indicator = new System.Windows.Forms.PictureBox();
            DigIn6Indicator = new System.Windows.Forms.PictureBox();
            ((System.ComponentModel.ISupportInitialize)TerminalBlock).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line5).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)line6).BeginInit();
            GroupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)DigIn1Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn2Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn3Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn4Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn5Indicator).BeginInit();
            ((System.ComponentModel.ISupportInitialize)DigIn6Indicator).BeginInit();
            SuspendLayout();
            // 
            // titleLabel
            // 
            titleLabel.AccessibleDescription = null;
            titleLabel.AccessibleName = null;
            resources.ApplyResources(titleLabel, "titleLabel");
            titleLabel.Name = "titleLabel";
            // 
            // digin1Label
            // 
            digin1Label.AccessibleDescription = null;
            digin1Label.AccessibleName = null;
            resources.ApplyResources(digin1Label, "digin1Label");
            digin1Label.Font = null;
            digin1Label.Name = "digin1Label";
            // 
            // digin2Label
            // 
            digin2Label.AccessibleDescription = null;
            digin2Label.AccessibleName = null;
            resources.ApplyResources(digin2Label, "digin2Label");
            digin2Label.Font = null;
            digin2Label.Name = "digin2Label";
            // 
            // digin3Label
            // 
            digin3Label.AccessibleDescription = null;
            digin3Label.AccessibleName = null;
            resources.ApplyResources(digin3Label, "digin3Label");
            digin3Label.Font = null;
            digin3Label.Name = "digin3Label";
            // 
            // digin4Label
            // 
            digin4Label.AccessibleDescription = null;
            digin4Label.AccessibleName = null;
            resources.ApplyResources(digin4Label, "digin4Label");
            digin4Label.Font = null;
            digin4Label.Name = "digin4Label";
            // 
            // digin5Label
            // 
            digin5Label.AccessibleDescription = null;
            digin5Label.AccessibleName = null;
            resources.ApplyResources(digin5Label, "digin5Label");
            digin5Label.Font = null;
            digin5Label.Name = "digin5Label";
            // 
            // digin6Label
            // 
            digin6Label.AccessibleDescription = null;
            digin6Label.AccessibleName = null;
            resources.ApplyResources(digin6Label, "digin6Label");
            digin6Label.Font = null;
            digin6Label.Name = "digin6Label";
            // 
            // digin1ComboBox
            // 
            digin1ComboBox.AccessibleDescription = null;
            digin1ComboBox.AccessibleName = null;
            digin1ComboBox.AllowReserved = false;
            resources.ApplyResources(digin1ComboBox, "digin1ComboBox");
            digin1ComboBox.BackgroundImage = null;
            digin1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin1ComboBox.Font = null;
            digin1ComboBox.HideReserved = true;
            digin1ComboBox.KeepFocusWhenInvalid = false;
            digin1ComboBox.Name = "digin1ComboBox";
            digin1ComboBox.ParameterNumber = 361;
            digin1ComboBox.PortNumber = 0;
            digin1ComboBox.SelectedEnum = -1;
            // 
            // digin2ComboBox
            // 
            digin2ComboBox.AccessibleDescription = null;
            digin2ComboBox.AccessibleName = null;
            digin2ComboBox.AllowReserved = false;
            resources.ApplyResources(digin2ComboBox, "digin2ComboBox");
            digin2ComboBox.BackgroundImage = null;
            digin2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin2ComboBox.Font = null;
            digin2ComboBox.HideReserved = true;
            digin2ComboBox.KeepFocusWhenInvalid = false;
            digin2ComboBox.Name = "digin2ComboBox";
            digin2ComboBox.ParameterNumber = 362;
            digin2ComboBox.PortNumber = 0;
            digin2ComboBox.SelectedEnum = -1;
            // 
            // digin3ComboBox
            // 
            digin3ComboBox.AccessibleDescription = null;
            digin3ComboBox.AccessibleName = null;
            digin3ComboBox.AllowReserved = false;
            resources.ApplyResources(digin3ComboBox, "digin3ComboBox");
            digin3ComboBox.BackgroundImage = null;
            digin3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin3ComboBox.Font = null;
            digin3ComboBox.HideReserved = true;
            digin3ComboBox.KeepFocusWhenInvalid = false;
            digin3ComboBox.Name = "digin3ComboBox";
            digin3ComboBox.ParameterNumber = 363;
            digin3ComboBox.PortNumber = 0;
            digin3ComboBox.SelectedEnum = -1;
            // 
            // digin4ComboBox
            // 
            digin4ComboBox.AccessibleDescription = null;
            digin4ComboBox.AccessibleName = null;
            digin4ComboBox.AllowReserved = false;
            resources.ApplyResources(digin4ComboBox, "digin4ComboBox");
            digin4ComboBox.BackgroundImage = null;
            digin4ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin4ComboBox.Font = null;
            digin4ComboBox.HideReserved = true;
            digin4ComboBox.KeepFocusWhenInvalid = false;
            digin4ComboBox.Name = "digin4ComboBox";
            digin4ComboBox.ParameterNumber = 364;
            digin4ComboBox.PortNumber = 0;
            digin4ComboBox.SelectedEnum = -1;
            // 
            // digin5ComboBox
            // 
            digin5ComboBox.AccessibleDescription = null;
            digin5ComboBox.AccessibleName = null;
            digin5ComboBox.AllowReserved = false;
            resources.ApplyResources(digin5ComboBox, "digin5ComboBox");
            digin5ComboBox.BackgroundImage = null;
            digin5ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin5ComboBox.Font = null;
            digin5ComboBox.HideReserved = true;
            digin5ComboBox.KeepFocusWhenInvalid = false;
            digin5ComboBox.Name = "digin5ComboBox";
            digin5ComboBox.ParameterNumber = 365;
            digin5ComboBox.PortNumber = 0;
            digin5ComboBox.SelectedEnum = -1;
            // 
            // digin6ComboBox
            // 
            digin6ComboBox.AccessibleDescription = null;
            digin6ComboBox.AccessibleName = null;
            digin6ComboBox.AllowReserved = false;
            resources.ApplyResources(digin6ComboBox, "digin6ComboBox");
            digin6ComboBox.BackgroundImage = null;
            digin6ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            digin6ComboBox.Font = null;
            digin6ComboBox.HideReserved = true;
            digin6ComboBox.KeepFocusWhenInvalid = false;
            digin6ComboBox.Name = "digin6ComboBox";
            digin6ComboBox.ParameterNumber = 366;
            digin6ComboBox.PortNumber = 0;
            digin6ComboBox.SelectedEnum = -1;
            // 
            // TerminalBlock
            // 
            TerminalBlock.AccessibleDescription = null;
            TerminalBlock.AccessibleName = null;
            resources.ApplyResources(TerminalBlock, "TerminalBlock");
            TerminalBlock.BackgroundImage = null;
            TerminalBlock.Font = null;
            TerminalBlock.ImageLocation = null;
            TerminalBlock.Name = "TerminalBlock";
            TerminalBlock.TabStop = false;
            // 
            // Label11
            // 
            Label11.AccessibleDescription = null;
            Label11.AccessibleName = null;
            resources.ApplyResources(Label11, "Label11");
            Label11.Font = null;
            Label11.Name = "Label11";
            // 
            // Label12
            // 
            Label12.AccessibleDescription = null;
            Label12.AccessibleName = null;
            resources.ApplyResources(Label12, "Label12");
            Label12.Font = null;
            Label12.Name = "Label12";
            // 
            // Label13
            // 
            Label13.AccessibleDescription = null;
            Label13.AccessibleName = null;
            resources.ApplyResources(Label13, "Label13");
            Label13.Font = null;
            Label13.Name = "Label13";
            // 
            // line1
            // 
            line1.AccessibleDescription = null;
            line1.AccessibleName = null;
            resources.ApplyResources(line1, "line1");
            line1.BackgroundImage = null;
            line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line1.Font = null;
            line1.ImageLocation = null;
            line1.Name = "line1";
            line1.TabStop = false;
            // 
            // diginnum1
            // 
            diginnum1.AccessibleDescription = null;
            diginnum1.AccessibleName = null;
            resources.ApplyResources(diginnum1, "diginnum1");
            diginnum1.Name = "diginnum1";
            // 
            // line2
            // 
            line2.AccessibleDescription = null;
            line2.AccessibleName = null;
            resources.ApplyResources(line2, "line2");
            line2.BackgroundImage = null;
            line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line2.Font = null;
            line2.ImageLocation = null;
            line2.Name = "line2";
            line2.TabStop = false;
            // 
            // diginnum2
            // 
            diginnum2.AccessibleDescription = null;
            diginnum2.AccessibleName = null;
            resources.ApplyResources(diginnum2, "diginnum2");
            diginnum2.Name = "diginnum2";
            // 
            // line3
            // 
            line3.AccessibleDescription = null;
            line3.AccessibleName = null;
            resources.ApplyResources(line3, "line3");
            line3.BackgroundImage = null;
            line3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line3.Font = null;
            line3.ImageLocation = null;
            line3.Name = "line3";
            line3.TabStop = false;
            // 
            // diginnum3
            // 
            diginnum3.AccessibleDescription = null;
            diginnum3.AccessibleName = null;
            resources.ApplyResources(diginnum3, "diginnum3");
            diginnum3.Name = "diginnum3";
            // 
            // line4
            // 
            line4.AccessibleDescription = null;
            line4.AccessibleName = null;
            resources.ApplyResources(line4, "line4");
            line4.BackgroundImage = null;
            line4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line4.Font = null;
            line4.ImageLocation = null;
            line4.Name = "line4";
            line4.TabStop = false;
            // 
            // diginnum4
            // 
            diginnum4.AccessibleDescription = null;
            diginnum4.AccessibleName = null;
            resources.ApplyResources(diginnum4, "diginnum4");
            diginnum4.Name = "diginnum4";
            // 
            // line5
            // 
            line5.AccessibleDescription = null;
            line5.AccessibleName = null;
            resources.ApplyResources(line5, "line5");
            line5.BackgroundImage = null;
            line5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line5.Font = null;
            line5.ImageLocation = null;
            line5.Name = "line5";
            line5.TabStop = false;
            // 
            // diginnum5
            // 
            diginnum5.AccessibleDescription = null;
            diginnum5.AccessibleName = null;
            resources.ApplyResources(diginnum5, "diginnum5");
            diginnum5.Name = "diginnum5";
            // 
            // line9
            // 
            line9.AccessibleDescription = null;
            line9.AccessibleName = null;
            resources.ApplyResources(line9, "line9");
            line9.BackgroundImage = null;
            line9.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line9.Font = null;
            line9.ImageLocation = null;
            line9.Name = "line9";
            line9.TabStop = false;
            // 
            // diginnum9
            // 
            diginnum9.AccessibleDescription = null;
            diginnum9.AccessibleName = null;
            resources.ApplyResources(diginnum9, "diginnum9");
            diginnum9.Name = "diginnum9";
            // 
            // line8
            // 
            line8.AccessibleDescription = null;
            line8.AccessibleName = null;
            resources.ApplyResources(line8, "line8");
            line8.BackgroundImage = null;
            line8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line8.Font = null;
            line8.ImageLocation = null;
            line8.Name = "line8";
            line8.TabStop = false;
            // 
            // diginnum8
            // 
            diginnum8.AccessibleDescription = null;
            diginnum8.AccessibleName = null;
            resources.ApplyResources(diginnum8, "diginnum8");
            diginnum8.Name = "diginnum8";
            // 
            // line7
            // 
            line7.AccessibleDescription = null;
            line7.AccessibleName = null;
            resources.ApplyResources(line7, "line7");
            line7.BackgroundImage = null;
            line7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line7.Font = null;
            line7.ImageLocation = null;
            line7.Name = "line7";
            line7.TabStop = false;
            // 
            // diginnum7
            // 
            diginnum7.AccessibleDescription = null;
            diginnum7.AccessibleName = null;
            resources.ApplyResources(diginnum7, "diginnum7");
            diginnum7.Name = "diginnum7";
            // 
            // line6
            // 
            line6.AccessibleDescription = null;
            line6.AccessibleName = null;
            resources.ApplyResources(line6, "line6");
            line6.BackgroundImage = null;
            line6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            line6.Font = null;
            line6.ImageLocation = null;
            line6.Name = "line6";
            line6.TabStop = false;
            // 
            // diginnum6
            // 
            diginnum6.AccessibleDescription = null;
            diginnum6.AccessibleName = null;
            resources.ApplyResources(diginnum6, "diginnum6");
            diginnum6.Name = "diginnum6";
            // 
            // rev2wire
            // 
            rev2wire.AccessibleDescription = null;
            rev2wire.AccessibleName = null;
            resources.ApplyResources(rev2wire, "rev2wire");
            rev2wire.BackgroundImage = null;
            rev2wire.Font = null;
            rev2wire.ForeColor = System.Drawing.SystemColors.Control;
            rev2wire.Name = "rev2wire";
            // 
            // nonrev2wire
            // 
            nonrev2wire.AccessibleDescription = null;
            nonrev2wire.AccessibleName = null;
            resources.ApplyResources(nonrev2wire, "nonrev2wire");
            nonrev2wire.BackgroundImage = null;
            nonrev2wire.Font = null;
            nonrev2wire.ForeColor = System.Drawing.SystemColors.Control;
            nonrev2wire.Name = "nonrev2wire";
            // 
            // nonrev3wire
            // 
            nonrev3wire.AccessibleDescription = null;
            nonrev3wire.AccessibleName = null;
            resources.ApplyResources(nonrev3wire, "nonrev3wire");
            nonrev3wire.BackgroundImage = null;
            nonrev3wire.Font = null;
            nonrev3wire.ForeColor = System.Drawing.SystemColors.Control;
            nonrev3wire.Name = "nonrev3wire";
            // 
            // rev3wire
            // 
            rev3wire.AccessibleDescription = null;
            rev3wire.AccessibleName = null;
            resources.ApplyResources(rev3wire, "rev3wire");
            rev3wire.BackgroundImage = null;
            rev3wire.Cursor = System.Windows.Forms.Cursors.Arrow;
            rev3wire.Font = null;
            rev3wire.ForeColor = System.Drawing.SystemColors.Control;
            rev3wire.Name = "rev3wire";
            // 
            // Label1
            // 
            Label1.AccessibleDescription = null;
            Label1.AccessibleName = null;
            resources.ApplyResources(Label1, "Label1");
            Label1.Font = null;
            Label1.Name = "Label1";
            // 
            // preset1TextBox
            // 
            preset1TextBox.AccessibleDescription = null;
            preset1TextBox.AccessibleName = null;
            resources.ApplyResources(preset1TextBox, "preset1TextBox");
            preset1TextBox.BackgroundImage = null;
            preset1TextBox.Font = null;
            preset1TextBox.KeepFocusWhenInvalid = false;
            preset1TextBox.Name = "preset1TextBox";
            preset1TextBox.OverrideParameterBounds = false;
            preset1TextBox.ParameterNumber = 101;
            preset1TextBox.PortNumber = 0;
            preset1TextBox.UserEngMaxValue = "0";
            preset1TextBox.UserEngMinValue = "0";
            preset1TextBox.UserInternalMaxValue = 0;
            preset1TextBox.UserInternalMinValue = 0;
            // 
            // Label2
            // 
            Label2.AccessibleDescription = null;
            Label2.AccessibleName = null;
            resources.ApplyResources(Label2, "Label2");
            Label2.Font = null;
            Label2.Name = "Label2";
            // 
            // GroupBox2
            // 
            GroupBox2.AccessibleDescription = null;
            GroupBox2.AccessibleName = null;
            resources.ApplyResources(GroupBox2, "GroupBox2");
            GroupBox2.BackgroundImage = null;
            GroupBox2.Controls.Add(GroupBox1);
            GroupBox2.Font = null;
            GroupBox2.Name = "GroupBox2";
            GroupBox2.TabStop = false;
            // 
            // GroupBox1
            // 
            GroupBox1.AccessibleDescription = null;
            GroupBox1.AccessibleName = null;
            resources.ApplyResources(GroupBox1, "GroupBox1");
            GroupBox1.BackgroundImage = null;
            GroupBox1.Font = null;
            GroupBox1.Name = "GroupBox1";
            GroupBox1.TabStop = false;
            // 
            // preset1Label
            // 
            preset1Label.AccessibleDescription = null;
            preset1Label.AccessibleName = null;
            resources.ApplyResources(preset1Label, "preset1Label");
            preset1Label.Font = null;
            preset1Label.Name = "preset1Label";
            // 
            // preset1Label2
            // 
            preset1Label2.AccessibleDescription = null;
            preset1Label2.AccessibleName = null;
            resources.ApplyResources(preset1Label2, "preset1Label2");
            preset1Label2.Font = null;
            preset1Label2.Name = "preset1Label2";
            // 
            // preset2Label2
            // 
            preset2Label2.AccessibleDescription = null;
            preset2Label2.AccessibleName = null;
            resources.ApplyResources(preset2Label2, "preset2Label2");
            preset2Label2.Font = null;
            preset2Label2.Name = "preset2Label2";
            // 
            // preset2Label
            // 
            preset2Label.AccessibleDescription = null;
            preset2Label.AccessibleName = null;
            resources.ApplyResources(preset2Label, "preset2Label");
            preset2Label.Font = null;
            preset2Label.Name = "preset2Label";
            // 
            // preset2TextBox
            // 
            preset2TextBox.AccessibleDescription = null;
            preset2TextBox.AccessibleName = null;
            resources.ApplyResources(preset2TextBox, "preset2TextBox");
            preset2TextBox.BackgroundImage = null;
            preset2TextBox.Font = null;
            preset2TextBox.KeepFocusWhenInvalid = false;
            preset2TextBox.Name = "preset2TextBox";
            preset2TextBox.OverrideParameterBounds = false;
            preset2TextBox.ParameterNumber = 102;
            preset2TextBox.PortNumber = 0;
            preset2TextBox.UserEngMaxValue = "0";
            preset2TextBox.UserEngMinValue = "0";
            preset2TextBox.UserInternalMaxValue = 0;
            preset2TextBox.UserInternalMinValue = 0;
            // 
            // preset3Label2
            // 
            preset3Label2.AccessibleDescription = null;
            preset3Label2.AccessibleName = null;
            resources.ApplyResources(preset3Label2, "preset3Label2");
            preset3Label2.Font = null;
            preset3Label2.Name = "preset3Label2";
            // 
            // preset3Label
            // 
            preset3Label.AccessibleDescription = null;
            preset3Label.AccessibleName = null;
            resources.ApplyResources(preset3Label, "preset3Label");
            preset3Label.Font = null;
            preset3Label.Name = "preset3Label";
            // 
            // preset3TextBox
            // 
            preset3TextBox.AccessibleDescription = null;
            preset3TextBox.AccessibleName = null;
            resources.ApplyResources(preset3TextBox, "preset3TextBox");
            preset3TextBox.BackgroundImage = null;
            preset3TextBox.Font = null;
            preset3TextBox.KeepFocusWhenInvalid = false;
            preset3TextBox.Name = "preset3TextBox";
            preset3TextBox.OverrideParameterBounds = false;
            preset3TextBox.ParameterNumber = 103;
            preset3TextBox.PortNumber = 0;
            preset3TextBox.UserEngMaxValue = "0";
            preset3TextBox.UserEngMinValue = "0";
            preset3TextBox.UserInternalMaxValue = 0;
            preset3TextBox.UserInternalMinValue = 0;
            // 
            // preset4Label2
            // 
            preset4Label2.AccessibleDescription = null;
            preset4Label2.AccessibleName = null;
            resources.ApplyResources(preset4Label2, "preset4Label2");
            preset4Label2.Font = null;
            preset4Label2.Name = "preset4Label2";
            // 
            // preset4Label
            // 
            preset4Label.AccessibleDescription = null;
            preset4Label.AccessibleName = null;
            resources.ApplyResources(preset4Label, "preset4Label");
            preset4Label.Font = null;
            preset4Label.Name = "preset4Label";
            // 
            // preset4TextBox
            // 
            preset4TextBox.AccessibleDescription = null;
            preset4TextBox.AccessibleName = null;
            resources.ApplyResources(preset4TextBox, "preset4TextBox");
            preset4TextBox.BackgroundImage = null;
            preset4TextBox.Font = null;
            preset4TextBox.KeepFocusWhenInvalid = false;
            preset4TextBox.Name = "preset4TextBox";
            preset4TextBox.OverrideParameterBounds = false;
            preset4TextBox.ParameterNumber = 104;
            preset4TextBox.PortNumber = 0;
            preset4TextBox.UserEngMaxValue = "0";
            preset4TextBox.UserEngMinValue = "0";
            preset4TextBox.UserInternalMaxValue = 0;
            preset4TextBox.UserInternalMinValue = 0;
            // 
            // preset7Label2
            // 
            preset7Label2.AccessibleDescription = null;
            preset7Label2.AccessibleName = null;
            resources.ApplyResources(preset7Label2, "preset7Label2");
            preset7Label2.Font = null;
            preset7Label2.Name = "preset7Label2";
            // 
            // preset7Label
            // 
            preset7Label.AccessibleDescription = null;
            preset7Label.AccessibleName = null;
            resources.ApplyResources(preset7Label, "preset7Label");
            preset7Label.Font = null;
            preset7Label.Name = "preset7Label";
            // 
            // preset7TextBox
            // 
            preset7TextBox.AccessibleDescription = null;
            preset7TextBox.AccessibleName = null;
            resources.ApplyResources(preset7TextBox, "preset7TextBox");
            preset7TextBox.BackgroundImage = null;
            preset7TextBox.Font = null;
            preset7TextBox.KeepFocusWhenInvalid = false;
            preset7TextBox.Name = "preset7TextBox";
            preset7TextBox.OverrideParameterBounds = false;
            preset7TextBox.ParameterNumber = 107;
            preset7TextBox.PortNumber = 0;
            preset7TextBox.UserEngMaxValue = "0";
            preset7TextBox.UserEngMinValue = "0";
            preset7TextBox.UserInternalMaxValue = 0;
            preset7TextBox.UserInternalMinValue = 0;
            // 
            // preset6Label2
            // 
            preset6Label2.AccessibleDescription = null;
            preset6Label2.AccessibleName = null;
            resources.ApplyResources(preset6Label2, "preset6Label2");
            preset6Label2.Font = null;
            preset6Label2.Name = "preset6Label2";
            // 
            // preset6Label
            // 
            preset6Label.AccessibleDescription = null;
            preset6Label.AccessibleName = null;
            resources.ApplyResources(preset6Label, "preset6Label");
            preset6Label.Font = null;
            preset6Label.Name = "preset6Label";
            // 
            // preset6TextBox
            // 
            preset6TextBox.AccessibleDescription = null;
            preset6TextBox.AccessibleName = null;
            resources.ApplyResources(preset6TextBox, "preset6TextBox");
            preset6TextBox.BackgroundImage = null;
            preset6TextBox.Font = null;
            preset6TextBox.KeepFocusWhenInvalid = false;
            preset6TextBox.Name = "preset6TextBox";
            preset6TextBox.OverrideParameterBounds = false;
            preset6TextBox.ParameterNumber = 106;
            preset6TextBox.PortNumber = 0;
            preset6TextBox.UserEngMaxValue = "0";
            preset6TextBox.UserEngMinValue = "0";
            preset6TextBox.UserInternalMaxValue = 0;
            preset6TextBox.UserInternalMinValue = 0;
            // 
            // preset5Label2
            // 
            preset5Label2.AccessibleDescription = null;
            preset5Label2.AccessibleName = null;
            resources.ApplyResources(preset5Label2, "preset5Label2");
            preset5Label2.Font = null;
            preset5Label2.Name = "preset5Label2";
            // 
            // preset5Label
            // 
            preset5Label.AccessibleDescription = null;
            preset5Label.AccessibleName = null;
            resources.ApplyResources(preset5Label, "preset5Label");
            preset5Label.Font = null;
            preset5Label.Name = "preset5Label";
            // 
            // preset5TextBox
            // 
            preset5TextBox.AccessibleDescription = null;
            preset5TextBox.AccessibleName = null;
            resources.ApplyResources(preset5TextBox, "preset5TextBox");
            preset5TextBox.BackgroundImage = null;
            preset5TextBox.Font = null;
            preset5TextBox.KeepFocusWhenInvalid = false;
            preset5TextBox.Name = "preset5TextBox";
            preset5TextBox.OverrideParameterBounds = false;
            preset5TextBox.ParameterNumber = 105;
            preset5TextBox.PortNumber = 0;
            preset5TextBox.UserEngMaxValue = "0";
            preset5TextBox.UserEngMinValue = "0";
            preset5TextBox.UserInternalMaxValue = 0;
            preset5TextBox.UserInternalMinValue = 0;
            // 
            // GroupBox3
            // 
            GroupBox3.AccessibleDescription = null;
            GroupBox3.AccessibleName = null;
            resources.ApplyResources(GroupBox3, "GroupBox3");
            GroupBox3.BackgroundImage = null;
            GroupBox3.Font = null;
            GroupBox3.Name = "GroupBox3";
            GroupBox3.TabStop = false;
            // 
            // DigIn1Indicator
            // 
            DigIn1Indicator.AccessibleDescription = null;
            DigIn1Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn1Indicator, "DigIn1Indicator");
            DigIn1Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn1Indicator.BackgroundImage = null;
            DigIn1Indicator.Font = null;
            DigIn1Indicator.ImageLocation = null;
            DigIn1Indicator.Name = "DigIn1Indicator";
            DigIn1Indicator.TabStop = false;
            // 
            // DigIn2Indicator
            // 
            DigIn2Indicator.AccessibleDescription = null;
            DigIn2Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn2Indicator, "DigIn2Indicator");
            DigIn2Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn2Indicator.BackgroundImage = null;
            DigIn2Indicator.Font = null;
            DigIn2Indicator.ImageLocation = null;
            DigIn2Indicator.Name = "DigIn2Indicator";
            DigIn2Indicator.TabStop = false;
            // 
            // DigIn3Indicator
            // 
            DigIn3Indicator.AccessibleDescription = null;
            DigIn3Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn3Indicator, "DigIn3Indicator");
            DigIn3Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn3Indicator.BackgroundImage = null;
            DigIn3Indicator.Font = null;
            DigIn3Indicator.ImageLocation = null;
            DigIn3Indicator.Name = "DigIn3Indicator";
            DigIn3Indicator.TabStop = false;
            // 
            // DigIn4Indicator
            // 
            DigIn4Indicator.AccessibleDescription = null;
            DigIn4Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn4Indicator, "DigIn4Indicator");
            DigIn4Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn4Indicator.BackgroundImage = null;
            DigIn4Indicator.Font = null;
            DigIn4Indicator.ImageLocation = null;
            DigIn4Indicator.Name = "DigIn4Indicator";
            DigIn4Indicator.TabStop = false;
            // 
            // DigIn5Indicator
            // 
            DigIn5Indicator.AccessibleDescription = null;
            DigIn5Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn5Indicator, "DigIn5Indicator");
            DigIn5Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn5Indicator.BackgroundImage = null;
            DigIn5Indicator.Font = null;
            DigIn5Indicator.ImageLocation = null;
            DigIn5Indicator.Name = "DigIn5Indicator";
            DigIn5Indicator.TabStop = false;
            // 
            // DigIn6Indicator
            // 
            DigIn6Indicator.AccessibleDescription = null;
            DigIn6Indicator.AccessibleName = null;
            resources.ApplyResources(DigIn6Indicator, "DigIn6Indicator");
            DigIn6Indicator.BackColor = System.Drawing.Color.Silver;
            DigIn6Indicator.BackgroundImage = null;
            DigIn6Indicator.Font = null;
            DigIn6Indicator.ImageLocation = null;
            DigIn6Indicator.Name = "DigIn6Indicator";
            DigIn6Indicator.TabStop = false;
            // 
            // PF70_PF70EC_DigitalIn_Page
            // 
            AccessibleDescription = null;
            AccessibleName = null;
            resources.ApplyResources(this, "$this");
            BackgroundImage = null;
            Controls.Add(DigIn6Indicator);
            Controls.Add(DigIn5Indicator);
            Controls.Add(DigIn4Indicator);
            Controls.Add(DigIn3Indicator);
            Controls.Add(DigIn2Indicator);
            Controls.Add(DigIn1Indicator);
            Controls.Add(preset7Label2);
            Controls.Add(preset7Label);
            Controls.Add(preset7TextBox);
            Controls.Add(preset6Label2);
            Controls.Add(preset6Label);
            Controls.Add(preset6TextBox);
            Controls.Add(preset5Label2);
            Controls.Add(preset5Label);
            Controls.Add(preset5TextBox);
            Controls.Add(preset4Label2);
            Controls.Add(preset4Label);
            Controls.Add(preset4TextBox);
            Controls.Add(preset3Label2);
            Controls.Add(preset3Label);
            Controls.Add(preset3TextBox);
            Controls.Add(preset2Label2);
            Controls.Add(preset2Label);
            Controls.Add(preset2TextBox);
            Controls.Add(preset1Label2);
            Controls.Add(preset1Label);
            Controls.Add(Label2);
            Controls.Add(preset1TextBox);
            Controls.Add(Label1);
            Controls.Add(rev3wire);
            Controls.Add(nonrev3wire);
            Controls.Add(nonrev2wire);
            Controls.Add(rev2wire);
            Controls.Add(line6);
            Controls.Add(line7);
            Controls.Add(line8);
            Controls.Add(line9);
            Controls.Add(line5);
            Controls.Add(line4);
            Controls.Add(line3);
            Controls.Add(line2);
            Controls.Add(line1);
            Controls.Add(Label13);
            Controls.Add(Label12);
            Controls.Add(Label11);
            Controls.Add(digin6ComboBox);
            Controls.Add(digin5ComboBox);
            Controls.Add(digin4ComboBox);
            Controls.Add(digin3ComboBox);
            Controls.Add(digin2ComboBox);
            Controls.Add(digin1ComboBox);
            Controls.Add(digin6Label);
            Controls.Add(digin5Label);
            Controls.Add(digin4Label);
            Controls.Add(digin3Label);
            Controls.Add(digin2Label);
            Controls.Add(digin1Label);
            Controls.Add(titleLabel);
            Controls.Add(diginnum6);
            Controls.Add(diginnum7);
            Controls.Add(diginnum8);
            Controls.Add(diginnum9);
            Controls.Add(diginnum5);
            Controls.Add(diginnum4);
            Controls.Add(diginnum3);
            Controls.Add(diginnum2);
            Controls.Add(diginnum1);
            Controls.Add(TerminalBlock);
            Controls.Add(GroupBox2);
            Controls.Add(GroupBox3);
            Font = null;
            Name = "PF70_PF70EC_DigitalIn_Page";
            ((System.ComponentModel.ISupportInitialize)TerminalBlock).EndInit();
            ((System.ComponentModel.ISupportInitialize)line1).EndInit();
            ((System.ComponentModel.ISupportInitialize)line2).EndInit();
            ((System.ComponentModel.ISupportInitialize)line3).EndInit();
            ((System.ComponentModel.ISupportInitialize)line4).EndInit();
            ((System.ComponentModel.ISupportInitialize)line5).EndInit();
            ((System.ComponentModel.ISupportInitialize)line9).EndInit();
            ((System.ComponentModel.ISupportInitialize)line8).EndInit();
            ((System.ComponentModel.ISupportInitialize)line7).EndInit();
            ((System.ComponentModel.ISupportInitialize)line6).EndInit();
            GroupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)DigIn1Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn2Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn3Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn4Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn5Indicator).EndInit();
            ((System.ComponentModel.ISupportInitialize)DigIn6Indicator).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
    }
}
