namespace PF70ECStartupWizard
{
	public partial class PF70_PF70EC_SpeedTorqueControl_Page : RADrvWizardControls.WizardPage
	{
		[System.Diagnostics.DebuggerStepThrough]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_SpeedTorqueControl_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.speedcontrolComboBox = new RADrvWizardControls.ParameterComboBox();
			this.speedcontrolLabel = new System.Windows.Forms.Label();
			this.presetspeed1Label = new System.Windows.Forms.Label();
			this.presetspeed2Label = new System.Windows.Forms.Label();
			this.presetspeed3Label = new System.Windows.Forms.Label();
			this.presetspeed4Label = new System.Windows.Forms.Label();
			this.presetspeed5Label = new System.Windows.Forms.Label();
			this.presetspeed6Label = new System.Windows.Forms.Label();
			this.presetspeed7Label = new System.Windows.Forms.Label();
			this.presetspeed1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed2TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed3TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed4TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed5TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed6TextBox = new RADrvWizardControls.ParameterTextBox();
			this.presetspeed7TextBox = new RADrvWizardControls.ParameterTextBox();
			this.savepowerdownLabel = new System.Windows.Forms.Label();
			this.savestopLabel = new System.Windows.Forms.Label();
			this.moprateLabel = new System.Windows.Forms.Label();
			this.savepowerdownComboBox = new System.Windows.Forms.ComboBox();
			this.savestopComboBox = new System.Windows.Forms.ComboBox();
			this.moprateTextBox = new RADrvWizardControls.ParameterTextBox();
			this.lnhiLabel = new System.Windows.Forms.Label();
			this.lnloLabel = new System.Windows.Forms.Label();
			this.signaltype1ComboBox = new System.Windows.Forms.ComboBox();
			this.analogln1hiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogln1loTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogln2hiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogln2loTextBox = new RADrvWizardControls.ParameterTextBox();
			this.speedrefahiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.speedrefaloTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analoglnhiLabel2 = new System.Windows.Forms.Label();
			this.analoglnloLabel2 = new System.Windows.Forms.Label();
			this.speedrefaloLabel2 = new System.Windows.Forms.Label();
			this.speedrefahiLabel2 = new System.Windows.Forms.Label();
			this.signaltypeLabel = new System.Windows.Forms.Label();
			this.signaltype2ComboBox = new System.Windows.Forms.ComboBox();
			this.presetspeedLabel2 = new System.Windows.Forms.Label();
			this.squarerootLabel = new System.Windows.Forms.Label();
			this.lossLabel = new System.Windows.Forms.Label();
			this.loss1ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.loss2ComboBox = new RADrvWizardControls.ParameterComboBox();
			this.squarerootComboBox = new System.Windows.Forms.ComboBox();
			this.analogPanel = new System.Windows.Forms.Panel();
			this.analogValueLabel = new System.Windows.Forms.Label();
			this.AnalogValue = new System.Windows.Forms.Label();
			this.scalingPanel = new System.Windows.Forms.Panel();
			this.digin1Label = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.number6bar = new System.Windows.Forms.PictureBox();
			this.number7bar = new System.Windows.Forms.PictureBox();
			this.number8bar = new System.Windows.Forms.PictureBox();
			this.number5bar = new System.Windows.Forms.PictureBox();
			this.number4bar = new System.Windows.Forms.PictureBox();
			this.number3bar = new System.Windows.Forms.PictureBox();
			this.number2bar = new System.Windows.Forms.PictureBox();
			this.number1bar = new System.Windows.Forms.PictureBox();
			this.number6text = new System.Windows.Forms.Label();
			this.number7text = new System.Windows.Forms.Label();
			this.number8text = new System.Windows.Forms.Label();
			this.number5text = new System.Windows.Forms.Label();
			this.number4text = new System.Windows.Forms.Label();
			this.number3text = new System.Windows.Forms.Label();
			this.number2text = new System.Windows.Forms.Label();
			this.number1text = new System.Windows.Forms.Label();
			this.analog1textvoltsplus = new System.Windows.Forms.Label();
			this.analog1textvoltsminus = new System.Windows.Forms.Label();
			this.analog1textcurrentplus = new System.Windows.Forms.Label();
			this.analog1textcurrentminus = new System.Windows.Forms.Label();
			this.analog2textvoltsplus = new System.Windows.Forms.Label();
			this.analog2textvoltsminus = new System.Windows.Forms.Label();
			this.analog2textcurrentplus = new System.Windows.Forms.Label();
			this.analog2textcurrentminus = new System.Windows.Forms.Label();
			this.mopPanel = new System.Windows.Forms.Panel();
			this.moprateLabel2 = new System.Windows.Forms.Label();
			this.presetPanel = new System.Windows.Forms.Panel();
			this.picturePanel = new System.Windows.Forms.Panel();
			this.PictureBox2 = new System.Windows.Forms.PictureBox();
			this.DPIPort1Panel = new System.Windows.Forms.Panel();
			this.DPIPort1Picture = new System.Windows.Forms.PictureBox();
			this.infoLabel = new System.Windows.Forms.Label();
			this.DPIPort3Panel = new System.Windows.Forms.Panel();
			this.PictureBox3 = new System.Windows.Forms.PictureBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.DPIPort3Label = new System.Windows.Forms.Label();
			this.DPIPort2Panel = new System.Windows.Forms.Panel();
			this.DPIPort2Label2 = new System.Windows.Forms.Label();
			this.DPIPort2Label = new System.Windows.Forms.Label();
			this.DPIPort2Box = new System.Windows.Forms.PictureBox();
			this.DPIPort5Panel = new System.Windows.Forms.Panel();
			this.DPIPort5Picture = new System.Windows.Forms.PictureBox();
			this.DPIPort5Label2 = new System.Windows.Forms.Label();
			this.DPIPort5Label = new System.Windows.Forms.Label();
			this.EncoderPanel = new System.Windows.Forms.Panel();
			this.encoderPPRLabel2 = new System.Windows.Forms.Label();
			this.motorfeedbackComboBox = new RADrvWizardControls.ParameterComboBox();
			this.encoderpprTextBox = new RADrvWizardControls.ParameterTextBox();
			this.encoderPPRLabel = new System.Windows.Forms.Label();
			this.motorfeedbackLabel = new System.Windows.Forms.Label();
			this.EncoderPicture = new System.Windows.Forms.PictureBox();
			this.EncoderLabel = new System.Windows.Forms.Label();
			this.HighResRefPanel = new System.Windows.Forms.Panel();
			this.HighResRefLabel2 = new System.Windows.Forms.Label();
			this.HighResRefLabel = new System.Windows.Forms.Label();
			this.analogPanel.SuspendLayout();
			this.scalingPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.number6bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number7bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number8bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number5bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number4bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number3bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number2bar)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.number1bar)).BeginInit();
			this.mopPanel.SuspendLayout();
			this.presetPanel.SuspendLayout();
			this.picturePanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
			this.DPIPort1Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort1Picture)).BeginInit();
			this.DPIPort3Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).BeginInit();
			this.DPIPort2Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort2Box)).BeginInit();
			this.DPIPort5Panel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort5Picture)).BeginInit();
			this.EncoderPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.EncoderPicture)).BeginInit();
			this.HighResRefPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// speedcontrolComboBox
			// 
			this.speedcontrolComboBox.AccessibleDescription = null;
			this.speedcontrolComboBox.AccessibleName = null;
			this.speedcontrolComboBox.AllowReserved = false;
			resources.ApplyResources(this.speedcontrolComboBox, "speedcontrolComboBox");
			this.speedcontrolComboBox.BackgroundImage = null;
			this.speedcontrolComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.speedcontrolComboBox.Font = null;
			this.speedcontrolComboBox.HideReserved = true;
			this.speedcontrolComboBox.KeepFocusWhenInvalid = false;
			this.speedcontrolComboBox.Name = "speedcontrolComboBox";
			this.speedcontrolComboBox.ParameterNumber = ((ushort)(90));
			this.speedcontrolComboBox.PortNumber = ((ushort)(0));
			this.speedcontrolComboBox.SelectedEnum = -1;
			// 
			// speedcontrolLabel
			// 
			this.speedcontrolLabel.AccessibleDescription = null;
			this.speedcontrolLabel.AccessibleName = null;
			resources.ApplyResources(this.speedcontrolLabel, "speedcontrolLabel");
			this.speedcontrolLabel.Font = null;
			this.speedcontrolLabel.Name = "speedcontrolLabel";
			// 
			// presetspeed1Label
			// 
			this.presetspeed1Label.AccessibleDescription = null;
			this.presetspeed1Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed1Label, "presetspeed1Label");
			this.presetspeed1Label.Font = null;
			this.presetspeed1Label.Name = "presetspeed1Label";
			// 
			// presetspeed2Label
			// 
			this.presetspeed2Label.AccessibleDescription = null;
			this.presetspeed2Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed2Label, "presetspeed2Label");
			this.presetspeed2Label.Font = null;
			this.presetspeed2Label.Name = "presetspeed2Label";
			// 
			// presetspeed3Label
			// 
			this.presetspeed3Label.AccessibleDescription = null;
			this.presetspeed3Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed3Label, "presetspeed3Label");
			this.presetspeed3Label.Font = null;
			this.presetspeed3Label.Name = "presetspeed3Label";
			// 
			// presetspeed4Label
			// 
			this.presetspeed4Label.AccessibleDescription = null;
			this.presetspeed4Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed4Label, "presetspeed4Label");
			this.presetspeed4Label.Font = null;
			this.presetspeed4Label.Name = "presetspeed4Label";
			// 
			// presetspeed5Label
			// 
			this.presetspeed5Label.AccessibleDescription = null;
			this.presetspeed5Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed5Label, "presetspeed5Label");
			this.presetspeed5Label.Font = null;
			this.presetspeed5Label.Name = "presetspeed5Label";
			// 
			// presetspeed6Label
			// 
			this.presetspeed6Label.AccessibleDescription = null;
			this.presetspeed6Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed6Label, "presetspeed6Label");
			this.presetspeed6Label.Font = null;
			this.presetspeed6Label.Name = "presetspeed6Label";
			// 
			// presetspeed7Label
			// 
			this.presetspeed7Label.AccessibleDescription = null;
			this.presetspeed7Label.AccessibleName = null;
			resources.ApplyResources(this.presetspeed7Label, "presetspeed7Label");
			this.presetspeed7Label.Font = null;
			this.presetspeed7Label.Name = "presetspeed7Label";
			// 
			// presetspeed1TextBox
			// 
			this.presetspeed1TextBox.AccessibleDescription = null;
			this.presetspeed1TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed1TextBox, "presetspeed1TextBox");
			this.presetspeed1TextBox.BackgroundImage = null;
			this.presetspeed1TextBox.Font = null;
			this.presetspeed1TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed1TextBox.Name = "presetspeed1TextBox";
			this.presetspeed1TextBox.OverrideParameterBounds = false;
			this.presetspeed1TextBox.ParameterNumber = ((ushort)(101));
			this.presetspeed1TextBox.PortNumber = ((ushort)(0));
			this.presetspeed1TextBox.UserEngMaxValue = "0";
			this.presetspeed1TextBox.UserEngMinValue = "0";
			this.presetspeed1TextBox.UserInternalMaxValue = 0;
			this.presetspeed1TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed2TextBox
			// 
			this.presetspeed2TextBox.AccessibleDescription = null;
			this.presetspeed2TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed2TextBox, "presetspeed2TextBox");
			this.presetspeed2TextBox.BackgroundImage = null;
			this.presetspeed2TextBox.Font = null;
			this.presetspeed2TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed2TextBox.Name = "presetspeed2TextBox";
			this.presetspeed2TextBox.OverrideParameterBounds = false;
			this.presetspeed2TextBox.ParameterNumber = ((ushort)(102));
			this.presetspeed2TextBox.PortNumber = ((ushort)(0));
			this.presetspeed2TextBox.UserEngMaxValue = "0";
			this.presetspeed2TextBox.UserEngMinValue = "0";
			this.presetspeed2TextBox.UserInternalMaxValue = 0;
			this.presetspeed2TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed3TextBox
			// 
			this.presetspeed3TextBox.AccessibleDescription = null;
			this.presetspeed3TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed3TextBox, "presetspeed3TextBox");
			this.presetspeed3TextBox.BackgroundImage = null;
			this.presetspeed3TextBox.Font = null;
			this.presetspeed3TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed3TextBox.Name = "presetspeed3TextBox";
			this.presetspeed3TextBox.OverrideParameterBounds = false;
			this.presetspeed3TextBox.ParameterNumber = ((ushort)(103));
			this.presetspeed3TextBox.PortNumber = ((ushort)(0));
			this.presetspeed3TextBox.UserEngMaxValue = "0";
			this.presetspeed3TextBox.UserEngMinValue = "0";
			this.presetspeed3TextBox.UserInternalMaxValue = 0;
			this.presetspeed3TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed4TextBox
			// 
			this.presetspeed4TextBox.AccessibleDescription = null;
			this.presetspeed4TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed4TextBox, "presetspeed4TextBox");
			this.presetspeed4TextBox.BackgroundImage = null;
			this.presetspeed4TextBox.Font = null;
			this.presetspeed4TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed4TextBox.Name = "presetspeed4TextBox";
			this.presetspeed4TextBox.OverrideParameterBounds = false;
			this.presetspeed4TextBox.ParameterNumber = ((ushort)(104));
			this.presetspeed4TextBox.PortNumber = ((ushort)(0));
			this.presetspeed4TextBox.UserEngMaxValue = "0";
			this.presetspeed4TextBox.UserEngMinValue = "0";
			this.presetspeed4TextBox.UserInternalMaxValue = 0;
			this.presetspeed4TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed5TextBox
			// 
			this.presetspeed5TextBox.AccessibleDescription = null;
			this.presetspeed5TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed5TextBox, "presetspeed5TextBox");
			this.presetspeed5TextBox.BackgroundImage = null;
			this.presetspeed5TextBox.Font = null;
			this.presetspeed5TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed5TextBox.Name = "presetspeed5TextBox";
			this.presetspeed5TextBox.OverrideParameterBounds = false;
			this.presetspeed5TextBox.ParameterNumber = ((ushort)(105));
			this.presetspeed5TextBox.PortNumber = ((ushort)(0));
			this.presetspeed5TextBox.UserEngMaxValue = "0";
			this.presetspeed5TextBox.UserEngMinValue = "0";
			this.presetspeed5TextBox.UserInternalMaxValue = 0;
			this.presetspeed5TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed6TextBox
			// 
			this.presetspeed6TextBox.AccessibleDescription = null;
			this.presetspeed6TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed6TextBox, "presetspeed6TextBox");
			this.presetspeed6TextBox.BackgroundImage = null;
			this.presetspeed6TextBox.Font = null;
			this.presetspeed6TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed6TextBox.Name = "presetspeed6TextBox";
			this.presetspeed6TextBox.OverrideParameterBounds = false;
			this.presetspeed6TextBox.ParameterNumber = ((ushort)(106));
			this.presetspeed6TextBox.PortNumber = ((ushort)(0));
			this.presetspeed6TextBox.UserEngMaxValue = "0";
			this.presetspeed6TextBox.UserEngMinValue = "0";
			this.presetspeed6TextBox.UserInternalMaxValue = 0;
			this.presetspeed6TextBox.UserInternalMinValue = 0;
			// 
			// presetspeed7TextBox
			// 
			this.presetspeed7TextBox.AccessibleDescription = null;
			this.presetspeed7TextBox.AccessibleName = null;
			resources.ApplyResources(this.presetspeed7TextBox, "presetspeed7TextBox");
			this.presetspeed7TextBox.BackgroundImage = null;
			this.presetspeed7TextBox.Font = null;
			this.presetspeed7TextBox.KeepFocusWhenInvalid = false;
			this.presetspeed7TextBox.Name = "presetspeed7TextBox";
			this.presetspeed7TextBox.OverrideParameterBounds = false;
			this.presetspeed7TextBox.ParameterNumber = ((ushort)(107));
			this.presetspeed7TextBox.PortNumber = ((ushort)(0));
			this.presetspeed7TextBox.UserEngMaxValue = "0";
			this.presetspeed7TextBox.UserEngMinValue = "0";
			this.presetspeed7TextBox.UserInternalMaxValue = 0;
			this.presetspeed7TextBox.UserInternalMinValue = 0;
			// 
			// savepowerdownLabel
			// 
			this.savepowerdownLabel.AccessibleDescription = null;
			this.savepowerdownLabel.AccessibleName = null;
			resources.ApplyResources(this.savepowerdownLabel, "savepowerdownLabel");
			this.savepowerdownLabel.Font = null;
			this.savepowerdownLabel.Name = "savepowerdownLabel";
			// 
			// savestopLabel
			// 
			this.savestopLabel.AccessibleDescription = null;
			this.savestopLabel.AccessibleName = null;
			resources.ApplyResources(this.savestopLabel, "savestopLabel");
			this.savestopLabel.Font = null;
			this.savestopLabel.Name = "savestopLabel";
			// 
			// moprateLabel
			// 
			this.moprateLabel.AccessibleDescription = null;
			this.moprateLabel.AccessibleName = null;
			resources.ApplyResources(this.moprateLabel, "moprateLabel");
			this.moprateLabel.Font = null;
			this.moprateLabel.Name = "moprateLabel";
			// 
			// savepowerdownComboBox
			// 
			this.savepowerdownComboBox.AccessibleDescription = null;
			this.savepowerdownComboBox.AccessibleName = null;
			resources.ApplyResources(this.savepowerdownComboBox, "savepowerdownComboBox");
			this.savepowerdownComboBox.BackgroundImage = null;
			this.savepowerdownComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.savepowerdownComboBox.Font = null;
			this.savepowerdownComboBox.Items.AddRange(new object[] {
									resources.GetString("savepowerdownComboBox.Items"),
									resources.GetString("savepowerdownComboBox.Items1")});
			this.savepowerdownComboBox.Name = "savepowerdownComboBox";
			// 
			// savestopComboBox
			// 
			this.savestopComboBox.AccessibleDescription = null;
			this.savestopComboBox.AccessibleName = null;
			resources.ApplyResources(this.savestopComboBox, "savestopComboBox");
			this.savestopComboBox.BackgroundImage = null;
			this.savestopComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.savestopComboBox.Font = null;
			this.savestopComboBox.Items.AddRange(new object[] {
									resources.GetString("savestopComboBox.Items"),
									resources.GetString("savestopComboBox.Items1")});
			this.savestopComboBox.Name = "savestopComboBox";
			// 
			// moprateTextBox
			// 
			this.moprateTextBox.AccessibleDescription = null;
			this.moprateTextBox.AccessibleName = null;
			resources.ApplyResources(this.moprateTextBox, "moprateTextBox");
			this.moprateTextBox.BackgroundImage = null;
			this.moprateTextBox.Font = null;
			this.moprateTextBox.KeepFocusWhenInvalid = false;
			this.moprateTextBox.Name = "moprateTextBox";
			this.moprateTextBox.OverrideParameterBounds = false;
			this.moprateTextBox.ParameterNumber = ((ushort)(195));
			this.moprateTextBox.PortNumber = ((ushort)(0));
			this.moprateTextBox.UserEngMaxValue = "0";
			this.moprateTextBox.UserEngMinValue = "0";
			this.moprateTextBox.UserInternalMaxValue = 0;
			this.moprateTextBox.UserInternalMinValue = 0;
			// 
			// lnhiLabel
			// 
			this.lnhiLabel.AccessibleDescription = null;
			this.lnhiLabel.AccessibleName = null;
			resources.ApplyResources(this.lnhiLabel, "lnhiLabel");
			this.lnhiLabel.Font = null;
			this.lnhiLabel.Name = "lnhiLabel";
			// 
			// lnloLabel
			// 
			this.lnloLabel.AccessibleDescription = null;
			this.lnloLabel.AccessibleName = null;
			resources.ApplyResources(this.lnloLabel, "lnloLabel");
			this.lnloLabel.Font = null;
			this.lnloLabel.Name = "lnloLabel";
			// 
			// signaltype1ComboBox
			// 
			this.signaltype1ComboBox.AccessibleDescription = null;
			this.signaltype1ComboBox.AccessibleName = null;
			resources.ApplyResources(this.signaltype1ComboBox, "signaltype1ComboBox");
			this.signaltype1ComboBox.BackgroundImage = null;
			this.signaltype1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.signaltype1ComboBox.Font = null;
			this.signaltype1ComboBox.Items.AddRange(new object[] {
									resources.GetString("signaltype1ComboBox.Items"),
									resources.GetString("signaltype1ComboBox.Items1")});
			this.signaltype1ComboBox.Name = "signaltype1ComboBox";
			// 
			// analogln1hiTextBox
			// 
			this.analogln1hiTextBox.AccessibleDescription = null;
			this.analogln1hiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln1hiTextBox, "analogln1hiTextBox");
			this.analogln1hiTextBox.BackgroundImage = null;
			this.analogln1hiTextBox.Font = null;
			this.analogln1hiTextBox.KeepFocusWhenInvalid = false;
			this.analogln1hiTextBox.Name = "analogln1hiTextBox";
			this.analogln1hiTextBox.OverrideParameterBounds = false;
			this.analogln1hiTextBox.ParameterNumber = ((ushort)(322));
			this.analogln1hiTextBox.PortNumber = ((ushort)(0));
			this.analogln1hiTextBox.UserEngMaxValue = "0";
			this.analogln1hiTextBox.UserEngMinValue = "0";
			this.analogln1hiTextBox.UserInternalMaxValue = 0;
			this.analogln1hiTextBox.UserInternalMinValue = 0;
			// 
			// analogln1loTextBox
			// 
			this.analogln1loTextBox.AccessibleDescription = null;
			this.analogln1loTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln1loTextBox, "analogln1loTextBox");
			this.analogln1loTextBox.BackgroundImage = null;
			this.analogln1loTextBox.Font = null;
			this.analogln1loTextBox.KeepFocusWhenInvalid = false;
			this.analogln1loTextBox.Name = "analogln1loTextBox";
			this.analogln1loTextBox.OverrideParameterBounds = false;
			this.analogln1loTextBox.ParameterNumber = ((ushort)(323));
			this.analogln1loTextBox.PortNumber = ((ushort)(0));
			this.analogln1loTextBox.UserEngMaxValue = "0";
			this.analogln1loTextBox.UserEngMinValue = "0";
			this.analogln1loTextBox.UserInternalMaxValue = 0;
			this.analogln1loTextBox.UserInternalMinValue = 0;
			// 
			// analogln2hiTextBox
			// 
			this.analogln2hiTextBox.AccessibleDescription = null;
			this.analogln2hiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln2hiTextBox, "analogln2hiTextBox");
			this.analogln2hiTextBox.BackgroundImage = null;
			this.analogln2hiTextBox.Font = null;
			this.analogln2hiTextBox.KeepFocusWhenInvalid = false;
			this.analogln2hiTextBox.Name = "analogln2hiTextBox";
			this.analogln2hiTextBox.OverrideParameterBounds = false;
			this.analogln2hiTextBox.ParameterNumber = ((ushort)(325));
			this.analogln2hiTextBox.PortNumber = ((ushort)(0));
			this.analogln2hiTextBox.UserEngMaxValue = "0";
			this.analogln2hiTextBox.UserEngMinValue = "0";
			this.analogln2hiTextBox.UserInternalMaxValue = 0;
			this.analogln2hiTextBox.UserInternalMinValue = 0;
			// 
			// analogln2loTextBox
			// 
			this.analogln2loTextBox.AccessibleDescription = null;
			this.analogln2loTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogln2loTextBox, "analogln2loTextBox");
			this.analogln2loTextBox.BackgroundImage = null;
			this.analogln2loTextBox.Font = null;
			this.analogln2loTextBox.KeepFocusWhenInvalid = false;
			this.analogln2loTextBox.Name = "analogln2loTextBox";
			this.analogln2loTextBox.OverrideParameterBounds = false;
			this.analogln2loTextBox.ParameterNumber = ((ushort)(326));
			this.analogln2loTextBox.PortNumber = ((ushort)(0));
			this.analogln2loTextBox.UserEngMaxValue = "0";
			this.analogln2loTextBox.UserEngMinValue = "0";
			this.analogln2loTextBox.UserInternalMaxValue = 0;
			this.analogln2loTextBox.UserInternalMinValue = 0;
			// 
			// speedrefahiTextBox
			// 
			this.speedrefahiTextBox.AccessibleDescription = null;
			this.speedrefahiTextBox.AccessibleName = null;
			resources.ApplyResources(this.speedrefahiTextBox, "speedrefahiTextBox");
			this.speedrefahiTextBox.BackgroundImage = null;
			this.speedrefahiTextBox.Font = null;
			this.speedrefahiTextBox.KeepFocusWhenInvalid = false;
			this.speedrefahiTextBox.Name = "speedrefahiTextBox";
			this.speedrefahiTextBox.OverrideParameterBounds = false;
			this.speedrefahiTextBox.ParameterNumber = ((ushort)(91));
			this.speedrefahiTextBox.PortNumber = ((ushort)(0));
			this.speedrefahiTextBox.UserEngMaxValue = "0";
			this.speedrefahiTextBox.UserEngMinValue = "0";
			this.speedrefahiTextBox.UserInternalMaxValue = 0;
			this.speedrefahiTextBox.UserInternalMinValue = 0;
			// 
			// speedrefaloTextBox
			// 
			this.speedrefaloTextBox.AccessibleDescription = null;
			this.speedrefaloTextBox.AccessibleName = null;
			resources.ApplyResources(this.speedrefaloTextBox, "speedrefaloTextBox");
			this.speedrefaloTextBox.BackgroundImage = null;
			this.speedrefaloTextBox.Font = null;
			this.speedrefaloTextBox.KeepFocusWhenInvalid = false;
			this.speedrefaloTextBox.Name = "speedrefaloTextBox";
			this.speedrefaloTextBox.OverrideParameterBounds = false;
			this.speedrefaloTextBox.ParameterNumber = ((ushort)(92));
			this.speedrefaloTextBox.PortNumber = ((ushort)(0));
			this.speedrefaloTextBox.UserEngMaxValue = "0";
			this.speedrefaloTextBox.UserEngMinValue = "0";
			this.speedrefaloTextBox.UserInternalMaxValue = 0;
			this.speedrefaloTextBox.UserInternalMinValue = 0;
			// 
			// analoglnhiLabel2
			// 
			this.analoglnhiLabel2.AccessibleDescription = null;
			this.analoglnhiLabel2.AccessibleName = null;
			resources.ApplyResources(this.analoglnhiLabel2, "analoglnhiLabel2");
			this.analoglnhiLabel2.Font = null;
			this.analoglnhiLabel2.Name = "analoglnhiLabel2";
			// 
			// analoglnloLabel2
			// 
			this.analoglnloLabel2.AccessibleDescription = null;
			this.analoglnloLabel2.AccessibleName = null;
			resources.ApplyResources(this.analoglnloLabel2, "analoglnloLabel2");
			this.analoglnloLabel2.Font = null;
			this.analoglnloLabel2.Name = "analoglnloLabel2";
			// 
			// speedrefaloLabel2
			// 
			this.speedrefaloLabel2.AccessibleDescription = null;
			this.speedrefaloLabel2.AccessibleName = null;
			resources.ApplyResources(this.speedrefaloLabel2, "speedrefaloLabel2");
			this.speedrefaloLabel2.Font = null;
			this.speedrefaloLabel2.Name = "speedrefaloLabel2";
			// 
			// speedrefahiLabel2
			// 
			this.speedrefahiLabel2.AccessibleDescription = null;
			this.speedrefahiLabel2.AccessibleName = null;
			resources.ApplyResources(this.speedrefahiLabel2, "speedrefahiLabel2");
			this.speedrefahiLabel2.Font = null;
			this.speedrefahiLabel2.Name = "speedrefahiLabel2";
			// 
			// signaltypeLabel
			// 
			this.signaltypeLabel.AccessibleDescription = null;
			this.signaltypeLabel.AccessibleName = null;
			resources.ApplyResources(this.signaltypeLabel, "signaltypeLabel");
			this.signaltypeLabel.Font = null;
			this.signaltypeLabel.Name = "signaltypeLabel";
			// 
			// signaltype2ComboBox
			// 
			this.signaltype2ComboBox.AccessibleDescription = null;
			this.signaltype2ComboBox.AccessibleName = null;
			resources.ApplyResources(this.signaltype2ComboBox, "signaltype2ComboBox");
			this.signaltype2ComboBox.BackgroundImage = null;
			this.signaltype2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.signaltype2ComboBox.Font = null;
			this.signaltype2ComboBox.Items.AddRange(new object[] {
									resources.GetString("signaltype2ComboBox.Items"),
									resources.GetString("signaltype2ComboBox.Items1")});
			this.signaltype2ComboBox.Name = "signaltype2ComboBox";
			// 
			// presetspeedLabel2
			// 
			this.presetspeedLabel2.AccessibleDescription = null;
			this.presetspeedLabel2.AccessibleName = null;
			resources.ApplyResources(this.presetspeedLabel2, "presetspeedLabel2");
			this.presetspeedLabel2.Font = null;
			this.presetspeedLabel2.Name = "presetspeedLabel2";
			// 
			// squarerootLabel
			// 
			this.squarerootLabel.AccessibleDescription = null;
			this.squarerootLabel.AccessibleName = null;
			resources.ApplyResources(this.squarerootLabel, "squarerootLabel");
			this.squarerootLabel.Font = null;
			this.squarerootLabel.Name = "squarerootLabel";
			// 
			// lossLabel
			// 
			this.lossLabel.AccessibleDescription = null;
			this.lossLabel.AccessibleName = null;
			resources.ApplyResources(this.lossLabel, "lossLabel");
			this.lossLabel.Font = null;
			this.lossLabel.Name = "lossLabel";
			// 
			// loss1ComboBox
			// 
			this.loss1ComboBox.AccessibleDescription = null;
			this.loss1ComboBox.AccessibleName = null;
			this.loss1ComboBox.AllowReserved = false;
			resources.ApplyResources(this.loss1ComboBox, "loss1ComboBox");
			this.loss1ComboBox.BackgroundImage = null;
			this.loss1ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.loss1ComboBox.Font = null;
			this.loss1ComboBox.HideReserved = true;
			this.loss1ComboBox.KeepFocusWhenInvalid = false;
			this.loss1ComboBox.Name = "loss1ComboBox";
			this.loss1ComboBox.ParameterNumber = ((ushort)(324));
			this.loss1ComboBox.PortNumber = ((ushort)(0));
			this.loss1ComboBox.SelectedEnum = -1;
			// 
			// loss2ComboBox
			// 
			this.loss2ComboBox.AccessibleDescription = null;
			this.loss2ComboBox.AccessibleName = null;
			this.loss2ComboBox.AllowReserved = false;
			resources.ApplyResources(this.loss2ComboBox, "loss2ComboBox");
			this.loss2ComboBox.BackgroundImage = null;
			this.loss2ComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.loss2ComboBox.Font = null;
			this.loss2ComboBox.HideReserved = true;
			this.loss2ComboBox.KeepFocusWhenInvalid = false;
			this.loss2ComboBox.Name = "loss2ComboBox";
			this.loss2ComboBox.ParameterNumber = ((ushort)(327));
			this.loss2ComboBox.PortNumber = ((ushort)(0));
			this.loss2ComboBox.SelectedEnum = -1;
			// 
			// squarerootComboBox
			// 
			this.squarerootComboBox.AccessibleDescription = null;
			this.squarerootComboBox.AccessibleName = null;
			resources.ApplyResources(this.squarerootComboBox, "squarerootComboBox");
			this.squarerootComboBox.BackgroundImage = null;
			this.squarerootComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.squarerootComboBox.Font = null;
			this.squarerootComboBox.Items.AddRange(new object[] {
									resources.GetString("squarerootComboBox.Items"),
									resources.GetString("squarerootComboBox.Items1")});
			this.squarerootComboBox.Name = "squarerootComboBox";
			// 
			// analogPanel
			// 
			this.analogPanel.AccessibleDescription = null;
			this.analogPanel.AccessibleName = null;
			resources.ApplyResources(this.analogPanel, "analogPanel");
			this.analogPanel.BackgroundImage = null;
			this.analogPanel.Controls.Add(this.squarerootLabel);
			this.analogPanel.Controls.Add(this.signaltypeLabel);
			this.analogPanel.Controls.Add(this.loss2ComboBox);
			this.analogPanel.Controls.Add(this.lossLabel);
			this.analogPanel.Controls.Add(this.loss1ComboBox);
			this.analogPanel.Controls.Add(this.signaltype1ComboBox);
			this.analogPanel.Controls.Add(this.squarerootComboBox);
			this.analogPanel.Controls.Add(this.signaltype2ComboBox);
			this.analogPanel.Controls.Add(this.analogValueLabel);
			this.analogPanel.Controls.Add(this.AnalogValue);
			this.analogPanel.Controls.Add(this.scalingPanel);
			this.analogPanel.Font = null;
			this.analogPanel.Name = "analogPanel";
			// 
			// analogValueLabel
			// 
			this.analogValueLabel.AccessibleDescription = null;
			this.analogValueLabel.AccessibleName = null;
			resources.ApplyResources(this.analogValueLabel, "analogValueLabel");
			this.analogValueLabel.Font = null;
			this.analogValueLabel.Name = "analogValueLabel";
			// 
			// AnalogValue
			// 
			this.AnalogValue.AccessibleDescription = null;
			this.AnalogValue.AccessibleName = null;
			resources.ApplyResources(this.AnalogValue, "AnalogValue");
			this.AnalogValue.Name = "AnalogValue";
			// 
			// scalingPanel
			// 
			this.scalingPanel.AccessibleDescription = null;
			this.scalingPanel.AccessibleName = null;
			resources.ApplyResources(this.scalingPanel, "scalingPanel");
			this.scalingPanel.BackgroundImage = null;
			this.scalingPanel.Controls.Add(this.analogln2loTextBox);
			this.scalingPanel.Controls.Add(this.analogln1loTextBox);
			this.scalingPanel.Controls.Add(this.speedrefahiTextBox);
			this.scalingPanel.Controls.Add(this.lnloLabel);
			this.scalingPanel.Controls.Add(this.speedrefaloTextBox);
			this.scalingPanel.Controls.Add(this.speedrefahiLabel2);
			this.scalingPanel.Controls.Add(this.analogln1hiTextBox);
			this.scalingPanel.Controls.Add(this.analogln2hiTextBox);
			this.scalingPanel.Controls.Add(this.digin1Label);
			this.scalingPanel.Controls.Add(this.lnhiLabel);
			this.scalingPanel.Controls.Add(this.speedrefaloLabel2);
			this.scalingPanel.Controls.Add(this.GroupBox2);
			this.scalingPanel.Controls.Add(this.analoglnhiLabel2);
			this.scalingPanel.Controls.Add(this.analoglnloLabel2);
			this.scalingPanel.Font = null;
			this.scalingPanel.Name = "scalingPanel";
			// 
			// digin1Label
			// 
			this.digin1Label.AccessibleDescription = null;
			this.digin1Label.AccessibleName = null;
			resources.ApplyResources(this.digin1Label, "digin1Label");
			this.digin1Label.Name = "digin1Label";
			// 
			// GroupBox2
			// 
			this.GroupBox2.AccessibleDescription = null;
			this.GroupBox2.AccessibleName = null;
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.BackgroundImage = null;
			this.GroupBox2.Font = null;
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			// 
			// number6bar
			// 
			this.number6bar.AccessibleDescription = null;
			this.number6bar.AccessibleName = null;
			resources.ApplyResources(this.number6bar, "number6bar");
			this.number6bar.BackColor = System.Drawing.SystemColors.Control;
			this.number6bar.BackgroundImage = null;
			this.number6bar.Font = null;
			this.number6bar.ImageLocation = null;
			this.number6bar.Name = "number6bar";
			this.number6bar.TabStop = false;
			// 
			// number7bar
			// 
			this.number7bar.AccessibleDescription = null;
			this.number7bar.AccessibleName = null;
			resources.ApplyResources(this.number7bar, "number7bar");
			this.number7bar.BackColor = System.Drawing.SystemColors.Control;
			this.number7bar.BackgroundImage = null;
			this.number7bar.Font = null;
			this.number7bar.ImageLocation = null;
			this.number7bar.Name = "number7bar";
			this.number7bar.TabStop = false;
			// 
			// number8bar
			// 
			this.number8bar.AccessibleDescription = null;
			this.number8bar.AccessibleName = null;
			resources.ApplyResources(this.number8bar, "number8bar");
			this.number8bar.BackColor = System.Drawing.SystemColors.Control;
			this.number8bar.BackgroundImage = null;
			this.number8bar.Font = null;
			this.number8bar.ImageLocation = null;
			this.number8bar.Name = "number8bar";
			this.number8bar.TabStop = false;
			// 
			// number5bar
			// 
			this.number5bar.AccessibleDescription = null;
			this.number5bar.AccessibleName = null;
			resources.ApplyResources(this.number5bar, "number5bar");
			this.number5bar.BackColor = System.Drawing.SystemColors.Control;
			this.number5bar.BackgroundImage = null;
			this.number5bar.Font = null;
			this.number5bar.ImageLocation = null;
			this.number5bar.Name = "number5bar";
			this.number5bar.TabStop = false;
			// 
			// number4bar
			// 
			this.number4bar.AccessibleDescription = null;
			this.number4bar.AccessibleName = null;
			resources.ApplyResources(this.number4bar, "number4bar");
			this.number4bar.BackColor = System.Drawing.SystemColors.Control;
			this.number4bar.BackgroundImage = null;
			this.number4bar.Font = null;
			this.number4bar.ImageLocation = null;
			this.number4bar.Name = "number4bar";
			this.number4bar.TabStop = false;
			// 
			// number3bar
			// 
			this.number3bar.AccessibleDescription = null;
			this.number3bar.AccessibleName = null;
			resources.ApplyResources(this.number3bar, "number3bar");
			this.number3bar.BackColor = System.Drawing.SystemColors.Control;
			this.number3bar.BackgroundImage = null;
			this.number3bar.Font = null;
			this.number3bar.ImageLocation = null;
			this.number3bar.Name = "number3bar";
			this.number3bar.TabStop = false;
			// 
			// number2bar
			// 
			this.number2bar.AccessibleDescription = null;
			this.number2bar.AccessibleName = null;
			resources.ApplyResources(this.number2bar, "number2bar");
			this.number2bar.BackColor = System.Drawing.SystemColors.Control;
			this.number2bar.BackgroundImage = null;
			this.number2bar.Font = null;
			this.number2bar.ImageLocation = null;
			this.number2bar.Name = "number2bar";
			this.number2bar.TabStop = false;
			// 
			// number1bar
			// 
			this.number1bar.AccessibleDescription = null;
			this.number1bar.AccessibleName = null;
			resources.ApplyResources(this.number1bar, "number1bar");
			this.number1bar.BackColor = System.Drawing.SystemColors.Control;
			this.number1bar.BackgroundImage = null;
			this.number1bar.Font = null;
			this.number1bar.ImageLocation = null;
			this.number1bar.Name = "number1bar";
			this.number1bar.TabStop = false;
			// 
			// number6text
			// 
			this.number6text.AccessibleDescription = null;
			this.number6text.AccessibleName = null;
			resources.ApplyResources(this.number6text, "number6text");
			this.number6text.Name = "number6text";
			// 
			// number7text
			// 
			this.number7text.AccessibleDescription = null;
			this.number7text.AccessibleName = null;
			resources.ApplyResources(this.number7text, "number7text");
			this.number7text.Name = "number7text";
			// 
			// number8text
			// 
			this.number8text.AccessibleDescription = null;
			this.number8text.AccessibleName = null;
			resources.ApplyResources(this.number8text, "number8text");
			this.number8text.Name = "number8text";
			// 
			// number5text
			// 
			this.number5text.AccessibleDescription = null;
			this.number5text.AccessibleName = null;
			resources.ApplyResources(this.number5text, "number5text");
			this.number5text.Name = "number5text";
			// 
			// number4text
			// 
			this.number4text.AccessibleDescription = null;
			this.number4text.AccessibleName = null;
			resources.ApplyResources(this.number4text, "number4text");
			this.number4text.Name = "number4text";
			// 
			// number3text
			// 
			this.number3text.AccessibleDescription = null;
			this.number3text.AccessibleName = null;
			resources.ApplyResources(this.number3text, "number3text");
			this.number3text.Name = "number3text";
			// 
			// number2text
			// 
			this.number2text.AccessibleDescription = null;
			this.number2text.AccessibleName = null;
			resources.ApplyResources(this.number2text, "number2text");
			this.number2text.Name = "number2text";
			// 
			// number1text
			// 
			this.number1text.AccessibleDescription = null;
			this.number1text.AccessibleName = null;
			resources.ApplyResources(this.number1text, "number1text");
			this.number1text.Name = "number1text";
			// 
			// analog1textvoltsplus
			// 
			this.analog1textvoltsplus.AccessibleDescription = null;
			this.analog1textvoltsplus.AccessibleName = null;
			resources.ApplyResources(this.analog1textvoltsplus, "analog1textvoltsplus");
			this.analog1textvoltsplus.Name = "analog1textvoltsplus";
			// 
			// analog1textvoltsminus
			// 
			this.analog1textvoltsminus.AccessibleDescription = null;
			this.analog1textvoltsminus.AccessibleName = null;
			resources.ApplyResources(this.analog1textvoltsminus, "analog1textvoltsminus");
			this.analog1textvoltsminus.Name = "analog1textvoltsminus";
			// 
			// analog1textcurrentplus
			// 
			this.analog1textcurrentplus.AccessibleDescription = null;
			this.analog1textcurrentplus.AccessibleName = null;
			resources.ApplyResources(this.analog1textcurrentplus, "analog1textcurrentplus");
			this.analog1textcurrentplus.Name = "analog1textcurrentplus";
			// 
			// analog1textcurrentminus
			// 
			this.analog1textcurrentminus.AccessibleDescription = null;
			this.analog1textcurrentminus.AccessibleName = null;
			resources.ApplyResources(this.analog1textcurrentminus, "analog1textcurrentminus");
			this.analog1textcurrentminus.Name = "analog1textcurrentminus";
			// 
			// analog2textvoltsplus
			// 
			this.analog2textvoltsplus.AccessibleDescription = null;
			this.analog2textvoltsplus.AccessibleName = null;
			resources.ApplyResources(this.analog2textvoltsplus, "analog2textvoltsplus");
			this.analog2textvoltsplus.Name = "analog2textvoltsplus";
			// 
			// analog2textvoltsminus
			// 
			this.analog2textvoltsminus.AccessibleDescription = null;
			this.analog2textvoltsminus.AccessibleName = null;
			resources.ApplyResources(this.analog2textvoltsminus, "analog2textvoltsminus");
			this.analog2textvoltsminus.Name = "analog2textvoltsminus";
			// 
			// analog2textcurrentplus
			// 
			this.analog2textcurrentplus.AccessibleDescription = null;
			this.analog2textcurrentplus.AccessibleName = null;
			resources.ApplyResources(this.analog2textcurrentplus, "analog2textcurrentplus");
			this.analog2textcurrentplus.Name = "analog2textcurrentplus";
			// 
			// analog2textcurrentminus
			// 
			this.analog2textcurrentminus.AccessibleDescription = null;
			this.analog2textcurrentminus.AccessibleName = null;
			resources.ApplyResources(this.analog2textcurrentminus, "analog2textcurrentminus");
			this.analog2textcurrentminus.Name = "analog2textcurrentminus";
			// 
			// mopPanel
			// 
			this.mopPanel.AccessibleDescription = null;
			this.mopPanel.AccessibleName = null;
			resources.ApplyResources(this.mopPanel, "mopPanel");
			this.mopPanel.BackgroundImage = null;
			this.mopPanel.Controls.Add(this.moprateLabel2);
			this.mopPanel.Controls.Add(this.savepowerdownComboBox);
			this.mopPanel.Controls.Add(this.savepowerdownLabel);
			this.mopPanel.Controls.Add(this.savestopComboBox);
			this.mopPanel.Controls.Add(this.savestopLabel);
			this.mopPanel.Controls.Add(this.moprateTextBox);
			this.mopPanel.Controls.Add(this.moprateLabel);
			this.mopPanel.Font = null;
			this.mopPanel.Name = "mopPanel";
			// 
			// moprateLabel2
			// 
			this.moprateLabel2.AccessibleDescription = null;
			this.moprateLabel2.AccessibleName = null;
			resources.ApplyResources(this.moprateLabel2, "moprateLabel2");
			this.moprateLabel2.Font = null;
			this.moprateLabel2.Name = "moprateLabel2";
			// 
			// presetPanel
			// 
			this.presetPanel.AccessibleDescription = null;
			this.presetPanel.AccessibleName = null;
			resources.ApplyResources(this.presetPanel, "presetPanel");
			this.presetPanel.BackgroundImage = null;
			this.presetPanel.Controls.Add(this.presetspeed7TextBox);
			this.presetPanel.Controls.Add(this.presetspeed6TextBox);
			this.presetPanel.Controls.Add(this.presetspeed5TextBox);
			this.presetPanel.Controls.Add(this.presetspeed4TextBox);
			this.presetPanel.Controls.Add(this.presetspeed3TextBox);
			this.presetPanel.Controls.Add(this.presetspeed2TextBox);
			this.presetPanel.Controls.Add(this.presetspeed1TextBox);
			this.presetPanel.Controls.Add(this.presetspeedLabel2);
			this.presetPanel.Controls.Add(this.presetspeed6Label);
			this.presetPanel.Controls.Add(this.presetspeed5Label);
			this.presetPanel.Controls.Add(this.presetspeed4Label);
			this.presetPanel.Controls.Add(this.presetspeed3Label);
			this.presetPanel.Controls.Add(this.presetspeed2Label);
			this.presetPanel.Controls.Add(this.presetspeed1Label);
			this.presetPanel.Controls.Add(this.presetspeed7Label);
			this.presetPanel.Font = null;
			this.presetPanel.Name = "presetPanel";
			// 
			// picturePanel
			// 
			this.picturePanel.AccessibleDescription = null;
			this.picturePanel.AccessibleName = null;
			resources.ApplyResources(this.picturePanel, "picturePanel");
			this.picturePanel.BackgroundImage = null;
			this.picturePanel.Controls.Add(this.PictureBox2);
			this.picturePanel.Controls.Add(this.number6bar);
			this.picturePanel.Controls.Add(this.number7bar);
			this.picturePanel.Controls.Add(this.number8bar);
			this.picturePanel.Controls.Add(this.number5bar);
			this.picturePanel.Controls.Add(this.number4bar);
			this.picturePanel.Controls.Add(this.number3bar);
			this.picturePanel.Controls.Add(this.number2bar);
			this.picturePanel.Controls.Add(this.number1bar);
			this.picturePanel.Controls.Add(this.analog2textvoltsplus);
			this.picturePanel.Controls.Add(this.analog2textvoltsminus);
			this.picturePanel.Controls.Add(this.analog2textcurrentplus);
			this.picturePanel.Controls.Add(this.analog2textcurrentminus);
			this.picturePanel.Controls.Add(this.number6text);
			this.picturePanel.Controls.Add(this.number7text);
			this.picturePanel.Controls.Add(this.number8text);
			this.picturePanel.Controls.Add(this.number5text);
			this.picturePanel.Controls.Add(this.number4text);
			this.picturePanel.Controls.Add(this.number3text);
			this.picturePanel.Controls.Add(this.number2text);
			this.picturePanel.Controls.Add(this.analog1textvoltsplus);
			this.picturePanel.Controls.Add(this.analog1textvoltsminus);
			this.picturePanel.Controls.Add(this.analog1textcurrentplus);
			this.picturePanel.Controls.Add(this.analog1textcurrentminus);
			this.picturePanel.Controls.Add(this.number1text);
			this.picturePanel.Font = null;
			this.picturePanel.Name = "picturePanel";
			// 
			// PictureBox2
			// 
			this.PictureBox2.AccessibleDescription = null;
			this.PictureBox2.AccessibleName = null;
			resources.ApplyResources(this.PictureBox2, "PictureBox2");
			this.PictureBox2.BackgroundImage = null;
			this.PictureBox2.Font = null;
			this.PictureBox2.ImageLocation = null;
			this.PictureBox2.Name = "PictureBox2";
			this.PictureBox2.TabStop = false;
			// 
			// DPIPort1Panel
			// 
			this.DPIPort1Panel.AccessibleDescription = null;
			this.DPIPort1Panel.AccessibleName = null;
			resources.ApplyResources(this.DPIPort1Panel, "DPIPort1Panel");
			this.DPIPort1Panel.BackgroundImage = null;
			this.DPIPort1Panel.Controls.Add(this.DPIPort1Picture);
			this.DPIPort1Panel.Controls.Add(this.infoLabel);
			this.DPIPort1Panel.Font = null;
			this.DPIPort1Panel.Name = "DPIPort1Panel";
			// 
			// DPIPort1Picture
			// 
			this.DPIPort1Picture.AccessibleDescription = null;
			this.DPIPort1Picture.AccessibleName = null;
			resources.ApplyResources(this.DPIPort1Picture, "DPIPort1Picture");
			this.DPIPort1Picture.BackgroundImage = null;
			this.DPIPort1Picture.Font = null;
			this.DPIPort1Picture.ImageLocation = null;
			this.DPIPort1Picture.Name = "DPIPort1Picture";
			this.DPIPort1Picture.TabStop = false;
			// 
			// infoLabel
			// 
			this.infoLabel.AccessibleDescription = null;
			this.infoLabel.AccessibleName = null;
			resources.ApplyResources(this.infoLabel, "infoLabel");
			this.infoLabel.Font = null;
			this.infoLabel.Name = "infoLabel";
			// 
			// DPIPort3Panel
			// 
			this.DPIPort3Panel.AccessibleDescription = null;
			this.DPIPort3Panel.AccessibleName = null;
			resources.ApplyResources(this.DPIPort3Panel, "DPIPort3Panel");
			this.DPIPort3Panel.BackgroundImage = null;
			this.DPIPort3Panel.Controls.Add(this.PictureBox3);
			this.DPIPort3Panel.Controls.Add(this.Label2);
			this.DPIPort3Panel.Controls.Add(this.DPIPort3Label);
			this.DPIPort3Panel.Font = null;
			this.DPIPort3Panel.Name = "DPIPort3Panel";
			// 
			// PictureBox3
			// 
			this.PictureBox3.AccessibleDescription = null;
			this.PictureBox3.AccessibleName = null;
			resources.ApplyResources(this.PictureBox3, "PictureBox3");
			this.PictureBox3.BackgroundImage = null;
			this.PictureBox3.Font = null;
			this.PictureBox3.ImageLocation = null;
			this.PictureBox3.Name = "PictureBox3";
			this.PictureBox3.TabStop = false;
			// 
			// Label2
			// 
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Font = null;
			this.Label2.Name = "Label2";
			// 
			// DPIPort3Label
			// 
			this.DPIPort3Label.AccessibleDescription = null;
			this.DPIPort3Label.AccessibleName = null;
			resources.ApplyResources(this.DPIPort3Label, "DPIPort3Label");
			this.DPIPort3Label.Font = null;
			this.DPIPort3Label.Name = "DPIPort3Label";
			// 
			// DPIPort2Panel
			// 
			this.DPIPort2Panel.AccessibleDescription = null;
			this.DPIPort2Panel.AccessibleName = null;
			resources.ApplyResources(this.DPIPort2Panel, "DPIPort2Panel");
			this.DPIPort2Panel.BackgroundImage = null;
			this.DPIPort2Panel.Controls.Add(this.DPIPort2Label2);
			this.DPIPort2Panel.Controls.Add(this.DPIPort2Label);
			this.DPIPort2Panel.Controls.Add(this.DPIPort2Box);
			this.DPIPort2Panel.Font = null;
			this.DPIPort2Panel.Name = "DPIPort2Panel";
			// 
			// DPIPort2Label2
			// 
			this.DPIPort2Label2.AccessibleDescription = null;
			this.DPIPort2Label2.AccessibleName = null;
			resources.ApplyResources(this.DPIPort2Label2, "DPIPort2Label2");
			this.DPIPort2Label2.Font = null;
			this.DPIPort2Label2.Name = "DPIPort2Label2";
			// 
			// DPIPort2Label
			// 
			this.DPIPort2Label.AccessibleDescription = null;
			this.DPIPort2Label.AccessibleName = null;
			resources.ApplyResources(this.DPIPort2Label, "DPIPort2Label");
			this.DPIPort2Label.Font = null;
			this.DPIPort2Label.Name = "DPIPort2Label";
			// 
			// DPIPort2Box
			// 
			this.DPIPort2Box.AccessibleDescription = null;
			this.DPIPort2Box.AccessibleName = null;
			resources.ApplyResources(this.DPIPort2Box, "DPIPort2Box");
			this.DPIPort2Box.BackgroundImage = null;
			this.DPIPort2Box.Font = null;
			this.DPIPort2Box.ImageLocation = null;
			this.DPIPort2Box.Name = "DPIPort2Box";
			this.DPIPort2Box.TabStop = false;
			// 
			// DPIPort5Panel
			// 
			this.DPIPort5Panel.AccessibleDescription = null;
			this.DPIPort5Panel.AccessibleName = null;
			resources.ApplyResources(this.DPIPort5Panel, "DPIPort5Panel");
			this.DPIPort5Panel.BackgroundImage = null;
			this.DPIPort5Panel.Controls.Add(this.DPIPort5Picture);
			this.DPIPort5Panel.Controls.Add(this.DPIPort5Label2);
			this.DPIPort5Panel.Controls.Add(this.DPIPort5Label);
			this.DPIPort5Panel.Font = null;
			this.DPIPort5Panel.Name = "DPIPort5Panel";
			// 
			// DPIPort5Picture
			// 
			this.DPIPort5Picture.AccessibleDescription = null;
			this.DPIPort5Picture.AccessibleName = null;
			resources.ApplyResources(this.DPIPort5Picture, "DPIPort5Picture");
			this.DPIPort5Picture.BackgroundImage = null;
			this.DPIPort5Picture.Font = null;
			this.DPIPort5Picture.ImageLocation = null;
			this.DPIPort5Picture.Name = "DPIPort5Picture";
			this.DPIPort5Picture.TabStop = false;
			// 
			// DPIPort5Label2
			// 
			this.DPIPort5Label2.AccessibleDescription = null;
			this.DPIPort5Label2.AccessibleName = null;
			resources.ApplyResources(this.DPIPort5Label2, "DPIPort5Label2");
			this.DPIPort5Label2.Font = null;
			this.DPIPort5Label2.Name = "DPIPort5Label2";
			// 
			// DPIPort5Label
			// 
			this.DPIPort5Label.AccessibleDescription = null;
			this.DPIPort5Label.AccessibleName = null;
			resources.ApplyResources(this.DPIPort5Label, "DPIPort5Label");
			this.DPIPort5Label.Font = null;
			this.DPIPort5Label.Name = "DPIPort5Label";
			// 
			// EncoderPanel
			// 
			this.EncoderPanel.AccessibleDescription = null;
			this.EncoderPanel.AccessibleName = null;
			resources.ApplyResources(this.EncoderPanel, "EncoderPanel");
			this.EncoderPanel.BackgroundImage = null;
			this.EncoderPanel.Controls.Add(this.encoderPPRLabel2);
			this.EncoderPanel.Controls.Add(this.motorfeedbackComboBox);
			this.EncoderPanel.Controls.Add(this.encoderpprTextBox);
			this.EncoderPanel.Controls.Add(this.encoderPPRLabel);
			this.EncoderPanel.Controls.Add(this.motorfeedbackLabel);
			this.EncoderPanel.Controls.Add(this.EncoderPicture);
			this.EncoderPanel.Controls.Add(this.EncoderLabel);
			this.EncoderPanel.Font = null;
			this.EncoderPanel.Name = "EncoderPanel";
			// 
			// encoderPPRLabel2
			// 
			this.encoderPPRLabel2.AccessibleDescription = null;
			this.encoderPPRLabel2.AccessibleName = null;
			resources.ApplyResources(this.encoderPPRLabel2, "encoderPPRLabel2");
			this.encoderPPRLabel2.Font = null;
			this.encoderPPRLabel2.Name = "encoderPPRLabel2";
			// 
			// motorfeedbackComboBox
			// 
			this.motorfeedbackComboBox.AccessibleDescription = null;
			this.motorfeedbackComboBox.AccessibleName = null;
			this.motorfeedbackComboBox.AllowReserved = false;
			resources.ApplyResources(this.motorfeedbackComboBox, "motorfeedbackComboBox");
			this.motorfeedbackComboBox.BackgroundImage = null;
			this.motorfeedbackComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.motorfeedbackComboBox.Font = null;
			this.motorfeedbackComboBox.HideReserved = true;
			this.motorfeedbackComboBox.KeepFocusWhenInvalid = false;
			this.motorfeedbackComboBox.Name = "motorfeedbackComboBox";
			this.motorfeedbackComboBox.PortNumber = ((ushort)(0));
			this.motorfeedbackComboBox.SelectedEnum = -1;
			// 
			// encoderpprTextBox
			// 
			this.encoderpprTextBox.AccessibleDescription = null;
			this.encoderpprTextBox.AccessibleName = null;
			resources.ApplyResources(this.encoderpprTextBox, "encoderpprTextBox");
			this.encoderpprTextBox.BackgroundImage = null;
			this.encoderpprTextBox.Font = null;
			this.encoderpprTextBox.KeepFocusWhenInvalid = false;
			this.encoderpprTextBox.Name = "encoderpprTextBox";
			this.encoderpprTextBox.OverrideParameterBounds = false;
			this.encoderpprTextBox.PortNumber = ((ushort)(0));
			this.encoderpprTextBox.UserEngMaxValue = "0";
			this.encoderpprTextBox.UserEngMinValue = "0";
			this.encoderpprTextBox.UserInternalMaxValue = 0;
			this.encoderpprTextBox.UserInternalMinValue = 0;
			// 
			// encoderPPRLabel
			// 
			this.encoderPPRLabel.AccessibleDescription = null;
			this.encoderPPRLabel.AccessibleName = null;
			resources.ApplyResources(this.encoderPPRLabel, "encoderPPRLabel");
			this.encoderPPRLabel.Font = null;
			this.encoderPPRLabel.Name = "encoderPPRLabel";
			// 
			// motorfeedbackLabel
			// 
			this.motorfeedbackLabel.AccessibleDescription = null;
			this.motorfeedbackLabel.AccessibleName = null;
			resources.ApplyResources(this.motorfeedbackLabel, "motorfeedbackLabel");
			this.motorfeedbackLabel.Font = null;
			this.motorfeedbackLabel.Name = "motorfeedbackLabel";
			// 
			// EncoderPicture
			// 
			this.EncoderPicture.AccessibleDescription = null;
			this.EncoderPicture.AccessibleName = null;
			resources.ApplyResources(this.EncoderPicture, "EncoderPicture");
			this.EncoderPicture.BackgroundImage = null;
			this.EncoderPicture.Font = null;
			this.EncoderPicture.ImageLocation = null;
			this.EncoderPicture.Name = "EncoderPicture";
			this.EncoderPicture.TabStop = false;
			// 
			// EncoderLabel
			// 
			this.EncoderLabel.AccessibleDescription = null;
			this.EncoderLabel.AccessibleName = null;
			resources.ApplyResources(this.EncoderLabel, "EncoderLabel");
			this.EncoderLabel.Font = null;
			this.EncoderLabel.Name = "EncoderLabel";
			// 
			// HighResRefPanel
			// 
			this.HighResRefPanel.AccessibleDescription = null;
			this.HighResRefPanel.AccessibleName = null;
			resources.ApplyResources(this.HighResRefPanel, "HighResRefPanel");
			this.HighResRefPanel.BackgroundImage = null;
			this.HighResRefPanel.Controls.Add(this.HighResRefLabel2);
			this.HighResRefPanel.Controls.Add(this.HighResRefLabel);
			this.HighResRefPanel.Font = null;
			this.HighResRefPanel.Name = "HighResRefPanel";
			// 
			// HighResRefLabel2
			// 
			this.HighResRefLabel2.AccessibleDescription = null;
			this.HighResRefLabel2.AccessibleName = null;
			resources.ApplyResources(this.HighResRefLabel2, "HighResRefLabel2");
			this.HighResRefLabel2.Font = null;
			this.HighResRefLabel2.Name = "HighResRefLabel2";
			// 
			// HighResRefLabel
			// 
			this.HighResRefLabel.AccessibleDescription = null;
			this.HighResRefLabel.AccessibleName = null;
			resources.ApplyResources(this.HighResRefLabel, "HighResRefLabel");
			this.HighResRefLabel.Font = null;
			this.HighResRefLabel.Name = "HighResRefLabel";
			// 
			// PF70_PF70EC_SpeedTorqueControl_Page
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.speedcontrolLabel);
			this.Controls.Add(this.speedcontrolComboBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.analogPanel);
			this.Controls.Add(this.picturePanel);
			this.Controls.Add(this.DPIPort2Panel);
			this.Controls.Add(this.mopPanel);
			this.Controls.Add(this.DPIPort3Panel);
			this.Controls.Add(this.DPIPort1Panel);
			this.Controls.Add(this.DPIPort5Panel);
			this.Controls.Add(this.EncoderPanel);
			this.Controls.Add(this.presetPanel);
			this.Controls.Add(this.HighResRefPanel);
			this.Font = null;
			this.Name = "PF70_PF70EC_SpeedTorqueControl_Page";
			this.analogPanel.ResumeLayout(false);
			this.scalingPanel.ResumeLayout(false);
			this.scalingPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.number6bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number7bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number8bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number5bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number4bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number3bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number2bar)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.number1bar)).EndInit();
			this.mopPanel.ResumeLayout(false);
			this.mopPanel.PerformLayout();
			this.presetPanel.ResumeLayout(false);
			this.presetPanel.PerformLayout();
			this.picturePanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
			this.DPIPort1Panel.ResumeLayout(false);
			this.DPIPort1Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort1Picture)).EndInit();
			this.DPIPort3Panel.ResumeLayout(false);
			this.DPIPort3Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureBox3)).EndInit();
			this.DPIPort2Panel.ResumeLayout(false);
			this.DPIPort2Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort2Box)).EndInit();
			this.DPIPort5Panel.ResumeLayout(false);
			this.DPIPort5Panel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.DPIPort5Picture)).EndInit();
			this.EncoderPanel.ResumeLayout(false);
			this.EncoderPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.EncoderPicture)).EndInit();
			this.HighResRefPanel.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
