/*
 * Wraps a status type byte for display with a localized long caption and a short text. Type 26
 * maps to the fault-preset wording and every other value to the reset-required wording. ToString
 * returns the short text.
 */
namespace TORLELIX.SLE.ViewModel
{
    using TORLELIX.SLE.Globalization;

    public class StatusTypeVM : VMBase
    {
        private const byte StatusInFaultResetType = 26;

        #region Constructors and Destructor
        /// <summary>
        /// Leaves the parent null.
        /// </summary>
        public StatusTypeVM(byte type)
            : this(type, null)
        { }

        public StatusTypeVM(byte type, VMBase parent)
            : base(parent)
        {
            this.Type = type;
        }
        #endregion

        #region Properties
        public byte Type { get; private set; }
        public string DisplayString
        {
            get
            {
                // Only 26 is tested, so any other byte, even one that is not a status type, gets
                // the reset-required caption.
                if (this.Type == StatusInFaultResetType)
                {
                    return SafetyLogicEditorVMRes.SmfSofFaultPresetCaption;
                }
                return SafetyLogicEditorVMRes.SofResetRequiredCaption;
            }
        }

        private const string SmfSofFaultPresetShortName = "SMF/SOF FP";
        private const string SofResetRestartShortName = "SOF RR";
        public string DisplayText
        {
            get
            {
                // Uses the same single test as DisplayString, so the short and long texts always
                // agree.
                if (this.Type == StatusInFaultResetType)
                {
                    return SmfSofFaultPresetShortName;
                }
                return SofResetRestartShortName;
            }
        }
        #endregion

        public override string ToString()
        {
            return this.DisplayText;
        }
    }
}
