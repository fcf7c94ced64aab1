namespace SELDALOR.InstructionLibrary.Context
{
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Generice User Settings
    /// </summary>
    public interface IUserSettings
    {
        /// <summary>
        /// Gets or sets the list of category with order.
        /// </summary>
        /// <value>The category list with order.</value>
        /// <remarks>
        /// The only reason why this property is not of the List&lt;ICategory&gt; type
        /// is kind of curious problem with serialization of the generics in the instruction library.
        /// </remarks>
        List<string> CategoryListWithOrder { get; set; }

        /// <summary>
        /// Occurs when [category list order changed].
        /// </summary>
        event EventHandler<ListChangedEventArgs> CategoryListOrderChanged;

        /// <summary>
        /// Gets or sets favorite instructions.
        /// </summary>
        /// <value>The favorite instructions.</value>
        List<string> FavoriteInstructions { get; set; }

        /// <summary>
        /// Occurs when favorite instructions changed
        /// </summary>
        event EventHandler<ListChangedEventArgs> FavoriteInstructionsChanged;

        /// <summary>
        /// Gets a value indicating whether this instance is dirty.
        /// </summary>
        /// <value><c>true</c> if this instance is dirty; otherwise, <c>false</c>.</value>
        bool IsDirty { get; }

        /// <summary>
        /// Reloads the categories
        /// </summary>
        void ReloadCategories();

        /// <summary>
        /// Save the settings
        /// </summary>
        void Save();

        /// <summary>
        /// Reset the settings to factory default
        /// </summary>
        void Reset();
    }
}
