/*
 * Builds the text form of a ladder program from its graphical rung model, and links the parsed
 * syntax tree back to the model elements. RefreshText walks every rung depth-first and collects
 * tokens into one list: instruction names, BST/NXB/BND branch markers and operands. It replaces
 * the editor text only when the result differs from TextEditorContent. SetAstParts takes the
 * editor's current parse data and walks it rung by rung alongside the model, giving each function,
 * branch and sub-branch node its Part. The properties can only be read inside the class, so
 * callers must set them before either method runs.
 */
using ActiproSoftware.Text;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.Implementation;
using ActiproSoftware.Text.Parsing.LLParser;
using ZalveLia.Acf;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using static ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense.SimpleContextFactory;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.TextBaseLadderEditor
{
    public class RefreshTextFromGrahpics
    {

        #region Properties

        /// <summary>
        /// Source of the rungs: RefreshText reads them through PouLanguageContainer, while GetRung
        /// reads Statements directly.
        /// </summary>
        public IWbLdDocument LdDocument { private get; set; }

        public IInstructionsModel Pous { private get; set; }

        public IEditorDocument TextEditorDocument { private get; set; }

        /// <summary>
        /// RefreshText compares the generated text with this value, ignoring case, and skips the
        /// write when they are equal.
        /// </summary>
        public string TextEditorContent { private get; set; }

        #endregion Properties

        #region Methods

        public void RefreshText()
        {
            List<string> stringList = new List<string>();
            // Open-branch depth, passed by ref through every rung so that each BND pairs with an
            // earlier BST.
            int branchCount = 0;

            IAcfExpressionCollectionProvider ExpressionProvider = LdDocument.PouLanguageContainer as IAcfExpressionCollectionProvider;
            if (ExpressionProvider == null)
            { return; }

            foreach (IAcfRung rung in ExpressionProvider.Statements.OfType<IAcfRung>())
            {
                this.TextFromGraphics(rung, stringList, ref branchCount);
                // Each rung ends with a line break, so every rung becomes its own line of text.
                stringList.Add(Environment.NewLine);
            }

            // The last break is dropped; with no rungs the list stays empty and the text becomes
            // an empty string.
            if (stringList.Count > 0)
            { stringList.RemoveAt(stringList.Count - 1); }   // remove last line break

            string newTextLd = string.Join(string.Empty, stringList.ToArray());
            // A blank result never counts as unchanged, so it is always written to the editor.
            if (!string.IsNullOrWhiteSpace(newTextLd) && newTextLd.Equals(TextEditorContent, StringComparison.OrdinalIgnoreCase))
            { return; }

            #region EditorModification

            // disable parse while writing document (else rung reference will be loose)
            IParseRequestDispatcher dispatcher = AmbientParseRequestDispatcherProvider.Dispatcher;
            // Clearing the ambient slot before disposing means the disposed dispatcher is no
            // longer the ambient one.
            if (dispatcher != null)
            {
                AmbientParseRequestDispatcherProvider.Dispatcher = null;
                dispatcher.Dispose();
            }

            TextEditorDocument.SetText(new TypeA(), newTextLd);

            // A new threaded dispatcher is installed whether or not one existed before the write.
            AmbientParseRequestDispatcherProvider.Dispatcher = new ThreadedParseRequestDispatcher();

            #endregion EditorModification
        }

        /// <summary>
        /// Should be called anytime an external refresh of the document is made
        /// 1 - Check if the document is a able to handle expression holder
        /// 2 - Check if the document is and parsed document (parse data valid)
        /// 3 - Check if the ast is valid
        /// 4 - Check for each line if a node match
        ///       and set the link
        /// </summary>
        public void SetAstParts()
        {
            // Check if it's expression holder document
            if (!(LdDocument.PouLanguageContainer is IAcfExpressionCollectionProvider))
            { return; }
            // Check if the documenat is a parsed document
            ILLParseData parseData = (ILLParseData)TextEditorDocument.ParseData;
            // The cast above throws if the parse data is of another type; only a null result ends
            // the method quietly.
            if (parseData == null)
            { return; }

            // Check if the ast is valid
            if (parseData.Ast == null)
            { return; }

            // Check if the node contains childs
            RungListAstNode rungListNode = (RungListAstNode)parseData.Ast;
            // Rung node i is paired with the i-th rung of the model, and the first index with no
            // matching rung ends the whole pass.
            for (int i = 0; i < rungListNode.Members.Count; i++)
            {
                IAcfRung rung = this.GetRung(i);
                if (rung == null)
                { return; }

                RungAstNode rungNode = rungListNode.Members[i];
                this.SetAstParts(rungNode, rung);
            }
        }

        /// <summary>
        /// Pairs each child node with the statement at the same position. Every child processed
        /// advances the index, so a node of any kind takes up a slot; once the index passes the
        /// statement count, the remaining children are ignored.
        /// </summary>
        private void SetAstParts(IAstNode rungAstNodes, IAcfExpressionCollectionProvider part)
        {
            int index = 0;
            foreach (IAstNode astNode in rungAstNodes.Children)
            {
                if (index >= part.Statements.Count)
                { continue; }

                FunctionAstNode functionNode = astNode as FunctionAstNode;
                if (functionNode != null)
                {
                    functionNode.Part = part.Statements[index];
                }
                else
                {
                    BranchAstNode branchNode = astNode as BranchAstNode;
                    if (branchNode != null)
                    {
                        IAcfBranch branchPart = part.Statements[index] as IAcfBranch;
                        if (branchPart != null)
                        {
                            branchNode.Part = branchPart;
                            this.SetBranchAstParts(astNode, branchPart);
                        }
                    }
                }

                index++;
            }
        }

        /// <summary>
        /// The text leaves out BST/BND for a branch that is the only statement of a sub-branch, so
        /// the parser sees nested branches as one flat NXB list. The model is flattened the same
        /// way before pairing. A count mismatch links nothing, and a type mismatch stops linking
        /// partway through.
        /// </summary>
        private void SetBranchAstParts(IAstNode branchAstNodes, IAcfBranch branchPart)
        {
            List<IAcfExpression> subBranchPartList = new List<IAcfExpression>();
            this.GetSubBranchSubBranch(branchPart, ref subBranchPartList);

            if (subBranchPartList.Count != branchAstNodes.Children.Count)
            { return; }

            for (int i = 0; i < subBranchPartList.Count; i++)
            {
                SubBranchAstNode subBranchAstNode = branchAstNodes.Children[i] as SubBranchAstNode;
                if (subBranchAstNode == null)
                { return; }

                IAcfSubBranch subBranch = subBranchPartList[i] as IAcfSubBranch;
                if (subBranch == null)
                { return; }

                subBranchAstNode.Part = subBranch;

                // Recurence
                this.SetAstParts(subBranchAstNode, subBranch);
            }
        }

        /// <summary>
        /// Collects leaf sub-branches in text order, upper before lower, and reads only
        /// SubBranches[0] and [1]. A sub-branch whose only statement is a branch is replaced by
        /// that branch's leaves. Example: branch A whose upper sub-branch holds only branch B (b0,
        /// b1) and whose lower sub-branch is a1 gives [b0, b1, a1], matching BST b0 NXB b1 NXB a1
        /// BND.
        /// </summary>
        private void GetSubBranchSubBranch(IAcfBranch branchPart, ref List<IAcfExpression> subBranchPartList)
        {
            IAcfCollection<IAcfExpression> upSubBranchStatement = branchPart.SubBranches[0].Statements;
            if (upSubBranchStatement.Count == 1)
            {
                IAcfBranch upSubBranch = upSubBranchStatement[0] as IAcfBranch;
                if (upSubBranch != null)
                {
                    this.GetSubBranchSubBranch(upSubBranch, ref subBranchPartList);
                }
                else
                { subBranchPartList.Add(branchPart.SubBranches[0]); }
            }
            else
            { subBranchPartList.Add(branchPart.SubBranches[0]); }

            IAcfCollection<IAcfExpression> lowSubBranchStatement = branchPart.SubBranches[1].Statements;
            if (lowSubBranchStatement.Count == 1)
            {
                IAcfBranch lowSubBranch = lowSubBranchStatement[0] as IAcfBranch;
                if (lowSubBranch != null)
                {
                    this.GetSubBranchSubBranch(lowSubBranch, ref subBranchPartList);
                }
                else
                { subBranchPartList.Add(branchPart.SubBranches[1]); }
            }
            else
            { subBranchPartList.Add(branchPart.SubBranches[1]); }
        }

        /// <summary>
        /// Rebuilds the rung list on every call and returns the rung at position row, or null when
        /// row is past the end.
        /// </summary>
        private IAcfRung GetRung(int row)
        {
            var rungList = this.LdDocument.Statements.Where(x => x is IAcfRung).ToList();
            if (row < rungList.Count)
            { return rungList[row] as IAcfRung; }

            return null;
        }

        private void TextFromGraphics(IAcfRung parent, List<string> stringList, ref int branchCount)
        {
            foreach (IAcfExpression part in parent.Statements)
            { this.TextFromRungExp(part, parent, stringList, ref branchCount); }
        }

        /// <summary>
        /// parent is either the rung or the sub-branch that holds the expression; it decides
        /// whether branch markers are written.
        /// </summary>
        private void TextFromRungExp(IAcfExpression partExp, IAcfExpression parent, List<string> stringList, ref int branchCount)
        {
            IAcfBranch partBranch = partExp as IAcfBranch;
            if (partBranch != null)
            {
                if (partBranch.SubBranches.Count == 0)
                { return; }

                // A branch that sits directly in a rung, or next to other statements, gets
                // BST/BND. A branch that is the sole statement of a sub-branch adds only
                // NXB-separated paths to its enclosing branch.
                bool needBranchForUndoHanling = parent is IAcfRung || ((IAcfSubBranch)parent).Statements.Count > 1;

                if (needBranchForUndoHanling)
                {
                    stringList.Add("BST ");
                    branchCount++;
                }

                this.TextFromSubBranch(partBranch.SubBranches[0], stringList, ref branchCount);

                // Only sub-branches 0 and 1 are rendered, with NXB between them.
                stringList.Add("NXB ");

                this.TextFromSubBranch(partBranch.SubBranches[1], stringList, ref branchCount);

                if (branchCount > 0 && needBranchForUndoHanling)
                {
                    stringList.Add("BND ");
                    branchCount--;
                }
            }
            else
            {
                IAcfPouCall call = partExp as IAcfPouCall;

                // regions for change pous editor
                #region Unknown pou
                if (call != null && call.CalledPou == null)
                {
                    // An unresolved call is written with the unknown prefix, using the called name
                    // first, then the instance name, then the empty-block placeholder; no operands
                    // follow.
                    if (!string.IsNullOrWhiteSpace(call.CalledPouName))
                    {
                        stringList.Add(this.GetUnknownContent(call.CalledPouName));
                    }
                    else if (!string.IsNullOrWhiteSpace(call.InstanceName))
                    {
                        stringList.Add(this.GetUnknownContent(call.InstanceName));
                    }
                    else
                    { stringList.Add(string.Format("{0}{1} ", TextLDResource.UnknownPrefix, this.Pous.EmptyBlock)); }
                    return;
                }
                #endregion Unknown pou
                else
                {
                    #region pou name
                    // An element whose name resolves to an empty string is left out entirely,
                    // operands included.
                    string pouName = this.Pous.GetPouName(partExp);

                    if (pouName == string.Empty)
                    { return; }

                    stringList.Add(pouName);

                    stringList.Add(" ");
                    #endregion pou name
                }
            }

            this.ParameterTextFromGraphics(partExp, stringList);
        }

        /// <summary>
        /// Splits the name on whitespace and prefixes every later word that is a function name; the
        /// first word is not checked. Example with prefix P, where ADD is a function name: "FOO ADD
        /// X" becomes "PFOO PADD X ".
        /// </summary>
        private string GetUnknownContent(string calledPouName)
        {
            string[] splitPouName = calledPouName.Split();
            for (int i = 1; i < splitPouName.Length; i++)
            {
                if (Pous.IsFunctionName(splitPouName[i]))
                { splitPouName[i] = TextLDResource.UnknownPrefix + splitPouName[i]; }
            }
            return TextLDResource.UnknownPrefix + string.Join(" ", splitPouName) + " ";
        }

        private void TextFromSubBranch(IAcfSubBranch currentSubBranch, List<string> stringList, ref int branchCount)
        {
            foreach (IAcfExpression part in currentSubBranch.Statements)
            { this.TextFromRungExp(part, currentSubBranch, stringList, ref branchCount); }
        }

        #region ParamManagement

        /// <summary>
        /// Writes the operands that follow the name: the Left variable of a coil, the Right
        /// variable of a contact, the label of a jump, and a call's instance, option tokens and
        /// arguments. A missing variable or an empty reference becomes "?".
        /// </summary>
        private void ParameterTextFromGraphics(IAcfExpression part, List<string> stringList)
        {
            IAcfCoil coil = part as IAcfCoil;

            if (coil != null)
            {
                IAcfVariableAccess leftExp = coil.Left as IAcfVariableAccess;
                stringList.Add(leftExp == null || leftExp.Reference == string.Empty ? "?" : leftExp.Reference);
                stringList.Add(" ");
            }

            IAcfContact contact = part as IAcfContact;
            if (contact != null)
            {
                IAcfVariableAccess rightExp = contact.Right as IAcfVariableAccess;
                stringList.Add(rightExp == null || rightExp.Reference == string.Empty ? "?" : rightExp.Reference);
                stringList.Add(" ");
            }

            IAcfJump jump = part as IAcfJump;
            if (jump != null)
            {
                stringList.Add(jump.LabelName == string.Empty ? "?" : jump.LabelName);
                stringList.Add(" ");
            }

            IAcfPouCall pouCall = part as IAcfPouCall;
            if (pouCall != null)
            {
                // regions for change pous editor
                #region pou instance
                if (this.Pous.IsPouInstanciable(pouCall.CalledPou))
                {
                    #region connu
                    // Only instantiable POUs write an instance name.
                    stringList.Add(pouCall.InstanceName);

                    stringList.Add(" ");
                    #endregion connu
                }
                #endregion pou instance

                #region inputs dynamics

                // inputs
                if (this.Pous.IsInputPouName(pouCall.CalledPouName) && pouCall.Arguments != null)
                {
                    // EN is left out of the count. Example: IN1, IN2, IN3 and EN give 3. With
                    // MinInputCount 2 and MaxInputCount 8, the count token is written; a count of
                    // exactly 2 writes nothing, because the lower bound is exclusive.
                    int argumentValidCount =
                        pouCall.Arguments.Count(a => a.IsInput && a.Reference != "EN");

                    // All input adding or removing
                    if (argumentValidCount > this.Pous.MinInputCount && argumentValidCount <= this.Pous.MaxInputCount)
                    {
                        stringList.Add(string.Format("{0}{1}", this.Pous.InuptsCount, argumentValidCount.ToString()));
                        stringList.Add(" ");
                    }
                }
                #region add other
                // Written only when EN and ENO are both forced and the POU does not already
                // provide them read-only.
                if (!this.Pous.HasEnEnoProvidedReadonly(pouCall.CalledPou) && pouCall.ForceAdditionalEN && pouCall.ForceAdditionalENO)
                {
                    stringList.Add(this.Pous.EnenoTrue);
                    stringList.Add(" ");
                }
                #endregion add other
                #endregion

                if (pouCall.Arguments == null)
                { return; }

                for (int i = 0; i < pouCall.Arguments.Count; i++)
                {
                    // Arguments the model rejects are skipped, and so are those whose Right side
                    // is not a variable access.
                    if (!this.Pous.IsVaildArgument(pouCall, i))
                    { continue; }

                    IAcfVariableAccess argExp = pouCall.Arguments[i].Right as IAcfVariableAccess;

                    if (argExp != null)
                    {
                        stringList.Add(argExp.Reference == string.Empty ? "?" : argExp.Reference);
                        stringList.Add(" ");
                    }
                }
            }
        }

        #endregion ParamManagement

        #endregion Methods
    }
}
