namespace SELDALOR.InstructionLibrary.Context
{
    /// <summary>
    /// Category interface used to indicate the instruction category
    /// </summary>
    public interface ICategory
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        string Name { get; set; }

        /// <summary>
        /// Gets or sets the name of the localized.
        /// </summary>
        /// <value>The name of the localized.</value>
        string LocalizedName { get; set; }
    }
}
