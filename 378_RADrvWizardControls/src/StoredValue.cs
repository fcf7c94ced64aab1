using System;
using ZenmeTro;

namespace RADrvWizardControls
{
    /// <summary>
    /// A parameter's value as the drive held it when a page began a test (auto-tune, direction
    /// test), so that the page can report what the test changed.
    /// </summary>
    public class StoredValue
    {
        public ParameterID savedParameter;
        public string savedValue;
        public string savedParameterName;
        public string savedParameterUnit;
        private readonly RADrvAPIForm wizard;

        /// <summary>Reads the parameter's value from the drive now.</summary>
        public StoredValue(ParameterID parameter, RADrvAPIForm wizard, DeviceAccess deviceAccess)
        {
            savedParameter = parameter;
            this.wizard = wizard;
            if (deviceAccess.GetParameterEngineerValueString(parameter.Port, parameter.Number, out savedValue) != 0) savedValue = null;
            CachedParameter cp = wizard.GetCachedParameter(parameter);
            savedParameterName = (cp.pi.strName ?? "").Trim();
            savedParameterUnit = (cp.pi.strUnit ?? "").Trim();
        }

        /// <summary>"" when the drive's value is still the saved one, else a line telling the
        /// change (read from the drive again).</summary>
        public string CreateUpdatedString()
        {
            string current = wizard.RefreshAndGetCachedParameter(savedParameter.Port, savedParameter.Number).piEng.strEngValue;
            if ((current ?? "") == (savedValue ?? "") || savedParameterName.Length == 0) return "";
            return string.Format("P{0} - {1}: {2} -> {3} {4}", savedParameter.Number, savedParameterName, savedValue, current, savedParameterUnit).TrimEnd() + Environment.NewLine;
        }
    }
}
