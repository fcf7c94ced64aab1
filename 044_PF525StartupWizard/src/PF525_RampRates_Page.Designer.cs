using System;
using ZenmeTro;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
namespace PF525StartupWizard
{
    public partial class PF525_RampRates_Page : RADrvWizardControls.WizardPage
    {

        // UserControl overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        private System.ComponentModel.IContainer components;

        // NOTE: The following procedure is required by the Windows Form Designer
        // It can be modified using the Windows Form Designer.  
        // Do not modify it using the code editor.
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_RampRates_Page));
            this.maxfreqLabel2 = new System.Windows.Forms.Label();
            this.deceltime2Label = new System.Windows.Forms.Label();
            this.deceltime1Label = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.deceltime2TextBox = new System.Windows.Forms.TextBox();
            this.Label3 = new System.Windows.Forms.Label();
            this.acceltime2TextBox = new System.Windows.Forms.TextBox();
            this.acceltime2Label = new System.Windows.Forms.Label();
            this.acceltime1Label = new System.Windows.Forms.Label();
            this.scurveLabel2 = new System.Windows.Forms.Label();
            this.scurveTextBox = new RADrvWizardControls.ParameterTextBox();
            this.scurveLabel = new System.Windows.Forms.Label();
            this.minfreqLabel2 = new System.Windows.Forms.Label();
            this.minfreqTextBox = new RADrvWizardControls.ParameterTextBox();
            this.maxfreqTextBox = new RADrvWizardControls.ParameterTextBox();
            this.minfreqLabel = new System.Windows.Forms.Label();
            this.maxfreqLabel = new System.Windows.Forms.Label();
            this.acceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1Label2 = new System.Windows.Forms.Label();
            this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.deceltimeLabel = new System.Windows.Forms.Label();
            this.acceltimeLabel = new System.Windows.Forms.Label();
            this.titleLabel = new System.Windows.Forms.Label();
            this.rampPicture = new System.Windows.Forms.PictureBox();
            this.srampPicture = new System.Windows.Forms.PictureBox();
            this.revoperationCheckBox = new System.Windows.Forms.CheckBox();
            ((System.ComponentModel.ISupportInitialize)this.rampPicture).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.srampPicture).BeginInit();
            this.SuspendLayout();
            // 
            // maxfreqLabel2
            // 
            resources.ApplyResources(this.maxfreqLabel2, "maxfreqLabel2");
            this.maxfreqLabel2.Name = "maxfreqLabel2";
            // 
            // deceltime2Label
            // 
            this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
            this.deceltime2Label.Name = "deceltime2Label";
            // 
            // deceltime1Label
            // 
            this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
            resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
            this.deceltime1Label.Name = "deceltime1Label";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // deceltime2TextBox
            // 
            resources.ApplyResources(this.deceltime2TextBox, "deceltime2TextBox");
            this.deceltime2TextBox.Name = "deceltime2TextBox";
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // acceltime2TextBox
            // 
            resources.ApplyResources(this.acceltime2TextBox, "acceltime2TextBox");
            this.acceltime2TextBox.Name = "acceltime2TextBox";
            // 
            // acceltime2Label
            // 
            this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
            this.acceltime2Label.Name = "acceltime2Label";
            // 
            // acceltime1Label
            // 
            this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
            this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
            resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
            this.acceltime1Label.Name = "acceltime1Label";
            // 
            // scurveLabel2
            // 
            resources.ApplyResources(this.scurveLabel2, "scurveLabel2");
            this.scurveLabel2.Name = "scurveLabel2";
            // 
            // scurveTextBox
            // 
            this.scurveTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.scurveTextBox, "scurveTextBox");
            this.scurveTextBox.Name = "scurveTextBox";
            this.scurveTextBox.OverrideParameterBounds = false;
            this.scurveTextBox.ParameterID = new ParameterID(0, 439, ParameterType.RealParameter);
            this.scurveTextBox.ParameterNumber = 439;
            this.scurveTextBox.PortNumber = 0;
            this.scurveTextBox.UserEngMaxValue = "0";
            this.scurveTextBox.UserEngMinValue = "0";
            this.scurveTextBox.UserInternalMaxValue = 0;
            this.scurveTextBox.UserInternalMinValue = 0;
            // 
            // scurveLabel
            // 
            resources.ApplyResources(this.scurveLabel, "scurveLabel");
            this.scurveLabel.Name = "scurveLabel";
            // 
            // minfreqLabel2
            // 
            resources.ApplyResources(this.minfreqLabel2, "minfreqLabel2");
            this.minfreqLabel2.Name = "minfreqLabel2";
            // 
            // minfreqTextBox
            // 
            this.minfreqTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.minfreqTextBox, "minfreqTextBox");
            this.minfreqTextBox.Name = "minfreqTextBox";
            this.minfreqTextBox.OverrideParameterBounds = false;
            this.minfreqTextBox.ParameterID = new ParameterID(0, 43, ParameterType.RealParameter);
            this.minfreqTextBox.ParameterNumber = 43;
            this.minfreqTextBox.PortNumber = 0;
            this.minfreqTextBox.UserEngMaxValue = "0";
            this.minfreqTextBox.UserEngMinValue = "0";
            this.minfreqTextBox.UserInternalMaxValue = 0;
            this.minfreqTextBox.UserInternalMinValue = 0;
            // 
            // maxfreqTextBox
            // 
            this.maxfreqTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.maxfreqTextBox, "maxfreqTextBox");
            this.maxfreqTextBox.Name = "maxfreqTextBox";
            this.maxfreqTextBox.OverrideParameterBounds = false;
            this.maxfreqTextBox.ParameterID = new ParameterID(0, 44, ParameterType.RealParameter);
            this.maxfreqTextBox.ParameterNumber = 44;
            this.maxfreqTextBox.PortNumber = 0;
            this.maxfreqTextBox.UserEngMaxValue = "0";
            this.maxfreqTextBox.UserEngMinValue = "0";
            this.maxfreqTextBox.UserInternalMaxValue = 0;
            this.maxfreqTextBox.UserInternalMinValue = 0;
            // 
            // minfreqLabel
            // 
            resources.ApplyResources(this.minfreqLabel, "minfreqLabel");
            this.minfreqLabel.Name = "minfreqLabel";
            // 
            // maxfreqLabel
            // 
            resources.ApplyResources(this.maxfreqLabel, "maxfreqLabel");
            this.maxfreqLabel.ForeColor = System.Drawing.Color.MediumBlue;
            this.maxfreqLabel.Name = "maxfreqLabel";
            // 
            // acceltime1Label2
            // 
            resources.ApplyResources(this.acceltime1Label2, "acceltime1Label2");
            this.acceltime1Label2.Name = "acceltime1Label2";
            // 
            // deceltime1Label2
            // 
            resources.ApplyResources(this.deceltime1Label2, "deceltime1Label2");
            this.deceltime1Label2.Name = "deceltime1Label2";
            // 
            // deceltime1TextBox
            // 
            this.deceltime1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
            this.deceltime1TextBox.Name = "deceltime1TextBox";
            this.deceltime1TextBox.OverrideParameterBounds = false;
            this.deceltime1TextBox.ParameterID = new ParameterID(0, 42, ParameterType.RealParameter);
            this.deceltime1TextBox.ParameterNumber = 42;
            this.deceltime1TextBox.PortNumber = 0;
            this.deceltime1TextBox.UserEngMaxValue = "0";
            this.deceltime1TextBox.UserEngMinValue = "0";
            this.deceltime1TextBox.UserInternalMaxValue = 0;
            this.deceltime1TextBox.UserInternalMinValue = 0;
            // 
            // acceltime1TextBox
            // 
            this.acceltime1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
            this.acceltime1TextBox.Name = "acceltime1TextBox";
            this.acceltime1TextBox.OverrideParameterBounds = false;
            this.acceltime1TextBox.ParameterID = new ParameterID(0, 41, ParameterType.RealParameter);
            this.acceltime1TextBox.ParameterNumber = 41;
            this.acceltime1TextBox.PortNumber = 0;
            this.acceltime1TextBox.UserEngMaxValue = "0";
            this.acceltime1TextBox.UserEngMinValue = "0";
            this.acceltime1TextBox.UserInternalMaxValue = 0;
            this.acceltime1TextBox.UserInternalMinValue = 0;
            // 
            // deceltimeLabel
            // 
            resources.ApplyResources(this.deceltimeLabel, "deceltimeLabel");
            this.deceltimeLabel.BackColor = System.Drawing.Color.Transparent;
            this.deceltimeLabel.ForeColor = System.Drawing.Color.Red;
            this.deceltimeLabel.Name = "deceltimeLabel";
            // 
            // acceltimeLabel
            // 
            resources.ApplyResources(this.acceltimeLabel, "acceltimeLabel");
            this.acceltimeLabel.BackColor = System.Drawing.Color.Transparent;
            this.acceltimeLabel.ForeColor = System.Drawing.Color.Green;
            this.acceltimeLabel.Name = "acceltimeLabel";
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // rampPicture
            // 
            resources.ApplyResources(this.rampPicture, "rampPicture");
            this.rampPicture.Name = "rampPicture";
            this.rampPicture.TabStop = false;
            // 
            // srampPicture
            // 
            resources.ApplyResources(this.srampPicture, "srampPicture");
            this.srampPicture.Name = "srampPicture";
            this.srampPicture.TabStop = false;
            // 
            // revoperationCheckBox
            // 
            resources.ApplyResources(this.revoperationCheckBox, "revoperationCheckBox");
            this.revoperationCheckBox.Name = "revoperationCheckBox";
            this.revoperationCheckBox.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.revoperationCheckBox);
            this.Controls.Add(this.maxfreqLabel2);
            this.Controls.Add(this.deceltime2Label);
            this.Controls.Add(this.deceltime1Label);
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.deceltime2TextBox);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.acceltime2TextBox);
            this.Controls.Add(this.acceltime2Label);
            this.Controls.Add(this.acceltime1Label);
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
            this.Name = "PF525_RampRates_Page";
            ((System.ComponentModel.ISupportInitialize)this.rampPicture).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.srampPicture).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label _maxfreqLabel2;

        protected virtual System.Windows.Forms.Label maxfreqLabel2
        {
            get
            {
                return _maxfreqLabel2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _maxfreqLabel2 = value;
            }
        }

        private System.Windows.Forms.Label _deceltime2Label;

        protected virtual System.Windows.Forms.Label deceltime2Label
        {
            get
            {
                return _deceltime2Label;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _deceltime2Label = value;
            }
        }

        private System.Windows.Forms.Label _deceltime1Label;

        protected virtual System.Windows.Forms.Label deceltime1Label
        {
            get
            {
                return _deceltime1Label;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _deceltime1Label = value;
            }
        }

        private System.Windows.Forms.Label _Label4;

        protected virtual System.Windows.Forms.Label Label4
        {
            get
            {
                return _Label4;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }

        private System.Windows.Forms.TextBox _deceltime2TextBox;

        protected virtual System.Windows.Forms.TextBox deceltime2TextBox
        {
            get
            {
                return _deceltime2TextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = deceltime2TextBox_TextChanged;
                if (_deceltime2TextBox != null)
                {
                    _deceltime2TextBox.TextChanged -= value_TextChanged;
                }

                _deceltime2TextBox = value;
                if (_deceltime2TextBox != null)
                {
                    _deceltime2TextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private System.Windows.Forms.Label _Label3;

        protected virtual System.Windows.Forms.Label Label3
        {
            get
            {
                return _Label3;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }

        private System.Windows.Forms.TextBox _acceltime2TextBox;

        protected virtual System.Windows.Forms.TextBox acceltime2TextBox
        {
            get
            {
                return _acceltime2TextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = acceltime2TextBox_TextChanged;
                if (_acceltime2TextBox != null)
                {
                    _acceltime2TextBox.TextChanged -= value_TextChanged;
                }

                _acceltime2TextBox = value;
                if (_acceltime2TextBox != null)
                {
                    _acceltime2TextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private System.Windows.Forms.Label _acceltime2Label;

        protected virtual System.Windows.Forms.Label acceltime2Label
        {
            get
            {
                return _acceltime2Label;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _acceltime2Label = value;
            }
        }

        private System.Windows.Forms.Label _acceltime1Label;

        protected virtual System.Windows.Forms.Label acceltime1Label
        {
            get
            {
                return _acceltime1Label;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _acceltime1Label = value;
            }
        }

        private System.Windows.Forms.Label _scurveLabel2;

        protected virtual System.Windows.Forms.Label scurveLabel2
        {
            get
            {
                return _scurveLabel2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _scurveLabel2 = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _scurveTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox scurveTextBox
        {
            get
            {
                return _scurveTextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = scurveTextBox_TextChanged;
                if (_scurveTextBox != null)
                {
                    _scurveTextBox.TextChanged -= value_TextChanged;
                }

                _scurveTextBox = value;
                if (_scurveTextBox != null)
                {
                    _scurveTextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private System.Windows.Forms.Label _scurveLabel;

        protected virtual System.Windows.Forms.Label scurveLabel
        {
            get
            {
                return _scurveLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _scurveLabel = value;
            }
        }

        private System.Windows.Forms.Label _minfreqLabel2;

        protected virtual System.Windows.Forms.Label minfreqLabel2
        {
            get
            {
                return _minfreqLabel2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _minfreqLabel2 = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _minfreqTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox minfreqTextBox
        {
            get
            {
                return _minfreqTextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = UnsetInfoDueToTextChanged;
                if (_minfreqTextBox != null)
                {
                    _minfreqTextBox.TextChanged -= value_TextChanged;
                }

                _minfreqTextBox = value;
                if (_minfreqTextBox != null)
                {
                    _minfreqTextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _maxfreqTextBox;

        protected virtual RADrvWizardControls.ParameterTextBox maxfreqTextBox
        {
            get
            {
                return _maxfreqTextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = maxspeedTextBox_TextChanged;
                if (_maxfreqTextBox != null)
                {
                    _maxfreqTextBox.TextChanged -= value_TextChanged;
                }

                _maxfreqTextBox = value;
                if (_maxfreqTextBox != null)
                {
                    _maxfreqTextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private System.Windows.Forms.Label _minfreqLabel;

        protected virtual System.Windows.Forms.Label minfreqLabel
        {
            get
            {
                return _minfreqLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _minfreqLabel = value;
            }
        }

        private System.Windows.Forms.Label _maxfreqLabel;

        protected virtual System.Windows.Forms.Label maxfreqLabel
        {
            get
            {
                return _maxfreqLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _maxfreqLabel = value;
            }
        }

        private System.Windows.Forms.Label _acceltime1Label2;

        protected virtual System.Windows.Forms.Label acceltime1Label2
        {
            get
            {
                return _acceltime1Label2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _acceltime1Label2 = value;
            }
        }

        private System.Windows.Forms.Label _deceltime1Label2;

        protected virtual System.Windows.Forms.Label deceltime1Label2
        {
            get
            {
                return _deceltime1Label2;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _deceltime1Label2 = value;
            }
        }

        private RADrvWizardControls.ParameterTextBox _deceltime1TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox deceltime1TextBox
        {
            get
            {
                return _deceltime1TextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = deceltime1TextBox_TextChanged;
                if (_deceltime1TextBox != null)
                {
                    _deceltime1TextBox.TextChanged -= value_TextChanged;
                }

                _deceltime1TextBox = value;
                if (_deceltime1TextBox != null)
                {
                    _deceltime1TextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private RADrvWizardControls.ParameterTextBox _acceltime1TextBox;

        protected virtual RADrvWizardControls.ParameterTextBox acceltime1TextBox
        {
            get
            {
                return _acceltime1TextBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_TextChanged = acceltime1TextBox_TextChanged;
                if (_acceltime1TextBox != null)
                {
                    _acceltime1TextBox.TextChanged -= value_TextChanged;
                }

                _acceltime1TextBox = value;
                if (_acceltime1TextBox != null)
                {
                    _acceltime1TextBox.TextChanged += value_TextChanged;
                }
            }
        }

        private System.Windows.Forms.Label _deceltimeLabel;

        protected virtual System.Windows.Forms.Label deceltimeLabel
        {
            get
            {
                return _deceltimeLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _deceltimeLabel = value;
            }
        }

        private System.Windows.Forms.Label _acceltimeLabel;

        protected virtual System.Windows.Forms.Label acceltimeLabel
        {
            get
            {
                return _acceltimeLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _acceltimeLabel = value;
            }
        }

        private System.Windows.Forms.Label _titleLabel;

        protected virtual System.Windows.Forms.Label titleLabel
        {
            get
            {
                return _titleLabel;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _titleLabel = value;
            }
        }

        private System.Windows.Forms.PictureBox _rampPicture;

        protected virtual System.Windows.Forms.PictureBox rampPicture
        {
            get
            {
                return _rampPicture;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _rampPicture = value;
            }
        }

        private System.Windows.Forms.PictureBox _srampPicture;

        protected virtual System.Windows.Forms.PictureBox srampPicture
        {
            get
            {
                return _srampPicture;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                _srampPicture = value;
            }
        }

        private System.Windows.Forms.CheckBox _revoperationCheckBox;

        internal virtual System.Windows.Forms.CheckBox revoperationCheckBox
        {
            get
            {
                return _revoperationCheckBox;
            }

            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                EventHandler value_CheckedChanged = revoperationCheckBox_CheckedChanged;
                if (_revoperationCheckBox != null)
                {
                    _revoperationCheckBox.CheckedChanged -= value_CheckedChanged;
                }

                _revoperationCheckBox = value;
                if (_revoperationCheckBox != null)
                {
                    _revoperationCheckBox.CheckedChanged += value_CheckedChanged;
                }
            }
        }
    }
}
