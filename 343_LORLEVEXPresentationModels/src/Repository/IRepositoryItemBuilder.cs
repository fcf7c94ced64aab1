/*
 * Builds a repository item from a source object for one interface type.
 */
using System;

namespace LORLEVEX.PresentationModels.Repository
{
    public interface IRepositoryItemBuilder
    {
        /// <summary>
        /// ModelRepository picks a builder by exact equality with this Type.
        /// </summary>
        Type GetInterfaceItemType { get; }

        IRepositoryItem Create(object source);
    }
}
