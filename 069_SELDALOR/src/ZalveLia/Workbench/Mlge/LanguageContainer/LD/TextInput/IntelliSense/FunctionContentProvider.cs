/*
 * Builds the HTML parameter-info tooltip for a ladder instruction and renders it through
 * HtmlContentProvider into a TextBlock. GetContent asks instructionsModel to classify the mapped
 * name of FunctionDecl and picks a builder in this order: coil, contact, jump, and otherwise a POU
 * lookup. In the POU case, each entry of Parameters is coloured by whether it matches a variable
 * from GetInputsVariables or GetOutputsVariables, and typed inputs and outputs lines are appended.
 * The caller must set Parameters, and optionally ParameterIndex, before calling GetContent. If
 * Parameters is null, the POU is not found, or rendering throws, the result is null.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
    using ZalveLia.Acf;
    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
    using SELDALOR.TextBaseLadderEditor;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Windows.Controls;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt.Implementation;

    /// <summary>
    /// Provides content for parameter infos of ladder instructions.
    /// </summary>
    public class FunctionContentProvider : IParameterizedContentProvider
    {
        /// <summary>
        /// Can be replaced through FunctionDecl. Its Name drives every model lookup, and its
        /// Members are scanned for ENENO:=True.
        /// </summary>
        private FunctionAstNode functionDecl;
        private readonly IInstructionsModel instructionsModel;
        /// <summary>
        /// These fragments go inside a span style attribute, and the format strings add the
        /// trailing ";".
        /// </summary>
        private const string InputColor = "color: #00008B";     // Darkblue
        private const string OutputColor = "color: orange";     // Orange
        /// <summary>
        /// Compared case-insensitively with member names, so the model can be told whether EN/ENO
        /// is forced.
        /// </summary>
        private const string ENenoTrue = "ENENO:=True";
        private readonly string inputsLineHeader = TextLDResource.InputsLineHeader;
        private readonly string outputsLineHeader = TextLDResource.OutputsLineHeader;

        /// <summary>
        /// Initializes a new instance of the <see cref="FunctionContentProvider" /> class.
        /// </summary>
        /// <param name="functionDecl">The function declaration.</param>
        public FunctionContentProvider(FunctionAstNode functionDecl, IInstructionsModel instructionsModel)
        {
            // Only functionDecl is checked here. A null instructionsModel is accepted and makes
            // GetContent return null.
            if (functionDecl == null)
            {
                throw new ArgumentNullException("functionDecl");
            }

            this.functionDecl = functionDecl;
            this.instructionsModel = instructionsModel;
        }

        /// <summary>
        /// Parameter names in display order. GetContent returns null until this is set.
        /// </summary>
        public List<string> Parameters { get; set; }

        public FunctionAstNode FunctionDecl
        {
            get
            {
                return functionDecl;
            }
            set
            {
                functionDecl = value;
            }
        }

        /// <summary>
        /// Gets the content (normally a visual UI element) this provider supplies.
        /// </summary>
        /// <returns>The content.</returns>
        public object GetContent()
        {
            if (Parameters == null)
            {
                return null;
            }

            if (instructionsModel == null)
            {
                return null;
            }

            var contentBuilder = new StringBuilder();
            // The mapped name drives classification and the POU lookup. The corrected name is what
            // gets displayed and what the description is looked up by.
            var mapingName = instructionsModel.GetMapingName(functionDecl.Name);
            var correctName = instructionsModel.GetCorrectFunctionName(functionDecl.Name);
            // A name that satisfies several checks takes the first branch that matches, so coil
            // beats contact, and contact beats jump.
            if (instructionsModel.IsCoil(mapingName))
            {
                contentBuilder = GetContent(false, true);
            }
            else if (instructionsModel.IsContact(mapingName))
            {
                contentBuilder = GetContent(true, false);
            }
            else if (instructionsModel.IsJmpFunction(mapingName))
            {
                contentBuilder = GetJmpContent();
            }
            else
            {
                // If no POU is found, nothing is shown rather than partial content.
                var pou = instructionsModel.FindPou(mapingName);
                if (pou == null)
                {
                    return null;
                }

                var inputsVariables = GetInputsVariables(pou);
                var outputsVariables = GetOutputsVariables(pou);
                var description = instructionsModel.GetInstructionDescription(correctName);
                // For example, "Set & Reset" becomes "Set, and Reset". Replace runs before the
                // whitespace check.
                description = description.Replace(" & ", ", and ");

                if (!string.IsNullOrWhiteSpace(description))
                {
                    contentBuilder.AppendFormat("<span style=\"color: green;\">{0}</span>", description);
                    contentBuilder.Append("<br/>");
                }

                contentBuilder.Append("<b>");
                contentBuilder.Append(HtmlContentProvider.Escape(correctName));
                contentBuilder.Append("</b>");
                contentBuilder.Append(" ");

                // Counts parameters of the form "i" plus digits on POUs that IsInputPouName
                // accepts. For example, "i1", "i2" and "i3" give 3. The count later chooses how
                // the inputs line is built.
                var count = 0;
                for (int i = 0; i < Parameters.Count; i++)
                {
                    if (i > 0)
                    {
                        contentBuilder.Append(" ");
                    }

                    // Italic marks the two pseudo-parameters. Bold marks the entry at
                    // ParameterIndex.
                    bool italics = Parameters[i] == "InputsCount" || Parameters[i] == "EN/ENO";
                    bool bold = ParameterIndex != null && (i == ParameterIndex);
                    bool isInput = inputsVariables.Any(x => x.Name.Equals(Parameters[i]));
                    int paraIdx;
                    // Names like "i4" are treated as inputs even when no variable has that name. A
                    // name like "ix" fails TryParse and is not counted.
                    if (instructionsModel.IsInputPouName(mapingName) &&
                        Parameters[i].StartsWith("i") &&
                        int.TryParse(Parameters[i].Substring(1), out paraIdx))
                    {
                        isInput = true;
                        count++;
                    }

                    var isOutput = outputsVariables.Any(x => x.Name.Equals(Parameters[i]));
                    var styleColor = string.Empty;

                    // For an instanciable POU the first parameter stays uncoloured. When a name
                    // matches both an input and an output, the input colour wins.
                    if (i != 0 || !instructionsModel.IsPouInstanciable(mapingName))
                    {
                        if (isInput)
                        {
                            styleColor = InputColor;
                        }
                        else if (isOutput)
                        {
                            styleColor = OutputColor;
                        }
                    }

                    // {0} is the name, {1} and {4} are the italic tags, {2} and {3} are the bold
                    // tags, and {5} is the colour. This nests as <i><b>name</b></i>.
                    var elementString = string.Format("<span style=\"{5};\">{1}{2}{0}{3}{4}</span>"
                        , Parameters[i]
                        , italics ? "<i>" : string.Empty
                        , bold ? "<b>" : string.Empty
                        , bold ? "</b>" : string.Empty
                        , italics ? "</i>" : string.Empty
                        , styleColor);
                    contentBuilder.Append(elementString);
                }

                // Each entry is " name type,". The type falls back to StandardDataType when
                // DataType.Name is empty.
                var inputsLine = inputsLineHeader;

                // While count does not exceed the declared inputs, the declared inputs are listed.
                // Otherwise the numbered parameters are listed with one shared type. For example,
                // with 7 Parameters, count 4 and 1 output, start is 7 - 4 - 1 = 2, so
                // Parameters[2] through Parameters[5] are listed. This relies on the numbered
                // inputs sitting just before the outputs.
                if (count <= inputsVariables.Count)
                {
                    foreach (var variable in inputsVariables)
                    {
                        if (string.IsNullOrEmpty(variable.DataType.Name))
                        {
                            inputsLine += string.Format(" {0} {1},", variable.Name, variable.DataType.StandardDataType);
                        }
                        else
                        {
                            inputsLine += string.Format(" {0} {1},", variable.Name, variable.DataType.Name);
                        }
                    }
                }
                else
                {
                    // Every numbered input takes the first input variable's data type.
                    var datatype = inputsVariables[0].DataType;
                    var start = Parameters.Count - count - outputsVariables.Count;
                    for (int i = start; i < start + count; i++)
                    {
                        if (string.IsNullOrEmpty(datatype.Name))
                        {
                            inputsLine += string.Format(" {0} {1},", Parameters[i], datatype.StandardDataType);
                        }
                        else
                        {
                            inputsLine += string.Format(" {0} {1},", Parameters[i], datatype.Name);
                        }
                    }
                }

                // Drops the comma after the last entry. A header with no entries is left
                // unchanged.
                if (inputsLine.EndsWith(","))
                {
                    inputsLine = inputsLine.Substring(0, inputsLine.Length - 1);
                }

                var outputsLine = outputsLineHeader;
                foreach (var variable in outputsVariables)
                {
                    if (string.IsNullOrEmpty(variable.DataType.Name))
                    {
                        outputsLine += string.Format(" {0} {1},", variable.Name, variable.DataType.StandardDataType);
                    }
                    else
                    {
                        outputsLine += string.Format(" {0} {1},", variable.Name, variable.DataType.Name);
                    }
                }

                if (outputsLine.EndsWith(","))
                {
                    outputsLine = outputsLine.Substring(0, outputsLine.Length - 1);
                }

                contentBuilder.Append("<br/>");
                contentBuilder.Append(string.Format("<span style=\"color: green;\">{0}</span>", inputsLine));
                contentBuilder.Append("<br/>");
                contentBuilder.Append(string.Format("<span style=\"color: green;\">{0}</span>", outputsLine));
            }

            try
            {
                // The raw HTML is kept in Tag on the rendered TextBlock. If the provider returns
                // anything other than a TextBlock, the result is null.
                var provider = new HtmlContentProvider(contentBuilder.ToString());
                var textBlock = provider.GetContent() as TextBlock;
                if (textBlock != null)
                {
                    textBlock.Tag = contentBuilder.ToString();
                }

                return textBlock;
            }
            catch
            {
                // The documentation can be bad
                return null;
            }
        }

        /// <summary>
        /// Both callers pass exactly one true flag. The content shows a single Bool operand, blue
        /// for a contact and orange for a coil. The description is looked up by the raw
        /// FunctionDecl name, not the corrected one.
        /// </summary>
        private StringBuilder GetContent(bool isContact, bool isCoil)
        {
            var contentBuilder = new StringBuilder();
            var correctName = instructionsModel.GetCorrectFunctionName(functionDecl.Name);
            var description = instructionsModel.GetInstructionDescription(functionDecl.Name);
            description = description.Replace(" & ", ", and ");

            if (!string.IsNullOrWhiteSpace(description))
            {
                contentBuilder.AppendFormat("<span style=\"color: green;\">{0}</span>", description);
                contentBuilder.Append("<br/>");
            }

            string styleColor = string.Empty;
            if (isContact)
            {
                styleColor = InputColor;
            }
            else if (isCoil)
            {
                styleColor = OutputColor;
            }

            // count stays 0, so the operand is bold only when ParameterIndex is 0.
            var count = 0;
            bool bold = ParameterIndex != null && (count == ParameterIndex);

            contentBuilder.Append("<b>");
            contentBuilder.Append(HtmlContentProvider.Escape(correctName));
            contentBuilder.Append("</b>");
            contentBuilder.Append(" ");

            var elementString = string.Format("<span style=\"{0};\">{1}operand{2}</span>"
                , styleColor
                , bold ? "<b>" : string.Empty
                , bold ? "</b>" : string.Empty);
            contentBuilder.Append(elementString);

            contentBuilder.Append("<br/>");
            if (isContact)
            {
                contentBuilder.Append(string.Format("<span style=\"color: green;\">{0}{1}</span>", inputsLineHeader, " operand Bool"));
            }
            else if (isCoil)
            {
                contentBuilder.Append(string.Format("<span style=\"color: green;\">{0}{1}</span>", outputsLineHeader, " operand Bool"));
            }

            return contentBuilder;
        }

        /// <summary>
        /// A jump shows only its name and a fixed "label" placeholder, with no description or
        /// colouring.
        /// </summary>
        private StringBuilder GetJmpContent()
        {
            string correctName = instructionsModel.GetCorrectFunctionName(functionDecl.Name);
            var contentBuilder = new StringBuilder();
            contentBuilder.Append("<b>");
            contentBuilder.Append(HtmlContentProvider.Escape(correctName));
            contentBuilder.Append("</b>");
            contentBuilder.Append(" ");
            contentBuilder.Append("<span>label</span>");

            return contentBuilder;
        }

        /// <summary>
        /// Zero-based index into Parameters. Null means no parameter is bold.
        /// </summary>
        public int? ParameterIndex { get; set; }

        /// <summary>
        /// Gets input variables by input direction.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <returns>The input variables.</returns>
        private IList<IAcfVariable> GetInputsVariables(IAcfPou pou)
        {
            if (pou == null)
            {
                return null;
            }

            // Keeps variables of kind Input whose ReadOnly status flag is clear, in declaration
            // order.
            var normalInVariables = pou.Variables.Where(x =>
                x.Kind == AcfVariableKind.Input
                && (x.Status & AcfElementStatus.ReadOnly) == 0
            ).ToList();

            bool isEnEno = FunctionDecl.Members.Any(member => member.Name.Equals(ENenoTrue, StringComparison.CurrentCultureIgnoreCase));
            // When the model reports fewer input parameters than this list holds, the first
            // variable is dropped. For example, a reported 2 against 3 listed leaves 2. Only one
            // variable is removed, whatever the gap.
            if (instructionsModel.NumberofInputParameter(pou, isEnEno) < normalInVariables.Count)
            {
                normalInVariables.RemoveAt(0);
            }

            return normalInVariables;
        }

        /// <summary>
        /// Gets output variables by output direction.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <returns>The output variables.</returns>
        private IList<IAcfVariable> GetOutputsVariables(IAcfPou pou)
        {
            if (pou == null)
            {
                return null;
            }

            // Output variables whose ReadOnly status flag is clear, in declaration order.
            var normalOutVariables = pou.Variables.Where(x =>
                x.Kind == AcfVariableKind.Output
                && (x.Status & AcfElementStatus.ReadOnly) == 0
            ).ToList();

            bool isEnEno = FunctionDecl.Members.Any(member => member.Name.Equals(ENenoTrue, StringComparison.CurrentCultureIgnoreCase));
            int outputCount = instructionsModel.NumberofOutputParameter(pou, isEnEno);
            // The first output is dropped when the model reports fewer outputs than listed. For
            // example, outputCount 2 against 3 listed leaves 2.
            if (outputCount < normalOutVariables.Count || normalOutVariables.Count - outputCount == 1)
            {
                normalOutVariables.RemoveAt(0);
            }

            return normalOutVariables;
        }
    }
}
