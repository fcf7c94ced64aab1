/*
 * Validates the second application part by checking a fixed 16 LLB instance slots and then 16 SOF
 * instance slots. Each kind uses one validator that is created on first use, and the result holds
 * LLB errors followed by SOF errors. Slots whose parameters come back null are skipped, so an
 * unused slot adds nothing.
 */
using System.Collections.Generic;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;


namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// App 2 file validator.
    /// </summary>
    public class AppPart2FileValidator : IConfigFileValidator
    {
        /// <summary>
        /// Backing fields for the LLB and SOF validators. Each is built on first access and reused
        /// for all 16 slots.
        /// </summary>
        protected LLBInstanceValidator llbInstanceValidator_;
        protected SOFInstanceValidator sofInstanceValidator_;

        /// <summary>
        /// Constructs a <see cref="AppPart2FileValidator"/>.
        /// </summary>
        /// <param name="configFile">Logic design file.</param>
        public AppPart2FileValidator(ISafetyLogicEditorFileConfig configFile)
        {
            // The as cast leaves App2File null when the given file is not an
            // IApplicationConfigPart2.
            App2File = configFile as IApplicationConfigPart2;
        }

        protected IApplicationConfigPart2 App2File
        { get; set; }

        protected virtual LLBInstanceValidator LlbInstanceValidator
        {
            get
            {
                return llbInstanceValidator_ ?? (llbInstanceValidator_ = new LLBInstanceValidator());
            }
        }

        protected virtual SOFInstanceValidator SofInstanceValidator
        {
            get
            {
                return sofInstanceValidator_ ?? (sofInstanceValidator_ = new SOFInstanceValidator());
            }
        }

        /// <summary>
        /// Validation operation.
        /// </summary>
        /// <returns>The one logic function configuration error collection of all instances on one logic design file.</returns>
        public virtual List<ValidationError> Validate()
        {
            // The LLB list becomes the result, and SOF errors are appended to it.
            List<ValidationError> errors = ValidateLLBInstances();

            List<ValidationError> errorList = ValidateSOFInstances();

            errors.AddRange(errorList);

            return errors;
        }

        private List<ValidationError> ValidateLLBInstances()
        {
            List<ValidationError> errors = new List<ValidationError>();
            // The slot count is fixed at 16 rather than read from the file, so GetLLBParams is
            // called for every index from 0 to 15.
            int instanceNumber = 16;
            for (byte i = 0; i < instanceNumber; ++i)
            {
                LLBParams sfParam = App2File.GetLLBParams(i);

                if (sfParam == null)
                {
                    continue;
                }

                List<ValidationError> errorList = LlbInstanceValidator.Validate(sfParam, i);
                // A null result from the LLB validator is ignored.
                if (errorList != null)
                {
                    errors.AddRange(errorList);
                }
            }

            return errors;
        }

        private List<ValidationError> ValidateSOFInstances()
        {
            List<ValidationError> errors = new List<ValidationError>();
            // SOF uses the same fixed 16 slots and passes each slot index as the instance ID.
            int instanceNumber = 16;
            for (byte i = 0; i < instanceNumber; ++i)
            {
                SOFParams sfParam = App2File.GetSOFParams(i);

                if (sfParam == null)
                {
                    continue;
                }

                List<ValidationError> errorList = SofInstanceValidator.Validate(sfParam, i);
                if (errorList != null)
                {
                    errors.AddRange(errorList);
                }
            }

            return errors;
        }
    }
}
