namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Identity Object data value constants defintion
    /// </summary>
    public static class IdentityValueConstants
    {
        /// <summary>
        /// Vendor ID
        /// </summary>
        public static readonly ushort VendorID_AB = 0x0001;
    }
}
