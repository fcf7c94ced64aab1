using System.Collections.Generic;
using System.ComponentModel;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf
{
    /// <summary>
    /// Instances of this interface provide ability to discover the IAcfDocument they belong to,
    /// and load/store settings pertaining to the IAcfElement.
    /// The element together with all its children and so on is called the thread.
    /// </summary>
    public interface IAcfElement : IAcfVerifiablePart, IAcfCommentedPart, IAcfViewpointProvider
    {
        /// <summary>
        /// A flags value. Test bits with a mask or HasFlag rather than by equality, since several
        /// flags usually apply at once.
        /// </summary>
        AcfElementStatus Status { get; }

        IAcfId Id { get; }
        IAcfDocument Document { get; }

        IAcfElement Root { get; }
        IAcfElement Parent { get; set; }
        string Description { get; }

        /// <summary>
        /// The thread is this element with all its descendants. Only elements assignable to T are
        /// returned.
        /// </summary>
        IEnumerable<T> GetThreadElements<T>() where T : IAcfElement;
        IEnumerable<IAcfCollection> GetCollections();
        IEnumerable<T> GetCollectionsItems<T>() where T : IAcfElement;

        IAcfSymbolicElement ParentSymbolicElement { get; }
        IAcfSymbolicElementTable CreateSymbolicElementTable();
    }
}
