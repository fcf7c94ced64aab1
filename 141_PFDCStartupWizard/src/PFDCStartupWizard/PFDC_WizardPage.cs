/*
 * Provides the page base class, whose virtual GetCircuitBoardWiring lets pages add entries keyed
 * by CircuitBoardChanges. It also provides a parameter text box that drops its error mark while
 * read-only.
 */
using System.Collections.Generic;
using System;
using System.ComponentModel;
using System.Windows.Forms;

using ZenmeTro;
using RADrvWizardControls;



namespace PFDCStartupWizard
{
    public class PFDC_WizardPage : WizardPage
    {
        public enum CircuitBoardChanges 
        {
            DC_TachSwitch  = 100,
            DC_TachWires   = 200,
            EncoderSwitch  = 300,
            EncoderWires   = 400, 
            RatedFldCurr   = 500,
            /// <summary>
            /// The three analog input switch keys are consecutive, 600 to 602.
            /// </summary>
            AnalogIn1Switch = 600,
            AnalogIn2Switch = 601,
            AnalogIn3Switch = 602,
        }

        public virtual void GetCircuitBoardWiring(ref Dictionary<CircuitBoardChanges, string> Wirings)
        {
            // This method is meant to be overridden,
            // since this base version does nothing.
        }
    }



    public class PFDC_ParameterTextBox : ParameterTextBox
	{
		public PFDC_ParameterTextBox()
		{
		}

		protected override void OnReadOnlyChanged(EventArgs e)
		{
			base.OnReadOnlyChanged(e);
			// An empty string clears the error mark. Becoming editable re-runs validation so that
			// a bad value is flagged again.
			if (ReadOnly)
			{
				if (SDKForm != null)
				{
					SDKForm.WizardErrorProvider.SetError(this, "");
				}
			} 
			else
			{
				IsValid();
			}
		}

		public override bool IsLegal()
		{
			// A read-only box always counts as legal, whatever its value.
			if (ReadOnly)
			{
				if (SDKForm != null)
				{
					SDKForm.WizardErrorProvider.SetError(this, "");
				}
				return true;
			} 
			else
			{
				return base.IsLegal();
			}
		}
	}
}
