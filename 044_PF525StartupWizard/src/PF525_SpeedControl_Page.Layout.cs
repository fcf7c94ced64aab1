using System;
	
namespace PF525StartupWizard
{
	public partial class PF525_SpeedControl_Page : RADrvWizardControls.WizardPage
	{
		#region Windows Form Designer generated code
		
		/// <summary>
		/// The voltage input panel binds P91-P94 and the current input panel its own P95-P97.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_SpeedControl_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.TabControl1 = new System.Windows.Forms.TabControl();
			this.TabPage1 = new System.Windows.Forms.TabPage();
			this.TabPage2 = new System.Windows.Forms.TabPage();
			this.TabPage3 = new System.Windows.Forms.TabPage();
            this.cmbSpeedReference = new RADrvWizardControls.ParameterComboBox();
			this.lblSpeedReference = new System.Windows.Forms.Label();
            this.cmbSpeedReference2 = new RADrvWizardControls.ParameterComboBox();
			this.lblSpeedReference2 = new System.Windows.Forms.Label();
            this.cmbSpeedReference3 = new RADrvWizardControls.ParameterComboBox();
			this.lblSpeedReference3 = new System.Windows.Forms.Label();
			this.pnlNetworkOption = new System.Windows.Forms.Panel();
			this.panel = new System.Windows.Forms.Label();
			this.pnlSerialDSI = new System.Windows.Forms.Panel();
			this.Label2 = new System.Windows.Forms.Label();
			this.pnlAnalog = new System.Windows.Forms.Panel();
			this.pnlScaling = new System.Windows.Forms.Panel();
			this.cmbBiPolar = new RADrvWizardControls.ParameterComboBox();
			this.lblBiPolar = new System.Windows.Forms.Label();
            this.txtMinFreq = new RADrvWizardControls.ParameterTextBox();
            this.txtMaxFreq = new RADrvWizardControls.ParameterTextBox();
			this.lblLineLow = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.Label6 = new System.Windows.Forms.Label();
			this.lblLineHigh = new System.Windows.Forms.Label();
			this.Label9 = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			this.lblHigh2 = new System.Windows.Forms.Label();
			this.lblLow2 = new System.Windows.Forms.Label();
            this.txtLineLow = new RADrvWizardControls.ParameterTextBox();
            this.txtLineHigh = new RADrvWizardControls.ParameterTextBox();
            this.ParameterTextBox5 = new RADrvWizardControls.ParameterTextBox();
            this.ParameterTextBox6 = new RADrvWizardControls.ParameterTextBox();
			this.lblAnalogLoss = new System.Windows.Forms.Label();
			this.cmbanaloginloss = new RADrvWizardControls.ParameterComboBox();
			this.AnalogValue = new System.Windows.Forms.Label();
			this.analogValueLabel = new System.Windows.Forms.Label();
			this.picturePanel = new System.Windows.Forms.Panel();
			this.commonTerminal = new System.Windows.Forms.Label();
			this.PictureBox2 = new System.Windows.Forms.PictureBox();
			this.number3bar = new System.Windows.Forms.PictureBox();
			this.number2bar = new System.Windows.Forms.PictureBox();
			this.number1bar = new System.Windows.Forms.PictureBox();
			this.number3text = new System.Windows.Forms.Label();
			this.number2text = new System.Windows.Forms.Label();
			this.number1text = new System.Windows.Forms.Label();
			this.voltstextplus = new System.Windows.Forms.Label();
			this.ampstextplus = new System.Windows.Forms.Label();
			this.preset15Label2 = new System.Windows.Forms.Label();
			this.preset15Label = new System.Windows.Forms.Label();
            this.preset15TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset14Label2 = new System.Windows.Forms.Label();
			this.preset14Label = new System.Windows.Forms.Label();
            this.preset14TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset13Label2 = new System.Windows.Forms.Label();
			this.preset13Label = new System.Windows.Forms.Label();
            this.preset13TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset12Label2 = new System.Windows.Forms.Label();
			this.preset12Label = new System.Windows.Forms.Label();
            this.preset12TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset11Label2 = new System.Windows.Forms.Label();
			this.preset11Label = new System.Windows.Forms.Label();
            this.preset11TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset10Label2 = new System.Windows.Forms.Label();
			this.preset10Label = new System.Windows.Forms.Label();
            this.preset10TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset9Label2 = new System.Windows.Forms.Label();
			this.preset9Label = new System.Windows.Forms.Label();
            this.preset9TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset8Label2 = new System.Windows.Forms.Label();
			this.preset8Label = new System.Windows.Forms.Label();
            this.preset8TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset7Label2 = new System.Windows.Forms.Label();
			this.preset7Label = new System.Windows.Forms.Label();
            this.preset7TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset6Label2 = new System.Windows.Forms.Label();
			this.preset6Label = new System.Windows.Forms.Label();
            this.preset6TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset5Label2 = new System.Windows.Forms.Label();
			this.preset5Label = new System.Windows.Forms.Label();
            this.preset5TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset4Label2 = new System.Windows.Forms.Label();
			this.preset4Label = new System.Windows.Forms.Label();
            this.preset4TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset3Label2 = new System.Windows.Forms.Label();
			this.preset3Label = new System.Windows.Forms.Label();
            this.preset3TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset2Label2 = new System.Windows.Forms.Label();
			this.preset2Label = new System.Windows.Forms.Label();
            this.preset2TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset1Label2 = new System.Windows.Forms.Label();
			this.preset1Label = new System.Windows.Forms.Label();
            this.preset1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.preset0Label2 = new System.Windows.Forms.Label();
			this.preset0Label = new System.Windows.Forms.Label();
			this.Label12 = new System.Windows.Forms.Label();
            this.preset0TextBox = new RADrvWizardControls.ParameterTextBox();
			this.pnlPresetFreqs = new System.Windows.Forms.Panel();
			this.pnlExternalFreq = new System.Windows.Forms.Panel();
			this.Label13 = new System.Windows.Forms.Label();
			this.pnlDeviceLogix = new System.Windows.Forms.Panel();
			this.Label14 = new System.Windows.Forms.Label();
			this.pnlAnalogMult = new System.Windows.Forms.Panel();
			this.speedcommandLabel = new System.Windows.Forms.Label();
			this.Label15 = new System.Windows.Forms.Label();
			this.AmpsMultLabel = new System.Windows.Forms.Label();
			this.Label16 = new System.Windows.Forms.Label();
			this.VoltsMultLabel = new System.Windows.Forms.Label();
			this.Label17 = new System.Windows.Forms.Label();
			this.Label18 = new System.Windows.Forms.Label();
			this.pnlPID1 = new System.Windows.Forms.Panel();
            this.txtPIDSetpoint = new RADrvWizardControls.ParameterTextBox();
            this.cmbPIDInvertErr = new RADrvWizardControls.ParameterComboBox();
			this.lblPIDInvertErr = new System.Windows.Forms.Label();
			this.lblPIDPreload = new System.Windows.Forms.Label();
            this.txtPIDPreload = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDDeadband = new System.Windows.Forms.Label();
            this.txtPIDDeadband = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDSetpoint = new System.Windows.Forms.Label();
            this.txtPIDDiffRate = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDDiffRate = new System.Windows.Forms.Label();
			this.Label23 = new System.Windows.Forms.Label();
			this.lblPIDIntegTime = new System.Windows.Forms.Label();
            this.txtPIDIntegTime = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDPropGain = new System.Windows.Forms.Label();
            this.txtPIDPropGain = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDTrimLo2 = new System.Windows.Forms.Label();
			this.lblPIDTrimLo = new System.Windows.Forms.Label();
            this.txtPIDTrimLo = new RADrvWizardControls.ParameterTextBox();
			this.lblPIDTrimHi2 = new System.Windows.Forms.Label();
            this.cmbPIDFdbackSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPIDTrimHi = new System.Windows.Forms.Label();
			this.lblPIDFdbackSel = new System.Windows.Forms.Label();
            this.txtPIDTrimHi = new RADrvWizardControls.ParameterTextBox();
            this.cmbPIDTrimSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPIDTrimSel = new System.Windows.Forms.Label();
            this.cmbPIDRefSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPIDRefSelect = new System.Windows.Forms.Label();
			this.pnlMOP = new System.Windows.Forms.Panel();
            this.cmbMOPResetSel = new RADrvWizardControls.ParameterComboBox();
			this.lblMOPResetSel = new System.Windows.Forms.Label();
            this.cmbMOPPreload = new RADrvWizardControls.ParameterComboBox();
			this.lblMOPPreload = new System.Windows.Forms.Label();
            this.txtMOPTime = new RADrvWizardControls.ParameterTextBox();
			this.lblMOPTime = new System.Windows.Forms.Label();
			this.pnlPulse = new System.Windows.Forms.Panel();
            this.txtPulse = new RADrvWizardControls.ParameterTextBox();
			this.lblPulse = new System.Windows.Forms.Label();
			this.Label20 = new System.Windows.Forms.Label();
			this.pnlPositioning = new System.Windows.Forms.Panel();
			this.Label22 = new System.Windows.Forms.Label();
			this.pnlDrivePot = new System.Windows.Forms.Panel();
			this.PictureBox3 = new System.Windows.Forms.PictureBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.pnlEtherNetIP = new System.Windows.Forms.Panel();
			this.Label3 = new System.Windows.Forms.Label();
			this.pnlInternalFreq = new System.Windows.Forms.Panel();
			this.Label8 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.pnlEncoder = new System.Windows.Forms.Panel();
            this.txtEncoderPPR = new RADrvWizardControls.ParameterTextBox();
			this.lblEncoderPPR = new System.Windows.Forms.Label();
			this.Label24 = new System.Windows.Forms.Label();
			this.pnlSpeedRef1 = new System.Windows.Forms.Panel();
			this.lblSpeedReferenceErrorLabel = new System.Windows.Forms.Label();
			this.pnlSpeedRef2 = new System.Windows.Forms.Panel();
			this.lblSpeedReference2ErrorLabel = new System.Windows.Forms.Label();
			this.pnlSpeedRef3 = new System.Windows.Forms.Panel();
			this.lblSpeedReference3ErrorLabel = new System.Windows.Forms.Label();
			this.pnlAnalogVContainer = new System.Windows.Forms.Panel();
			this.pnlPID2 = new System.Windows.Forms.Panel();
            this.cmbPID2InvertErr = new RADrvWizardControls.ParameterComboBox();
            this.txtPID2Setpoint = new RADrvWizardControls.ParameterTextBox();
            this.lblPID2InvertErr = new System.Windows.Forms.Label();
			this.lblPID2Preload = new System.Windows.Forms.Label();
            this.txtPID2Preload = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2Deadband = new System.Windows.Forms.Label();
            this.txtPID2Deadband = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2Setpoint = new System.Windows.Forms.Label();
            this.txtPID2DiffRate = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2DiffRate = new System.Windows.Forms.Label();
			this.Label21 = new System.Windows.Forms.Label();
			this.lblPID2IntegTime = new System.Windows.Forms.Label();
            this.txtPID2IntegTime = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2PropGain = new System.Windows.Forms.Label();
            this.txtPID2PropGain = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2TrimLo2 = new System.Windows.Forms.Label();
			this.lblPID2TrimLo = new System.Windows.Forms.Label();
            this.txtPID2TrimLo = new RADrvWizardControls.ParameterTextBox();
			this.lblPID2TrimHi2 = new System.Windows.Forms.Label();
            this.cmbPID2FdbckSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPID2TrimHi = new System.Windows.Forms.Label();
			this.lblPID2FdbckSel = new System.Windows.Forms.Label();
            this.txtPID2TrimHi = new RADrvWizardControls.ParameterTextBox();
            this.cmbPID2TrimSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPID2TrimSel = new System.Windows.Forms.Label();
            this.cmbPID2RefSel = new RADrvWizardControls.ParameterComboBox();
			this.lblPID2RefSel = new System.Windows.Forms.Label();
			this.pnlAnalogAContainer = new System.Windows.Forms.Panel();
			this.Panel2 = new System.Windows.Forms.Panel();
			this.lblAnalogALoss = new System.Windows.Forms.Label();
			this.cmbAnalogALoss = new RADrvWizardControls.ParameterComboBox();
			this.Panel3 = new System.Windows.Forms.Panel();
            this.ParameterTextBox1 = new RADrvWizardControls.ParameterTextBox();
            this.ParameterTextBox2 = new RADrvWizardControls.ParameterTextBox();
			this.lblLineLowA = new System.Windows.Forms.Label();
			this.Label11 = new System.Windows.Forms.Label();
			this.Label19 = new System.Windows.Forms.Label();
			this.lblLineHighA = new System.Windows.Forms.Label();
			this.Label26 = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.lblAHi = new System.Windows.Forms.Label();
			this.lblALo = new System.Windows.Forms.Label();
            this.txtLineLowA = new RADrvWizardControls.ParameterTextBox();
            this.txtLineHighA = new RADrvWizardControls.ParameterTextBox();
            this.ParameterTextBox7 = new RADrvWizardControls.ParameterTextBox();
            this.ParameterTextBox8 = new RADrvWizardControls.ParameterTextBox();
			this.AnalogValueA = new System.Windows.Forms.Label();
			this.Label32 = new System.Windows.Forms.Label();
			this.Panel4 = new System.Windows.Forms.Panel();
			this.Label33 = new System.Windows.Forms.Label();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.PictureBox4 = new System.Windows.Forms.PictureBox();
			this.PictureBox5 = new System.Windows.Forms.PictureBox();
			this.PictureBox6 = new System.Windows.Forms.PictureBox();
			this.Label34 = new System.Windows.Forms.Label();
			this.Label35 = new System.Windows.Forms.Label();
			this.Label36 = new System.Windows.Forms.Label();
			this.Label37 = new System.Windows.Forms.Label();
			this.Label38 = new System.Windows.Forms.Label();
			this.TabControl1.SuspendLayout();
			this.pnlNetworkOption.SuspendLayout();
			this.pnlSerialDSI.SuspendLayout();
			this.pnlAnalog.SuspendLayout();
			this.pnlScaling.SuspendLayout();
			this.picturePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number3bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number2bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number1bar)).BeginInit();
			this.pnlPresetFreqs.SuspendLayout();
			this.pnlExternalFreq.SuspendLayout();
			this.pnlDeviceLogix.SuspendLayout();
			this.pnlAnalogMult.SuspendLayout();
			this.pnlPID1.SuspendLayout();
			this.pnlMOP.SuspendLayout();
			this.pnlPulse.SuspendLayout();
			this.pnlPositioning.SuspendLayout();
			this.pnlDrivePot.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).BeginInit();
			this.pnlEtherNetIP.SuspendLayout();
			this.pnlInternalFreq.SuspendLayout();
			this.pnlEncoder.SuspendLayout();
			this.pnlSpeedRef1.SuspendLayout();
			this.pnlSpeedRef2.SuspendLayout();
			this.pnlSpeedRef3.SuspendLayout();
			this.pnlAnalogVContainer.SuspendLayout();
			this.pnlPID2.SuspendLayout();
			this.pnlAnalogAContainer.SuspendLayout();
			this.Panel2.SuspendLayout();
			this.Panel3.SuspendLayout();
			this.Panel4.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox5)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox6)).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// TabControl1
			// 
			resources.ApplyResources(this.TabControl1, "TabControl1");
			this.TabControl1.Controls.Add(this.TabPage1);
			this.TabControl1.Controls.Add(this.TabPage2);
			this.TabControl1.Controls.Add(this.TabPage3);
			this.TabControl1.Name = "TabControl1";
			this.TabControl1.SelectedIndex = 0;
			// 
			// TabPage1
			// 
			resources.ApplyResources(this.TabPage1, "TabPage1");
			this.TabPage1.Name = "TabPage1";
			this.TabPage1.UseVisualStyleBackColor = true;
			// 
			// TabPage2
			// 
			resources.ApplyResources(this.TabPage2, "TabPage2");
			this.TabPage2.Name = "TabPage2";
			this.TabPage2.UseVisualStyleBackColor = true;
			// 
			// TabPage3
			// 
			resources.ApplyResources(this.TabPage3, "TabPage3");
			this.TabPage3.Name = "TabPage3";
			this.TabPage3.UseVisualStyleBackColor = true;
		this.cmbSpeedReference.AllowReserved = false;
            this.cmbSpeedReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeedReference.FormattingEnabled = true;
        this.cmbSpeedReference.HideReserved = true;
		this.cmbSpeedReference.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.cmbSpeedReference, "cmbSpeedReference");
		this.cmbSpeedReference.Name = "cmbSpeedReference";
			this.cmbSpeedReference.ParameterID = new ZenmeTro.ParameterID(0, 47, ZenmeTro.ParameterType.RealParameter);
			this.cmbSpeedReference.ParameterNumber = ((System.UInt16)(47));
			this.cmbSpeedReference.PortNumber = 0;
			this.cmbSpeedReference.SelectedEnum = -1;
			// 
			// lblSpeedReference
			// 
			resources.ApplyResources(this.lblSpeedReference, "lblSpeedReference");
			this.lblSpeedReference.Name = "lblSpeedReference";
		this.cmbSpeedReference2.AllowReserved = false;
            this.cmbSpeedReference2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeedReference2.FormattingEnabled = true;
        this.cmbSpeedReference2.HideReserved = true;
		this.cmbSpeedReference2.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.cmbSpeedReference2, "cmbSpeedReference2");
		this.cmbSpeedReference2.Name = "cmbSpeedReference2";
			this.cmbSpeedReference2.ParameterID = new ZenmeTro.ParameterID(0, 49, ZenmeTro.ParameterType.RealParameter);
			this.cmbSpeedReference2.ParameterNumber = ((System.UInt16)(49));
			this.cmbSpeedReference2.PortNumber = 0;
			this.cmbSpeedReference2.SelectedEnum = -1;
			// 
			// lblSpeedReference2
			// 
			resources.ApplyResources(this.lblSpeedReference2, "lblSpeedReference2");
			this.lblSpeedReference2.Name = "lblSpeedReference2";
		this.cmbSpeedReference3.AllowReserved = false;
            this.cmbSpeedReference3.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbSpeedReference3.FormattingEnabled = true;
        this.cmbSpeedReference3.HideReserved = true;
		this.cmbSpeedReference3.KeepFocusWhenInvalid = false;
		resources.ApplyResources(this.cmbSpeedReference3, "cmbSpeedReference3");
		this.cmbSpeedReference3.Name = "cmbSpeedReference3";
			this.cmbSpeedReference3.ParameterID = new ZenmeTro.ParameterID(0, 51, ZenmeTro.ParameterType.RealParameter);
			this.cmbSpeedReference3.ParameterNumber = ((System.UInt16)(51));
			this.cmbSpeedReference3.PortNumber = 0;
			this.cmbSpeedReference3.SelectedEnum = -1;
			// 
			// lblSpeedReference3
			// 
			resources.ApplyResources(this.lblSpeedReference3, "lblSpeedReference3");
			this.lblSpeedReference3.Name = "lblSpeedReference3";
			// 
			// pnlNetworkOption
			// 
			resources.ApplyResources(this.pnlNetworkOption, "pnlNetworkOption");
			this.pnlNetworkOption.Controls.Add(this.panel);
			this.pnlNetworkOption.Name = "pnlNetworkOption";
			// 
			// panel
			// 
			resources.ApplyResources(this.panel, "panel");
			this.panel.Name = "panel";
			// 
			// pnlSerialDSI
			// 
			resources.ApplyResources(this.pnlSerialDSI, "pnlSerialDSI");
			this.pnlSerialDSI.Controls.Add(this.Label2);
			this.pnlSerialDSI.Name = "pnlSerialDSI";
			// 
			// Label2
			// 
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
			// 
			// pnlAnalog
			// 
			this.pnlAnalog.Controls.Add(this.pnlScaling);
			this.pnlAnalog.Controls.Add(this.lblAnalogLoss);
			this.pnlAnalog.Controls.Add(this.cmbanaloginloss);
			this.pnlAnalog.Controls.Add(this.AnalogValue);
			this.pnlAnalog.Controls.Add(this.analogValueLabel);
			resources.ApplyResources(this.pnlAnalog, "pnlAnalog");
			this.pnlAnalog.Name = "pnlAnalog";
			// 
			// pnlScaling
			// 
            this.pnlScaling.Controls.Add(this.cmbBiPolar);
			this.pnlScaling.Controls.Add(this.lblBiPolar);
			this.pnlScaling.Controls.Add(this.txtMinFreq);
            this.pnlScaling.Controls.Add(this.txtMaxFreq);
			this.pnlScaling.Controls.Add(this.lblLineLow);
			this.pnlScaling.Controls.Add(this.Label5);
			this.pnlScaling.Controls.Add(this.Label6);
			this.pnlScaling.Controls.Add(this.lblLineHigh);
			this.pnlScaling.Controls.Add(this.Label9);
			this.pnlScaling.Controls.Add(this.GroupBox1);
			this.pnlScaling.Controls.Add(this.lblHigh2);
			this.pnlScaling.Controls.Add(this.lblLow2);
            this.pnlScaling.Controls.Add(this.txtLineLow);
            this.pnlScaling.Controls.Add(this.txtLineHigh);
            this.pnlScaling.Controls.Add(this.ParameterTextBox5);
            this.pnlScaling.Controls.Add(this.ParameterTextBox6);
			resources.ApplyResources(this.pnlScaling, "pnlScaling");
			this.pnlScaling.Name = "pnlScaling";
			// 
			// cmbBiPolar
			// 
			this.cmbBiPolar.AllowReserved = false;
			this.cmbBiPolar.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBiPolar.FormattingEnabled = true;
            this.cmbBiPolar.HideReserved = true;
			this.cmbBiPolar.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbBiPolar, "cmbBiPolar");
			this.cmbBiPolar.Name = "cmbBiPolar";
			this.cmbBiPolar.ParameterID = new ZenmeTro.ParameterID(0, 93, ZenmeTro.ParameterType.RealParameter);
			this.cmbBiPolar.ParameterNumber = ((System.UInt16)(93));
			this.cmbBiPolar.PortNumber = 0;
			this.cmbBiPolar.SelectedEnum = -1;
			// 
			// lblBiPolar
			// 
			resources.ApplyResources(this.lblBiPolar, "lblBiPolar");
			this.lblBiPolar.Name = "lblBiPolar";
			// 
			// txtMinFreq
			// 
			this.txtMinFreq.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtMinFreq, "txtMinFreq");
			this.txtMinFreq.Name = "txtMinFreq";
			this.txtMinFreq.OverrideParameterBounds = false;
			this.txtMinFreq.ParameterID = new ZenmeTro.ParameterID(0, 43, ZenmeTro.ParameterType.RealParameter);
			this.txtMinFreq.ParameterNumber = ((System.UInt16)(43));
			this.txtMinFreq.PortNumber = 0;
			this.txtMinFreq.UserEngMaxValue = "0";
			this.txtMinFreq.UserEngMinValue = "0";
			this.txtMinFreq.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtMinFreq.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// txtMaxFreq
			// 
			this.txtMaxFreq.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtMaxFreq, "txtMaxFreq");
			this.txtMaxFreq.Name = "txtMaxFreq";
			this.txtMaxFreq.OverrideParameterBounds = false;
			this.txtMaxFreq.ParameterID = new ZenmeTro.ParameterID(0, 44, ZenmeTro.ParameterType.RealParameter);
			this.txtMaxFreq.ParameterNumber = ((System.UInt16)(44));
			this.txtMaxFreq.PortNumber = 0;
			this.txtMaxFreq.UserEngMaxValue = "0";
			this.txtMaxFreq.UserEngMinValue = "0";
			this.txtMaxFreq.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtMaxFreq.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblLineLow
			// 
			resources.ApplyResources(this.lblLineLow, "lblLineLow");
			this.lblLineLow.Name = "lblLineLow";
			// 
			// Label5
			// 
			resources.ApplyResources(this.Label5, "Label5");
			this.Label5.Name = "Label5";
			// 
			// Label6
			// 
			resources.ApplyResources(this.Label6, "Label6");
			this.Label6.Name = "Label6";
			// 
			// lblLineHigh
			// 
			resources.ApplyResources(this.lblLineHigh, "lblLineHigh");
			this.lblLineHigh.Name = "lblLineHigh";
			// 
			// Label9
			// 
			resources.ApplyResources(this.Label9, "Label9");
			this.Label9.Name = "Label9";
			// 
			// GroupBox1
			// 
			resources.ApplyResources(this.GroupBox1, "GroupBox1");
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.TabStop = false;
			// 
			// lblHigh2
			// 
			resources.ApplyResources(this.lblHigh2, "lblHigh2");
			this.lblHigh2.Name = "lblHigh2";
			// 
			// lblLow2
			// 
			resources.ApplyResources(this.lblLow2, "lblLow2");
			this.lblLow2.Name = "lblLow2";
			// 
			// txtLineLow
			// 
			this.txtLineLow.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtLineLow, "txtLineLow");
			this.txtLineLow.Name = "txtLineLow";
			this.txtLineLow.OverrideParameterBounds = false;
			this.txtLineLow.ParameterID = new ZenmeTro.ParameterID(0, 91, ZenmeTro.ParameterType.RealParameter);
			this.txtLineLow.ParameterNumber = ((System.UInt16)(91));
            this.txtLineLow.PortNumber = 0;
			this.txtLineLow.UserEngMaxValue = "0";
			this.txtLineLow.UserEngMinValue = "0";
			this.txtLineLow.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtLineLow.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// txtLineHigh
			// 
			this.txtLineHigh.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtLineHigh, "txtLineHigh");
			this.txtLineHigh.Name = "txtLineHigh";
			this.txtLineHigh.OverrideParameterBounds = false;
			this.txtLineHigh.ParameterID = new ZenmeTro.ParameterID(0, 92, ZenmeTro.ParameterType.RealParameter);
			this.txtLineHigh.ParameterNumber = ((System.UInt16)(92));
			this.txtLineHigh.PortNumber = 0;
			this.txtLineHigh.UserEngMaxValue = "0";
			this.txtLineHigh.UserEngMinValue = "0";
			this.txtLineHigh.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtLineHigh.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// ParameterTextBox5
			// 
			this.ParameterTextBox5.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox5, "ParameterTextBox5");
			this.ParameterTextBox5.Name = "ParameterTextBox5";
			this.ParameterTextBox5.OverrideParameterBounds = false;
			this.ParameterTextBox5.ParameterID = new ZenmeTro.ParameterID(0, 111, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox5.ParameterNumber = ((System.UInt16)(111));
			this.ParameterTextBox5.PortNumber = 0;
			this.ParameterTextBox5.UserEngMaxValue = "0";
			this.ParameterTextBox5.UserEngMinValue = "0";
			this.ParameterTextBox5.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox5.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// ParameterTextBox6
			// 
			this.ParameterTextBox6.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox6, "ParameterTextBox6");
			this.ParameterTextBox6.Name = "ParameterTextBox6";
			this.ParameterTextBox6.OverrideParameterBounds = false;
			this.ParameterTextBox6.ParameterID = new ZenmeTro.ParameterID(0, 110, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox6.ParameterNumber = ((System.UInt16)(110));
			this.ParameterTextBox6.PortNumber = 0;
			this.ParameterTextBox6.UserEngMaxValue = "0";
			this.ParameterTextBox6.UserEngMinValue = "0";
			this.ParameterTextBox6.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox6.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblAnalogLoss
			// 
			resources.ApplyResources(this.lblAnalogLoss, "lblAnalogLoss");
			this.lblAnalogLoss.Name = "lblAnalogLoss";
			// 
			// cmbanaloginloss
			// 
			this.cmbanaloginloss.AllowReserved = false;
			this.cmbanaloginloss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbanaloginloss.HideReserved = true;
			this.cmbanaloginloss.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbanaloginloss, "cmbanaloginloss");
			this.cmbanaloginloss.Name = "cmbanaloginloss";
			this.cmbanaloginloss.ParameterID = new ZenmeTro.ParameterID(0, 94, ZenmeTro.ParameterType.RealParameter);
			this.cmbanaloginloss.ParameterNumber = ((System.UInt16)(94));
			this.cmbanaloginloss.PortNumber = 0;
			this.cmbanaloginloss.SelectedEnum = -1;
			// 
			// AnalogValue
			// 
			resources.ApplyResources(this.AnalogValue, "AnalogValue");
			this.AnalogValue.Name = "AnalogValue";
			// 
			// analogValueLabel
			// 
			resources.ApplyResources(this.analogValueLabel, "analogValueLabel");
			this.analogValueLabel.Name = "analogValueLabel";
			// 
			// picturePanel
			// 
			this.picturePanel.Controls.Add(this.commonTerminal);
			this.picturePanel.Controls.Add(this.PictureBox2);
			this.picturePanel.Controls.Add(this.number3bar);
			this.picturePanel.Controls.Add(this.number2bar);
			this.picturePanel.Controls.Add(this.number1bar);
			this.picturePanel.Controls.Add(this.number3text);
			this.picturePanel.Controls.Add(this.number2text);
			this.picturePanel.Controls.Add(this.number1text);
			this.picturePanel.Controls.Add(this.voltstextplus);
			this.picturePanel.Controls.Add(this.ampstextplus);
			resources.ApplyResources(this.picturePanel, "picturePanel");
			this.picturePanel.Name = "picturePanel";
			// 
			// commonTerminal
			// 
			resources.ApplyResources(this.commonTerminal, "commonTerminal");
			this.commonTerminal.Name = "commonTerminal";
			// 
			// PictureBox2
			// 
			resources.ApplyResources(this.PictureBox2, "PictureBox2");
			this.PictureBox2.Name = "PictureBox2";
			this.PictureBox2.TabStop = false;
			// 
			// number3bar
			// 
			this.number3bar.BackColor = System.Drawing.SystemColors.ActiveBorder;
			resources.ApplyResources(this.number3bar, "number3bar");
			this.number3bar.Name = "number3bar";
			this.number3bar.TabStop = false;
			// 
			// number2bar
			// 
			this.number2bar.BackColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.number2bar, "number2bar");
			this.number2bar.Name = "number2bar";
			this.number2bar.TabStop = false;
			// 
			// number1bar
			// 
			this.number1bar.BackColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.number1bar, "number1bar");
			this.number1bar.Name = "number1bar";
			this.number1bar.TabStop = false;
			// 
			// number3text
			// 
			resources.ApplyResources(this.number3text, "number3text");
			this.number3text.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.number3text.Name = "number3text";
			// 
			// number2text
			// 
			resources.ApplyResources(this.number2text, "number2text");
			this.number2text.Name = "number2text";
			// 
			// number1text
			// 
			resources.ApplyResources(this.number1text, "number1text");
			this.number1text.Name = "number1text";
			// 
			// voltstextplus
			// 
			resources.ApplyResources(this.voltstextplus, "voltstextplus");
			this.voltstextplus.Name = "voltstextplus";
			// 
			// ampstextplus
			// 
			resources.ApplyResources(this.ampstextplus, "ampstextplus");
			this.ampstextplus.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.ampstextplus.Name = "ampstextplus";
			// 
			// preset15Label2
			// 
			resources.ApplyResources(this.preset15Label2, "preset15Label2");
			this.preset15Label2.Name = "preset15Label2";
			// 
			// preset15Label
			// 
			resources.ApplyResources(this.preset15Label, "preset15Label");
			this.preset15Label.Name = "preset15Label";
			// 
			// preset15TextBox
			// 
			this.preset15TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset15TextBox, "preset15TextBox");
			this.preset15TextBox.Name = "preset15TextBox";
			this.preset15TextBox.OverrideParameterBounds = false;
			this.preset15TextBox.ParameterID = new ZenmeTro.ParameterID(0, 425, ZenmeTro.ParameterType.RealParameter);
			this.preset15TextBox.ParameterNumber = ((System.UInt16)(425));
			this.preset15TextBox.PortNumber = 0;
			this.preset15TextBox.UserEngMaxValue = "0";
			this.preset15TextBox.UserEngMinValue = "0";
			this.preset15TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset15TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset14Label2
			// 
			resources.ApplyResources(this.preset14Label2, "preset14Label2");
			this.preset14Label2.Name = "preset14Label2";
			// 
			// preset14Label
			// 
			resources.ApplyResources(this.preset14Label, "preset14Label");
			this.preset14Label.Name = "preset14Label";
			// 
			// preset14TextBox
			// 
			this.preset14TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset14TextBox, "preset14TextBox");
			this.preset14TextBox.Name = "preset14TextBox";
			this.preset14TextBox.OverrideParameterBounds = false;
			this.preset14TextBox.ParameterID = new ZenmeTro.ParameterID(0, 424, ZenmeTro.ParameterType.RealParameter);
			this.preset14TextBox.ParameterNumber = ((System.UInt16)(424));
			this.preset14TextBox.PortNumber = 0;
			this.preset14TextBox.UserEngMaxValue = "0";
			this.preset14TextBox.UserEngMinValue = "0";
			this.preset14TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset14TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset13Label2
			// 
			resources.ApplyResources(this.preset13Label2, "preset13Label2");
			this.preset13Label2.Name = "preset13Label2";
			// 
			// preset13Label
			// 
			resources.ApplyResources(this.preset13Label, "preset13Label");
			this.preset13Label.Name = "preset13Label";
			// 
			// preset13TextBox
			// 
			this.preset13TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset13TextBox, "preset13TextBox");
			this.preset13TextBox.Name = "preset13TextBox";
			this.preset13TextBox.OverrideParameterBounds = false;
			this.preset13TextBox.ParameterID = new ZenmeTro.ParameterID(0, 423, ZenmeTro.ParameterType.RealParameter);
			this.preset13TextBox.ParameterNumber = ((System.UInt16)(423));
			this.preset13TextBox.PortNumber = 0;
			this.preset13TextBox.UserEngMaxValue = "0";
			this.preset13TextBox.UserEngMinValue = "0";
			this.preset13TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset13TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset12Label2
			// 
			resources.ApplyResources(this.preset12Label2, "preset12Label2");
			this.preset12Label2.Name = "preset12Label2";
			// 
			// preset12Label
			// 
			resources.ApplyResources(this.preset12Label, "preset12Label");
			this.preset12Label.Name = "preset12Label";
			// 
			// preset12TextBox
			// 
			this.preset12TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset12TextBox, "preset12TextBox");
			this.preset12TextBox.Name = "preset12TextBox";
			this.preset12TextBox.OverrideParameterBounds = false;
			this.preset12TextBox.ParameterID = new ZenmeTro.ParameterID(0, 422, ZenmeTro.ParameterType.RealParameter);
			this.preset12TextBox.ParameterNumber = ((System.UInt16)(422));
			this.preset12TextBox.PortNumber = 0;
			this.preset12TextBox.UserEngMaxValue = "0";
			this.preset12TextBox.UserEngMinValue = "0";
			this.preset12TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset12TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset11Label2
			// 
			resources.ApplyResources(this.preset11Label2, "preset11Label2");
			this.preset11Label2.Name = "preset11Label2";
			// 
			// preset11Label
			// 
			resources.ApplyResources(this.preset11Label, "preset11Label");
			this.preset11Label.Name = "preset11Label";
			// 
			// preset11TextBox
			// 
			this.preset11TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset11TextBox, "preset11TextBox");
			this.preset11TextBox.Name = "preset11TextBox";
			this.preset11TextBox.OverrideParameterBounds = false;
			this.preset11TextBox.ParameterID = new ZenmeTro.ParameterID(0, 421, ZenmeTro.ParameterType.RealParameter);
			this.preset11TextBox.ParameterNumber = ((System.UInt16)(421));
			this.preset11TextBox.PortNumber = 0;
			this.preset11TextBox.UserEngMaxValue = "0";
			this.preset11TextBox.UserEngMinValue = "0";
			this.preset11TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset11TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset10Label2
			// 
			resources.ApplyResources(this.preset10Label2, "preset10Label2");
			this.preset10Label2.Name = "preset10Label2";
			// 
			// preset10Label
			// 
			resources.ApplyResources(this.preset10Label, "preset10Label");
			this.preset10Label.Name = "preset10Label";
			// 
			// preset10TextBox
			// 
			this.preset10TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset10TextBox, "preset10TextBox");
			this.preset10TextBox.Name = "preset10TextBox";
			this.preset10TextBox.OverrideParameterBounds = false;
			this.preset10TextBox.ParameterID = new ZenmeTro.ParameterID(0, 420, ZenmeTro.ParameterType.RealParameter);
			this.preset10TextBox.ParameterNumber = ((System.UInt16)(420));
			this.preset10TextBox.PortNumber = 0;
			this.preset10TextBox.UserEngMaxValue = "0";
			this.preset10TextBox.UserEngMinValue = "0";
			this.preset10TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset10TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset9Label2
			// 
			resources.ApplyResources(this.preset9Label2, "preset9Label2");
			this.preset9Label2.Name = "preset9Label2";
			// 
			// preset9Label
			// 
			resources.ApplyResources(this.preset9Label, "preset9Label");
			this.preset9Label.Name = "preset9Label";
			// 
			// preset9TextBox
			// 
			this.preset9TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset9TextBox, "preset9TextBox");
			this.preset9TextBox.Name = "preset9TextBox";
			this.preset9TextBox.OverrideParameterBounds = false;
			this.preset9TextBox.ParameterID = new ZenmeTro.ParameterID(0, 419, ZenmeTro.ParameterType.RealParameter);
			this.preset9TextBox.ParameterNumber = ((System.UInt16)(419));
			this.preset9TextBox.PortNumber = 0;
			this.preset9TextBox.UserEngMaxValue = "0";
			this.preset9TextBox.UserEngMinValue = "0";
			this.preset9TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset9TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset8Label2
			// 
			resources.ApplyResources(this.preset8Label2, "preset8Label2");
			this.preset8Label2.Name = "preset8Label2";
			// 
			// preset8Label
			// 
			resources.ApplyResources(this.preset8Label, "preset8Label");
			this.preset8Label.Name = "preset8Label";
			// 
			// preset8TextBox
			// 
			this.preset8TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset8TextBox, "preset8TextBox");
			this.preset8TextBox.Name = "preset8TextBox";
			this.preset8TextBox.OverrideParameterBounds = false;
			this.preset8TextBox.ParameterID = new ZenmeTro.ParameterID(0, 418, ZenmeTro.ParameterType.RealParameter);
			this.preset8TextBox.ParameterNumber = ((System.UInt16)(418));
			this.preset8TextBox.PortNumber = 0;
			this.preset8TextBox.UserEngMaxValue = "0";
			this.preset8TextBox.UserEngMinValue = "0";
			this.preset8TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset8TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset7Label2
			// 
			resources.ApplyResources(this.preset7Label2, "preset7Label2");
			this.preset7Label2.Name = "preset7Label2";
			// 
			// preset7Label
			// 
			resources.ApplyResources(this.preset7Label, "preset7Label");
			this.preset7Label.Name = "preset7Label";
			// 
			// preset7TextBox
			// 
			this.preset7TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset7TextBox, "preset7TextBox");
			this.preset7TextBox.Name = "preset7TextBox";
			this.preset7TextBox.OverrideParameterBounds = false;
			this.preset7TextBox.ParameterID = new ZenmeTro.ParameterID(0, 417, ZenmeTro.ParameterType.RealParameter);
			this.preset7TextBox.ParameterNumber = ((System.UInt16)(417));
			this.preset7TextBox.PortNumber = 0;
			this.preset7TextBox.UserEngMaxValue = "0";
			this.preset7TextBox.UserEngMinValue = "0";
			this.preset7TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset7TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset6Label2
			// 
			resources.ApplyResources(this.preset6Label2, "preset6Label2");
			this.preset6Label2.Name = "preset6Label2";
			// 
			// preset6Label
			// 
			resources.ApplyResources(this.preset6Label, "preset6Label");
			this.preset6Label.Name = "preset6Label";
			// 
			// preset6TextBox
			// 
			this.preset6TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset6TextBox, "preset6TextBox");
			this.preset6TextBox.Name = "preset6TextBox";
			this.preset6TextBox.OverrideParameterBounds = false;
			this.preset6TextBox.ParameterID = new ZenmeTro.ParameterID(0, 416, ZenmeTro.ParameterType.RealParameter);
			this.preset6TextBox.ParameterNumber = ((System.UInt16)(416));
			this.preset6TextBox.PortNumber = 0;
			this.preset6TextBox.UserEngMaxValue = "0";
			this.preset6TextBox.UserEngMinValue = "0";
			this.preset6TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset6TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset5Label2
			// 
			resources.ApplyResources(this.preset5Label2, "preset5Label2");
			this.preset5Label2.Name = "preset5Label2";
			// 
			// preset5Label
			// 
			resources.ApplyResources(this.preset5Label, "preset5Label");
			this.preset5Label.Name = "preset5Label";
			// 
			// preset5TextBox
			// 
			this.preset5TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset5TextBox, "preset5TextBox");
			this.preset5TextBox.Name = "preset5TextBox";
			this.preset5TextBox.OverrideParameterBounds = false;
			this.preset5TextBox.ParameterID = new ZenmeTro.ParameterID(0, 415, ZenmeTro.ParameterType.RealParameter);
			this.preset5TextBox.ParameterNumber = ((System.UInt16)(415));
			this.preset5TextBox.PortNumber = 0;
			this.preset5TextBox.UserEngMaxValue = "0";
			this.preset5TextBox.UserEngMinValue = "0";
			this.preset5TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset5TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset4Label2
			// 
			resources.ApplyResources(this.preset4Label2, "preset4Label2");
			this.preset4Label2.Name = "preset4Label2";
			// 
			// preset4Label
			// 
			resources.ApplyResources(this.preset4Label, "preset4Label");
			this.preset4Label.Name = "preset4Label";
			// 
			// preset4TextBox
			// 
			this.preset4TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset4TextBox, "preset4TextBox");
			this.preset4TextBox.Name = "preset4TextBox";
			this.preset4TextBox.OverrideParameterBounds = false;
			this.preset4TextBox.ParameterID = new ZenmeTro.ParameterID(0, 414, ZenmeTro.ParameterType.RealParameter);
			this.preset4TextBox.ParameterNumber = ((System.UInt16)(414));
			this.preset4TextBox.PortNumber = 0;
			this.preset4TextBox.UserEngMaxValue = "0";
			this.preset4TextBox.UserEngMinValue = "0";
			this.preset4TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset4TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset3Label2
			// 
			resources.ApplyResources(this.preset3Label2, "preset3Label2");
			this.preset3Label2.Name = "preset3Label2";
			// 
			// preset3Label
			// 
			resources.ApplyResources(this.preset3Label, "preset3Label");
			this.preset3Label.Name = "preset3Label";
			// 
			// preset3TextBox
			// 
			this.preset3TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset3TextBox, "preset3TextBox");
			this.preset3TextBox.Name = "preset3TextBox";
			this.preset3TextBox.OverrideParameterBounds = false;
			this.preset3TextBox.ParameterID = new ZenmeTro.ParameterID(0, 413, ZenmeTro.ParameterType.RealParameter);
			this.preset3TextBox.ParameterNumber = ((System.UInt16)(413));
			this.preset3TextBox.PortNumber = 0;
			this.preset3TextBox.UserEngMaxValue = "0";
			this.preset3TextBox.UserEngMinValue = "0";
			this.preset3TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset3TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset2Label2
			// 
			resources.ApplyResources(this.preset2Label2, "preset2Label2");
			this.preset2Label2.Name = "preset2Label2";
			// 
			// preset2Label
			// 
			resources.ApplyResources(this.preset2Label, "preset2Label");
			this.preset2Label.Name = "preset2Label";
			// 
			// preset2TextBox
			// 
			this.preset2TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset2TextBox, "preset2TextBox");
			this.preset2TextBox.Name = "preset2TextBox";
			this.preset2TextBox.OverrideParameterBounds = false;
			this.preset2TextBox.ParameterID = new ZenmeTro.ParameterID(0, 412, ZenmeTro.ParameterType.RealParameter);
			this.preset2TextBox.ParameterNumber = ((System.UInt16)(412));
			this.preset2TextBox.PortNumber = 0;
			this.preset2TextBox.UserEngMaxValue = "0";
			this.preset2TextBox.UserEngMinValue = "0";
			this.preset2TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset2TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset1Label2
			// 
			resources.ApplyResources(this.preset1Label2, "preset1Label2");
			this.preset1Label2.Name = "preset1Label2";
			// 
			// preset1Label
			// 
			resources.ApplyResources(this.preset1Label, "preset1Label");
			this.preset1Label.Name = "preset1Label";
			// 
			// preset1TextBox
			// 
			this.preset1TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset1TextBox, "preset1TextBox");
			this.preset1TextBox.Name = "preset1TextBox";
			this.preset1TextBox.OverrideParameterBounds = false;
			this.preset1TextBox.ParameterID = new ZenmeTro.ParameterID(0, 411, ZenmeTro.ParameterType.RealParameter);
			this.preset1TextBox.ParameterNumber = ((System.UInt16)(411));
			this.preset1TextBox.PortNumber = 0;
			this.preset1TextBox.UserEngMaxValue = "0";
			this.preset1TextBox.UserEngMinValue = "0";
			this.preset1TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset1TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// preset0Label2
			// 
			resources.ApplyResources(this.preset0Label2, "preset0Label2");
			this.preset0Label2.Name = "preset0Label2";
			// 
			// preset0Label
			// 
			resources.ApplyResources(this.preset0Label, "preset0Label");
			this.preset0Label.Name = "preset0Label";
			// 
			// Label12
			// 
			resources.ApplyResources(this.Label12, "Label12");
			this.Label12.Name = "Label12";
			// 
			// preset0TextBox
			// 
			this.preset0TextBox.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.preset0TextBox, "preset0TextBox");
			this.preset0TextBox.Name = "preset0TextBox";
			this.preset0TextBox.OverrideParameterBounds = false;
			this.preset0TextBox.ParameterID = new ZenmeTro.ParameterID(0, 410, ZenmeTro.ParameterType.RealParameter);
			this.preset0TextBox.ParameterNumber = ((System.UInt16)(410));
			this.preset0TextBox.PortNumber = 0;
			this.preset0TextBox.UserEngMaxValue = "0";
			this.preset0TextBox.UserEngMinValue = "0";
			this.preset0TextBox.UserInternalMaxValue = ((System.UInt32)(0U));
			this.preset0TextBox.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// pnlPresetFreqs
			// 
			this.pnlPresetFreqs.Controls.Add(this.Label12);
			this.pnlPresetFreqs.Controls.Add(this.preset15Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset0TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset15Label);
			this.pnlPresetFreqs.Controls.Add(this.preset0Label);
			this.pnlPresetFreqs.Controls.Add(this.preset15TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset0Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset14Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset1TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset14Label);
			this.pnlPresetFreqs.Controls.Add(this.preset1Label);
			this.pnlPresetFreqs.Controls.Add(this.preset14TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset1Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset13Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset2TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset13Label);
			this.pnlPresetFreqs.Controls.Add(this.preset2Label);
			this.pnlPresetFreqs.Controls.Add(this.preset13TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset2Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset12Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset3TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset12Label);
			this.pnlPresetFreqs.Controls.Add(this.preset3Label);
			this.pnlPresetFreqs.Controls.Add(this.preset12TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset3Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset11Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset4TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset11Label);
			this.pnlPresetFreqs.Controls.Add(this.preset4Label);
			this.pnlPresetFreqs.Controls.Add(this.preset11TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset4Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset10Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset5TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset10Label);
			this.pnlPresetFreqs.Controls.Add(this.preset5Label);
			this.pnlPresetFreqs.Controls.Add(this.preset10TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset5Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset9Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset6TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset9Label);
			this.pnlPresetFreqs.Controls.Add(this.preset6Label);
			this.pnlPresetFreqs.Controls.Add(this.preset9TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset6Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset8Label2);
			this.pnlPresetFreqs.Controls.Add(this.preset7TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset8Label);
			this.pnlPresetFreqs.Controls.Add(this.preset7Label);
			this.pnlPresetFreqs.Controls.Add(this.preset8TextBox);
			this.pnlPresetFreqs.Controls.Add(this.preset7Label2);
			resources.ApplyResources(this.pnlPresetFreqs, "pnlPresetFreqs");
			this.pnlPresetFreqs.Name = "pnlPresetFreqs";
			// 
			// pnlExternalFreq
			// 
			resources.ApplyResources(this.pnlExternalFreq, "pnlExternalFreq");
			this.pnlExternalFreq.Controls.Add(this.Label13);
			this.pnlExternalFreq.Name = "pnlExternalFreq";
			// 
			// Label13
			// 
			resources.ApplyResources(this.Label13, "Label13");
			this.Label13.Name = "Label13";
			// 
			// pnlDeviceLogix
			// 
			resources.ApplyResources(this.pnlDeviceLogix, "pnlDeviceLogix");
			this.pnlDeviceLogix.Controls.Add(this.Label14);
			this.pnlDeviceLogix.Name = "pnlDeviceLogix";
			// 
			// Label14
			// 
			resources.ApplyResources(this.Label14, "Label14");
			this.Label14.Name = "Label14";
			// 
			// pnlAnalogMult
			// 
			resources.ApplyResources(this.pnlAnalogMult, "pnlAnalogMult");
			this.pnlAnalogMult.Controls.Add(this.speedcommandLabel);
			this.pnlAnalogMult.Controls.Add(this.Label15);
			this.pnlAnalogMult.Controls.Add(this.AmpsMultLabel);
			this.pnlAnalogMult.Controls.Add(this.Label16);
			this.pnlAnalogMult.Controls.Add(this.VoltsMultLabel);
			this.pnlAnalogMult.Controls.Add(this.Label17);
			this.pnlAnalogMult.Controls.Add(this.Label18);
			this.pnlAnalogMult.Name = "pnlAnalogMult";
			// 
			// speedcommandLabel
			// 
			resources.ApplyResources(this.speedcommandLabel, "speedcommandLabel");
			this.speedcommandLabel.Name = "speedcommandLabel";
			// 
			// Label15
			// 
			resources.ApplyResources(this.Label15, "Label15");
			this.Label15.Name = "Label15";
			// 
			// AmpsMultLabel
			// 
			resources.ApplyResources(this.AmpsMultLabel, "AmpsMultLabel");
			this.AmpsMultLabel.Name = "AmpsMultLabel";
			// 
			// Label16
			// 
			resources.ApplyResources(this.Label16, "Label16");
			this.Label16.Name = "Label16";
			// 
			// VoltsMultLabel
			// 
			resources.ApplyResources(this.VoltsMultLabel, "VoltsMultLabel");
			this.VoltsMultLabel.Name = "VoltsMultLabel";
			// 
			// Label17
			// 
			resources.ApplyResources(this.Label17, "Label17");
			this.Label17.Name = "Label17";
			// 
			// Label18
			// 
			resources.ApplyResources(this.Label18, "Label18");
			this.Label18.Name = "Label18";
			// 
			// pnlPID1
			// 
			this.pnlPID1.Controls.Add(this.txtPIDSetpoint);
			this.pnlPID1.Controls.Add(this.cmbPIDInvertErr);
			this.pnlPID1.Controls.Add(this.lblPIDInvertErr);
			this.pnlPID1.Controls.Add(this.lblPIDPreload);
			this.pnlPID1.Controls.Add(this.txtPIDPreload);
			this.pnlPID1.Controls.Add(this.lblPIDDeadband);
			this.pnlPID1.Controls.Add(this.txtPIDDeadband);
			this.pnlPID1.Controls.Add(this.lblPIDSetpoint);
			this.pnlPID1.Controls.Add(this.txtPIDDiffRate);
			this.pnlPID1.Controls.Add(this.lblPIDDiffRate);
			this.pnlPID1.Controls.Add(this.Label23);
			this.pnlPID1.Controls.Add(this.lblPIDIntegTime);
			this.pnlPID1.Controls.Add(this.txtPIDIntegTime);
			this.pnlPID1.Controls.Add(this.lblPIDPropGain);
			this.pnlPID1.Controls.Add(this.txtPIDPropGain);
			this.pnlPID1.Controls.Add(this.lblPIDTrimLo2);
			this.pnlPID1.Controls.Add(this.lblPIDTrimLo);
			this.pnlPID1.Controls.Add(this.txtPIDTrimLo);
			this.pnlPID1.Controls.Add(this.lblPIDTrimHi2);
			this.pnlPID1.Controls.Add(this.cmbPIDFdbackSel);
			this.pnlPID1.Controls.Add(this.lblPIDTrimHi);
			this.pnlPID1.Controls.Add(this.lblPIDFdbackSel);
			this.pnlPID1.Controls.Add(this.txtPIDTrimHi);
			this.pnlPID1.Controls.Add(this.cmbPIDTrimSel);
			this.pnlPID1.Controls.Add(this.lblPIDTrimSel);
			this.pnlPID1.Controls.Add(this.cmbPIDRefSel);
			this.pnlPID1.Controls.Add(this.lblPIDRefSelect);
			resources.ApplyResources(this.pnlPID1, "pnlPID1");
			this.pnlPID1.Name = "pnlPID1";
			// 
			// txtPIDSetpoint
			// 
			this.txtPIDSetpoint.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDSetpoint, "txtPIDSetpoint");
			this.txtPIDSetpoint.Name = "txtPIDSetpoint";
			this.txtPIDSetpoint.OverrideParameterBounds = false;
			this.txtPIDSetpoint.ParameterID = new ZenmeTro.ParameterID(0, 464, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDSetpoint.ParameterNumber = ((System.UInt16)(464));
			this.txtPIDSetpoint.PortNumber = 0;
			this.txtPIDSetpoint.UserEngMaxValue = "0";
			this.txtPIDSetpoint.UserEngMinValue = "0";
			this.txtPIDSetpoint.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDSetpoint.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// cmbPIDInvertErr
			// 
			this.cmbPIDInvertErr.AllowReserved = false;
			this.cmbPIDInvertErr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPIDInvertErr.FormattingEnabled = true;
            this.cmbPIDInvertErr.HideReserved = true;
			this.cmbPIDInvertErr.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPIDInvertErr, "cmbPIDInvertErr");
			this.cmbPIDInvertErr.Name = "cmbPIDInvertErr";
			this.cmbPIDInvertErr.ParameterID = new ZenmeTro.ParameterID(0, 467, ZenmeTro.ParameterType.RealParameter);
			this.cmbPIDInvertErr.ParameterNumber = ((System.UInt16)(467));
			this.cmbPIDInvertErr.PortNumber = 0;
			this.cmbPIDInvertErr.SelectedEnum = -1;
			// 
			// lblPIDInvertErr
			// 
			resources.ApplyResources(this.lblPIDInvertErr, "lblPIDInvertErr");
			this.lblPIDInvertErr.Name = "lblPIDInvertErr";
			// 
			// lblPIDPreload
			// 
			resources.ApplyResources(this.lblPIDPreload, "lblPIDPreload");
			this.lblPIDPreload.Name = "lblPIDPreload";
			// 
			// txtPIDPreload
			// 
			this.txtPIDPreload.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDPreload, "txtPIDPreload");
			this.txtPIDPreload.Name = "txtPIDPreload";
			this.txtPIDPreload.OverrideParameterBounds = false;
			this.txtPIDPreload.ParameterID = new ZenmeTro.ParameterID(0, 466, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDPreload.ParameterNumber = ((System.UInt16)(466));
			this.txtPIDPreload.PortNumber = 0;
			this.txtPIDPreload.UserEngMaxValue = "0";
			this.txtPIDPreload.UserEngMinValue = "0";
			this.txtPIDPreload.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDPreload.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDDeadband
			// 
			resources.ApplyResources(this.lblPIDDeadband, "lblPIDDeadband");
			this.lblPIDDeadband.Name = "lblPIDDeadband";
			// 
			// txtPIDDeadband
			// 
			this.txtPIDDeadband.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDDeadband, "txtPIDDeadband");
			this.txtPIDDeadband.Name = "txtPIDDeadband";
			this.txtPIDDeadband.OverrideParameterBounds = false;
			this.txtPIDDeadband.ParameterID = new ZenmeTro.ParameterID(0, 465, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDDeadband.ParameterNumber = ((System.UInt16)(465));
			this.txtPIDDeadband.PortNumber = 0;
			this.txtPIDDeadband.UserEngMaxValue = "0";
			this.txtPIDDeadband.UserEngMinValue = "0";
			this.txtPIDDeadband.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDDeadband.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDSetpoint
			// 
			resources.ApplyResources(this.lblPIDSetpoint, "lblPIDSetpoint");
			this.lblPIDSetpoint.Name = "lblPIDSetpoint";
			// 
			// txtPIDDiffRate
			// 
			this.txtPIDDiffRate.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDDiffRate, "txtPIDDiffRate");
			this.txtPIDDiffRate.Name = "txtPIDDiffRate";
			this.txtPIDDiffRate.OverrideParameterBounds = false;
			this.txtPIDDiffRate.ParameterID = new ZenmeTro.ParameterID(0, 463, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDDiffRate.ParameterNumber = ((System.UInt16)(463));
			this.txtPIDDiffRate.PortNumber = 0;
			this.txtPIDDiffRate.UserEngMaxValue = "0";
			this.txtPIDDiffRate.UserEngMinValue = "0";
			this.txtPIDDiffRate.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDDiffRate.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDDiffRate
			// 
			resources.ApplyResources(this.lblPIDDiffRate, "lblPIDDiffRate");
			this.lblPIDDiffRate.Name = "lblPIDDiffRate";
			// 
			// Label23
			// 
			resources.ApplyResources(this.Label23, "Label23");
			this.Label23.Name = "Label23";
			// 
			// lblPIDIntegTime
			// 
			resources.ApplyResources(this.lblPIDIntegTime, "lblPIDIntegTime");
			this.lblPIDIntegTime.Name = "lblPIDIntegTime";
			// 
			// txtPIDIntegTime
			// 
			this.txtPIDIntegTime.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDIntegTime, "txtPIDIntegTime");
			this.txtPIDIntegTime.Name = "txtPIDIntegTime";
			this.txtPIDIntegTime.OverrideParameterBounds = false;
			this.txtPIDIntegTime.ParameterID = new ZenmeTro.ParameterID(0, 462, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDIntegTime.ParameterNumber = ((System.UInt16)(462));
			this.txtPIDIntegTime.PortNumber = 0;
			this.txtPIDIntegTime.UserEngMaxValue = "0";
			this.txtPIDIntegTime.UserEngMinValue = "0";
			this.txtPIDIntegTime.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDIntegTime.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDPropGain
			// 
			resources.ApplyResources(this.lblPIDPropGain, "lblPIDPropGain");
			this.lblPIDPropGain.Name = "lblPIDPropGain";
			// 
			// txtPIDPropGain
			// 
			this.txtPIDPropGain.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDPropGain, "txtPIDPropGain");
			this.txtPIDPropGain.Name = "txtPIDPropGain";
			this.txtPIDPropGain.OverrideParameterBounds = false;
			this.txtPIDPropGain.ParameterID = new ZenmeTro.ParameterID(0, 461, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDPropGain.ParameterNumber = ((System.UInt16)(461));
			this.txtPIDPropGain.PortNumber = 0;
			this.txtPIDPropGain.UserEngMaxValue = "0";
			this.txtPIDPropGain.UserEngMinValue = "0";
			this.txtPIDPropGain.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDPropGain.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDTrimLo2
			// 
			resources.ApplyResources(this.lblPIDTrimLo2, "lblPIDTrimLo2");
			this.lblPIDTrimLo2.Name = "lblPIDTrimLo2";
			// 
			// lblPIDTrimLo
			// 
			resources.ApplyResources(this.lblPIDTrimLo, "lblPIDTrimLo");
			this.lblPIDTrimLo.Name = "lblPIDTrimLo";
			// 
			// txtPIDTrimLo
			// 
			this.txtPIDTrimLo.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDTrimLo, "txtPIDTrimLo");
			this.txtPIDTrimLo.Name = "txtPIDTrimLo";
			this.txtPIDTrimLo.OverrideParameterBounds = false;
			this.txtPIDTrimLo.ParameterID = new ZenmeTro.ParameterID(0, 457, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDTrimLo.ParameterNumber = ((System.UInt16)(457));
			this.txtPIDTrimLo.PortNumber = 0;
			this.txtPIDTrimLo.UserEngMaxValue = "0";
			this.txtPIDTrimLo.UserEngMinValue = "0";
			this.txtPIDTrimLo.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDTrimLo.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPIDTrimHi2
			// 
			resources.ApplyResources(this.lblPIDTrimHi2, "lblPIDTrimHi2");
			this.lblPIDTrimHi2.Name = "lblPIDTrimHi2";
			// 
			// cmbPIDFdbackSel
			// 
			this.cmbPIDFdbackSel.AllowReserved = false;
			this.cmbPIDFdbackSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPIDFdbackSel.FormattingEnabled = true;
            this.cmbPIDFdbackSel.HideReserved = true;
			this.cmbPIDFdbackSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPIDFdbackSel, "cmbPIDFdbackSel");
			this.cmbPIDFdbackSel.Name = "cmbPIDFdbackSel";
			this.cmbPIDFdbackSel.ParameterID = new ZenmeTro.ParameterID(0, 460, ZenmeTro.ParameterType.RealParameter);
			this.cmbPIDFdbackSel.ParameterNumber = ((System.UInt16)(460));
			this.cmbPIDFdbackSel.PortNumber = 0;
			this.cmbPIDFdbackSel.SelectedEnum = -1;
			// 
			// lblPIDTrimHi
			// 
			resources.ApplyResources(this.lblPIDTrimHi, "lblPIDTrimHi");
			this.lblPIDTrimHi.Name = "lblPIDTrimHi";
			// 
			// lblPIDFdbackSel
			// 
			resources.ApplyResources(this.lblPIDFdbackSel, "lblPIDFdbackSel");
			this.lblPIDFdbackSel.Name = "lblPIDFdbackSel";
			// 
			// txtPIDTrimHi
			// 
			this.txtPIDTrimHi.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPIDTrimHi, "txtPIDTrimHi");
			this.txtPIDTrimHi.Name = "txtPIDTrimHi";
			this.txtPIDTrimHi.OverrideParameterBounds = false;
			this.txtPIDTrimHi.ParameterID = new ZenmeTro.ParameterID(0, 456, ZenmeTro.ParameterType.RealParameter);
			this.txtPIDTrimHi.ParameterNumber = ((System.UInt16)(456));
			this.txtPIDTrimHi.PortNumber = 0;
			this.txtPIDTrimHi.UserEngMaxValue = "0";
			this.txtPIDTrimHi.UserEngMinValue = "0";
			this.txtPIDTrimHi.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPIDTrimHi.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// cmbPIDTrimSel
			// 
			this.cmbPIDTrimSel.AllowReserved = false;
			this.cmbPIDTrimSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPIDTrimSel.FormattingEnabled = true;
            this.cmbPIDTrimSel.HideReserved = true;
			this.cmbPIDTrimSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPIDTrimSel, "cmbPIDTrimSel");
			this.cmbPIDTrimSel.Name = "cmbPIDTrimSel";
			this.cmbPIDTrimSel.ParameterID = new ZenmeTro.ParameterID(0, 458, ZenmeTro.ParameterType.RealParameter);
			this.cmbPIDTrimSel.ParameterNumber = ((System.UInt16)(458));
			this.cmbPIDTrimSel.PortNumber = 0;
			this.cmbPIDTrimSel.SelectedEnum = -1;
			// 
			// lblPIDTrimSel
			// 
			resources.ApplyResources(this.lblPIDTrimSel, "lblPIDTrimSel");
			this.lblPIDTrimSel.Name = "lblPIDTrimSel";
			// 
			// cmbPIDRefSel
			// 
			this.cmbPIDRefSel.AllowReserved = false;
			this.cmbPIDRefSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPIDRefSel.FormattingEnabled = true;
            this.cmbPIDRefSel.HideReserved = true;
			this.cmbPIDRefSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPIDRefSel, "cmbPIDRefSel");
			this.cmbPIDRefSel.Name = "cmbPIDRefSel";
			this.cmbPIDRefSel.ParameterID = new ZenmeTro.ParameterID(0, 459, ZenmeTro.ParameterType.RealParameter);
			this.cmbPIDRefSel.ParameterNumber = ((System.UInt16)(459));
			this.cmbPIDRefSel.PortNumber = 0;
			this.cmbPIDRefSel.SelectedEnum = -1;
			// 
			// lblPIDRefSelect
			// 
			resources.ApplyResources(this.lblPIDRefSelect, "lblPIDRefSelect");
			this.lblPIDRefSelect.Name = "lblPIDRefSelect";
			// 
			// pnlMOP
			// 
			this.pnlMOP.Controls.Add(this.cmbMOPResetSel);
			this.pnlMOP.Controls.Add(this.lblMOPResetSel);
			this.pnlMOP.Controls.Add(this.cmbMOPPreload);
			this.pnlMOP.Controls.Add(this.lblMOPPreload);
			this.pnlMOP.Controls.Add(this.txtMOPTime);
			this.pnlMOP.Controls.Add(this.lblMOPTime);
			resources.ApplyResources(this.pnlMOP, "pnlMOP");
			this.pnlMOP.Name = "pnlMOP";
			// 
			// cmbMOPResetSel
			// 
			this.cmbMOPResetSel.AllowReserved = false;
			this.cmbMOPResetSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbMOPResetSel.FormattingEnabled = true;
            this.cmbMOPResetSel.HideReserved = true;
			this.cmbMOPResetSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbMOPResetSel, "cmbMOPResetSel");
			this.cmbMOPResetSel.Name = "cmbMOPResetSel";
			this.cmbMOPResetSel.ParameterID = new ZenmeTro.ParameterID(0, 428, ZenmeTro.ParameterType.RealParameter);
			this.cmbMOPResetSel.ParameterNumber = ((System.UInt16)(428));
			this.cmbMOPResetSel.PortNumber = 0;
			this.cmbMOPResetSel.SelectedEnum = -1;
			// 
			// lblMOPResetSel
			// 
			resources.ApplyResources(this.lblMOPResetSel, "lblMOPResetSel");
			this.lblMOPResetSel.Name = "lblMOPResetSel";
			// 
			// cmbMOPPreload
			// 
			this.cmbMOPPreload.AllowReserved = false;
			this.cmbMOPPreload.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbMOPPreload.HideReserved = true;
			this.cmbMOPPreload.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbMOPPreload, "cmbMOPPreload");
			this.cmbMOPPreload.Name = "cmbMOPPreload";
			this.cmbMOPPreload.ParameterID = new ZenmeTro.ParameterID(0, 429, ZenmeTro.ParameterType.RealParameter);
			this.cmbMOPPreload.ParameterNumber = ((System.UInt16)(429));
			this.cmbMOPPreload.PortNumber = 0;
			this.cmbMOPPreload.SelectedEnum = -1;
			// 
			// lblMOPPreload
			// 
			resources.ApplyResources(this.lblMOPPreload, "lblMOPPreload");
			this.lblMOPPreload.Name = "lblMOPPreload";
			// 
			// txtMOPTime
			// 
			this.txtMOPTime.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtMOPTime, "txtMOPTime");
			this.txtMOPTime.Name = "txtMOPTime";
			this.txtMOPTime.OverrideParameterBounds = false;
			this.txtMOPTime.ParameterID = new ZenmeTro.ParameterID(0, 430, ZenmeTro.ParameterType.RealParameter);
			this.txtMOPTime.ParameterNumber = ((System.UInt16)(430));
			this.txtMOPTime.PortNumber = 0;
			this.txtMOPTime.UserEngMaxValue = "0";
			this.txtMOPTime.UserEngMinValue = "0";
			this.txtMOPTime.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtMOPTime.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblMOPTime
			// 
			resources.ApplyResources(this.lblMOPTime, "lblMOPTime");
			this.lblMOPTime.Name = "lblMOPTime";
			// 
			// pnlPulse
			// 
			this.pnlPulse.Controls.Add(this.txtPulse);
			this.pnlPulse.Controls.Add(this.lblPulse);
			this.pnlPulse.Controls.Add(this.Label20);
			resources.ApplyResources(this.pnlPulse, "pnlPulse");
			this.pnlPulse.Name = "pnlPulse";
			// 
			// txtPulse
			// 
			this.txtPulse.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPulse, "txtPulse");
			this.txtPulse.Name = "txtPulse";
			this.txtPulse.OverrideParameterBounds = false;
			this.txtPulse.ParameterID = new ZenmeTro.ParameterID(0, 537, ZenmeTro.ParameterType.RealParameter);
			this.txtPulse.ParameterNumber = ((System.UInt16)(537));
			this.txtPulse.PortNumber = 0;
			this.txtPulse.UserEngMaxValue = "0";
			this.txtPulse.UserEngMinValue = "0";
			this.txtPulse.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPulse.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPulse
			// 
			resources.ApplyResources(this.lblPulse, "lblPulse");
			this.lblPulse.Name = "lblPulse";
			// 
			// Label20
			// 
			resources.ApplyResources(this.Label20, "Label20");
			this.Label20.Name = "Label20";
			// 
			// pnlPositioning
			// 
			resources.ApplyResources(this.pnlPositioning, "pnlPositioning");
			this.pnlPositioning.Controls.Add(this.Label22);
			this.pnlPositioning.Name = "pnlPositioning";
			// 
			// Label22
			// 
			resources.ApplyResources(this.Label22, "Label22");
			this.Label22.Name = "Label22";
			// 
			// pnlDrivePot
			// 
			resources.ApplyResources(this.pnlDrivePot, "pnlDrivePot");
			this.pnlDrivePot.Controls.Add(this.PictureBox3);
			this.pnlDrivePot.Controls.Add(this.infoLabel);
			this.pnlDrivePot.Name = "pnlDrivePot";
			// 
			// PictureBox3
			// 
			resources.ApplyResources(this.PictureBox3, "PictureBox3");
			this.PictureBox3.Name = "PictureBox3";
			this.PictureBox3.TabStop = false;
			// 
			// infoLabel
			// 
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.Name = "infoLabel";
			// 
			// pnlEtherNetIP
			// 
			resources.ApplyResources(this.pnlEtherNetIP, "pnlEtherNetIP");
			this.pnlEtherNetIP.Controls.Add(this.Label3);
			this.pnlEtherNetIP.Name = "pnlEtherNetIP";
			// 
			// Label3
			// 
			resources.ApplyResources(this.Label3, "Label3");
			this.Label3.Name = "Label3";
			// 
			// pnlInternalFreq
			// 
			resources.ApplyResources(this.pnlInternalFreq, "pnlInternalFreq");
			this.pnlInternalFreq.Controls.Add(this.Label8);
			this.pnlInternalFreq.Controls.Add(this.Label1);
			this.pnlInternalFreq.Name = "pnlInternalFreq";
			// 
			// Label8
			// 
			resources.ApplyResources(this.Label8, "Label8");
			this.Label8.Name = "Label8";
			// 
			// Label1
			// 
			resources.ApplyResources(this.Label1, "Label1");
			this.Label1.Name = "Label1";
			// 
			// pnlEncoder
			// 
			this.pnlEncoder.Controls.Add(this.txtEncoderPPR);
			this.pnlEncoder.Controls.Add(this.lblEncoderPPR);
			this.pnlEncoder.Controls.Add(this.Label24);
			resources.ApplyResources(this.pnlEncoder, "pnlEncoder");
			this.pnlEncoder.Name = "pnlEncoder";
			// 
			// txtEncoderPPR
			// 
			this.txtEncoderPPR.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtEncoderPPR, "txtEncoderPPR");
			this.txtEncoderPPR.Name = "txtEncoderPPR";
			this.txtEncoderPPR.OverrideParameterBounds = false;
			this.txtEncoderPPR.ParameterID = new ZenmeTro.ParameterID(0, 527, ZenmeTro.ParameterType.RealParameter);
			this.txtEncoderPPR.ParameterNumber = ((System.UInt16)(527));
			this.txtEncoderPPR.PortNumber = 0;
			this.txtEncoderPPR.UserEngMaxValue = "0";
			this.txtEncoderPPR.UserEngMinValue = "0";
			this.txtEncoderPPR.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtEncoderPPR.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblEncoderPPR
			// 
			resources.ApplyResources(this.lblEncoderPPR, "lblEncoderPPR");
			this.lblEncoderPPR.Name = "lblEncoderPPR";
			// 
			// Label24
			// 
			resources.ApplyResources(this.Label24, "Label24");
			this.Label24.Name = "Label24";
			// 
			// pnlSpeedRef1
			// 
			this.pnlSpeedRef1.Controls.Add(this.lblSpeedReferenceErrorLabel);
			this.pnlSpeedRef1.Controls.Add(this.lblSpeedReference);
			this.pnlSpeedRef1.Controls.Add(this.cmbSpeedReference);
			resources.ApplyResources(this.pnlSpeedRef1, "pnlSpeedRef1");
			this.pnlSpeedRef1.Name = "pnlSpeedRef1";
			// 
			// lblSpeedReferenceErrorLabel
			// 
			resources.ApplyResources(this.lblSpeedReferenceErrorLabel, "lblSpeedReferenceErrorLabel");
			this.lblSpeedReferenceErrorLabel.Name = "lblSpeedReferenceErrorLabel";
			// 
			// pnlSpeedRef2
			// 
			this.pnlSpeedRef2.Controls.Add(this.lblSpeedReference2ErrorLabel);
			this.pnlSpeedRef2.Controls.Add(this.lblSpeedReference2);
			this.pnlSpeedRef2.Controls.Add(this.cmbSpeedReference2);
			resources.ApplyResources(this.pnlSpeedRef2, "pnlSpeedRef2");
			this.pnlSpeedRef2.Name = "pnlSpeedRef2";
			// 
			// lblSpeedReference2ErrorLabel
			// 
			resources.ApplyResources(this.lblSpeedReference2ErrorLabel, "lblSpeedReference2ErrorLabel");
			this.lblSpeedReference2ErrorLabel.Name = "lblSpeedReference2ErrorLabel";
			// 
			// pnlSpeedRef3
			// 
			this.pnlSpeedRef3.Controls.Add(this.lblSpeedReference3ErrorLabel);
			this.pnlSpeedRef3.Controls.Add(this.cmbSpeedReference3);
			this.pnlSpeedRef3.Controls.Add(this.lblSpeedReference3);
			resources.ApplyResources(this.pnlSpeedRef3, "pnlSpeedRef3");
			this.pnlSpeedRef3.Name = "pnlSpeedRef3";
			// 
			// lblSpeedReference3ErrorLabel
			// 
			resources.ApplyResources(this.lblSpeedReference3ErrorLabel, "lblSpeedReference3ErrorLabel");
			this.lblSpeedReference3ErrorLabel.Name = "lblSpeedReference3ErrorLabel";
			// 
			// pnlAnalogVContainer
			// 
			this.pnlAnalogVContainer.Controls.Add(this.pnlAnalog);
			this.pnlAnalogVContainer.Controls.Add(this.picturePanel);
			resources.ApplyResources(this.pnlAnalogVContainer, "pnlAnalogVContainer");
			this.pnlAnalogVContainer.Name = "pnlAnalogVContainer";
			// 
			// pnlPID2
			// 
			this.pnlPID2.Controls.Add(this.cmbPID2InvertErr);
			this.pnlPID2.Controls.Add(this.txtPID2Setpoint);
			this.pnlPID2.Controls.Add(this.lblPID2InvertErr);
			this.pnlPID2.Controls.Add(this.lblPID2Preload);
			this.pnlPID2.Controls.Add(this.txtPID2Preload);
			this.pnlPID2.Controls.Add(this.lblPID2Deadband);
			this.pnlPID2.Controls.Add(this.txtPID2Deadband);
			this.pnlPID2.Controls.Add(this.lblPID2Setpoint);
			this.pnlPID2.Controls.Add(this.txtPID2DiffRate);
			this.pnlPID2.Controls.Add(this.lblPID2DiffRate);
			this.pnlPID2.Controls.Add(this.Label21);
			this.pnlPID2.Controls.Add(this.lblPID2IntegTime);
			this.pnlPID2.Controls.Add(this.txtPID2IntegTime);
			this.pnlPID2.Controls.Add(this.lblPID2PropGain);
			this.pnlPID2.Controls.Add(this.txtPID2PropGain);
			this.pnlPID2.Controls.Add(this.lblPID2TrimLo2);
			this.pnlPID2.Controls.Add(this.lblPID2TrimLo);
			this.pnlPID2.Controls.Add(this.txtPID2TrimLo);
			this.pnlPID2.Controls.Add(this.lblPID2TrimHi2);
			this.pnlPID2.Controls.Add(this.cmbPID2FdbckSel);
			this.pnlPID2.Controls.Add(this.lblPID2TrimHi);
			this.pnlPID2.Controls.Add(this.lblPID2FdbckSel);
			this.pnlPID2.Controls.Add(this.txtPID2TrimHi);
			this.pnlPID2.Controls.Add(this.cmbPID2TrimSel);
			this.pnlPID2.Controls.Add(this.lblPID2TrimSel);
			this.pnlPID2.Controls.Add(this.cmbPID2RefSel);
			this.pnlPID2.Controls.Add(this.lblPID2RefSel);
			resources.ApplyResources(this.pnlPID2, "pnlPID2");
			this.pnlPID2.Name = "pnlPID2";
			// 
			// cmbPID2InvertErr
			// 
			this.cmbPID2InvertErr.AllowReserved = false;
			this.cmbPID2InvertErr.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPID2InvertErr.FormattingEnabled = true;
            this.cmbPID2InvertErr.HideReserved = true;
			this.cmbPID2InvertErr.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPID2InvertErr, "cmbPID2InvertErr");
			this.cmbPID2InvertErr.Name = "cmbPID2InvertErr";
			this.cmbPID2InvertErr.ParameterID = new ZenmeTro.ParameterID(0, 479, ZenmeTro.ParameterType.RealParameter);
			this.cmbPID2InvertErr.ParameterNumber = ((System.UInt16)(479));
			this.cmbPID2InvertErr.PortNumber = 0;
			this.cmbPID2InvertErr.SelectedEnum = -1;
			// 
			// txtPID2Setpoint
			// 
			this.txtPID2Setpoint.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2Setpoint, "txtPID2Setpoint");
			this.txtPID2Setpoint.Name = "txtPID2Setpoint";
			this.txtPID2Setpoint.OverrideParameterBounds = false;
			this.txtPID2Setpoint.ParameterID = new ZenmeTro.ParameterID(0, 476, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2Setpoint.ParameterNumber = ((System.UInt16)(476));
			this.txtPID2Setpoint.PortNumber = 0;
			this.txtPID2Setpoint.UserEngMaxValue = "0";
			this.txtPID2Setpoint.UserEngMinValue = "0";
			this.txtPID2Setpoint.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2Setpoint.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2InvertErr
			// 
			resources.ApplyResources(this.lblPID2InvertErr, "lblPID2InvertErr");
			this.lblPID2InvertErr.Name = "lblPID2InvertErr";
			// 
			// lblPID2Preload
			// 
			resources.ApplyResources(this.lblPID2Preload, "lblPID2Preload");
			this.lblPID2Preload.Name = "lblPID2Preload";
			// 
			// txtPID2Preload
			// 
			this.txtPID2Preload.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2Preload, "txtPID2Preload");
			this.txtPID2Preload.Name = "txtPID2Preload";
			this.txtPID2Preload.OverrideParameterBounds = false;
			this.txtPID2Preload.ParameterID = new ZenmeTro.ParameterID(0, 478, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2Preload.ParameterNumber = ((System.UInt16)(478));
			this.txtPID2Preload.PortNumber = 0;
			this.txtPID2Preload.UserEngMaxValue = "0";
			this.txtPID2Preload.UserEngMinValue = "0";
			this.txtPID2Preload.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2Preload.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2Deadband
			// 
			resources.ApplyResources(this.lblPID2Deadband, "lblPID2Deadband");
			this.lblPID2Deadband.Name = "lblPID2Deadband";
			// 
			// txtPID2Deadband
			// 
			this.txtPID2Deadband.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2Deadband, "txtPID2Deadband");
			this.txtPID2Deadband.Name = "txtPID2Deadband";
			this.txtPID2Deadband.OverrideParameterBounds = false;
			this.txtPID2Deadband.ParameterID = new ZenmeTro.ParameterID(0, 477, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2Deadband.ParameterNumber = ((System.UInt16)(477));
			this.txtPID2Deadband.PortNumber = 0;
			this.txtPID2Deadband.UserEngMaxValue = "0";
			this.txtPID2Deadband.UserEngMinValue = "0";
			this.txtPID2Deadband.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2Deadband.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2Setpoint
			// 
			resources.ApplyResources(this.lblPID2Setpoint, "lblPID2Setpoint");
			this.lblPID2Setpoint.Name = "lblPID2Setpoint";
			// 
			// txtPID2DiffRate
			// 
			this.txtPID2DiffRate.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2DiffRate, "txtPID2DiffRate");
			this.txtPID2DiffRate.Name = "txtPID2DiffRate";
			this.txtPID2DiffRate.OverrideParameterBounds = false;
			this.txtPID2DiffRate.ParameterID = new ZenmeTro.ParameterID(0, 475, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2DiffRate.ParameterNumber = ((System.UInt16)(475));
			this.txtPID2DiffRate.PortNumber = 0;
			this.txtPID2DiffRate.UserEngMaxValue = "0";
			this.txtPID2DiffRate.UserEngMinValue = "0";
			this.txtPID2DiffRate.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2DiffRate.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2DiffRate
			// 
			resources.ApplyResources(this.lblPID2DiffRate, "lblPID2DiffRate");
			this.lblPID2DiffRate.Name = "lblPID2DiffRate";
			// 
			// Label21
			// 
			resources.ApplyResources(this.Label21, "Label21");
			this.Label21.Name = "Label21";
			// 
			// lblPID2IntegTime
			// 
			resources.ApplyResources(this.lblPID2IntegTime, "lblPID2IntegTime");
			this.lblPID2IntegTime.Name = "lblPID2IntegTime";
			// 
			// txtPID2IntegTime
			// 
			this.txtPID2IntegTime.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2IntegTime, "txtPID2IntegTime");
			this.txtPID2IntegTime.Name = "txtPID2IntegTime";
			this.txtPID2IntegTime.OverrideParameterBounds = false;
			this.txtPID2IntegTime.ParameterID = new ZenmeTro.ParameterID(0, 474, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2IntegTime.ParameterNumber = ((System.UInt16)(474));
			this.txtPID2IntegTime.PortNumber = 0;
			this.txtPID2IntegTime.UserEngMaxValue = "0";
			this.txtPID2IntegTime.UserEngMinValue = "0";
			this.txtPID2IntegTime.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2IntegTime.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2PropGain
			// 
			resources.ApplyResources(this.lblPID2PropGain, "lblPID2PropGain");
			this.lblPID2PropGain.Name = "lblPID2PropGain";
			// 
			// txtPID2PropGain
			// 
			this.txtPID2PropGain.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2PropGain, "txtPID2PropGain");
			this.txtPID2PropGain.Name = "txtPID2PropGain";
			this.txtPID2PropGain.OverrideParameterBounds = false;
			this.txtPID2PropGain.ParameterID = new ZenmeTro.ParameterID(0, 473, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2PropGain.ParameterNumber = ((System.UInt16)(473));
			this.txtPID2PropGain.PortNumber = 0;
			this.txtPID2PropGain.UserEngMaxValue = "0";
			this.txtPID2PropGain.UserEngMinValue = "0";
			this.txtPID2PropGain.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2PropGain.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2TrimLo2
			// 
			resources.ApplyResources(this.lblPID2TrimLo2, "lblPID2TrimLo2");
			this.lblPID2TrimLo2.Name = "lblPID2TrimLo2";
			// 
			// lblPID2TrimLo
			// 
			resources.ApplyResources(this.lblPID2TrimLo, "lblPID2TrimLo");
			this.lblPID2TrimLo.Name = "lblPID2TrimLo";
			// 
			// txtPID2TrimLo
			// 
			this.txtPID2TrimLo.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2TrimLo, "txtPID2TrimLo");
			this.txtPID2TrimLo.Name = "txtPID2TrimLo";
			this.txtPID2TrimLo.OverrideParameterBounds = false;
			this.txtPID2TrimLo.ParameterID = new ZenmeTro.ParameterID(0, 469, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2TrimLo.ParameterNumber = ((System.UInt16)(469));
			this.txtPID2TrimLo.PortNumber = 0;
			this.txtPID2TrimLo.UserEngMaxValue = "0";
			this.txtPID2TrimLo.UserEngMinValue = "0";
			this.txtPID2TrimLo.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2TrimLo.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblPID2TrimHi2
			// 
			resources.ApplyResources(this.lblPID2TrimHi2, "lblPID2TrimHi2");
			this.lblPID2TrimHi2.Name = "lblPID2TrimHi2";
			// 
			// cmbPID2FdbckSel
			// 
			this.cmbPID2FdbckSel.AllowReserved = false;
			this.cmbPID2FdbckSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPID2FdbckSel.FormattingEnabled = true;
            this.cmbPID2FdbckSel.HideReserved = true;
			this.cmbPID2FdbckSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPID2FdbckSel, "cmbPID2FdbckSel");
			this.cmbPID2FdbckSel.Name = "cmbPID2FdbckSel";
			this.cmbPID2FdbckSel.ParameterID = new ZenmeTro.ParameterID(0, 472, ZenmeTro.ParameterType.RealParameter);
			this.cmbPID2FdbckSel.ParameterNumber = ((System.UInt16)(472));
			this.cmbPID2FdbckSel.PortNumber = 0;
			this.cmbPID2FdbckSel.SelectedEnum = -1;
			// 
			// lblPID2TrimHi
			// 
			resources.ApplyResources(this.lblPID2TrimHi, "lblPID2TrimHi");
			this.lblPID2TrimHi.Name = "lblPID2TrimHi";
			// 
			// lblPID2FdbckSel
			// 
			resources.ApplyResources(this.lblPID2FdbckSel, "lblPID2FdbckSel");
			this.lblPID2FdbckSel.Name = "lblPID2FdbckSel";
			// 
			// txtPID2TrimHi
			// 
			this.txtPID2TrimHi.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtPID2TrimHi, "txtPID2TrimHi");
			this.txtPID2TrimHi.Name = "txtPID2TrimHi";
			this.txtPID2TrimHi.OverrideParameterBounds = false;
			this.txtPID2TrimHi.ParameterID = new ZenmeTro.ParameterID(0, 468, ZenmeTro.ParameterType.RealParameter);
			this.txtPID2TrimHi.ParameterNumber = ((System.UInt16)(468));
			this.txtPID2TrimHi.PortNumber = 0;
			this.txtPID2TrimHi.UserEngMaxValue = "0";
			this.txtPID2TrimHi.UserEngMinValue = "0";
			this.txtPID2TrimHi.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtPID2TrimHi.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// cmbPID2TrimSel
			// 
			this.cmbPID2TrimSel.AllowReserved = false;
			this.cmbPID2TrimSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPID2TrimSel.FormattingEnabled = true;
            this.cmbPID2TrimSel.HideReserved = true;
			this.cmbPID2TrimSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPID2TrimSel, "cmbPID2TrimSel");
			this.cmbPID2TrimSel.Name = "cmbPID2TrimSel";
			this.cmbPID2TrimSel.ParameterID = new ZenmeTro.ParameterID(0, 470, ZenmeTro.ParameterType.RealParameter);
			this.cmbPID2TrimSel.ParameterNumber = ((System.UInt16)(470));
			this.cmbPID2TrimSel.PortNumber = 0;
			this.cmbPID2TrimSel.SelectedEnum = -1;
			// 
			// lblPID2TrimSel
			// 
			resources.ApplyResources(this.lblPID2TrimSel, "lblPID2TrimSel");
			this.lblPID2TrimSel.Name = "lblPID2TrimSel";
			// 
			// cmbPID2RefSel
			// 
			this.cmbPID2RefSel.AllowReserved = false;
			this.cmbPID2RefSel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbPID2RefSel.FormattingEnabled = true;
            this.cmbPID2RefSel.HideReserved = true;
			this.cmbPID2RefSel.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbPID2RefSel, "cmbPID2RefSel");
			this.cmbPID2RefSel.Name = "cmbPID2RefSel";
			this.cmbPID2RefSel.ParameterID = new ZenmeTro.ParameterID(0, 471, ZenmeTro.ParameterType.RealParameter);
			this.cmbPID2RefSel.ParameterNumber = ((System.UInt16)(471));
			this.cmbPID2RefSel.PortNumber = 0;
			this.cmbPID2RefSel.SelectedEnum = -1;
			// 
			// lblPID2RefSel
			// 
			resources.ApplyResources(this.lblPID2RefSel, "lblPID2RefSel");
			this.lblPID2RefSel.Name = "lblPID2RefSel";
			// 
			// pnlAnalogAContainer
			// 
			this.pnlAnalogAContainer.Controls.Add(this.Panel2);
			this.pnlAnalogAContainer.Controls.Add(this.Panel4);
			resources.ApplyResources(this.pnlAnalogAContainer, "pnlAnalogAContainer");
			this.pnlAnalogAContainer.Name = "pnlAnalogAContainer";
			// 
			// Panel2
			// 
			this.Panel2.Controls.Add(this.lblAnalogALoss);
			this.Panel2.Controls.Add(this.cmbAnalogALoss);
			this.Panel2.Controls.Add(this.Panel3);
			this.Panel2.Controls.Add(this.AnalogValueA);
			this.Panel2.Controls.Add(this.Label32);
			resources.ApplyResources(this.Panel2, "Panel2");
			this.Panel2.Name = "Panel2";
			// 
			// lblAnalogALoss
			// 
			resources.ApplyResources(this.lblAnalogALoss, "lblAnalogALoss");
			this.lblAnalogALoss.Name = "lblAnalogALoss";
			// 
			// cmbAnalogALoss
			// 
			this.cmbAnalogALoss.AllowReserved = false;
			this.cmbAnalogALoss.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbAnalogALoss.HideReserved = true;
			this.cmbAnalogALoss.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.cmbAnalogALoss, "cmbAnalogALoss");
			this.cmbAnalogALoss.Name = "cmbAnalogALoss";
			this.cmbAnalogALoss.ParameterID = new ZenmeTro.ParameterID(0, 97, ZenmeTro.ParameterType.RealParameter);
			this.cmbAnalogALoss.ParameterNumber = ((System.UInt16)(97));
			this.cmbAnalogALoss.PortNumber = 0;
			this.cmbAnalogALoss.SelectedEnum = -1;
			// 
			// Panel3
			// 
			this.Panel3.Controls.Add(this.ParameterTextBox1);
			this.Panel3.Controls.Add(this.ParameterTextBox2);
			this.Panel3.Controls.Add(this.lblLineLowA);
			this.Panel3.Controls.Add(this.Label11);
			this.Panel3.Controls.Add(this.Label19);
			this.Panel3.Controls.Add(this.lblLineHighA);
			this.Panel3.Controls.Add(this.Label26);
			this.Panel3.Controls.Add(this.GroupBox2);
			this.Panel3.Controls.Add(this.lblAHi);
			this.Panel3.Controls.Add(this.lblALo);
			this.Panel3.Controls.Add(this.txtLineLowA);
			this.Panel3.Controls.Add(this.txtLineHighA);
			this.Panel3.Controls.Add(this.ParameterTextBox7);
			this.Panel3.Controls.Add(this.ParameterTextBox8);
			resources.ApplyResources(this.Panel3, "Panel3");
			this.Panel3.Name = "Panel3";
			// 
			// ParameterTextBox1
			// 
			this.ParameterTextBox1.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox1, "ParameterTextBox1");
			this.ParameterTextBox1.Name = "ParameterTextBox1";
			this.ParameterTextBox1.OverrideParameterBounds = false;
			this.ParameterTextBox1.ParameterID = new ZenmeTro.ParameterID(0, 43, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox1.ParameterNumber = ((System.UInt16)(43));
			this.ParameterTextBox1.PortNumber = 0;
			this.ParameterTextBox1.UserEngMaxValue = "0";
			this.ParameterTextBox1.UserEngMinValue = "0";
			this.ParameterTextBox1.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox1.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// ParameterTextBox2
			// 
			this.ParameterTextBox2.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox2, "ParameterTextBox2");
			this.ParameterTextBox2.Name = "ParameterTextBox2";
			this.ParameterTextBox2.OverrideParameterBounds = false;
			this.ParameterTextBox2.ParameterID = new ZenmeTro.ParameterID(0, 44, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox2.ParameterNumber = ((System.UInt16)(44));
			this.ParameterTextBox2.PortNumber = 0;
			this.ParameterTextBox2.UserEngMaxValue = "0";
			this.ParameterTextBox2.UserEngMinValue = "0";
			this.ParameterTextBox2.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox2.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// lblLineLowA
			// 
			resources.ApplyResources(this.lblLineLowA, "lblLineLowA");
			this.lblLineLowA.Name = "lblLineLowA";
			// 
			// Label11
			// 
			resources.ApplyResources(this.Label11, "Label11");
			this.Label11.Name = "Label11";
			// 
			// Label19
			// 
			resources.ApplyResources(this.Label19, "Label19");
			this.Label19.Name = "Label19";
			// 
			// lblLineHighA
			// 
			resources.ApplyResources(this.lblLineHighA, "lblLineHighA");
			this.lblLineHighA.Name = "lblLineHighA";
			// 
			// Label26
			// 
			resources.ApplyResources(this.Label26, "Label26");
			this.Label26.Name = "Label26";
			// 
			// GroupBox2
			// 
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			// 
			// lblAHi
			// 
			resources.ApplyResources(this.lblAHi, "lblAHi");
			this.lblAHi.Name = "lblAHi";
			// 
			// lblALo
			// 
			resources.ApplyResources(this.lblALo, "lblALo");
			this.lblALo.Name = "lblALo";
			// 
			// txtLineLowA
			// 
			this.txtLineLowA.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtLineLowA, "txtLineLowA");
			this.txtLineLowA.Name = "txtLineLowA";
			this.txtLineLowA.OverrideParameterBounds = false;
			this.txtLineLowA.ParameterID = new ZenmeTro.ParameterID(0, 95, ZenmeTro.ParameterType.RealParameter);
			this.txtLineLowA.ParameterNumber = ((System.UInt16)(95));
			this.txtLineLowA.PortNumber = 0;
			this.txtLineLowA.UserEngMaxValue = "0";
			this.txtLineLowA.UserEngMinValue = "0";
			this.txtLineLowA.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtLineLowA.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// txtLineHighA
			// 
			this.txtLineHighA.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.txtLineHighA, "txtLineHighA");
			this.txtLineHighA.Name = "txtLineHighA";
			this.txtLineHighA.OverrideParameterBounds = false;
			this.txtLineHighA.ParameterID = new ZenmeTro.ParameterID(0, 96, ZenmeTro.ParameterType.RealParameter);
			this.txtLineHighA.ParameterNumber = ((System.UInt16)(96));
			this.txtLineHighA.PortNumber = 0;
			this.txtLineHighA.UserEngMaxValue = "0";
			this.txtLineHighA.UserEngMinValue = "0";
			this.txtLineHighA.UserInternalMaxValue = ((System.UInt32)(0U));
			this.txtLineHighA.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// ParameterTextBox7
			// 
			this.ParameterTextBox7.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox7, "ParameterTextBox7");
			this.ParameterTextBox7.Name = "ParameterTextBox7";
			this.ParameterTextBox7.OverrideParameterBounds = false;
			this.ParameterTextBox7.ParameterID = new ZenmeTro.ParameterID(0, 111, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox7.ParameterNumber = ((System.UInt16)(111));
			this.ParameterTextBox7.PortNumber = 0;
			this.ParameterTextBox7.UserEngMaxValue = "0";
			this.ParameterTextBox7.UserEngMinValue = "0";
			this.ParameterTextBox7.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox7.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// ParameterTextBox8
			// 
			this.ParameterTextBox8.KeepFocusWhenInvalid = false;
			resources.ApplyResources(this.ParameterTextBox8, "ParameterTextBox8");
			this.ParameterTextBox8.Name = "ParameterTextBox8";
			this.ParameterTextBox8.OverrideParameterBounds = false;
			this.ParameterTextBox8.ParameterID = new ZenmeTro.ParameterID(0, 110, ZenmeTro.ParameterType.RealParameter);
			this.ParameterTextBox8.ParameterNumber = ((System.UInt16)(110));
			this.ParameterTextBox8.PortNumber = 0;
			this.ParameterTextBox8.UserEngMaxValue = "0";
			this.ParameterTextBox8.UserEngMinValue = "0";
			this.ParameterTextBox8.UserInternalMaxValue = ((System.UInt32)(0U));
			this.ParameterTextBox8.UserInternalMinValue = ((System.UInt32)(0U));
			// 
			// AnalogValueA
			// 
			resources.ApplyResources(this.AnalogValueA, "AnalogValueA");
			this.AnalogValueA.Name = "AnalogValueA";
			// 
			// Label32
			// 
			resources.ApplyResources(this.Label32, "Label32");
			this.Label32.Name = "Label32";
			// 
			// Panel4
			// 
			this.Panel4.Controls.Add(this.Label33);
			this.Panel4.Controls.Add(this.PictureBox1);
			this.Panel4.Controls.Add(this.PictureBox4);
			this.Panel4.Controls.Add(this.PictureBox5);
			this.Panel4.Controls.Add(this.PictureBox6);
			this.Panel4.Controls.Add(this.Label34);
			this.Panel4.Controls.Add(this.Label35);
			this.Panel4.Controls.Add(this.Label36);
			this.Panel4.Controls.Add(this.Label37);
			this.Panel4.Controls.Add(this.Label38);
			resources.ApplyResources(this.Panel4, "Panel4");
			this.Panel4.Name = "Panel4";
			// 
			// Label33
			// 
			resources.ApplyResources(this.Label33, "Label33");
			this.Label33.Name = "Label33";
			// 
			// PictureBox1
			// 
			resources.ApplyResources(this.PictureBox1, "PictureBox1");
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.TabStop = false;
			// 
			// PictureBox4
			// 
			this.PictureBox4.BackColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.PictureBox4, "PictureBox4");
			this.PictureBox4.Name = "PictureBox4";
			this.PictureBox4.TabStop = false;
			// 
			// PictureBox5
			// 
			this.PictureBox5.BackColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.PictureBox5, "PictureBox5");
			this.PictureBox5.Name = "PictureBox5";
			this.PictureBox5.TabStop = false;
			// 
			// PictureBox6
			// 
			this.PictureBox6.BackColor = System.Drawing.SystemColors.ActiveBorder;
			resources.ApplyResources(this.PictureBox6, "PictureBox6");
			this.PictureBox6.Name = "PictureBox6";
			this.PictureBox6.TabStop = false;
			// 
			// Label34
			// 
			resources.ApplyResources(this.Label34, "Label34");
			this.Label34.Name = "Label34";
			// 
			// Label35
			// 
			resources.ApplyResources(this.Label35, "Label35");
			this.Label35.Name = "Label35";
			// 
			// Label36
			// 
			resources.ApplyResources(this.Label36, "Label36");
			this.Label36.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.Label36.Name = "Label36";
			// 
			// Label37
			// 
			resources.ApplyResources(this.Label37, "Label37");
			this.Label37.ForeColor = System.Drawing.SystemColors.ActiveBorder;
			this.Label37.Name = "Label37";
			// 
			// Label38
			// 
			resources.ApplyResources(this.Label38, "Label38");
			this.Label38.Name = "Label38";
			// 
			// PF525_SpeedControl_Page
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.Controls.Add(this.pnlPID1);
			this.Controls.Add(this.pnlPID2);
			this.Controls.Add(this.pnlMOP);
			this.Controls.Add(this.pnlExternalFreq);
			this.Controls.Add(this.pnlPulse);
			this.Controls.Add(this.pnlAnalogAContainer);
			this.Controls.Add(this.pnlAnalogVContainer);
			this.Controls.Add(this.pnlSpeedRef2);
			this.Controls.Add(this.pnlSpeedRef3);
			this.Controls.Add(this.pnlInternalFreq);
			this.Controls.Add(this.TabControl1);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.pnlSpeedRef1);
			this.Controls.Add(this.pnlEtherNetIP);
			this.Controls.Add(this.pnlDrivePot);
			this.Controls.Add(this.pnlPositioning);
			this.Controls.Add(this.pnlAnalogMult);
			this.Controls.Add(this.pnlDeviceLogix);
			this.Controls.Add(this.pnlNetworkOption);
			this.Controls.Add(this.pnlEncoder);
			this.Controls.Add(this.pnlPresetFreqs);
			this.Controls.Add(this.pnlSerialDSI);
			this.Name = "PF525_SpeedControl_Page";
			this.TabControl1.ResumeLayout(false);
			this.pnlNetworkOption.ResumeLayout(false);
			this.pnlSerialDSI.ResumeLayout(false);
			this.pnlAnalog.ResumeLayout(false);
			this.pnlScaling.ResumeLayout(false);
			this.pnlScaling.PerformLayout();
			this.picturePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number3bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number2bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number1bar)).EndInit();
			this.pnlPresetFreqs.ResumeLayout(false);
			this.pnlPresetFreqs.PerformLayout();
			this.pnlExternalFreq.ResumeLayout(false);
			this.pnlDeviceLogix.ResumeLayout(false);
			this.pnlAnalogMult.ResumeLayout(false);
			this.pnlPID1.ResumeLayout(false);
			this.pnlPID1.PerformLayout();
			this.pnlMOP.ResumeLayout(false);
			this.pnlMOP.PerformLayout();
			this.pnlPulse.ResumeLayout(false);
			this.pnlPulse.PerformLayout();
			this.pnlPositioning.ResumeLayout(false);
			this.pnlDrivePot.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).EndInit();
			this.pnlEtherNetIP.ResumeLayout(false);
			this.pnlInternalFreq.ResumeLayout(false);
			this.pnlEncoder.ResumeLayout(false);
			this.pnlEncoder.PerformLayout();
			this.pnlSpeedRef1.ResumeLayout(false);
			this.pnlSpeedRef1.PerformLayout();
			this.pnlSpeedRef2.ResumeLayout(false);
			this.pnlSpeedRef2.PerformLayout();
			this.pnlSpeedRef3.ResumeLayout(false);
			this.pnlSpeedRef3.PerformLayout();
			this.pnlAnalogVContainer.ResumeLayout(false);
			this.pnlPID2.ResumeLayout(false);
			this.pnlPID2.PerformLayout();
			this.pnlAnalogAContainer.ResumeLayout(false);
			this.Panel2.ResumeLayout(false);
			this.Panel3.ResumeLayout(false);
			this.Panel3.PerformLayout();
			this.Panel4.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox5)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox6)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
} // End Namespace
