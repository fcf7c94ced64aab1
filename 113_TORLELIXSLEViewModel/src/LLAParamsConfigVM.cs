/*
 * Plain LLA configuration that allows 2 to 24 inputs; all parameter handling is inherited.
 */
using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    public class LLAParamsConfigVM : LLAParamsConfigVMBase
    {
        public LLAParamsConfigVM(FunctionBlockVM parent) : base(parent)
        {
        }

        protected override int MaxInputCount
        {
            get { return 24; }
        }

        protected override int MinInputCount
        {
            get { return 2; }
        }
    }
}
