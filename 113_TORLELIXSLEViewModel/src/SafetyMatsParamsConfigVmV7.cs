/*
 * Caps the input filter setting for safety mat parameters at 8. All other test-source and
 * advanced-setting behaviour is left to the base class.
 */
namespace TORLELIX.SLE.ViewModel
{
    public class SafetyMatsParamsConfigVmV7 : TestSrcsWithAdvSettingsVM
    {
        private const byte inputFilterMax_ = 8;

        #region Constructors and Destructor
        public SafetyMatsParamsConfigVmV7(SMFFunctionBlockVM parent)
            : base(parent)
        { }
        #endregion

        #region properties

        /// <summary>
        /// Gets range of input filter
        /// </summary>
        public override byte InputFilterMax
        {
            get { return inputFilterMax_; }
        }
        #endregion
    }
}
