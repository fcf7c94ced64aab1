/*
 * Declares operations to add, remove and look up encoder wizard pages identified by parameter IDs.
 */
using System.Windows.Forms;
using ZenmeTro;

namespace PF755_StartupWizard
{
    public interface iPF750_encoderAddRemovable
    {
        bool RemoveEncoderPage(ParameterID sourcePID, ParameterID linkedPID);
        bool AddEncoderPage(ParameterID sourcePID, ParameterID linkedPID, RADrvWizardControls.WizardPage afterPage);
        /// <summary>
        /// Lookup takes only the linked ID, not the source ID.
        /// </summary>
        RADrvWizardControls.WizardPage GetExistingEncoderPage(ParameterID linkedPID);
    }
}
