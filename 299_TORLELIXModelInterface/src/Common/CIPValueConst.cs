namespace TORLELIX.ModelInterface.Common
{
    /// <summary>
    /// Specific attribute value
    /// </summary>
    public static class CIPValueConst
    {
        /// <summary>
        /// A value indicates any instance of CIP object is targeted in some kind of operation
        /// </summary>
        public static readonly ushort AnyInstance = 0xFFFF;
    }
}
