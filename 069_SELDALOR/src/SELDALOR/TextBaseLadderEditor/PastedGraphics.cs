/*
 * Pastes copied ladder text into the open ladder document as new graphical elements. The text gets
 * generated instance names and is parsed into a rung list tree. Each node is then replayed as an
 * add-instruction action, recursing through branches and sub-branches. In rung mode each parsed
 * rung becomes a new rung; otherwise the elements go into a sub-branch, a new rung, or beside the
 * selected element. Do is the entry point, wrapping every edit in one compound command, while a
 * shared counter hands out RungComments, one per inserted rung.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELDALOR.TextBaseLadderEditor.WbLdDocumentAction;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LD.Internal;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;
using ActiproSoftware.Text.Implementation;
using System.Windows.Controls;
using System.Windows.Documents;
using ZalveLia.Workbench.Mlge;
using SELDALOR.TextBaseLadderEditor.CopyPaste;

namespace SELDALOR.TextBaseLadderEditor
{
    public class PastedGraphics : IPastedGraphics
    {
        /// <summary>
        /// Source text, read only when the compound command runs, so it must be set before Do.
        /// </summary>
        public string Text { private get; set; }
        /// <summary>
        /// True pastes whole rungs; false pastes instructions relative to the current selection.
        /// </summary>
        public bool RungCopy { private get; set; }
        /// <summary>
        /// Taken in order, one per rung that InsertBeforeRung creates; blank entries are skipped
        /// but still use up their slot, and rungs beyond the list's end get no comment.
        /// </summary>
        public List<string> RungComments { private get; set; }

        #region Constructors

        public PastedGraphics(IWbLdLanguageContainerView view)
        {
            this.view = view;
            this.ldDocument = new WbLdDocumentWrapper(this.view);

            // The model is built over the same wrapper, so name mapping and instance naming see
            // this document's POUs; it is reset once here and shared by every paste through this
            // object.
            this.pous = new InstructionsModel(ldDocument);
            this.pous.Reset();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Grouping lets the document treat the paste as one step. Only an exception reverses it; a
        /// nested add that stops by returning false leaves the elements already added in place.
        /// </summary>
        public void Do()
        {
            var action = new CompoundCommand { CollectAction = DoPasteGraphics };
            try
            {
                ldDocument.CompoundCommandDo(action);
            }
            catch (Exception)
            {
                action.Reverse();
            }
        }

        #region DoPasteGraphics
        void DoPasteGraphics()
        {
            DoPasteGraphics(Text);
        }

        void DoPasteGraphics(string pasteText)
        {
            if (RungCopy)
            {
                // Restarting the counter gives the first pasted rung RungComments[0]; instruction
                // pastes do not reset it, so rungs they create continue from the current count.
                idxComment = 0;
                DoRungCopyPasteGraphics(pasteText);
            }
            else
            {
                InstructionCopyPasteGraphics(pasteText);
            }
        }
        #region For RungCopy
        void DoRungCopyPasteGraphics(string pasteText)
        {
            var newDoc = new EditorDocument();
            CcwCopyPasteUtility util = new CcwCopyPasteUtility()
            {
                Pous = pous
            };

            // Instance names are rewritten before parsing; the result must be LL parse data whose
            // root is a rung list, or nothing is pasted.
            pasteText = util.AutoGenerateInstanceName(pasteText);
            newDoc.SetText(pasteText);
            var data = new LdAsciiLanguage(pous, newDoc).Parse(pasteText) as ILLParseData;

            if (data == null) return;
            var root = data.Ast as RungListAstNode;
            if (root == null) return;

            // startIdx stays -1 when the selection is not a rung or the container is not an
            // expression provider, and then no rung is pasted.
            int startIdx = -1;
            var expr = view.ExpressionSelection.FirstOrDefault();
            if (expr == null)
            {
                startIdx = GetIdxForAppendRung();
            }
            else
            {
                if (expr is IAcfRung)
                {
                    var expParent = expr.Parent as IAcfExpressionCollectionProvider;
                    if (expParent != null)
                    {
                        // The position counts rungs only. Selecting the third rung gives 2, so
                        // pasted rungs go in at 2, 3, … ahead of it.
                        startIdx = expParent.Statements.OfType<IAcfRung>().ToList().IndexOf(expr as IAcfRung);
                    }
                }
            }
            //The first rung in paste text insert before selected rung.
            if (startIdx != -1)
            {
                // Each parsed rung takes the next index, keeping the copied order.
                foreach (var rung in root.Members)
                {
                    DoPasteALine(rung, startIdx++);
                }
            }
        }

        #endregion For RungCopy

        #region For InstrutionCopy
        void InstructionCopyPasteGraphics(string pasteText)
        {
            var sourceSelectPart = view.ExpressionSelection == null ?
                                       null :
                                       view.ExpressionSelection.FirstOrDefault();
            IAcfExpressionCollectionProvider parentExpressionProvider = null;
            int exprIndex = 0;
            // With no selection a new rung is appended at the end and the elements start at its
            // position 0.
            if (sourceSelectPart == null)
            {
                int idxRungForAppend = GetIdxForAppendRung();
                parentExpressionProvider = InsertBeforeRung(idxRungForAppend);
            }
            else
            {
                // A selected sub-branch receives the elements at its start.
                if (sourceSelectPart is IAcfSubBranch)
                {
                    DoPasteGraphics(pasteText, sourceSelectPart as IAcfExpressionCollectionProvider, 0);
                    return;
                }
                // A selected provider such as a rung gets a new rung inserted at its place among
                // the parent's providers; a plain element instead makes its parent the target,
                // with its own position as exprIndex so the paste lands in front of it.
                var select = sourceSelectPart as IAcfExpressionCollectionProvider;
                var p = sourceSelectPart.Parent as IAcfExpressionCollectionProvider;
                if (select != null)
                {
                    if (p != null)
                    {
                        int rungIndex = p.Statements.OfType<IAcfExpressionCollectionProvider>().ToList().IndexOf(select);
                        parentExpressionProvider = InsertBeforeRung(rungIndex);
                    }
                }
                else
                {
                    parentExpressionProvider = p;
                    if (p != null)
                    {
                        exprIndex = p.Statements.IndexOf(sourceSelectPart);
                    }
                }
            }
            DoPasteGraphics(pasteText, parentExpressionProvider, exprIndex);
        }
        #endregion For InstrutionCopy
        /// <summary>
        /// Inserting the rung may also consume the next rung comment; the parsed elements then go
        /// in left to right at positions 0, 1, 2, and so on.
        /// </summary>
        void DoPasteALine(RungAstNode rungAst, int idxRow)
        {
            var rung = InsertBeforeRung(idxRow);
            for (int i = 0; i < rungAst.Members.Count; i++)
            {
                var member = rungAst.Members[i];
                DoPasteGraphics(member, rung, i);
            }
        }

        /// <summary>
        /// Parses like rung mode, but every element goes into one target collection. Each parsed
        /// rung's members restart at idxInsertElement, so with 2 and three members they land at 2,
        /// 3 and 4. The success flags of the element adds are not checked here.
        /// </summary>
        void DoPasteGraphics(string pasteText, IAcfExpressionCollectionProvider insertCollectionProvider, int idxInsertElement)
        {
            var newDoc = new EditorDocument();
            CcwCopyPasteUtility util = new CcwCopyPasteUtility()
            {
                Pous = pous
            };

            pasteText = util.AutoGenerateInstanceName(pasteText);
            newDoc.SetText(pasteText);

            var data = new LdAsciiLanguage(pous, newDoc).Parse(pasteText) as ILLParseData;

            if (data == null) return;
            var rungList = data.Ast as RungListAstNode;
            if (rungList == null) return;

            foreach (var r in rungList.Members)
            {
                for (int i = 0; i < r.Members.Count; i++)
                {
                    var member = r.Members[i];
                    DoPasteGraphics(member, insertCollectionProvider, i + idxInsertElement);
                }
            }
        }

        /// <summary>
        /// Adds one parsed node at index in parentPart, recursing into branches. It returns false
        /// as soon as any add fails, and elements added before that stay.
        /// </summary>
        bool DoPasteGraphics(IAstNode node, IAcfExpressionCollectionProvider parentPart, int index)
        {
            var isBranch = node.Value.Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase);
            if (isBranch && !node.Children.Any())
            {
                return false;
            }
            // Index equal to Statements.Count is accepted and appends; -1 is what IndexOf gives
            // for a miss.
            if (index == -1 || index > parentPart.Statements.Count)
            {
                return false;
            }
            // Add command action
            var cmdFactory = new WbldDocumentActionsFactory
                                 {
                                     DocumentWrapper = ldDocument,
                                     InstructionsModel = pous
                                 };
            var cmdAdd = cmdFactory.AddInstructionAction();
            cmdAdd.ParentExpressionProvider = parentPart;
            cmdAdd.PositionIndex = index;

            // Unidentified functions are added under the UNK name with their original text as the
            // only parameter; other nodes are mapped through the instructions model, and function
            // nodes pass their member names as parameters.
            if (node is UnKnowFunc)
            {
                cmdAdd.NodeElementName = UnKnowAstNode;
                cmdAdd.NodeElementParamList = new List<string> { node.Value };
            }
            else
            {
                cmdAdd.NodeElementName = pous.GetMapingName(node.Value);
                var funcNode = node as FunctionAstNode;
                if (funcNode != null)
                {
                    cmdAdd.NodeElementParamList =
                        funcNode.Members.Select(x => x.Name).ToList();
                }
            }
            // do command
            IAcfExpression result = cmdAdd.Do();
            // check the command result
            if (result == null)
            {
                return false;
            }
            if (!isBranch)
            {
                return true;
            }
            // The first two children of a branch node fill the two sub-branches the new branch
            // already has, each child holding that sub-branch's elements in order.
            var branch = result as IAcfBranch;
            if (branch == null)
            {
                return false;
            }
            // add first and second branch
            for (int i = 0; i < 2; i++)
            {
                var subBranch = branch.SubBranches[i];
                var d = node.Children[i];
                for (int j = 0; j < d.Children.Count; j++)
                {
                    var item = d.Children[j];
                    if (!DoPasteGraphics(item, subBranch, j))
                    {
                        return false;
                    }
                }
            }
            if (node.Children.Count <= 2)
            {
                return true;
            }
            // Each further child is added as another sub-branch under the previous one, named by
            // the child's Value with no position index set; the chain continues from the
            // sub-branch just returned.
            var newBranch = branch.SubBranches[1];
            // add regular branch
            for (int i = 2; i < node.Children.Count; i++)
            {
                var wbLdAddInstruction = cmdFactory.AddInstructionAction();
                wbLdAddInstruction.ParentExpressionProvider = newBranch;
                var d = node.Children[i];
                wbLdAddInstruction.NodeElementName = node.Children[i].Value;
                newBranch = wbLdAddInstruction.Do() as IAcfSubBranch;
                if (newBranch == null)
                {
                    return false;
                }
                for (int j = 0; j < d.Children.Count; j++)
                {
                    var item = d.Children[j];
                    if (!DoPasteGraphics(item, newBranch, j))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        #region Ast to WBL element
        /// <summary>
        /// Position in RungComments of the next comment to hand out, advanced by InsertBeforeRung
        /// for each rung it creates.
        /// </summary>
        int idxComment = 0;
        #endregion Ast to WBL element
        #endregion DoPasteGraphics
        #endregion Methods

        private readonly IWbLdLanguageContainerView view;
        private readonly IWbLdDocument ldDocument;
        private readonly IInstructionsModel pous;
        /// <summary>
        /// Matched against node.Value ignoring case to recognise branch nodes.
        /// </summary>
        const string BranchAstNode = "BranchAstNode";
        /// <summary>
        /// Element name used for functions the parser could not identify.
        /// </summary>
        const string UnKnowAstNode = "UNK";

        /// <summary>
        /// The rung count used as an insert index means after the last rung; -1 when the container
        /// is not an expression provider.
        /// </summary>
        private int GetIdxForAppendRung()
        {
            var rungs = ldDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
            if (rungs != null)
                return rungs.Statements.OfType<IAcfRung>().Count();
            return -1;
        }

        /// <summary>
        /// Insert a rung at specific row
        /// </summary>
        /// <param name="index">define rung's idx</param>
        private IAcfRung InsertBeforeRung(int index)
        {
            IAcfRung firstRung = null;
            // Index 0 has no preceding rung, so the first-rung command is used. Otherwise the rung
            // goes after rung index-1, so index 3 inserts after the third rung, making it the
            // fourth. Null is returned if the container is not an expression provider.
            if (index == 0)
            {
                firstRung = ldDocument.WbLdCommandsInsertFirstRung();
            }
            else
            {
                var rungs = ldDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
                if (rungs != null)
                {
                    var rungBeforeInsert = rungs.Statements.OfType<IAcfRung>().ToList()[index - 1];
                    firstRung = ldDocument.WbLdCommandsInsertRungAfter(rungBeforeInsert);
                }
            }
            // The counter advances even for blank comments, keeping each comment matched to its
            // rung.
            if (RungComments != null && idxComment < RungComments.Count)
            {
                string comment = RungComments[idxComment];
                ++idxComment;
                if (!string.IsNullOrWhiteSpace(comment))
                {
                    ldDocument.SetComment(firstRung, comment);
                }
            }
            return firstRung;
        }
    }
}
