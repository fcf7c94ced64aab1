using System;

namespace LORLEVEX.Utilities.WPF
{

    /// <summary>
    /// To be referred to as the 'ITimePickerOwner' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ITimePickerOwner'.
    /// </summary>
    interface ITimePickerOwner
    {
        /// <summary>
        /// Moves focus between parts. The highlight flag controls whether the text in the part is
        /// selected.
        /// </summary>
        void FocusNext(ITimePickerFormatPart current, bool highlight);
        void FocusPrev(ITimePickerFormatPart current, bool highlight);
        void FocusFirst(bool highlight);
        void Focuslast(bool highlight);
        /// <summary>
        /// Adds the given TimeSpan to the current value.
        /// </summary>
        void ApplyIncrement(TimeSpan increment);
        void Negate();
    }
}
