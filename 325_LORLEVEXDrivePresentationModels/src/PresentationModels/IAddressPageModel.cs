using System.ComponentModel;
using LORLEVEX.PresentationModels.Repository;
using LORLEVEX.PresentationModels.Models;

namespace LORLEVEX.DrivePresentationModels.PresentationModels
{
    /// <summary>
    /// The AddressPageModel interface.
    /// </summary>
    public interface IAddressPageModel : IPortCollection, IRepositoryItem, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets or sets a value indicating whether show copy address warning.
        /// </summary>
        bool ShowCopyAddressWarning { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether module ip enabled.
        /// </summary>
        bool IsModuleIPEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether can write.
        /// </summary>
        bool CanWrite { get; }
    }
}
