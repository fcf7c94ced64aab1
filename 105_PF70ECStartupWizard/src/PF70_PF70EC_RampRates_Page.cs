/*
 * Wizard page for editing speed limits, acceleration and deceleration ramp times, S-curve
 * percentage and reversing mode on a connected device, through the wizard form's parameter cache.
 * The designer binds five ParameterTextBox controls to port-0 parameters 146, 142, 140, 81 and 82,
 * and the base WizardPage handles them. OnLoad adjusts the reverse-speed field by family code,
 * sets tooltips and refreshes parameter 190. It then clamps min speed (and reverse speed on family
 * 50) against the cached P82 through ModifyMinMax. Parameter 190 is handled by this page itself:
 * the checkbox and combo map to internal value 2 when reversing is off, or to the combo index when
 * it is on, in IsPageLegal, ApplyChanges and GetPendingChanges alike. Two unbound text boxes show
 * the S-curve-adjusted "actual" ramp times and can be edited in either direction under the shared
 * Modify guard.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Microsoft.VisualBasic;
using RADrvWizardControls;
using ZenmeTro;

namespace PF70ECStartupWizard
{
	public class PF70_PF70EC_RampRates_Page : WizardPage
	{
		/// <summary>
		/// Re-entrancy guard shared by the four ramp-time TextChanged handlers; while it is false
		/// those handlers do nothing, which stops a handler's own Text assignment from bouncing
		/// back into its partner box.
		/// </summary>
		private bool Modify;
		
		public PF70_PF70EC_RampRates_Page()
		{
			// Set before InitializeComponent, so the ramp-time handlers are already live when the
			// designer code first hooks and fills the boxes.
			Modify = true;
			InitializeComponent();
		}
		
		//UserControl overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			if (disposing) {
				if (!(components == null)) {
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		
		//Required by the Windows Form Designer
		private System.ComponentModel.IContainer components;
		
		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.  
		//Do not modify it using the code editor.
		private Label _titleLabel;
		
		protected virtual Label titleLabel {
			get { return _titleLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _titleLabel = value; }
		}
		private Label _scurveLabel2;
		
		protected virtual Label scurveLabel2 {
			get { return _scurveLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _scurveLabel2 = value; }
		}
		private Label _acceltime1Label2;
		
		protected virtual Label acceltime1Label2 {
			get { return _acceltime1Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime1Label2 = value; }
		}
		private Label _deceltime1Label2;
		
		protected virtual Label deceltime1Label2 {
			get { return _deceltime1Label2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime1Label2 = value; }
		}
		private ParameterTextBox _scurveTextBox;
		
		/// <summary>
		/// The setter moves the TextChanged subscription from the old control to the new one (-=
		/// then +=). Reassigning the same control therefore leaves exactly one handler attached.
		/// ModifyMinMax depends on this when it writes a box back after passing it by ref.
		/// </summary>
		protected virtual ParameterTextBox scurveTextBox {
			get { return _scurveTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.scurveTextBox_TextChanged;
				if ((_scurveTextBox != null)) {
					_scurveTextBox.TextChanged -= eventHandler;
				}
				_scurveTextBox = value;
				if ((_scurveTextBox != null)) {
					_scurveTextBox.TextChanged += eventHandler;
				}
			}
		}
		private ParameterTextBox _deceltime1TextBox;
		
		protected virtual ParameterTextBox deceltime1TextBox {
			get { return _deceltime1TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.deceltime1TextBox_TextChanged;
				if ((_deceltime1TextBox != null)) {
					_deceltime1TextBox.TextChanged -= eventHandler;
				}
				_deceltime1TextBox = value;
				if ((_deceltime1TextBox != null)) {
					_deceltime1TextBox.TextChanged += eventHandler;
				}
			}
		}
		private ParameterTextBox _acceltime1TextBox;
		
		protected virtual ParameterTextBox acceltime1TextBox {
			get { return _acceltime1TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.acceltime1TextBox_TextChanged;
				if ((_acceltime1TextBox != null)) {
					_acceltime1TextBox.TextChanged -= eventHandler;
				}
				_acceltime1TextBox = value;
				if ((_acceltime1TextBox != null)) {
					_acceltime1TextBox.TextChanged += eventHandler;
				}
			}
		}
		private Label _scurveLabel;
		
		protected virtual Label scurveLabel {
			get { return _scurveLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _scurveLabel = value; }
		}
		private Label _minspeedLabel2;
		
		protected virtual Label minspeedLabel2 {
			get { return _minspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _minspeedLabel2 = value; }
		}
		private Label _maxspeedLabel2;
		
		protected virtual Label maxspeedLabel2 {
			get { return _maxspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _maxspeedLabel2 = value; }
		}
		private ParameterTextBox _minspeedTextBox;
		
		protected virtual ParameterTextBox minspeedTextBox {
			get { return _minspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				// Min and reverse speed boxes only clear their info text on change; their bounds
				// are managed by ModifyMinMax rather than by a dedicated handler.
				EventHandler eventHandler = this.UnsetInfoDueToTextChanged;
				if ((_minspeedTextBox != null)) {
					_minspeedTextBox.TextChanged -= eventHandler;
				}
				_minspeedTextBox = value;
				if ((_minspeedTextBox != null)) {
					_minspeedTextBox.TextChanged += eventHandler;
				}
			}
		}
		private ParameterTextBox _maxspeedTextBox;
		
		protected virtual ParameterTextBox maxspeedTextBox {
			get { return _maxspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.maxspeedTextBox_TextChanged;
				if ((_maxspeedTextBox != null)) {
					_maxspeedTextBox.TextChanged -= eventHandler;
				}
				_maxspeedTextBox = value;
				if ((_maxspeedTextBox != null)) {
					_maxspeedTextBox.TextChanged += eventHandler;
				}
			}
		}
		private Label _minspeedLabel;
		
		protected virtual Label minspeedLabel {
			get { return _minspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _minspeedLabel = value; }
		}
		private Label _maxspeedLabel;
		
		protected virtual Label maxspeedLabel {
			get { return _maxspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _maxspeedLabel = value; }
		}
		private Label _revspeedLabel2;
		
		protected virtual Label revspeedLabel2 {
			get { return _revspeedLabel2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.revspeedLabel2_Click;
				if ((_revspeedLabel2 != null)) {
					_revspeedLabel2.Click -= eventHandler;
				}
				_revspeedLabel2 = value;
				if ((_revspeedLabel2 != null)) {
					_revspeedLabel2.Click += eventHandler;
				}
			}
		}
		private Label _revspeedLabel;
		
		protected virtual Label revspeedLabel {
			get { return _revspeedLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _revspeedLabel = value; }
		}
		private ParameterTextBox _revspeedTextBox;
		
		protected virtual ParameterTextBox revspeedTextBox {
			get { return _revspeedTextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.UnsetInfoDueToTextChanged;
				if ((_revspeedTextBox != null)) {
					_revspeedTextBox.TextChanged -= eventHandler;
				}
				_revspeedTextBox = value;
				if ((_revspeedTextBox != null)) {
					_revspeedTextBox.TextChanged += eventHandler;
				}
			}
		}
		private ComboBox _directionmethodComboBox;
		
		protected virtual ComboBox directionmethodComboBox {
			get { return _directionmethodComboBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.directionmethodComboBox_SelectedIndexChanged;
				if ((_directionmethodComboBox != null)) {
					_directionmethodComboBox.SelectedIndexChanged -= eventHandler;
				}
				_directionmethodComboBox = value;
				if ((_directionmethodComboBox != null)) {
					_directionmethodComboBox.SelectedIndexChanged += eventHandler;
				}
			}
		}
		private Label _directionmethodLabel;
		
		protected virtual Label directionmethodLabel {
			get { return _directionmethodLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _directionmethodLabel = value; }
		}
		private PictureBox _rampPicture;
		
		protected virtual PictureBox rampPicture {
			get { return _rampPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _rampPicture = value; }
		}
		private PictureBox _srampPicture;
		
		protected virtual PictureBox srampPicture {
			get { return _srampPicture; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _srampPicture = value; }
		}
		private CheckBox _revoperationCheckBox;
		
		protected virtual CheckBox revoperationCheckBox {
			get { return _revoperationCheckBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.revoperationCheckBox_CheckedChanged;
				if ((_revoperationCheckBox != null)) {
					_revoperationCheckBox.CheckedChanged -= eventHandler;
				}
				_revoperationCheckBox = value;
				if ((_revoperationCheckBox != null)) {
					_revoperationCheckBox.CheckedChanged += eventHandler;
				}
			}
		}
		private GroupBox _GroupBox2;
		
		protected virtual GroupBox GroupBox2 {
			get { return _GroupBox2; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _GroupBox2 = value; }
		}
		private Label _Label3;
		
		protected virtual Label Label3 {
			get { return _Label3; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label3 = value; }
		}
		private Label _Label4;
		
		protected virtual Label Label4 {
			get { return _Label4; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _Label4 = value; }
		}
		private TextBox _acceltime2TextBox;
		
		protected virtual TextBox acceltime2TextBox {
			get { return _acceltime2TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.acceltime2TextBox_TextChanged;
				if ((_acceltime2TextBox != null)) {
					_acceltime2TextBox.TextChanged -= eventHandler;
				}
				_acceltime2TextBox = value;
				if ((_acceltime2TextBox != null)) {
					_acceltime2TextBox.TextChanged += eventHandler;
				}
			}
		}
		private TextBox _deceltime2TextBox;
		
		protected virtual TextBox deceltime2TextBox {
			get { return _deceltime2TextBox; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set {
				EventHandler eventHandler = this.deceltime2TextBox_TextChanged;
				if ((_deceltime2TextBox != null)) {
					_deceltime2TextBox.TextChanged -= eventHandler;
				}
				_deceltime2TextBox = value;
				if ((_deceltime2TextBox != null)) {
					_deceltime2TextBox.TextChanged += eventHandler;
				}
			}
		}
		private Label _deceltimeLabel;
		
		protected virtual Label deceltimeLabel {
			get { return _deceltimeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltimeLabel = value; }
		}
		private Label _acceltimeLabel;
		
		protected virtual Label acceltimeLabel {
			get { return _acceltimeLabel; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltimeLabel = value; }
		}
		private Label _acceltime1Label;
		
		protected virtual Label acceltime1Label {
			get { return _acceltime1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime1Label = value; }
		}
		private Label _acceltime2Label;
		
		protected virtual Label acceltime2Label {
			get { return _acceltime2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _acceltime2Label = value; }
		}
		private Label _deceltime2Label;
		
		protected virtual Label deceltime2Label {
			get { return _deceltime2Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime2Label = value; }
		}
		private Label _deceltime1Label;
		
		protected virtual Label deceltime1Label {
			get { return _deceltime1Label; }
			[MethodImpl(MethodImplOptions.Synchronized)]
			set { _deceltime1Label = value; }
		}
		/// <summary>
		/// Designer layout. Only the five ParameterTextBox controls with a nonzero ParameterNumber
		/// are bound to parameters. The reverse-speed box starts on parameter 0 and gets a real
		/// number only in OnLoad for family 50. acceltime2TextBox and deceltime2TextBox are plain
		/// TextBoxes whose values exist only through the ramp-time handlers.
		/// </summary>
		[System.Diagnostics.DebuggerStepThrough()]private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PF70_PF70EC_RampRates_Page));
			this.titleLabel = new System.Windows.Forms.Label();
			this.scurveLabel2 = new System.Windows.Forms.Label();
			this.acceltime1Label2 = new System.Windows.Forms.Label();
			this.deceltime1Label2 = new System.Windows.Forms.Label();
			this.scurveTextBox = new RADrvWizardControls.ParameterTextBox();
			this.deceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.acceltime1TextBox = new RADrvWizardControls.ParameterTextBox();
			this.scurveLabel = new System.Windows.Forms.Label();
			this.deceltimeLabel = new System.Windows.Forms.Label();
			this.acceltimeLabel = new System.Windows.Forms.Label();
			this.minspeedLabel2 = new System.Windows.Forms.Label();
			this.maxspeedLabel2 = new System.Windows.Forms.Label();
			this.minspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.maxspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.minspeedLabel = new System.Windows.Forms.Label();
			this.maxspeedLabel = new System.Windows.Forms.Label();
			this.revspeedLabel2 = new System.Windows.Forms.Label();
			this.revspeedLabel = new System.Windows.Forms.Label();
			this.revspeedTextBox = new RADrvWizardControls.ParameterTextBox();
			this.directionmethodComboBox = new System.Windows.Forms.ComboBox();
			this.directionmethodLabel = new System.Windows.Forms.Label();
			this.rampPicture = new System.Windows.Forms.PictureBox();
			this.srampPicture = new System.Windows.Forms.PictureBox();
			this.revoperationCheckBox = new System.Windows.Forms.CheckBox();
			this.GroupBox2 = new System.Windows.Forms.GroupBox();
			this.acceltime1Label = new System.Windows.Forms.Label();
			this.acceltime2Label = new System.Windows.Forms.Label();
			this.acceltime2TextBox = new System.Windows.Forms.TextBox();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.deceltime2TextBox = new System.Windows.Forms.TextBox();
			this.deceltime2Label = new System.Windows.Forms.Label();
			this.deceltime1Label = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize) this.rampPicture).BeginInit();
			((System.ComponentModel.ISupportInitialize) this.srampPicture).BeginInit();
			this.SuspendLayout();
			// 
			// titleLabel
			// 
			resources.ApplyResources(this.titleLabel, "titleLabel");
			this.titleLabel.Name = "titleLabel";
			// 
			// scurveLabel2
			// 
			resources.ApplyResources(this.scurveLabel2, "scurveLabel2");
			this.scurveLabel2.Name = "scurveLabel2";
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
			// scurveTextBox
			// 
			resources.ApplyResources(this.scurveTextBox, "scurveTextBox");
			this.scurveTextBox.KeepFocusWhenInvalid = false;
			this.scurveTextBox.Name = "scurveTextBox";
			this.scurveTextBox.OverrideParameterBounds = false;
			this.scurveTextBox.ParameterID = new ParameterID(0, 146, ParameterType.RealParameter);
			this.scurveTextBox.ParameterNumber = 146;
			this.scurveTextBox.PortNumber = 0;
			this.scurveTextBox.UserEngMaxValue = "0";
			this.scurveTextBox.UserEngMinValue = "0";
			this.scurveTextBox.UserInternalMaxValue = 0;
			this.scurveTextBox.UserInternalMinValue = 0;
			// 
			// deceltime1TextBox
			// 
			resources.ApplyResources(this.deceltime1TextBox, "deceltime1TextBox");
			this.deceltime1TextBox.KeepFocusWhenInvalid = false;
			this.deceltime1TextBox.Name = "deceltime1TextBox";
			this.deceltime1TextBox.OverrideParameterBounds = false;
			this.deceltime1TextBox.ParameterID = new ParameterID(0, 142, ParameterType.RealParameter);
			this.deceltime1TextBox.ParameterNumber = 142;
			this.deceltime1TextBox.PortNumber = 0;
			this.deceltime1TextBox.UserEngMaxValue = "0";
			this.deceltime1TextBox.UserEngMinValue = "0";
			this.deceltime1TextBox.UserInternalMaxValue = 0;
			this.deceltime1TextBox.UserInternalMinValue = 0;
			// 
			// acceltime1TextBox
			// 
			resources.ApplyResources(this.acceltime1TextBox, "acceltime1TextBox");
			this.acceltime1TextBox.KeepFocusWhenInvalid = false;
			this.acceltime1TextBox.Name = "acceltime1TextBox";
			this.acceltime1TextBox.OverrideParameterBounds = false;
			this.acceltime1TextBox.ParameterID = new ParameterID(0, 140, ParameterType.RealParameter);
			this.acceltime1TextBox.ParameterNumber = 140;
			this.acceltime1TextBox.PortNumber = 0;
			this.acceltime1TextBox.UserEngMaxValue = "0";
			this.acceltime1TextBox.UserEngMinValue = "0";
			this.acceltime1TextBox.UserInternalMaxValue = 0;
			this.acceltime1TextBox.UserInternalMinValue = 0;
			// 
			// scurveLabel
			// 
			resources.ApplyResources(this.scurveLabel, "scurveLabel");
			this.scurveLabel.Name = "scurveLabel";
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
			// minspeedLabel2
			// 
			resources.ApplyResources(this.minspeedLabel2, "minspeedLabel2");
			this.minspeedLabel2.Name = "minspeedLabel2";
			// 
			// maxspeedLabel2
			// 
			resources.ApplyResources(this.maxspeedLabel2, "maxspeedLabel2");
			this.maxspeedLabel2.Name = "maxspeedLabel2";
			// 
			// minspeedTextBox
			// 
			resources.ApplyResources(this.minspeedTextBox, "minspeedTextBox");
			this.minspeedTextBox.KeepFocusWhenInvalid = false;
			this.minspeedTextBox.Name = "minspeedTextBox";
			this.minspeedTextBox.OverrideParameterBounds = false;
			this.minspeedTextBox.ParameterID = new ParameterID(0, 81, ParameterType.RealParameter);
			this.minspeedTextBox.ParameterNumber = 81;
			this.minspeedTextBox.PortNumber = 0;
			this.minspeedTextBox.UserEngMaxValue = "0";
			this.minspeedTextBox.UserEngMinValue = "0";
			this.minspeedTextBox.UserInternalMaxValue = 0;
			this.minspeedTextBox.UserInternalMinValue = 0;
			// 
			// maxspeedTextBox
			// 
			resources.ApplyResources(this.maxspeedTextBox, "maxspeedTextBox");
			this.maxspeedTextBox.KeepFocusWhenInvalid = false;
			this.maxspeedTextBox.Name = "maxspeedTextBox";
			this.maxspeedTextBox.OverrideParameterBounds = false;
			this.maxspeedTextBox.ParameterID = new ParameterID(0, 82, ParameterType.RealParameter);
			this.maxspeedTextBox.ParameterNumber = 82;
			this.maxspeedTextBox.PortNumber = 0;
			this.maxspeedTextBox.UserEngMaxValue = "0";
			this.maxspeedTextBox.UserEngMinValue = "0";
			this.maxspeedTextBox.UserInternalMaxValue = 0;
			this.maxspeedTextBox.UserInternalMinValue = 0;
			// 
			// minspeedLabel
			// 
			resources.ApplyResources(this.minspeedLabel, "minspeedLabel");
			this.minspeedLabel.Name = "minspeedLabel";
			// 
			// maxspeedLabel
			// 
			resources.ApplyResources(this.maxspeedLabel, "maxspeedLabel");
			this.maxspeedLabel.ForeColor = System.Drawing.Color.MediumBlue;
			this.maxspeedLabel.Name = "maxspeedLabel";
			// 
			// revspeedLabel2
			// 
			resources.ApplyResources(this.revspeedLabel2, "revspeedLabel2");
			this.revspeedLabel2.Name = "revspeedLabel2";
			// 
			// revspeedLabel
			// 
			resources.ApplyResources(this.revspeedLabel, "revspeedLabel");
			this.revspeedLabel.Name = "revspeedLabel";
			// 
			// revspeedTextBox
			// 
			resources.ApplyResources(this.revspeedTextBox, "revspeedTextBox");
			this.revspeedTextBox.KeepFocusWhenInvalid = false;
			this.revspeedTextBox.Name = "revspeedTextBox";
			this.revspeedTextBox.OverrideParameterBounds = false;
			this.revspeedTextBox.ParameterID = new ParameterID(0, 0, ParameterType.RealParameter);
			this.revspeedTextBox.PortNumber = 0;
			this.revspeedTextBox.UserEngMaxValue = "0";
			this.revspeedTextBox.UserEngMinValue = "0";
			this.revspeedTextBox.UserInternalMaxValue = 0;
			this.revspeedTextBox.UserInternalMinValue = 0;
			// 
			// directionmethodComboBox
			// 
			resources.ApplyResources(this.directionmethodComboBox, "directionmethodComboBox");
			this.directionmethodComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.directionmethodComboBox.Items.AddRange(new object[] {
									resources.GetString("directionmethodComboBox.Items"),
									resources.GetString("directionmethodComboBox.Items1")});
			this.directionmethodComboBox.Name = "directionmethodComboBox";
			// 
			// directionmethodLabel
			// 
			resources.ApplyResources(this.directionmethodLabel, "directionmethodLabel");
			this.directionmethodLabel.Name = "directionmethodLabel";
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
			// 
			// GroupBox2
			// 
			resources.ApplyResources(this.GroupBox2, "GroupBox2");
			this.GroupBox2.Name = "GroupBox2";
			this.GroupBox2.TabStop = false;
			// 
			// acceltime1Label
			// 
			resources.ApplyResources(this.acceltime1Label, "acceltime1Label");
			this.acceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime1Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime1Label.Name = "acceltime1Label";
			// 
			// acceltime2Label
			// 
			resources.ApplyResources(this.acceltime2Label, "acceltime2Label");
			this.acceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.acceltime2Label.ForeColor = System.Drawing.Color.Green;
			this.acceltime2Label.Name = "acceltime2Label";
			// 
			// acceltime2TextBox
			// 
			resources.ApplyResources(this.acceltime2TextBox, "acceltime2TextBox");
			this.acceltime2TextBox.Name = "acceltime2TextBox";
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
			// deceltime2TextBox
			// 
			resources.ApplyResources(this.deceltime2TextBox, "deceltime2TextBox");
			this.deceltime2TextBox.Name = "deceltime2TextBox";
			// 
			// deceltime2Label
			// 
			resources.ApplyResources(this.deceltime2Label, "deceltime2Label");
			this.deceltime2Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime2Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime2Label.Name = "deceltime2Label";
			// 
			// deceltime1Label
			// 
			resources.ApplyResources(this.deceltime1Label, "deceltime1Label");
			this.deceltime1Label.BackColor = System.Drawing.Color.Transparent;
			this.deceltime1Label.ForeColor = System.Drawing.Color.Red;
			this.deceltime1Label.Name = "deceltime1Label";
			// 
			// PF70_PF70EC_RampRates_Page
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.maxspeedLabel2);
			this.Controls.Add(this.deceltime2Label);
			this.Controls.Add(this.deceltime1Label);
			this.Controls.Add(this.Label4);
			this.Controls.Add(this.deceltime2TextBox);
			this.Controls.Add(this.Label3);
			this.Controls.Add(this.acceltime2TextBox);
			this.Controls.Add(this.acceltime2Label);
			this.Controls.Add(this.acceltime1Label);
			this.Controls.Add(this.GroupBox2);
			this.Controls.Add(this.revoperationCheckBox);
			this.Controls.Add(this.scurveLabel2);
			this.Controls.Add(this.scurveTextBox);
			this.Controls.Add(this.scurveLabel);
			this.Controls.Add(this.directionmethodComboBox);
			this.Controls.Add(this.revspeedLabel2);
			this.Controls.Add(this.revspeedLabel);
			this.Controls.Add(this.revspeedTextBox);
			this.Controls.Add(this.directionmethodLabel);
			this.Controls.Add(this.minspeedLabel2);
			this.Controls.Add(this.minspeedTextBox);
			this.Controls.Add(this.maxspeedTextBox);
			this.Controls.Add(this.minspeedLabel);
			this.Controls.Add(this.maxspeedLabel);
			this.Controls.Add(this.acceltime1Label2);
			this.Controls.Add(this.deceltime1Label2);
			this.Controls.Add(this.deceltime1TextBox);
			this.Controls.Add(this.acceltime1TextBox);
			this.Controls.Add(this.deceltimeLabel);
			this.Controls.Add(this.acceltimeLabel);
			this.Controls.Add(this.titleLabel);
			this.Controls.Add(this.rampPicture);
			this.Controls.Add(this.srampPicture);
			this.Name = "PF70_PF70EC_RampRates_Page";
			((System.ComponentModel.ISupportInitialize) this.rampPicture).EndInit();
			((System.ComponentModel.ISupportInitialize) this.srampPicture).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		
		protected override void OnLoad(System.EventArgs e)
		{
			// In the designer there is no wizard or device to query, so everything after this
			// point would fail; only the base load runs.
			if ((DesignMode)) {
				base.OnLoad(e);
				return;
			}
			
			int Family_Code;
			
			// remove params not present in device
			DeviceAccessObj.GetFamilyCode(portNumber, out Family_Code);
			// Family 48 hides and disables the reverse-speed controls.
			// revoperationCheckBox_CheckedChanged later reads their Visible state, so they stay
			// disabled even when reversing is checked.
			if ((Family_Code == 48)) {
				// remove revspeed params
				revspeedTextBox.Visible = false;
				revspeedTextBox.Enabled = false;
				revspeedLabel.Visible = false;
				revspeedLabel2.Visible = false;
				
			} else if ((Family_Code == 50)) {
				// On family 50 the reverse-speed box is rebound to parameter 454 and
				// re-initialized. Its ParameterNumber then becomes nonzero, which is what lets
				// SetMinMax act on it in ModifyMinMax.
				revspeedTextBox.ParameterNumber = 454;
				revspeedTextBox.Initialize();
				revspeedTextBox.OverrideParameterBounds = true;
				// set tooltips here because they are different between PF70 and PF70EC
				((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(revspeedLabel, ("[P454 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 454).pi.strName) + "]"));
			}
			
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(maxspeedLabel, ("[P82 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(minspeedLabel, ("[P81 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 81).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime1Label, ("[P140 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 140).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime2Label, My.Resources.PF70_PF70EC_RampRates_Page2.ActualAccelTime);
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime1Label, ("[P142 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 142).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime2Label, My.Resources.PF70_PF70EC_RampRates_Page2.ActualDecelTime);
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(scurveLabel, ("[P146 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(revoperationCheckBox, ("[P190 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(directionmethodLabel, ("[P190 - " + Convert.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).pi.strName) + "]"));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(directionmethodComboBox, (My.Resources.PF70_PF70EC_RampRates_Page2.Param190 + Environment.NewLine + My.Resources.PF70_PF70EC_RampRates_Page2.ClickForChoices));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(acceltime2TextBox, System.String.Format(My.Resources.PF70_PF70EC_RampRates_Page2.LegalValues, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(deceltime2TextBox, System.String.Format(My.Resources.PF70_PF70EC_RampRates_Page2.LegalValues, System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator));
			
			// Clears Dirty after the setup above, before the page's own parameter 190 refresh and
			// min/max clamping run.
			Dirty = false;
			
			((RADrvAPIForm)Wizard).RefreshAndGetCachedParameter(portNumber, 190);
			
			// Set before ModifyMinMax assigns UserEngMaxValue and UserEngMinValue to this box.
			minspeedTextBox.OverrideParameterBounds = true;
			ModifyMinMax();
			
			base.OnLoad(e);
		}
		
		/// <summary>
		/// Returns false until the page has loaded. Otherwise it re-clamps the min/max bounds
		/// first, so the base check sees bounds that match the current P82. It then also requires
		/// the reversing setting to be a legal value for parameter 190.
		/// </summary>
		public override bool IsPageLegal()
		{			
			// nothing to do until page is loaded
			if (!WizardPageLoaded) {
				return false;
			}
			bool result = true;
			
			ModifyMinMax();
			result = base.IsPageLegal();
			int internalValue = 0;
			// The same mapping used by ApplyChanges and GetPendingChanges: unchecked means
			// internal value 2, checked means the combo index (0 or 1 for the two items added in
			// InitializeComponent).
			if (revoperationCheckBox.Checked)
				internalValue = directionmethodComboBox.SelectedIndex;
			else
				internalValue = 2;
			
			// A false result here overrides a true result from the base; a false result from the
			// base is never turned back to true.
			if (!((RADrvAPIForm)Wizard).IsParameterInternalValueLegal(internalValue, 190, portNumber))
				result = false;
			
			return result;
		}
		
		/// <summary>
		/// Before load it returns an empty WriteResult and writes nothing. After load the base
		/// writes the bound parameters first, and parameter 190 is written only if that produced no
		/// major errors.
		/// </summary>
		public override WriteResult ApplyChanges()
		{			
			if (!WizardPageLoaded)
				return (new WriteResult());
			WriteResult results = base.ApplyChanges();
			
			// check for major errors inside of ApplyChanges
			// if there are any we return without writing speed method
			if (results.HasMajorErrors)
				return results;
			
			int internalValue = 0;
			if (revoperationCheckBox.Checked)
				internalValue = directionmethodComboBox.SelectedIndex;
			else
				internalValue = 2;
			
			// The WriteResult from the parameter 190 write is combined with the base result, so
			// the caller sees both outcomes in one value.
			results = (results + Wizard.WriteInternalValueToParameter(internalValue, 190, portNumber, false));
			
			return results;
		}
		
		/// <summary>
		/// Base pending changes come first, followed by the entries for parameter 190 computed from
		/// the checkbox and combo.
		/// </summary>
		public override ArrayList GetPendingChanges()
		{			
			ArrayList pendingChanges = new ArrayList();
			
			pendingChanges.AddRange(base.GetPendingChanges());

			int internalValue = 0;
			if (revoperationCheckBox.Checked)
				internalValue = directionmethodComboBox.SelectedIndex;
			else
				internalValue = 2;
			string engValue = "";
			// Converts the internal value to the device's enum text for parameter 190, because
			// GetPendingChangesForParameter takes the engineering-form value.
			DeviceAccessObj.GetEnumText(portNumber, 190, internalValue, out engValue);
			pendingChanges.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(190, engValue, portNumber));
			
			return pendingChanges;
		}
		
		/// <summary>
		/// Loads the checkbox and combo from the cached parameter 190. It then recomputes both
		/// actual ramp times, since the base initialization has just refilled the set-time boxes.
		/// </summary>
		public override void InitializePageParameters()
		{
			base.InitializePageParameters();
			
			// get speed method parameter
			int speedMethod;
			speedMethod = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).InternalValue;
			
			// Internal value 2 means reversing is off. The combo is reset to index 0, so turning
			// reversing on later starts from the first choice.
			if (speedMethod == 2) { // reversing not enabled
				directionmethodComboBox.Enabled = false;
				directionmethodLabel.Enabled = false;
				revoperationCheckBox.Checked = false;
				directionmethodComboBox.SelectedIndex = 0;
				
			} else { // reversing enabled
				// continue as usual
				directionmethodComboBox.Enabled = true;
				directionmethodLabel.Enabled = true;
				// The combo has two items, so this assignment only succeeds for cached values 0 or
				// 1. Any other non-2 value would be out of range for SelectedIndex.
				directionmethodComboBox.SelectedIndex = speedMethod;
				revoperationCheckBox.Checked = true;
			}
			// Calls the handlers directly, with a null EventArgs, because setting the checkbox
			// does not touch the ramp-time text boxes.
			acceltime1TextBox_TextChanged(this, null);
			deceltime1TextBox_TextChanged(this, null);
		}
		
		// set the max and min of a textbox
		// use in modify minmax
		protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
		{
			
			// try changing the min and max without error checking affecting the input
			// SET NEW MAX
			if (myTextBox.ParameterNumber > 0) {
				if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax)) {
					// load a tooltip error about the changing value, then change the value
					((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, (
								string.Format(My.Resources.PF70_PF70EC_RampRates_Page2.NewMaxChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax)));
					myTextBox.Text = newMax;
					((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, (newMax));
				} else if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin)) {
					// load a tooltip error about the changing value, then change the value
					((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, (
								string.Format(My.Resources.PF70_PF70EC_RampRates_Page2.NewMinChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin)));
					myTextBox.Text = newMin;
					((RADrvAPIForm)Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, (newMin));
				}
				// SET NEW MAX
				myTextBox.UserEngMaxValue = newMax;
				// The new limits are always stored on the box, whether or not the value above had
				// to be clamped.
				myTextBox.UserEngMinValue = newMin;
			}
		}
		
		// modify min and max values of parameter 82 and 81 based on other parameter changes
		// this is only called from wizard
		public virtual void ModifyMinMax()
		{
			// Keeps the speed limits consistent with P82. Min speed is bounded to [0, P82], and on
			// family 50 reverse speed is bounded to [-P82, 0]. With P82 cached as "60", min speed
			// gets 0..60 and reverse speed gets -60..0.
			int Family_Code;
			// A property cannot be passed by ref, so each box is copied to a local and written
			// back afterwards. The property setter then re-hooks its handler once.
			ParameterTextBox textBox = minspeedTextBox;
			SetMinMax(ref textBox, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).piEng.strEngValue, "0");
			minspeedTextBox = textBox;
			// dangerous if P82 is messed up from wizard
			
			// set revspeed here
			DeviceAccessObj.GetFamilyCode(portNumber, out Family_Code);
			// Only family 50 has reverse speed bound to parameter 454 (see OnLoad), so only there
			// is it clamped.
			if ((Family_Code == 50)) {
				textBox = revspeedTextBox;
				SetMinMax(ref textBox, "0", (("-" + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).piEng.strEngValue)));
				revspeedTextBox = textBox;
			}
		}
		
		// unload infoprovider text with text is changed.
		// will only report help boxes, not errors
		private void UnsetInfoDueToTextChanged(object sender, System.EventArgs e)
		{
			((RADrvAPIForm)Wizard).WizardInfoProvider.SetError((Control) sender, "");
		}
		
		/// <summary>
		/// Runs only when the S-curve text is non-empty and valid. A value made up only of '0' and
		/// decimal-separator characters counts as zero: "0.00" shows the straight-ramp picture,
		/// while "0.5" shows the S-ramp picture.
		/// </summary>
		public virtual void scurveTextBox_TextChanged(System.Object sender, System.EventArgs e)
		{
			if ((scurveTextBox.Text != string.Empty & scurveTextBox.IsValid())) {
				bool curveIsZero = true;
				
				// if s curve value is not 0 then show picture
				// for all digits in textbox
				int loopTo = scurveTextBox.Text.Length - 1;
				// Any single character that is not '0' or the separator marks the curve as
				// nonzero; a minus sign or a digit like '5' both do.
				for (int i = 0; i <= loopTo; i++) {
					if (!(scurveTextBox.Text[i].ToString() == "0" | scurveTextBox.Text[i].ToString() == System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) {
						curveIsZero = false;
					}
				}
				
				// The two pictures are mutually exclusive, with exactly one visible after each
				// valid edit.
				if (curveIsZero) {
					srampPicture.Visible = false;
					rampPicture.Visible = true;
				} else {
					srampPicture.Visible = true;
					rampPicture.Visible = false;
				}
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).SetValue(scurveTextBox.Text);
			}
			// Runs after the cache update above so both actual times use the new S value. When the
			// text is invalid the cache is not updated and they are recomputed with the old value.
			acceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
			deceltime1TextBox_TextChanged(RuntimeHelpers.GetObjectValue(sender), e);
		}
		
		/// <summary>
		/// Rebuilds the enable states on every change. Reverse-speed controls follow the checkbox
		/// only while visible, so they stay off on family 48.
		/// </summary>
		public virtual void revoperationCheckBox_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			
			// don't enable directionmethod if revspeed isn't visible.
			directionmethodLabel.Enabled = revoperationCheckBox.Checked;
			directionmethodComboBox.Enabled = revoperationCheckBox.Checked;
			revspeedLabel.Enabled = (revoperationCheckBox.Checked && revspeedLabel.Visible);
			revspeedTextBox.Enabled = (revoperationCheckBox.Checked && revspeedTextBox.Visible);
			revspeedLabel2.Enabled = (revoperationCheckBox.Checked && revspeedLabel2.Visible);
			
			// Before the page is loaded only the enable states change; once loaded, the cache for
			// 190 is updated with the same mapping as ApplyChanges (2 when unchecked).
			if (WizardPageLoaded) {
				Dirty = true;
				if (!revoperationCheckBox.Checked) {
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).SetInternalValue(2);
				} else {
					// if set true, then use the user's selected setting
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).SetInternalValue(directionmethodComboBox.SelectedIndex);
				}
			}
		}
		
		public virtual void directionmethodComboBox_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Updates parameter 190 only after load. A selection made while unchecked is also
			// cached here, even though ApplyChanges would still write 2.
			if (WizardPageLoaded) {
				Dirty = true;
				((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 190).SetInternalValue(directionmethodComboBox.SelectedIndex);
			}
		}
		
		/// <summary>
		/// Computes the displayed actual acceleration time as set time × (1 + S/100), rounded to
		/// one decimal with Math.Round's default to-even rounding. Example: 5.0 with S = 20 gives 5
		/// × 1.2 × 10 = 60, which becomes "6" and then "6.0". An invalid set time clears the actual
		/// box.
		/// </summary>
		protected void acceltime1TextBox_TextChanged(object sender, System.EventArgs e)
		{
			double factor = -1;
			string fval;
			// The guard is dropped while acceltime2TextBox.Text is written, so
			// acceltime2TextBox_TextChanged does not run and rewrite the set time from the rounded
			// result.
			if (Modify) {
				Modify = false;
				if (acceltime1TextBox.IsValid()) {
					fval = this.acceltime1TextBox.Text;
					// The displayed value is only recomputed when the current text of the
					// ramp-time box parses as a number; factor itself is not used after the
					// parse.
					if (double.TryParse(fval, out factor)) {
						// The S-curve is read from the cache, which scurveTextBox_TextChanged
						// keeps current.
						double S_Curve = Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).piEng.strEngValue);
						// produces one significant figure
						int One_Sig_Fig = Convert.ToInt32(Math.Round((Convert.ToDouble(this.acceltime1TextBox.Text) * (1 + S_Curve / 100) ) * 10));
						
						// Rounding to tenths can shift a midpoint: 2.25 becomes 22.5 after ×10,
						// which rounds to even 22, giving 2.2.
						acceltime2TextBox.Text = (Convert.ToDouble(One_Sig_Fig) / 10).ToString();
						
						// double checks that there is a '.0' after value
						if (acceltime2TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0) {
							// Whole results such as "6" get the culture's separator and a zero
							// appended, so the box always shows one decimal place.
							acceltime2TextBox.Text = (acceltime2TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
						}
					}
				} else {
					acceltime2TextBox.Text = "";
				}
				// Restored after every path; with a false value here all four ramp-time handlers
				// would stay disabled.
				Modify = true;
			}
		}
		
		/// <summary>
		/// Mirror of the acceleration handler for the deceleration pair: actual time = set time ×
		/// (1 + S/100), to one decimal, cleared when the set time is invalid.
		/// </summary>
		protected void deceltime1TextBox_TextChanged(object sender, System.EventArgs e)
		{
			
			double factor = -1;
			string fval;
			if (Modify) {
				Modify = false;
				if (deceltime1TextBox.IsValid()) {
					fval = this.deceltime1TextBox.Text;
					if (double.TryParse(fval, out factor)) {
						double S_Curve = Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).piEng.strEngValue);
						int One_Sig_Fig = Convert.ToInt32(Math.Round((Convert.ToDouble(this.deceltime1TextBox.Text) * (1 + S_Curve / 100)) * 10));
						
						deceltime2TextBox.Text = (Convert.ToDouble(One_Sig_Fig) / 10).ToString();
						
						// double checks that there is a '.0' after value
						if (deceltime2TextBox.Text.IndexOf((System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator)) < 0) {
							deceltime2TextBox.Text = (deceltime2TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
						}
					}
				} else {
					deceltime2TextBox.Text = "";
				}
				Modify = true;
			}
		}
		
		
		/// <summary>
		/// Reverse direction: the user's actual time is divided by (1 + S/100) to set the real ramp
		/// time. Example: 6.0 with S = 20 gives 6 / 1.2 × 10 = 50, which becomes "5" and then
		/// "5.0".
		/// </summary>
		protected void acceltime2TextBox_TextChanged(object sender, System.EventArgs e)
		{
			
			if (Modify) {
				Modify = false;
				// Accepts only numeric text shorter than eight characters. Anything else,
				// including an empty box, clears the set-time box below.
				if (Information.IsNumeric(acceltime2TextBox.Text) & acceltime2TextBox.Text.Length < 8) {
					double S_Curve = Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).piEng.strEngValue);
					// produces two significant figures
					int Two_Sig_Fig = Convert.ToInt32(Math.Round((Convert.ToDouble(acceltime2TextBox.Text) / (1 + S_Curve / 100)) * 10));
					
					// if user enters the value of the s curved ramp time, set the main ramp time (which affects the machine)
					acceltime1TextBox.Text = (Convert.ToDouble(Two_Sig_Fig) / 10).ToString();
					
					// double checks that there is a '.0' after value
					if ((acceltime1TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)) {
						acceltime1TextBox.Text = (acceltime1TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
					}
				} else {
					// Clearing the bound set-time box is how a bad actual value reaches the base
					// validation.
					acceltime1TextBox.Text = "";
				}
				Modify = true;
			}
		}
		
		/// <summary>
		/// Mirror of acceltime2TextBox_TextChanged for deceleration, writing set time = actual time
		/// / (1 + S/100) into deceltime1TextBox.
		/// </summary>
		protected void deceltime2TextBox_TextChanged(object sender, System.EventArgs e)
		{

			if (Modify) {
				Modify = false;
				// Same input rule as acceleration: numeric and at most seven characters, or else
				// the set-time box is cleared.
				if (Information.IsNumeric(deceltime2TextBox.Text) & deceltime2TextBox.Text.Length < 8) {
					double S_Curve = Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 146).piEng.strEngValue);
					// produces one significant figures
					int Two_Sig_Fig = Convert.ToInt32(Math.Round((Convert.ToDouble(deceltime2TextBox.Text) / (1 + S_Curve /  100)) * 10));
					
					deceltime1TextBox.Text = (Convert.ToDouble(Two_Sig_Fig) / 10).ToString();
					
					// double checks that there is a '.0' after value
					if ((deceltime1TextBox.Text.IndexOf(System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator) < 0)) {
						deceltime1TextBox.Text = (deceltime1TextBox.Text + System.Globalization.NumberFormatInfo.CurrentInfo.NumberDecimalSeparator + "0");
					}
				} else {
					deceltime1TextBox.Text = "";
				}
				Modify = true;
			}
		}
		
		/// <summary>
		/// A change to max speed (P82) moves the upper bound of min speed and the lower bound of
		/// reverse speed. Validation and ModifyMinMax are therefore run here explicitly, then P82
		/// is compared with P55.
		/// </summary>
		private void maxspeedTextBox_TextChanged(object sender, System.EventArgs e)
		{
			// need to provide wizard functions explicitly because they don't happen automatically when the page is not loaded
			maxspeedTextBox.IsValid();
			((UserControl)maxspeedTextBox.WizardPage).ValidateChildren();
			ModifyMinMax();
			
			// The raw internal values are compared, while the message shows both engineering
			// values. An empty message clears any earlier info on the box.
			if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).pi.nValue > ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 55).pi.nValue) {
				// needs to happen after the checks in IsValidNumber because the new tooltip
				// will overwrite the old info if there is one.
				((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(maxspeedTextBox, (
							string.Format(My.Resources.PF70_PF70EC_RampRates_Page2.MaxSpeedOverMaxFreq, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).piEng.strEngValue, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 55).piEng.strEngValue)));
			} else {
				// set wizard info to blank if nothing is wrong.
				((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(maxspeedTextBox, "");
			}
		}
		
		private void revspeedLabel2_Click(System.Object sender, System.EventArgs e)
		{
		}
	}
}
