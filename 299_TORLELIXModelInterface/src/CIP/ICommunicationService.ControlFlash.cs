using SELDALOR.ControlFlash;

namespace TORLELIX.ModelInterface.CIP
{
    public abstract partial class ICommunicationService
    {
        /// <summary>
        /// Passes each download step of a firmware update on to the listeners of
        /// UpdatedFileRedistributionEvent.
        /// </summary>
        private void OnProcessEvent(object sender, DownloadEventArgs e)
        {
            UpdatedFileRedistributionEvent?.Invoke(this, e);
        }
    }
}
