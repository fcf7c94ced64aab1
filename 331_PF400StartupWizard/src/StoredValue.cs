/*
 * Records one device parameter's engineering value when constructed, then later compares it with a
 * freshly refreshed read and returns a formatted change line. The constructor reads the value from
 * the device access object and takes the name and unit from the wizard's parameter cache, so
 * CreateUpdatedString only reports changes made after construction.
 */
namespace PF400StartupWizard
{
    using Microsoft.VisualBasic;
    using Microsoft.VisualBasic.CompilerServices;
    using global::PF400StartupWizard.My.Resources;
    using ZenmeTro;
    using RADrvWizardControls;
    using System;
    using System.Runtime.CompilerServices;

    public class StoredValue
    {
        public int savedParameter;
        public string savedParameterName;
        public string savedParameterUnit;
        public string savedValue;
        protected ZenmeTro.DeviceAccess theDeviceAccessObj;
        protected RADrvWizardControls.TreeWizardForm theWizard;
        protected int portNumber = 0;

        public StoredValue(int parameter, int portNumber, ref RADrvWizardControls.TreeWizardForm Wizard, ref ZenmeTro.DeviceAccess DeviceAccessObj)
        {
            this.savedParameter = parameter;
            this.portNumber = portNumber;
            this.theWizard = Wizard;
            this.theDeviceAccessObj = DeviceAccessObj;
            // This single read is the baseline that every later comparison uses.
            this.theDeviceAccessObj.GetParameterEngineerValueString(portNumber, this.savedParameter, out this.savedValue);
            RADrvWizardControls.CachedParameter cachedParameter = this.theWizard.GetCachedParameter(portNumber, this.savedParameter);
            // Trimming means a name or unit made only of spaces counts as empty in the length
            // checks below.
            this.savedParameterName = cachedParameter.pi.strName.Trim();
            this.savedParameterUnit = cachedParameter.pi.strUnit.Trim();
        }

        public string CreateUpdatedString()
        {
            // The cache is refreshed first, so the comparison sees the device's current value
            // rather than a stale cached copy.
            string strEngValue = this.theWizard.RefreshAndGetCachedParameter(this.portNumber, this.savedParameter).piEng.strEngValue;
            string updatedText = "";
            // The comparison is binary and case-sensitive. For example, saved "10" against current
            // "12" yields a line, while equal values or a blank name yield "".
            if ((Operators.CompareString(strEngValue, this.savedValue, false) != 0) && (this.savedParameterName.Length > 0))
            {
                // A non-blank unit selects the format that takes five arguments (number, name, old
                // value, new value, unit); otherwise the four-argument format is used.
                if (this.savedParameterUnit.Length > 0)
                {
                    updatedText = string.Format(global::PF400StartupWizard.My.Resources.StoredValue.SavedParameterUnit, new object[] { this.savedParameter, this.savedParameterName, this.savedValue, strEngValue, this.savedParameterUnit }) + Environment.NewLine;
                }
                else
                {
                    updatedText = string.Format(global::PF400StartupWizard.My.Resources.StoredValue.SavedParameter, new object[] { this.savedParameter, this.savedParameterName, this.savedValue, strEngValue }) + Environment.NewLine;
                }
            }
            return updatedText;
        }
    }
}
