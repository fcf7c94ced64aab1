/*
 * Compares two XTree node trees and labels their nodes in place, giving each node a MatchType and,
 * when it is paired, a Matching link to its counterpart in the other tree. Diff handles the roots,
 * then DiffElements walks the children and hands lists of several siblings to
 * SetMatchAndMoveAndChange. That method pairs siblings by equal hash at the same position, then by
 * equal hash at any position (a Move), then by the same name at the same position (a Change, which
 * is recursed into). Once all nodes are labeled, SetNoNeedExportMoveNodes clears NeedExport on the
 * new-tree children that keep their old order.
 */
using ActiproSoftware.Text.Parsing;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.AstCompare {
    public static class XDiff {
        public static void Diff(XTree tree1, XTree tree2) {
            // Equal hashes mean the whole tree is unchanged, so no descent and no move pass are
            // needed.
            if (tree1.Root.HashEquals(tree2.Root.Hash)) {
                XDiff.SetMatching(tree1.Root, tree2.Root, MatchType.Match);
                return;
            }

            // Roots with different names are not compared any further.
            if (tree1.Root.UpperName != tree2.Root.UpperName) {
                XDiff.SetMatching(tree1.Root, tree2.Root, MatchType.NoMatch);
                return;
            }

            XDiff.SetMatching(tree1.Root, tree2.Root, MatchType.Change);
            XDiff.DiffElements(tree1.Root, tree2.Root);

            // This runs only on the changed path, after every Match, Move and Change mark is set,
            // because it reads the IndexOld values that SetMove swapped.
            XDiff.SetNoNeedExportMoveNodes(tree2.Root);
        }

        /// <summary>
        /// Among the new node's children, finds the longest run whose IndexOld values increase and
        /// sets NeedExport = false on those nodes. NoMatch children are skipped without ending a
        /// run, and Change children are recursed into. Example: old indices [0,2,1], where the last
        /// node is a Move, give maxList [0,2], so only the Move node's NeedExport is left
        /// untouched.
        /// </summary>
        private static void SetNoNeedExportMoveNodes(XNode newElement) {
            if (newElement.Elements.Length == 0) {
                return;
            }

            XNode[] maxList = new XNode[0];
            List<XNode> currList = new List<XNode>();

            for (int index = 0; index < newElement.Elements.Length; index++) {
                XNode node = newElement.Elements[index];
                if (node.Match != MatchType.NoMatch) {
                    if (currList.Count == 0) {
                        currList.Add(node);
                        if (currList.Count > maxList.Length) {
                            maxList = currList.ToArray();
                        }

                        if (node.Match == MatchType.Change) {
                            SetNoNeedExportMoveNodes(node);
                        }
                    } else {
                        XNode lastNode = currList.Last();
                        if (node.IndexOld > lastNode.IndexOld) {
                            currList.Add(node);
                            if (node.Match == MatchType.Change) {
                                SetNoNeedExportMoveNodes(node);
                            }
                        } else if (node.Match == MatchType.Match || node.Match == MatchType.Change) {
                            int exceedIndex = -1;
                            for (int currIndex = 0; currIndex < currList.Count; currIndex++) {
                                if (currList[currIndex].IndexOld > node.IndexOld) {
                                    exceedIndex = currIndex;
                                    break;
                                }
                            }

                            if (exceedIndex != -1) {
                                if (currList.Count > maxList.Length) {
                                    maxList = currList.ToArray();
                                }

                                currList.RemoveRange(exceedIndex, currList.Count - exceedIndex);
                                currList.Add(node);

                                // if the first max list only has one node, and the node is XMove, change currList and set maxList with currList.
                                if (maxList.Length == 1 && (maxList[0].Match == MatchType.Move && currList.Count == 1)) {
                                    if (currList[0].Match == MatchType.Match || currList[0].Match == MatchType.Change) {
                                        maxList = currList.ToArray();
                                    }
                                }
                            }

                            if (node.Match == MatchType.Change) {
                                SetNoNeedExportMoveNodes(node);
                            }
                        } else {
                            if (currList.Count > maxList.Length) {
                                maxList = currList.ToArray();
                            }

                            currList.Clear();
                            currList.Add(node);
                            continue;
                        }

                        if (index == newElement.Elements.Length - 1) {
                            if (currList.Count > maxList.Length) {
                                maxList = currList.ToArray();
                            }

                            currList.Clear();
                        }
                    }
                }
            }

            // The run still open after the loop may be the longest one.
            if (currList.Count > maxList.Length) {
                maxList = currList.ToArray();
            }

            for (int i = 0; i < maxList.Length; i++) {
                maxList[i].NeedExport = false;
            }
        }

        /// <summary>
        /// Pairs the children of two nodes that are already paired. When one side has no children,
        /// every child on the other side becomes NoMatch and gets no partner link.
        /// </summary>
        private static void DiffElements(XNode node1, XNode node2) {
            if (node1.Children.Length == 0) {
                XDiff.SetMatching(node2.Children, MatchType.NoMatch);
                return;
            }

            if (node2.Children.Length == 0) {
                XDiff.SetMatching(node1.Children, MatchType.NoMatch);
                return;
            }

            // With exactly one child on each side the decision is direct. Equal hashes leave both
            // children unchanged, same-named elements become Change and are recursed into, two
            // non-elements become Change, and an element against a non-element becomes NoMatch.
            if (node2.Children.Length == 1 && node1.Children.Length == 1) {
                XNode child1 = node1.Children[0];
                XNode child2 = node2.Children[0];
                if (child1.HashEquals(child2.Hash)) {
                    return;
                }

                bool elem1 = child1.IsElement;
                bool elem2 = child2.IsElement;

                if (elem1 && elem2) {
                    if (child1.UpperName == child2.UpperName) {
                        XDiff.SetMatching(child1, child2, MatchType.Change);
                        XDiff.DiffElements(child1, child2);
                        return;
                    }

                    XDiff.SetMatching(child1, child2, MatchType.NoMatch);
                    return;

                } else if (!elem1 && !elem2) {
                    XDiff.SetMatching(child1, child2, MatchType.Change);
                    return;
                }

                XDiff.SetMatching(child1, child2, MatchType.NoMatch);
            } else {
                // Other shapes are paired sibling by sibling among the Elements.
                XDiff.SetMatchAndMoveAndChange(node1.Elements, node2.Elements);
            }
        }

        /// <summary>
        /// sameCount counts the pairs made so far. Whenever it equals the length of one list, every
        /// still-unpaired node on the other side becomes NoMatch and the method returns early.
        /// </summary>
        private static void SetMatchAndMoveAndChange(XNode[] nodes1, XNode[] nodes2) {
            int sameCount = 0;
            // Pass 1: nodes at the same position with equal hashes become Match. Only nodes that
            // are still unpaired and in the Match state qualify.
            for (int i = 0; i < nodes1.Length && i < nodes2.Length; i++) {
                XNode node1 = nodes1[i];
                XNode node2 = nodes2[i];
                if (node1.Matching == null && node1.Match == MatchType.Match &&
                    node2.Matching == null && node2.Match == MatchType.Match && 
                    node1.HashEquals(node2.Hash)) {
                    XDiff.SetMatching(node1, node2, MatchType.Match);
                    sameCount++;
                }
            }

            if (sameCount == nodes1.Length && sameCount == nodes2.Length) {
                return;
            }

            if (sameCount == nodes1.Length) {
                XDiff.SetUnmatched(nodes2, MatchType.NoMatch);
                return;
            }

            if (sameCount == nodes2.Length) {
                XDiff.SetUnmatched(nodes1, MatchType.NoMatch);
                return;
            }

            // Pass 2: each unpaired old node searches the whole new list for an unpaired,
            // non-NoMatch node with an equal hash and marks the pair Move. For [A,B,C] against
            // [A,C,B], A was matched in pass 1, then B and C pair as moves and sameCount reaches
            // 3.
            foreach (XNode node1 in nodes1) {
                if (node1.Matching != null && node1.Match == MatchType.Match) {
                    continue;
                }

                foreach (XNode node2 in nodes2) {
                    if (node2.Matching == null && node2.Match != MatchType.NoMatch && node1.HashEquals(node2.Hash)) {
                        XDiff.SetMove(node1, node2);
                        sameCount++;
                        break;
                    }
                }

                if (sameCount == nodes2.Length) {
                    break;
                }
            }

            if (sameCount == nodes1.Length && sameCount == nodes2.Length) {
                return;
            }

            if (sameCount == nodes1.Length) {
                XDiff.SetUnmatched(nodes2, MatchType.NoMatch);
                return;
            }

            if (sameCount == nodes2.Length) {
                XDiff.SetUnmatched(nodes1, MatchType.NoMatch);
                return;
            }

            // Pass 3: remaining nodes at the same position with the same UpperName become Change
            // and are diffed recursively. Positions past the end of nodes2 are not paired.
            for (int i = 0; i < nodes1.Length; i++) {
                XNode node1 = nodes1[i];
                if (node1.Matching != null && (node1.Match == MatchType.Match || node1.Match == MatchType.Move)) {
                    continue;
                }

                if (i == nodes2.Length) {
                    break;
                }

                XNode node2 = nodes2[i];
                if (node2.Matching == null && node2.Match != MatchType.NoMatch && node1.UpperName == node2.UpperName) {
                    XDiff.SetMatching(node1, node2, MatchType.Change);
                    XDiff.DiffElements(node1, node2);
                    sameCount++;
                }
            }

            if (sameCount == nodes1.Length && sameCount == nodes2.Length) {
                return;
            }

            // Any node still without a partner becomes NoMatch on both sides.
            XDiff.SetUnmatched(nodes2, MatchType.NoMatch);
            XDiff.SetUnmatched(nodes1, MatchType.NoMatch);
        }

        /// <summary>
        /// Links the two nodes both ways, and IndexNew = IndexOld records that neither node has
        /// moved.
        /// </summary>
        private static void SetMatching(XNode node1, XNode node2, MatchType match) {
            node1.Match = match;
            node2.Match = match;
            node1.Matching = node2;
            node2.Matching = node1;
            node1.IndexNew = node1.IndexOld;
            node2.IndexNew = node2.IndexOld;
        }

        /// <summary>
        /// Cross-stores the positions. For old B at 1 and new B at 2, the old node ends with
        /// IndexNew 1 and IndexOld 2, and the new node with IndexNew 2 and IndexOld 1, so each
        /// node's IndexOld now holds its partner's value.
        /// </summary>
        private static void SetMove(XNode node1, XNode node2) {
            node1.Match = MatchType.Move;
            node2.Match = MatchType.Move;
            node1.Matching = node2;
            node2.Matching = node1;
            int index1 = node1.IndexOld;
            int index2 = node2.IndexOld;
            node1.IndexNew = index1;
            node1.IndexOld = index2;
            node2.IndexNew = index2;
            node2.IndexOld = index1;
        }

        /// <summary>
        /// Sets the state of every node without linking any partners.
        /// </summary>
        private static void SetMatching(XNode[] nodes, MatchType match) {
            foreach (XNode node in nodes) {
                node.Match = match;
            }
        }

        /// <summary>
        /// Leaves paired nodes and nodes already marked NoMatch unchanged.
        /// </summary>
        private static void SetUnmatched(XNode[] nodes, MatchType match) {
            foreach (XNode node in nodes) {
                if (node.Matching == null && node.Match != MatchType.NoMatch) {
                    node.Match = match;
                }
            }
        }
    }
}
