/*
 * A wizard page that shows motor parameters 31 through 37 of one drive port in parameter text
 * boxes, each placed inside a ParameterDescUnits container by InitializeComponent. The constructor
 * that takes a parent copies the parent form's port number into portNumber and into the seven
 * motor text boxes, so that OnLoad, the tooltips and MultInternaltoEng all read cached parameters
 * from that same port. Each control field is wrapped in a property whose setter is synchronized on
 * the instance. The overload-current and nameplate-volts setters also move a TextChanged handler
 * from the old control to the new one, and that handler clears the box's error message when its
 * text changes. OnLoad labels each field with its parameter number and name, hides the power field
 * when the cached parameter is marked hidden, and then clears Dirty.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using RADrvWizardControls;
using ZenmeTro;

namespace PF525StartupWizard{
	/// <summary>
	/// Page in the wizard for setting various motor data parameters.
	/// </summary>
	public partial class PF525_MotorData_Page:WizardPage{

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// portNumber is not assigned here, so every text box keeps the port 0 that
		/// InitializeComponent gives it.
		/// </summary>
		public PF525_MotorData_Page():
			base(){
			//This call is required by the Windows Form Designer.
			InitializeComponent();
		}
		
		/// <summary>
		/// InitializeComponent must run first, because the text boxes assigned below do not exist
		/// until it creates them.
		/// </summary>
		public PF525_MotorData_Page(TreeWizardForm parent):
			base(){
			//This call is required by the Windows Form Designer.
			InitializeComponent();
            // The port is stored before OnLoad runs, since OnLoad and MultInternaltoEng look up
            // cached parameters by portNumber.
            portNumber = parent.PortNumber;
            // Each motor text box is pointed at the parent's port. ParameterTextBox2 and
            // ParameterTextBox3 are not in this list, so they keep the port 0 set in
            // InitializeComponent.
            txtMotorOLCurrent.PortNumber = portNumber;
            txtMotorNPVolts.PortNumber = portNumber;
            txtMotorNPHertz.PortNumber = portNumber;
            txtMotorNPFLA.PortNumber = portNumber;
            txtMotorNPPoles.PortNumber = portNumber;
            txtMotorNPRPM.PortNumber = portNumber;
            txtMotorNPPower.PortNumber = portNumber;
		}

		#region Component Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing){
			// Managed resources are released only when disposing is true. components is checked
			// because it may be null.
			if (disposing){
				if (components != null){
					components.Dispose();
				}
			}
			// The base call runs in both cases, so the base class does its own cleanup, including
			// the page's child controls.
			base.Dispose(disposing);
		}
		#endregion

		/// <summary>
		/// InitializeComponent assigns this box through the setter, so the TextChanged wiring below
		/// happens while the control is being created.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox txtMotorOLCurrent
		{
			get
			{
				return _txtMotorOLCurrent;
			}
			// Synchronized makes the setter lock on the page instance, so two threads cannot swap
			// the control and its handler at the same time.
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				// A new delegate to the same method on the same instance compares equal to the one
				// attached earlier, so the same delegate can both unsubscribe and subscribe.
				EventHandler value_TextChanged = new EventHandler(UnsetInfoDueToTextChanged);
				RADrvWizardControls.ParameterTextBox temp_txtMotorOLCurrent = _txtMotorOLCurrent;
				if (temp_txtMotorOLCurrent != null) {
					Control oldControl = temp_txtMotorOLCurrent;
					// Detaching from the outgoing control stops it from clearing error messages
					// after it has been replaced.
					oldControl.TextChanged -= value_TextChanged;
				}
				_txtMotorOLCurrent = value;
				// The field is read again so the null check below applies to the value just
				// stored. Assigning null leaves no handler attached.
				temp_txtMotorOLCurrent = _txtMotorOLCurrent;
				if (temp_txtMotorOLCurrent != null) {
					Control newControl = temp_txtMotorOLCurrent;
					newControl.TextChanged += value_TextChanged;
				}
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorOLCurrent;

		/// <summary>
		/// Uses the same handler swapping as txtMotorOLCurrent, so an edit to the nameplate-volts
		/// box clears its error message.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPVolts
		{
			get
			{
				return _txtMotorNPVolts;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				EventHandler value_TextChanged = new EventHandler(UnsetInfoDueToTextChanged);
				RADrvWizardControls.ParameterTextBox temp_txtMotorNPVolts = _txtMotorNPVolts;
				if (temp_txtMotorNPVolts != null) {
					Control oldControl = temp_txtMotorNPVolts;
					oldControl.TextChanged -= value_TextChanged;
				}
				_txtMotorNPVolts = value;
				temp_txtMotorNPVolts = _txtMotorNPVolts;
				if (temp_txtMotorNPVolts != null) {
					Control newControl = temp_txtMotorNPVolts;
					newControl.TextChanged += value_TextChanged;
				}
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPVolts;

		/// <summary>
		/// This property and the remaining control properties only store the control, with no event
		/// wiring. Only the overload-current and nameplate-volts boxes clear their error message on
		/// a text change.
		/// </summary>
		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPHertz
		{
			get
			{
				return _txtMotorNPHertz;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_txtMotorNPHertz = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPHertz;

		protected virtual System.Windows.Forms.Label lblMotorOLCurrent
		{
			get
			{
				return _lblMotorOLCurrent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorOLCurrent = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorOLCurrent;

		protected virtual System.Windows.Forms.Label lblMotorNPVolts
		{
			get
			{
				return _lblMotorNPVolts;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPVolts = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPVolts;

		protected virtual System.Windows.Forms.Label lblMotorNPHertz
		{
			get
			{
				return _lblMotorNPHertz;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPHertz = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPHertz;

		protected virtual System.Windows.Forms.Label lblMotorNPFLA
		{
			get
			{
				return _lblMotorNPFLA;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPFLA = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPFLA;

		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPFLA
		{
			get
			{
				return _txtMotorNPFLA;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_txtMotorNPFLA = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPFLA;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorOLCurrent
		{
			get
			{
				return _pduMotorOLCurrent;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorOLCurrent = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorOLCurrent;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPVolts
		{
			get
			{
				return _pduMotorNPVolts;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPVolts = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPVolts;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPHertz
		{
			get
			{
				return _pduMotorNPHertz;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPHertz = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPHertz;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPFLA
		{
			get
			{
				return _pduMotorNPFLA;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPFLA = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPFLA;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPPoles
		{
			get
			{
				return _pduMotorNPPoles;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPPoles = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPPoles;

		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPPoles
		{
			get
			{
				return _txtMotorNPPoles;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_txtMotorNPPoles = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPPoles;

		protected virtual System.Windows.Forms.Label lblMotorNPPoles
		{
			get
			{
				return _lblMotorNPPoles;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPPoles = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPPoles;

		internal virtual RADrvWizardControls.ParameterDescUnits ParameterDescUnits6
		{
			get
			{
				return _ParameterDescUnits6;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_ParameterDescUnits6 = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _ParameterDescUnits6;

		protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox2
		{
			get
			{
				return _ParameterTextBox2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_ParameterTextBox2 = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox2;

		protected virtual System.Windows.Forms.Label Label2
		{
			get
			{
				return _Label2;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_Label2 = value;
			}
		}
		
		private System.Windows.Forms.Label _Label2;

		internal virtual RADrvWizardControls.ParameterDescUnits ParameterDescUnits7
		{
			get
			{
				return _ParameterDescUnits7;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_ParameterDescUnits7 = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _ParameterDescUnits7;

		protected virtual RADrvWizardControls.ParameterTextBox ParameterTextBox3
		{
			get
			{
				return _ParameterTextBox3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_ParameterTextBox3 = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _ParameterTextBox3;

		protected virtual System.Windows.Forms.Label Label3
		{
			get
			{
				return _Label3;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_Label3 = value;
			}
		}
		
		private System.Windows.Forms.Label _Label3;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPRPM
		{
			get
			{
				return _pduMotorNPRPM;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPRPM = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPRPM;

		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPRPM
		{
			get
			{
				return _txtMotorNPRPM;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_txtMotorNPRPM = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPRPM;

		protected virtual System.Windows.Forms.Label lblMotorNPRPM
		{
			get
			{
				return _lblMotorNPRPM;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPRPM = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPRPM;

		internal virtual RADrvWizardControls.ParameterDescUnits pduMotorNPPower
		{
			get
			{
				return _pduMotorNPPower;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_pduMotorNPPower = value;
			}
		}
		
		private RADrvWizardControls.ParameterDescUnits _pduMotorNPPower;

		protected virtual RADrvWizardControls.ParameterTextBox txtMotorNPPower
		{
			get
			{
				return _txtMotorNPPower;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_txtMotorNPPower = value;
			}
		}
		
		private RADrvWizardControls.ParameterTextBox _txtMotorNPPower;

		protected virtual System.Windows.Forms.Label lblMotorNPPower
		{
			get
			{
				return _lblMotorNPPower;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_lblMotorNPPower = value;
			}
		}
		
		private System.Windows.Forms.Label _lblMotorNPPower;

		protected virtual System.Windows.Forms.Label titleLabel
		{
			get
			{
				return _titleLabel;
			}
			[MethodImpl(MethodImplOptions.Synchronized)] 
			set
			{
				_titleLabel = value;
			}
		}
		
		private System.Windows.Forms.Label _titleLabel;

		//*************************************************************************
		//																			
		//	Handles the OnLoad event of the PF525_MotorData_Page					
		//	Calls the base class first and then sets the parameter tooltips 
		//	on the labels and hides the nameplate power field when the 
		//	parameter is hidden.		
		//																			
		//*************************************************************************
		protected override void OnLoad(System.EventArgs e){
		
			base.OnLoad(e);
   
			// Everything below queries the wizard's parameter cache, so it runs only at run time
			// and not while the page is open in the designer.
			if(!DesignMode){

				// Each tooltip is built as "[P31 - " followed by the cached name of parameter 31
				// on this page's port and a closing bracket. This ties each label to the parameter
				// its box edits.
				Wizard.WizardToolTip.SetToolTip(lblMotorNPVolts, "[P31 - " + Wizard.GetCachedParameter(portNumber, 31).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorNPHertz, "[P32 - " + Wizard.GetCachedParameter(portNumber, 32).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorOLCurrent, "[P33 - " + Wizard.GetCachedParameter(portNumber, 33).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorNPFLA, "[P34 - " + Wizard.GetCachedParameter(portNumber, 34).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorNPPoles, "[P35 - " + Wizard.GetCachedParameter(portNumber, 35).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorNPRPM, "[P36 - " + Wizard.GetCachedParameter(portNumber, 36).pi.strName + "]");
				Wizard.WizardToolTip.SetToolTip(lblMotorNPPower, "[P37 - " + Wizard.GetCachedParameter(portNumber, 37).pi.strName + "]");
				
				// Hide the nameplate power field if not relevant.
				if (Wizard.GetCachedParameter(txtMotorNPPower.ParameterID).DescriptorAttributes.bParameterHiddenType){
					// The hidden flag is read through the text box's ParameterID rather than
					// through portNumber. The container is disabled as well as hidden, which also
					// disables the text box inside it, and the matching label is hidden too.
					pduMotorNPPower.Enabled = false;
					pduMotorNPPower.Visible = false;
					lblMotorNPPower.Visible = false;
				}				
				// Dirty is cleared after the tooltips and hiding, so the page counts as unmodified
				// when it is first shown.
				Dirty = false;
			}
		}

		private void UnsetInfoDueToTextChanged(object sender, System.EventArgs e)
		{
			// The sender is the text box whose text changed. Setting its message to an empty
			// string replaces any earlier validation message shown for it.
			Wizard.WizardInfoProvider.SetError((Control)sender,"");
		}		

		/// <summary>
		/// Scales a cached internal value by MultFactor, then turns it into engineering-unit text
		/// through DeviceAccessObj.
		/// </summary>
		protected string MultInternaltoEng(int Parameter, double MultFactor)
		{
			string tempString="";

			// Math.Round sends halves to the nearest even number. For example, a cached value of 5
			// with MultFactor 0.5 gives 2.5, which becomes 2, while 7 gives 3.5, which becomes 4.
			// The checked cast throws OverflowException instead of wrapping when the product is
			// outside the int range.
			int mulIntValue = checked((int)(System.Math.Round( Wizard.GetCachedParameter(portNumber, Parameter).pi.nValue * MultFactor)));
			// The conversion uses the same port and parameter number that were read, so it applies
			// that parameter's own scaling to the multiplied value.
			DeviceAccessObj.ConvertParameterInternalValueToEngineer(portNumber,
				Parameter,
				mulIntValue,
				out tempString  );
			// tempString is an out argument, so the converter's result replaces the initial empty
			// string before it is returned.
			return tempString;

		}
	}
}
