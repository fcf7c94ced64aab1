namespace SELDALOR.InstructionLibrary.Context.SettingsStore
{
    using System.Collections.Generic;
    using System.Configuration;

    /// <summary>
    /// Repository used to handle instruction library settings store and wtie to application settings.
    /// </summary>
    [SettingsSerializeAs(SettingsSerializeAs.Xml)]
    public class InstructionRepository
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionRepository" /> class.
        /// </summary>
        public InstructionRepository()
        {
            // Starts empty so a fresh repository from LoadSettings can take hosts at once; the
            // parameterless constructor is also what the XML serializer calls.
            this.InstructionHosts = new List<InstructionHost>();
        }

        /// <summary>
        /// Gets or sets the instruction hosts.
        /// </summary>
        /// <value>The instruction hosts.</value>
        public List<InstructionHost> InstructionHosts { get; set; }
    }
}
