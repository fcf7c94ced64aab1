/*
 * Decides whether a tree node may be deleted, given a child, or renamed by gathering the edit
 * parts that change would touch and passing them to one query-edit call. Each public method starts
 * from the part selected on the node's nearest VSC parent and uses that part to find the
 * IAcfQueryEdit service. It then adds the part from the node's own VSC info, and for deletes and
 * renames it walks the subtree through GetAllChildrensPart. When no service is found the change is
 * allowed. The three methods differ only in how much of the tree below the node they collect.
 */
using System;
using System.Collections.Generic;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Authoring.Vsc;
using ZalveLia.Acf.Core.Rights;

namespace ZalveLia.Acf.Core.Authoring
{
    public static class MakeModifiableUtils
    {
        public static bool MakeModifiableForDeleting(AcfTreeNode node)
        {
            IAcfQueryEditPart parentPart = GetParentPath(node);
            List<IAcfQueryEditPart> queryEditParts = new List<IAcfQueryEditPart> { parentPart };

            // The service is looked up from the parent's part, so when no such service is found
            // the method returns true without querying anything.
            IAcfQueryEdit queryEdit = AcfPart.GetServiceFromPart(parentPart, typeof(IAcfQueryEdit)) as IAcfQueryEdit;
            if (queryEdit == null)
                return true;

            // The node's own part comes from its VSC info, not from the node itself; VSC info that
            // is not an IAcfQueryEditPart adds nothing.
            IAcfQueryEditPart part = node.GetNodeVscInfo() as IAcfQueryEditPart;
            if (part != null)
            {
                queryEditParts.Add(part);
            }

            // True collects descendants with VSC info whether or not they serialize into their
            // parent's folder.
            GetAllChildrensPart(node, queryEditParts, true);

            bool isModifiable = EditUtils.QueryEditWithExceptionHandling(queryEdit, queryEditParts, false);
            return isModifiable;
        }

        public static bool MakeModifiableForAddingChild(AcfTreeNode node)
        {
            IAcfQueryEditPart parentPart = GetParentPath(node);
            List<IAcfQueryEditPart> queryEditParts = new List<IAcfQueryEditPart> { parentPart };

            IAcfQueryEdit queryEdit = AcfPart.GetServiceFromPart(parentPart, typeof(IAcfQueryEdit)) as IAcfQueryEdit;
            if (queryEdit == null)
                return true;

            IAcfQueryEditPart part = node.GetNodeVscInfo() as IAcfQueryEditPart;
            if (part != null)
            {
                queryEditParts.Add(part);
            }
            // No descendants are collected, so existing children are not part of this query.
            bool isModifiable = EditUtils.QueryEditWithExceptionHandling(queryEdit, queryEditParts, false);
            return isModifiable;
        }

        public static bool MakeModifiableForRenaming(AcfTreeNode node)
        {
            IAcfQueryEditPart parentPart = GetParentPath(node);
            List<IAcfQueryEditPart> queryEditParts = new List<IAcfQueryEditPart> { parentPart };

            IAcfQueryEdit queryEdit = AcfPart.GetServiceFromPart(parentPart, typeof(IAcfQueryEdit)) as IAcfQueryEdit;
            if (queryEdit == null)
                return true;

            IAcfQueryEditPart part = node.GetNodeVscInfo() as IAcfQueryEditPart;
            if (part != null)
            {
                queryEditParts.Add(part);
            }

            // With false, an AcfTreeNode child counts on its own only when
            // UseParentFolderForSerialization() is true; any other child falls to the
            // Selection.Element branch.
            GetAllChildrensPart(node, queryEditParts, false);

            bool isModifiable = EditUtils.QueryEditWithExceptionHandling(queryEdit, queryEditParts, false);
            return isModifiable;            
        }

        /// <summary>
        /// Returns the part selected on the nearest VSC parent, or null when there is no parent,
        /// selection or element, or when the element is not an IAcfQueryEditPart.
        /// </summary>
        private static IAcfQueryEditPart GetParentPath(AcfTreeNode node)
        {
            AcfTreeNode wrappedParentNode = node.FindVscParent();
            if (wrappedParentNode == null || wrappedParentNode.Selection == null || wrappedParentNode.Selection.Element == null)
                return null;

            return wrappedParentNode.Selection.Element as IAcfQueryEditPart;
        }

        /// <summary>
        /// Appends, without duplicates, the parts found below node, going depth first through
        /// AcfTreeNode children.
        /// </summary>
        private static void GetAllChildrensPart(AcfTreeNode node, List<IAcfQueryEditPart> queryEditParts, bool includeFileSystemPortNode)
        {
            foreach (IAcfTreeNode child in node.Nodes)
            {
                // Example for a rename, where the flag is false: a child AcfTreeNode with VSC info
                // whose UseParentFolderForSerialization returns false skips this branch, so only
                // its Selection.Element is considered; its own children are still visited.
                if (child is IAcfVscInfo && child is IAcfQueryEditPart && child is AcfTreeNode
                    && (includeFileSystemPortNode || ((AcfTreeNode)child).UseParentFolderForSerialization()))
                {
                        var childAdd = child as IAcfQueryEditPart;
                        if (!queryEditParts.Contains(childAdd))
                            queryEditParts.Add(childAdd);

                        //add parent node
                        AcfTreeNode wrappedParentNode = ((AcfTreeNode)child).FindVscParent();
                        if (wrappedParentNode != null)
                            if (wrappedParentNode.Selection != null)
                                if (wrappedParentNode.Selection.Element != null)
                                    if (wrappedParentNode.Selection.Element is IAcfQueryEditPart)
                                    {
                                        IAcfQueryEditPart parentAdd = wrappedParentNode.Selection.Element as IAcfQueryEditPart;
                                        if (!queryEditParts.Contains(parentAdd))
                                            queryEditParts.Add(parentAdd);
                                    }
                }
                else
                {
                    if (child.Selection != null)
                        if (child.Selection.Element is IAcfVscInfo)
                            if (child.Selection.Element is IAcfQueryEditPart)
                            {
                                var childAdd = child.Selection.Element as IAcfQueryEditPart;
                                if (!queryEditParts.Contains(childAdd))
                                    queryEditParts.Add(childAdd);
                            }
                }

                // Recursion runs whichever branch was taken, so children that added nothing still
                // have their descendants visited.
                if (child is AcfTreeNode)
                    GetAllChildrensPart(child as AcfTreeNode, queryEditParts, includeFileSystemPortNode);
            }
        }
    }
}
