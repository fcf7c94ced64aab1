using ZenmeTro;
using RADrvWizardControls;
using System;
using System.Windows.Forms;
using System.Collections.Generic;
namespace PF525StepLogicWizard
{
    public class CommonSettingsPage : WizardPage
    {
        private Dictionary<ParameterComboBox, Label> CBToLabelDictionary = new Dictionary<ParameterComboBox, Label>();

        /// <summary>
        /// Position Ref #
        /// </summary>
        private readonly int SPEED_REF_POSITIONING = 16;

        /// <summary>
        /// Encoder quadrature
        /// </summary>
        private readonly int MOTOR_FDBK_QUADRATURE = 4;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonSettingsPage));
            this.label1 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.lblDigIn8Err = new System.Windows.Forms.Label();
            this.lblDigIn7Err = new System.Windows.Forms.Label();
            this.lblDigIn6Err = new System.Windows.Forms.Label();
            this.lblDigIn5Err = new System.Windows.Forms.Label();
            this.lblDigIn3Err = new System.Windows.Forms.Label();
            this.lblDigIn2Err = new System.Windows.Forms.Label();
            this.lblSpeedRef12 = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.OptoOut2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.optoout2label = new System.Windows.Forms.Label();
            this.digin5label = new System.Windows.Forms.Label();
            this.DigitalIn8ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digin6label = new System.Windows.Forms.Label();
            this.DigitalIn7ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.OptoOut1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.RelayOut1ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.RelayOut2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digin7label = new System.Windows.Forms.Label();
            this.Accel1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.SetDigitalInBtn = new System.Windows.Forms.Button();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.DigitalIn3ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DigitalIn2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.digin3label = new System.Windows.Forms.Label();
            this.digin8label = new System.Windows.Forms.Label();
            this.digin2label = new System.Windows.Forms.Label();
            this.optoout1label = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.SpeedRefComboBox = new RADrvWizardControls.ParameterComboBox();
            this.lblSpeedRef1 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.MaxFreqTextBox = new RADrvWizardControls.ParameterTextBox();
            this.label12 = new System.Windows.Forms.Label();
            this.Decel2TextBox = new RADrvWizardControls.ParameterTextBox();
            this.Decel1TextBox = new RADrvWizardControls.ParameterTextBox();
            this.Accel2TextBox = new RADrvWizardControls.ParameterTextBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label18 = new System.Windows.Forms.Label();
            this.relayout2label = new System.Windows.Forms.Label();
            this.relayout1label = new System.Windows.Forms.Label();
            this.DigitalIn6ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.DigitalIn5ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.Accel2Label = new System.Windows.Forms.Label();
            this.maxFreqLabel = new System.Windows.Forms.Label();
            this.decel2Label = new System.Windows.Forms.Label();
            this.AccelLbl = new System.Windows.Forms.Label();
            this.decelLabel = new System.Windows.Forms.Label();
            this.label33 = new System.Windows.Forms.Label();
            this.SetSpeedRefBtn = new System.Windows.Forms.Button();
            this.SetDigitalOutBtn = new System.Windows.Forms.Button();
            this.m_MotorFdbkComboBox = new RADrvWizardControls.ParameterComboBox();
            this.revDisableLabel = new System.Windows.Forms.Label();
            this.RevDisableComboBox = new RADrvWizardControls.ParameterComboBox();
            this.MotorFdbckLabel = new System.Windows.Forms.Label();
            this.lblSpeedRef32 = new System.Windows.Forms.Label();
            this.lblSpeedRef22 = new System.Windows.Forms.Label();
            this.SpeedRef3ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.lblSpeedRef3 = new System.Windows.Forms.Label();
            this.SpeedRef2ComboBox = new RADrvWizardControls.ParameterComboBox();
            this.lblSpeedRef2 = new System.Windows.Forms.Label();
            this.lblSelectPosition = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label6
            // 
            resources.ApplyResources(this.label6, "label6");
            this.label6.Name = "label6";
            // 
            // lblDigIn8Err
            // 
            resources.ApplyResources(this.lblDigIn8Err, "lblDigIn8Err");
            this.lblDigIn8Err.Name = "lblDigIn8Err";
            // 
            // lblDigIn7Err
            // 
            resources.ApplyResources(this.lblDigIn7Err, "lblDigIn7Err");
            this.lblDigIn7Err.Name = "lblDigIn7Err";
            // 
            // lblDigIn6Err
            // 
            resources.ApplyResources(this.lblDigIn6Err, "lblDigIn6Err");
            this.lblDigIn6Err.Name = "lblDigIn6Err";
            // 
            // lblDigIn5Err
            // 
            resources.ApplyResources(this.lblDigIn5Err, "lblDigIn5Err");
            this.lblDigIn5Err.Name = "lblDigIn5Err";
            // 
            // lblDigIn3Err
            // 
            resources.ApplyResources(this.lblDigIn3Err, "lblDigIn3Err");
            this.lblDigIn3Err.Name = "lblDigIn3Err";
            // 
            // lblDigIn2Err
            // 
            resources.ApplyResources(this.lblDigIn2Err, "lblDigIn2Err");
            this.lblDigIn2Err.Name = "lblDigIn2Err";
            // 
            // lblSpeedRef12
            // 
            resources.ApplyResources(this.lblSpeedRef12, "lblSpeedRef12");
            this.lblSpeedRef12.Name = "lblSpeedRef12";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // OptoOut2ComboBox
            // 
            this.OptoOut2ComboBox.AllowReserved = false;
            this.OptoOut2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptoOut2ComboBox.HideReserved = true;
            this.OptoOut2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.OptoOut2ComboBox, "OptoOut2ComboBox");
            this.OptoOut2ComboBox.Name = "OptoOut2ComboBox";
            this.OptoOut2ComboBox.ParameterID = new ParameterID(((ushort)(0)), 72, ParameterType.RealParameter);
            this.OptoOut2ComboBox.ParameterNumber = ((ushort)(72));
            this.OptoOut2ComboBox.PortNumber = ((ushort)(0));
            this.OptoOut2ComboBox.SelectedEnum = -1;
            // 
            // optoout2label
            // 
            resources.ApplyResources(this.optoout2label, "optoout2label");
            this.optoout2label.Name = "optoout2label";
            // 
            // digin5label
            // 
            resources.ApplyResources(this.digin5label, "digin5label");
            this.digin5label.Name = "digin5label";
            // 
            // DigitalIn8ComboBox
            // 
            this.DigitalIn8ComboBox.AllowReserved = false;
            this.DigitalIn8ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn8ComboBox.HideReserved = true;
            this.DigitalIn8ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn8ComboBox, "DigitalIn8ComboBox");
            this.DigitalIn8ComboBox.Name = "DigitalIn8ComboBox";
            this.DigitalIn8ComboBox.ParameterID = new ParameterID(((ushort)(0)), 68, ParameterType.RealParameter);
            this.DigitalIn8ComboBox.ParameterNumber = ((ushort)(68));
            this.DigitalIn8ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn8ComboBox.SelectedEnum = -1;
            this.DigitalIn8ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // digin6label
            // 
            resources.ApplyResources(this.digin6label, "digin6label");
            this.digin6label.Name = "digin6label";
            // 
            // DigitalIn7ComboBox
            // 
            this.DigitalIn7ComboBox.AllowReserved = false;
            this.DigitalIn7ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn7ComboBox.HideReserved = true;
            this.DigitalIn7ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn7ComboBox, "DigitalIn7ComboBox");
            this.DigitalIn7ComboBox.Name = "DigitalIn7ComboBox";
            this.DigitalIn7ComboBox.ParameterID = new ParameterID(((ushort)(0)), 67, ParameterType.RealParameter);
            this.DigitalIn7ComboBox.ParameterNumber = ((ushort)(67));
            this.DigitalIn7ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn7ComboBox.SelectedEnum = -1;
            this.DigitalIn7ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // OptoOut1ComboBox
            // 
            this.OptoOut1ComboBox.AllowReserved = false;
            this.OptoOut1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.OptoOut1ComboBox.HideReserved = true;
            this.OptoOut1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.OptoOut1ComboBox, "OptoOut1ComboBox");
            this.OptoOut1ComboBox.Name = "OptoOut1ComboBox";
            this.OptoOut1ComboBox.ParameterID = new ParameterID(((ushort)(0)), 69, ParameterType.RealParameter);
            this.OptoOut1ComboBox.ParameterNumber = ((ushort)(69));
            this.OptoOut1ComboBox.PortNumber = ((ushort)(0));
            this.OptoOut1ComboBox.SelectedEnum = -1;
            // 
            // RelayOut1ComboBox
            // 
            this.RelayOut1ComboBox.AllowReserved = false;
            this.RelayOut1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RelayOut1ComboBox.HideReserved = true;
            this.RelayOut1ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RelayOut1ComboBox, "RelayOut1ComboBox");
            this.RelayOut1ComboBox.Name = "RelayOut1ComboBox";
            this.RelayOut1ComboBox.ParameterID = new ParameterID(((ushort)(0)), 76, ParameterType.RealParameter);
            this.RelayOut1ComboBox.ParameterNumber = ((ushort)(76));
            this.RelayOut1ComboBox.PortNumber = ((ushort)(0));
            this.RelayOut1ComboBox.SelectedEnum = -1;
            // 
            // RelayOut2ComboBox
            // 
            this.RelayOut2ComboBox.AllowReserved = false;
            this.RelayOut2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RelayOut2ComboBox.HideReserved = true;
            this.RelayOut2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RelayOut2ComboBox, "RelayOut2ComboBox");
            this.RelayOut2ComboBox.Name = "RelayOut2ComboBox";
            this.RelayOut2ComboBox.ParameterID = new ParameterID(((ushort)(0)), 81, ParameterType.RealParameter);
            this.RelayOut2ComboBox.ParameterNumber = ((ushort)(81));
            this.RelayOut2ComboBox.PortNumber = ((ushort)(0));
            this.RelayOut2ComboBox.SelectedEnum = -1;
            // 
            // digin7label
            // 
            resources.ApplyResources(this.digin7label, "digin7label");
            this.digin7label.Name = "digin7label";
            // 
            // Accel1TextBox
            // 
            this.Accel1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Accel1TextBox, "Accel1TextBox");
            this.Accel1TextBox.Name = "Accel1TextBox";
            this.Accel1TextBox.OverrideParameterBounds = false;
            this.Accel1TextBox.ParameterID = new ParameterID(((ushort)(0)), 41, ParameterType.RealParameter);
            this.Accel1TextBox.ParameterNumber = ((ushort)(41));
            this.Accel1TextBox.PortNumber = ((ushort)(0));
            this.Accel1TextBox.UserEngMaxValue = "0";
            this.Accel1TextBox.UserEngMinValue = "0";
            this.Accel1TextBox.UserInternalMaxValue = 0;
            this.Accel1TextBox.UserInternalMinValue = 0;
            // 
            // SetDigitalInBtn
            // 
            resources.ApplyResources(this.SetDigitalInBtn, "SetDigitalInBtn");
            this.SetDigitalInBtn.Name = "SetDigitalInBtn";
            this.SetDigitalInBtn.Click += new System.EventHandler(this.SetDigitalInBtn_Click);
            // 
            // groupBox3
            // 
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // DigitalIn3ComboBox
            // 
            this.DigitalIn3ComboBox.AllowReserved = false;
            this.DigitalIn3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn3ComboBox.HideReserved = true;
            this.DigitalIn3ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn3ComboBox, "DigitalIn3ComboBox");
            this.DigitalIn3ComboBox.Name = "DigitalIn3ComboBox";
            this.DigitalIn3ComboBox.ParameterID = new ParameterID(((ushort)(0)), 63, ParameterType.RealParameter);
            this.DigitalIn3ComboBox.ParameterNumber = ((ushort)(63));
            this.DigitalIn3ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn3ComboBox.SelectedEnum = -1;
            this.DigitalIn3ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // DigitalIn2ComboBox
            // 
            this.DigitalIn2ComboBox.AllowReserved = false;
            this.DigitalIn2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn2ComboBox.HideReserved = true;
            this.DigitalIn2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn2ComboBox, "DigitalIn2ComboBox");
            this.DigitalIn2ComboBox.Name = "DigitalIn2ComboBox";
            this.DigitalIn2ComboBox.ParameterID = new ParameterID(((ushort)(0)), 62, ParameterType.RealParameter);
            this.DigitalIn2ComboBox.ParameterNumber = ((ushort)(62));
            this.DigitalIn2ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn2ComboBox.SelectedEnum = -1;
            this.DigitalIn2ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // digin3label
            // 
            resources.ApplyResources(this.digin3label, "digin3label");
            this.digin3label.Name = "digin3label";
            // 
            // digin8label
            // 
            resources.ApplyResources(this.digin8label, "digin8label");
            this.digin8label.Name = "digin8label";
            // 
            // digin2label
            // 
            resources.ApplyResources(this.digin2label, "digin2label");
            this.digin2label.Name = "digin2label";
            // 
            // optoout1label
            // 
            resources.ApplyResources(this.optoout1label, "optoout1label");
            this.optoout1label.Name = "optoout1label";
            // 
            // label7
            // 
            resources.ApplyResources(this.label7, "label7");
            this.label7.Name = "label7";
            // 
            // SpeedRefComboBox
            // 
            this.SpeedRefComboBox.AllowReserved = false;
            this.SpeedRefComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRefComboBox.HideReserved = true;
            this.SpeedRefComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRefComboBox, "SpeedRefComboBox");
            this.SpeedRefComboBox.Name = "SpeedRefComboBox";
            this.SpeedRefComboBox.ParameterID = new ParameterID(((ushort)(0)), 47, ParameterType.RealParameter);
            this.SpeedRefComboBox.ParameterNumber = ((ushort)(47));
            this.SpeedRefComboBox.PortNumber = ((ushort)(0));
            this.SpeedRefComboBox.SelectedEnum = -1;
            this.SpeedRefComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            // 
            // lblSpeedRef1
            // 
            resources.ApplyResources(this.lblSpeedRef1, "lblSpeedRef1");
            this.lblSpeedRef1.Name = "lblSpeedRef1";
            // 
            // label8
            // 
            resources.ApplyResources(this.label8, "label8");
            this.label8.Name = "label8";
            // 
            // MaxFreqTextBox
            // 
            this.MaxFreqTextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.MaxFreqTextBox, "MaxFreqTextBox");
            this.MaxFreqTextBox.Name = "MaxFreqTextBox";
            this.MaxFreqTextBox.OverrideParameterBounds = false;
            this.MaxFreqTextBox.ParameterID = new ParameterID(((ushort)(0)), 44, ParameterType.RealParameter);
            this.MaxFreqTextBox.ParameterNumber = ((ushort)(44));
            this.MaxFreqTextBox.PortNumber = ((ushort)(0));
            this.MaxFreqTextBox.UserEngMaxValue = "0";
            this.MaxFreqTextBox.UserEngMinValue = "0";
            this.MaxFreqTextBox.UserInternalMaxValue = 0;
            this.MaxFreqTextBox.UserInternalMinValue = 0;
            this.MaxFreqTextBox.TextChanged += new System.EventHandler(this.MaxFreqTextBox_TextChanged);
            // 
            // label12
            // 
            resources.ApplyResources(this.label12, "label12");
            this.label12.Name = "label12";
            // 
            // Decel2TextBox
            // 
            this.Decel2TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Decel2TextBox, "Decel2TextBox");
            this.Decel2TextBox.Name = "Decel2TextBox";
            this.Decel2TextBox.OverrideParameterBounds = false;
            this.Decel2TextBox.ParameterID = new ParameterID(((ushort)(0)), 443, ParameterType.RealParameter);
            this.Decel2TextBox.ParameterNumber = ((ushort)(443));
            this.Decel2TextBox.PortNumber = ((ushort)(0));
            this.Decel2TextBox.UserEngMaxValue = "0";
            this.Decel2TextBox.UserEngMinValue = "0";
            this.Decel2TextBox.UserInternalMaxValue = 0;
            this.Decel2TextBox.UserInternalMinValue = 0;
            // 
            // Decel1TextBox
            // 
            this.Decel1TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Decel1TextBox, "Decel1TextBox");
            this.Decel1TextBox.Name = "Decel1TextBox";
            this.Decel1TextBox.OverrideParameterBounds = false;
            this.Decel1TextBox.ParameterID = new ParameterID(((ushort)(0)), 42, ParameterType.RealParameter);
            this.Decel1TextBox.ParameterNumber = ((ushort)(42));
            this.Decel1TextBox.PortNumber = ((ushort)(0));
            this.Decel1TextBox.UserEngMaxValue = "0";
            this.Decel1TextBox.UserEngMinValue = "0";
            this.Decel1TextBox.UserInternalMaxValue = 0;
            this.Decel1TextBox.UserInternalMinValue = 0;
            // 
            // Accel2TextBox
            // 
            this.Accel2TextBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.Accel2TextBox, "Accel2TextBox");
            this.Accel2TextBox.Name = "Accel2TextBox";
            this.Accel2TextBox.OverrideParameterBounds = false;
            this.Accel2TextBox.ParameterID = new ParameterID(((ushort)(0)), 442, ParameterType.RealParameter);
            this.Accel2TextBox.ParameterNumber = ((ushort)(442));
            this.Accel2TextBox.PortNumber = ((ushort)(0));
            this.Accel2TextBox.UserEngMaxValue = "0";
            this.Accel2TextBox.UserEngMinValue = "0";
            this.Accel2TextBox.UserInternalMaxValue = 0;
            this.Accel2TextBox.UserInternalMinValue = 0;
            // 
            // label17
            // 
            resources.ApplyResources(this.label17, "label17");
            this.label17.Name = "label17";
            // 
            // label18
            // 
            resources.ApplyResources(this.label18, "label18");
            this.label18.Name = "label18";
            // 
            // relayout2label
            // 
            resources.ApplyResources(this.relayout2label, "relayout2label");
            this.relayout2label.Name = "relayout2label";
            // 
            // relayout1label
            // 
            resources.ApplyResources(this.relayout1label, "relayout1label");
            this.relayout1label.Name = "relayout1label";
            // 
            // DigitalIn6ComboBox
            // 
            this.DigitalIn6ComboBox.AllowReserved = false;
            this.DigitalIn6ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn6ComboBox.HideReserved = true;
            this.DigitalIn6ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn6ComboBox, "DigitalIn6ComboBox");
            this.DigitalIn6ComboBox.Name = "DigitalIn6ComboBox";
            this.DigitalIn6ComboBox.ParameterID = new ParameterID(((ushort)(0)), 66, ParameterType.RealParameter);
            this.DigitalIn6ComboBox.ParameterNumber = ((ushort)(66));
            this.DigitalIn6ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn6ComboBox.SelectedEnum = -1;
            this.DigitalIn6ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // DigitalIn5ComboBox
            // 
            this.DigitalIn5ComboBox.AllowReserved = false;
            this.DigitalIn5ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.DigitalIn5ComboBox.HideReserved = true;
            this.DigitalIn5ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.DigitalIn5ComboBox, "DigitalIn5ComboBox");
            this.DigitalIn5ComboBox.Name = "DigitalIn5ComboBox";
            this.DigitalIn5ComboBox.ParameterID = new ParameterID(((ushort)(0)), 65, ParameterType.RealParameter);
            this.DigitalIn5ComboBox.ParameterNumber = ((ushort)(65));
            this.DigitalIn5ComboBox.PortNumber = ((ushort)(0));
            this.DigitalIn5ComboBox.SelectedEnum = -1;
            this.DigitalIn5ComboBox.SelectedIndexChanged += new System.EventHandler(this.DigitalInComboBox_SelectedIndexChanged);
            // 
            // Accel2Label
            // 
            resources.ApplyResources(this.Accel2Label, "Accel2Label");
            this.Accel2Label.Name = "Accel2Label";
            // 
            // maxFreqLabel
            // 
            resources.ApplyResources(this.maxFreqLabel, "maxFreqLabel");
            this.maxFreqLabel.Name = "maxFreqLabel";
            // 
            // decel2Label
            // 
            resources.ApplyResources(this.decel2Label, "decel2Label");
            this.decel2Label.Name = "decel2Label";
            // 
            // AccelLbl
            // 
            resources.ApplyResources(this.AccelLbl, "AccelLbl");
            this.AccelLbl.Name = "AccelLbl";
            // 
            // decelLabel
            // 
            resources.ApplyResources(this.decelLabel, "decelLabel");
            this.decelLabel.Name = "decelLabel";
            // 
            // label33
            // 
            resources.ApplyResources(this.label33, "label33");
            this.label33.Name = "label33";
            // 
            // SetSpeedRefBtn
            // 
            resources.ApplyResources(this.SetSpeedRefBtn, "SetSpeedRefBtn");
            this.SetSpeedRefBtn.Name = "SetSpeedRefBtn";
            this.SetSpeedRefBtn.Click += new System.EventHandler(this.SetSpeedRefBtn_Click);
            // 
            // SetDigitalOutBtn
            // 
            resources.ApplyResources(this.SetDigitalOutBtn, "SetDigitalOutBtn");
            this.SetDigitalOutBtn.Name = "SetDigitalOutBtn";
            this.SetDigitalOutBtn.Click += new System.EventHandler(this.SetDigitalOutBtn_Click);
            // 
            // m_MotorFdbkComboBox
            // 
            this.m_MotorFdbkComboBox.AllowReserved = false;
            this.m_MotorFdbkComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.m_MotorFdbkComboBox.HideReserved = true;
            this.m_MotorFdbkComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.m_MotorFdbkComboBox, "m_MotorFdbkComboBox");
            this.m_MotorFdbkComboBox.Name = "m_MotorFdbkComboBox";
            this.m_MotorFdbkComboBox.ParameterID = new ParameterID(((ushort)(0)), 535, ParameterType.RealParameter);
            this.m_MotorFdbkComboBox.ParameterNumber = ((ushort)(535));
            this.m_MotorFdbkComboBox.PortNumber = ((ushort)(0));
            this.m_MotorFdbkComboBox.SelectedEnum = -1;
            // 
            // revDisableLabel
            // 
            resources.ApplyResources(this.revDisableLabel, "revDisableLabel");
            this.revDisableLabel.Name = "revDisableLabel";
            // 
            // RevDisableComboBox
            // 
            this.RevDisableComboBox.AllowReserved = false;
            this.RevDisableComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.RevDisableComboBox.HideReserved = true;
            this.RevDisableComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.RevDisableComboBox, "RevDisableComboBox");
            this.RevDisableComboBox.Name = "RevDisableComboBox";
            this.RevDisableComboBox.ParameterID = new ParameterID(((ushort)(0)), 544, ParameterType.RealParameter);
            this.RevDisableComboBox.ParameterNumber = ((ushort)(544));
            this.RevDisableComboBox.PortNumber = ((ushort)(0));
            this.RevDisableComboBox.SelectedEnum = -1;
            // 
            // MotorFdbckLabel
            // 
            resources.ApplyResources(this.MotorFdbckLabel, "MotorFdbckLabel");
            this.MotorFdbckLabel.Name = "MotorFdbckLabel";
            // 
            // lblSpeedRef32
            // 
            resources.ApplyResources(this.lblSpeedRef32, "lblSpeedRef32");
            this.lblSpeedRef32.Name = "lblSpeedRef32";
            // 
            // lblSpeedRef22
            // 
            resources.ApplyResources(this.lblSpeedRef22, "lblSpeedRef22");
            this.lblSpeedRef22.Name = "lblSpeedRef22";
            // 
            // SpeedRef3ComboBox
            // 
            this.SpeedRef3ComboBox.AllowReserved = false;
            this.SpeedRef3ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRef3ComboBox.HideReserved = true;
            this.SpeedRef3ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRef3ComboBox, "SpeedRef3ComboBox");
            this.SpeedRef3ComboBox.Name = "SpeedRef3ComboBox";
            this.SpeedRef3ComboBox.ParameterID = new ParameterID(((ushort)(0)), 51, ParameterType.RealParameter);
            this.SpeedRef3ComboBox.ParameterNumber = ((ushort)(51));
            this.SpeedRef3ComboBox.PortNumber = ((ushort)(0));
            this.SpeedRef3ComboBox.SelectedEnum = -1;
            this.SpeedRef3ComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            // 
            // lblSpeedRef3
            // 
            resources.ApplyResources(this.lblSpeedRef3, "lblSpeedRef3");
            this.lblSpeedRef3.Name = "lblSpeedRef3";
            // 
            // SpeedRef2ComboBox
            // 
            this.SpeedRef2ComboBox.AllowReserved = false;
            this.SpeedRef2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.SpeedRef2ComboBox.HideReserved = true;
            this.SpeedRef2ComboBox.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.SpeedRef2ComboBox, "SpeedRef2ComboBox");
            this.SpeedRef2ComboBox.Name = "SpeedRef2ComboBox";
            this.SpeedRef2ComboBox.ParameterID = new ParameterID(((ushort)(0)), 49, ParameterType.RealParameter);
            this.SpeedRef2ComboBox.ParameterNumber = ((ushort)(49));
            this.SpeedRef2ComboBox.PortNumber = ((ushort)(0));
            this.SpeedRef2ComboBox.SelectedEnum = -1;
            this.SpeedRef2ComboBox.SelectedIndexChanged += new System.EventHandler(this.SpeedRefComboBox_SelectionChangeCommitted);
            // 
            // lblSpeedRef2
            // 
            resources.ApplyResources(this.lblSpeedRef2, "lblSpeedRef2");
            this.lblSpeedRef2.Name = "lblSpeedRef2";
            // 
            // lblSelectPosition
            // 
            resources.ApplyResources(this.lblSelectPosition, "lblSelectPosition");
            this.lblSelectPosition.Name = "lblSelectPosition";
            // 
            // CommonSettingsPage
            // 
            this.Controls.Add(this.lblSelectPosition);
            this.Controls.Add(this.lblSpeedRef32);
            this.Controls.Add(this.lblSpeedRef22);
            this.Controls.Add(this.SpeedRef3ComboBox);
            this.Controls.Add(this.lblSpeedRef3);
            this.Controls.Add(this.SpeedRef2ComboBox);
            this.Controls.Add(this.lblSpeedRef2);
            this.Controls.Add(this.m_MotorFdbkComboBox);
            this.Controls.Add(this.revDisableLabel);
            this.Controls.Add(this.RevDisableComboBox);
            this.Controls.Add(this.MotorFdbckLabel);
            this.Controls.Add(this.lblDigIn8Err);
            this.Controls.Add(this.lblDigIn7Err);
            this.Controls.Add(this.lblDigIn6Err);
            this.Controls.Add(this.lblDigIn5Err);
            this.Controls.Add(this.lblDigIn3Err);
            this.Controls.Add(this.lblDigIn2Err);
            this.Controls.Add(this.lblSpeedRef12);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.OptoOut2ComboBox);
            this.Controls.Add(this.optoout2label);
            this.Controls.Add(this.digin5label);
            this.Controls.Add(this.DigitalIn8ComboBox);
            this.Controls.Add(this.digin6label);
            this.Controls.Add(this.DigitalIn7ComboBox);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.OptoOut1ComboBox);
            this.Controls.Add(this.RelayOut1ComboBox);
            this.Controls.Add(this.RelayOut2ComboBox);
            this.Controls.Add(this.digin7label);
            this.Controls.Add(this.Accel1TextBox);
            this.Controls.Add(this.SetDigitalInBtn);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.DigitalIn3ComboBox);
            this.Controls.Add(this.DigitalIn2ComboBox);
            this.Controls.Add(this.digin3label);
            this.Controls.Add(this.digin8label);
            this.Controls.Add(this.digin2label);
            this.Controls.Add(this.optoout1label);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.SpeedRefComboBox);
            this.Controls.Add(this.lblSpeedRef1);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.MaxFreqTextBox);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.Decel2TextBox);
            this.Controls.Add(this.Decel1TextBox);
            this.Controls.Add(this.Accel2TextBox);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label18);
            this.Controls.Add(this.relayout2label);
            this.Controls.Add(this.relayout1label);
            this.Controls.Add(this.DigitalIn6ComboBox);
            this.Controls.Add(this.DigitalIn5ComboBox);
            this.Controls.Add(this.Accel2Label);
            this.Controls.Add(this.maxFreqLabel);
            this.Controls.Add(this.decel2Label);
            this.Controls.Add(this.AccelLbl);
            this.Controls.Add(this.decelLabel);
            this.Controls.Add(this.label33);
            this.Controls.Add(this.SetSpeedRefBtn);
            this.Controls.Add(this.SetDigitalOutBtn);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label1);
            resources.ApplyResources(this, "$this");
            this.Name = "CommonSettingsPage";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #region Event Handlers
        private void SetSpeedRefBtn_Click(object sender, System.EventArgs e)
        {
            bool success = true;
            if (SpeedRefComboBox.Items.Count < 2)
            {
                success = SpeedRefComboBox.LoadParameterComboBox();
            }
            if (SpeedRef2ComboBox.Items.Count < 2)
            {
                success = SpeedRef2ComboBox.LoadParameterComboBox();
            }
            if (SpeedRef3ComboBox.Items.Count < 2)
            {
                success = SpeedRef3ComboBox.LoadParameterComboBox();
            }
            if (RevDisableComboBox.Items.Count < 2 && success)
            {
                success = RevDisableComboBox.LoadParameterComboBox();
            }
            if (m_MotorFdbkComboBox.Items.Count < 2 && success)
            {
                success = m_MotorFdbkComboBox.LoadParameterComboBox();
            }
            if ((SpeedRefComboBox.SelectedEnum != SPEED_REF_POSITIONING || RevDisableComboBox.SelectedIndex != 0 || m_MotorFdbkComboBox.SelectedIndex != MOTOR_FDBK_QUADRATURE) && success)
            {
                SpeedRefComboBox.SelectedEnum = SPEED_REF_POSITIONING;
                RevDisableComboBox.SelectedIndex = 0;
                m_MotorFdbkComboBox.SelectedIndex = MOTOR_FDBK_QUADRATURE;
                Dirty = true;
            }

        }

        void MaxFreqTextBox_TextChanged(object sender, System.EventArgs e)
        {
            if (!MaxFreqTextBox.IsValid())
                return;
            m_Wizard.MaxFreq = System.Convert.ToDouble(MaxFreqTextBox.Text);
        }
        private void SetDigitalInBtn_Click(object sender, System.EventArgs e)
        {
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn2ComboBox.ParameterNumber).SetInternalValue(24);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn3ComboBox.ParameterNumber).SetInternalValue(25);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn5ComboBox.ParameterNumber).SetInternalValue(37);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn6ComboBox.ParameterNumber).SetInternalValue(0);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn7ComboBox.ParameterNumber).SetInternalValue(0);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, DigitalIn8ComboBox.ParameterNumber).SetInternalValue(0);
            IsPageLegal();
        }

        private void SetDigitalOutBtn_Click(object sender, System.EventArgs e)
        {
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, RelayOut1ComboBox.ParameterNumber).SetInternalValue(0);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, RelayOut2ComboBox.ParameterNumber).SetInternalValue(0);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, OptoOut1ComboBox.ParameterNumber).SetInternalValue(27);
            m_Wizard.GetCachedParameter(m_Wizard.m_Port, OptoOut2ComboBox.ParameterNumber).SetInternalValue(28);
            IsPageLegal();
        }

        private void SpeedRefComboBox_SelectionChangeCommitted(object sender, System.EventArgs e)
        {
            if (((ParameterComboBox)sender).SDKForm.WizardErrorProvider != null)
            {
                checkDuplicateSpeedRefs(SpeedRefComboBox);
                checkDuplicateSpeedRefs(SpeedRef2ComboBox);
                checkDuplicateSpeedRefs(SpeedRef3ComboBox);
            }
            if (SpeedRefComboBox.SelectedEnum != SPEED_REF_POSITIONING && SpeedRef2ComboBox.SelectedEnum != SPEED_REF_POSITIONING && SpeedRef3ComboBox.SelectedEnum != SPEED_REF_POSITIONING)
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    SpeedRefComboBox.SDKForm.WizardErrorProvider.SetError(
                       lblSelectPosition, global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.PositioningRequired);
                }
            }
            else
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    SpeedRefComboBox.SDKForm.WizardErrorProvider.SetError(
                        lblSelectPosition, null);
                }
            }
        }

        private void checkDuplicateSpeedRefs(ParameterComboBox theCB)
        {
            bool nonUnique = false;
            if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
            {
                if (!nonUnique)
                {
                    nonUnique = isSameValue(theCB, SpeedRefComboBox);
                }
                if (!nonUnique)
                {
                    nonUnique =  isSameValue(theCB, SpeedRef2ComboBox);
                }
                if (!nonUnique)
                {
                    nonUnique = isSameValue(theCB, SpeedRef3ComboBox);
                }
            }
                Label lbl;
                CBToLabelDictionary.TryGetValue(theCB, out lbl);
                if (lbl != null)
                {
                    if (nonUnique)
                    {
                        theCB.SDKForm.WizardErrorProvider.SetError(lbl,
                            global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.Duplicate);
                    }
                    else{
                        theCB.SDKForm.WizardErrorProvider.SetError(
                            lbl, "");
                    }
                }
            
        }
        private void checkDuplicateDigIns(ParameterComboBox theCB)
        {
            bool nonUnique = false;
            if (theCB.SelectedEnum == 11 || theCB.SelectedEnum == 19 || theCB.SelectedEnum == 20 || theCB.SelectedEnum == 24 || theCB.SelectedEnum == 25)
            {
                if (SpeedRefComboBox.SDKForm.WizardErrorProvider != null)
                {
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn2ComboBox);
                    }
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn3ComboBox);
                    }
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn5ComboBox);
                    }
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn6ComboBox);
                    }
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn7ComboBox);
                    }
                    if (!nonUnique)
                    {
                        nonUnique = isSameValue(theCB, DigitalIn8ComboBox);
                    }
                }
            }
                Label lbl;
                CBToLabelDictionary.TryGetValue(theCB, out lbl);
                if (lbl != null)
                {
                    if (nonUnique)
                    {
                        theCB.SDKForm.WizardErrorProvider.SetError(lbl,
                            global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.DuplicateDigIns);
                    }
                    else
                    {
                        theCB.SDKForm.WizardErrorProvider.SetError(
                           lbl, "");
                    }
                }

        }

        private bool isSameValue(ParameterComboBox box1, ParameterComboBox box2)
        {
            bool nonUnique = false;
            if (box1 != box2 && box1.SelectedEnum == box2.SelectedEnum)
            {
                nonUnique = true;
            }
            return nonUnique;
        }

        private void DigitalInComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (((ParameterComboBox)sender).SDKForm.WizardErrorProvider != null)
            {
                checkDuplicateDigIns(DigitalIn2ComboBox);
                checkDuplicateDigIns(DigitalIn3ComboBox);
                checkDuplicateDigIns(DigitalIn5ComboBox);
                checkDuplicateDigIns(DigitalIn6ComboBox);
                checkDuplicateDigIns(DigitalIn7ComboBox);
                checkDuplicateDigIns(DigitalIn8ComboBox);
            }
        }
        #endregion


        #region Instance Members

        private PF525StepLogicWizard m_Wizard;
        private Label label1;

        private Label label6;
        private System.Windows.Forms.Label lblDigIn8Err;
        private System.Windows.Forms.Label lblDigIn7Err;
        private System.Windows.Forms.Label lblDigIn6Err;
        private System.Windows.Forms.Label lblDigIn5Err;
        private System.Windows.Forms.Label lblDigIn3Err;
        private System.Windows.Forms.Label lblDigIn2Err;
        private System.Windows.Forms.Label lblSpeedRef12;
        private RADrvWizardControls.ParameterComboBox DigitalIn2ComboBox;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private RADrvWizardControls.ParameterComboBox OptoOut2ComboBox;
        private System.Windows.Forms.Label optoout2label;
        private System.Windows.Forms.Label digin5label;
        private RADrvWizardControls.ParameterComboBox DigitalIn8ComboBox;
        private System.Windows.Forms.Label digin6label;
        private RADrvWizardControls.ParameterComboBox DigitalIn7ComboBox;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private RADrvWizardControls.ParameterComboBox OptoOut1ComboBox;
        private RADrvWizardControls.ParameterComboBox RelayOut1ComboBox;
        private RADrvWizardControls.ParameterComboBox RelayOut2ComboBox;
        private System.Windows.Forms.Label digin7label;
        private RADrvWizardControls.ParameterTextBox Accel1TextBox;
        private System.Windows.Forms.Button SetDigitalInBtn;
        private System.Windows.Forms.GroupBox groupBox3;
        private RADrvWizardControls.ParameterComboBox DigitalIn3ComboBox;
        private System.Windows.Forms.Label digin3label;
        private System.Windows.Forms.Label digin8label;
        private System.Windows.Forms.Label digin2label;
        private System.Windows.Forms.Label optoout1label;
        private System.Windows.Forms.Label label7;
        private RADrvWizardControls.ParameterComboBox SpeedRefComboBox;
        private Label lblSpeedRef1;
        private Label label8;
        private RADrvWizardControls.ParameterTextBox MaxFreqTextBox;
        private Label label12;
        private RADrvWizardControls.ParameterTextBox Decel2TextBox;
        private RADrvWizardControls.ParameterTextBox Decel1TextBox;
        private RADrvWizardControls.ParameterTextBox Accel2TextBox;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label18;
        private System.Windows.Forms.Label relayout2label;
        private System.Windows.Forms.Label relayout1label;
        private RADrvWizardControls.ParameterComboBox DigitalIn6ComboBox;
        private RADrvWizardControls.ParameterComboBox DigitalIn5ComboBox;
        private Label Accel2Label;
        private Label maxFreqLabel;
        private Label decel2Label;
        private Label AccelLbl;
        private Label decelLabel;
        private Label label33;
        private System.Windows.Forms.Button SetSpeedRefBtn;
        private System.Windows.Forms.Button SetDigitalOutBtn;
        private RADrvWizardControls.ParameterComboBox m_MotorFdbkComboBox;
        private Label revDisableLabel;
        private RADrvWizardControls.ParameterComboBox RevDisableComboBox;
        private Label MotorFdbckLabel;
        private System.Windows.Forms.Label lblSpeedRef32;
        private System.Windows.Forms.Label lblSpeedRef22;
        private RADrvWizardControls.ParameterComboBox SpeedRef3ComboBox;
        private System.Windows.Forms.Label lblSpeedRef3;
        private RADrvWizardControls.ParameterComboBox SpeedRef2ComboBox;
        private System.Windows.Forms.Label lblSpeedRef2;
        private System.Windows.Forms.Label lblSelectPosition;

        #endregion


        public CommonSettingsPage(TreeWizardForm parent)
        {
            InitializeComponent();
            m_Wizard = (PF525StepLogicWizard)parent;
            portNumber = m_Wizard.m_Port;
            foreach (Control ctrl in Controls)
            {
                if (ctrl is ParameterCheckBox)
                    ((ParameterCheckBox)ctrl).PortNumber = m_Wizard.m_Port;
                else if (ctrl is ParameterComboBox)
                    ((ParameterComboBox)ctrl).PortNumber = m_Wizard.m_Port;
                else if (ctrl is ParameterRadioButton)
                    ((ParameterRadioButton)ctrl).PortNumber = m_Wizard.m_Port;
                else if (ctrl is ParameterTextBox)
                    ((ParameterTextBox)ctrl).PortNumber = m_Wizard.m_Port;
            }
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // Get Speed Reference enum text

            string sSpeedRefText;
            int ret = m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(
                           portNumber,             // Port number
                           SpeedRefComboBox.ParameterNumber,
                           9,      // Internal value from parameter object
                           out sSpeedRefText);      // Engineering Enum string

            if (ret != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }

            // Get Reverse Disable enum text

            string sRevDisableText;
            ret = m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(
                           portNumber,             // Port number
                           RevDisableComboBox.ParameterNumber,
                           0,      // Internal value from parameter object
                           out sRevDisableText);      // Engineering Enum string

            if (ret != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }

            // Get Motor Feedback enum text
            string sMotorFdbkText;
            ret = m_Wizard.DeviceAccessObj.ConvertParameterInternalValueToEngineer(
                           portNumber,             // Port number
                           m_MotorFdbkComboBox.ParameterNumber,
                           4,      // Internal value from parameter object
                           out sMotorFdbkText);      // Engineering Enum string

            if (ret != 0)
            {
                throw new System.Exception(m_Wizard.DeviceAccessObj.LastError);
            }

            // Substitute text information

            label6.Text = string.Format(
                  global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.common1_title_1A + Environment.NewLine
                + global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.common1_title_1B + Environment.NewLine 
                + global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.common1_title_1C + Environment.NewLine 
                + global::PF525StepLogicWizard.My.Resources.CommonSettingsPage2.common1_title_1D
                , sSpeedRefText, sRevDisableText, sMotorFdbkText);

            CBToLabelDictionary.Add(SpeedRefComboBox, lblSpeedRef12);
            CBToLabelDictionary.Add(SpeedRef2ComboBox, lblSpeedRef22);
            CBToLabelDictionary.Add(SpeedRef3ComboBox, lblSpeedRef32);
            CBToLabelDictionary.Add(DigitalIn2ComboBox, lblDigIn2Err);
            CBToLabelDictionary.Add(DigitalIn3ComboBox, lblDigIn3Err);
            CBToLabelDictionary.Add(DigitalIn5ComboBox, lblDigIn5Err);
            CBToLabelDictionary.Add(DigitalIn6ComboBox, lblDigIn6Err);
            CBToLabelDictionary.Add(DigitalIn7ComboBox, lblDigIn7Err);
            CBToLabelDictionary.Add(DigitalIn8ComboBox, lblDigIn8Err);

            ParameterID paramID = SpeedRefComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(lblSpeedRef1, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = SpeedRef2ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(lblSpeedRef2, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = SpeedRef3ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(lblSpeedRef3, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = RevDisableComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(revDisableLabel, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = m_MotorFdbkComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(MotorFdbckLabel, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = Accel1TextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(AccelLbl, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = Accel2TextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(Accel2Label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = MaxFreqTextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(maxFreqLabel, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = Decel1TextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(decelLabel, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = Decel2TextBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(decel2Label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn2ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin2label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn3ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin3label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn5ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin5label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn6ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin6label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn7ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin7label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = DigitalIn8ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(digin8label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = RelayOut1ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(relayout1label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = RelayOut2ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(relayout2label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = OptoOut1ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(optoout1label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
            paramID = OptoOut2ComboBox.ParameterID;
            Wizard.WizardToolTip.SetToolTip(optoout2label, "[P" + paramID.Number.ToString() + " - " + Wizard.GetCachedParameter(paramID).pi.strName + "]");
        }
    }
}
