namespace PF525StartupWizard
{
	[global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
	public partial class PF525_RelayOut_Page : global::RADrvWizardControls.WizardPage
	{

		//Form overrides dispose to clean up the component list.
		[global::System.Diagnostics.DebuggerNonUserCode()]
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

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[global::System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF525_RelayOut_Page));
            this.cmbFunction = new global::RADrvWizardControls.ParameterComboBox();
            this.titleLabel = new System.Windows.Forms.Label();
            this.txtLevel = new global::RADrvWizardControls.ParameterTextBox();
            this.txtOnTime = new global::RADrvWizardControls.ParameterTextBox();
            this.txtOffTime = new global::RADrvWizardControls.ParameterTextBox();
            this.txtOffTime2 = new global::RADrvWizardControls.ParameterTextBox();
            this.txtOnTime2 = new global::RADrvWizardControls.ParameterTextBox();
            this.txtLevel2 = new global::RADrvWizardControls.ParameterTextBox();
            this.cmbFunction2 = new global::RADrvWizardControls.ParameterComboBox();
            this.Label2 = new System.Windows.Forms.Label();
            this.GroupBox2 = new System.Windows.Forms.GroupBox();
            this.Label1 = new System.Windows.Forms.Label();
            this.GroupBox1 = new System.Windows.Forms.GroupBox();
            this.lblFunction = new System.Windows.Forms.Label();
            this.lblLevel = new System.Windows.Forms.Label();
            this.lblOnTime = new System.Windows.Forms.Label();
            this.lblOffTime = new System.Windows.Forms.Label();
            this.lblOffTime2 = new System.Windows.Forms.Label();
            this.lblOnTime2 = new System.Windows.Forms.Label();
            this.lblLevel2 = new System.Windows.Forms.Label();
            this.lblFunction2 = new System.Windows.Forms.Label();
            this.PictureBox1 = new System.Windows.Forms.PictureBox();
            this.PictureBox2 = new System.Windows.Forms.PictureBox();
            this.R1 = new System.Windows.Forms.Label();
            this.Label3 = new System.Windows.Forms.Label();
            this.Label4 = new System.Windows.Forms.Label();
            this.R5 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).BeginInit();
            this.SuspendLayout();
            // 
            // cmbFunction
            // 
            this.cmbFunction.AllowReserved = false;
            this.cmbFunction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction.FormattingEnabled = true;
            this.cmbFunction.HideReserved = true;
            this.cmbFunction.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.cmbFunction, "cmbFunction");
            this.cmbFunction.Name = "cmbFunction";
            this.cmbFunction.ParameterID = new ZenmeTro.ParameterID(0, 76, ZenmeTro.ParameterType.RealParameter);
            this.cmbFunction.ParameterNumber = 76;
            this.cmbFunction.PortNumber = 0;
            this.cmbFunction.SelectedEnum = -1;
            // 
            // titleLabel
            // 
            resources.ApplyResources(this.titleLabel, "titleLabel");
            this.titleLabel.Name = "titleLabel";
            // 
            // txtLevel
            // 
            this.txtLevel.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtLevel, "txtLevel");
            this.txtLevel.Name = "txtLevel";
            this.txtLevel.OverrideParameterBounds = false;
            this.txtLevel.ParameterID = new ZenmeTro.ParameterID(0, 77, ZenmeTro.ParameterType.RealParameter);
            this.txtLevel.ParameterNumber = 77;
            this.txtLevel.PortNumber = 0;
            this.txtLevel.UserEngMaxValue = "0";
            this.txtLevel.UserEngMinValue = "0";
            this.txtLevel.UserInternalMaxValue = 0;
            this.txtLevel.UserInternalMinValue = 0;
            // 
            // txtOnTime
            // 
            this.txtOnTime.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtOnTime, "txtOnTime");
            this.txtOnTime.Name = "txtOnTime";
            this.txtOnTime.OverrideParameterBounds = false;
            this.txtOnTime.ParameterID = new ZenmeTro.ParameterID(0, 79, ZenmeTro.ParameterType.RealParameter);
            this.txtOnTime.ParameterNumber = 79;
            this.txtOnTime.PortNumber = 0;
            this.txtOnTime.UserEngMaxValue = "0";
            this.txtOnTime.UserEngMinValue = "0";
            this.txtOnTime.UserInternalMaxValue = 0;
            this.txtOnTime.UserInternalMinValue = 0;
            // 
            // txtOffTime
            // 
            this.txtOffTime.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtOffTime, "txtOffTime");
            this.txtOffTime.Name = "txtOffTime";
            this.txtOffTime.OverrideParameterBounds = false;
            this.txtOffTime.ParameterID = new ZenmeTro.ParameterID(0, 80, ZenmeTro.ParameterType.RealParameter);
            this.txtOffTime.ParameterNumber = 80;
            this.txtOffTime.PortNumber = 0;
            this.txtOffTime.UserEngMaxValue = "0";
            this.txtOffTime.UserEngMinValue = "0";
            this.txtOffTime.UserInternalMaxValue = 0;
            this.txtOffTime.UserInternalMinValue = 0;
            // 
            // txtOffTime2
            // 
            this.txtOffTime2.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtOffTime2, "txtOffTime2");
            this.txtOffTime2.Name = "txtOffTime2";
            this.txtOffTime2.OverrideParameterBounds = false;
            this.txtOffTime2.ParameterID = new ZenmeTro.ParameterID(0, 85, ZenmeTro.ParameterType.RealParameter);
            this.txtOffTime2.ParameterNumber = 85;
            this.txtOffTime2.PortNumber = 0;
            this.txtOffTime2.UserEngMaxValue = "0";
            this.txtOffTime2.UserEngMinValue = "0";
            this.txtOffTime2.UserInternalMaxValue = 0;
            this.txtOffTime2.UserInternalMinValue = 0;
            // 
            // txtOnTime2
            // 
            this.txtOnTime2.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtOnTime2, "txtOnTime2");
            this.txtOnTime2.Name = "txtOnTime2";
            this.txtOnTime2.OverrideParameterBounds = false;
            this.txtOnTime2.ParameterID = new ZenmeTro.ParameterID(0, 84, ZenmeTro.ParameterType.RealParameter);
            this.txtOnTime2.ParameterNumber = 84;
            this.txtOnTime2.PortNumber = 0;
            this.txtOnTime2.UserEngMaxValue = "0";
            this.txtOnTime2.UserEngMinValue = "0";
            this.txtOnTime2.UserInternalMaxValue = 0;
            this.txtOnTime2.UserInternalMinValue = 0;
            // 
            // txtLevel2
            // 
            this.txtLevel2.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.txtLevel2, "txtLevel2");
            this.txtLevel2.Name = "txtLevel2";
            this.txtLevel2.OverrideParameterBounds = false;
            this.txtLevel2.ParameterID = new ZenmeTro.ParameterID(0, 82, ZenmeTro.ParameterType.RealParameter);
            this.txtLevel2.ParameterNumber = 82;
            this.txtLevel2.PortNumber = 0;
            this.txtLevel2.UserEngMaxValue = "0";
            this.txtLevel2.UserEngMinValue = "0";
            this.txtLevel2.UserInternalMaxValue = 0;
            this.txtLevel2.UserInternalMinValue = 0;
            // 
            // cmbFunction2
            // 
            this.cmbFunction2.AllowReserved = false;
            this.cmbFunction2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFunction2.FormattingEnabled = true;
            this.cmbFunction2.HideReserved = true;
            this.cmbFunction2.KeepFocusWhenInvalid = false;
            resources.ApplyResources(this.cmbFunction2, "cmbFunction2");
            this.cmbFunction2.Name = "cmbFunction2";
            this.cmbFunction2.ParameterID = new ZenmeTro.ParameterID(0, 81, ZenmeTro.ParameterType.RealParameter);
            this.cmbFunction2.ParameterNumber = 81;
            this.cmbFunction2.PortNumber = 0;
            this.cmbFunction2.SelectedEnum = -1;
            // 
            // Label2
            // 
            resources.ApplyResources(this.Label2, "Label2");
            this.Label2.Name = "Label2";
            // 
            // GroupBox2
            // 
            resources.ApplyResources(this.GroupBox2, "GroupBox2");
            this.GroupBox2.Name = "GroupBox2";
            this.GroupBox2.TabStop = false;
            // 
            // Label1
            // 
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.Name = "Label1";
            // 
            // GroupBox1
            // 
            resources.ApplyResources(this.GroupBox1, "GroupBox1");
            this.GroupBox1.Name = "GroupBox1";
            this.GroupBox1.TabStop = false;
            // 
            // lblFunction
            // 
            resources.ApplyResources(this.lblFunction, "lblFunction");
            this.lblFunction.Name = "lblFunction";
            // 
            // lblLevel
            // 
            resources.ApplyResources(this.lblLevel, "lblLevel");
            this.lblLevel.Name = "lblLevel";
            // 
            // lblOnTime
            // 
            resources.ApplyResources(this.lblOnTime, "lblOnTime");
            this.lblOnTime.Name = "lblOnTime";
            // 
            // lblOffTime
            // 
            resources.ApplyResources(this.lblOffTime, "lblOffTime");
            this.lblOffTime.Name = "lblOffTime";
            // 
            // lblOffTime2
            // 
            resources.ApplyResources(this.lblOffTime2, "lblOffTime2");
            this.lblOffTime2.Name = "lblOffTime2";
            // 
            // lblOnTime2
            // 
            resources.ApplyResources(this.lblOnTime2, "lblOnTime2");
            this.lblOnTime2.Name = "lblOnTime2";
            // 
            // lblLevel2
            // 
            resources.ApplyResources(this.lblLevel2, "lblLevel2");
            this.lblLevel2.Name = "lblLevel2";
            // 
            // lblFunction2
            // 
            resources.ApplyResources(this.lblFunction2, "lblFunction2");
            this.lblFunction2.Name = "lblFunction2";
            // 
            // PictureBox1
            // 
            resources.ApplyResources(this.PictureBox1, "PictureBox1");
            this.PictureBox1.Name = "PictureBox1";
            this.PictureBox1.TabStop = false;
            // 
            // PictureBox2
            // 
            resources.ApplyResources(this.PictureBox2, "PictureBox2");
            this.PictureBox2.Name = "PictureBox2";
            this.PictureBox2.TabStop = false;
            // 
            // R1
            // 
            resources.ApplyResources(this.R1, "R1");
            this.R1.Name = "R1";
            // 
            // Label3
            // 
            resources.ApplyResources(this.Label3, "Label3");
            this.Label3.Name = "Label3";
            // 
            // Label4
            // 
            resources.ApplyResources(this.Label4, "Label4");
            this.Label4.Name = "Label4";
            // 
            // R5
            // 
            resources.ApplyResources(this.R5, "R5");
            this.R5.Name = "R5";
            // 
            // PF525_RelayOut_Page
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.Label4);
            this.Controls.Add(this.R5);
            this.Controls.Add(this.Label3);
            this.Controls.Add(this.R1);
            this.Controls.Add(this.PictureBox2);
            this.Controls.Add(this.PictureBox1);
            this.Controls.Add(this.lblOffTime2);
            this.Controls.Add(this.lblOnTime2);
            this.Controls.Add(this.lblLevel2);
            this.Controls.Add(this.lblFunction2);
            this.Controls.Add(this.lblOffTime);
            this.Controls.Add(this.lblOnTime);
            this.Controls.Add(this.lblLevel);
            this.Controls.Add(this.lblFunction);
            this.Controls.Add(this.Label1);
            this.Controls.Add(this.GroupBox1);
            this.Controls.Add(this.Label2);
            this.Controls.Add(this.GroupBox2);
            this.Controls.Add(this.txtOffTime2);
            this.Controls.Add(this.txtOnTime2);
            this.Controls.Add(this.txtLevel2);
            this.Controls.Add(this.cmbFunction2);
            this.Controls.Add(this.txtOffTime);
            this.Controls.Add(this.txtOnTime);
            this.Controls.Add(this.txtLevel);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.cmbFunction);
            this.Name = "PF525_RelayOut_Page";
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.PictureBox2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbFunction {
			get {
				return _cmbFunction;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbFunction = value;
			}
		}
		private global::RADrvWizardControls.ParameterComboBox _cmbFunction;
		protected virtual System.Windows.Forms.Label titleLabel {
			get {
				return _titleLabel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_titleLabel = value;
			}
		}
		private System.Windows.Forms.Label _titleLabel;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtLevel {
			get {
				return _txtLevel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtLevel = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtLevel;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtOnTime {
			get {
				return _txtOnTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtOnTime = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtOnTime;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtOffTime {
			get {
				return _txtOffTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtOffTime = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtOffTime;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtOffTime2 {
			get {
				return _txtOffTime2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtOffTime2 = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtOffTime2;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtOnTime2 {
			get {
				return _txtOnTime2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtOnTime2 = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtOnTime2;
		internal virtual global::RADrvWizardControls.ParameterTextBox txtLevel2 {
			get {
				return _txtLevel2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_txtLevel2 = value;
			}
		}
		private global::RADrvWizardControls.ParameterTextBox _txtLevel2;
		internal virtual global::RADrvWizardControls.ParameterComboBox cmbFunction2 {
			get {
				return _cmbFunction2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_cmbFunction2 = value;
			}
		}
		private global::RADrvWizardControls.ParameterComboBox _cmbFunction2;
		protected virtual System.Windows.Forms.Label Label2 {
			get {
				return _Label2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label2 = value;
			}
		}
		private System.Windows.Forms.Label _Label2;
		protected virtual System.Windows.Forms.GroupBox GroupBox2 {
			get {
				return _GroupBox2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_GroupBox2 = value;
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox2;
		protected virtual System.Windows.Forms.Label Label1 {
			get {
				return _Label1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label1 = value;
			}
		}
		private System.Windows.Forms.Label _Label1;
		protected virtual System.Windows.Forms.GroupBox GroupBox1 {
			get {
				return _GroupBox1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_GroupBox1 = value;
			}
		}
		private System.Windows.Forms.GroupBox _GroupBox1;
		internal virtual System.Windows.Forms.Label lblFunction {
			get {
				return _lblFunction;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblFunction = value;
			}
		}
		private System.Windows.Forms.Label _lblFunction;
		internal virtual System.Windows.Forms.Label lblLevel {
			get {
				return _lblLevel;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblLevel = value;
			}
		}
		private System.Windows.Forms.Label _lblLevel;
		internal virtual System.Windows.Forms.Label lblOnTime {
			get {
				return _lblOnTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblOnTime = value;
			}
		}
		private System.Windows.Forms.Label _lblOnTime;
		internal virtual System.Windows.Forms.Label lblOffTime {
			get {
				return _lblOffTime;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblOffTime = value;
			}
		}
		private System.Windows.Forms.Label _lblOffTime;
		internal virtual System.Windows.Forms.Label lblOffTime2 {
			get {
				return _lblOffTime2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblOffTime2 = value;
			}
		}
		private System.Windows.Forms.Label _lblOffTime2;
		internal virtual System.Windows.Forms.Label lblOnTime2 {
			get {
				return _lblOnTime2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblOnTime2 = value;
			}
		}
		private System.Windows.Forms.Label _lblOnTime2;
		internal virtual System.Windows.Forms.Label lblLevel2 {
			get {
				return _lblLevel2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblLevel2 = value;
			}
		}
		private System.Windows.Forms.Label _lblLevel2;
		internal virtual System.Windows.Forms.Label lblFunction2 {
			get {
				return _lblFunction2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_lblFunction2 = value;
			}
		}
		private System.Windows.Forms.Label _lblFunction2;
		internal virtual System.Windows.Forms.PictureBox PictureBox1 {
			get {
				return _PictureBox1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_PictureBox1 = value;
			}
		}
		private System.Windows.Forms.PictureBox _PictureBox1;
		internal virtual System.Windows.Forms.PictureBox PictureBox2 {
			get {
				return _PictureBox2;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_PictureBox2 = value;
			}
		}
		private System.Windows.Forms.PictureBox _PictureBox2;
		internal virtual System.Windows.Forms.Label R1 {
			get {
				return _R1;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_R1 = value;
			}
		}
		private System.Windows.Forms.Label _R1;
		internal virtual System.Windows.Forms.Label Label3 {
			get {
				return _Label3;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label3 = value;
			}
		}
		private System.Windows.Forms.Label _Label3;
		internal virtual System.Windows.Forms.Label Label4 {
			get {
				return _Label4;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_Label4 = value;
			}
		}
		private System.Windows.Forms.Label _Label4;
		internal virtual System.Windows.Forms.Label R5 {
			get {
				return _R5;
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			set {
				_R5 = value;
			}
		}
		private System.Windows.Forms.Label _R5;
	}
}
