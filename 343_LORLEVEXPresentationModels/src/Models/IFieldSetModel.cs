using System.Collections.Generic;
using System.ComponentModel;

namespace LORLEVEX.PresentationModels.Models
{
    /// <summary>
    /// Two read-only lists of fields, one for connection fields and one for identity fields.
    /// </summary>
    public interface IFieldSetModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Gets the connection fields.
        /// </summary>
        IReadOnlyList<IFieldModel> ConnectionFields { get; }

        /// <summary>
        /// Gets the identity fields.
        /// </summary>
        IReadOnlyList<IFieldModel> IdentityFields { get; }
    }
}
