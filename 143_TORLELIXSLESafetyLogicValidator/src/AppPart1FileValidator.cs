/*
 * Validates the first application part of a logic design by running per-instance validators over
 * every SMF slot and then every LLA slot, joining their errors into one list. Each kind of
 * instance has one validator that is created on first use and reused for all instances of that
 * kind. A mute group takes three consecutive SMF slots: the mute, then its light curtain, then its
 * override. Each of the three goes to a different validator, and the light curtain and override
 * validators shift their row index back so all three report on the mute's row.
 */
using System.Collections.Generic;
using System.Linq;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// App 1 file validater.
    /// </summary>
    public class AppPart1FileValidator : IConfigFileValidator
    {
        /// <summary>
        /// Backing fields for the validators below. Each stays null until first use and is then
        /// kept for the life of this object.
        /// </summary>
        protected MuteLightCurtainInstanceValidator muteLCInstanceValidator_;
        protected SMFInstanceValidator smfInstanceValidator_;
        protected LLAInstanceValidator llaInstanceValidator_;
        protected MuteOverrideInstanceValidator muteOverrideInstanceValidator_;
        protected MuteInstanceValidator muteInstanceValidator_;

        /// <summary>
        /// Constructs a app part 1 file validator.
        /// </summary>
        /// <param name="configFile">Logic design file.</param>
        public AppPart1FileValidator(ISafetyLogicEditorFileConfig configFile)
        {
            // The as cast leaves App1File null when the given file is not an
            // IApplicationConfigPart1.
            App1File = configFile as IApplicationConfigPart1;
        }

        protected IApplicationConfigPart1 App1File
        { get; set; }

        protected virtual MuteLightCurtainInstanceValidator MuteLCInstanceValidator
        {
            get
            {
                // Created on first access and then reused. The property is virtual so a subclass
                // can supply a different validator.
                return muteLCInstanceValidator_ ?? (muteLCInstanceValidator_ = new MuteLightCurtainInstanceValidator());
            }
        }

        protected virtual SMFInstanceValidator SmfInstanceValidator
        {
            get
            {
                return smfInstanceValidator_ ?? (smfInstanceValidator_ = new SMFInstanceValidator());
            }
        }

        protected virtual LLAInstanceValidator LlaInstanceValidator
        {
            get
            {
                return llaInstanceValidator_ ?? (llaInstanceValidator_ = new LLAInstanceValidator());
            }
        }

        protected virtual MuteOverrideInstanceValidator MuteOverrideInstanceValidator
        {
            get
            {
                return muteOverrideInstanceValidator_ ?? (muteOverrideInstanceValidator_ = new MuteOverrideInstanceValidator());
            }
        }

        protected virtual MuteInstanceValidator MuteInstanceValidator
        {
            get
            {
                return muteInstanceValidator_ ?? (muteInstanceValidator_ = new MuteInstanceValidator());
            }
        }

        /// <summary>
        /// Validation operation.
        /// </summary>
        /// <returns>The variant configuration error collection of all instances on one logic design file.</returns>
        public virtual List<ValidationError> Validate()
        {
            // SMF errors come first, then LLA errors, each group in slot order.
            List<ValidationError> errors = ValidateSMFInstances();

            errors.AddRange(ValidateLLAInstances());

            return errors;
        }

        protected virtual List<ValidationError> ValidateSMFInstances()
        {
            List<ValidationError> errors = new List<ValidationError>();
            // Slots are visited by index from 0 up to the number of entries in SMFConfigData.
            int instanceNumber = App1File.SMFConfigData.Count();
            for (byte i = 0; i < instanceNumber; ++i)
            {
                SMFParams sfParam = App1File.GetSMFParams(i);
                // Empty slots and mode selection slaves add no errors here.
                if (sfParam == null || LogicValidator.IsModeSelectionSlave(sfParam.Type))
                {
                    continue;
                }

                var errorList = (List<ValidationError>)null;

                // A mute instance is followed by its light curtain and override slots, and i is
                // advanced twice inside this branch. With the mute at slot 2, slots 2, 3 and 4 are
                // validated and the loop resumes at 5. The light curtain validator reports on row
                // i - 1 (4 - 1... rather 3 - 1) and the override validator on row i - 2 (4 - 2),
                // so all three errors land on row 2.
                if (LogicValidator.IsMuteType(sfParam.Type))
                {
                    errorList = MuteInstanceValidator.Validate(sfParam, i);
                    sfParam = App1File.GetSMFParams(++i);
                    errorList.AddRange(MuteLCInstanceValidator.Validate(sfParam, i));
                    sfParam = App1File.GetSMFParams(++i);
                    errorList.AddRange(MuteOverrideInstanceValidator.Validate(sfParam, i));
                }
                else
                {
                    errorList = SmfInstanceValidator.Validate(sfParam, i);
                }

                if (errorList != null)
                {
                    // Validators derived from FBInstanceValidatorBase return their own list and
                    // clear it on their next Validate call, so the errors are copied into the
                    // result here at once.
                    errors.AddRange(errorList);
                }
            }

            return errors;
        }

        private List<ValidationError> ValidateLLAInstances()
        {
            List<ValidationError> errors = new List<ValidationError>();
            // LLA slots follow the same pattern: null entries are skipped and each remaining one
            // is validated with its slot index as the instance ID.
            int instanceNumber = App1File.LLAConfigData.Count();
            for (byte i = 0; i < instanceNumber; ++i)
            {
                LLAParams sfParam = App1File.GetLLAParams(i);
                if (sfParam == null)
                {
                    continue;
                }

                List<ValidationError> errorList = LlaInstanceValidator.Validate(sfParam, i);
                if (errorList != null)
                {
                    errors.AddRange(errorList);
                }
            }

            return errors;
        }
    }
}
