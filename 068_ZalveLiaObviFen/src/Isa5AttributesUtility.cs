/*
 * Combines bit-flag masks for variable attributes with an element's status. ValidateAttributes
 * only ORs flags into the caller's mask: elements that are not modifiable get the full read-only
 * set, and elements that are not external get the protected bit.
 */
namespace ZalveLia.ObviFen
{
    using ZalveLia.Acf;

    public static class Isa5AttributesUtility
    {
        #region Public Fields

        /// <summary>
        /// Each named flag is a distinct single bit, so they can be ORed into one int mask.
        /// </summary>
        public const int Dimension = 0x200;
        public const int Attribute = 0x400;
        public const int Direction = 0x800;
        public const int IsRetained = 0x1000;
        public const int StringSize = 0x2000;
        public const int UserAddress = 0x4000;

        public static readonly int DefaultVariableAttributes = 0;
        /// <summary>
        /// Sets all six named flags plus bits 0x10 through 0x100, but not the protected bit 0x1.
        /// </summary>
        public static readonly int ReadOnlyVariableAttributes = 0x10 |
                                                                0x20 |
                                                                0x40 |
                                                                0x80 |
                                                                0x100 |
                                                                Dimension |
                                                                Attribute |
                                                                Direction |
                                                                IsRetained |
                                                                StringSize |
                                                                UserAddress;
        public static readonly int ProtectedVariableAttributes = 0x1;
        public static readonly int ProtectedReadOnlyVariableAttributes = ProtectedVariableAttributes |
                                                                         ReadOnlyVariableAttributes;
        /// <summary>
        /// Includes the protected bit but leaves out 0x20, 0x40, 0x80, Dimension and StringSize.
        /// </summary>
        public static readonly int OutputParameterAttributes = ProtectedVariableAttributes |
                                                               0x10 |
                                                               0x100 |
                                                               Attribute |
                                                               Direction |
                                                               IsRetained |
                                                               UserAddress;

        #endregion Public Fields

        #region Public Methods

        public static int ValidateAttributes(int attributes, AcfElementStatus status)
        {
            // Each status flag must be set for its test to pass; for example, attributes 0 with a
            // status lacking Modifiable becomes ReadOnlyVariableAttributes.
            if ((status & AcfElementStatus.Modifiable) != AcfElementStatus.Modifiable)
            {
                attributes |= ReadOnlyVariableAttributes;
            }

            if ((status & AcfElementStatus.External) != AcfElementStatus.External)
            {
                attributes |= ProtectedVariableAttributes;
            }

            // Bits set in the input are never cleared.
            return attributes;
        }

        #endregion Public Methods
    }
}
