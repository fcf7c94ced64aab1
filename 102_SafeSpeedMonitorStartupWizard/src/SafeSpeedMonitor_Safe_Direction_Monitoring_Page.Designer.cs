using ZenmeTro;
using System;
using System.Collections;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace SafeSpeedMonitorStartupWizard
{
    public class SafeSpeedMonitor_Safe_Direction_Monitoring_Page : RADrvWizardControls.WizardPage
    {
        private const int Param_DirectionMonitoring = 42;
        private const int Param_FeedbackUnits = 29;
        private System.Windows.Forms.Label _Label2;

        internal virtual System.Windows.Forms.Label Label2
        {
            get { return _Label2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label2 = value; }
        }

        private const int Param_SafetyMode = 21;
        private System.ComponentModel.IContainer components;

        public SafeSpeedMonitor_Safe_Direction_Monitoring_Page()
        {
            InitializeComponent();
        }

        public SafeSpeedMonitor_Safe_Direction_Monitoring_Page(RADrvWizardControls.TreeWizardForm parent)
        {
            InitializeComponent();
            portNumber = ((RADrvWizardControls.RADrvAPIForm)(SafeSpeedMonitorStartupWizard)(object)parent).PortNumber;
            DirectionToleranceParameterDescUnits.ParameterID = new ParameterID(portNumber, DirectionToleranceParameterDescUnits.ParameterID.Number, DirectionToleranceParameterDescUnits.ParameterID.Type);
            DirectionToleranceParameterTextBox.PortNumber = portNumber;
        }

        // Overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private System.Windows.Forms.GroupBox _SafeDirectionMonitoringGroupBox;
        private System.Windows.Forms.CheckBox _SafeDirectionMonitoringCheckBox;

        internal virtual System.Windows.Forms.GroupBox SafeDirectionMonitoringGroupBox
        {
            get { return _SafeDirectionMonitoringGroupBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _SafeDirectionMonitoringGroupBox = value; }
        }

        internal virtual System.Windows.Forms.CheckBox SafeDirectionMonitoringCheckBox
        {
            get { return _SafeDirectionMonitoringCheckBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(SafeDirectionMonitoringCheckBox_CheckedChanged);
                if (_SafeDirectionMonitoringCheckBox != null)
                {
                    _SafeDirectionMonitoringCheckBox.CheckedChanged -= handler;
                }

                _SafeDirectionMonitoringCheckBox = value;
                if (_SafeDirectionMonitoringCheckBox != null)
                {
                    _SafeDirectionMonitoringCheckBox.CheckedChanged += handler;
                }
            }
        }

        private System.Windows.Forms.RadioButton _ReverseRadioButton;
        private System.Windows.Forms.RadioButton _ForwardRadioButton;

        internal virtual System.Windows.Forms.RadioButton ReverseRadioButton
        {
            get { return _ReverseRadioButton; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(ReverseRadioButton_CheckedChanged);
                if (_ReverseRadioButton != null)
                {
                    _ReverseRadioButton.CheckedChanged -= handler;
                }

                _ReverseRadioButton = value;
                if (_ReverseRadioButton != null)
                {
                    _ReverseRadioButton.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton ForwardRadioButton
        {
            get { return _ForwardRadioButton; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(ForwardRadioButton_CheckedChanged);
                if (_ForwardRadioButton != null)
                {
                    _ForwardRadioButton.CheckedChanged -= handler;
                }

                _ForwardRadioButton = value;
                if (_ForwardRadioButton != null)
                {
                    _ForwardRadioButton.CheckedChanged += handler;
                }
            }
        }

        private System.Windows.Forms.PictureBox _PictureBox2;

        internal virtual System.Windows.Forms.PictureBox PictureBox2
        {
            get { return _PictureBox2; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox2 = value; }
        }

        private System.Windows.Forms.PictureBox _PictureBox1;

        internal virtual System.Windows.Forms.PictureBox PictureBox1
        {
            get { return _PictureBox1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _PictureBox1 = value; }
        }

        private RADrvWizardControls.ParameterDescUnits _DirectionToleranceParameterDescUnits;
        private RADrvWizardControls.ParameterTextBox _DirectionToleranceParameterTextBox;

        internal virtual RADrvWizardControls.ParameterDescUnits DirectionToleranceParameterDescUnits
        {
            get { return _DirectionToleranceParameterDescUnits; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _DirectionToleranceParameterDescUnits = value; }
        }

        internal virtual RADrvWizardControls.ParameterTextBox DirectionToleranceParameterTextBox
        {
            get { return _DirectionToleranceParameterTextBox; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _DirectionToleranceParameterTextBox = value; }
        }

        private System.Windows.Forms.Label _WhenLabel;
        private System.Windows.Forms.RadioButton _WhenRadioButton_During;
        private System.Windows.Forms.RadioButton _WhenRadioButton_Always;

        internal virtual System.Windows.Forms.Label WhenLabel
        {
            get { return _WhenLabel; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _WhenLabel = value; }
        }

        internal virtual System.Windows.Forms.RadioButton WhenRadioButton_During
        {
            get { return _WhenRadioButton_During; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(WhenRadioButton_During_CheckedChanged);
                if (_WhenRadioButton_During != null)
                {
                    _WhenRadioButton_During.CheckedChanged -= handler;
                }

                _WhenRadioButton_During = value;
                if (_WhenRadioButton_During != null)
                {
                    _WhenRadioButton_During.CheckedChanged += handler;
                }
            }
        }

        internal virtual System.Windows.Forms.RadioButton WhenRadioButton_Always
        {
            get { return _WhenRadioButton_Always; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                EventHandler handler = new EventHandler(WhenRadioButton_Always_CheckedChanged);
                if (_WhenRadioButton_Always != null)
                {
                    _WhenRadioButton_Always.CheckedChanged -= handler;
                }

                _WhenRadioButton_Always = value;
                if (_WhenRadioButton_Always != null)
                {
                    _WhenRadioButton_Always.CheckedChanged += handler;
                }
            }
        }

        private System.Windows.Forms.Panel _Panel1;
        private System.Windows.Forms.Label _Label1;

        internal virtual System.Windows.Forms.Panel Panel1
        {
            get { return _Panel1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Panel1 = value; }
        }

        internal virtual System.Windows.Forms.Label Label1
        {
            get { return _Label1; }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set { _Label1 = value; }
        }

        [DebuggerStepThrough()]
        private void InitializeComponent()
        {
                ComponentResourceManager resources = new ComponentResourceManager(typeof(SafeSpeedMonitor_Safe_Direction_Monitoring_Page));
                Label1 = new System.Windows.Forms.Label();
                SafeDirectionMonitoringGroupBox = new System.Windows.Forms.GroupBox();
                Label2 = new System.Windows.Forms.Label();
                Panel1 = new System.Windows.Forms.Panel();
                WhenRadioButton_Always = new System.Windows.Forms.RadioButton();
                WhenRadioButton_During = new System.Windows.Forms.RadioButton();
                WhenLabel = new System.Windows.Forms.Label();
                DirectionToleranceParameterDescUnits = new RADrvWizardControls.ParameterDescUnits();
                DirectionToleranceParameterTextBox = new RADrvWizardControls.ParameterTextBox();
                ReverseRadioButton = new System.Windows.Forms.RadioButton();
                ForwardRadioButton = new System.Windows.Forms.RadioButton();
                PictureBox2 = new System.Windows.Forms.PictureBox();
                PictureBox1 = new System.Windows.Forms.PictureBox();
                SafeDirectionMonitoringCheckBox = new System.Windows.Forms.CheckBox();
                SafeDirectionMonitoringGroupBox.SuspendLayout();
                Panel1.SuspendLayout();
                DirectionToleranceParameterDescUnits.SuspendLayout();
                ((System.ComponentModel.ISupportInitialize)PictureBox2).BeginInit();
                ((System.ComponentModel.ISupportInitialize)PictureBox1).BeginInit();
                SuspendLayout();
                // 
                // Label1
                // 
                Label1.AccessibleDescription = null;
                Label1.AccessibleName = null;
                resources.ApplyResources(Label1, "Label1");
                Label1.Name = "Label1";
                // 
                // SafeDirectionMonitoringGroupBox
                // 
                SafeDirectionMonitoringGroupBox.AccessibleDescription = null;
                SafeDirectionMonitoringGroupBox.AccessibleName = null;
                resources.ApplyResources(SafeDirectionMonitoringGroupBox, "SafeDirectionMonitoringGroupBox");
                SafeDirectionMonitoringGroupBox.BackgroundImage = null;
                SafeDirectionMonitoringGroupBox.Controls.Add(Label2);
                SafeDirectionMonitoringGroupBox.Controls.Add(Panel1);
                SafeDirectionMonitoringGroupBox.Controls.Add(DirectionToleranceParameterDescUnits);
                SafeDirectionMonitoringGroupBox.Controls.Add(ReverseRadioButton);
                SafeDirectionMonitoringGroupBox.Controls.Add(ForwardRadioButton);
                SafeDirectionMonitoringGroupBox.Controls.Add(PictureBox2);
                SafeDirectionMonitoringGroupBox.Controls.Add(PictureBox1);
                SafeDirectionMonitoringGroupBox.Font = null;
                SafeDirectionMonitoringGroupBox.Name = "SafeDirectionMonitoringGroupBox";
                SafeDirectionMonitoringGroupBox.TabStop = false;
                // 
                // Label2
                // 
                Label2.AccessibleDescription = null;
                Label2.AccessibleName = null;
                resources.ApplyResources(Label2, "Label2");
                Label2.Font = null;
                Label2.Name = "Label2";
                // 
                // Panel1
                // 
                Panel1.AccessibleDescription = null;
                Panel1.AccessibleName = null;
                resources.ApplyResources(Panel1, "Panel1");
                Panel1.BackgroundImage = null;
                Panel1.Controls.Add(WhenRadioButton_Always);
                Panel1.Controls.Add(WhenRadioButton_During);
                Panel1.Controls.Add(WhenLabel);
                Panel1.Font = null;
                Panel1.Name = "Panel1";
                // 
                // WhenRadioButton_Always
                // 
                WhenRadioButton_Always.AccessibleDescription = null;
                WhenRadioButton_Always.AccessibleName = null;
                resources.ApplyResources(WhenRadioButton_Always, "WhenRadioButton_Always");
                WhenRadioButton_Always.BackgroundImage = null;
                WhenRadioButton_Always.Checked = true;
                WhenRadioButton_Always.Font = null;
                WhenRadioButton_Always.Name = "WhenRadioButton_Always";
                WhenRadioButton_Always.TabStop = true;
                WhenRadioButton_Always.UseVisualStyleBackColor = true;
                // 
                // WhenRadioButton_During
                // 
                WhenRadioButton_During.AccessibleDescription = null;
                WhenRadioButton_During.AccessibleName = null;
                resources.ApplyResources(WhenRadioButton_During, "WhenRadioButton_During");
                WhenRadioButton_During.BackgroundImage = null;
                WhenRadioButton_During.Font = null;
                WhenRadioButton_During.Name = "WhenRadioButton_During";
                WhenRadioButton_During.UseVisualStyleBackColor = true;
                // 
                // WhenLabel
                // 
                WhenLabel.AccessibleDescription = null;
                WhenLabel.AccessibleName = null;
                resources.ApplyResources(WhenLabel, "WhenLabel");
                WhenLabel.Font = null;
                WhenLabel.Name = "WhenLabel";
                // 
                // DirectionToleranceParameterDescUnits
                // 
                DirectionToleranceParameterDescUnits.AccessibleDescription = null;
                DirectionToleranceParameterDescUnits.AccessibleName = null;
                resources.ApplyResources(DirectionToleranceParameterDescUnits, "DirectionToleranceParameterDescUnits");
                DirectionToleranceParameterDescUnits.BackgroundImage = null;
                DirectionToleranceParameterDescUnits.Controls.Add(DirectionToleranceParameterTextBox);
                DirectionToleranceParameterDescUnits.Font = null;
                DirectionToleranceParameterDescUnits.Name = "DirectionToleranceParameterDescUnits";
                // 
                // DirectionToleranceParameterTextBox
                // 
                DirectionToleranceParameterTextBox.AccessibleDescription = null;
                DirectionToleranceParameterTextBox.AccessibleName = null;
                resources.ApplyResources(DirectionToleranceParameterTextBox, "DirectionToleranceParameterTextBox");
                DirectionToleranceParameterTextBox.BackgroundImage = null;
                DirectionToleranceParameterTextBox.Font = null;
                DirectionToleranceParameterTextBox.KeepFocusWhenInvalid = false;
                DirectionToleranceParameterTextBox.Name = "DirectionToleranceParameterTextBox";
                DirectionToleranceParameterTextBox.OverrideParameterBounds = false;
                DirectionToleranceParameterTextBox.ParameterID = new ParameterID(0, 43,ParameterType.RealParameter);
                DirectionToleranceParameterTextBox.ParameterNumber = 43;
                DirectionToleranceParameterTextBox.PortNumber = 0;
                DirectionToleranceParameterTextBox.UserEngMaxValue = "0";
                DirectionToleranceParameterTextBox.UserEngMinValue = "0";
                DirectionToleranceParameterTextBox.UserInternalMaxValue = 0;
                DirectionToleranceParameterTextBox.UserInternalMinValue = 0;
                // 
                // ReverseRadioButton
                // 
                ReverseRadioButton.AccessibleDescription = null;
                ReverseRadioButton.AccessibleName = null;
                resources.ApplyResources(ReverseRadioButton, "ReverseRadioButton");
                ReverseRadioButton.BackgroundImage = null;
                ReverseRadioButton.Font = null;
                ReverseRadioButton.Name = "ReverseRadioButton";
                ReverseRadioButton.UseVisualStyleBackColor = true;
                // 
                // ForwardRadioButton
                // 
                ForwardRadioButton.AccessibleDescription = null;
                ForwardRadioButton.AccessibleName = null;
                resources.ApplyResources(ForwardRadioButton, "ForwardRadioButton");
                ForwardRadioButton.BackgroundImage = null;
                ForwardRadioButton.Checked = true;
                ForwardRadioButton.Font = null;
                ForwardRadioButton.Name = "ForwardRadioButton";
                ForwardRadioButton.TabStop = true;
                ForwardRadioButton.UseVisualStyleBackColor = true;
                // 
                // PictureBox2
                // 
                PictureBox2.AccessibleDescription = null;
                PictureBox2.AccessibleName = null;
                resources.ApplyResources(PictureBox2, "PictureBox2");
                PictureBox2.BackgroundImage = null;
                PictureBox2.Font = null;
                PictureBox2.ImageLocation = null;
                PictureBox2.Name = "PictureBox2";
                PictureBox2.TabStop = false;
                // 
                // PictureBox1
                // 
                PictureBox1.AccessibleDescription = null;
                PictureBox1.AccessibleName = null;
                resources.ApplyResources(PictureBox1, "PictureBox1");
                PictureBox1.BackgroundImage = null;
                PictureBox1.Font = null;
                PictureBox1.ImageLocation = null;
                PictureBox1.Name = "PictureBox1";
                PictureBox1.TabStop = false;
                // 
                // SafeDirectionMonitoringCheckBox
                // 
                SafeDirectionMonitoringCheckBox.AccessibleDescription = null;
                SafeDirectionMonitoringCheckBox.AccessibleName = null;
                resources.ApplyResources(SafeDirectionMonitoringCheckBox, "SafeDirectionMonitoringCheckBox");
                SafeDirectionMonitoringCheckBox.BackgroundImage = null;
                SafeDirectionMonitoringCheckBox.Font = null;
                SafeDirectionMonitoringCheckBox.Name = "SafeDirectionMonitoringCheckBox";
                SafeDirectionMonitoringCheckBox.UseVisualStyleBackColor = true;
                // 
                // SafeSpeedMonitor_Safe_Direction_Monitoring_Page
                // 
                AccessibleDescription = null;
                AccessibleName = null;
                resources.ApplyResources(this, "$this");
                BackgroundImage = null;
                Controls.Add(SafeDirectionMonitoringCheckBox);
                Controls.Add(SafeDirectionMonitoringGroupBox);
                Controls.Add(Label1);
                Font = null;
                Name = "SafeSpeedMonitor_Safe_Direction_Monitoring_Page";
                SafeDirectionMonitoringGroupBox.ResumeLayout(false);
                SafeDirectionMonitoringGroupBox.PerformLayout();
                Panel1.ResumeLayout(false);
                Panel1.PerformLayout();
                DirectionToleranceParameterDescUnits.ResumeLayout(false);
                DirectionToleranceParameterDescUnits.PerformLayout();
                ((System.ComponentModel.ISupportInitialize)PictureBox2).EndInit();
                ((System.ComponentModel.ISupportInitialize)PictureBox1).EndInit();
                ResumeLayout(false);
                PerformLayout();
        }

        protected override void OnLoad(EventArgs e)
        {
            if (DesignMode)
            {
                base.OnLoad(e);
                return;
            }

            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(SafeDirectionMonitoringCheckBox, "[" + Param_DirectionMonitoring.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ForwardRadioButton, "[" + Param_DirectionMonitoring.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(ReverseRadioButton, "[" + Param_DirectionMonitoring.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(WhenRadioButton_Always, "[" + Param_DirectionMonitoring.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).pi.strName + "]");
            ((RADrvWizardControls.RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(WhenRadioButton_During, "[" + Param_DirectionMonitoring.ToString() + " - " + ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).pi.strName + "]");

            // Attach parameter DESCRIPTION([21]) to control(s): WhenRadioButton_During
            ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(ChangeEventSafetyMode);
            // Attach parameter DESCRIPTION([29]) to control(s): DirectionToleranceParameterDescUnits
            ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_FeedbackUnits).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(ChangeEventFeedbackUnits);
            // Attach parameter DESCRIPTION([42]) to control(s): SafeDirectionMonitoringCheckBox
            ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).ParameterValueChangeEvent += new RADrvWizardControls.ParameterValueEventHandler(ChangeEventDirectionMonitoring);

            int CurrentSafetyModeValue = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
            int CurrentFeedbackUnitsValue = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_FeedbackUnits).InternalValue;
            int CurrentSafeDirectionMonitoringValue = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue;

            // Setup widgets used by wizard page based on initial parameter value
            SetupSafeDirectionMonitoring(CurrentSafeDirectionMonitoringValue);
            SetupDuringRadioButton(CurrentSafetyModeValue);
            SetupFeedbackUnits(CurrentFeedbackUnitsValue);

            base.OnLoad(e);
        }

        public override RADrvWizardControls.WriteResult ApplyChanges()
        {
            if (!WizardPageLoaded)
            {
                return new RADrvWizardControls.WriteResult();
            }

            RADrvWizardControls.WriteResult result = base.ApplyChanges();

            // if wizard has issues applying base changes, stop processing and return
            if (result.HasMajorErrors)
            {
                return result;
            }

            // Write parameter Direction Monitoring(42)
            string Param_DirectionMonitoring_Value = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue.ToString();
            result += ((RADrvWizardControls.RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(Param_DirectionMonitoring_Value), Param_DirectionMonitoring);
            if (result.HasMajorErrors)
            {
                return result;
            }

            // Pages are Dirty until proven unchaged
            if (!result.HasAnyErrors)
            {
                Dirty = false;
            }

            return result;
        }

        public override ArrayList GetPendingChanges()
        {
            ArrayList changes = new ArrayList();
            changes.AddRange(base.GetPendingChanges());

            changes.AddRange(((RADrvWizardControls.RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_DirectionMonitoring, ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).piEng.strEngValue));

            return changes;
        }

        // Use this function to fill controls' parameter attributes later after initial parameter list exists.
        public override void InitializePageParameters()
        {
            base.InitializePageParameters();
        }

        private void ChangeEventSafetyMode(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            SetupDuringRadioButton(e.InternalValue);
        }

        private void ChangeEventFeedbackUnits(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            SetupFeedbackUnits(e.InternalValue);
        }

        private void ChangeEventDirectionMonitoring(object sender, RADrvWizardControls.ParameterValueEventArgs e)
        {
            SetupSafeDirectionMonitoring(e.InternalValue);
        }

        // Only allow Always for any mode not Position-based
        private void SetupDuringRadioButton(int SafetyModeValue)
        {
            if (SafetyModeValue == 1 | SafetyModeValue == 2 | SafetyModeValue == 8)
            {
                WhenRadioButton_During.Enabled = false;
                int DirMonValue = ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue;
                if (DirMonValue != 0 & DirMonValue != 1 & DirMonValue != 2)
                {
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(0);
                    Dirty = true;
                }
            }
            else
            {
                WhenRadioButton_During.Enabled = true;
            }

            UpdateDirectionMonitoring();
        }

        // Setup widgets used by wizard page based on initial parameter value
        private void SetupFeedbackUnits(int FeedbackUnitsValue)
        {
            if (FeedbackUnitsValue == 0)
            {
                DirectionToleranceParameterDescUnits.Units = "Deg";
            }
            else
            {
                DirectionToleranceParameterDescUnits.Units = "mm";
            }
        }

        // Setup widgets used by wizard page based on initial parameter value
        private void SetupSafeDirectionMonitoring(int SafeDirectionMonitoringValue)
        {
            if (SafeDirectionMonitoringValue == 0)
            {
                SafeDirectionMonitoringCheckBox.Checked = false;
                SafeDirectionMonitoringGroupBox.Enabled = false;
            }
            else
            {
                SafeDirectionMonitoringCheckBox.Checked = true;
                SafeDirectionMonitoringGroupBox.Enabled = true;
                if (SafeDirectionMonitoringValue == 1 | SafeDirectionMonitoringValue == 3)
                {
                    ForwardRadioButton.Checked = true;
                }
                else
                {
                    ReverseRadioButton.Checked = true;
                }

                if (SafeDirectionMonitoringValue == 1 | SafeDirectionMonitoringValue == 2)
                {
                    WhenRadioButton_Always.Checked = true;
                }
                else
                {
                    WhenRadioButton_During.Checked = true;
                }
            }

            UpdateDirectionMonitoring();
        }

        private void SafeDirectionMonitoringCheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                if (SafeDirectionMonitoringCheckBox.Checked)
                {
                    SafeDirectionMonitoringGroupBox.Enabled = true;
                }
                else
                {
                    SafeDirectionMonitoringGroupBox.Enabled = false;
                }

                UpdateDirectionMonitoring();
            }
        }

        private void UpdateDirectionMonitoring()
        {
            if (SafeDirectionMonitoringCheckBox.Checked)
            {
                if (ForwardRadioButton.Checked)
                {
                    if (WhenRadioButton_Always.Checked)
                    {
                        // Following Fault
                        if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue != 1)
                        {
                            ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(1);
                            Dirty = true;
                        }
                    }
                    else
                    {
                        // Transition Fault
                        if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue != 3)
                        {
                            ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(3);
                            Dirty = true;
                        }
                    }
                }
                else if (WhenRadioButton_Always.Checked)
                {
                    // Following Fault
                    if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue != 2)
                    {
                        ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(2);
                        Dirty = true;
                    }
                }
                else if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue != 4)
                {
                    // Transition Fault
                    ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(4);
                    Dirty = true;
                }
            }
            else if (((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).InternalValue != 0)
            {
                ((RADrvWizardControls.RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_DirectionMonitoring).SetInternalValue(0);
                Dirty = true;
            }
        }

        private void ForwardRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                UpdateDirectionMonitoring();
            }
        }

        private void ReverseRadioButton_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                UpdateDirectionMonitoring();
            }
        }

        private void WhenRadioButton_Always_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                UpdateDirectionMonitoring();
            }
        }

        private void WhenRadioButton_During_CheckedChanged(object sender, EventArgs e)
        {
            if (Wizard != null)
            {
                UpdateDirectionMonitoring();
            }
        }
    }
}
