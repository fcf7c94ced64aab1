namespace SELDALOR.InstructionLibrary.Interop
{
    using System;
    using System.ComponentModel;
    using System.Windows.Media;

    /// <summary>
    /// An scriptable instruction.
    /// </summary>
    public interface IInstruction : INotifyPropertyChanged, IDisposable
    {
	/// <summary>
	/// Gets or sets a boolean value indicating if the image should shown.
	/// </summary>
        bool IsShowImage { get; set; }

	/// <summary>
	/// Gets or sets a boolean value indicating if the instruction is a favorite by default.
	/// </summary>
        bool IsDefaultFavorite { get; set; }

	/// <summary>
	/// Gets or sets a boolean value indicating if the instruction should be placed in the toolbar by default.
	/// </summary>
        bool IsPined { get; set; }       

        /// <summary>
        /// Gets or sets the name of the instruction.
        /// </summary>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the display name.
        /// </summary>
        string DisplayName { get; set; }

        /// <summary>
        /// Gets or sets the category name.
        /// </summary>
        string CategoryName { get; set; }

        /// <summary>
        /// Gets or sets the category display name.
        /// </summary>
        string CategoryDisplayName { get; set; }

        /// <summary>
        /// Gets or sets the tooltip text of the instruction.
        /// </summary>
        string ToolTipText { get; set; }

        /// <summary>
        /// Gets or sets the search keywords.
        /// </summary>
        string[] SearchKeywords { get; set; }

        /// <summary>
        /// Gets or sets the image of the instruction.
        /// </summary>
        ImageSource Image { get; set; }

        /// <summary>
        /// Gets or sets the drag data of the instruction.
        /// </summary>
        object DragData { get; set; }

        /// <summary>
        /// Gets or sets the F1 help keyword.
        /// </summary>
        string F1Keyword { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the instruction is enabled.
        /// </summary>
        bool IsEnabled { get; set; }

        /// <summary>
        /// Raised when the instruction is to be added to the code being edited.
        /// </summary>
        event EventHandler PerformAdd;
}
}
