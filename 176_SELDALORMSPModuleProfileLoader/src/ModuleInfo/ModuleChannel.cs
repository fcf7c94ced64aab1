/*
 * Channel layout of a module: counts and offsets for inputs, outputs, status and controls, config
 * group counts and unused channel counts, all as bytes. The loader fills counts and offsets from
 * named channels and uses 0 for any channel that is absent.
 */
using SELDALOR.MSP.ModuleProfileLoader.Base.ModuleInfoInterface;

namespace SELDALOR.MSP.ModuleProfileLoader.ModuleInfo
{
    class ModuleChannel : IModuleChannel
    {
        #region Constructors

        #endregion
      
        #region Properties

        public byte NumOfInputs { get; internal set; }
        public byte InputsOffset { get; internal set; }
        public byte NumOfInputConfigGrps { get; internal set; }

        public byte NumOfOutputs { get; internal set; }
        public byte OutputsOffset { get; internal set; }
        public byte NumOfOutputConfigGrps { get; internal set; }

        public byte NumOfStatus { get; internal set; }
        public byte StatusOffset { get; internal set; }

        public byte NumOfControls { get; internal set; }
        public byte ControlOffset { get; internal set; }

        public byte NumOfUnusedInputs { get; internal set; }
        public byte NumOfUnusedOutputs { get; internal set; }

        #endregion
    }
}
