using System.Collections.Specialized;

namespace LORLEVEX.Model.DPI.BasicParameters
{
    /// <summary>
    /// a bit enum parameter item
    /// </summary>
    public interface IDpiBasicParameterItemBit
        :IDpiBasicParameterItemEnum
    {
        /// <summary>
        /// The bits of this parameter item
        /// </summary>
        BitVector32 AvailableBits { get; }
    }
}
