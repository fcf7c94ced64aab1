using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// A slot reserved by a mode-selection block. Its bytes come only from IsAvailable, not from
    /// any stored parameters.
    /// </summary>
    public class ModeSelectionSlaveVM : SMFParamsConfigVM
    {
        #region Constructor
        public ModeSelectionSlaveVM(FunctionBlockVM parent, int instanceId) : base(parent)
        {
            InstanceId = instanceId;
        }
        #endregion Constructor

        public int InstanceId { get; private set; }

        /// <summary>
        /// SMF0~2 & SMF3~4 always be coded at SMF0 while There is only a single SMF active for mode selection.
        /// </summary>
        public bool IsAvailable { get; set; }

        /// <summary>
        /// gets the slave function's config data.
        /// </summary>
        /// <returns></returns>
        public override SafetyParams GetConfigData()
        {
            // A slot in use is marked NoConfiguration with Param0 = 255, and an unused slot is all
            // zeros. This difference is what ModeSelectionConfigVM checks when loading.
            SmfParams.Type = IsAvailable ? (byte)ConstDefines.ModeSelectionSlaveFwType : (byte)0x00;
            SmfParams.Param0 = IsAvailable ? (byte)255 : (byte)0x00;
            SmfParams.Param1 = (byte)0x00;
            SmfParams.Param2 = (byte)0x00;
            SmfParams.Param3 = (byte)0x00;
            SmfParams.Param4 = (byte)0x00;
            return SmfParams;
        }

        /// <summary>
        /// Sets the slave function params.
        /// </summary>
        /// <param name="safetyParams">The safety parameters.</param>
        public override void SetConfigData(SafetyParams safetyParams)

        {
            if (safetyParams is SMFParams smfParams)
            {
                // The loaded bytes are kept but ignored, because GetConfigData rebuilds every
                // byte.
                this.Param4 = (byte)smfParams.Param4;
                this.Param3 = (byte)smfParams.Param3;
                this.Param2 = (byte)smfParams.Param2;
                this.Param1 = (byte)smfParams.Param1;
                this.Param0 = (byte)smfParams.Param0;
            }
        }

        /// <summary>
        /// The SaveConfigData
        /// </summary>
        /// <param name="dataModel">The dataModel<see cref="ISafetyLogicEditorModel"/></param>
        public override void SaveConfigData(ISafetyLogicEditorModel dataModel)
        {
            var smfParam = GetConfigData() as SMFParams;
            // Writes into the slot this slave reserves, overwriting whatever was stored there.
            dataModel.AppConfigPart1.SetSMFParams(smfUnit: smfParam, index: InstanceId);
        }
    }
}
