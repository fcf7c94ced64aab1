namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Firmware type bytes of the SMF, LLA and SOF blocks that the validators (143) single out.
    /// </summary>
    public enum FunctionType : byte
    {
        /// <summary>
        /// SOF not used: takes no input (ConstDefines.NotUsedTypeId).
        /// </summary>
        OFF = ConstDefines.NotUsedTypeId,
        /// <summary>
        /// LLA type that, fed by a mute SMF, is looked up as OFF_DELAY_MUTE; 143's
        /// LLAInstanceValidatorV9 makes the same check on type 2, so 2 is taken.
        /// </summary>
        AND_SPECIFIC = 2,
        /// <summary>
        /// LLA definition used for AND_SPECIFIC fed by a mute; LLAInstanceValidatorV9 looks up
        /// ConstDefines.ORWithMuteUniqueId there, so that value is taken.
        /// </summary>
        OFF_DELAY_MUTE = ConstDefines.ORWithMuteUniqueId,
        /// <summary>
        /// The SOF types with a confirmed (monitored) reset, which need a reset SMF: 113's SOF
        /// config VMs give Confirmed as 2 (immediate), 4 (on delay), 6 and 8 (off delay) and 10
        /// (jog). No file tells which name takes which; they are taken in order.
        /// </summary>
        T_SOF_KA_RE_I = 2,
        T_SOF_KA_RE_A = 4,
        T_SOF_WA_StA_I = 6,
        T_SOF_WA_StA_A = 8,
        T_SOF_StA = 10,
        /// <summary>
        /// SOF muting lamp (ConstDefines.MuteLampTypeId).
        /// </summary>
        MUTING_LAMP = ConstDefines.MuteLampTypeId,
        /// <summary>
        /// Mode selection slave SMF (ConstDefines.ModeSelectionSlaveFwType).
        /// </summary>
        MSD = ConstDefines.ModeSelectionSlaveFwType,
    }

    /// <summary>
    /// Firmware type bytes of the SMF blocks whose parameters the SMF validators check.
    /// </summary>
    public enum SMFTypes : byte
    {
        FT = ConstDefines.FeedbackTypeId,
        ResetInterlock = ConstDefines.ResetTypeId,
        RestartInterlock = ConstDefines.RestartTypeId,
        MuteOverrideOneChannel = ConstDefines.OneChannelOverrideTypeId,
        MuteOverrideTwoChannel = ConstDefines.TwoChannelOverrideTypeId,
    }

    /// <summary>
    /// Firmware type bytes of the SMF blocks whose unused parameters 084's SMFParamsVerifier
    /// checks. Constants rather than an enum: the verifier compares them with the type byte.
    /// </summary>
    public static class SafetyFunctionType
    {
        public const byte OneChannelSMF = ConstDefines.OneChannelBlockTypeId;
        public const byte TwoChannelSMF = ConstDefines.TwoChannelsBlockTypeId;
        public const byte ThreeChannelSMF = ConstDefines.ThreeChannelsBlockTypeId;
        public const byte TwoHandSMF = ConstDefines.TwoHandTypeId;
        public const byte SafetyMatsSMF = ConstDefines.SafetyMatsTypeId;
        public const byte ResetSMF = ConstDefines.ResetTypeId;
        public const byte OneChannelOverrideSMF = ConstDefines.OneChannelOverrideTypeId;
        public const byte RestartSMF = ConstDefines.RestartTypeId;

        /// <summary>
        /// First and last type of the two-sensor muting range (33 to 42).
        /// </summary>
        public const byte TwoOr_InvalidMutingA = ConstDefines.TwoMutingStartTypeId;
        public const byte TwoOrParallelMutingA_B = ConstDefines.TwoMutingEndTypeId;

        /// <summary>
        /// First and last type of the four-sensor muting range (49 to 58).
        /// </summary>
        public const byte FourOrSequentialMuting = ConstDefines.FourMutingStartTypeId;
        public const byte FourOrParallelMuting = ConstDefines.FourMutingEndTypeId;

        /// <summary>
        /// The two-channel light curtain whose next instance holds its pair. No file gives its
        /// byte; the other light curtain type of ConstDefines, LcForMuteForFw9, is taken.
        /// </summary>
        public const byte TwoChannelSMFXSensitivityA = ConstDefines.LcForMuteForFw9;
    }

    // Firmware type and parameter bytes that 027's project upgrade operators read and write.

    public enum TwoFbFeedbackType : byte
    {
        Reset = ConstDefines.ResetTypeId,
        RestartInterlock = ConstDefines.RestartTypeId,
    }

    public enum DualHandControlGeneralType : byte
    {
        /// <summary>
        /// The basic two-hand control (ConstDefines.TwoHandTypeId).
        /// </summary>
        DualHandControl2ForGeneral = ConstDefines.TwoHandTypeId,
    }

    public enum OutputFunctionType : byte
    {
        MutingLampControl = ConstDefines.MuteLampTypeId,
    }

    public enum FWSMFBaseOnAPICorrectionType : byte
    {
        ReuseFeedbackSM = ConstDefines.FeedbackReuseTypeId,
    }

    public enum ContFunctionBlockType : byte
    {
        /// <summary>
        /// The light curtain used with muting; no file gives the byte after the upgrade, the
        /// light curtain-for-mute type of ConstDefines is taken.
        /// </summary>
        GuardMutingFunction = ConstDefines.LcForMuteForFw9,
    }

    public enum AllTypeFbLoopFeedbackSource : byte
    {
        /// <summary>
        /// No feedback terminal; chosen as the 0xFF that ConstDefines gives unset parameters.
        /// </summary>
        NotReady = 0xFF,
    }

    /// <summary>
    /// Feedback parameters as terminal bit masks (FWMatrixHelper): none is the empty mask.
    /// </summary>
    public enum FWSMFBaseOnApiReuseFeedbackType : byte
    {
        None = 0,
    }

    public enum FWSMFBaseOnApiStdFeedbackType : byte
    {
        None = 0,
    }
}
