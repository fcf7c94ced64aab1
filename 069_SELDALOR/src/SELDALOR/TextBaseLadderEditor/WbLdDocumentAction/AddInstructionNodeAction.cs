namespace SELDALOR.TextBaseLadderEditor.WbLdDocumentAction
{
    #region Using declarations.

    using ZalveLia.Acf;
    using ZalveLia.Acf.Aam.Util;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf.Control.Imperative;
    using ZalveLia.Acf.Control.Imperative.Ld;
    using ZalveLia.Acf.Core.Authoring;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;

    using System;
    using System.Collections.Generic;
    using System.Linq;

    #endregion
    /// <summary>
    /// The add instruction ast node action.
    /// </summary>
    public class AddInstructionNodeAction : WbldDocumentAction
    {
        #region Constants.

        /// <summary>
        /// The branch ast node.
        /// </summary>
        private const string BranchAstNode = "BranchAstNode";

        /// <summary>
        /// The sub branch ast node.
        /// </summary>
        private const string SubBranchAstNode = "SubBranchAstNode";

        /// <summary>
        /// The un know ast node.
        /// </summary>
        private const string UnKnowAstNode = "UNK";

        #endregion

        #region Methods.

        /// <summary>
        /// method to do action
        /// </summary>
        /// <returns>
        /// </returns>
        public override IAcfExpression Do()
        {
            IAcfExpression newInstruction;
            // Node kind names are matched ignoring case. Any name that is not branch, sub-branch
            // or unknown is treated as an instruction name.
            if (NodeElementName.Equals(BranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                newInstruction = AddBranchAstNode();
            }
            else if (NodeElementName.Equals(SubBranchAstNode, StringComparison.CurrentCultureIgnoreCase))
            {
                newInstruction = AddSubBranchAstNode();
            }
            else
            {
                newInstruction = NodeElementName.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase)
                                     ? AddUnKnowAstNode()
                                     : this.AddFunctionAstNode();
            }

            return newInstruction;   
        }

        /// <summary>
        /// The add branch ast node.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfExpression"/>.
        /// </returns>
        private IAcfExpression AddBranchAstNode()
        {
            return this.LdDocument.WbLdCommandsInsertBranch(
                this.ParentExpressionProvider, 
                PositionIndex);
        }

        /// <summary>
        /// The add sub branch ast node.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfExpression"/>.
        /// </returns>
        private IAcfExpression AddSubBranchAstNode()
        {
            // Adds a new branch and then moves every other statement into its first sub-branch.
            // That leaves the second sub-branch empty, and it is returned as the parent for the
            // instructions that follow.
            var branch = this.LdDocument.WbLdCommandsAddBranch(this.ParentExpressionProvider);

            // Statements are walked in reverse and each is inserted at index 0, so the original
            // order is kept. For example, A,B,C is handled as C, then B, then A, which gives
            // A,B,C.
            foreach (IAcfExpression instruction in this.ParentExpressionProvider.Statements.Reverse())
            {
                if (instruction != branch)
                {
                    this.LdDocument.MoveExpressionCommand(instruction , branch.SubBranches[0] , 0);
                }
            }

            return branch.SubBranches[1];
        }

        /// <summary>
        /// The add un know ast node.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfExpression"/>.
        /// </returns>
        private IAcfExpression AddUnKnowAstNode()
        {
            // Only element 0 of the parameter list is passed as the unknown block's text. An empty
            // list gives no block.
            if (!NodeElementName.Equals(UnKnowAstNode, StringComparison.CurrentCultureIgnoreCase) || this.NodeElementParamList == null || !this.NodeElementParamList.Any())
            {
                return null;
            }

            return this.LdDocument.InsertUnknownBlock(
                this.ParentExpressionProvider,
                this.NodeElementParamList[0],
                PositionIndex);
        }

        /// <summary>
        /// The add function ast node.
        /// </summary>
        /// <returns>
        /// The <see cref="IAcfExpression"/>.
        /// </returns>
        private IAcfExpression AddFunctionAstNode()
        {
            IAcfExpression part = null;

            var nodeElementParamList = new List<string>();
            if (this.NodeElementParamList != null)
            {
                // Invalid parameter names become empty strings instead of being dropped, so later
                // parameters keep their positions. Names such as "" or "__" become empty strings.
                nodeElementParamList.AddRange(this.NodeElementParamList.Select(param => LdInputValidation.IsVaildParameterName(param, false) ? param : string.Empty));
            }

            string nodeElementMappingName = this.InstructionsModel.GetMapingName(this.NodeElementName);

            if (this.InstructionsModel.IsContact(nodeElementMappingName))
            {
                part = this.LdDocument.WbLdCommandsInsertContact(
                    this.ParentExpressionProvider,
                    this.InstructionsModel.GetContactModifier(nodeElementMappingName) ,
                    PositionIndex);
            }
            else if (this.InstructionsModel.IsCoil(nodeElementMappingName))
            {
                part = this.LdDocument.WbLdCommandsAddCoil(
                   this.ParentExpressionProvider,
                   this.InstructionsModel.GetCoilModifier(nodeElementMappingName));
            }
            else if (this.InstructionsModel.IsRetFunction(nodeElementMappingName))
            {
                part = this.LdDocument.WbLdCommandsAddReturn(this.ParentExpressionProvider);
            }
            else if (this.InstructionsModel.IsJmpFunction(nodeElementMappingName))
            {
                part = this.LdDocument.WbLdCommandsAddJump(this.ParentExpressionProvider);
            }
            else
            {
                var acfPou = this.InstructionsModel.FindPou(nodeElementMappingName);
                if (acfPou != null)
                {
                    part = this.CreatePoucall(acfPou, nodeElementParamList);
                }
            }

            // Arguments are assigned only after the part exists. AssignParametersFromText returns
            // early when part is null, for example when the POU was not found.
            if (nodeElementParamList.Count > 0)
            {
                this.AssignParametersFromText(nodeElementParamList, ref part);
            }
            
            return part;
        }

        /// <summary>
        /// The create poucall.
        /// </summary>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="paramList">
        /// The param list.
        /// </param>
        /// <returns>
        /// The <see cref="IAcfPouCall"/>.
        /// </returns>
        private IAcfPouCall CreatePoucall(IAcfPou pou, IList<string> paramList)
        {
            IAcfPouCall pouCall = this.LdDocument.WbLdCommandsInsertBlock(this.ParentExpressionProvider, PositionIndex);

            #region Assign PouCall propertyValue

            // For an instanciable POU, parameter 0 is the instance name and parameter 1 is the
            // EN/ENO flag. Otherwise an optional input-count token may take index 0 and push the
            // EN/ENO flag to index 1.
            if (this.InstructionsModel.IsPouInstanciable(pou))
            {
                string instanceName = this.GetInstanceName(pou, paramList);
                bool? forceEneNo = this.GetForceEnEnoValue(pou, paramList, 1);

                this.CreatePouCallWithInstance(pouCall, pou, instanceName, forceEneNo);
            }
            else
            {
                // A count of 0 is passed when no valid input-count token is given.
                uint? numInputParams = 0;
                int minIndex = 0;
                var value = this.GetInputNumValue(pou, paramList);
                if (value != null)
                {
                    numInputParams = value ;
                    minIndex++;
                }

                bool? forceEneNo = this.GetForceEnEnoValue(pou, paramList, minIndex);
                this.CreatePouCallWithoutInstance(pouCall, pou, numInputParams, forceEneNo); 
            }

            #endregion
            return pouCall;
        }

        /// <summary>
        /// The create pou call without instance.
        /// </summary>
        /// <param name="pouCall">
        /// The pou call.
        /// </param>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="numInputParams">
        /// The num input params.
        /// </param>
        /// <param name="forceEneNo">
        /// The force ene no.
        /// </param>
        private void CreatePouCallWithoutInstance(
            IAcfPouCall pouCall, 
            IAcfPou pou, 
            uint? numInputParams, 
            bool? forceEneNo)
        {
            this.LdDocument.GetAssignPouCallCommand(pouCall, pou, numInputParams, forceEneNo);
        }

        /// <summary>
        /// The create pou call with instance.
        /// </summary>
        /// <param name="pouCall">
        /// The pou call.
        /// </param>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="pouInstanceName">
        /// The pou instance name.
        /// </param>
        /// <param name="forceEneno">
        /// The force enene.
        /// </param>
        private void CreatePouCallWithInstance(
            IAcfPouCall pouCall, 
            IAcfPou pou, 
            string pouInstanceName, 
            bool? forceEneno)
        {
            var instanceVariable = this.CreateInstanceNameVariable(pou, pouInstanceName);
            // When no instance variable can be made, the call is left without an instance and the
            // cached name is not released.
            if (instanceVariable == null)
            {
                return;
            }

            this.LdDocument.GetAssignPouCallInstanceCommand(pouCall, instanceVariable, forceEneno);
            
            // Once this call uses the name, it is removed from the cache, so the same reserved
            // name is not handed out again.
            if (this.InstructionsModel.CachedInstanceNames != null && this.InstructionsModel.CachedInstanceNames.Contains(pouInstanceName))
            {
                this.InstructionsModel.CachedInstanceNames.Remove(pouInstanceName);
            }
        }

        /// <summary>
        /// Assign parameters from text data
        /// </summary>
        /// <param name="paramList">
        /// row data
        /// </param>
        /// <param name="part">
        /// <see cref="IAcfExpression"/>.
        /// </param>
        private void AssignParametersFromText(IList<string> paramList, ref IAcfExpression part)
        {
            // The list is edited in place below (leading tokens are removed and extras trimmed),
            // so callers must pass a copy they own.
            if (!paramList.Any() || part == null)
            {
                return;
            }

            if (part is IAcfContact || part is IAcfCoil)
            {
                // "?" is a placeholder that leaves the argument unassigned.
                if (paramList[0] != "?")
                {
                    this.LdDocument.AssignArgumentCommand(part, paramList[0]);
                }

                return;
            }

            if (part is IAcfJump)
            {
                if (paramList[0] != "?")
                {
                    this.LdDocument.AssignJumpLabelNameCommand(part as IAcfJump, paramList[0]);
                }

                return;
            }

            var pouCall = part as IAcfPouCall;
            if (pouCall == null)
            {
                return;
            }

            var pou = this.InstructionsModel.FindPou(pouCall.CalledPouName);
            if (pou == null)
            {
                return;
            }

            // Leading tokens are consumed in the same order CreatePoucall read them: the input
            // count, then the instance name, then the EN/ENO flag.
            var numberOfInputParameter = 0;

            var inputNumValue = this.GetInputNumValue(pou, paramList);
            if (inputNumValue != null)
            {
                numberOfInputParameter = (int)inputNumValue.Value;
                paramList.RemoveAt(0);
            }

            if (this.InstructionsModel.IsPouInstanciable(pou))
            {
                paramList.RemoveAt(0);
            }

            bool isEnEno = false;

            if (paramList.Any() && ParseBooleanidentifier(paramList[0], out isEnEno))
            {
                paramList.RemoveAt(0);
            }

            // When no explicit input count was given, the POU's own input count is used for the
            // current EN/ENO setting.
            if (numberOfInputParameter == 0)
            {
                numberOfInputParameter = this.InstructionsModel.NumberofInputParameter(pou, isEnEno);
            }

            var allowArgumetsCount = numberOfInputParameter + this.InstructionsModel.NumberofOutputParameter(pou, isEnEno);
            // Extra trailing tokens beyond the inputs plus outputs are dropped. For example, with
            // 2 inputs, 1 output and 5 tokens, the last 2 tokens are removed.
            while (paramList.Count > allowArgumetsCount)
            {
                paramList.RemoveAt(paramList.Count - 1);
            }

            int index = 0;
            foreach (var assignmentText in paramList)
            {
                // Argument slots that IsVaildArgument rejects are skipped, so each text token goes
                // to the next slot that can take an argument.
                while (index < pouCall.Arguments.Count && !this.InstructionsModel.IsVaildArgument(pouCall, index))
                {
                    index++;
                }

                // "?" still uses up a slot, so the tokens after it stay aligned with their
                // arguments.
                if (assignmentText == "?")
                {
                    index++;
                    continue;
                }

                // Stops quietly when the tokens run past the available argument slots.
                if (index >= pouCall.Arguments.Count)
                {
                    return; 
                }

                this.LdDocument.AssignArgumentCommand(pouCall.Arguments[index++], assignmentText);
            }
        }

        /// <summary>
        /// The parse bool value.
        /// </summary>
        /// <param name="identifier">
        /// The identifier.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool ParseBooleanidentifier(string identifier, out bool value)
        {
            // Returns true only when the text is one of the two EN/ENO keywords, compared ignoring
            // case. Value holds the parsed flag.
            value = false;
            if (string.Equals(identifier, this.InstructionsModel.EnenoTrue, StringComparison.CurrentCultureIgnoreCase))
            {
                value = true;
                return true;
            }

            if (string.Equals(identifier, this.InstructionsModel.EnenoFalse, StringComparison.CurrentCultureIgnoreCase))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// The create instance name variable.
        /// </summary>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="instanceName">
        /// The instance name.
        /// </param>
        /// <returns>
        /// <see cref="IAcfVariable"/>.
        /// </returns>
        private IAcfVariable CreateInstanceNameVariable(IAcfPou pou, string instanceName)
        {
            var instanciable = PouUtils.IsInstanciable(LdDocument.AcfPou, pou);
            if (!instanciable.Item1 || instanciable.Item2 == null)
            {
                return null;
            }

            IAcfPouInstanceType pouInstanceType = instanciable.Item2;

            IAcfVariable variable;

            // An existing variable with the same name (ignoring case) is reused instead of
            // creating a duplicate.
            var exitVariable = LdDocument.AcfPou.Variables.FirstOrDefault(x => string.Equals(x.Name, instanceName, StringComparison.OrdinalIgnoreCase));
            if (exitVariable != null)
            {
                variable = exitVariable;
            }
            else
            {
                variable = LdDocument.AcfPou.CreateVariable();
                
                try
                {
                    // If provide instance name, use it.
                    if (instanceName != string.Empty && instanceName != "?")
                    {
                        variable.Name = instanceName;
                    }
                    else
                    {
                        IAcfSymbolicElementTable symbolicElementTable = LdDocument.PouLanguageContainer.CreateSymbolicElementTable();
                        // An empty or "?" name gets a generated name checked against the POU's
                        // symbol table.
                        variable.Name = pouInstanceType.GenerateInstanceName(symbolicElementTable, string.Empty);
                    }

                    // Parent is set before DataType is assigned. The catch block resets Parent, so
                    // a failed variable is not left attached.
                    variable.Parent = this.LdDocument.AcfPou;

                    // The flag is raised only while the data type is assigned, and it is cleared
                    // again on both success and exception.
                    this.InstructionsModel.IsWattingPasswordDialog = true;
                    variable.DataType = pou as IAcfDataType;
                    this.InstructionsModel.IsWattingPasswordDialog = false;

                    LdDocument.AcfPou.Variables.Add(variable);
                }
                catch
                {
                    this.InstructionsModel.IsWattingPasswordDialog = false;
                    variable.Parent = null;
                    throw;
                }
            }

            var initializeData = pou as IAcfInitializedData;

            // The initial value is set only when the POU also supplies initial data; otherwise
            // the variable is returned as it is.
            if (initializeData == null)
            {
                return variable;
            }

            var cloneable = initializeData.InitialValue as System.ICloneable;
            // The initial value is cloned when possible, so the instance does not share a mutable
            // value with the POU.
            variable.InitialValue = (cloneable != null) ? cloneable.Clone() as IAcfValue : initializeData.InitialValue;
            return variable;
        }

        /// <summary>
        /// The force input num value.
        /// </summary>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="paramList">
        /// The param list.
        /// </param>
        /// <returns>
        /// The nullable <see cref="uint"/>.
        /// </returns>
        private uint? GetInputNumValue(IAcfPou pou, IList<string> paramList)
        {
            if (!this.InstructionsModel.IsInputPouName(pou.Name))
            {
                return null;
            }

            if (paramList.Count == 0)
            {
                return null;
            }

            // The input-count token has the form prefix plus digits. It applies only to POUs with
            // a variable number of inputs and only as the first parameter. A number outside the
            // min/max range is ignored.
            if (!paramList[0].StartsWith(this.InstructionsModel.InuptsCount, StringComparison.OrdinalIgnoreCase))
            {
                return null;
            }

            uint exitNumber;
            if (!uint.TryParse(paramList[0].Substring(this.InstructionsModel.InuptsCount.Length, paramList[0].Length - this.InstructionsModel.InuptsCount.Length), out exitNumber))
            {
                return null;
            }

            if (exitNumber < this.InstructionsModel.MinInputCount || exitNumber > this.InstructionsModel.MaxInputCount)
            {
                return null;
            }

            return exitNumber;
        }

        /// <summary>
        /// The get instance name.
        /// </summary>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="paramList">
        /// The param list.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        private string GetInstanceName(IAcfPou pou, IList<string> paramList)
        {
            string name = string.Empty;
            if (paramList.Count > 0)
            {
                name = paramList[0];
            }

            // An empty or "?" name is accepted, and the caller then generates one. An invalid name
            // is replaced by an empty string, which also makes the caller generate one.
            if (LdInputValidation.IsVaildInstanceName(name, pou, LdDocument.AcfPou.Variables))
            {
                return name;
            }

            return string.Empty;
        }

        /// <summary>
        /// The get force en eno value.
        /// </summary>
        /// <param name="pou">
        /// The pou.
        /// </param>
        /// <param name="paramList">
        /// The param list.
        /// </param>
        /// <param name="minIndex">
        /// The min index.
        /// </param>
        /// <returns>
        /// The nullable <see cref="bool"/>.
        /// </returns>
        private bool? GetForceEnEnoValue(IAcfPou pou, IList<string> paramList, int minIndex)
        {
            // POUs whose EN/ENO is fixed and read-only ignore the flag and return null.
            if (this.InstructionsModel.HasEnEnoProvidedReadonly(pou))
            {
                return null;
            }

            if (paramList.Count > minIndex)
            {
                // Any token other than the "true" keyword, compared ignoring case, forces EN/ENO
                // off.
                return paramList[minIndex].Equals(this.InstructionsModel.EnenoTrue, StringComparison.OrdinalIgnoreCase);
            }
            
            return null;
        }

        #endregion
    }
}
