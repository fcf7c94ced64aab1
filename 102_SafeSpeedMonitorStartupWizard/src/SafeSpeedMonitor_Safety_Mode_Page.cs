/*
 * Presents the safety mode as a device-position radio group, two stop-type radios and three option
 * check boxes, and keeps them in step with two cached wizard parameters: a safety mode number and
 * a cascade setting. On load the page reads both cached values, subscribes to their change events
 * and calls SetupForSafetyMode, which sets the controls from the numbers; GetSafetyMode does the
 * reverse and reads the controls back into a number from 0 to 10. User clicks reach the
 * CheckedChanged handlers, which adjust dependent controls, recompute the number and write any
 * difference into the cached parameters, marking the page dirty. ApplyChanges later writes both
 * cached values out through the wizard, and GetPendingChanges lists them; the InSetupForSafetyMode
 * flag keeps control updates made in code from feeding back into the parameters.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;
using Microsoft.VisualBasic;
using SafeSpeedMonitorStartupWizard.My.Resources;  
using System.Collections.Generic;
using Microsoft.VisualBasic.CompilerServices;

namespace SafeSpeedMonitorStartupWizard
{
	public partial class SafeSpeedMonitor_Safety_Mode_Page : WizardPage
	{
		
		
		/// <summary>
		/// Parameter numbers passed to every GetCachedParameter and WriteInternalValueToParameter
		/// call on this page and shown in the tooltips; both constructors set them before
		/// InitializeComponent.
		/// </summary>
		private int Param_SafetyMode;
		private int Param_CascadedConfig;
		/// <summary>
		/// Device position last applied to the controls; the Single, First, Middle and Last
		/// handlers write this value minus one into the cascade parameter, and loading adds one
		/// back.
		/// </summary>
		private DeviceMode CurrentDeviceMode;

		/// <summary>
		/// These integers are also what SetupForSafetyMode receives as its second argument, so
		/// there 1 means Single and 3 means Middle; a cascade parameter value of 0 loads as
		/// SingleDevice.
		/// </summary>
		public enum DeviceMode : int
		{
			DisableDevice = 0,
			SingleDevice = 1,
			FirstDevice = 2,
			MiddleDevice = 3,
			LastDevice = 4
		}

		/// <summary>
		/// Last safety mode number, in 0–10 whenever it comes from GetSafetyMode; SetSafetyLabel
		/// and the round-trip check in SetupForSafetyMode read it.
		/// </summary>
		private int CurrentSafetyMode;
		/// <summary>
		/// True while SetupForSafetyMode sets controls in code, so every CheckedChanged handler
		/// ignores those changes instead of writing them back to the parameters.
		/// </summary>
		private bool InSetupForSafetyMode;
		
		
		/// <summary>
		/// Parameterless constructor; unlike the one below it does not assign portNumber here.
		/// </summary>
		public SafeSpeedMonitor_Safety_Mode_Page():base()
		{
			CurrentDeviceMode = DeviceMode.DisableDevice;
			CurrentSafetyMode = 0;
			InSetupForSafetyMode = false;

			Param_SafetyMode = 21;
			Param_CascadedConfig = 20;
			InitializeComponent();
			
			// InitializeComponent applies resource values to these labels, so they are blanked
			// until a hover or a safety mode fills them.
			HoverDescription.Text = "";
			SafetyModeDescription.Text = "";

		}
		
		public SafeSpeedMonitor_Safety_Mode_Page(TreeWizardForm parent):base()
		{
			CurrentDeviceMode = DeviceMode.DisableDevice;
			CurrentSafetyMode = 0;
			InSetupForSafetyMode = false;

			Param_SafetyMode = 21;
			Param_CascadedConfig = 20;
			InitializeComponent();
			
			HoverDescription.Text = "";
			SafetyModeDescription.Text = "";
			// Port taken from the parent wizard form; every cached-parameter lookup on this page
			// passes it.
			portNumber = ((RADrvAPIForm)parent).PortNumber;

		}
		
		// This page is entered for the SafeSpeedMonitor product and provides
		// the Safety mode selection
		protected override void OnLoad(EventArgs e)
		{
			
   		 	// Everything below casts Wizard to RADrvAPIForm and reads cached parameters, so it is
   		 	// skipped in the designer.
   		 	if (DesignMode)
    		{
            	base.OnLoad(e);
        	    return;
    		}
			
			// Show the parameter behind each control in a tooltip.
			
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.RadioSelect_DisableDevice, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.RadioSelect_SingleDevice, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.RadioSelect_FirstDevice, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.StopType_SafeStop, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.StopType_SLS, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.SafetyFunctionsBox, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.SafetyOptionsBox, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.Safety_StatusOnly, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.Safety_DM, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.Safety_ESM, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.SafetyModeDescLabel, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.SafetyModeLabel, "["+Param_SafetyMode.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_SafetyMode).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.RadioSelect_MiddleDevice, "["+Param_CascadedConfig.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).pi.strName+"]");
			((RADrvAPIForm)Wizard).WizardToolTip.SetToolTip(this.RadioSelect_LastDevice, "["+Param_CascadedConfig.ToString()+ " - "+((RADrvAPIForm)this.Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).pi.strName+"]");
				
			
			
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventSafetyMode);
			((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).ParameterValueChangeEvent += new ParameterValueEventHandler(ChangeEventCascadedConfig);

			// Values are read after the change events are subscribed, so a later change from
			// elsewhere also reaches the controls.
			CurrentSafetyMode = ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue;
			// The cascade value is shifted up by one into DeviceMode, e.g. 0 becomes SingleDevice
			// and 3 becomes LastDevice; a value outside 0–3 gives a number with no enum name
			// rather than an exception, as checked only overflows at int.MaxValue.
			CurrentDeviceMode = (DeviceMode)checked(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue + 1);
			
			// Sets every control with the guard flag raised, so loading the page writes no
			// parameter.
			SetupForSafetyMode( CurrentSafetyMode, (int)CurrentDeviceMode);
			
			
			base.OnLoad(e);   
			
		}
			
		/// <summary>
		/// Returns an empty result when the page never loaded; otherwise writes the base page's
		/// objects, then the safety mode, then the cascade setting, stopping at the first major
		/// error.
		/// </summary>
		public override WriteResult ApplyChanges()
		{
			WriteResult myWriteResult;

			// Make sure the base class apply changes gets called, as this will
			// make sure the changes are written for all objects on the page.			   

			if (!WizardPageLoaded)
			    myWriteResult = new WriteResult();
            else{
				// A major error from the base write returns at once, so neither of this page's
				// parameters is written.
				WriteResult baseWriteResult = base.ApplyChanges();
				if (baseWriteResult.HasMajorErrors)
					return baseWriteResult;
			
				// The cached internal value goes through a string and back to long before writing;
				// each write's result is combined into baseWriteResult with +=, and HasMajorErrors
				// is tested on that combined value.
				string tempString = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue);
				baseWriteResult += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(tempString), Param_SafetyMode);            
				if (baseWriteResult.HasMajorErrors)
					myWriteResult = baseWriteResult;
				else{
					// Reached only when the safety mode write raised no major error.
					tempString = Conversions.ToString(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue);
					baseWriteResult += ((RADrvAPIForm)Wizard).WriteInternalValueToParameter(Conversions.ToLong(tempString), Param_CascadedConfig);             
					if (baseWriteResult.HasMajorErrors)
						myWriteResult = baseWriteResult;
                    else{
					    if (!baseWriteResult.HasAnyErrors)    // to allow to go to error warnings, only if there are no errors
							Dirty = false;
						// With minor errors the result is still returned, but Dirty stays true so
						// the page keeps counting as changed.
						myWriteResult = baseWriteResult;
                    }
                }
            }
			return myWriteResult;
		
		}
		
		public override ArrayList GetPendingChanges()
		{
			
			// Combines the base page's pending changes with the entries for both parameters, each
			// described by its cached engineering value string.
			ArrayList ChangesList = new ArrayList();
			
			ChangesList.AddRange(base.GetPendingChanges());
			ChangesList.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_SafetyMode, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).piEng.strEngValue));
			ChangesList.AddRange(((RADrvAPIForm)Wizard).GetPendingChangesForParameter(Param_CascadedConfig, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).piEng.strEngValue));
			
			return ChangesList;

		}
		
		/// <summary>
		/// Raised by the cached safety mode parameter; stores the new number and rebuilds the
		/// controls against the device mode already held.
		/// </summary>
		private void ChangeEventSafetyMode(object sender, ParameterValueEventArgs e)
		{
			
			// Set the controls to reflect the new value.
            
            CurrentSafetyMode = e.InternalValue;
            SetupForSafetyMode(e.InternalValue, (int)CurrentDeviceMode);

		}
		
		/// <summary>
		/// Raised by the cached cascade parameter; maps its value to DeviceMode by adding one, then
		/// rebuilds the controls with the unchanged safety mode number.
		/// </summary>
		private void ChangeEventCascadedConfig(object sender, ParameterValueEventArgs e)
		{
			
			// Set the controls to reflect the new value.
            
            CurrentDeviceMode = (DeviceMode)checked(e.InternalValue + 1);
            SetupForSafetyMode(CurrentSafetyMode, (int)CurrentDeviceMode);

		}
		
		/// <summary>
		/// Maps a safety mode number to control states; CascadedConfig is a DeviceMode value and
		/// only chooses between Single and First for modes 1–7, or Middle and Last for modes 8–10.
		/// For example mode 6 with CascadedConfig 2 checks First, SLS, ESM and DM, and leaves
		/// Status Only enabled but unchecked.
		/// </summary>
		private void SetupForSafetyMode(int SafetyMode, int CascadedConfig)
		{
		
			// Raised first so the Checked changes below do not trigger the handlers' parameter
			// writes.
			InSetupForSafetyMode = true;
			// Mode 0 clears and disables every option and checks DisableDevice; CurrentDeviceMode
			// itself is left as it was.
			if (SafetyMode == 0) {
				SafetyFunctionsBox.Enabled = false;
				StopType_SafeStop.Checked = false;
				StopType_SLS.Checked = false;
				Safety_StatusOnly.Checked = false;
				Safety_StatusOnly.Enabled = false;
				Safety_DM.Checked = false;
				Safety_DM.Enabled = false;
				Safety_ESM.Checked = false;
				Safety_ESM.Enabled = false;
				RadioSelect_DisableDevice.Checked = true;
				
			}
			else if (SafetyMode == 1 | SafetyMode == 2) {

				// Any value other than 1, including Middle or Last, selects First for these modes.
				if (CascadedConfig == 1)
					RadioSelect_SingleDevice.Checked = true;
				else
					RadioSelect_FirstDevice.Checked = true;

				SafetyFunctionsBox.Enabled = true;
				StopType_SafeStop.Checked = true;
				Safety_StatusOnly.Checked = false;
				Safety_StatusOnly.Enabled = false;
				Safety_ESM.Checked = false;
				Safety_ESM.Enabled = false;
								
				// Modes 1 and 2 differ only in DM: 2 checks it.
				if (SafetyMode == 1) {
					Safety_DM.Checked = false;
					Safety_DM.Enabled = true;
				}
				else {
					Safety_DM.Checked = true;
					Safety_DM.Enabled = true;
				}
				
			}
			else if (SafetyMode <= 7 & SafetyMode >= 3) {
				
				if (CascadedConfig == 1)
					RadioSelect_SingleDevice.Checked = true;
				else
					RadioSelect_FirstDevice.Checked = true;

				SafetyFunctionsBox.Enabled = true;
				StopType_SLS.Checked = true;

				// Mode 7 is SLS with Status Only, and DM and ESM are locked off.
				if (SafetyMode == 7) { 
					Safety_StatusOnly.Checked = true;
					Safety_StatusOnly.Enabled = true;
					Safety_ESM.Checked = false;
					Safety_ESM.Enabled = false;
					Safety_DM.Checked = false;
					Safety_DM.Enabled = false;
				}
				else {
					Safety_StatusOnly.Checked = false;
					Safety_StatusOnly.Enabled = true;

					// Modes 3–6 add ESM as 2 and DM as 1 on top of 3, so 3 has neither, 4 has DM,
					// 5 has ESM and 6 has both.
					if (SafetyMode <= 4) {
						Safety_ESM.Checked = false;
						Safety_ESM.Enabled = true;

						if (SafetyMode == 3) {
							Safety_DM.Checked = false;
							Safety_DM.Enabled = true;
						}
						else {
							Safety_DM.Checked = true;
							Safety_DM.Enabled = true;
						}
					}
					else {
						Safety_ESM.Checked = true;
						Safety_ESM.Enabled = true;
						
						if (SafetyMode == 5) {
							Safety_DM.Checked = false;
							Safety_DM.Enabled = true;
						}
						else {
							Safety_DM.Checked = true;
							Safety_DM.Enabled = true;
						}
					}
				}
				

			}
			else if (SafetyMode <= 10 & SafetyMode >= 8) {
				
				// Modes 8–10 pick Middle only when the device mode is 3; any other value, Single
				// or First included, becomes Last, and CurrentDeviceMode is rewritten to match the
				// checked radio.
				if (CascadedConfig == 3) {
					CurrentDeviceMode = DeviceMode.MiddleDevice;
					RadioSelect_MiddleDevice.Checked = true;
				}
				else {
					CurrentDeviceMode = DeviceMode.LastDevice;
					RadioSelect_LastDevice.Checked = true;
				}
					

				// DM and ESM are never available in Middle or Last position.
				Safety_DM.Checked = false;
				Safety_DM.Enabled = false;
				Safety_ESM.Checked = false;
				Safety_ESM.Enabled = false;

				// 8 is Safe Stop, 9 is SLS, 10 is SLS with Status Only.
				if (SafetyMode == 8) {
					SafetyFunctionsBox.Enabled = true;
					StopType_SafeStop.Checked = true;
					Safety_StatusOnly.Checked = false;
					Safety_StatusOnly.Enabled = false;
				}
				else if (SafetyMode == 9) {
					SafetyFunctionsBox.Enabled = true;
					StopType_SLS.Checked = true;
					Safety_StatusOnly.Checked = false;
					Safety_StatusOnly.Enabled = true;
				}
				else {
					SafetyFunctionsBox.Enabled = true;
					StopType_SLS.Checked = true;
					Safety_StatusOnly.Checked = true;
					Safety_StatusOnly.Enabled = true;
				}

			}
			else { // Some unexpected safety mode, set to disabled, out of safety mode.
				
				// Values outside 0–10 clear every option but check no device radio, so the
				// previously selected device radio stays checked.
				CurrentDeviceMode = DeviceMode.DisableDevice;
				SafetyFunctionsBox.Enabled = false;
				StopType_SafeStop.Checked = false;
				StopType_SLS.Checked = false;
				Safety_StatusOnly.Checked = false;
				Safety_StatusOnly.Enabled = false;
				Safety_DM.Checked = false;
				Safety_DM.Enabled = false;
				Safety_ESM.Checked = false;
				Safety_ESM.Enabled = false;
			}
				
			// The label shows CurrentSafetyMode, not the SafetyMode argument; each caller either
			// passes CurrentSafetyMode or has just set it to the argument.
			SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));

			// Reading the controls back must give the same number; GetSafetyMode only returns
			// 0–10, so any mode outside that range always shows this message.
			if (CurrentSafetyMode != GetSafetyMode())
				MessageBox.Show("Error generating safety mode");
		
			// Lowered only after the round-trip check, so the handlers stay muted through the
			// whole rebuild.
			InSetupForSafetyMode = false;
		
		}
		
		/// <summary>
		/// Inverse of SetupForSafetyMode: encodes the control states as 0–10. Any state where
		/// neither Disable, First nor Single is checked falls to the last branch: Safe Stop gives
		/// 8, otherwise Status Only decides between 9 and 10.
		/// </summary>
		private int GetSafetyMode()
		{
			if (RadioSelect_DisableDevice.Checked)
				return 0;
		    else if (RadioSelect_FirstDevice.Checked | RadioSelect_SingleDevice.Checked){
				if (StopType_SafeStop.Checked){
					if (!Safety_DM.Checked)
						return 1;
					else
						return 2;
				}
				else{
					// Status Only takes precedence over DM and ESM, giving 7 whatever their state.
					if (Safety_StatusOnly.Checked)
						return 7;
					else if (! Safety_DM.Checked){
						// E.g. SLS with DM off and ESM on returns 5.
						if (! Safety_ESM.Checked)
							return 3;
						else
							return 5;
					}
					else {
						if (! Safety_ESM.Checked)
							return 4;
						else
							return 6;
					}
				}
			}
			else if (StopType_SafeStop.Checked)
				return 8;
			else if (! Safety_StatusOnly.Checked)
				return 9;
			else
				return 10;
		
		}

		/// <summary>
		/// Brings the stop-type radios and option check boxes into a valid state for the newly
		/// chosen device mode, keeping existing choices where they remain allowed. Checked changes
		/// made here are not muted by InSetupForSafetyMode, so they raise
		/// SafetyOptions_CheckedChanged, which may write intermediate safety modes before the
		/// calling handler recomputes the final one.
		/// </summary>
		private void SetStateAfterDeviceModeSelect()
		{
		switch (this.CurrentDeviceMode)
			{
				// This is safety disabled option
				case DeviceMode.DisableDevice:
					// Clearing every option lets GetSafetyMode return 0 right after.
					this.SafetyFunctionsBox.Enabled = false;
					this.StopType_SafeStop.Checked = false;
					this.StopType_SLS.Checked = false;
					this.Safety_StatusOnly.Checked = false;
					this.Safety_StatusOnly.Enabled = false;
					this.Safety_DM.Checked = false;
					this.Safety_DM.Enabled = false;
					this.Safety_ESM.Checked = false;
					this.Safety_ESM.Enabled = false;
					break;
				// Single or First options
				case DeviceMode.SingleDevice:
				case DeviceMode.FirstDevice:
					// Coming from Disable the functions box is off; enabling it defaults to Safe
					// Stop, while an already enabled box keeps the chosen stop type.
					if (! this.SafetyFunctionsBox.Enabled)
					{
						this.SafetyFunctionsBox.Enabled = true;
						this.StopType_SafeStop.Checked = true;
					}

					// With Safe Stop only DM is allowed; DM keeps its checked state if it was
					// already enabled.
					if (! this.StopType_SLS.Checked)
					{
						this.Safety_StatusOnly.Checked = false;
						this.Safety_StatusOnly.Enabled = false;
						this.Safety_ESM.Checked = false;
						this.Safety_ESM.Enabled = false;

						if (! this.Safety_DM.Enabled)
						{
							this.Safety_DM.Checked = false;
							this.Safety_DM.Enabled = true;
						}
					}
						
					else 
					{
						// Under SLS, Status Only becomes available unchecked if it was locked;
						// when it is checked, DM and ESM are locked off as in mode 7.
						if (! this.Safety_StatusOnly.Enabled)
						{
							this.Safety_StatusOnly.Checked = false;
							this.Safety_StatusOnly.Enabled = true;
						}

						if (! this.Safety_StatusOnly.Checked)
						{
							if (! this.Safety_DM.Enabled)
							{
								this.Safety_DM.Checked = false;
								this.Safety_DM.Enabled = true;	
							}

							if (! this.Safety_ESM.Enabled)
							{
								this.Safety_ESM.Checked = false;
								this.Safety_ESM.Enabled = true;	
							}

						}
						else
						{
							this.Safety_DM.Checked = false;
							this.Safety_DM.Enabled = false;
							this.Safety_ESM.Checked = false;
							this.Safety_ESM.Enabled = false;
						}
					}
					break;
				// Middle or Last options
				default:
					// Middle and Last never allow DM or ESM, and Status Only is offered only with
					// SLS.
					if (! this.SafetyFunctionsBox.Enabled)
					{
						this.SafetyFunctionsBox.Enabled = true;
						this.StopType_SafeStop.Checked = true;
					}				
					this.Safety_DM.Checked = false;
					this.Safety_DM.Enabled = false;
					this.Safety_ESM.Checked = false;
					this.Safety_ESM.Enabled = false;

					if (! this.StopType_SLS.Checked)
					{
						this.Safety_StatusOnly.Checked = false;
						this.Safety_StatusOnly.Enabled = false;
					}
					else if (! this.Safety_StatusOnly.Enabled)
					{
						this.Safety_StatusOnly.Checked = false;
						this.Safety_StatusOnly.Enabled = true;
					}
					break;
		}
				
		}
		
		/// <summary>
		/// A radio's CheckedChanged fires for the button losing its check too; the Checked test
		/// lets only the newly selected one act. Each device handler adjusts the options,
		/// recomputes the number, updates the label, then writes each cached parameter that differs
		/// and marks the page dirty.
		/// </summary>
		private void RadioSelect_DisableDevice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (!InSetupForSafetyMode & RadioSelect_DisableDevice.Checked)
			{
				CurrentDeviceMode = DeviceMode.DisableDevice;
				SetStateAfterDeviceModeSelect();
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
					
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}		

				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue != ((int)CurrentDeviceMode))
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).SetInternalValue((int)CurrentDeviceMode);
					Dirty = true;
				}
			}
		}
		
		private void RadioSelect_SingleDevice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (!InSetupForSafetyMode & RadioSelect_SingleDevice.Checked)
			{
				CurrentDeviceMode = DeviceMode.SingleDevice;
				SetStateAfterDeviceModeSelect();
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
					
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}		

				// The cascade parameter stores the DeviceMode value minus one: Single 1 becomes 0.
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue != (int)(checked(CurrentDeviceMode - 1)))
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).SetInternalValue((int)(checked(CurrentDeviceMode - 1)));
					Dirty = true;
				}
			}
		}
		
		private void RadioSelect_FirstDevice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (!InSetupForSafetyMode & RadioSelect_FirstDevice.Checked)
			{
				CurrentDeviceMode = DeviceMode.FirstDevice;
				SetStateAfterDeviceModeSelect();
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
					
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}		

				// First 2 is stored as 1.
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue != (int)(checked(CurrentDeviceMode - 1)))
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).SetInternalValue((int)(checked(CurrentDeviceMode - 1)));
					Dirty = true;
				}
			}
		}
		
		private void RadioSelect_MiddleDevice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (!InSetupForSafetyMode & RadioSelect_MiddleDevice.Checked)
			{
				CurrentDeviceMode = DeviceMode.MiddleDevice;
				SetStateAfterDeviceModeSelect();
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
					
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}		

				// Middle 3 is stored as 2.
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue != (int)(checked(CurrentDeviceMode - 1)))
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).SetInternalValue((int)(checked(CurrentDeviceMode - 1)));
					Dirty = true;
				}
			}
		}
		
		private void RadioSelect_LastDevice_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			if (!InSetupForSafetyMode & RadioSelect_LastDevice.Checked)
			{
				CurrentDeviceMode = DeviceMode.LastDevice;
				SetStateAfterDeviceModeSelect();
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
					
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}		

				// Last 4 is stored as 3.
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).InternalValue != (int)(checked(CurrentDeviceMode - 1)))
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_CascadedConfig).SetInternalValue((int)(checked(CurrentDeviceMode - 1)));
					Dirty = true;
				}
			}
		}
		
		/// <summary>
		/// Shared by both stop-type radios and all three check boxes; a stop-type switch raises it
		/// twice, and a parameter write happens only when the computed number differs from the
		/// cached value.
		/// </summary>
		private void SafetyOptions_CheckedChanged(System.Object sender, System.EventArgs e)
		{
			
			if (!InSetupForSafetyMode)
			{
				CurrentSafetyMode = GetSafetyMode();
				SetSafetyLabel(Conversions.ToString(CurrentSafetyMode));
				if (((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).InternalValue != CurrentSafetyMode)
				{
					((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, Param_SafetyMode).SetInternalValue(CurrentSafetyMode);
					Dirty = true;
				}
			}
           
		}

		/// <summary>
		/// Shows the number and picks its description from the resource strings; a string outside
		/// "0" to "10" leaves the previous description in place.
		/// </summary>
		private void SetSafetyLabel(string SafetyMode)
		{
			SafetyModeLabel.Text = SafetyMode.ToString();

			switch (SafetyMode)
			{
				case "0":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode0;
					break;
				case "1":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode1;
					break;
				case "2":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode2;
					break;
				case "3":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode3;
					break;
				case "4":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode4;
					break;
				case "5":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode5;
					break;
				case "6":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode6;
					break;
				case "7":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode7;
					break;
				case "8":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode8;
					break;
				case "9":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode9;
					break;
				case "10":
					SafetyModeDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyMode10;
					break;
				default:
					break;
			}
					
		}

		/// <summary>
		/// Hover handlers put a resource description into HoverDescription while the pointer is
		/// over a control, and the matching leave handler blanks it.
		/// </summary>
		private void RadioSelect_DisableDevice_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.DeviceMode_Disable;
		}
		
		private void RadioSelect_DisableDevice_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void RadioSelect_FirstDevice_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.DeviceMode_First;
		}
		
		private void RadioSelect_FirstDevice_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void RadioSelect_LastDevice_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.DeviceMode_Last;
		}
		
		private void RadioSelect_LastDevice_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void RadioSelect_MiddleDevice_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.DeviceMode_Middle;
		}
		
		private void RadioSelect_MiddleDevice_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void RadioSelect_SingleDevice_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.DeviceMode_Single;
		}
		
		private void RadioSelect_SingleDevice_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void StopType_SafeStop_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.StopType_SafeStop;
		}
		
		private void StopType_SafeStop_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void StopType_SLS_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.StopType_SLS;
		}
		
		private void StopType_SLS_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}


		private void Safety_StatusOnly_MouseEnter(System.Object sender, System.EventArgs e)
		{
			// Status Only has one text for Middle or Last and another for every other device mode,
			// chosen from CurrentDeviceMode at hover time.
			if ((this.CurrentDeviceMode == DeviceMode.MiddleDevice) || (this.CurrentDeviceMode == DeviceMode.LastDevice))
				HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyFunction_StatusOnly_Slave;
			else
				HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyFunction_StatusOnly_SLS;
			
		}
		
		private void Safety_StatusOnly_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}

		private void Safety_DM_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyFunction_DM;
		}
		
		private void Safety_DM_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
		private void Safety_ESM_MouseEnter(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = SafeSpeedMonitor_Safety_Mode_Page_Page2.SafetyFunction_ESM;
		}
		
		private void Safety_ESM_MouseLeave(System.Object sender, System.EventArgs e)
		{
			HoverDescription.Text = "";
		}
		
	}
	  
}
