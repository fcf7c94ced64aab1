/*
 * Applies an XML compare result to the last ladder rung so that it takes the shape of the current
 * rung. Each element's Transform attribute drives a document action from ActionsFactory or
 * LdDocument on the ACF parts, and the matching AST member list is edited in step.
 * MergeInstructions reads the single rung element and hands its children to CreateActions, which
 * dispatches on the Transform value. Branch elements go down into their sub-branches, and each
 * sub-branch recurses back into CreateMergeActions. Original lists are snapshots taken before any
 * edit, and live positions are found again by matching Part references. The first step that fails
 * ends the walk and returns false.
 */
namespace SELDALOR.TextBaseLadderEditor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;

    using ZalveLia.Acf;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Ld;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;

    using SELDALOR.TextBaseLadderEditor.Ast;
    using SELDALOR.TextBaseLadderEditor.WbLdDocumentAction;

    /// <summary>
    /// Compare AstNode List
    /// </summary>
    public class MergeInstructionNodes : MergeRungListNodes
    {
        #region Fields
        /// <summary>
        /// Maps each raw character to its XML entity. ConvertEscapeCharacter uses it in reverse to
        /// turn entity text read from InnerXml back into raw characters before that text is
        /// compared with AST names or passed on as parameters.
        /// </summary>
        private readonly Dictionary<string, string> escapeCharacter = new Dictionary<string, string>() { { "&", "&amp;" }, { "<", "&lt;" }, { ">", "&gt;" } };
        /// <summary>
        /// Used both as an XML element name and as the element name for add actions, and compared
        /// case-insensitively wherever it is used.
        /// </summary>
        private const string BranchAstNode = "BranchAstNode";
        /// <summary>
        /// Element name that every child of a branch element must carry; GetAstNodePositionInParent
        /// treats a Locator on it as a direct index.
        /// </summary>
        private const string SubBranchAstNode = "SubBranchAstNode";
        /// <summary>
        /// Marks an element whose InnerXml holds the raw function text in place of a mapped
        /// function name.
        /// </summary>
        private const string UnKnowAstNode = "UNK";
        #endregion

        #region Method

        /// <summary>
        /// Merge Instructions
        /// </summary>
        /// <param name="compareResultDoc">compareResult Doc</param>
        /// <returns>Status</returns>
        protected override bool MergeInstructions(XmlDocument compareResultDoc)
        {
            // The compare result must have exactly one child under the document element, the
            // rung-level node; any other shape fails the merge before any edit is made.
            XmlNode rootNode = compareResultDoc.DocumentElement;
            if (rootNode == null || rootNode.ChildNodes.Count != 1)
            {
                return false;
            }

            // From here on, rootNode is the rung element whose children describe the
            // per-instruction differences.
            rootNode = rootNode.ChildNodes[0];
            string transformValue = this.GetTransformAttrValue(rootNode);
            // A Replace on the rung element clears every statement of the last rung and rebuilds
            // it from the XML children, so no per-child merge follows.
            if (transformValue.Equals("Replace", StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateRungOrSubBranchReplaceAction(this.LastRungAstNode, rootNode);
            }

            // A rung element with no children means no instruction differs, which counts as
            // success.
            if (!rootNode.HasChildNodes)
            {
                return true;
            }

            // When the current rung has fewer members than the last one, the Move children are
            // shifted to the end of the XML. Children are processed in order, so the removals and
            // inserts are then applied before any move.
            if (this.CurRungAstNode.Members.Count < this.LastRungAstNode.Members.Count)
            {
                this.HandleMoveActionToXmlResultEnd(ref rootNode);
            }

            // Snapshot taken before any action runs, because the actions below insert into and
            // remove from LastRungAstNode.Members. Locator counts and Move source indexes refer to
            // this original order.
            List<InstructionAstNode> originalNodeList = this.LastRungAstNode.Members.ToList();
            // CurRungAstNode.Members is the final list that InsertAfter and InsertBefore
            // references are resolved against.
            return this.CreateMergeActions(this.LastRungAstNode, rootNode, originalNodeList, this.CurRungAstNode.Members);
        }

        /// <summary>
        /// Create MergeActions
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">compare result node</param>
        /// <param name="originalNodeList">original node list</param>
        /// <param name="finalNodeList">final node list</param>
        /// <returns>status</returns>
        private bool CreateMergeActions(
            ICollectionAstNode parentNode, 
            XmlNode node,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            // Children are handled in document order. Each one may change parentNode.Members, so
            // later steps find live positions by Part identity and never by fixed indexes.
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                if (!this.CreateActions(parentNode, node.ChildNodes[index], originalNodeList, finalNodeList))
                {
                    // The first child that fails stops the loop, and false goes up to the caller.
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Create action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">compare result node</param>
        /// <param name="originalNodeList">originalNodeList</param>
        /// <param name="finalNodeList">finalNodeList</param>
        /// <returns>Status</returns>
        private bool CreateActions(
            ICollectionAstNode parentNode,
            XmlNode node,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            // Text or comment nodes, and elements without an attribute collection, make the whole
            // merge fail.
            if (node.NodeType != XmlNodeType.Element || node.Attributes == null)
            {
                return false;
            }

            // An element with no Transform is kept, but its contents differ, so the merge goes
            // down into its children.
            string transformValue = this.GetTransformAttrValue(node);
            if (string.IsNullOrWhiteSpace(transformValue))
            {
                return this.CreateMergeChildNodesAction(parentNode, node, originalNodeList, finalNodeList);
            }

            // A plain "Insert" appends at the current end of the live member list.
            if (transformValue.Equals("Insert", StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateAddNewInstructionAction(parentNode, node, parentNode.Members.Count);
            }

            if (transformValue.Equals("Remove", StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateDeleteInstructionAction(parentNode, node, originalNodeList);
            }

            if (transformValue.Equals("Replace", StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateInstructionReplaceAction(parentNode, node, originalNodeList);
            }

            // The exact value "InsertBefore()", with empty parentheses, means insert at index 0.
            // It must be tested before the general Contains("InsertBefore") case below, which
            // would otherwise find an empty reference name.
            if (transformValue.Equals("InsertBefore()", StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateAddNewInstructionAction(parentNode, node, 0);
            }

            // Move values have the form "Move:start-end", parsed by GetMoveActionStartEndIndex.
            if (transformValue.Contains("Move:"))
            {
                return this.CreateMoveInstructionAction(parentNode, node, originalNodeList);
            }

            // Values such as "InsertAfter[1](Foo)" name a reference node "Foo" and its occurrence
            // 1. The new instruction is placed relative to where that reference sits in the live
            // list.
            if (transformValue.Contains("InsertAfter") || transformValue.Contains("InsertBefore"))
            {
                string insertRefNodeName;
                int insertRefNodeCount;
                if (!this.GetInsertRefNodeInfo(transformValue, out insertRefNodeName, out insertRefNodeCount))
                {
                    return false;
                }

                // The reference is found in the final list by name and occurrence count.
                int refNodePosition = this.GetAstNodePositionInParent(finalNodeList, insertRefNodeName, insertRefNodeCount);
                // Its live position is the first live member whose tree string equals that of the
                // reference, compared case-insensitively.
                int parentPosition = this.GetInsertAstNodePositionInParent(parentNode.Members.ToList(), finalNodeList[refNodePosition]);
                // A reference with no structurally equal live node fails the merge.
                if (parentPosition == -1)
                {
                    return false;
                }

                int inserPosition = 0;
                // With the reference at live index 2, InsertAfter gives position 3 and
                // InsertBefore gives position 2.
                if (transformValue.Contains("InsertAfter"))
                {
                    inserPosition = parentPosition + 1;
                }
                else if (transformValue.Contains("InsertBefore"))
                {
                    inserPosition = parentPosition;
                }

                return this.CreateAddNewInstructionAction(parentNode, node, inserPosition);
            }

            return false;
        }

        /// <summary>
        /// Create ChildNode action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">node</param>
        /// <param name="originalNodeList">originalNodeList</param>
        /// <param name="finalNodeList">finalNodeList</param>
        /// <returns>Status</returns>
        private bool CreateMergeChildNodesAction(
            ICollectionAstNode parentNode,
            XmlNode node,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            // An element without Transform must have children; otherwise nothing can be merged and
            // the step fails.
            if (node.NodeType != XmlNodeType.Element || !node.HasChildNodes)
            {
                return false;
            }

            // A changed non-branch element, for example one with different parameters, is handled
            // as a replace: delete, then re-add at the same spot. Only branches are merged
            // sub-branch by sub-branch.
            if (!this.GetSymbolFunctionMapingName(node.Name).Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                return this.CreateInstructionReplaceAction(parentNode, node, originalNodeList);
            }

            return this.CreateMergeBranchNodeAction(parentNode, node, originalNodeList, finalNodeList);
        }

        /// <summary>
        /// Create Merge BranchNodeAction
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">node</param>
        /// <param name="originalNodeList">originalNodeList</param>
        /// <param name="finalNodeList">finalNodeList</param>
        /// <returns>Status</returns>
        private bool CreateMergeBranchNodeAction(
            ICollectionAstNode parentNode,
            XmlNode node,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            if (node.NodeType != XmlNodeType.Element || !node.HasChildNodes)
            {
                return false;
            }

            // When the branch has more Remove children than Insert children, its Move children are
            // pushed to the end so they run after the removals.
            if (this.IsDelteSubBranchOperation(node))
            {
                this.HandleMoveActionToXmlResultEnd(ref node);                
            }
            
            // A missing Locator counts as occurrence 0; a non-numeric one fails.
            int nodeLocator;
            if (!this.GetLocatorAttrValue(node, out nodeLocator))
            {
                return false;
            }

            // Finds the branch in the pre-edit snapshot by element name and occurrence, then its
            // live index by Part identity.
            int nodeIndex = this.GetAstNodePositionInParent(originalNodeList, node.Name, nodeLocator);
            int insertNodeIndex = this.GetNodePositionInNewList(parentNode, originalNodeList[nodeIndex]);
            if (insertNodeIndex == -1 || insertNodeIndex > parentNode.Members.Count)
            {
                return false;
            }

            // The same name and occurrence in the final list give the sub-branch list the branch
            // must end up with. If that entry is not a BranchAstNode the list stays null, and any
            // sub-branch element without Transform then makes CreateMergeExistSubBranchNodeAction
            // fail.
            int finalNodeIndex = this.GetAstNodePositionInParent(finalNodeList, node.Name, nodeLocator);
            BranchAstNode finalNode = finalNodeList[finalNodeIndex] as BranchAstNode;
            IList<InstructionAstNode> finalNodeSubBrancheLists = null;
            if (finalNode != null)
            {
                finalNodeSubBrancheLists = finalNode.Members;
            }

            BranchAstNode branchNode = parentNode.Members[insertNodeIndex] as BranchAstNode;
            if (branchNode == null)
            {
                return false;
            }

            // Snapshot of the sub-branches before they change; sub-branch Locator and Move indexes
            // refer to this order.
            List<InstructionAstNode> originalSubBranches = branchNode.Members.ToList();
            // With exactly two sub-branches, a leading Remove may be reordered behind the other
            // child by HandleRemoveActionToXmlResultEnd, so it is applied second.
            if (branchNode.Members.Count == 2)
            {
                this.HandleRemoveActionToXmlResultEnd(ref node);
            }

            for (int childCount = 0; childCount < node.ChildNodes.Count; childCount++)
            {
                if (!this.CreateMergeSubBranchNodeAction(branchNode, node.ChildNodes[childCount], insertNodeIndex, originalSubBranches, finalNodeSubBrancheLists))
                {
                    return false;
                }

                // Inserting, removing or moving a sub-branch restructures the nested ACF branch
                // parts. After every child, the sub-branch AST nodes are therefore rebound to the
                // current parts so the next child finds them.
                this.ResetBranchAstNodeParts(branchNode, branchNode.Part as IAcfBranch);
            }

            return true;
        }

        /// <summary>
        /// Create SubBranch Action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <param name="originalNodeList">originalNodeList</param>
        /// <param name="finalNodeList">finalNodeList</param>
        /// <returns>Status</returns>
        private bool CreateMergeSubBranchNodeAction(
            ICollectionAstNode parentNode,
            XmlNode node,
            int branchNodeIndex,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            // Every child of a branch element must be a SubBranch element; any other name fails.
            if (!node.Name.Equals(SubBranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            string transformValue = this.GetTransformAttrValue(node);
            // Any Transform that contains "Insert" ("Insert", "InsertBefore()",
            // "InsertAfter[n](...)", "InsertBefore[n](...)") creates a new sub-branch.
            if (transformValue.Contains("Insert"))
            {
                return             this.CreateMergeNewSubBranchNodeAction(parentNode, node, branchNodeIndex);
            }

            // With no move requested, an existing sub-branch is merged, replaced or removed.
            if (!transformValue.Contains("Move:"))
            {
                return this.CreateMergeExistSubBranchNodeAction(parentNode, node, branchNodeIndex, originalNodeList, finalNodeList);
            }

            return this.CreateMoveSubBranchAction(parentNode, node, branchNodeIndex, originalNodeList);
        }

        /// <summary>
        /// Create New Sub Branch Node Action
        /// </summary>
        /// <param name="branchAstNode">branchAstNode</param>
        /// <param name="node">node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <returns>Status</returns>
        private bool CreateMergeNewSubBranchNodeAction(ICollectionAstNode branchAstNode, XmlNode node, int branchNodeIndex)
        {
            string transformValue = this.GetTransformAttrValue(node);
            int insertCount = 0;
            // Putting a sub-branch first cannot be done by adding after an anchor, so it goes
            // through CreateInsertToStartPositionSubAction, and insertCount stays 0.
            if (transformValue.Equals("InsertBefore()", StringComparison.CurrentCultureIgnoreCase))
            {
                if (!this.CreateInsertToStartPositionSubAction(branchAstNode, node, branchNodeIndex))
                {
                    return false;
                }
            }
            else
            {                
                int currentSubBrachIndex = 0;
                if (transformValue.Equals("Insert", StringComparison.CurrentCultureIgnoreCase))
                {
                    // A plain "Insert" anchors on the last live sub-branch, so the new one is
                    // appended.
                    currentSubBrachIndex = branchAstNode.Members.Count - 1;
                }
                else if (transformValue.Contains("InsertAfter") || transformValue.Contains("InsertBefore"))
                {
                    string insertRefNodeName;
                    int insertRefNodeCount;
                    if (!this.GetInsertRefNodeInfo(transformValue, out insertRefNodeName, out insertRefNodeCount))
                    {
                        return false;
                    }

                    if (transformValue.Contains("InsertAfter"))
                    {                        
                        // The new sub-branch is always added after an anchor sub-branch.
                        // InsertAfter[n] anchors on n; InsertBefore[n] anchors on n-1. For
                        // example, InsertBefore[2] anchors on 1 and the new sub-branch lands at
                        // index 2.
                        currentSubBrachIndex = insertRefNodeCount;
                    }
                    else if (transformValue.Contains("InsertBefore"))
                    {
                        currentSubBrachIndex = insertRefNodeCount - 1;    
                    }

                    // InsertBefore[0] gives -1 and fails; the first position is only reached
                    // through "InsertBefore()".
                    if (currentSubBrachIndex < 0)
                    {
                        return false;
                    }
                }
                   
                // The anchor must be a SubBranchAstNode; its Part is where the new ACF sub-branch
                // is created.
                SubBranchAstNode subBranchAstNode = branchAstNode.Members[currentSubBrachIndex] as SubBranchAstNode;
                if (subBranchAstNode == null)
                {
                    return false;
                }

                if (!this.CreateInsertSubBranchAction(subBranchAstNode, node))
                {
                    return false;
                }
            
                // The AST node goes right after the anchor, matching where the ACF sub-branch was
                // created.
                insertCount = currentSubBrachIndex + 1;
            }        
 
            // The AST node is added only after the ACF action succeeded, so the two lists keep the
            // same order.
            InstructionAstNode subBranchNode = this.CreateInstructionAstNode(node);
            if (subBranchNode != null)
            {
                branchAstNode.Members.Insert(insertCount, subBranchNode);
            }

            return true;
        }

        /// <summary>
        /// Create InsertToStartPosition Sub Action
        /// </summary>
        /// <param name="branchAstNode">branchAstNode</param>
        /// <param name="node">node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <returns>Status</returns>
        private bool CreateInsertToStartPositionSubAction(ICollectionAstNode branchAstNode, XmlNode node, int branchNodeIndex)
        {
            // Only a BranchAstNode can be wrapped, and only one whose part sits directly in a
            // rung.
            BranchAstNode designBranchAstNode = branchAstNode as BranchAstNode;
            if (designBranchAstNode == null)
            {
                return false;
            }

            IAcfRung rung = designBranchAstNode.Part.Parent as IAcfRung;
            if (rung == null)
            {
                return false;
            }

            // A new branch is created in the rung just after the existing one, at branchNodeIndex
            // + 1.
            IWbldDocumentAction addDesignBranchAction = ActionsFactory.AddInstructionAction();
            addDesignBranchAction.ParentExpressionProvider = rung;
            addDesignBranchAction.PositionIndex = branchNodeIndex + 1;
            addDesignBranchAction.NodeElementName = BranchAstNode;

            IAcfBranch designBranch = addDesignBranchAction.Do() as IAcfBranch;
            if (designBranch == null)
            {
                return false;
            }

            // The XML children, the new sub-branch's instructions, fill the first sub-branch of
            // the new branch in order.
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                if (!this.AddInstructionAction(designBranch.SubBranches[0], node.ChildNodes[index], index))
                {
                    return false;
                }
            }

            // The existing branch is then moved into the new branch's second sub-branch at
            // position 0. The new content ends up first and the old sub-branches follow, nested in
            // the second slot.
            IWbldDocumentAction moveDesignBranch = ActionsFactory.MoveInstructionAction();
            moveDesignBranch.ParentExpressionProvider = designBranch.SubBranches[1];
            moveDesignBranch.CurInstructionNode = designBranchAstNode;
            moveDesignBranch.PositionIndex = 0;
            moveDesignBranch.Do();

            // The AST branch now stands for the new outer branch; the caller's
            // ResetBranchAstNodeParts rebinds its sub-branch nodes afterwards.
            designBranchAstNode.Part = designBranch;
            return true;
        }        
        
        /// <summary>
        /// Create Insert SubBranch Action
        /// </summary>
        /// <param name="parentSubNode">parentSubNode</param>
        /// <param name="node">node</param>
        /// <returns>Status</returns>
        private bool CreateInsertSubBranchAction(ICollectionAstNode parentSubNode, XmlNode node)
        {
            // The anchor must already be bound to an ACF sub-branch, since the new sub-branch is
            // created from that part.
            SubBranchAstNode subBranchAstNode = parentSubNode as SubBranchAstNode;
            if (subBranchAstNode == null || subBranchAstNode.Part == null)
            {
                return false;
            }

            // Adding a SubBranch element under the anchor's part returns the new ACF sub-branch,
            // which then receives the XML children at positions 0, 1, 2 and so on.
            IWbldDocumentAction doAction = ActionsFactory.AddInstructionAction();
            doAction.ParentExpressionProvider = subBranchAstNode.Part as IAcfExpressionCollectionProvider;
            doAction.NodeElementName = node.Name;
            IAcfSubBranch doElement = doAction.Do() as IAcfSubBranch;
            if (doElement == null)
            {
                return false;
            }

            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                if (!this.AddInstructionAction(doElement, node.ChildNodes[index], index))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Create Move SubBranch Action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <param name="originalNodeList">original Node List</param>
        /// <returns>Status</returns>
        private bool CreateMoveSubBranchAction(ICollectionAstNode parentNode, XmlNode node, int branchNodeIndex, IList<InstructionAstNode> originalNodeList)
        {
            // An empty parent has nothing to move.
            if (!parentNode.HasMembers)
            {
                return false;
            }

            BranchAstNode branchAstNode = parentNode as BranchAstNode;
            if (branchAstNode == null)
            {
                return false;
            }

            // With exactly two sub-branches any move is a swap, done by exchanging the statements
            // of the two sub-branches.
            if (branchAstNode.Members.Count == 2)
            {
                return this.CreateReverseSubBranchAction(parentNode);
            }

            // For "Move:0-2", startMoveIndex is 0 and endMoveIndex is 2.
            int startMoveIndex, endMoveIndex;
            string transformValue = this.GetTransformAttrValue(node);
            if (!this.GetMoveActionStartEndIndex(transformValue, out startMoveIndex, out endMoveIndex))
            {
                return false;
            }

            // The start index refers to the pre-edit snapshot; the sub-branch's live position is
            // found by Part identity.
            SubBranchAstNode originalSubBranch = originalNodeList[startMoveIndex] as SubBranchAstNode;
            int currentMoveIndex = this.GetNodePositionInNewList(parentNode, originalSubBranch);
            if (currentMoveIndex == -1 || currentMoveIndex > parentNode.Members.Count)
            {
                return false;
            }

            SubBranchAstNode currentMoveNode = parentNode.Members[currentMoveIndex] as SubBranchAstNode;
            if (currentMoveNode == null)
            {
                return false;
            }

            // The sub-branch is first removed from the ACF structure, then from the AST list, and
            // the remaining AST sub-branches are rebound to the restructured parts.
            if (!this.CreateRemoveSubBranchAction(parentNode, currentMoveNode, branchNodeIndex))
            {
                return false;
            }

            branchAstNode.Members.Remove(currentMoveNode);
            this.ResetBranchAstNodeParts(branchAstNode, branchAstNode.Part as IAcfBranch);

            // The destination is anchored on the sub-branch before the end index. For "Move:2-0"
            // this gives -1, so the branch is wrapped as in "InsertBefore()" and the AST node goes
            // to index 0.
            int dstIdnex = endMoveIndex - 1;
            if (dstIdnex == -1)
            {
                if (!this.CreateInsertToStartPositionSubAction(branchAstNode, node, branchNodeIndex))
                {
                    return false;
                }

                branchAstNode.Members.Insert(dstIdnex + 1, currentMoveNode);
                return true;
            }

            // An end index past the last sub-branch is clamped, so the moved sub-branch is
            // appended.
            if (dstIdnex >= branchAstNode.Members.Count)
            {
                dstIdnex = branchAstNode.Members.Count - 1;
            }

            SubBranchAstNode endSubBrachAstNode = branchAstNode.Members[dstIdnex] as SubBranchAstNode;
            if (endSubBrachAstNode == null || endSubBrachAstNode.Part == null)
            {
                return false;
            }

            // The ACF content is rebuilt from the XML children under the anchor, while the
            // original AST node object is reinserted right after the anchor. Its Part is rebound
            // by the caller's ResetBranchAstNodeParts.
            if (!this.CreateInsertSubBranchAction(endSubBrachAstNode, node))
            {
                return false;
            }

            branchAstNode.Members.Insert(dstIdnex + 1, currentMoveNode);
            return true;
        }
        
        /// <summary>
        /// Create Reverse Sub Branch Action
        /// </summary>
        /// <param name="parentNode">parent node</param>
        /// <returns> status </returns>
        private bool CreateReverseSubBranchAction(ICollectionAstNode parentNode)
        {
            // Used only when the branch part has exactly two sub-branches.
            IAcfBranch branch = parentNode.CollectionNodePart as IAcfBranch;
            if (branch == null || parentNode.Members.Count != 2)
            {
                return false;
            }

            SubBranchAstNode subBranchAstNode = parentNode.Members[0] as SubBranchAstNode;
            if (subBranchAstNode == null)
            {
                return false;
            }

            // Snapshot of the first sub-branch's instructions, taken before any move, because its
            // statements are about to be mixed with those of the second sub-branch.
            IList<InstructionAstNode> childBranchSubNodeList = subBranchAstNode.Members.ToList();

            // Statements of the second sub-branch go to the front of the first. Iterating in
            // reverse and inserting at 0 keeps their order: A, B inserts B, then A, giving A, B.
            foreach (IAcfExpression expression in branch.SubBranches[1].Statements.Reverse())
            {
                LdDocument.MoveExpressionCommand(expression, branch.SubBranches[0], 0);
            }

            // The instructions that were originally in the first sub-branch, known from the
            // snapshot, then move to the second sub-branch the same way, which completes the swap.
            foreach (InstructionAstNode instructionAstNode in childBranchSubNodeList.Reverse())
            {
                LdDocument.MoveExpressionCommand(instructionAstNode.Part, branch.SubBranches[1], 0);
            }

            return true;
        }

        /// <summary>
        /// Create Merge ExistSubBranchNode Action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <param name="originalNodeList">originalNodeList</param>
        /// <param name="finalNodeList">finalNodeList</param>
        /// <returns>Status</returns>
        private bool CreateMergeExistSubBranchNodeAction(
            ICollectionAstNode parentNode,
            XmlNode node,
            int branchNodeIndex,
            IList<InstructionAstNode> originalNodeList,
            IList<InstructionAstNode> finalNodeList)
        {
            int nodeLocator;
            // The Locator here is used directly as the sub-branch index in the pre-edit snapshot.
            if (!this.GetLocatorAttrValue(node, out nodeLocator))
            {
                return false;
            }

            SubBranchAstNode subBranchAstNode = originalNodeList[nodeLocator] as SubBranchAstNode;
            if (subBranchAstNode == null)
            {
                return false;
            }

            List<InstructionAstNode> originalNodeSubBranchList = subBranchAstNode.Members.ToList();
            string transformValue = this.GetTransformAttrValue(node);
            // No Transform means the sub-branch stays, and its instructions are merged recursively
            // against the final sub-branch at the same index.
            if (string.IsNullOrWhiteSpace(transformValue))
            {
                // Without a final sub-branch list, the code falls through to the closing return
                // false.
                if (finalNodeList != null)
                {
                    SubBranchAstNode finalAstNode = finalNodeList[nodeLocator] as SubBranchAstNode;
                    if (finalAstNode == null)
                    {
                        return false;
                    }

                    List<InstructionAstNode> finalNodeSubBrancheLists = finalAstNode.Members.ToList();
                    return this.CreateMergeActions(subBranchAstNode, node, originalNodeSubBranchList, finalNodeSubBrancheLists);
                }
            }
            else
            {
                // Replace clears the sub-branch and rebuilds it from the XML children.
                if (transformValue.Equals("Replace", StringComparison.CurrentCultureIgnoreCase))
                {
                        return this.CreateRungOrSubBranchReplaceAction(subBranchAstNode, node);
                }
                else if (transformValue.Equals("Remove", StringComparison.CurrentCultureIgnoreCase))
                {
                    // Remove first rearranges and deletes the ACF branch structure, then drops the
                    // AST node. Only an ACF failure stops the AST removal.
                    if (!this.CreateRemoveSubBranchAction(parentNode, subBranchAstNode, branchNodeIndex))
                    {
                        return false;
                    }

                    parentNode.Members.Remove(subBranchAstNode);
                    return true;
                }
            }

            // Any other Transform on an existing sub-branch is unsupported and fails.
            return false;
        }

        /// <summary>
        /// Create RemoveSubBranchAction
        /// </summary>
        /// <param name="branchNode">branch Node</param>
        /// <param name="subBranchNode">sub branch Node</param>
        /// <param name="branchNodeIndex">branchNodeIndex</param>
        /// <returns>bool</returns>
        private bool CreateRemoveSubBranchAction(ICollectionAstNode branchNode, ICollectionAstNode subBranchNode, int branchNodeIndex)
        {
            BranchAstNode branchAstNode = branchNode as BranchAstNode;
            SubBranchAstNode subBranchAstNode = subBranchNode as SubBranchAstNode;
            if (branchAstNode == null || subBranchAstNode == null)
            {
                return false;
            }

            // The sub-branch's part is one side of a two-way branch part, and that branch sits
            // inside an enclosing sub-branch or, at the top level, the rung.
            IAcfBranch branchPart = subBranchAstNode.Part.Parent as IAcfBranch;
            IAcfSubBranch subBranchPart = subBranchAstNode.Part.Parent.Parent as IAcfSubBranch;
            if (branchPart == null || subBranchPart == null)
            {
                return false;
            }

            // The sibling of the removed sub-branch keeps its content; it is whichever of the two
            // sub-branches is not the removed one.
            IAcfSubBranch removeChildSubBranch = branchPart.SubBranches[0];
            if (removeChildSubBranch == subBranchAstNode.Part)
            {
                removeChildSubBranch = branchPart.SubBranches[1];
            }

            // At rung level, only a sibling whose first statement is a branch, the nested rest of
            // the sub-branches, is lifted into the rung just after the branch's index, and the AST
            // branch is rebound to it.
            if (subBranchPart is IAcfRung)
            {
                if (removeChildSubBranch.Statements.Count != 0)
                {
                    IAcfBranch removeBranch = removeChildSubBranch.Statements[0] as IAcfBranch;
                    if (removeBranch != null)
                    {
                        LdDocument.MoveExpressionCommand(removeBranch, subBranchPart, branchNodeIndex + 1);
                        branchAstNode.Part = removeBranch;
                    }
                }
            }
            else
            {
                // Inside a nested level, where the enclosing sub-branch holds this branch as its
                // single statement in the form read by GetSubBranchExpressionList, the sibling's
                // statements are moved to its front in reverse so their order is kept.
                foreach (IAcfExpression expression in removeChildSubBranch.Statements.Reverse())
                {
                    LdDocument.MoveExpressionCommand(expression, subBranchPart, 0);
                }
            }

            // The two-way branch part is deleted last, after its surviving content has been moved
            // out.
            LdDocument.CreateDeleteCommands(branchPart);
            return true;
        }

        /// <summary>
        /// Create RungOrSubBranchReplace Action
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">Current Compare result node</param>
        /// <returns>Status</returns>
        private bool CreateRungOrSubBranchReplaceAction(ICollectionAstNode parentNode, XmlNode node)
        {
            if (node.Attributes == null)
            {
                return false;
            }

            string transformValue = this.GetTransformAttrValue(node);
            // Only a Replace request rebuilds a container; any other value fails without changes.
            if (!transformValue.Equals("Replace", StringComparison.CurrentCultureIgnoreCase))
            {
                return false;
            }

            // The parent must be a rung or a sub-branch node whose Part is of the matching ACF
            // type; otherwise there is nothing to clear.
            IAcfExpressionCollectionProvider rungProvider = null;
            RungAstNode rungAstNode = parentNode as RungAstNode;
            if (rungAstNode != null)
            {
                rungProvider = rungAstNode.Part as IAcfRung;
            }

            SubBranchAstNode subBranchAstNode = parentNode as SubBranchAstNode;
            if (subBranchAstNode != null)
            {
                rungProvider = subBranchAstNode.Part as IAcfSubBranch;
            }

            if (rungProvider == null)
            {
                return false;
            }

            // The statements are copied first because each delete changes the collection being
            // walked.
            List<IAcfExpression> originalExpression = rungProvider.Statements.ToList();
            foreach (IAcfExpression instructionExpression in originalExpression)
            {
                IWbldDocumentAction deleteExpressionAction = ActionsFactory.DeleteInstructionAction();
                // The delete action takes an AST node, so each expression is wrapped in a
                // temporary FunctionAstNode that only carries the part.
                deleteExpressionAction.CurInstructionNode = new FunctionAstNode() { Part = instructionExpression };
                deleteExpressionAction.Do();
            }

            // The AST members are cleared to match the now empty container.
            parentNode.Members.Clear();
            if (!node.HasChildNodes)
            {
                return true;
            }

            // Children are added at indexes 0, 1, 2 and so on, so the rebuilt order follows the
            // XML.
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                if (!this.CreateAddNewInstructionAction(parentNode, node.ChildNodes[index], index))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Create AddNew InstructionAction
        /// </summary>
        /// <param name="parentNode">parentNode</param>
        /// <param name="node">Current Compare result node</param>
        /// <param name="index">index position</param>
        /// <returns>Status</returns>
        private bool CreateAddNewInstructionAction(ICollectionAstNode parentNode, XmlNode node, int index)
        {
            // The ACF statement is created first; on failure the AST list is left untouched.
            IAcfExpressionCollectionProvider nextParent = parentNode.CollectionNodePart as IAcfExpressionCollectionProvider;
            if (nextParent == null)
            {
                return false;
            }

            if (!this.AddInstructionAction(nextParent, node, index))
            {
                return false;
            }

            // The new AST node is inserted at the same index, which keeps AST members aligned with
            // the container's statements.
            InstructionAstNode changedNode = this.CreateInstructionAstNode(node);
            if (changedNode != null)
            {
                parentNode.Members.Insert(index, changedNode);
            }

            return true;
        }

        /// <summary>
        /// Add Instruction Action
        /// </summary>
        /// <param name="parentPart">parent Part</param>
        /// <param name="node">Current Compare result node</param>
        /// <param name="index">node Index</param>
        /// <returns>Status</returns>
        private bool AddInstructionAction(IAcfExpressionCollectionProvider parentPart, XmlNode node, int index)
        {
            // A branch element must carry sub-branch children, because each sub-branch is filled
            // from one child below.
            bool isBranchNode = node.Name.Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase);
            if (isBranchNode && !node.HasChildNodes)
            {
                return false;
            }

            // Valid positions run from 0 to Statements.Count, where Count appends; -1, a not-found
            // position from the callers, is rejected.
            if (index == -1 || index > parentPart.Statements.Count)
            {
                return false;
            }

            IWbldDocumentAction action = ActionsFactory.AddInstructionAction();
            action.ParentExpressionProvider = parentPart;
            action.PositionIndex = index;
            // The XML name is turned back into its key name through FunctionNameMapping before the
            // element is created.
            action.NodeElementName = this.GetSymbolFunctionMapingName(node.Name);
            action.NodeElementParamList = this.GetCurrentNodeParamList(node);
            IAcfExpression retPart = action.Do();
            if (retPart == null)
            {
                return false;
            }

            // A plain instruction is complete once created; only branches need their sub-branches
            // filled.
            if (!isBranchNode)
            {
                return true;
            }

            IAcfBranch branchExpression = retPart as IAcfBranch;
            if (branchExpression == null)
            {
                return false;
            }

            // The created branch has two sub-branches; the first two XML children fill them, each
            // with its own instructions at consecutive positions.
            for (int count = 0; count < 2; count++)
            {
                IAcfSubBranch subBranch = branchExpression.SubBranches[count];
                XmlNode subBranchNode = node.ChildNodes[count];
                for (int expIndex = 0; expIndex < subBranchNode.ChildNodes.Count; expIndex++)
                {
                    if (!this.AddInstructionAction(subBranch, subBranchNode.ChildNodes[expIndex], expIndex))
                    {
                        return false;
                    }
                }
            }

            // Two or fewer children need no extra sub-branches.
            if (node.ChildNodes.Count <= 2)
            {
                return true;
            }

            // Each further sub-branch is created from the previous last sub-branch, and the
            // returned sub-branch becomes the anchor for the next one. For four children, the
            // third is created from SubBranches[1] and the fourth from the third, which gives the
            // nested form GetSubBranchExpressionList flattens.
            IAcfSubBranch lastSubBranch = branchExpression.SubBranches[1];
            for (int brCount = 2; brCount < node.ChildNodes.Count; brCount++)
            {
                IWbldDocumentAction subAction = ActionsFactory.AddInstructionAction();
                subAction.ParentExpressionProvider = lastSubBranch;
                subAction.NodeElementName = node.ChildNodes[brCount].Name;
                lastSubBranch = subAction.Do() as IAcfSubBranch;
                if (lastSubBranch == null)
                {
                    return false;
                }

                XmlNode subNode = node.ChildNodes[brCount];
                for (int inx = 0; inx < subNode.ChildNodes.Count; inx++)
                {
                    if (!this.AddInstructionAction(lastSubBranch, subNode.ChildNodes[inx], inx))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Create Delete InstructionAction
        /// </summary>
        /// <param name="parentNode">Modified AstNode</param>
        /// <param name="node">Current Compare result node</param>
        /// <param name="originalNodeList">Original AstNode List</param>
        /// <returns>Status</returns>
        private bool CreateDeleteInstructionAction(ICollectionAstNode parentNode, XmlNode node, IList<InstructionAstNode> originalNodeList)
        {
            int nodeLocator;
            if (!this.GetLocatorAttrValue(node, out nodeLocator))
            {
                return false;
            }

            // For UNK elements the raw text is the name; otherwise the XML name is mapped back.
            // Entities in that text are converted, because InnerXml keeps them escaped while AST
            // names hold raw characters.
            string deleteNodeName = node.Name.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase) ? node.InnerXml : this.GetSymbolFunctionMapingName(node.Name);
            int originalIndex = this.GetAstNodePositionInParent(originalNodeList, this.ConvertEscapeCharacter(deleteNodeName), nodeLocator);

            // The Locator-th node of that name in the original list is found, and then its live
            // position by Part identity.
            int currentNodePositon = this.GetNodePositionInNewList(parentNode, originalNodeList[originalIndex]);
            if (currentNodePositon == -1 || currentNodePositon > parentNode.Members.Count)
            {
                return false;
            }

            // The live AST node is passed to the delete action, and the same entry is then removed
            // from the AST list so both stay aligned.
            IWbldDocumentAction deleteAction = ActionsFactory.DeleteInstructionAction();
            deleteAction.CurInstructionNode = parentNode.Members[currentNodePositon];
            deleteAction.Do();

            parentNode.Members.RemoveAt(currentNodePositon);
            return true;
        }

        /// <summary>
        /// Create InstructionReplace Action
        /// </summary>
        /// <param name="parentNode">Modified AstNode</param>
        /// <param name="node">Current Compare result node</param>
        /// <param name="originalNodeList">Original AstNode List</param>
        /// <returns>Status</returns>
        private bool CreateInstructionReplaceAction(ICollectionAstNode parentNode, XmlNode node, IList<InstructionAstNode> originalNodeList)
        {
            // A replace needs child content to rebuild the instruction from.
            if (node.NodeType != XmlNodeType.Element || !node.HasChildNodes)
            {
                return false;
            }

            int nodeLocator;
            if (!this.GetLocatorAttrValue(node, out nodeLocator))
            {
                return false;
            }

            string deleteNodeName = node.Name.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase) ? node.InnerXml : this.GetSymbolFunctionMapingName(node.Name);
            int originalIndex = this.GetAstNodePositionInParent(originalNodeList, this.ConvertEscapeCharacter(deleteNodeName), nodeLocator);
            // The live position is read before the delete, because afterwards the old node is gone
            // and could no longer be found. The new instruction then takes the slot the old one
            // occupied.
            int currentNodePositon = this.GetNodePositionInNewList(parentNode, originalNodeList[originalIndex]);           

            // Both steps always run, and the result is true only when both the delete and the add
            // succeeded.
            bool deleteRet = this.CreateDeleteInstructionAction(parentNode, node, originalNodeList);
            bool addRet = this.CreateAddNewInstructionAction(parentNode, node, currentNodePositon);

            return deleteRet && addRet;
        }

        /// <summary>
        /// Create MoveInstruction Action
        /// </summary>
        /// <param name="parentNode">Modified AstNode</param>
        /// <param name="node">Current Compare result node</param>
        /// <param name="originalNodeList">Original AstNode List</param>
        /// <returns>Status</returns>
        private bool CreateMoveInstructionAction(ICollectionAstNode parentNode, XmlNode node, IList<InstructionAstNode> originalNodeList)
        {
            IAcfExpressionCollectionProvider expressionCollectionProvider = parentNode.CollectionNodePart as IAcfExpressionCollectionProvider;
            if (expressionCollectionProvider == null)
            {
                return false;
            }

            int startMoveIndex, endMoveIndex;
            string transformValue = this.GetTransformAttrValue(node);
            // For "Move:3-1", startMoveIndex is 3 and endMoveIndex is 1.
            if (!this.GetMoveActionStartEndIndex(transformValue, out startMoveIndex, out endMoveIndex))
            {
                return false;
            }

            IWbldDocumentAction moveAction = ActionsFactory.MoveInstructionAction();
            moveAction.ParentExpressionProvider = expressionCollectionProvider;
            // The source node comes from the pre-edit snapshot, since the start index refers to
            // the original order.
            moveAction.CurInstructionNode = originalNodeList[startMoveIndex];
            // A destination past the end is clamped to the last live index; with three members,
            // "Move:0-5" moves to index 2.
            if (endMoveIndex >= parentNode.Members.Count)
            {
                endMoveIndex = parentNode.Members.Count - 1;
            }

            moveAction.PositionIndex = endMoveIndex;
            moveAction.Do();

            // After the ACF move, the old AST entry is found by Part and moved in the AST list to
            // the same destination, so both orders match.
            int currentMoveIndex = this.GetNodePositionInNewList(parentNode, originalNodeList[startMoveIndex]);
            if (currentMoveIndex == -1 || currentMoveIndex > parentNode.Members.Count)
            {
                return false;
            }

            parentNode.Members.RemoveAt(currentMoveIndex);
            parentNode.Members.Insert(endMoveIndex, moveAction.CurInstructionNode);
            return true;
        }

        /// <summary>
        /// Get Node Position In New List
        /// </summary>
        /// <param name="parentNode">parent Node</param>
        /// <param name="instructionAstNode">instructionAstNode</param>
        /// <returns>position index</returns>
        private int GetNodePositionInNewList(ICollectionAstNode parentNode, InstructionAstNode instructionAstNode)
        {
            // A node without Part can never match and yields -1.
            if (instructionAstNode.Part == null)
            {
                return -1;
            }

            // Matching is by reference equality of Part, so the lookup still works after earlier
            // inserts and removals have shifted indexes.
            for (int index = 0; index < parentNode.Members.Count; index++)
            {
                if (parentNode.Members[index].Part == instructionAstNode.Part)
                {
                    return index;
                }
            }

            return -1;
        }

        /// <summary>
        /// Get Ast Node Position In Parent
        /// </summary>
        /// <param name="originalNodeList">original Node List</param>
        /// <param name="nodeName">nodeName</param>
        /// <param name="nodeLocator">nodeLocator</param>
        /// <returns>node position in parent</returns>
        private int GetAstNodePositionInParent(IList<InstructionAstNode> originalNodeList, string nodeName, int nodeLocator)
        {
            int originalIndex = 0;
            int findSameElementCount = 0;
            // Sub-branches are addressed by position, so their Locator is already the index.
            if (nodeName.Equals(SubBranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                return nodeLocator;
            }

            // Only the name matters. For [A, B, A, C], name A and locator 1, the first A raises
            // the match count to 1, B is passed, and the second A matches, which returns 2.
            foreach (InstructionAstNode instructionAstNode in originalNodeList)
            {
                string currentNodeName = null;
                if (instructionAstNode is BranchAstNode)
                {
                    currentNodeName = BranchAstNode;
                }

                FunctionAstNode functionAstNode = instructionAstNode as FunctionAstNode;
                if (functionAstNode != null)
                {
                    currentNodeName = functionAstNode.Name;
                }

                // Nodes that are neither branches nor named functions are skipped without
                // advancing the index.
                if (string.IsNullOrWhiteSpace(currentNodeName))
                {
                    continue;
                }

                // Non-matching names only advance the index, not the occurrence count.
                if (!currentNodeName.Equals(nodeName, StringComparison.CurrentCultureIgnoreCase))
                {
                    originalIndex++;
                    continue;
                }

                if (findSameElementCount == nodeLocator)
                {
                    break;
                }

                findSameElementCount++;
                originalIndex++;
            }

            // If fewer matching occurrences exist than the locator asks for, the loop runs out and
            // the index after the last counted node is returned.
            return originalIndex;
        }

        /// <summary>
        /// get Insert AstNode Position In Parent
        /// </summary>
        /// <param name="parentNodeList">parentNodeList</param>
        /// <param name="insertNode">insert node</param>
        /// <returns>Position</returns>
        private int GetInsertAstNodePositionInParent(IList<InstructionAstNode> parentNodeList, InstructionAstNode insertNode)
        {
            // Nodes are compared by their tree string, so the first structurally identical live
            // node wins when duplicates exist.
            string inssertNodeString = insertNode.ToTreeString(0);
            for (int index = 0; index < parentNodeList.Count; index++)
            {
                if (string.Equals(inssertNodeString, parentNodeList[index].ToTreeString(0), StringComparison.CurrentCultureIgnoreCase))
                {
                    return index;
                }
            }

            return -1;
        }    

        /// <summary>
        /// Get InsertRefNode Info
        /// </summary>
        /// <param name="transformValue">transform Value</param>
        /// <param name="insertRefNodeName">insert Ref Node Name</param>
        /// <param name="insertRefNodeCount">insert Ref Node Count</param>
        /// <returns>status</returns>
        private bool GetInsertRefNodeInfo(string transformValue, out string insertRefNodeName, out int insertRefNodeCount)
        {
            // The defaults describe "no reference found"; they stay in place when the method
            // returns false.
            insertRefNodeName = string.Empty;
            insertRefNodeCount = -1;
            if (!transformValue.Contains("(") || !transformValue.Contains(")"))
            {
                return false;
            }

            int leftBracketIndex = transformValue.IndexOf("(", StringComparison.Ordinal);
            // The name is everything between the first "(" and the last character. For
            // "InsertAfter[2](Foo)" this gives "Foo", and for "InsertBefore()" an empty name.
            insertRefNodeName = transformValue.Substring(leftBracketIndex + 1, transformValue.Length - leftBracketIndex - 2);
            string refNodeInfo = transformValue.Substring(0, leftBracketIndex);
            // Without a bracketed count the reference is the first occurrence, count 0.
            if (!refNodeInfo.Contains("["))
            {
                insertRefNodeCount = 0;
                return true;
            }

            int refNodeCountLeftIndex = refNodeInfo.IndexOf("[", StringComparison.Ordinal);
            int refNodeCountRightIndex = refNodeInfo.IndexOf("]", StringComparison.Ordinal);
            // The count between "[" and "]" must parse as an integer, or the whole reference is
            // rejected.
            return int.TryParse(refNodeInfo.Substring(refNodeCountLeftIndex + 1, refNodeCountRightIndex - refNodeCountLeftIndex - 1), out insertRefNodeCount);
        }

        /// <summary>
        /// Get TransformAttr Value
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>transformValue</returns>
        private string GetTransformAttrValue(XmlNode node)
        {
            // Returns an empty string, never null, when the attribute is absent, so callers can
            // call Equals and Contains directly.
            if (node.Attributes == null || node.Attributes.Count == 0)
            {
                return string.Empty;
            }

            XmlAttribute transformAttribute = node.Attributes["Transform"];
            if (transformAttribute == null)
            {
                return string.Empty;
            }

            return transformAttribute.Value;
        }

        /// <summary>
        /// Get Locator Attr Value
        /// </summary>
        /// <param name="node">node</param>
        /// <param name="locatorAttrValue">locatorAttrValue</param>
        /// <returns>Status</returns>
        private bool GetLocatorAttrValue(XmlNode node, out int locatorAttrValue)
        {
            // Missing attributes fail, a missing Locator counts as occurrence 0, and a non-numeric
            // Locator fails.
            locatorAttrValue = 0;
            if (node.Attributes == null)
            {
                return false;
            }

            XmlAttribute locatorAttribute = node.Attributes["Locator"];
            if (locatorAttribute == null)
            {
                return true;
            }

            return int.TryParse(locatorAttribute.Value, out locatorAttrValue);
        }

        /// <summary>
        /// Get Current Node ParamList
        /// </summary>
        /// <param name="node">node</param>
        /// <returns> paramList </returns>
        private IList<string> GetCurrentNodeParamList(XmlNode node)
        {
            // Branch and sub-branch elements carry structure, not parameters.
            if (node.Name.Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase) || node.Name.Equals(SubBranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                return null;
            }

            if (!node.HasChildNodes)
            {
                return null;
            }

            List<string> paramList = new List<string>();
            // An UNK element yields a single entry, its unescaped inner text, which
            // CreateInstructionAstNode uses as the function name.
            if (node.Name.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                string funcName = node.InnerXml;
                paramList.Add(this.ConvertEscapeCharacter(funcName));
            }
            else
            {
                // For other instructions the parameters are the children of the first child
                // element, taken in order with entities converted.
                XmlNode parentNode = node.ChildNodes[0];
                if (parentNode != null && parentNode.HasChildNodes)
                {
                    foreach (XmlNode paramNode in parentNode.ChildNodes)
                    {
                        string param = paramNode.InnerXml;
                        paramList.Add(this.ConvertEscapeCharacter(param));
                    }
                }
            }            

            return paramList;
        }

        /// <summary>
        /// Get Move Action StartEndIndex
        /// </summary>
        /// <param name="transformValue">Transform Attribute Value</param>
        /// <param name="startIndex">Start Move Node Position</param>
        /// <param name="endIndex">End Move Node Position</param>
        /// <returns> Status </returns>
        private bool GetMoveActionStartEndIndex(string transformValue, out int startIndex, out int endIndex)
        {
            startIndex = -1;
            endIndex = -1;
            // The value must look like "Move:start-end". The start is read between the first ":"
            // and the first "-", and the end is read after that "-".
            if (!transformValue.Contains("Move"))
            {
                return false;
            }

            int sourceIndexPosition = transformValue.IndexOf(":", StringComparison.Ordinal);
            int destinationIndexPosition = transformValue.IndexOf("-", StringComparison.Ordinal);
            if (!int.TryParse(transformValue.Substring(sourceIndexPosition + 1, destinationIndexPosition - sourceIndexPosition - 1), out startIndex))
            {
                return false;
            }

            if (!int.TryParse(transformValue.Substring(destinationIndexPosition + 1, transformValue.Length - destinationIndexPosition - 1), out endIndex))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Get AstNode symbol FunctionMapingName
        /// </summary>
        /// <param name="funName">ast node name</param>
        /// <returns>symbol function name</returns>
        private string GetSymbolFunctionMapingName(string funName)
        {
            // FunctionNameMapping is searched in reverse: a name found among its values, in any
            // case, is replaced by the key of the first matching entry. Names not found there are
            // returned unchanged.
            if (AstNodeCompareUitlity.FunctionNameMapping.Values.Contains(funName, StringComparer.CurrentCultureIgnoreCase))
            {
                funName = AstNodeCompareUitlity.FunctionNameMapping.First(x => x.Value.Equals(funName, StringComparison.CurrentCultureIgnoreCase)).Key;
            }

            return funName;
        }

        /// <summary>
        /// Handle Move Action To XmlResult End
        /// </summary>
        /// <param name="node">node</param>
        private void HandleMoveActionToXmlResultEnd(ref XmlNode node)
        {
            // The Move children are collected first and moved afterwards, because changing
            // ChildNodes during the foreach would disturb the enumeration.
            List<XmlElement> nodeLists = new List<XmlElement>();
            foreach (XmlElement childNode in node.ChildNodes)
            {
                if (this.GetTransformAttrValue(childNode).Contains("Move:"))
                {
                    nodeLists.Add(childNode);
                }
            }

            // Removing and appending each one keeps the Move children in their original relative
            // order at the end.
            foreach (XmlElement moveNode in nodeLists)
            {
                node.RemoveChild(moveNode);
                node.AppendChild(moveNode);
            }
        }

        /// <summary>
        /// Handle Remove Action To Xml Result End
        /// </summary>
        /// <param name="node">node</param>
        private void HandleRemoveActionToXmlResultEnd(ref XmlNode node)
        {
            if (node.ChildNodes.Count < 2)
            {
                return;
            }

            // With two children, a Remove in first place is put after the other child, so it runs
            // second.
            if (node.ChildNodes.Count == 2)
            {
                XmlNode removeNode = node.ChildNodes[0];
                if (!this.GetTransformAttrValue(removeNode).Contains("Remove"))
                {
                    return;
                }

                node.RemoveChild(removeNode);
                node.AppendChild(removeNode);
                return;
            }

            // With three or more children, only the first InsertAfter child is looked at.
            int insertRemoveChildNodeIndex = -1;
            XmlNode insertReferenceNode = null;
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                XmlNode currentNode = node.ChildNodes[index];
                if (this.GetTransformAttrValue(currentNode).Contains("InsertAfter"))
                {
                    insertRemoveChildNodeIndex = index;
                    insertReferenceNode = currentNode;
                    break;
                }
            }

            // Nothing changes when there is no InsertAfter child, or when it is already the last
            // child.
            if (insertReferenceNode == null || insertRemoveChildNodeIndex == node.ChildNodes.Count - 1)
            {
                return;
            }

            List<XmlNode> checkRemoveNodeList = new List<XmlNode>();
            for (int index = insertRemoveChildNodeIndex + 1; index < node.ChildNodes.Count; index++)
            {
                XmlNode currentNode = node.ChildNodes[index];
                if (this.GetTransformAttrValue(currentNode).Contains("Remove"))
                {
                    checkRemoveNodeList.Add(currentNode);
                }
            }

            // Exactly one Remove must follow the InsertAfter; with none or several, the order is
            // left alone.
            if (checkRemoveNodeList.Count != 1)
            {
                return;
            }

            string insertRefNodeName;
            int insertRefNodeCount;
            string transformValue = this.GetTransformAttrValue(insertReferenceNode);
            if (!this.GetInsertRefNodeInfo(transformValue, out insertRefNodeName, out insertRefNodeCount))
            {
                return;
            }

            int removeNodeLocation;
            if (!this.GetLocatorAttrValue(checkRemoveNodeList[0], out removeNodeLocation))
            {
                return;
            }

            // The Remove is pulled ahead only when the insert's reference count is not below its
            // Locator. For example, InsertAfter[2] followed by a Remove with Locator 1 runs the
            // Remove first.
            if (insertRefNodeCount < removeNodeLocation)
            {
                return;
            }

            node.RemoveChild(checkRemoveNodeList[0]);
            node.InsertBefore(checkRemoveNodeList[0], insertReferenceNode);
        }

        /// <summary>
        /// Create InstructionAstNode
        /// </summary>
        /// <param name="node">mergenode</param>
        /// <returns>new instruction node</returns>
        private InstructionAstNode CreateInstructionAstNode(XmlNode node)
        {
            // Returns null for anything but an element, and callers then skip the AST insert.
            if (node == null || node.NodeType != XmlNodeType.Element)
            {
                return null;
            }

            string fName = this.GetSymbolFunctionMapingName(node.Name);
            InstructionAstNode changedNode;
            // A new branch node gets two empty sub-branch nodes, matching the two sub-branches the
            // add action creates. Their Part values are left unset here.
            if (fName.Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                BranchAstNode bAstNode = new BranchAstNode();
                SubBranchAstNode subBranchAstNode1 = new SubBranchAstNode();
                SubBranchAstNode subBranchAstNode2 = new SubBranchAstNode();
                bAstNode.Members.Add(subBranchAstNode1);
                bAstNode.Members.Add(subBranchAstNode2);
                changedNode = bAstNode;
            }
            else if (fName.Equals(SubBranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                changedNode = new SubBranchAstNode();
            }
            else if (fName.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                UnKnowFunc unKonwNode = new UnKnowFunc();
                IList<string> funcNameList = this.GetCurrentNodeParamList(node);
                // An UNK node is built only when exactly one function text is found.
                if (funcNameList.Count != 1)
                {
                    return null;
                }

                unKonwNode.Name = funcNameList[0];
                changedNode = unKonwNode;
            }
            else
            {
                // Any other name becomes a FunctionAstNode with the mapped name.
                changedNode = new FunctionAstNode() { Name = fName };
            }

            return changedNode;
        }

        /// <summary>
        /// Reset Part of BranchAstNode
        /// </summary>
        /// <param name="branchAstNode">branchAstNode</param>
        /// <param name="branchPart">branchPart</param>
        private void ResetBranchAstNodeParts(ICollectionAstNode branchAstNode, IAcfBranch branchPart)
        {
            BranchAstNode branchNode = branchAstNode as BranchAstNode;
            if (branchNode == null)
            {
                return;
            }

            List<IAcfExpression> originalSubBranchPart = new List<IAcfExpression>();
            // The nested two-way ACF branches are flattened into one list of sub-branch parts, in
            // display order.
            this.GetSubBranchExpressionList(branchPart, ref originalSubBranchPart);
            // Rebinding happens only when the flattened count equals the AST sub-branch count;
            // otherwise all bindings stay as they were.
            if (originalSubBranchPart.Count != branchNode.Members.Count)
            {
                return;
            }

            for (int index = 0; index < originalSubBranchPart.Count; index++)
            {
                // Nodes are rebound by position. A mismatched type stops the loop, so only the
                // earlier nodes keep their new parts.
                SubBranchAstNode designSubBranchAstNode = branchNode.Members[index] as SubBranchAstNode;
                if (designSubBranchAstNode == null)
                {
                    return;
                }

                IAcfSubBranch subBranchPart = originalSubBranchPart[index] as IAcfSubBranch;
                if (subBranchPart == null)
                {
                    return;
                }

                designSubBranchAstNode.Part = subBranchPart;
            }
        }

        /// <summary>
        /// Get SubBranch Expression List
        /// </summary>
        /// <param name="branchPart">branchPart</param>
        /// <param name="subBranchPartList">subBranchPartList</param>
        private void GetSubBranchExpressionList(IAcfBranch branchPart, ref List<IAcfExpression> subBranchPartList)
        {
            // Each side of a two-way branch is either a real sub-branch or a holder whose only
            // statement is a further branch. For sub0 {X} and sub1 {branch(subA {Y}, subB {Z})},
            // the result is [sub0, subA, subB].
            IAcfCollection<IAcfExpression> subPartExpression1 = branchPart.SubBranches[0].Statements;
            if (subPartExpression1.Count == 1)
            {
                IAcfBranch expressionBranch = subPartExpression1[0] as IAcfBranch;
                if (expressionBranch != null)
                {
                    this.GetSubBranchExpressionList(expressionBranch, ref subBranchPartList);
                }
                else
                {
                    subBranchPartList.Add(branchPart.SubBranches[0]);
                }
            }
            else
            {
                subBranchPartList.Add(branchPart.SubBranches[0]);
            }

            IAcfCollection<IAcfExpression> subPartExpression2 = branchPart.SubBranches[1].Statements;
            // Only a single-statement sub-branch is checked for nesting; two or more statements
            // always count as a real sub-branch.
            if (subPartExpression2.Count == 1)
            {
                IAcfBranch expressionBranch = subPartExpression2[0] as IAcfBranch;
                if (expressionBranch != null)
                {
                    this.GetSubBranchExpressionList(expressionBranch, ref subBranchPartList);
                    return;
                }

                subBranchPartList.Add(branchPart.SubBranches[1]);
                return;
            }

            subBranchPartList.Add(branchPart.SubBranches[1]);
        }

        /// <summary>
        /// IsDelte SubBranchOperation
        /// </summary>
        /// <param name="node">node</param>
        /// <returns>status</returns>
        private bool IsDelteSubBranchOperation(XmlNode node)
        {
            int removeChildCount = 0;
            int insertChildCount = 0;
            for (int index = 0; index < node.ChildNodes.Count; index++)
            {
                // Only exact "Remove" values count as removals, while any value containing
                // "Insert" counts as an insert.
                string transformValue = this.GetTransformAttrValue(node.ChildNodes[index]);
                if (transformValue.Equals("Remove", StringComparison.CurrentCultureIgnoreCase))
                {
                    removeChildCount++;
                }

                if (transformValue.Contains("Insert"))
                {
                    insertChildCount++;
                }
            }

            // A tie counts as no deletion, so the Move children keep their place.
            return removeChildCount > insertChildCount;
        }

        /// <summary>
        /// Convert EscapeCharacter String
        /// </summary>
        /// <param name="convertString">convert string</param>
        /// <returns>converted string</returns>
        private string ConvertEscapeCharacter(string convertString)
        {
            // "&amp;" is unescaped first, so text like "&amp;lt;" becomes "<", not "&lt;".
            foreach (KeyValuePair<string, string> escapeCh in this.escapeCharacter)
            {
                // Only the three entities in escapeCharacter are converted; any other entity text
                // stays as it is.
                if (convertString.Contains(escapeCh.Value))
                {
                    convertString = convertString.Replace(escapeCh.Value, escapeCh.Key);
                }
            }

            return convertString;
        }

        #endregion
    }
}
