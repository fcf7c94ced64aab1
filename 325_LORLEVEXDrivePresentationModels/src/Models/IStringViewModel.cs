using System;
using System.ComponentModel;

namespace LORLEVEX.DrivePresentationModels.Models
{
    /// <summary>
    /// Represents property for only string types.
    /// </summary>
    public interface IStringViewModel : INotifyPropertyChanged, INotifyDataErrorInfo
    {
        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        string Value { get; set; }

        /// <summary>
        /// Gets the maximum length.
        /// </summary>
        int MaxLength { get; }

        /// <summary>
        /// Gets or sets a value indicating whether this instance has keyboard focus.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance has keyboard focus; otherwise, <c>false</c>.
        /// </value>
        bool HasKeyboardFocus { get; set; }

        /// <summary>
        /// Gets a value indicating whether this instance is read only.
        /// </summary>
        bool IsReadOnly { get; }

        /// <summary>
        /// Gets a predicate to validate input element.
        /// </summary>
        Predicate<string> ValidateElementInput { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is dirty; otherwise, <c>false</c>.
        /// </value>
        bool IsDirty { get; }
    }
}
