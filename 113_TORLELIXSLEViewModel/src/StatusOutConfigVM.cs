namespace TORLELIX.SLE.ViewModel
{
    using TORLELIX.ModelInterface.Common;
    using TORLELIX.SLE.Interfaces;

    /// <summary>
    /// The StatusOut config view model class.
    /// </summary>
    public class StatusOutConfigVM : SOFParamsConfigVMBase
    {
        private bool isPulse_;

        /// <summary>
        /// Initializes a new instance of the StatusOutConfigVM class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        public StatusOutConfigVM(FunctionBlockVM parent): base(parent)
        {
            OutputConfigDefaultCount = 1;
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is pulse.
        /// </summary>
        public bool IsPulse
        {
            get
            {
                return isPulse_;
            }

            set
            {
                if (isPulse_ != value)
                {
                    isPulse_ = value;
                    OnPropertyChangedAndTriggerDirty("IsPulse");
                }
            }
        }

        /// <summary>
        /// The collect parameters sub class are required to implement this method to collect the relevant parameter values required by the corresponding function block.
        /// </summary>
        protected override void CollectParameters()
        {
            // Param2 is always written as 0.
            Param2 = 0;
            Param1 = IsPulse ? (byte)1 : (byte)0;
            if (FunctionBlockVm.InputPinCount > 0)
            {
                // An unassigned input is encoded as 0xFF; with no input pins Param0 keeps its
                // previous value.
                Param0 = FunctionBlockVm.InputsConfigs[0] ?? 0xFF;
            }
        }

        /// <summary>
        /// The assign parameters sub class are required to implement this method to assign all the config parameter values to the corresponding UI controls.
        /// </summary>
        protected override void AssignParameters()
        {
            // 0xFF decodes back to no input configuration, mirroring CollectParameters.
            if (Param0 == 0xFF)
            {
                FunctionBlockVm.InputsConfigs = null;
            }
            else
            {
                FunctionBlockVm.InputsConfigs = new byte?[] { Param0 };
            }

            // Only the value 1 means pulse; any other byte reads as false.
            IsPulse = Param1 == 1;
        }
    }
}
