/*
 * Declares protected delegate types for this wizard page: two parameterless ones returning an int
 * and an object, and one taking a Label and a string.
 */
using System;
using System.Windows.Forms;
using RADrvWizardControls;
using Microsoft.VisualBasic;

namespace PF70ECStartupWizard
{
    public partial class PF70_PF70EC_SpeedTorqueControl_Page : RADrvWizardControls.WizardPage
    {
        #region Helper Delegates
        protected delegate int GetSpeedControlComboBox_SelIndex_Del();
        protected delegate object GetSpeedControlComboBox_SelItem_Del();

        /// <summary>
        /// Both parameters are passed by ref, so any method bound to this delegate must declare
        /// them ref as well.
        /// </summary>
        protected delegate void SetLabelText_Del(ref Label label, ref String Text);
        #endregion


    }

}
