using ZenmeTro;

namespace RADrvWizardControls
{
    // Members under the names that the wizards' monitor and welcome pages use.
    public partial class CachedParameter
    {
        /// <summary>The parameter's number (ParameterNumber).</summary>
        public int parameterNumber
        {
            get { return ParameterNumber; }
        }

        /// <summary>
        /// Handler for a drive's periodic parameter updates (AcquisitionUpdate.ParametersUpdate):
        /// takes this parameter's value from the batch, where it is one, as the drive's value.
        /// Every batch comes here, so the parameter picks its own out.
        /// </summary>
        public void ParameterUpdateDelegate(object sender, Parameters_ValIDEventArgs e)
        {
            if (e == null || e.ParameterInfo == null) return;
            foreach (ParameterValue_ID value in e.ParameterInfo)
            {
                if (value.ParameterID.Port != PortNumber || value.ParameterID.Number != ParameterNumber) continue;
                DriveInternalValue = value.InternalValue;
                SetInternalValue(value.InternalValue);
            }
        }
    }
}
