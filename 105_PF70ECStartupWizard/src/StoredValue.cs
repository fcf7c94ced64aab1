using System;

using System.Windows.Forms;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using RADrvWizardControls;
using ZenmeTro;

namespace PF70ECStartupWizard
{
    public class StoredValue
    {

        public int savedParameter;
        public String savedValue;
        public String savedParameterName;
        public String savedParameterUnit;
        protected int portNumber = 0;

        protected TreeWizardForm theWizard;
        protected DeviceAccess theDeviceAccessObj;

        // ================== Constructor ==========================
        public StoredValue(int parameter, int portNumber, ref TreeWizardForm Wizard, ref DeviceAccess DeviceAccessObj)
        {

            this.portNumber = portNumber;
            savedParameter = parameter;
           
            theWizard = Wizard;
            theDeviceAccessObj = DeviceAccessObj;                  
            // Snapshot of the value at construction. CreateUpdatedString compares against it, so
            // build this before the page can change the parameter.
            theDeviceAccessObj.GetParameterEngineerValueString(portNumber, savedParameter, out savedValue);

            CachedParameter cp = theWizard.GetCachedParameter(portNumber,savedParameter);
            // Trimmed so that a blank name or unit reads as length zero below.
            savedParameterName = cp.pi.strName.Trim();
            savedParameterUnit = cp.pi.strUnit.Trim();

        }// end of StoredValue


        public String CreateUpdatedString()
        {

            String newValue = theWizard.RefreshAndGetCachedParameter(portNumber, savedParameter).piEng.strEngValue;

            string updateString = "";
            // Binary, case-sensitive text comparison, so "1.0" against "1.00" counts as a change.
            // A parameter whose trimmed name is empty is never reported.
            if (Operators.CompareString(newValue, savedValue, false) != 0 && savedParameterName.Length > 0)
            {
                if (savedParameterUnit.Length > 0)
                {
                    updateString = string.Format(global::PF70ECStartupWizard.My.Resources.StoredValue.SavedParameterUnit, savedParameter, savedParameterName, savedValue, newValue, savedParameterUnit) + Environment.NewLine;
                }
                else
                {
                    updateString = string.Format(global::PF70ECStartupWizard.My.Resources.StoredValue.SavedParameter, savedParameter, savedParameterName, savedValue, newValue) + Environment.NewLine;
                }
            }
            // Empty when unchanged. Otherwise it is one line ending in a newline.
            return updateString;


        } // end of CreateUpdatedString
    }// end of StoredValue
}
