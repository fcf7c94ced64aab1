namespace TORLELIX.SLE.SafetyLogicValidator
{
    /// <summary>
    /// Mute light curtain instance validator.
    /// </summary>
    public class MuteLightCurtainInstanceValidator : SMFInstanceValidator
    {
        /// <summary>
        /// The light curtain sits in the slot just after its mute instance, so its errors are
        /// reported on the mute row. For example, slot 5 maps to row 4.
        /// </summary>
        protected override int GetRowIndex(int fwInstanceID)
        {
            return fwInstanceID - 1;
        }
    }
}
