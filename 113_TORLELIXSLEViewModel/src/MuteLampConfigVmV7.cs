using TORLELIX.ModelInterface.Common;
using TORLELIX.SLE.Interfaces;
using TORLELIX.SLE.Globalization;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// View model of mute lamp configuration.
    /// </summary>
    public class MuteLampConfigVmV7 : MuteLampConfigVM
    {
        public MuteLampConfigVmV7(FunctionBlockVM parent)
            : base(parent)
        {
            // Mute lamp blocks get a single default output configuration.
            OutputConfigDefaultCount = 1;
        }
    }
}
