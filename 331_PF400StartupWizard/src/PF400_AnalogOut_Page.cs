/*
 * Shows and edits the settings of two analog outputs on one wizard page. Each output has a
 * selector combo box, a high-value text box and a setpoint text box, bound to drive parameters
 * 82–84 for the first output and 85–87 for the second. The designer code creates these controls
 * with PortNumber 0, and the constructor that takes the wizard form then copies the wizard's
 * m_Port into every parameter control. When the page loads outside design mode, it thins the two
 * divider pictures, clears Dirty and gives each caption label a tooltip naming its parameter,
 * taken from the API form's cache.
 */
#region using

using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.ComponentModel;
using System.Runtime.CompilerServices;

using RADrvWizardControls;

#endregion

namespace PF400StartupWizard
{

	/// <summary>
	/// Wizard page whose parameter controls carry their own parameter numbers; the page code
	/// supplies the port, the divider heights and the label tooltips.
	/// </summary>
	public class PF400_AnalogOut_Page : WizardPage
	{

		#region System Generated

		/// <summary>
		/// Backing fields for the designer-created controls; each is reached through the protected
		/// virtual property of the same name without the underscore, which InitializeComponent
		/// assigns.
		/// </summary>
		private Label _titleLabel;
		/// <summary>
		/// Bound to parameter 83 on the first output; its counterpart for the second output is
		/// _analog2outhiTextBox, bound to parameter 86.
		/// </summary>
		private ParameterTextBox _analogout1hiTextBox;
		/// <summary>
		/// Bound to parameter 82, shown as a drop-down list that hides reserved choices, with
		/// SelectedEnum starting at -1.
		/// </summary>
		private ParameterComboBox _analogout1selectComboBox;
		private Label _analogout1selectLabel;
		private Label _Label2;
		private GroupBox _GroupBox2;
		/// <summary>
		/// Bordered picture box used as a horizontal rule; OnLoad sets its height to 2.
		/// </summary>
		private PictureBox _line1;
		private Label _analog1outhiLabel;
		private Label _analog1outhiLabel2;
		private Label _Anlg1num;
		private Label _analogout1setpointLabel2;
		/// <summary>
		/// Bound to parameter 84.
		/// </summary>
		private ParameterTextBox _analogout1setpointTextBox;
		private Label _analogout1setpointLabel;
		private Label _analogout2setpointLabel2;
		/// <summary>
		/// Bound to parameter 87, the second output's counterpart of 84.
		/// </summary>
		private ParameterTextBox _analogout2setpointTextBox;
		private Label _analogout2setpointLabel;
		private PictureBox _PictureBox1;
		private Label _analog2outhiLabel2;
		private Label _Label5;
		private PictureBox _line2;
		private Label _Anlg2num;
		/// <summary>
		/// Bound to parameter 86.
		/// </summary>
		private ParameterTextBox _analog2outhiTextBox;
		/// <summary>
		/// Bound to parameter 85, configured like the first output's selector.
		/// </summary>
		private ParameterComboBox _analogout2selectComboBox;
		private Label _analog2outhiLabel;
		private Label _analogout2selectLabel;
		private GroupBox _GroupBox1;
		private PictureBox _PictureBox2;

		/// <summary>
		/// Designer constructor: the parameter controls keep the PortNumber 0 set by
		/// InitializeComponent.
		/// </summary>
		public PF400_AnalogOut_Page()
		{
			InitializeComponent();
		}


		public PF400_AnalogOut_Page(TreeWizardForm parent)
		{
			// InitializeComponent must run first, because the parameter controls are null until it
			// creates them and it sets each PortNumber to 0.
			InitializeComponent();
			// The parent must be a PF400StartupWizard or the cast throws InvalidCastException;
			// portNumber is also read by OnLoad, so the tooltip names come from the same port.
			portNumber = ((PF400StartupWizard)parent).m_Port;
			// All six parameter controls receive the same port.
			analogout1hiTextBox.PortNumber = portNumber;
			analogout1selectComboBox.PortNumber = portNumber;
			analogout1setpointTextBox.PortNumber = portNumber;
			analogout2setpointTextBox.PortNumber = portNumber;
			analog2outhiTextBox.PortNumber = portNumber;
			analogout2selectComboBox.PortNumber = portNumber;
		}

		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing) 
			{
				// InitializeComponent never assigns components, so this check keeps Dispose from
				// calling through null.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Base disposal runs whether or not disposing is true.
			base.Dispose(disposing);
		}

        /// <summary>
        /// The setter is marked Synchronized, so assigning the property locks on the page instance
        /// while the getter takes no lock; every control property below repeats this pattern.
        /// </summary>
        protected virtual Label titleLabel
        {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}

        protected virtual ParameterTextBox analogout1hiTextBox
        {
			get { return _analogout1hiTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1hiTextBox = value; }
		}

        protected virtual ParameterComboBox analogout1selectComboBox
        {
			get { return _analogout1selectComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1selectComboBox = value; }
		}

        protected virtual Label analogout1selectLabel
        {
			get { return _analogout1selectLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1selectLabel = value; }
		}

        protected virtual Label Label2
        {
			get { return _Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label2 = value; }
		}

        protected virtual GroupBox GroupBox2
        {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}

        protected virtual PictureBox line1
        {
			get { return _line1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _line1 = value; }
		}

        protected virtual Label analog1outhiLabel
        {
			get { return _analog1outhiLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1outhiLabel = value; }
		}

        protected virtual Label analog1outhiLabel2
        {
			get { return _analog1outhiLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog1outhiLabel2 = value; }
		}

        protected virtual Label Anlg1num
        {
			get { return _Anlg1num; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Anlg1num = value; }
		}

        protected virtual Label analogout1setpointLabel2
        {
			get { return _analogout1setpointLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1setpointLabel2 = value; }
		}

        protected virtual ParameterTextBox analogout1setpointTextBox
        {
			get { return _analogout1setpointTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1setpointTextBox = value; }
		}

        protected virtual Label analogout1setpointLabel
        {
			get { return _analogout1setpointLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout1setpointLabel = value; }
		}

        protected virtual Label analogout2setpointLabel2
        {
			get { return _analogout2setpointLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout2setpointLabel2 = value; }
		}

        protected virtual ParameterTextBox analogout2setpointTextBox
        {
			get { return _analogout2setpointTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout2setpointTextBox = value; }
		}

        protected virtual Label analogout2setpointLabel
        {
			get { return _analogout2setpointLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout2setpointLabel = value; }
		}

        protected virtual PictureBox PictureBox1
        {
			get { return _PictureBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _PictureBox1 = value; }
		}

        protected virtual Label analog2outhiLabel2
        {
			get { return _analog2outhiLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2outhiLabel2 = value; }
		}

        protected virtual Label Label5
        {
			get { return _Label5; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label5 = value; }
		}

        protected virtual PictureBox line2
        {
			get { return _line2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _line2 = value; }
		}

        protected virtual Label Anlg2num
        {
			get { return _Anlg2num; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Anlg2num = value; }
		}

        protected virtual ParameterTextBox analog2outhiTextBox
        {
			get { return _analog2outhiTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2outhiTextBox = value; }
		}

        protected virtual ParameterComboBox analogout2selectComboBox
        {
			get { return _analogout2selectComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout2selectComboBox = value; }
		}

        protected virtual Label analog2outhiLabel
        {
			get { return _analog2outhiLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analog2outhiLabel = value; }
		}

        protected virtual Label analogout2selectLabel
        {
			get { return _analogout2selectLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _analogout2selectLabel = value; }
		}

        protected virtual GroupBox GroupBox1
        {
			get { return _GroupBox1; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox1 = value; }
		}

        protected virtual PictureBox PictureBox2
        {
			get { return _PictureBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _PictureBox2 = value; }
		}

		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF400_AnalogOut_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.analogout1hiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogout1selectComboBox = new RADrvWizardControls.ParameterComboBox();
			this.analog1outhiLabel = new System.Windows.Forms.Label();
			this.analogout1selectLabel = new System.Windows.Forms.Label();
			this.Anlg1num = new System.Windows.Forms.Label();
			this.line1 = new System.Windows.Forms.PictureBox();
			this.Label2 = new System.Windows.Forms.Label();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.analog1outhiLabel2 = new System.Windows.Forms.Label();
			this.PictureBox2 = new System.Windows.Forms.PictureBox();
			this.analogout1setpointLabel2 = new System.Windows.Forms.Label();
			this.analogout1setpointTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogout1setpointLabel = new System.Windows.Forms.Label();
			this.analogout2setpointLabel2 = new System.Windows.Forms.Label();
			this.analogout2setpointTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogout2setpointLabel = new System.Windows.Forms.Label();
			this.PictureBox1 = new System.Windows.Forms.PictureBox();
			this.analog2outhiLabel2 = new System.Windows.Forms.Label();
			this.Label5 = new System.Windows.Forms.Label();
			this.line2 = new System.Windows.Forms.PictureBox();
			this.Anlg2num = new System.Windows.Forms.Label();
			this.analog2outhiTextBox = new RADrvWizardControls.ParameterTextBox();
			this.analogout2selectComboBox = new RADrvWizardControls.ParameterComboBox();
			this.analog2outhiLabel = new System.Windows.Forms.Label();
			this.analogout2selectLabel = new System.Windows.Forms.Label();
			this.GroupBox1 = new System.Windows.Forms.GroupBox();
			((System.ComponentModel.ISupportInitialize)this.line1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PictureBox2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.line2).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			this.titleLabel.AccessibleDescription = null;
			this.titleLabel.AccessibleName = null;
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// analogout1hiTextBox
			// 
			this.analogout1hiTextBox.AccessibleDescription = null;
			this.analogout1hiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogout1hiTextBox, "analogout1hiTextBox");
			this.analogout1hiTextBox.BackgroundImage = null;
			this.analogout1hiTextBox.Font = null;
			this.analogout1hiTextBox.KeepFocusWhenInvalid = false;
			this.analogout1hiTextBox.Name = "analogout1hiTextBox";
			this.analogout1hiTextBox.OverrideParameterBounds = false;
			this.analogout1hiTextBox.ParameterNumber = 83;
			this.analogout1hiTextBox.PortNumber = 0;
			this.analogout1hiTextBox.UserEngMaxValue = "0";
			this.analogout1hiTextBox.UserEngMinValue = "0";
			this.analogout1hiTextBox.UserInternalMaxValue = 0;
			this.analogout1hiTextBox.UserInternalMinValue = 0;
			// 
			// analogout1selectComboBox
			// 
			this.analogout1selectComboBox.AccessibleDescription = null;
			this.analogout1selectComboBox.AccessibleName = null;
			this.analogout1selectComboBox.AllowReserved = false;
			resources.ApplyResources(this.analogout1selectComboBox, "analogout1selectComboBox");
			this.analogout1selectComboBox.BackgroundImage = null;
			this.analogout1selectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.analogout1selectComboBox.Font = null;
			this.analogout1selectComboBox.HideReserved = true;
			this.analogout1selectComboBox.KeepFocusWhenInvalid = false;
			this.analogout1selectComboBox.Name = "analogout1selectComboBox";
			this.analogout1selectComboBox.ParameterNumber = 82;
			this.analogout1selectComboBox.PortNumber = 0;
			this.analogout1selectComboBox.SelectedEnum = -1;
			// 
			// analog1outhiLabel
			// 
			this.analog1outhiLabel.AccessibleDescription = null;
			this.analog1outhiLabel.AccessibleName = null;
			resources.ApplyResources(this.analog1outhiLabel, "analog1outhiLabel");
			this.analog1outhiLabel.Font = null;
			this.analog1outhiLabel.Name = "analog1outhiLabel";
			// 
			// analogout1selectLabel
			// 
			this.analogout1selectLabel.AccessibleDescription = null;
			this.analogout1selectLabel.AccessibleName = null;
			resources.ApplyResources(this.analogout1selectLabel, "analogout1selectLabel");
			this.analogout1selectLabel.Font = null;
			this.analogout1selectLabel.Name = "analogout1selectLabel";
			// 
			// Anlg1num
			// 
			this.Anlg1num.AccessibleDescription = null;
			this.Anlg1num.AccessibleName = null;
			resources.ApplyResources(this.Anlg1num, "Anlg1num");
			this.Anlg1num.Name = "Anlg1num";
			// 
			// line1
			// 
			this.line1.AccessibleDescription = null;
			this.line1.AccessibleName = null;
			resources.ApplyResources(this.line1, "line1");
			this.line1.BackgroundImage = null;
			this.line1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line1.Font = null;
			this.line1.ImageLocation = null;
			this.line1.Name = "line1";
			this.line1.TabStop = false;
			// 
			// Label2
			// 
			this.Label2.AccessibleDescription = null;
			this.Label2.AccessibleName = null;
			resources.ApplyResources(this.Label2, "Label2");
			this.Label2.Name = "Label2";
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
			// analog1outhiLabel2
			// 
			this.analog1outhiLabel2.AccessibleDescription = null;
			this.analog1outhiLabel2.AccessibleName = null;
			resources.ApplyResources(this.analog1outhiLabel2, "analog1outhiLabel2");
			this.analog1outhiLabel2.Font = null;
			this.analog1outhiLabel2.Name = "analog1outhiLabel2";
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
			// analogout1setpointLabel2
			// 
			this.analogout1setpointLabel2.AccessibleDescription = null;
			this.analogout1setpointLabel2.AccessibleName = null;
			resources.ApplyResources(this.analogout1setpointLabel2, "analogout1setpointLabel2");
			this.analogout1setpointLabel2.Font = null;
			this.analogout1setpointLabel2.Name = "analogout1setpointLabel2";
			// 
			// analogout1setpointTextBox
			// 
			this.analogout1setpointTextBox.AccessibleDescription = null;
			this.analogout1setpointTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogout1setpointTextBox, "analogout1setpointTextBox");
			this.analogout1setpointTextBox.BackgroundImage = null;
			this.analogout1setpointTextBox.Font = null;
			this.analogout1setpointTextBox.KeepFocusWhenInvalid = false;
			this.analogout1setpointTextBox.Name = "analogout1setpointTextBox";
			this.analogout1setpointTextBox.OverrideParameterBounds = false;
			this.analogout1setpointTextBox.ParameterNumber = 84;
			this.analogout1setpointTextBox.PortNumber = 0;
			this.analogout1setpointTextBox.UserEngMaxValue = "0";
			this.analogout1setpointTextBox.UserEngMinValue = "0";
			this.analogout1setpointTextBox.UserInternalMaxValue = 0;
			this.analogout1setpointTextBox.UserInternalMinValue = 0;
			// 
			// analogout1setpointLabel
			// 
			this.analogout1setpointLabel.AccessibleDescription = null;
			this.analogout1setpointLabel.AccessibleName = null;
			resources.ApplyResources(this.analogout1setpointLabel, "analogout1setpointLabel");
			this.analogout1setpointLabel.Font = null;
			this.analogout1setpointLabel.Name = "analogout1setpointLabel";
			// 
			// analogout2setpointLabel2
			// 
			this.analogout2setpointLabel2.AccessibleDescription = null;
			this.analogout2setpointLabel2.AccessibleName = null;
			resources.ApplyResources(this.analogout2setpointLabel2, "analogout2setpointLabel2");
			this.analogout2setpointLabel2.Font = null;
			this.analogout2setpointLabel2.Name = "analogout2setpointLabel2";
			// 
			// analogout2setpointTextBox
			// 
			this.analogout2setpointTextBox.AccessibleDescription = null;
			this.analogout2setpointTextBox.AccessibleName = null;
			resources.ApplyResources(this.analogout2setpointTextBox, "analogout2setpointTextBox");
			this.analogout2setpointTextBox.BackgroundImage = null;
			this.analogout2setpointTextBox.Font = null;
			this.analogout2setpointTextBox.KeepFocusWhenInvalid = false;
			this.analogout2setpointTextBox.Name = "analogout2setpointTextBox";
			this.analogout2setpointTextBox.OverrideParameterBounds = false;
			this.analogout2setpointTextBox.ParameterNumber = 87;
			this.analogout2setpointTextBox.PortNumber = 0;
			this.analogout2setpointTextBox.UserEngMaxValue = "0";
			this.analogout2setpointTextBox.UserEngMinValue = "0";
			this.analogout2setpointTextBox.UserInternalMaxValue = 0;
			this.analogout2setpointTextBox.UserInternalMinValue = 0;
			// 
			// analogout2setpointLabel
			// 
			this.analogout2setpointLabel.AccessibleDescription = null;
			this.analogout2setpointLabel.AccessibleName = null;
			resources.ApplyResources(this.analogout2setpointLabel, "analogout2setpointLabel");
			this.analogout2setpointLabel.Font = null;
			this.analogout2setpointLabel.Name = "analogout2setpointLabel";
			// 
			// PictureBox1
			// 
			this.PictureBox1.AccessibleDescription = null;
			this.PictureBox1.AccessibleName = null;
			resources.ApplyResources(this.PictureBox1, "PictureBox1");
			this.PictureBox1.BackgroundImage = null;
			this.PictureBox1.Font = null;
			this.PictureBox1.ImageLocation = null;
			this.PictureBox1.Name = "PictureBox1";
			this.PictureBox1.TabStop = false;
			// 
			// analog2outhiLabel2
			// 
			this.analog2outhiLabel2.AccessibleDescription = null;
			this.analog2outhiLabel2.AccessibleName = null;
			resources.ApplyResources(this.analog2outhiLabel2, "analog2outhiLabel2");
			this.analog2outhiLabel2.Font = null;
			this.analog2outhiLabel2.Name = "analog2outhiLabel2";
			// 
			// Label5
			// 
			this.Label5.AccessibleDescription = null;
			this.Label5.AccessibleName = null;
			resources.ApplyResources(this.Label5, "Label5");
			this.Label5.Name = "Label5";
			// 
			// line2
			// 
			this.line2.AccessibleDescription = null;
			this.line2.AccessibleName = null;
			resources.ApplyResources(this.line2, "line2");
			this.line2.BackgroundImage = null;
			this.line2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.line2.Font = null;
			this.line2.ImageLocation = null;
			this.line2.Name = "line2";
			this.line2.TabStop = false;
			// 
			// Anlg2num
			// 
			this.Anlg2num.AccessibleDescription = null;
			this.Anlg2num.AccessibleName = null;
			resources.ApplyResources(this.Anlg2num, "Anlg2num");
			this.Anlg2num.Name = "Anlg2num";
			// 
			// analog2outhiTextBox
			// 
			this.analog2outhiTextBox.AccessibleDescription = null;
			this.analog2outhiTextBox.AccessibleName = null;
			resources.ApplyResources(this.analog2outhiTextBox, "analog2outhiTextBox");
			this.analog2outhiTextBox.BackgroundImage = null;
			this.analog2outhiTextBox.Font = null;
			this.analog2outhiTextBox.KeepFocusWhenInvalid = false;
			this.analog2outhiTextBox.Name = "analog2outhiTextBox";
			this.analog2outhiTextBox.OverrideParameterBounds = false;
			this.analog2outhiTextBox.ParameterNumber = 86;
			this.analog2outhiTextBox.PortNumber = 0;
			this.analog2outhiTextBox.UserEngMaxValue = "0";
			this.analog2outhiTextBox.UserEngMinValue = "0";
			this.analog2outhiTextBox.UserInternalMaxValue = 0;
			this.analog2outhiTextBox.UserInternalMinValue = 0;
			// 
			// analogout2selectComboBox
			// 
			this.analogout2selectComboBox.AccessibleDescription = null;
			this.analogout2selectComboBox.AccessibleName = null;
			this.analogout2selectComboBox.AllowReserved = false;
			resources.ApplyResources(this.analogout2selectComboBox, "analogout2selectComboBox");
			this.analogout2selectComboBox.BackgroundImage = null;
			this.analogout2selectComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.analogout2selectComboBox.Font = null;
			this.analogout2selectComboBox.HideReserved = true;
			this.analogout2selectComboBox.KeepFocusWhenInvalid = false;
			this.analogout2selectComboBox.Name = "analogout2selectComboBox";
			this.analogout2selectComboBox.ParameterNumber = 85;
			this.analogout2selectComboBox.PortNumber = 0;
			this.analogout2selectComboBox.SelectedEnum = -1;
			// 
			// analog2outhiLabel
			// 
			this.analog2outhiLabel.AccessibleDescription = null;
			this.analog2outhiLabel.AccessibleName = null;
			resources.ApplyResources(this.analog2outhiLabel, "analog2outhiLabel");
			this.analog2outhiLabel.Font = null;
			this.analog2outhiLabel.Name = "analog2outhiLabel";
			// 
			// analogout2selectLabel
			// 
			this.analogout2selectLabel.AccessibleDescription = null;
			this.analogout2selectLabel.AccessibleName = null;
			resources.ApplyResources(this.analogout2selectLabel, "analogout2selectLabel");
			this.analogout2selectLabel.Font = null;
			this.analogout2selectLabel.Name = "analogout2selectLabel";
			// 
			// GroupBox1
			// 
			this.GroupBox1.AccessibleDescription = null;
			this.GroupBox1.AccessibleName = null;
			resources.ApplyResources(this.GroupBox1, "GroupBox1");
			this.GroupBox1.BackgroundImage = null;
			this.GroupBox1.Font = null;
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.TabStop = false;
			// 
			// PF400_AnalogOut_Page
			// 
			this.AccessibleDescription = null;
			this.AccessibleName = null;
			resources.ApplyResources(this, "$this");
			this.BackgroundImage = null;
			this.Controls.Add(this.analogout2setpointLabel2);
			this.Controls.Add(this.analogout2setpointTextBox);
			this.Controls.Add(this.analogout2setpointLabel);
			this.Controls.Add(this.PictureBox1);
			this.Controls.Add(this.analog2outhiLabel2);
			this.Controls.Add(this.Label5);
			this.Controls.Add(this.line2);
			this.Controls.Add(this.Anlg2num);
			this.Controls.Add(this.analog2outhiTextBox);
			this.Controls.Add(this.analogout2selectComboBox);
			this.Controls.Add(this.analog2outhiLabel);
			this.Controls.Add(this.analogout2selectLabel);
			this.Controls.Add(this.GroupBox1);
			this.Controls.Add(this.analogout1setpointLabel2);
			this.Controls.Add(this.analogout1setpointTextBox);
			this.Controls.Add(this.analogout1setpointLabel);
			this.Controls.Add(this.PictureBox2);
			this.Controls.Add(this.analog1outhiLabel2);
			this.Controls.Add(this.Label2);
			this.Controls.Add(this.line1);
			this.Controls.Add(this.Anlg1num);
			this.Controls.Add(this.analogout1hiTextBox);
			this.Controls.Add(this.analogout1selectComboBox);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.analog1outhiLabel);
			this.Controls.Add(this.analogout1selectLabel);
			this.Controls.Add(this.GroupBox2);
			this.Font = null;
			this.Name = "PF400_AnalogOut_Page";
			((System.ComponentModel.ISupportInitialize)this.line1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PictureBox2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.PictureBox1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.line2).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion



        #region User Added

        protected override void OnLoad(System.EventArgs e)
        {
            // Handle property setting and default value setting only when the control
            // is not in design mode.
            if (DesignMode)
            {
                // Design mode skips the runtime setup below but still calls base.OnLoad so the
                // Load event is raised.
                base.OnLoad(e);
                return;
            }

            // The pictures have a FixedSingle border, so at height 2 they draw as thin dividers
            // whatever height the resources gave them.
            line1.Height = 2;
            line2.Height = 2;
            // Clears Dirty before base.OnLoad runs, so the page starts unmodified after this
            // setup.
            Dirty = false;

            // Wizard must be a RADrvAPIForm, which supplies both the shared tooltip component and
            // the parameter cache.
            RADrvAPIForm apiForm = (RADrvAPIForm)Wizard;
            // Each tooltip is "[P" + number + " - " + cached parameter name + "]"; for parameter
            // 82 with cached name N the text is [P82 - N]. The caption labels, not the input
            // controls, carry the tooltips.
            apiForm.WizardToolTip.SetToolTip(analogout1selectLabel, "[P" + 82.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 82).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(analog1outhiLabel, "[P" + 83.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 83).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(analogout1setpointLabel, "[P" + 84.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 84).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(analogout2selectLabel, "[P" + 85.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 85).pi.strName + "]");
            apiForm.WizardToolTip.SetToolTip(analog2outhiLabel, "[P" + 86.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 86).pi.strName + "]");
            // Tooltips for 85–87 mirror those for 82–84, on the second output's labels.
            apiForm.WizardToolTip.SetToolTip(analogout2setpointLabel, "[P" + 87.ToString() + " - " + apiForm.GetCachedParameter(portNumber, 87).pi.strName + "]");

            // Called last, so Load handlers see the tooltips and the cleared Dirty flag.
            base.OnLoad(e);
        }

        #endregion

    }
}
