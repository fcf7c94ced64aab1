/*
 * Backs the relay output page, whose designer controls edit drive parameters 76, 77, 79 and 80 for
 * one relay and 81, 82, 84 and 85 for the other. The constructor takes the port number from the
 * parent form and gives it to all eight parameter controls. OnLoad, outside the designer, clears
 * the Dirty flag and fills label tooltips with parameter names read from the wizard's cache.
 * SetMinMax clamps a text box's cached value into new bounds, writes any clamped value to both the
 * box and the cache, then stores the new bounds on the box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using ZenmeTro;
using RADrvWizardControls;

namespace PF525StartupWizard
{
	#region "PF525_RelayOut_Page Class"
	//======================================================================
	//
	//   Configuration for relay output. Allows configuring the function 
	//   and the timings of the relays.
	//
	//   Date          Modification
	//   ---------     -------------------------------------------------------------
	//   APR 07        Parameter Help
	//----------------------------------------------------------------------

	public partial class PF525_RelayOut_Page : WizardPage
	{
		#region "Windows Form Designer generated code"
		/// <summary>
		/// The parent must be a RADrvAPIForm, or the cast throws. InitializeComponent has to run
		/// first so the controls exist before their port numbers are set.
		/// </summary>
		public PF525_RelayOut_Page(TreeWizardForm parent)
		{

			//This call is required by the Windows Form Designer.
			InitializeComponent();

			//Parent.
			portNumber = ((RADrvAPIForm)parent).PortNumber;

			//Port number for fields.
			this.cmbFunction.PortNumber = portNumber;
			// The designer leaves every control on port 0, so each one is moved to the parent's
			// port here so it reads and writes the right port.
			this.txtLevel.PortNumber = portNumber;
			this.txtOffTime.PortNumber = portNumber;
			this.txtOnTime.PortNumber = portNumber;

            // The second relay's controls (parameters 81, 82, 84, 85) get the same port as the
            // first relay's.
            this.cmbFunction2.PortNumber = portNumber;
            this.txtLevel2.PortNumber = portNumber;
            this.txtOffTime2.PortNumber = portNumber;
            this.txtOnTime2.PortNumber = portNumber;
		}
		#endregion

		protected override void OnLoad(EventArgs e)
		{

			// At design time there is no wizard to cast or query, so the cache lookups below are
			// skipped.
			if (DesignMode)
			{
				base.OnLoad(e);
				return;
			}

			// Reset dirty flag on load
			this.Dirty = false;

			// Set the help text for this page
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblFunction, "[P76 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 76).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblLevel, "[P77 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 77).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblOnTime, "[P79 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 79).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblOffTime, "[P80 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 80).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblFunction2, "[P81 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 81).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblLevel2, "[P82 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 82).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblOnTime2, "[P84 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 84).pi.strName + "]");
            ((RADrvAPIForm)this.Wizard).WizardToolTip.SetToolTip(lblOffTime2, "[P85 - " + ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, 85).pi.strName + "]");

            // base.OnLoad raises the Load event, so its handlers run only after the dirty reset
            // and the tooltips.
            base.OnLoad(e);
		}
        //----------------------------------------------------------------------

        #region "Overrides"
        //----------------------------------------------------------------------
        //
        // Sets the max/min values to match current values if ranges change.
        //
        //----------------------------------------------------------------------
        protected void SetMinMax(ref ParameterTextBox myTextBox, string newMax, string newMin)
        {
            // A parameter number of 0 or less leaves the box untouched, and that includes its
            // bounds.
            if (myTextBox.ParameterNumber > 0)
            {
                //THIS IS A CLEVER WAY OF MAKING SURE THAT THE EXISTING VALUE IS NEITHER 
                //LARGER THAN THE MAX NOR SMALLER THAN THE MIN!!! 
                if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) > Convert.ToDouble(newMax))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_RelayOut_Page2.NewMaxChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMax));
                    myTextBox.Text = newMax;
                    ((RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, (newMax));
                }
                else if (Convert.ToDouble(((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue) < Convert.ToDouble(newMin))
                {
                    ((RADrvAPIForm)Wizard).WizardInfoProvider.SetError(myTextBox, string.Format(global::PF525StartupWizard.My.Resources.PF525_RelayOut_Page2.NewMinChange, ((RADrvAPIForm)Wizard).GetCachedParameter(portNumber, myTextBox.ParameterNumber).piEng.strEngValue, newMin));
                    // Example: cached "-3" with newMin "0" gives -3 < 0, so "0" goes into the box
                    // and the cache.
                    myTextBox.Text = newMin;
                    ((RADrvAPIForm)this.Wizard).SetCachedParameter(portNumber, myTextBox.ParameterNumber, (newMin));
                }

				// The new bounds are set after any clamping, and they are also set when the value
				// was already in range.
				myTextBox.UserEngMaxValue = newMax;
                myTextBox.UserEngMinValue = newMin;
            }
        }
        #endregion

    }
    #endregion
}
