/*
 * Covariant node source: a provider of a derived node type can stand in for a base-type provider.
 */
using System.Collections.Generic;

namespace Trending.Common.Nodes
{
    public interface INodeProvider<out T>
    {
        IEnumerable<T> GetNodes();
    }
}
