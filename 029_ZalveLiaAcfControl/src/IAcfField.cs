using System;

namespace ZalveLia.Acf.Control
{
    /// <summary>
    /// A generic structure element that represent a single variable used inside a structure.
    /// </summary>
    public interface IAcfField : IAcfTypedElement, IAcfSymbolicElement, IAcfNamedPart
    {
        /// <summary>
        /// Position of the field inside its structure.
        /// </summary>
        int Index { get; }
    }
}
