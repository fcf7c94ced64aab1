/*
 * Builds the graphical ladder elements of a rung from a parsed text rung, walking the syntax tree
 * and issuing document commands that add contacts, coils, returns, jumps, function block calls,
 * unknown blocks and branches. The recursive walk links each tree node to the element it created
 * through its Part property, so the text and graphic views stay matched. Function and block
 * parameters are gathered as strings, used first to create the block call (input count, instance,
 * EN/ENO) and then, with those leading tokens stripped, assigned to its argument slots. Both
 * LdDocument and Pous must be set before the public entry point is called.
 */
using ActiproSoftware.Text.Parsing;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// Merge Rung from text 
    /// </summary>
    public class MergeEntireRungFromText
    {

        #region properties
        /// <summary>
        /// Backing store for the ladder document; every element creation, move and argument
        /// assignment goes through it.
        /// </summary>
        private IWbLdDocument _ldDocument;

        /// <summary>
        /// Gets the LD document.
        /// </summary>
        public IWbLdDocument LdDocument
        {
            // The getter is private, so outside code can only inject the document; a null value
            // fails on the first node that creates an element.
            private get
            {
                return this._ldDocument;
            }

            set
            {
                this._ldDocument = value;
            }
        }

        /// <summary>
        /// The _pous
        /// </summary>
        private IInstructionsModel pous;

        /// <summary>
        /// Gets or sets Instructions
        /// </summary>
        public IInstructionsModel Pous
        {
            // Private getter: the instructions model is injected from outside and used here to
            // classify names (contact, coil, return, jump, block) and to look up POUs and
            // parameter counts.
            private get
            {
                return this.pous;
            }

            set
            {
                this.pous = value;
            }
        }


        #endregion

        #region Merge Graphics from Text


        /// <summary>
        /// Graphicses From Text.
        /// </summary>
        /// <param name="node">Node element</param>
        /// <param name="part">part</param> 
        public void GraphicsFromText(IAstNode node, IAcfExpression part)
        {
            // A walk always starts at sub-branch 0; the index only matters when part is a branch.
            GraphicsFromText(node, part, 0);
        }

        /// <summary>
        /// Graphicses From Text.
        /// </summary>
        /// <param name="node">Node element</param>
        /// <param name="part">part</param>
        /// <param name="subBranchIndex">Sub branch index</param>
        private void GraphicsFromText(IAstNode node, IAcfExpression part, int subBranchIndex)
        {
            // Remembers the previous sub-branch node so its Part can be moved to the nested branch
            // when a third or later sub-branch appears.
            SubBranchAstNode subBranchNode = null;
            // New elements are added here: the rung itself, or the selected sub-branch when part
            // is a branch.
            IAcfExpressionCollectionProvider parentExpression = null;

            IAcfBranch branch = part as IAcfBranch;
            if (branch != null)
            {
                parentExpression = branch.SubBranches[subBranchIndex];
            }

            IAcfRung rung = part as IAcfRung;
            if (rung != null)
            {
                parentExpression = rung;
            }

            // Children are processed in text order, so each element is appended after the ones
            // created before it.
            foreach (IAstNode nodeElement in node.Children)
            {
                if (nodeElement is UnKnowFunc)
                {
                    UnKnowFunc unkFunc = nodeElement as UnKnowFunc;
                    string unkName = unkFunc.Name;
                    // Parsed unknown names may carry a marker prefix; it is dropped so the block
                    // gets the bare name.
                    if (unkName.StartsWith(TextLDResource.UnknownPrefix))
                    {
                        unkName = unkName.Substring(TextLDResource.UnknownPrefix.Length);
                    }

                    IAcfPouCall call = LdDocument.CreateUnknownBlock(parentExpression, unkName);
                    unkFunc.Part = call;
                }
                else if (nodeElement is FunctionAstNode)
                {
                    List<string> paramList = new List<string>();
                    if (nodeElement.HasChildren)
                    {
                        foreach (IAstNode idChild in nodeElement.Children)
                        {
                            string strParamName = idChild.Value;
                            // An invalid parameter name becomes an empty string rather than being
                            // dropped, so every later token keeps its position.
                            paramList.Add(LdInputValidation.IsVaildParameterName(strParamName, false) ? strParamName : string.Empty);
                        }
                    }

                    // The text name is mapped to the model's name before every Is... test and
                    // before CreatePoucall repeats the same mapping.
                    string pouName = Pous.GetMapingName(nodeElement.Value);
                    var functionNode = (FunctionAstNode)nodeElement;

                    IAcfExpression exp;
                    if (Pous.IsContact(pouName))
                    {
                        // Ladder Specific version
                        IAcfContact contact = null;
                        // Contacts are added to the rung or to the current sub-branch, the same
                        // target held in parentExpression.
                        if (rung != null)
                        {
                            contact = LdDocument.WbLdCommandsAddContact(rung, Pous.GetContactModifier(pouName));
                        }
                        else if (branch != null)
                        {
                            contact = LdDocument.WbLdCommandsAddContact(branch.SubBranches[subBranchIndex], Pous.GetContactModifier(pouName));
                        }

                        exp = (IAcfExpression)contact;
                    }
                    else if (Pous.IsCoil(pouName))
                    {
                        // Ladder Specific version 
                        exp = LdDocument.WbLdCommandsAddCoil(parentExpression, Pous.GetCoilModifier(pouName));
                    }
                    else if (Pous.IsRetFunction(pouName))
                    {
                        exp = LdDocument.WbLdCommandsAddReturn(parentExpression);
                    }
                    else if (Pous.IsJmpFunction(pouName))
                    {
                        exp = LdDocument.WbLdCommandsAddJump(parentExpression);
                    }
                    else
                    {
                        // Anything not a contact, coil, return or jump becomes a block call; this
                        // is null when the POU is not found, and then no parameters are assigned.
                        exp = CreatePoucall(nodeElement, parentExpression, paramList);
                    }

                    // CreatePoucall must run before this, because it reads the leading
                    // input-count, instance and EN/ENO tokens that AssignParametersFromText
                    // removes from the shared paramList.
                    if (nodeElement.HasChildren && exp != null)
                    {
                        AssignParametersFromText(ref exp, paramList);
                    }

                    functionNode.Part = exp;
                    // Clear the Paramter which Are created /predefined by the Instructions models.
                    functionNode.Parameters.Clear();
                    // The node's parameters are rebuilt from the model for the created element,
                    // replacing the ones the model had predefined.
                    functionNode.Parameters = Pous.GetParameters(pouName, exp);
                }
                else if (nodeElement is BranchAstNode)
                {
                    // An empty branch in the text creates no graphic branch and its node keeps no
                    // Part.
                    if (nodeElement.HasChildren)
                    {
                        IAcfBranch branchCommand = LdDocument.WbLdCommandsAddBranch(parentExpression);
                        GraphicsFromText(nodeElement, (IAcfExpression)branchCommand, 0);
                        ((BranchAstNode)nodeElement).Part = branchCommand;
                    }
                }
                else if (nodeElement is SubBranchAstNode)
                {
                    // A graphic branch has two sub-branches, so the first two sub-branch nodes
                    // fill indexes 0 and 1 directly and the counter moves on.
                    if (subBranchIndex <= 1)
                    {
                        GraphicsFromText(nodeElement, (IAcfExpression)branch, subBranchIndex);
                        subBranchNode = nodeElement as SubBranchAstNode;
                        ((SubBranchAstNode)nodeElement).Part = branch.SubBranches[subBranchIndex];
                        subBranchIndex++;
                    }
                    else
                    {
                        // From the third sub-branch on, a new branch is nested inside sub-branch
                        // 1. For sub-branches A, B, C: A fills [0], B fills [1]; for C, B's
                        // elements move into the nested branch's [0] and C fills its [1].
                        IAcfBranch branchCommand = LdDocument.WbLdCommandsAddBranch(branch.SubBranches[1]);
                        // Iterating in reverse while inserting each element at index 0 keeps B's
                        // original order; the newly added branch itself is skipped so it is not
                        // moved into itself.
                        foreach (IAcfExpression subExp in branch.SubBranches[1].Statements.Reverse())
                        {
                            if (subExp != branchCommand)
                            {
                                LdDocument.MoveExpressionCommand(subExp, branchCommand.SubBranches[0], 0);
                            }
                        }

                        // Later sub-branches nest inside this new branch, so a fourth sub-branch
                        // again splits its sub-branch 1.
                        branch = branchCommand;
                        GraphicsFromText(nodeElement, (IAcfExpression)branchCommand, 1);
                        ((SubBranchAstNode)nodeElement).Part = branch.SubBranches[1];
                        if (subBranchNode != null)
                        {
                            // The previous sub-branch node now points at the slot its elements
                            // were moved to.
                            subBranchNode.Part = branch.SubBranches[0];
                        }

                        subBranchNode = nodeElement as SubBranchAstNode;
                    }
                }
            }
        }

        /// <summary>
        /// Creates the poucall.
        /// </summary>
        /// <param name="nodeElement">Node element</param>
        /// <param name="parentExpression">Parent expression</param>
        /// <param name="paramList">Param list</param>
        /// <returns>Pou call</returns>
        private IAcfPouCall CreatePoucall(IAstNode nodeElement, IAcfExpressionCollectionProvider parentExpression, List<string> paramList)
        {
            string pouName = Pous.GetMapingName(nodeElement.Value);
            IAcfPou pou = Pous.FindPou(pouName);
            if (pou != null)
            {
                // A null value leaves EN/ENO at the command's default; it becomes false only for
                // POUs whose EN/ENO is not provided read-only, and only then can the text override
                // it.
                bool? forceENO = new bool?();

                // Check whether the pou has EN/ENO provided only, then don't assign EN/ENO
                if (!Pous.HasEnEnoProvidedReadonly(pou))
                {
                    forceENO = false;
                }

                IAcfPouCall pouCall = LdDocument.WbLdCommandsAddBlock(parentExpression);

                if (!Pous.IsPouInstanciable(pou))
                {
                    // Zero, not null, is passed on when no valid input count is given.
                    uint? inputParamsCount = 0;
                    int index = 0;
                    if (paramList.Count > 0)
                    {
                        uint parsedInputCount;

                        // An input count token is only recognized for POUs named as
                        // input-extendable; it is the count keyword followed by a number, such as
                        // the keyword then 4.
                        if (Pous.IsInputPouName(pou.Name) &&
                            paramList[0].StartsWith(Pous.InuptsCount, StringComparison.OrdinalIgnoreCase) &&
                            uint.TryParse(paramList[0].Substring(Pous.InuptsCount.Length, paramList[0].Length - Pous.InuptsCount.Length), out parsedInputCount))
                        {
                            // The token is consumed even when the number is outside the allowed
                            // range, so the EN/ENO flag is read from the next token; an
                            // out-of-range count leaves inputParamsCount at 0.
                            index++;
                            if (parsedInputCount >= Pous.MinInputCount && parsedInputCount <= Pous.MaxInputCount)
                            {
                                inputParamsCount = parsedInputCount;
                            }
                        }

                        // The flag is true only for the exact EN/ENO true word, compared
                        // case-insensitively; any other token gives false.
                        if (forceENO.HasValue && paramList.Count > index)
                        {
                            forceENO = paramList[index].Equals(Pous.EnenoTrue, StringComparison.OrdinalIgnoreCase);
                        }
                    }

                    CreatePouCallWithoutInstance(pouCall, pou, inputParamsCount, forceENO);
                }
                else
                {
                    string instanceName = string.Empty;
                    if (nodeElement.HasChildren)
                    {
                        // The instance name comes from the raw first child, not from paramList, so
                        // a name blanked during gathering is still checked here.
                        instanceName = nodeElement.Children[0].Value;
                    }

                    if (!LdInputValidation.IsVaildInstanceName(instanceName, pou, LdDocument.AcfPou.Variables))
                    {
                        instanceName = string.Empty;
                    }

                    // For instantiated blocks the instance name occupies position 0, so the EN/ENO
                    // flag is at position 1.
                    if (forceENO.HasValue && paramList.Count > 1)
                    {
                        forceENO = paramList[1].Equals(Pous.EnenoTrue, StringComparison.OrdinalIgnoreCase);
                    }

                    CreatePouCallWithInstance(pouCall, pou, instanceName, forceENO);
                }

                return pouCall;
            }

            // No POU of that name exists, so no block is added.
            return null;
        }

        /// <summary>
        /// Assigns the parameters from text.
        /// </summary>
        /// <param name="part">Part as out parameter</param>
        /// <param name="paramList">Param list</param>
        private void AssignParametersFromText(ref IAcfExpression part, List<string> paramList)
        {
            // Nothing to assign; also covers block calls whose creation failed.
            if (!paramList.Any() || part == null)
            {
                return;
            }

            if (part is IAcfContact || part is IAcfCoil)
            {
                if (paramList[0] != "?")
                {
                    LdDocument.AssignArgumentCommand(part, paramList[0]);
                }
            }

            if (part is IAcfJump)
            {
                if (paramList[0] != "?")
                {
                    LdDocument.AssignJumpLabelNameCommand(part as IAcfJump, paramList[0]);
                }
            }

            IAcfPouCall pouCall = part as IAcfPouCall;
            if (pouCall != null)
            {
                bool hasExtraInput = false;

                IAcfPouCall call = pouCall;
                string pouName = call.CalledPouName;

                IAcfPou calledPou = Pous.FindPou(pouName);
                if (calledPou == null)
                {
                    return;
                }

                int numInputParams = 0;
                // Here the count is accepted only if all remaining characters are digits, and the
                // token is removed so the rest of the list starts after it.
                if (Pous.IsInputPouName(pouName) && paramList[0].StartsWith(Pous.InuptsCount, StringComparison.OrdinalIgnoreCase))
                {
                    string number = paramList[0].Substring(Pous.InuptsCount.Length, paramList[0].Length - Pous.InuptsCount.Length);
                    if (number.Length > 0 && number.All(char.IsDigit))
                    {
                        numInputParams = (int)Convert.ToUInt32(number);
                        paramList.RemoveAt(0);
                    }
                }

                // Removes the instance name token, which was already used by CreatePoucall.
                if (Pous.IsPouInstanciable(calledPou))
                {
                    paramList.RemoveAt(0);
                }

                // An EN/ENO token is removed only when it matches the true or false word;
                // hasExtraInput then changes the input and output counts taken from the model.
                if (paramList.Any() && ParseBooleanidentifier(paramList[0], out hasExtraInput))
                {
                    paramList.RemoveAt(0);
                }

                // Without an explicit input count the POU's own input count is used.
                if (numInputParams == 0)
                {
                    numInputParams = Pous.NumberofInputParameter(calledPou, hasExtraInput);
                }

                int numParameters = numInputParams + Pous.NumberofOutputParameter(calledPou, hasExtraInput);
                // Extra tokens are cut from the end: with 2 inputs and 1 output, a list of 5 keeps
                // its first 3.
                while (paramList.Count > numParameters)
                {
                    paramList.RemoveAt(paramList.Count - 1);
                }

                int idx = 0;
                foreach (string param in paramList)
                {
                    // Argument slots that the model reports as not assignable are skipped before
                    // each token is placed.
                    while (idx < call.Arguments.Count && !Pous.IsVaildArgument(call, idx))
                    {
                        idx++;
                    }

                    // A question mark leaves the current slot unassigned but still consumes it.
                    if (param == "?")
                    {
                        idx++;
                        continue;
                    }

                    // Once the slots run out, remaining tokens are ignored.
                    if (idx >= call.Arguments.Count)
                    {
                        return;
                    }

                    LdDocument.AssignArgumentCommand(call.Arguments[idx++], param);
                }
            }
        }

        /// <summary>
        /// Parses the booleanidentifier.
        /// </summary>
        /// <param name="identifier">This is an identifier.</param>
        /// <param name="value">The value.</param>
        /// <returns>A bool value</returns>
        private bool ParseBooleanidentifier(string identifier, out bool value)
        {
            // Returns whether the token is an EN/ENO flag at all; value is true only for the true
            // word.
            value = false;
            if (string.Equals(identifier, Pous.EnenoTrue, StringComparison.CurrentCultureIgnoreCase))
            {
                value = true;
                return true;
            }

            if (string.Equals(identifier, Pous.EnenoFalse, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Created Pou with Instance parameter 
        /// </summary>
        /// <param name="pouCall">Pou Call element.</param>
        /// <param name="pou">Pou element.</param>
        /// <param name="pouInstanceName">Represents Instance Name</param>
        /// <param name="forceEneno">It has ENS and ENO or not</param>
        private void CreatePouCallWithInstance(IAcfPouCall pouCall, IAcfPou pou, string pouInstanceName, bool? forceEneno)
        {
            // Without a variable the block call is left without an instance.
            IAcfVariable var = CreateInstanceNameVariable(pou, pouInstanceName);
            if (null == var)
            {
                return;
            }

            LdDocument.GetAssignPouCallInstanceCommand(pouCall, var, forceEneno);

            // The used name is removed from the model's cached instance names so it is not offered
            // again.
            if (Pous.CachedInstanceNames != null && Pous.CachedInstanceNames.Contains(pouInstanceName))
            {
                Pous.CachedInstanceNames.Remove(pouInstanceName);
            }
        }

        /// <summary>
        /// Creates the instance name variable.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="instanceName">Name of the instance.</param>
        /// <returns>Retun IAcfVariable</returns>
        private IAcfVariable CreateInstanceNameVariable(IAcfPou pou, string instanceName)
        {
            // The first item tells whether the POU can be instantiated from this document's POU,
            // and the second is the instance type used for name generation.
            var result = ZalveLia.Acf.Aam.Util.PouUtils.IsInstanciable(LdDocument.AcfPou, pou);
            if (!result.Item1 || result.Item2 == null)
            {
                return null;
            }

            var instanceType = result.Item2;

            IAcfVariable var;
            // An existing variable with the same name, ignoring case, is reused instead of
            // creating a duplicate.
            IAcfVariable varFound = LdDocument.AcfPou.Variables.FirstOrDefault(x => string.Equals(x.Name, instanceName, StringComparison.OrdinalIgnoreCase));

            if (varFound != null)
            {
                var = varFound;
            }
            else
            {
                var = LdDocument.AcfPou.CreateVariable();
                try
                {
                    // An empty or question-mark name gets a generated instance name built from the
                    // container's symbol table.
                    if (instanceName != string.Empty && instanceName != "?")
                    {
                        var.Name = instanceName;
                    }
                    else
                    {
                        var symbolicElementTable = LdDocument.PouLanguageContainer.CreateSymbolicElementTable();
                        var.Name = instanceType.GenerateInstanceName(symbolicElementTable, string.Empty);
                    }

                    var.Parent = LdDocument.AcfPou;
                    var.DataType = pou as IAcfDataType;
                    LdDocument.AcfPou.Variables.Add(var);
                }
                catch
                {
                    // The half-built variable is detached from the POU before the exception is
                    // passed on.
                    var.Parent = null;
                    throw;
                }
            }

            // When the POU carries an initial value, it is copied to the variable, including a
            // reused one; a cloneable value is cloned so the variable does not share the POU's
            // instance.
            var typedMember = pou as IAcfInitializedData;
            if (typedMember == null)
            {
                return var;
            }

            ICloneable clonable = typedMember.InitialValue as ICloneable;
            var.InitialValue = clonable != null ? clonable.Clone() as IAcfValue : typedMember.InitialValue;
            return var;
        }

        /// <summary>
        /// Function pou calls without instance
        /// </summary>
        /// <param name="pouCall">Represents pou call</param>
        /// <param name="pou">Represents pou 
        /// element</param>
        /// <param name="numInputParams">Number of input parameters</param>
        /// <param name="forceEneNo">It has ENO or not</param>
        private void CreatePouCallWithoutInstance(IAcfPouCall pouCall, IAcfPou pou, uint? numInputParams, bool? forceEneNo)
        {
            // A null input count or EN/ENO flag is passed straight to the document command, which
            // decides the defaults.
            LdDocument.GetAssignPouCallCommand(pouCall, pou, numInputParams, forceEneNo);
        }
        #endregion
    }
}
