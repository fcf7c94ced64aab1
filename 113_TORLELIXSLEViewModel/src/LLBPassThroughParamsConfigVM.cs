/*
 * Configures a pass-through block limited to exactly one input, because its minimum and maximum
 * input counts are both one.
 */
namespace TORLELIX.SLE.ViewModel
{
    public class LLBPassThroughParamsConfigVM: LLBParamsConfigVMBase
    {
        public LLBPassThroughParamsConfigVM(FunctionBlockVM parent)
            : base(parent) { }

        protected override int MaxInputCount
        { get { return 1; } }

        protected override int MinInputCount
        { get { return 1; } }
    }
}
