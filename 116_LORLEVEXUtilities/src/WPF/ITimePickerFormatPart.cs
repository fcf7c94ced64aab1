namespace LORLEVEX.Utilities.WPF
{
    /// <summary>
    /// To be referred to as the 'ITimePickerFormatPart' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ITimePickerFormatPart'.
    /// </summary>
    interface ITimePickerFormatPart
    {
        /// <summary>
        /// Marks a part that is never edited, such as a separator.
        /// </summary>
        bool IsConstant { get; }
        void Focus(CursorPosition highlight);
        void Increment();
        void Decrement();
    }

    /// <summary>
    /// To be referred to as the 'ITimePickerFormatPart&lt;TData&gt;' interface.
    /// Interface defines the methods and or properties that the implementing classes must provide in order to fullfill
    /// its role as a interface of type 'ITimePickerFormatPart&lt;TData&gt;'.
    /// </summary>
    interface ITimePickerFormatPart<TData> : ITimePickerFormatPart where TData : struct
    {
        /// <summary>
        /// Writes this part's field into the value passed by ref.
        /// </summary>
        void ApplyToValue(ref TData value);
        /// <summary>
        /// A null value clears the part.
        /// </summary>
        void UpdateFromValue(TData? value);
    }
}
