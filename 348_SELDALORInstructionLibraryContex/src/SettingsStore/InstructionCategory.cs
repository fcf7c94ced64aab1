namespace SELDALOR.InstructionLibrary.Context.SettingsStore
{
    using System.Collections.Generic;

    /// <summary>
    /// Definition used to store instruction categories
    /// </summary>
    public class InstructionCategory
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionCategory"/> class.
        /// </summary>
        public InstructionCategory()
        {
            // Starts with an empty list so a new category never has null Instructions;
            // deserialized data or a setter can still assign null.
            this.Instructions = new List<string>();
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the instructions.
        /// </summary>
        /// <value>The instructions.</value>
        public List<string> Instructions { get; set; }
    }
}
