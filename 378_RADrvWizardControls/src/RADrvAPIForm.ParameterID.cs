using System.Collections;
using ZenmeTro;

namespace RADrvWizardControls
{
    // Members that take the parameter by its ID, as the profile wizards call them.
    public partial class RADrvAPIForm
    {
        /// <summary>Writes an engineering value to a parameter of the wizard's own port.</summary>
        public WriteResult WriteStringValueToParameter(string engValue, int number)
        {
            return WriteStringValueToParameter(engValue, number, PortNumber);
        }

        /// <summary>The applied-change line of the parameter, if it was written.</summary>
        public ArrayList GetAppliedChangesForParameter(ParameterID id)
        {
            return GetAppliedChangesForParameter(id.Number, id.Port);
        }
    }
}
