using System;
using System.Diagnostics;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using RADrvWizardControls;
using Microsoft.VisualBasic.CompilerServices;

namespace SafeSpeedMonitorStartupWizard
{

    public class SafeSpeedMonitor_Door_Monitor_Page : RADrvWizardControls.WizardPage
    {

        private const int Param_CascadedConfig = 20;
        private const int Param_SafetyMode = 21;

        private const int Param_DMInput = 58;
        private const int Param_DMOutput = 57;
        private const int Param_PulseDoor = 74;
        private System.ComponentModel.IContainer components;

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.

        private PictureBox _PictureBox1;

        internal virtual PictureBox PictureBox1
        {
            get { return _PictureBox1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox1 = value; }
        }

        private Label _InputLabel;

        internal virtual Label InputLabel
        {
            get { return _InputLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _InputLabel = value; }
        }

        private Label _OutputLabel;

        internal virtual Label OutputLabel
        {
            get { return _OutputLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _OutputLabel = value; }
        }

        private RadioButton _DMInRadioButton_7;

        internal virtual RadioButton DMInRadioButton_7
        {
            get { return _DMInRadioButton_7; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_7_CheckedChanged;
                if (_DMInRadioButton_7 != null)
                {
                    _DMInRadioButton_7.CheckedChanged -= obj;
                }

                _DMInRadioButton_7 = value;
                if (_DMInRadioButton_7 != null)
                {
                    _DMInRadioButton_7.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_6;

        internal virtual RadioButton DMInRadioButton_6
        {
            get { return _DMInRadioButton_6; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_6_CheckedChanged;
                if (_DMInRadioButton_6 != null)
                {
                    _DMInRadioButton_6.CheckedChanged -= obj;
                }

                _DMInRadioButton_6 = value;
                if (_DMInRadioButton_6 != null)
                {
                    _DMInRadioButton_6.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_5;

        internal virtual RadioButton DMInRadioButton_5
        {
            get { return _DMInRadioButton_5; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_5_CheckedChanged;
                if (_DMInRadioButton_5 != null)
                {
                    _DMInRadioButton_5.CheckedChanged -= obj;
                }

                _DMInRadioButton_5 = value;
                if (_DMInRadioButton_5 != null)
                {
                    _DMInRadioButton_5.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_4;

        internal virtual RadioButton DMInRadioButton_4
        {
            get { return _DMInRadioButton_4; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_4_CheckedChanged;
                if (_DMInRadioButton_4 != null)
                {
                    _DMInRadioButton_4.CheckedChanged -= obj;
                }

                _DMInRadioButton_4 = value;
                if (_DMInRadioButton_4 != null)
                {
                    _DMInRadioButton_4.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_3;

        internal virtual RadioButton DMInRadioButton_3
        {
            get { return _DMInRadioButton_3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_3_CheckedChanged;
                if (_DMInRadioButton_3 != null)
                {
                    _DMInRadioButton_3.CheckedChanged -= obj;
                }

                _DMInRadioButton_3 = value;
                if (_DMInRadioButton_3 != null)
                {
                    _DMInRadioButton_3.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_2;

        internal virtual RadioButton DMInRadioButton_2
        {
            get { return _DMInRadioButton_2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_2_CheckedChanged;
                if (_DMInRadioButton_2 != null)
                {
                    _DMInRadioButton_2.CheckedChanged -= obj;
                }

                _DMInRadioButton_2 = value;
                if (_DMInRadioButton_2 != null)
                {
                    _DMInRadioButton_2.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMInRadioButton_1;

        internal virtual RadioButton DMInRadioButton_1
        {
            get { return _DMInRadioButton_1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMInRadioButton_1_CheckedChanged;
                if (_DMInRadioButton_1 != null)
                {
                    _DMInRadioButton_1.CheckedChanged -= obj;
                }

                _DMInRadioButton_1 = value;
                if (_DMInRadioButton_1 != null)
                {
                    _DMInRadioButton_1.CheckedChanged += obj;
                }
            }
        }

        private Panel _Panel1;

        internal virtual Panel Panel1
        {
            get { return _Panel1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Panel1 = value; }
        }

        private Panel _Panel2;

        internal virtual Panel Panel2
        {
            get { return _Panel2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Panel2 = value; }
        }

        private RadioButton _DMOutRadioButton_3;

        internal virtual RadioButton DMOutRadioButton_3
        {
            get { return _DMOutRadioButton_3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMOutRadioButton_3_CheckedChanged;
                if (_DMOutRadioButton_3 != null)
                {
                    _DMOutRadioButton_3.CheckedChanged -= obj;
                }

                _DMOutRadioButton_3 = value;
                if (_DMOutRadioButton_3 != null)
                {
                    _DMOutRadioButton_3.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMOutRadioButton_2;

        internal virtual RadioButton DMOutRadioButton_2
        {
            get { return _DMOutRadioButton_2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMOutRadioButton_2_CheckedChanged;
                if (_DMOutRadioButton_2 != null)
                {
                    _DMOutRadioButton_2.CheckedChanged -= obj;
                }

                _DMOutRadioButton_2 = value;
                if (_DMOutRadioButton_2 != null)
                {
                    _DMOutRadioButton_2.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _DMOutRadioButton_1;

        internal virtual RadioButton DMOutRadioButton_1
        {
            get { return _DMOutRadioButton_1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = DMOutRadioButton_1_CheckedChanged;
                if (_DMOutRadioButton_1 != null)
                {
                    _DMOutRadioButton_1.CheckedChanged -= obj;
                }

                _DMOutRadioButton_1 = value;
                if (_DMOutRadioButton_1 != null)
                {
                    _DMOutRadioButton_1.CheckedChanged += obj;
                }
            }
        }

        private Label _Label1;
        internal virtual Label Label1
        {
            get { return _Label1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }

        private Label _Label2;
        internal virtual Label Label2
        {
            get { return _Label2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label2 = value; }
        }

        private Label _Label3;
        internal virtual Label Label3
        {
            get { return _Label3; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label3 = value; }
        }

        private GroupBox _PulseGroupBox;
        internal virtual GroupBox PulseGroupBox
        {
            get { return _PulseGroupBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PulseGroupBox = value; }
        }

        private RadioButton _PulseTestOff;
        internal virtual RadioButton PulseTestOff
        {
            get { return _PulseTestOff; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = PulseTestOff_CheckedChanged;
                if (_PulseTestOff != null)
                {
                    _PulseTestOff.CheckedChanged -= obj;
                }
                _PulseTestOff = value;
                if (_PulseTestOff != null)
                {
                    _PulseTestOff.CheckedChanged += obj;
                }
            }
        }

        private RadioButton _PulseTestOn;
        internal virtual RadioButton PulseTestOn
        {
            get { return _PulseTestOn; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler obj = PulseTestOn_CheckedChanged;
                if (_PulseTestOn != null)
                {
                    _PulseTestOn.CheckedChanged -= obj;
                }
                _PulseTestOn = value;
                if (_PulseTestOn != null)
                {
                    _PulseTestOn.CheckedChanged += obj;
                }
            }
        }
        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SafeSpeedMonitor_Door_Monitor_Page));
            this.Label1 = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.InputLabel = new System.Windows.Forms.Label();
            this.OutputLabel = new System.Windows.Forms.Label();
            this.DMInRadioButton_7 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_6 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_5 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_4 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_3 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_2 = new System.Windows.Forms.RadioButton();
            this.DMInRadioButton_1 = new System.Windows.Forms.RadioButton();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.Panel2 = new System.Windows.Forms.Panel();
            this.DMOutRadioButton_3 = new System.Windows.Forms.RadioButton();
            this.DMOutRadioButton_2 = new System.Windows.Forms.RadioButton();
            this.DMOutRadioButton_1 = new System.Windows.Forms.RadioButton();
            this.Label2 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.PulseGroupBox = new System.Windows.Forms.GroupBox();
            this.PulseTestOff = new System.Windows.Forms.RadioButton();
            this.PulseTestOn = new System.Windows.Forms.RadioButton();
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
            this.Panel1.SuspendLayout();
            this.Panel2.SuspendLayout();
            this.PulseGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // PictureBox1
            // 
            this.PictureBox1.AccessibleDescription = null;
            this.PictureBox1.AccessibleName = null;
            resources.ApplyResources(this.PictureBox1, "PictureBox1");
            this.PictureBox1.BackgroundImage = null;
            this.PictureBox1.Font = null;
            this.PictureBox1.Image = global::SafeSpeedMonitorStartupWizard.My.Resources.Resources.DoorMonitoring;
            this.PictureBox1.ImageLocation = null;
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabStop = false;
            // 
            // InputLabel
            // 
            this.InputLabel.AccessibleDescription = null;
            this.InputLabel.AccessibleName = null;
            resources.ApplyResources(this.InputLabel, "InputLabel");
            this.InputLabel.Font = null;
            this.InputLabel.Name = "InputLabel";
            // 
            // OutputLabel
            // 
            this.OutputLabel.AccessibleDescription = null;
            this.OutputLabel.AccessibleName = null;
            resources.ApplyResources(this.OutputLabel, "OutputLabel");
            this.OutputLabel.Font = null;
            this.OutputLabel.Name = "OutputLabel";
            // 
            // DMInRadioButton_7
            // 
            this.DMInRadioButton_7.AccessibleDescription = null;
            this.DMInRadioButton_7.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_7, "DMInRadioButton_7");
            this.DMInRadioButton_7.BackgroundImage = null;
            this.DMInRadioButton_7.Font = null;
            this.DMInRadioButton_7.Name = "DMInRadioButton_7";
            this.DMInRadioButton_7.TabStop = true;
            this.DMInRadioButton_7.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_6
            // 
            this.DMInRadioButton_6.AccessibleDescription = null;
            this.DMInRadioButton_6.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_6, "DMInRadioButton_6");
            this.DMInRadioButton_6.BackgroundImage = null;
            this.DMInRadioButton_6.Font = null;
            this.DMInRadioButton_6.Name = "DMInRadioButton_6";
            this.DMInRadioButton_6.TabStop = true;
            this.DMInRadioButton_6.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_5
            // 
            this.DMInRadioButton_5.AccessibleDescription = null;
            this.DMInRadioButton_5.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_5, "DMInRadioButton_5");
            this.DMInRadioButton_5.BackgroundImage = null;
            this.DMInRadioButton_5.Font = null;
            this.DMInRadioButton_5.Name = "DMInRadioButton_5";
            this.DMInRadioButton_5.TabStop = true;
            this.DMInRadioButton_5.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_4
            // 
            this.DMInRadioButton_4.AccessibleDescription = null;
            this.DMInRadioButton_4.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_4, "DMInRadioButton_4");
            this.DMInRadioButton_4.BackgroundImage = null;
            this.DMInRadioButton_4.Font = null;
            this.DMInRadioButton_4.Name = "DMInRadioButton_4";
            this.DMInRadioButton_4.TabStop = true;
            this.DMInRadioButton_4.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_3
            // 
            this.DMInRadioButton_3.AccessibleDescription = null;
            this.DMInRadioButton_3.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_3, "DMInRadioButton_3");
            this.DMInRadioButton_3.BackgroundImage = null;
            this.DMInRadioButton_3.Font = null;
            this.DMInRadioButton_3.Name = "DMInRadioButton_3";
            this.DMInRadioButton_3.TabStop = true;
            this.DMInRadioButton_3.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_2
            // 
            this.DMInRadioButton_2.AccessibleDescription = null;
            this.DMInRadioButton_2.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_2, "DMInRadioButton_2");
            this.DMInRadioButton_2.BackgroundImage = null;
            this.DMInRadioButton_2.Font = null;
            this.DMInRadioButton_2.Name = "DMInRadioButton_2";
            this.DMInRadioButton_2.TabStop = true;
            this.DMInRadioButton_2.UseVisualStyleBackColor = true;
            // 
            // DMInRadioButton_1
            // 
            this.DMInRadioButton_1.AccessibleDescription = null;
            this.DMInRadioButton_1.AccessibleName = null;
            resources.ApplyResources(this.DMInRadioButton_1, "DMInRadioButton_1");
            this.DMInRadioButton_1.BackgroundImage = null;
            this.DMInRadioButton_1.Font = null;
            this.DMInRadioButton_1.Name = "DMInRadioButton_1";
            this.DMInRadioButton_1.TabStop = true;
            this.DMInRadioButton_1.UseVisualStyleBackColor = true;
            // 
            // Panel1
            // 
            this.Panel1.AccessibleDescription = null;
            this.Panel1.AccessibleName = null;
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.BackgroundImage = null;
            this.Panel1.Controls.Add(this.DMInRadioButton_3);
            this.Panel1.Controls.Add(this.DMInRadioButton_7);
            this.Panel1.Controls.Add(this.DMInRadioButton_1);
            this.Panel1.Controls.Add(this.DMInRadioButton_6);
            this.Panel1.Controls.Add(this.DMInRadioButton_2);
            this.Panel1.Controls.Add(this.DMInRadioButton_5);
            this.Panel1.Controls.Add(this.DMInRadioButton_4);
            this.Panel1.Font = null;
            this.Panel1.Name = "Panel1";
            // 
            // Panel2
            // 
            this.Panel2.AccessibleDescription = null;
            this.Panel2.AccessibleName = null;
            resources.ApplyResources(this.Panel2, "Panel2");
            this.Panel2.BackgroundImage = null;
            this.Panel2.Controls.Add(this.DMOutRadioButton_3);
            this.Panel2.Controls.Add(this.DMOutRadioButton_2);
            this.Panel2.Controls.Add(this.DMOutRadioButton_1);
            this.Panel2.Font = null;
            this.Panel2.Name = "Panel2";
            // 
            // DMOutRadioButton_3
            // 
            this.DMOutRadioButton_3.AccessibleDescription = null;
            this.DMOutRadioButton_3.AccessibleName = null;
            resources.ApplyResources(this.DMOutRadioButton_3, "DMOutRadioButton_3");
            this.DMOutRadioButton_3.BackgroundImage = null;
            this.DMOutRadioButton_3.Font = null;
            this.DMOutRadioButton_3.Name = "DMOutRadioButton_3";
            this.DMOutRadioButton_3.TabStop = true;
            this.DMOutRadioButton_3.UseVisualStyleBackColor = true;
            // 
            // DMOutRadioButton_2
            // 
            this.DMOutRadioButton_2.AccessibleDescription = null;
            this.DMOutRadioButton_2.AccessibleName = null;
            resources.ApplyResources(this.DMOutRadioButton_2, "DMOutRadioButton_2");
            this.DMOutRadioButton_2.BackgroundImage = null;
            this.DMOutRadioButton_2.Font = null;
            this.DMOutRadioButton_2.Name = "DMOutRadioButton_2";
            this.DMOutRadioButton_2.TabStop = true;
            this.DMOutRadioButton_2.UseVisualStyleBackColor = true;
            // 
            // DMOutRadioButton_1
            // 
            this.DMOutRadioButton_1.AccessibleDescription = null;
            this.DMOutRadioButton_1.AccessibleName = null;
            resources.ApplyResources(this.DMOutRadioButton_1, "DMOutRadioButton_1");
            this.DMOutRadioButton_1.BackgroundImage = null;
            this.DMOutRadioButton_1.Font = null;
            this.DMOutRadioButton_1.Name = "DMOutRadioButton_1";
            this.DMOutRadioButton_1.TabStop = true;
            this.DMOutRadioButton_1.UseVisualStyleBackColor = true;
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // Label3
            // 
            this.Label3.AccessibleDescription = null;
            this.Label3.AccessibleName = null;
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Font = null;
            this.Label3.Name = "Label3";
            // 
            // PulseGroupBox
            // 
            this.PulseGroupBox.AccessibleDescription = null;
            this.PulseGroupBox.AccessibleName = null;
            resources.ApplyResources(this.PulseGroupBox, "PulseGroupBox");
            this.PulseGroupBox.BackgroundImage = null;
            this.PulseGroupBox.Controls.Add(this.PulseTestOff);
            this.PulseGroupBox.Controls.Add(this.PulseTestOn);
            this.PulseGroupBox.Font = null;
            this.PulseGroupBox.Name = "PulseGroupBox";
            this.PulseGroupBox.TabStop = false;
            // 
            // PulseTestOff
            // 
            this.PulseTestOff.AccessibleDescription = null;
            this.PulseTestOff.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOff, "PulseTestOff");
            this.PulseTestOff.BackgroundImage = null;
            this.PulseTestOff.Font = null;
            this.PulseTestOff.Name = "PulseTestOff";
            this.PulseTestOff.TabStop = true;
            this.PulseTestOff.UseVisualStyleBackColor = true;
            // 
            // PulseTestOn
            // 
            this.PulseTestOn.AccessibleDescription = null;
            this.PulseTestOn.AccessibleName = null;
            resources.ApplyResources(this.PulseTestOn, "PulseTestOn");
            this.PulseTestOn.BackgroundImage = null;
            this.PulseTestOn.Font = null;
            this.PulseTestOn.Name = "PulseTestOn";
            this.PulseTestOn.TabStop = true;
            this.PulseTestOn.UseVisualStyleBackColor = true;
            // 
            // SafeSpeedMonitor_Door_Monitor_Page
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.BackgroundImage = null;
            this.Controls.Add(this.PulseGroupBox);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Panel2);
            this.Controls.Add(this.Panel1);
            this.Controls.Add(this.OutputLabel);
            this.Controls.Add(this.InputLabel);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.Label1);
            this.Font = null;
            this.Name = "SafeSpeedMonitor_Door_Monitor_Page";
            ((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
            this.Panel1.ResumeLayout(false);
            this.Panel1.PerformLayout();
            this.Panel2.ResumeLayout(false);
            this.Panel2.PerformLayout();
            this.PulseGroupBox.ResumeLayout(false);
            this.PulseGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #region "Startup Wizard"
        public SafeSpeedMonitor_Door_Monitor_Page()
        {
            InitializeComponent();
        }

        public SafeSpeedMonitor_Door_Monitor_Page(TreeWizardForm parent)
        {
            InitializeComponent();
            portNumber = ((RADrvAPIForm)parent).PortNumber;
        }

        //UserControl overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        protected override void OnLoad(EventArgs e)
        {
            //don't do anything if we are in the Forms Designer...
            if (this.DesignMode)
            {
                base.OnLoad(e);
                return;
            }
            //set up tooltips with labels of input parameters

            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.InputLabel, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_1, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_2, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_3, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_4, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_5, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_6, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMInRadioButton_7, "[" + Param_DMInput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).pi.strName + "]");

            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.OutputLabel, "[" + Param_DMOutput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMOutRadioButton_1, "[" + Param_DMOutput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMOutRadioButton_2, "[" + Param_DMOutput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.DMOutRadioButton_3, "[" + Param_DMOutput.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).pi.strName + "]");

            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.PulseGroupBox, "[" + Param_PulseDoor.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.PulseTestOn, "[" + Param_PulseDoor.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(this.PulseTestOff, "[" + Param_PulseDoor.ToString() + " - " + ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).pi.strName + "]");

            // Register for value changes
            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_SafetyMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventSafetyMode);
            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_CascadedConfig).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventCascadedConfig);

            int CascadedConfigValue = ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_CascadedConfig).InternalValue;
            int SafetyModeValue = ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue;
            this.SetupDMInput(SafetyModeValue, CascadedConfigValue);
            this.SetupDMOutput(CascadedConfigValue);

            this.SetupPulseTest();

            //call the base class's method
            base.OnLoad(e);

            return;
        }

        public override WriteResult ApplyChanges()
        {
            //don't do anything if page was never loaded
            if (this.WizardPageLoaded == false)
            {
                return new WriteResult();
            }

            WriteResult wr = new WriteResult();
            wr = base.ApplyChanges();
            //if the amp control page had a major error then exit (no need to write remaining params)
            if (wr.HasMajorErrors)
            {
                return wr;
            }

            //apply things in reverse order so the least destructive occur last (N OP too early could make para-
            //meter changes obsolete
            string pv = Conversions.ToString(((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue);
            wr = wr + ((RADrvAPIForm)this.Wizard).WriteInternalValueToParameter(Conversions.ToLong(pv), Param_DMInput);

            if (wr.HasMajorErrors)
            {
                return wr;
            }

            string pw = Conversions.ToString(((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue);
            wr = wr + ((RADrvAPIForm)this.Wizard).WriteInternalValueToParameter(Conversions.ToLong(pw), Param_DMOutput);

            if (wr.HasMajorErrors)
            {
                return wr;
            }

            string px = Conversions.ToString(((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).InternalValue);
            wr = wr + ((RADrvAPIForm)this.Wizard).WriteInternalValueToParameter(Conversions.ToLong(px), Param_PulseDoor);

            if (wr.HasMajorErrors)
            {
                return wr;
            }

            //if no errors then clear our dirty flag
            if (wr.HasAnyErrors == false)
            {
                this.Dirty = false;
            }

            //oh OK -everything worked
            return wr;
        }

        public override System.Collections.ArrayList GetPendingChanges()
        {
            System.Collections.ArrayList PendingChanges = new System.Collections.ArrayList();

            //call the parent's method
            PendingChanges.AddRange(base.GetPendingChanges());

            PendingChanges.AddRange(((RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(Param_DMInput, ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).piEng.strEngValue));
            PendingChanges.AddRange(((RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(Param_DMOutput, ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).piEng.strEngValue));
            PendingChanges.AddRange(((RADrvAPIForm)this.Wizard).GetPendingChangesForParameter(Param_PulseDoor, ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).piEng.strEngValue));
            //return array list
            return (PendingChanges);
        }

        private void DMInRadioButton_1_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_1.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 0)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(0);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_2_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_2.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 1)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(1);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_3_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_3.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 2)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(2);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_4_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_4.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 3)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(3);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_5_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_5.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 4)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(4);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_6_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_6.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 5)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(5);
                this.Dirty = true;
            }
        }

        private void DMInRadioButton_7_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMInRadioButton_7.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 6)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(6);
                this.Dirty = true;
            }
        }

        private void DMOutRadioButton_1_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMOutRadioButton_1.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 0)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(0);
                this.Dirty = true;
            }
        }

        private void DMOutRadioButton_2_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMOutRadioButton_2.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 1)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(1);
                this.Dirty = true;
            }
        }

        private void DMOutRadioButton_3_CheckedChanged(object sender, System.EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.DMOutRadioButton_3.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 2)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(2);
                this.Dirty = true;
            }
        }

        //this routine handles changes to parameter values.
        private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
        {
            int Value;

            Value = ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_CascadedConfig).InternalValue;
            this.SetupDMInput(e.InternalValue, Value);

            return;
        }
        
        //this routine handles changes to parameter values.
        private void ChangeEventCascadedConfig(object sender, ParameterValueEventArgs e)
        {
            int Value;

            Value = ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_SafetyMode).InternalValue;
            this.SetupDMInput(Value, e.InternalValue);
            this.SetupDMOutput(e.InternalValue);

            return;
        }
        
        private void SetupDMInput(int SafetyModeValue, int CascadedConfigValue)
        {
            if (CascadedConfigValue == 0 | CascadedConfigValue == 1)
            {
                if (SafetyModeValue == 1 | SafetyModeValue == 3 | SafetyModeValue == 5 | SafetyModeValue == 7)
                {
                    if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 0)
                    {
                        this.Dirty = true;
                        ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(0);
                    }
                    this.DMInRadioButton_1.Enabled = true;
                    this.DMInRadioButton_2.Enabled = false;
                    this.DMInRadioButton_3.Enabled = false;
                    this.DMInRadioButton_4.Enabled = false;
                    this.DMInRadioButton_5.Enabled = false;
                    this.DMInRadioButton_6.Enabled = false;
                    this.DMInRadioButton_7.Enabled = false;

                }
                else if (SafetyModeValue == 2 | SafetyModeValue == 4 | SafetyModeValue == 6)
                {
                    if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue == 0)
                    {
                        this.Dirty = true;
                        ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(1);
                    }
                    this.DMInRadioButton_1.Enabled = false;
                    this.DMInRadioButton_2.Enabled = true;
                    this.DMInRadioButton_3.Enabled = true;
                    this.DMInRadioButton_4.Enabled = true;
                    this.DMInRadioButton_5.Enabled = true;
                    this.DMInRadioButton_6.Enabled = true;
                    this.DMInRadioButton_7.Enabled = true;
                }
                else
                {
                    this.DMInRadioButton_1.Enabled = true;
                    this.DMInRadioButton_2.Enabled = true;
                    this.DMInRadioButton_3.Enabled = true;
                    this.DMInRadioButton_4.Enabled = true;
                    this.DMInRadioButton_5.Enabled = true;
                    this.DMInRadioButton_6.Enabled = true;
                    this.DMInRadioButton_7.Enabled = true;
                }
            }
            else if (SafetyModeValue == 0 | SafetyModeValue == 8 | SafetyModeValue == 9 | SafetyModeValue == 10)
            {
                if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue == 6)
                {
                    this.Dirty = true;
                    ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(0);
                }
                this.DMInRadioButton_1.Enabled = true;
                this.DMInRadioButton_2.Enabled = true;
                this.DMInRadioButton_3.Enabled = true;
                this.DMInRadioButton_4.Enabled = true;
                this.DMInRadioButton_5.Enabled = true;
                this.DMInRadioButton_6.Enabled = true;
                this.DMInRadioButton_7.Enabled = false;
            }

            switch (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue)
            {
                case 0:
                    this.DMInRadioButton_1.Checked = true;
                    break;
                case 1:
                    this.DMInRadioButton_2.Checked = true;
                    break;
                case 2:
                    this.DMInRadioButton_3.Checked = true;
                    break;
                case 3:
                    this.DMInRadioButton_4.Checked = true;
                    break;
                case 4:
                    this.DMInRadioButton_5.Checked = true;
                    break;
                case 5:
                    this.DMInRadioButton_6.Checked = true;
                    break;
                case 6:
                    this.DMInRadioButton_7.Checked = true;
                    break;
                default:
                    if (this.DMInRadioButton_1.Enabled == true)
                    {
                        if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 0)
                        {
                            this.Dirty = true;
                            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(0);
                        }
                        this.DMInRadioButton_1.Checked = true;
                    }
                    else
                    {
                        if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).InternalValue != 1)
                        {
                            this.Dirty = true;
                            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMInput).SetInternalValue(1);
                        }
                        this.DMInRadioButton_2.Checked = true;
                    }
                    break;
            }


        }
        
        private void SetupDMOutput(int CascadedConfigValue)
        {
            if (CascadedConfigValue == 1 | CascadedConfigValue == 2)
            {
                if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 2)
                {
                    ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(2);
                    this.Dirty = true;
                }
                this.DMOutRadioButton_1.Enabled = false;
                this.DMOutRadioButton_2.Enabled = false;
                this.DMOutRadioButton_3.Enabled = true;
            }
            else
            {
                this.DMOutRadioButton_1.Enabled = true;
                this.DMOutRadioButton_2.Enabled = true;
                this.DMOutRadioButton_3.Enabled = true;
            }

            switch (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue)
            {
                case 0:
                    this.DMOutRadioButton_1.Checked = true;
                    break;
                case 1:
                    this.DMOutRadioButton_2.Checked = true;
                    break;
                case 2:
                    this.DMOutRadioButton_3.Checked = true;
                    break;
                default:
                    if (this.DMOutRadioButton_2.Enabled == true)
                    {
                        if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 1)
                        {
                            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(1);
                            this.Dirty = true;
                        }
                        this.DMOutRadioButton_2.Checked = true;
                    }
                    else
                    {
                        if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).InternalValue != 2)
                        {
                            ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_DMOutput).SetInternalValue(2);
                            this.Dirty = true;
                        }
                        this.DMOutRadioButton_3.Checked = true;
                    }
                    break;
            }
        }

        private void PulseTestOn_CheckedChanged(object sender, EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.PulseTestOn.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).InternalValue != 0)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).SetInternalValue(0);
                this.Dirty = true;
            }
        }

        private void PulseTestOff_CheckedChanged(object sender, EventArgs e)
        {
            //this is done so whenever the page is loaded (setting the initial value)
            //we don't flag the page a dirty
            if ((Wizard != null) && this.PulseTestOff.Checked == true && ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).InternalValue != 1)
            {
                ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).SetInternalValue(1);
                this.Dirty = true;
            }
        }

        private void SetupPulseTest()
        {
            switch (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).InternalValue)
            {
                case 0:
                    this.PulseTestOn.Checked = true;
                    break;
                case 1:
                    this.PulseTestOff.Checked = true;
                    break;
                default:
                    if (((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).InternalValue != 0)
                    {
                        this.Dirty = true;
                        ((RADrvAPIForm)this.Wizard).GetCachedParameter(this.portNumber, Param_PulseDoor).SetInternalValue(0);
                    }
                    this.PulseTestOn.Checked = true;
                    break;
            }
        }

        #endregion
    }
}
