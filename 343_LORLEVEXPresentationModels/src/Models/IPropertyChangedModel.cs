using System;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// General change notice for a whole model, apart from per-property notifications.
    /// </summary>
    public interface IPropertyChangedModel
    {
        /// <summary>
        /// Raised when the model is changed.
        /// </summary>
        event EventHandler<EventArgs> ModelChanged;
    }
}
