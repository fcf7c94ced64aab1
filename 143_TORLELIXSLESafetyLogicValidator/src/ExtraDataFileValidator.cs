using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Extra data file validator.
    /// </summary>
    public class ExtraDataFileValidator : IConfigFileValidator
    {
        protected ISafetyConfigExtraData ExtraDataFile
        { get; set; }

        protected virtual LLAPassThroughValidator LlaPassThroughValidator
        {
            get
            {
                return llaPassThroughValidator_ ?? (llaPassThroughValidator_ = new LLAPassThroughValidator());
            }
        }

        /// <summary>
        /// Created on first use and reused; its error list is cleared on every Validate call.
        /// </summary>
        protected LLAPassThroughValidator llaPassThroughValidator_;

        /// <summary>
        /// Constructs a extra file validator.
        /// </summary>
        /// <param name="configFile">Logic design file.</param>
        public ExtraDataFileValidator(ISafetyLogicEditorFileConfig configFile)
        {
            // A config file that does not implement ISafetyConfigExtraData leaves this null, and
            // Validate then fails inside the pass-through validator.
            ExtraDataFile = configFile as ISafetyConfigExtraData;
        }

        /// <summary>
        /// Validate operation.
        /// </summary>
        /// <returns>The one logic function configuration error collection of all instances on one logic design file.</returns>
        public List<ValidationError> Validate()
        {
            // The returned list is the pass-through validator's own internal list, and the next
            // Validate call clears it.
            return LlaPassThroughValidator.Validate(ExtraDataFile);
        }
    }
}
