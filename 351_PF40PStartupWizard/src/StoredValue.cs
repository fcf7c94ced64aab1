using System;
using global::PF40PStartupWizard.My.Resources;
using ZenmeTro;
using RADrvWizardControls;


namespace PF40PStartupWizard
{
    public class StoredValue
    {
        public int savedParameter;
        public string savedValue;
        public string savedParameterName;
        public string savedParameterUnit;
        protected TreeWizardForm theWizard;
        protected DeviceAccess theDeviceAccessObj;
        protected int portNumber = 0;


        public StoredValue(int parameter ,int portNumber , ref TreeWizardForm Wizard, ref DeviceAccess DeviceAccessObj)
        {
            // Create a new instance of the StoredValue class
            // fetch savedValue at startup
            savedParameter = parameter;

            this.portNumber = portNumber;

            theWizard = Wizard;
            theDeviceAccessObj = DeviceAccessObj;

            // The baseline is read once, here, so construct this before setup writes the
            // parameter.
            theDeviceAccessObj.GetParameterEngineerValueString(portNumber, savedParameter, out savedValue);

            CachedParameter cPar = theWizard.GetCachedParameter(portNumber, savedParameter);
            // Trimmed so a name made only of spaces counts as blank.
            savedParameterName = cPar.pi.strName.Trim();
            savedParameterUnit = cPar.pi.strUnit.Trim();
        }


        /// <summary>
        /// Returns "" when unchanged, otherwise one line ending in a newline, with the unit only
        /// when it is non-blank.
        /// </summary>
        public string CreateUpdatedString()
        {
            // Get the current value of the parameter, refreshed from the drive
            string currentValue = theWizard.RefreshAndGetCachedParameter(portNumber, savedParameter).piEng.strEngValue;

            string returnValue = "";
            // Null and empty values compare equal here. A blank name suppresses the report even
            // when the value changed.
            if ((currentValue ?? "") != (savedValue ?? "") && savedParameterName.Length > 0) //Parameter has a name, means has a valid entry
                if (savedParameterUnit.Length > 0) returnValue = string.Format(My.Resources.StoredValue.SavedParameterUnit, savedParameter, savedParameterName, savedValue, currentValue, savedParameterUnit) + Environment.NewLine;
                else returnValue = string.Format(My.Resources.StoredValue.SavedParameter, savedParameter, savedParameterName, savedValue, currentValue) + Environment.NewLine;
            return returnValue;
        }
    }
}
