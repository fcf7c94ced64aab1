/*
 * Describes a node of the project tree: its type, parent, caption, ids and path, read-only
 * children, command handlers looked up by CommandID, and factories keyed by node type Guid.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using ZalveLia.Acf;
using ZalveLia.Acf.Core.Authoring;

namespace ZalveLia.Acf.Core.Authoring
{
    public interface IAcfTreeNode : IAcfDocumentProvider
    {
        IAcfTreeNodeType NodeType { get; }

        IAcfTreeNode Parent { get; }

        IAcfSelection Selection { get; }

        string Caption { get; }

        string UniqueId { get; }

        string Path { get; }

        string CanonicalName { get; }

        void Refresh();
        void RefreshChildren();

        void Select();

        string GetEditLabel();
        void SetEditLabel(string label);


        /// <summary>
        /// Read-only to callers; this interface removes children through RemoveChild and has no add
        /// method, while IAcfTreeNodeFactory.AddChildNode returns new nodes.
        /// </summary>
        ReadOnlyCollection<IAcfTreeNode> Nodes { get; }

        IAcfTreeNodeCommand GetCommandHandler(System.ComponentModel.Design.CommandID commandId);

        bool IsCommandHandler(System.ComponentModel.Design.CommandID commandId);

        /// <summary>
        /// Takes a node type Guid, the same kind of value that IAcfTreeNodeType.Guid and Parents
        /// hold.
        /// </summary>
        IAcfTreeNodeFactory GetFactory(Guid nodeTypeGuid);

        void ResetFactories();

        IList<IAcfTreeNodeFactory> Getfactories();

        bool IsDataAttached { get; set; }

        void RemoveChild(IAcfTreeNode child);

        bool IsDocumentOpen { get; }

        IAcfPart Hierarchy { get; }

        uint ItemId { get; }
    }
}
