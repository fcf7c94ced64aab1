using LORLEVEX.Framework.Contracts.UI.Interfaces.Models;

namespace LORLEVEX.Framework.UI.Models
{
    /// <summary>
    /// Presentation Model for the HeaderView
    /// </summary>
    public class UDCCoreHeaderModel : IUDCCoreHeaderModel
    {
        /// <summary>
        /// Sets title of the View
        /// </summary>
        public string Title { get; set; }
    }
}
