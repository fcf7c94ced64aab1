using System.ComponentModel;
using LORLEVEX.Utilities.WPF;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Name editor. NameMaxLength is null when the length is not limited, and spaces can be turned
    /// into underscores.
    /// </summary>
    public interface IName : IDataPresentationModel, IValidationRulesSource, IPropertyChangedModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the Text property of the name.
        /// </summary>
        string NameText { get; set; }

        /// <summary>
        /// Gets the maximum length of the name.
        /// </summary>
        int? NameMaxLength { get; set; }

        /// <summary>
        /// Gets a value indicating whether if local spaces should be changed to underscores.
        /// </summary>
        bool ShouldChangeSpacesToUnderscores { get; set; }

        /// <summary>
        /// Gets if the name is enabled.
        /// </summary>
        bool IsNameEnabled { get; }
    }
}
