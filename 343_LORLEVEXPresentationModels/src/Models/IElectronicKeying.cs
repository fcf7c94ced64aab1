using System.Collections.Generic;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// SelectedElectronicKeying is a key in ElectronicKeyingOptions.
    /// </summary>
    public interface IElectronicKeying : IPropertyChangedModel
    {
        /// <summary>
        /// Gets or sets the selected electronic keying.
        /// </summary>
        int SelectedElectronicKeying { get; set; }

        /// <summary>
        /// Gets the available electronic keying options.
        /// </summary>
        ICollection<KeyValuePair<int, string>> ElectronicKeyingOptions { get; }

        /// <summary>
        /// Gets the IsElectronicKeyingEnabled bool.
        /// </summary>
        bool IsElectronicKeyingEnabled { get; }
    }
}
