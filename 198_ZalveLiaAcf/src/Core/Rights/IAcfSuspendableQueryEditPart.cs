using System;

namespace ZalveLia.Acf.Core.Rights
{
    /// <summary>
    /// A query-edit part whose checks can be suspended for a scope.
    /// </summary>
    public interface IAcfSuspendableQueryEditPart : IAcfQueryEditPart, IAcfPart
    {
        /// <summary>
        /// suspend the queryedit of this part or all its descendants
        /// </summary>
        /// <param name="isSuspendingDescendants">Suspend the children or the descendants it holds </param>
        IDisposable SuspendQueryEdit(bool isSuspendingDescendants);

        /// <summary>
        /// Is Queryedit of this part or all its descendants suspended
        /// </summary>
        bool IsQueryEditSuspended(bool isQueryingDescendants);        
    }
}
