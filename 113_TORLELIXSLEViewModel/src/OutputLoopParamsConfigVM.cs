/*
 * Builds the SMF parameters of an output loop block from the first entry of the block's input
 * configuration; it throws a GsrException when that array is null or empty.
 */
using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using System;
using System.Linq;

namespace TORLELIX.SLE.ViewModel
{
    public class OutputLoopParamsConfigVM : SMFParamsConfigVM
    {
        public OutputLoopParamsConfigVM(FunctionBlockVM parent) : base(parent)
        {

        }

        protected override void CollectParameters()
        {
            byte?[] inputConfigs = FunctionBlockVm.InputsConfigs;
            if (inputConfigs == null || inputConfigs.Count() <= 0)
            {
                throw new GsrException(typeof(OutputLoopParamsConfigVM).Name, "The input config point is less than 1.");
            }
            {
                // A null first entry is written as 0xFE, and the other three parameters are set to
                // 0xFF.
                SmfParams.Param4 = inputConfigs[0] ?? 0xFE;
                SmfParams.Param3 = SmfParams.Param2 = SmfParams.Param1 = 0xFF;
            }
        }
    }
}
