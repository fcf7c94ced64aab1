/*
 * Records a drive parameter's engineering value, name and unit at construction, then later
 * re-reads the value and describes any change as one line of text. The constructor reads the value
 * through the device access object and the name and unit from the wizard's parameter cache.
 * CreateUpdatedString refreshes that cache entry and compares it with the saved value.
 */
using System;
using Microsoft.VisualBasic;
using System.Windows.Forms;

namespace PF4StartupWizard
{
	public class StoredValue
	{
		public int savedParameter;
		public string savedParameterName;
		public string savedParameterUnit;
		public string savedValue;
		/// <summary>
		/// The wizard is cast to RADrvAPIForm for every cache lookup, so it must be that type or
		/// the cast throws.
		/// </summary>
		protected RADrvWizardControls.TreeWizardForm theWizard;
		protected ZenmeTro.DeviceAccess theDeviceAccessObj;
		protected int portNumber;

		public StoredValue(int parameter, int portNumber, ref RADrvWizardControls.TreeWizardForm Wizard, ref ZenmeTro.DeviceAccess DeviceAccessObj)
		{
			savedParameter = parameter;
			this.portNumber = portNumber;
			theWizard = Wizard;
			theDeviceAccessObj = DeviceAccessObj;

			//Store current engineering parameter value
			theDeviceAccessObj.GetParameterEngineerValueString(portNumber, savedParameter, out savedValue);

			//Store parameter information
			RADrvWizardControls.CachedParameter cachedParam = ((RADrvWizardControls.RADrvAPIForm)theWizard).GetCachedParameter(portNumber, savedParameter);
		    // Both strings are trimmed, so a whitespace-only name or unit counts as empty in
		    // CreateUpdatedString.
		    savedParameterName = cachedParam.pi.strName.Trim();
            savedParameterUnit = cachedParam.pi.strUnit.Trim();
		}

		public string CreateUpdatedString()
		{
			string updatedValue = ((RADrvWizardControls.RADrvAPIForm)theWizard).RefreshAndGetCachedParameter(portNumber, savedParameter).piEng.strEngValue;
			string changeString = "";
			// Null and empty values compare as equal, and an unnamed parameter yields no text.
			if (((updatedValue ?? "") != (savedValue ?? "")) && (savedParameterName.Length > 0))
			{
				if ((savedParameterUnit.Length > 0))
				{
                    changeString = string.Format(My.Resources.StoredValue.SavedParameterUnit, savedParameter, savedParameterName, savedValue, updatedValue, savedParameterUnit) + Environment.NewLine;
                }
		        else
				{
                    changeString = string.Format(My.Resources.StoredValue.SavedParameter, savedParameter, savedParameterName, savedValue, updatedValue) + Environment.NewLine;
                }
			}
			// An empty string means no change was reported, so results can be concatenated
			// directly.
			return changeString;
		}
	}
}
