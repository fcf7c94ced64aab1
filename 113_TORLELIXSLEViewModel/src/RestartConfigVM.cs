using TORLELIX.SLE.Interfaces;

namespace TORLELIX.SLE.ViewModel
{
    /// <summary>
    /// Restart configuration: test source settings as in the base class, but Param1 and Param3 are
    /// forced to fixed values on creation.
    /// </summary>
    public class RestartConfigVM : TestSrcsWithAdvSettingsVM
    {
        public RestartConfigVM(SMFFunctionBlockVM parent)
            : base(parent)
        {
            // Resetting the Param1 & Param3 Always Default values when Restart is configured from the Function Matrix Tab.
            ResetParam1AndParam3(); 
        }

        /// <summary>
        /// Resets the param1 and param3.
        /// </summary>
        public void ResetParam1AndParam3()
        {
            // Runs after the base constructor, so these values overwrite any Param1 set during
            // base setup.
            SmfParams.Param1 = 255;
            SmfParams.Param3 = 0;
        }
    }
}
