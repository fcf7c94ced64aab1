using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using RADrvWizardControls;
using System.Windows.Forms;
namespace PF700HStartupWizard
{
    public partial class PF700H_MotorData_Page : WizardPage
    {
        private System.ComponentModel.IContainer components;

        //Component overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        public PF700H_MotorData_Page() : base()
        {
            //This call is required by the Windows Form Designer.
            InitializeComponent();
        }
        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        protected virtual ParameterTextBox motornppowerTextBox
        {
            get
            {
                return _motornppowerTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornppowerTextBox = value;
            }
        }

        private ParameterTextBox _motornppowerTextBox;

        protected virtual ParameterTextBox motornpflaTextBox
        {
            get
            {
                return _motornpflaTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = UnsetInfoDueToTextChanged;
                if (_motornpflaTextBox != null)
                {
                    _motornpflaTextBox.TextChanged -= handler;
                }
                _motornpflaTextBox = value;
                if (_motornpflaTextBox != null)
                {
                    _motornpflaTextBox.TextChanged += handler;
                }
            }
        }

        private ParameterTextBox _motornpflaTextBox;

        protected virtual ParameterTextBox motornpvoltsTextBox
        {
            get
            {
                return _motornpvoltsTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = UnsetInfoDueToTextChanged;
                if (_motornpvoltsTextBox != null)
                {
                    _motornpvoltsTextBox.TextChanged -= handler;
                }
                _motornpvoltsTextBox = value;
                if (_motornpvoltsTextBox != null)
                {
                    _motornpvoltsTextBox.TextChanged += handler;
                }
            }
        }

        private ParameterTextBox _motornpvoltsTextBox;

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

        private ParameterTextBox _motornphertzTextBox;

        protected virtual ParameterTextBox motornprpmTextBox
        {
            get
            {
                return _motornprpmTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornprpmTextBox = value;
            }
        }

        private ParameterTextBox _motornprpmTextBox;

        protected virtual ParameterTextBox motorpolesTextBox
        {
            get
            {
                return _motorpolesTextBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motorpolesTextBox = value;
            }
        }

        private ParameterTextBox _motorpolesTextBox;

        protected virtual Label powerunitsLabel
        {
            get
            {
                return _powerunitsLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _powerunitsLabel = value;
            }
        }

        private Label _powerunitsLabel;

        protected virtual Label motornppowerLabel
        {
            get
            {
                return _motornppowerLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornppowerLabel = value;
            }
        }

        private Label _motornppowerLabel;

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

        private Label _motornpflaLabel;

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

        private Label _motornpvoltsLabel;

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

        private Label _motornphertzLabel;

        protected virtual Label motornprpmLabel
        {
            get
            {
                return _motornprpmLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornprpmLabel = value;
            }
        }

        private Label _motornprpmLabel;

        protected virtual Label motorpolesLabel
        {
            get
            {
                return _motorpolesLabel;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motorpolesLabel = value;
            }
        }

        private Label _motorpolesLabel;

        protected virtual Label motornprpmLabel2
        {
            get
            {
                return _motornprpmLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornprpmLabel2 = value;
            }
        }

        private Label _motornprpmLabel2;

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

        private Label _motornpflaLabel2;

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

        private Label _motornpvoltsLabel2;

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

        private Label _motornphertzLabel2;

        protected virtual Label motornppowerLabel2
        {
            get
            {
                return _motornppowerLabel2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _motornppowerLabel2 = value;
            }
        }

        private Label _motornppowerLabel2;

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

        private Label _titleLabel;

        protected virtual ParameterComboBox powerunitsComboBox
        {
            get
            {
                return _powerunitsComboBox;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = powerunitsComboBox_SelectedIndexChanged;
                if (_powerunitsComboBox != null)
                {
                    _powerunitsComboBox.SelectedIndexChanged -= handler;
                }
                _powerunitsComboBox = value;
                if (_powerunitsComboBox != null)
                {
                    _powerunitsComboBox.SelectedIndexChanged += handler;
                }
            }
        }

        private ParameterComboBox _powerunitsComboBox;

        protected virtual ComboBox powerunitsComboBox2
        {
            get
            {
                return _powerunitsComboBox2;
            }

            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = powerunitsComboBox2_SelectedIndexChanged;
                if (_powerunitsComboBox2 != null)
                {
                    _powerunitsComboBox2.SelectedIndexChanged -= handler;
                }
                _powerunitsComboBox2 = value;
                if (_powerunitsComboBox2 != null)
                {
                    _powerunitsComboBox2.SelectedIndexChanged += handler;
                }
            }
        }

        private ComboBox _powerunitsComboBox2;
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF700H_MotorData_Page));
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
            this.powerunitsComboBox2 = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // motornppowerTextBox
            // 
            this.motornppowerTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornppowerTextBox, "motornppowerTextBox");
            this.motornppowerTextBox.Name = "motornppowerTextBox";
            this.motornppowerTextBox.OverrideParameterBounds = false;
            this.motornppowerTextBox.ParameterNumber = 45;
            this.motornppowerTextBox.PortNumber = 0;
            this.motornppowerTextBox.UserEngMaxValue = "0";
            this.motornppowerTextBox.UserEngMinValue = "0";
            this.motornppowerTextBox.UserInternalMaxValue = 0;
            this.motornppowerTextBox.UserInternalMinValue = 0;
            // 
            // motornpflaTextBox
            // 
            this.motornpflaTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornpflaTextBox, "motornpflaTextBox");
            this.motornpflaTextBox.Name = "motornpflaTextBox";
            this.motornpflaTextBox.OverrideParameterBounds = false;
            this.motornpflaTextBox.ParameterNumber = 42;
            this.motornpflaTextBox.PortNumber = 0;
            this.motornpflaTextBox.UserEngMaxValue = "0";
            this.motornpflaTextBox.UserEngMinValue = "0";
            this.motornpflaTextBox.UserInternalMaxValue = 0;
            this.motornpflaTextBox.UserInternalMinValue = 0;
            // 
            // motornpvoltsTextBox
            // 
            this.motornpvoltsTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornpvoltsTextBox, "motornpvoltsTextBox");
            this.motornpvoltsTextBox.Name = "motornpvoltsTextBox";
            this.motornpvoltsTextBox.OverrideParameterBounds = false;
            this.motornpvoltsTextBox.ParameterNumber = 41;
            this.motornpvoltsTextBox.PortNumber = 0;
            this.motornpvoltsTextBox.UserEngMaxValue = "0";
            this.motornpvoltsTextBox.UserEngMinValue = "0";
            this.motornpvoltsTextBox.UserInternalMaxValue = 0;
            this.motornpvoltsTextBox.UserInternalMinValue = 0;
            // 
            // motornphertzTextBox
            // 
            this.motornphertzTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornphertzTextBox, "motornphertzTextBox");
            this.motornphertzTextBox.Name = "motornphertzTextBox";
            this.motornphertzTextBox.OverrideParameterBounds = false;
            this.motornphertzTextBox.ParameterNumber = 43;
            this.motornphertzTextBox.PortNumber = 0;
            this.motornphertzTextBox.UserEngMaxValue = "0";
            this.motornphertzTextBox.UserEngMinValue = "0";
            this.motornphertzTextBox.UserInternalMaxValue = 0;
            this.motornphertzTextBox.UserInternalMinValue = 0;
            // 
            // motornprpmTextBox
            // 
            this.motornprpmTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motornprpmTextBox, "motornprpmTextBox");
            this.motornprpmTextBox.Name = "motornprpmTextBox";
            this.motornprpmTextBox.OverrideParameterBounds = false;
            this.motornprpmTextBox.ParameterNumber = 44;
            this.motornprpmTextBox.PortNumber = 0;
            this.motornprpmTextBox.UserEngMaxValue = "0";
            this.motornprpmTextBox.UserEngMinValue = "0";
            this.motornprpmTextBox.UserInternalMaxValue = 0;
            this.motornprpmTextBox.UserInternalMinValue = 0;
            // 
            // motorpolesTextBox
            // 
            this.motorpolesTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.motorpolesTextBox, "motorpolesTextBox");
            this.motorpolesTextBox.Name = "motorpolesTextBox";
            this.motorpolesTextBox.OverrideParameterBounds = false;
            this.motorpolesTextBox.ParameterNumber = 49;
            this.motorpolesTextBox.PortNumber = 0;
            this.motorpolesTextBox.UserEngMaxValue = "0";
            this.motorpolesTextBox.UserEngMinValue = "0";
            this.motorpolesTextBox.UserInternalMaxValue = 0;
            this.motorpolesTextBox.UserInternalMinValue = 0;
            // 
            // powerunitsLabel
            // 
            resources.ApplyResources(this.powerunitsLabel, "powerunitsLabel");
            this.powerunitsLabel.Name = "powerunitsLabel";
            // 
            // motornppowerLabel
            // 
            resources.ApplyResources(this.motornppowerLabel, "motornppowerLabel");
            this.motornppowerLabel.Name = "motornppowerLabel";
            // 
            // motornpflaLabel
            // 
            resources.ApplyResources(this.motornpflaLabel, "motornpflaLabel");
            this.motornpflaLabel.Name = "motornpflaLabel";
            // 
            // motornpvoltsLabel
            // 
            resources.ApplyResources(this.motornpvoltsLabel, "motornpvoltsLabel");
            this.motornpvoltsLabel.Name = "motornpvoltsLabel";
            // 
            // motornphertzLabel
            // 
            resources.ApplyResources(this.motornphertzLabel, "motornphertzLabel");
            this.motornphertzLabel.Name = "motornphertzLabel";
            // 
            // motornprpmLabel
            // 
            resources.ApplyResources(this.motornprpmLabel, "motornprpmLabel");
            this.motornprpmLabel.Name = "motornprpmLabel";
            // 
            // motorpolesLabel
            // 
            resources.ApplyResources(this.motorpolesLabel, "motorpolesLabel");
            this.motorpolesLabel.Name = "motorpolesLabel";
            // 
            // motornprpmLabel2
            // 
            resources.ApplyResources(this.motornprpmLabel2, "motornprpmLabel2");
            this.motornprpmLabel2.Name = "motornprpmLabel2";
            // 
            // motornpflaLabel2
            // 
            resources.ApplyResources(this.motornpflaLabel2, "motornpflaLabel2");
            this.motornpflaLabel2.Name = "motornpflaLabel2";
            // 
            // motornpvoltsLabel2
            // 
            resources.ApplyResources(this.motornpvoltsLabel2, "motornpvoltsLabel2");
            this.motornpvoltsLabel2.Name = "motornpvoltsLabel2";
            // 
            // motornphertzLabel2
            // 
            resources.ApplyResources(this.motornphertzLabel2, "motornphertzLabel2");
            this.motornphertzLabel2.Name = "motornphertzLabel2";
            // 
            // motornppowerLabel2
            // 
            resources.ApplyResources(this.motornppowerLabel2, "motornppowerLabel2");
            this.motornppowerLabel2.Name = "motornppowerLabel2";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // powerunitsComboBox
            // 
            this.powerunitsComboBox.AllowReserved = false;
            this.powerunitsComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.powerunitsComboBox.HideReserved = true;
            this.powerunitsComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.powerunitsComboBox, "powerunitsComboBox");
            this.powerunitsComboBox.Name = "powerunitsComboBox";
            this.powerunitsComboBox.ParameterNumber = 46;
            this.powerunitsComboBox.PortNumber = 0;
            // 
            // powerunitsComboBox2
            // 
            this.powerunitsComboBox2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.powerunitsComboBox2.Items.AddRange(new object[] {
            resources.GetString("powerunitsComboBox2.Items"),
            resources.GetString("powerunitsComboBox2.Items1")});
            resources.ApplyResources(this.powerunitsComboBox2, "powerunitsComboBox2");
            this.powerunitsComboBox2.Name = "powerunitsComboBox2";
            // 
            // PF700H_MotorData_Page
            // 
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
            this.Controls.Add(this.powerunitsComboBox2);
            this.Name = "PF700H_MotorData_Page";
            resources.ApplyResources(this, "$this");
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
