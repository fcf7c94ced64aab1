using System.Collections.Generic;
using ZenmeTro;
using PF755_StartupWizard;
using RADrvWizardControls;
using System.Windows.Forms;
namespace PF753_StartupWizard
{
    partial class PF753_AutoTune : RADrvWizardControls.WizardPage
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        protected System.Windows.Forms.Label Label2;
        protected System.Windows.Forms.Label Label6;
        protected System.Windows.Forms.RichTextBox RichTextBox1;
        protected System.Windows.Forms.RichTextBox CautionText;
        protected DriveControl driveControl;
        protected System.Windows.Forms.Label titleLabel;
        protected System.Windows.Forms.Panel testPanel;
        internal System.Windows.Forms.Label infoLabel;
        protected System.Windows.Forms.Panel Panel1;
        protected System.Windows.Forms.PictureBox rotatecompletedPicture;
        protected System.Windows.Forms.Label rotatecompletedLabel;
        protected System.Windows.Forms.Label Label1;
        protected System.Windows.Forms.Panel checkPanel;
        protected System.Windows.Forms.PictureBox staticcompletedPicture;
        protected System.Windows.Forms.Label staticcompletedLabel;
        protected System.Windows.Forms.Button StaticTuneButton;
        protected System.Windows.Forms.Button RotateTuneButton;
        protected System.Windows.Forms.Panel calculatePanel;
        protected ParameterTextBox ixovoltagedropTextBox;
        protected ParameterTextBox irvoltagedropTextBox;
        protected System.Windows.Forms.Label Label4;
        protected ParameterTextBox fluxcurrentrefTextBox;
        private ParameterDescUnits parameterDescUnits2;
        private ParameterDescUnits parameterDescUnits3;
        private ParameterDescUnits parameterDescUnits1;
        protected System.Windows.Forms.Panel faultPanel;
        protected System.Windows.Forms.Label Label8;
        protected System.Windows.Forms.Panel TorquePanel;
        private ParameterDescUnits parameterDescUnits4;
        protected ParameterTextBox torqueTextBox;
        protected System.Windows.Forms.Label TorqueDescLabel;

        //Shared Values
        public enum Tune_Type { Ready, Calculate, Static, Rotate, Inertia } ;

        protected int TuneStep;
        protected int Counter;
        protected Tune_Type TuneType;

        protected string APPLIEDCHANGESTESTS_STATIC = "";
        protected string APPLIEDCHANGESTESTS_ROTATE = "";
        protected string APPLIEDCHANGESCHANGES = "";

        protected List<StoredValue> STOREDVALUES = new List<StoredValue>();

        protected bool m_EverTuned = false;

        protected List<ParameterID> parametersToWrite = new List<ParameterID>();

        protected Dictionary<ParameterID, StoredValue> m_ChangedParamValues = new Dictionary<ParameterID, StoredValue>(64);

        protected ParamIDDValNeedwrite StoredMaxFwdSpeed = new ParamIDDValNeedwrite(new ParameterID(0, 520, ParameterType.RealParameter), 0, false);

        protected ParamIDValNeedwrite P_LogicMask = new ParamIDValNeedwrite(new ParameterID(0, 324, ParameterType.RealParameter), 0, false);

        protected StructReferenceOrFeedBackInfo referenceAndFeedbackInfo = new StructReferenceOrFeedBackInfo();
        protected bool m_IsOnline;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF753_AutoTune));
            this.Label2 = new System.Windows.Forms.Label();
            this.Label6 = new System.Windows.Forms.Label();
            this.RichTextBox1 = new System.Windows.Forms.RichTextBox();
            this.CautionText = new System.Windows.Forms.RichTextBox();
            this.driveControl = new RADrvWizardControls.DriveControl();
            this.titleLabel = new System.Windows.Forms.Label();
            this.testPanel = new System.Windows.Forms.Panel();
            this.infoLabel = new System.Windows.Forms.Label();
            this.Panel1 = new System.Windows.Forms.Panel();
            this.rotatecompletedPicture = new System.Windows.Forms.PictureBox();
            this.rotatecompletedLabel = new System.Windows.Forms.Label();
            this.Label1 = new System.Windows.Forms.Label();
            this.checkPanel = new System.Windows.Forms.Panel();
            this.staticcompletedPicture = new System.Windows.Forms.PictureBox();
            this.staticcompletedLabel = new System.Windows.Forms.Label();
            this.StaticTuneButton = new System.Windows.Forms.Button();
            this.RotateTuneButton = new System.Windows.Forms.Button();
            this.calculatePanel = new System.Windows.Forms.Panel();
            this.Label4 = new System.Windows.Forms.Label();
            this.faultPanel = new System.Windows.Forms.Panel();
            this.Label8 = new System.Windows.Forms.Label();
            this.parameterDescUnits2 = new RADrvWizardControls.ParameterDescUnits();
            this.ixovoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.parameterDescUnits3 = new RADrvWizardControls.ParameterDescUnits();
            this.fluxcurrentrefTextBox = new RADrvWizardControls.ParameterTextBox();
            this.parameterDescUnits1 = new RADrvWizardControls.ParameterDescUnits();
            this.irvoltagedropTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TorquePanel = new System.Windows.Forms.Panel();
            this.parameterDescUnits4 = new RADrvWizardControls.ParameterDescUnits();
            this.torqueTextBox = new RADrvWizardControls.ParameterTextBox();
            this.TorqueDescLabel = new System.Windows.Forms.Label();
            this.testPanel.SuspendLayout();
            this.Panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).BeginInit();
            this.checkPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).BeginInit();
            this.calculatePanel.SuspendLayout();
            this.faultPanel.SuspendLayout();
            this.parameterDescUnits2.SuspendLayout();
            this.parameterDescUnits3.SuspendLayout();
            this.parameterDescUnits1.SuspendLayout();
            this.TorquePanel.SuspendLayout();
            this.parameterDescUnits4.SuspendLayout();
            this.SuspendLayout();
            // 
            // Label2
            // 
            this.Label2.AccessibleDescription = null;
            this.Label2.AccessibleName = null;
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Font = null;
            this.Label2.Name = "Label2";
            // 
            // Label6
            // 
            this.Label6.AccessibleDescription = null;
            this.Label6.AccessibleName = null;
            resources.ApplyResources(this.Label6, "Label6");
            this.Label6.Font = null;
            this.Label6.Name = "Label6";
            // 
            // RichTextBox1
            // 
            this.RichTextBox1.AccessibleDescription = null;
            this.RichTextBox1.AccessibleName = null;
            resources.ApplyResources(this.RichTextBox1, "RichTextBox1");
            this.RichTextBox1.BackColor = System.Drawing.SystemColors.Control;
            this.RichTextBox1.BackgroundImage = null;
            this.RichTextBox1.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.RichTextBox1.Font = null;
            this.RichTextBox1.Name = "RichTextBox1";
            this.RichTextBox1.ReadOnly = true;
            // 
            // CautionText
            // 
            this.CautionText.AccessibleDescription = null;
            this.CautionText.AccessibleName = null;
            resources.ApplyResources(this.CautionText, "CautionText");
            this.CautionText.BackColor = System.Drawing.SystemColors.Control;
            this.CautionText.BackgroundImage = null;
            this.CautionText.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.CautionText.Font = null;
            this.CautionText.Name = "CautionText";
            this.CautionText.ReadOnly = true;
            // 
            // driveControl
            // 
            this.driveControl.AccessibleDescription = null;
            this.driveControl.AccessibleName = null;
            resources.ApplyResources(this.driveControl, "driveControl");
            this.driveControl.BackColor = System.Drawing.SystemColors.ControlText;
            this.driveControl.BackgroundImage = null;
            this.driveControl.DriveLogicCommand = ((ushort)(0));
            this.driveControl.Font = null;
            this.driveControl.Name = "driveControl";
            // 
            // titleLabel
            // 
            this.titleLabel.AccessibleDescription = null;
            this.titleLabel.AccessibleName = null;
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // testPanel
            // 
            this.testPanel.AccessibleDescription = null;
            this.testPanel.AccessibleName = null;
            resources.ApplyResources(this.testPanel, "testPanel");
            this.testPanel.BackgroundImage = null;
            this.testPanel.Controls.Add(this.infoLabel);
            this.testPanel.Controls.Add(this.Panel1);
            this.testPanel.Controls.Add(this.Label1);
            this.testPanel.Controls.Add(this.checkPanel);
            this.testPanel.Controls.Add(this.StaticTuneButton);
            this.testPanel.Controls.Add(this.RotateTuneButton);
            this.testPanel.Font = null;
            this.testPanel.Name = "testPanel";
            // 
            // infoLabel
            // 
            this.infoLabel.AccessibleDescription = null;
            this.infoLabel.AccessibleName = null;
            resources.ApplyResources(this.infoLabel, "infoLabel");
            this.infoLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.infoLabel.Name = "infoLabel";
            // 
            // Panel1
            // 
            this.Panel1.AccessibleDescription = null;
            this.Panel1.AccessibleName = null;
            resources.ApplyResources(this.Panel1, "Panel1");
            this.Panel1.BackgroundImage = null;
            this.Panel1.Controls.Add(this.rotatecompletedPicture);
            this.Panel1.Controls.Add(this.rotatecompletedLabel);
            this.Panel1.Font = null;
            this.Panel1.Name = "Panel1";
            // 
            // rotatecompletedPicture
            // 
            this.rotatecompletedPicture.AccessibleDescription = null;
            this.rotatecompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.rotatecompletedPicture, "rotatecompletedPicture");
            this.rotatecompletedPicture.BackgroundImage = null;
            this.rotatecompletedPicture.Font = null;
            this.rotatecompletedPicture.ImageLocation = null;
            this.rotatecompletedPicture.Name = "rotatecompletedPicture";
            this.rotatecompletedPicture.TabStop = false;
            // 
            // rotatecompletedLabel
            // 
            this.rotatecompletedLabel.AccessibleDescription = null;
            this.rotatecompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.rotatecompletedLabel, "rotatecompletedLabel");
            this.rotatecompletedLabel.Font = null;
            this.rotatecompletedLabel.Name = "rotatecompletedLabel";
            // 
            // Label1
            // 
            this.Label1.AccessibleDescription = null;
            this.Label1.AccessibleName = null;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Font = null;
            this.Label1.Name = "Label1";
            // 
            // checkPanel
            // 
            this.checkPanel.AccessibleDescription = null;
            this.checkPanel.AccessibleName = null;
            resources.ApplyResources(this.checkPanel, "checkPanel");
            this.checkPanel.BackgroundImage = null;
            this.checkPanel.Controls.Add(this.staticcompletedPicture);
            this.checkPanel.Controls.Add(this.staticcompletedLabel);
            this.checkPanel.Font = null;
            this.checkPanel.Name = "checkPanel";
            // 
            // staticcompletedPicture
            // 
            this.staticcompletedPicture.AccessibleDescription = null;
            this.staticcompletedPicture.AccessibleName = null;
            resources.ApplyResources(this.staticcompletedPicture, "staticcompletedPicture");
            this.staticcompletedPicture.BackgroundImage = null;
            this.staticcompletedPicture.Font = null;
            this.staticcompletedPicture.ImageLocation = null;
            this.staticcompletedPicture.Name = "staticcompletedPicture";
            this.staticcompletedPicture.TabStop = false;
            // 
            // staticcompletedLabel
            // 
            this.staticcompletedLabel.AccessibleDescription = null;
            this.staticcompletedLabel.AccessibleName = null;
            resources.ApplyResources(this.staticcompletedLabel, "staticcompletedLabel");
            this.staticcompletedLabel.Font = null;
            this.staticcompletedLabel.Name = "staticcompletedLabel";
            // 
            // StaticTuneButton
            // 
            this.StaticTuneButton.AccessibleDescription = null;
            this.StaticTuneButton.AccessibleName = null;
            resources.ApplyResources(this.StaticTuneButton, "StaticTuneButton");
            this.StaticTuneButton.BackgroundImage = null;
            this.StaticTuneButton.Font = null;
            this.StaticTuneButton.Name = "StaticTuneButton";
            this.StaticTuneButton.Click += new System.EventHandler(this.StaticTuneButton_Click);
            // 
            // RotateTuneButton
            // 
            this.RotateTuneButton.AccessibleDescription = null;
            this.RotateTuneButton.AccessibleName = null;
            resources.ApplyResources(this.RotateTuneButton, "RotateTuneButton");
            this.RotateTuneButton.BackgroundImage = null;
            this.RotateTuneButton.Font = null;
            this.RotateTuneButton.Name = "RotateTuneButton";
            this.RotateTuneButton.Click += new System.EventHandler(this.RotateTuneButton_Click);
            // 
            // calculatePanel
            // 
            this.calculatePanel.AccessibleDescription = null;
            this.calculatePanel.AccessibleName = null;
            resources.ApplyResources(this.calculatePanel, "calculatePanel");
            this.calculatePanel.BackgroundImage = null;
            this.calculatePanel.Controls.Add(this.Label4);
            this.calculatePanel.Controls.Add(this.faultPanel);
            this.calculatePanel.Controls.Add(this.parameterDescUnits2);
            this.calculatePanel.Controls.Add(this.parameterDescUnits3);
            this.calculatePanel.Controls.Add(this.parameterDescUnits1);
            this.calculatePanel.Font = null;
            this.calculatePanel.Name = "calculatePanel";
            // 
            // Label4
            // 
            this.Label4.AccessibleDescription = null;
            this.Label4.AccessibleName = null;
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Font = null;
            this.Label4.Name = "Label4";
            // 
            // faultPanel
            // 
            this.faultPanel.AccessibleDescription = null;
            this.faultPanel.AccessibleName = null;
            resources.ApplyResources(this.faultPanel, "faultPanel");
            this.faultPanel.BackgroundImage = null;
            this.faultPanel.Controls.Add(this.Label8);
            this.faultPanel.Font = null;
            this.faultPanel.Name = "faultPanel";
            // 
            // Label8
            // 
            this.Label8.AccessibleDescription = null;
            this.Label8.AccessibleName = null;
            resources.ApplyResources(this.Label8, "Label8");
            this.Label8.Font = null;
            this.Label8.Name = "Label8";
            // 
            // parameterDescUnits2
            // 
            this.parameterDescUnits2.AccessibleDescription = null;
            this.parameterDescUnits2.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits2, "parameterDescUnits2");
            this.parameterDescUnits2.BackgroundImage = null;
            this.parameterDescUnits2.Controls.Add(this.ixovoltagedropTextBox);
            this.parameterDescUnits2.Font = null;
            this.parameterDescUnits2.Name = "parameterDescUnits2";
            // 
            // ixovoltagedropTextBox
            // 
            this.ixovoltagedropTextBox.AccessibleDescription = null;
            this.ixovoltagedropTextBox.AccessibleName = null;
            resources.ApplyResources(this.ixovoltagedropTextBox, "ixovoltagedropTextBox");
            this.ixovoltagedropTextBox.BackgroundImage = null;
            this.ixovoltagedropTextBox.Font = null;
            this.ixovoltagedropTextBox.KeepFocusWhenInvalid = false;
            this.ixovoltagedropTextBox.Name = "ixovoltagedropTextBox";
            this.ixovoltagedropTextBox.OverrideParameterBounds = false;
            this.ixovoltagedropTextBox.ParameterID = new ParameterID(0, 74, ParameterType.RealParameter);
            this.ixovoltagedropTextBox.ParameterNumber = 74;
            this.ixovoltagedropTextBox.PortNumber = 0;
            this.ixovoltagedropTextBox.UserEngMaxValue = "0";
            this.ixovoltagedropTextBox.UserEngMinValue = "0";
            this.ixovoltagedropTextBox.UserInternalMaxValue = ((long)(0));
            this.ixovoltagedropTextBox.UserInternalMinValue = ((long)(0));
            // 
            // parameterDescUnits3
            // 
            this.parameterDescUnits3.AccessibleDescription = null;
            this.parameterDescUnits3.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits3, "parameterDescUnits3");
            this.parameterDescUnits3.BackgroundImage = null;
            this.parameterDescUnits3.Controls.Add(this.fluxcurrentrefTextBox);
            this.parameterDescUnits3.Font = null;
            this.parameterDescUnits3.Name = "parameterDescUnits3";
            // 
            // fluxcurrentrefTextBox
            // 
            this.fluxcurrentrefTextBox.AccessibleDescription = null;
            this.fluxcurrentrefTextBox.AccessibleName = null;
            resources.ApplyResources(this.fluxcurrentrefTextBox, "fluxcurrentrefTextBox");
            this.fluxcurrentrefTextBox.BackgroundImage = null;
            this.fluxcurrentrefTextBox.Font = null;
            this.fluxcurrentrefTextBox.KeepFocusWhenInvalid = false;
            this.fluxcurrentrefTextBox.Name = "fluxcurrentrefTextBox";
            this.fluxcurrentrefTextBox.OverrideParameterBounds = false;
            this.fluxcurrentrefTextBox.ParameterID = new ParameterID(0, 75, ParameterType.RealParameter);
            this.fluxcurrentrefTextBox.ParameterNumber = 75;
            this.fluxcurrentrefTextBox.PortNumber = 0;
            this.fluxcurrentrefTextBox.UserEngMaxValue = "0";
            this.fluxcurrentrefTextBox.UserEngMinValue = "0";
            this.fluxcurrentrefTextBox.UserInternalMaxValue = ((long)(0));
            this.fluxcurrentrefTextBox.UserInternalMinValue = ((long)(0));
            // 
            // parameterDescUnits1
            // 
            this.parameterDescUnits1.AccessibleDescription = null;
            this.parameterDescUnits1.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits1, "parameterDescUnits1");
            this.parameterDescUnits1.BackgroundImage = null;
            this.parameterDescUnits1.Controls.Add(this.irvoltagedropTextBox);
            this.parameterDescUnits1.Font = null;
            this.parameterDescUnits1.Name = "parameterDescUnits1";
            this.parameterDescUnits1.Tag = "";
            // 
            // irvoltagedropTextBox
            // 
            this.irvoltagedropTextBox.AccessibleDescription = null;
            this.irvoltagedropTextBox.AccessibleName = null;
            resources.ApplyResources(this.irvoltagedropTextBox, "irvoltagedropTextBox");
            this.irvoltagedropTextBox.BackgroundImage = null;
            this.irvoltagedropTextBox.Font = null;
            this.irvoltagedropTextBox.KeepFocusWhenInvalid = false;
            this.irvoltagedropTextBox.Name = "irvoltagedropTextBox";
            this.irvoltagedropTextBox.OverrideParameterBounds = false;
            this.irvoltagedropTextBox.ParameterID = new ParameterID(0, 73, ParameterType.RealParameter);
            this.irvoltagedropTextBox.ParameterNumber = 73;
            this.irvoltagedropTextBox.PortNumber = 0;
            this.irvoltagedropTextBox.UserEngMaxValue = "0";
            this.irvoltagedropTextBox.UserEngMinValue = "0";
            this.irvoltagedropTextBox.UserInternalMaxValue = ((long)(0));
            this.irvoltagedropTextBox.UserInternalMinValue = ((long)(0));
            // 
            // TorquePanel
            // 
            this.TorquePanel.AccessibleDescription = null;
            this.TorquePanel.AccessibleName = null;
            resources.ApplyResources(this.TorquePanel, "TorquePanel");
            this.TorquePanel.BackgroundImage = null;
            this.TorquePanel.Controls.Add(this.parameterDescUnits4);
            this.TorquePanel.Controls.Add(this.TorqueDescLabel);
            this.TorquePanel.Font = null;
            this.TorquePanel.Name = "TorquePanel";
            // 
            // parameterDescUnits4
            // 
            this.parameterDescUnits4.AccessibleDescription = null;
            this.parameterDescUnits4.AccessibleName = null;
            resources.ApplyResources(this.parameterDescUnits4, "parameterDescUnits4");
            this.parameterDescUnits4.BackgroundImage = null;
            this.parameterDescUnits4.Controls.Add(this.torqueTextBox);
            this.parameterDescUnits4.Font = null;
            this.parameterDescUnits4.Name = "parameterDescUnits4";
            // 
            // torqueTextBox
            // 
            this.torqueTextBox.AccessibleDescription = null;
            this.torqueTextBox.AccessibleName = null;
            resources.ApplyResources(this.torqueTextBox, "torqueTextBox");
            this.torqueTextBox.BackgroundImage = null;
            this.torqueTextBox.Font = null;
            this.torqueTextBox.KeepFocusWhenInvalid = false;
            this.torqueTextBox.Name = "torqueTextBox";
            this.torqueTextBox.OverrideParameterBounds = false;
            this.torqueTextBox.ParameterID = new ParameterID(0, 71, ParameterType.RealParameter);
            this.torqueTextBox.ParameterNumber = 71;
            this.torqueTextBox.PortNumber = 0;
            this.torqueTextBox.UserEngMaxValue = "0";
            this.torqueTextBox.UserEngMinValue = "0";
            this.torqueTextBox.UserInternalMaxValue = ((long)(0));
            this.torqueTextBox.UserInternalMinValue = ((long)(0));
            // 
            // TorqueDescLabel
            // 
            this.TorqueDescLabel.AccessibleDescription = null;
            this.TorqueDescLabel.AccessibleName = null;
            resources.ApplyResources(this.TorqueDescLabel, "TorqueDescLabel");
            this.TorqueDescLabel.Font = null;
            this.TorqueDescLabel.Name = "TorqueDescLabel";
            // 
            // PF753_AutoTune
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Controls.Add(this.TorquePanel);
            this.Controls.Add(this.calculatePanel);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.Label6);
            this.Controls.Add(this.RichTextBox1);
            this.Controls.Add(this.CautionText);
            this.Controls.Add(this.driveControl);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.testPanel);
            this.Font = null;
            this.Name = "PF753_AutoTune";
            this.testPanel.ResumeLayout(false);
            this.Panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rotatecompletedPicture)).EndInit();
            this.checkPanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.staticcompletedPicture)).EndInit();
            this.calculatePanel.ResumeLayout(false);
            this.faultPanel.ResumeLayout(false);
            this.parameterDescUnits2.ResumeLayout(false);
            this.parameterDescUnits2.PerformLayout();
            this.parameterDescUnits3.ResumeLayout(false);
            this.parameterDescUnits3.PerformLayout();
            this.parameterDescUnits1.ResumeLayout(false);
            this.parameterDescUnits1.PerformLayout();
            this.TorquePanel.ResumeLayout(false);
            this.parameterDescUnits4.ResumeLayout(false);
            this.parameterDescUnits4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
