using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;

namespace LORLEVEX.Framework.UI.Models
{
    /// <summary>
    /// Presentation model for the Main view.
    /// </summary>
    public class UDCCoreModel : IUDCCoreModel
    {
        /// <summary>
        /// View model for the header of the UI.
        /// </summary>
        public object HeaderViewModel { get; set; }
        /// <summary>
        /// Bar (audit bar) at the bottom of the ui, all data displayed is defined within the UDCMain view.
        /// </summary>
        public object FooterViewModel { get; set; }
        /// <summary>
        /// What data is sent to the Nav Panel to be displayed within the UI
        /// </summary>
        public object NavigationPanelViewModel { get; set; }
        /// <summary>
        /// Hold the view model associated with the content of the blocking UDC control.
        /// </summary>
        public object BlockingContentViewModel { get; set; }
    }
}
