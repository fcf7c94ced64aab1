using System.Collections.Generic;

namespace LORLEVEX.PresentationModels
{
    /// <summary>
    /// Describes one datatype. Size is text, not a number, so callers must not do arithmetic on it.
    /// </summary>
    public interface IDatatypeInfo
    {
        /// <summary>
        /// Gets the list of datatype members.
        /// </summary>
        IReadOnlyList<IDatatypeMember> DatatypeMemberList { get; }

        /// <summary>
        /// Gets the datatype type.
        /// </summary>
        string Type { get; }

        /// <summary>
        /// Gets the datatype name.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the datatype size.
        /// </summary>
        string Size { get; }
    }
}
