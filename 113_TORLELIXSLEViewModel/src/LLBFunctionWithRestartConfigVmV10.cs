/*
 * Sets the minimum input count of a logic block with restart: 1 for the AND-with-restart type and
 * 2 for every other type.
 */
using System;
using TORLELIX.Logger;
using TORLELIX.SLE.Globalization;
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class LLBFunctionWithRestartConfigVmV10 : LLBFunctionWithRestartConfigVM
    {
        public LLBFunctionWithRestartConfigVmV10(FunctionBlockVM parent)
            : base(parent)
        {
        }

        protected override int MinInputCount
        {
            get
            {
                // Read on each access, so the result follows changes to the block type.
                if (FunctionBlockVm.Type == (byte)ConstDefines.ANDWithRestartTypeId)
                {
                    return 1;
                }
                return 2;
            }
        }
    }
}
