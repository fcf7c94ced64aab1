/*
 * Describes a tree node type editor by a name, a Guid and an integer priority.
 */
using System;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTreeNodeTypeEditor
    {
        string Name { get; }
        Guid Guid { get; }
        int Priority { get; }
    }
}
