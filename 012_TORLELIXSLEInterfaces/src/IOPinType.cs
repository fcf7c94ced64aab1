namespace TORLELIX.SLE.Interfaces
{
    /// <summary>
    /// Controls function block instance terminal direction
    /// </summary>
    public enum IOPinType
    {
        /// <summary>
        /// Input direction
        /// </summary>
        Input,
        /// <summary>
        /// Output direction
        /// </summary>
        Output,
        /// <summary>
        /// Bi-directional
        /// </summary>
        Multi_Functional,
    }
}
