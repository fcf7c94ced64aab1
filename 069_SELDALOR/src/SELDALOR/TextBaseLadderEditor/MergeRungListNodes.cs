/*
 * Reconciles a freshly parsed list of rung AST nodes with the previous parse, so that existing
 * graphic rungs are reused instead of rebuilt. The override of MergeRungList first restores the
 * caret from the undo or redo stack, then compares rung counts. With equal counts, rungs are
 * paired by index. With more rungs, new graphic rungs are inserted around the caret row. With
 * fewer rungs, delete commands are issued for rungs near the selection. Each path builds an
 * index-aligned copy of the old list for the private MergeRungList overload, which copies each old
 * Part onto the new node, strips empty branches and refreshes every rung whose text differs.
 */
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Utility;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using SELDALOR.TextBaseLadderEditor.Ast;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace SELDALOR.TextBaseLadderEditor
{
    public class MergeRungListNodes : MergeRung
    {
        /// <summary>
        /// Both properties are set for each index during the merge loop, so that MergeInstructions
        /// in a subclass can read the pair being compared.
        /// </summary>
        protected RungAstNode LastRungAstNode { get; private set; }
        protected RungAstNode CurRungAstNode { get; private set; }

        /// <summary>
        /// Receives the XML diff of one changed rung pair; returning false makes the caller rebuild
        /// that rung through RefreshRungAstNode. This base version returns false, so every changed
        /// rung is refreshed.
        /// </summary>
        protected virtual bool MergeInstructions(XmlDocument compareResultDoc)
        {
            return false;
        }

        protected override bool MergeRungList(RungListAstNode curRungList, RungListAstNode lastRungList)
        {
            // Must run before the count branches, because the add and delete paths read
            // StartCaretTextPosition and CaretTextPosition.
            GetMergeRungRedoUndoCaretPostion();

            if (curRungList.Members.Count == lastRungList.Members.Count)
            {
                return RungTextChangeMerge(curRungList, lastRungList);
            }
            else if (curRungList.Members.Count > lastRungList.Members.Count)
            {
                return RungTextAddMerge(curRungList, lastRungList);
            }
            else if (curRungList.Members.Count < lastRungList.Members.Count)
            {
                return RungTextDeleteMerge(curRungList, lastRungList);
            }
            return false;
        }

        private void GetMergeRungRedoUndoCaretPostion()
        {
            if (IsUndoAction | IsRedoAction)
            {
                // Undo and redo each pop their own stack and set start and current caret to the
                // same position, so the row logic sees a collapsed selection; an empty stack
                // leaves both positions as they were.
                if (IsUndoAction && UndoCaretStack.Count != 0)
                {
                    CaretTextPosition = StartCaretTextPosition = UndoCaretStack.Pop();
                }
                else if (IsRedoAction && RedoCaretStack.Count != 0)
                {
                    CaretTextPosition = StartCaretTextPosition = RedoCaretStack.Pop();
                }
            }
        }

        private bool RungTextChangeMerge(RungListAstNode curRungList, RungListAstNode lastRungList)
        {
            // Equal counts mean the rungs are matched purely by index.
            return MergeRungList(curRungList, lastRungList.Members);
        }

        private bool RungTextAddMerge(RungListAstNode curRungList, RungListAstNode lastRungList)
        {
            IList<RungAstNode> lastEnumerator = lastRungList.Members.ToList();
            int startRow = StartCaretTextPosition.Line;
            int currRow = CaretTextPosition.Line;
            int replacedColumn = CaretTextPosition.Character;
            // Here deletedCount holds the number of added rungs: 5 rungs now against 3 before
            // gives 2.
            int deletedCount = curRungList.Members.Count - lastEnumerator.Count;
            int userActionRow = startRow > currRow ? startRow : currRow;

            // If the caret row is at or past the end of the old list, there is no old rung to
            // anchor the insertion, and the merge reports false.
            if (userActionRow >= lastRungList.Members.Count)
            {
                return false;
            }

            // Rungs above the caret row are unchanged, so their graphic Part is carried over by
            // index.
            for (int i = 0; i < userActionRow; i++)
            {
                RungAstNode rungAstNode = lastRungList.Members[i];
                curRungList.Members[i].Part = rungAstNode.Part;
            }

            // If the caret is past column 0, or the old caret line was empty, the caret row keeps
            // its old rung and new rungs follow it. Example: with row 2, column 4 and one rung
            // added, the new rung is index 3. With column 0 on a non-empty line, the new rung
            // takes index 2 instead.
            if (replacedColumn != 0 || LastContent[userActionRow].Length == 0)
            {
                RungAstNode rungAstNode = lastRungList.Members[userActionRow];
                curRungList.Members[userActionRow].Part = rungAstNode.Part;
            }

            for (int i = 1; i <= deletedCount; i++)
            {
                if (replacedColumn == 0 && LastContent[userActionRow].Length != 0)
                {
                    RungAstNode curRungAstNode = curRungList.Members[userActionRow + i - 1];
                    IAcfRung acfRung = InsertBeforeRung(userActionRow + i - 1);
                    curRungAstNode.Part = acfRung;
                    // The graphics for the new rung are built from its AST, and the node is
                    // inserted into lastEnumerator so that later indexes line up with curRungList.
                    MergeEntireRung.GraphicsFromText((IAstNode)curRungAstNode, acfRung);
                    lastEnumerator.Insert(userActionRow + i - 1, curRungAstNode);
                }
                else
                {
                    RungAstNode curRungAstNode = curRungList.Members[userActionRow + i];
                    IAcfRung acfRung = InsertBeforeRung(userActionRow + i);
                    curRungAstNode.Part = acfRung;
                    MergeEntireRung.GraphicsFromText((IAstNode)curRungAstNode, acfRung);
                    lastEnumerator.Insert(userActionRow + i, curRungAstNode);
                }
            }

            // lastEnumerator now has old count plus added count entries, which equals the new
            // count.
            return MergeRungList(curRungList, lastEnumerator);
        }

        private bool RungTextDeleteMerge(RungListAstNode curRungList, RungListAstNode lastRungList)
        {
            IList<RungAstNode> lastEnumerator = lastRungList.Members.ToList();
            int deletedCount = lastEnumerator.Count - curRungList.Members.Count;
            int startRow = StartCaretTextPosition.Line;
            int currRow = CaretTextPosition.Line;
            int startColumn = StartCaretTextPosition.Character;
            int endColumn = CaretTextPosition.Character;

            // lastRungList is never shrunk, but lastEnumerator is, so old rungs are read at
            // advancing indexes while removals repeat at a fixed index.
            for (int i = 1; i <= deletedCount; i++)
            {
                if (startRow > currRow)
                {
                    // The selection ran upward. With column 0, the caret row itself goes. Example:
                    // currRow 1 with 2 deleted deletes old rungs 1 and 2, removing copy index 1
                    // twice. Otherwise the partial first line survives, and rungs from currRow + 1
                    // go.
                    if (endColumn == 0)
                    {
                        RungAstNode rungAstNode = lastRungList.Members[currRow + i - 1];
                        LdDocument.CreateDeleteCommands(rungAstNode.Part);
                        lastEnumerator.RemoveAt(currRow);
                    }
                    else
                    {
                        RungAstNode rungAstNode = lastRungList.Members[currRow + i];
                        LdDocument.CreateDeleteCommands(rungAstNode.Part);
                        lastEnumerator.RemoveAt(currRow + 1);
                    }
                }
                else if (startRow < currRow)
                {
                    // The selection ran downward; the same rule applies, anchored at startRow.
                    if (startColumn == 0)
                    {
                        RungAstNode rungAstNode = lastRungList.Members[startRow + i - 1];
                        LdDocument.CreateDeleteCommands(rungAstNode.Part);
                        lastEnumerator.RemoveAt(startRow);
                    }
                    else
                    {
                        RungAstNode rungAstNode = lastRungList.Members[startRow + i];
                        LdDocument.CreateDeleteCommands(rungAstNode.Part);
                        lastEnumerator.RemoveAt(startRow + 1);
                    }
                }
                else if (startRow == currRow)
                {
                    // A collapsed caret with one rung deleted; the column and the neighbouring
                    // empty lines decide which rung was joined away.
                    if (deletedCount == 1)
                    {
                        if (startColumn == 0)
                        {
                            // At column 0 of a non-empty line whose previous line was empty, the
                            // empty rung above is the one removed.
                            if (startRow > 0 && LastContent[startRow].Length != 0 && LastContent[startRow - 1].Length == 0)
                            {
                                RungAstNode rungAstNode = lastRungList.Members[startRow - 1];
                                LdDocument.CreateDeleteCommands(rungAstNode.Part);
                                lastEnumerator.RemoveAt(startRow - 1);
                            }
                            else
                            {
                                RungAstNode rungAstNode = lastRungList.Members[startRow];
                                LdDocument.CreateDeleteCommands(rungAstNode.Part);
                                lastEnumerator.RemoveAt(startRow);
                            }
                        }
                        else if (startRow == lastRungList.Members.Count - 1)
                        {
                            RungAstNode rungAstNode = lastRungList.Members[startRow];
                            LdDocument.CreateDeleteCommands(rungAstNode.Part);
                            lastEnumerator.RemoveAt(startRow);
                        }
                        else
                        {
                            // Otherwise the following rung was merged into the caret line and is
                            // removed.
                            RungAstNode rungAstNode = lastRungList.Members[startRow + 1];
                            LdDocument.CreateDeleteCommands(rungAstNode.Part);
                            lastEnumerator.RemoveAt(startRow + 1);
                        }
                    }
                    else if (startRow >= curRungList.Members.Count)
                    {
                        RungAstNode rungAstNode = lastRungList.Members[startRow - i + 1];
                        LdDocument.CreateDeleteCommands(rungAstNode.Part);
                        lastEnumerator.RemoveAt(startRow - i + 1);
                    }
                    else
                    {
                        int value = startRow + i;
                        if (value >= 0 && value <= lastRungList.Members.Count)
                        {
                            RungAstNode rungAstNode = lastRungList.Members[value];
                            LdDocument.CreateDeleteCommands(rungAstNode.Part);

                            // The shrinking copy is checked before each removal, so removal stops
                            // once nothing remains after startRow.
                            if (startRow + 1 < lastEnumerator.Count)
                            {
                                lastEnumerator.RemoveAt(startRow + 1);
                            }
                        }
                    }
                }
            }

            return MergeRungList(curRungList, lastEnumerator);
        }

        private bool MergeRungList(RungListAstNode curRungList, IList<RungAstNode> lastRungList)
        {
            // A count mismatch leaves every node untouched and reports failure.
            if (curRungList.Members.Count != lastRungList.Count)
            {
                return false;
            }

            for (int i = 0; i < curRungList.Members.Count; i++)
            {
                LastRungAstNode = lastRungList[i];
                CurRungAstNode = curRungList.Members[i];
                // The Part is copied before the comparison, so even unchanged rungs keep their
                // existing graphic object.
                CurRungAstNode.Part = LastRungAstNode.Part;

                // Empty branches are stripped first, so they do not show up as text differences.
                RemoveInvalidBranchAstNode(CurRungAstNode);

                // The tree-string comparison is a cheap equality test; only rungs that differ
                // reach the XML compare.
                if (!string.Equals(CurRungAstNode.ToTreeString(0), LastRungAstNode.ToTreeString(0)))
                {
                    XmlDocument compareResultDoc = AstNodeCompareUitlity.CompareAstNodes(LastRungAstNode, CurRungAstNode);
                    if (!MergeInstructions(compareResultDoc))
                    {
                        // The i-th rung statement of the document is refreshed; indexes past that
                        // list are skipped.
                        var rungList = LdDocument.Statements.Where(x => x is IAcfRung).ToList();

                        if (i < rungList.Count)
                        {
                            RefreshRungAstNode(CurRungAstNode, (IAcfRung)rungList[i]);
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Removes childless branches, recursing only into sub-branches of non-empty branches.
        /// Removal waits until after the loop, because changing Members while enumerating it would
        /// break the foreach.
        /// </summary>
        private void RemoveInvalidBranchAstNode(ICollectionAstNode rungAstNode)
        {
            if (rungAstNode == null)
            {
                return;
            }

            List<BranchAstNode> invalidBranchAstNodeList = new List<BranchAstNode>();
            foreach (InstructionAstNode current in rungAstNode.Members)
            {
                BranchAstNode branchAstNode = current as BranchAstNode;
                if (branchAstNode != null)
                {
                    if (!branchAstNode.HasChildren)
                    {
                        invalidBranchAstNodeList.Add(branchAstNode);
                    }
                    else
                    {
                        foreach (InstructionAstNode current2 in branchAstNode.Members)
                        {
                            SubBranchAstNode subBranchAstNode = current2 as SubBranchAstNode;
                            if (subBranchAstNode != null)
                            {
                                RemoveInvalidBranchAstNode(subBranchAstNode);
                            }
                        }
                    }
                }
            }

            foreach (BranchAstNode branchAstNode in invalidBranchAstNodeList)
            {
                rungAstNode.Members.Remove(branchAstNode);
            }
        }
    }
}
