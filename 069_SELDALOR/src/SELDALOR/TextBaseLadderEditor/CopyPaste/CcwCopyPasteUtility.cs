/*
 * Parses pasted ladder text and, after each function call whose POU is in the fixed motion list,
 * inserts a generated instance name into an editor document, returning the edited text.
 * AutoGenerateInstanceName parses the text into rungs, resets the running offset and the model's
 * cached instance names, then passes every instruction of every rung to
 * GenerateInstanceForInstructions, which recurses into branches. Parse offsets refer to the
 * unedited text, so offsetCount adds up the lengths of text already inserted to map the offsets of
 * later nodes onto the edited document. If the text does not parse into a rung list, it is
 * returned unchanged.
 */
namespace SELDALOR.TextBaseLadderEditor.CopyPaste
{
    #region Using declarations.

    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Implementation;
    using ActiproSoftware.Text.Parsing;
    using ActiproSoftware.Text.Parsing.LLParser;

    using ZalveLia.Acf.Control;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
    using static ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense.SimpleContextFactory;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

    using System.Collections.Generic;
        
    #endregion

    /// <summary>
    /// The ccw copy paste utility.
    /// </summary>
    public class CcwCopyPasteUtility
    {
        #region Properties.

        /// <summary>
        /// Gets or sets the pous.
        /// </summary>
        public IInstructionsModel Pous { private get; set; }
        
        #endregion
        
        /// <summary>
        /// The offset count.
        /// </summary>
        private int offsetCount;

        /// <summary>
        /// The motion related instructions.
        /// </summary>
        private readonly List<string> motionRelatedInstructions = new List<string>
                                                              {
                                                                  "MC_MoveAbsolute",
                                                                  "MC_Home",
                                                                  "MC_MoveVelocity",
                                                                  "MC_Power",
                                                                  "MC_Reset",
                                                                  "MC_SetPosition",
                                                                  "MC_Stop"
                                                              };
        /// <summary>
        /// The auto generate instance name.
        /// </summary>
        /// <param name="data">
        /// The data.
        /// </param>
        /// <returns>
        /// The <see cref="string"/>.
        /// </returns>
        public string AutoGenerateInstanceName(string data)
        {
            var document = new EditorDocument();
            document.SetText(data);

            // The AST comes from parsing the original string, while edits go into the document.
            // This is why its offsets need the offsetCount correction once text has been inserted.
            var parseData = new LdAsciiLanguage(this.Pous, document).Parse(data) as ILLParseData;
            if (parseData == null)
            {
                return data;
            }

            var rungListNode = parseData.Ast as RungListAstNode;
            if (rungListNode == null)
            {
                return data;
            }

            // Each call starts with a zero offset and an empty cached-name list, creating the list
            // on the model if it has none yet.
            this.offsetCount = 0;
            if (this.Pous.CachedInstanceNames == null)
            {
                this.Pous.CachedInstanceNames = new List<string>();
            }
            else
            {
                this.Pous.CachedInstanceNames.Clear();
            }

            foreach (RungAstNode rungAstNode in rungListNode.Members)
            {
                foreach (InstructionAstNode instructionAstNode in rungAstNode.Members)
                {
                    // The same document is passed to every call, so insertions accumulate in it
                    // and are returned together.
                    this.GenerateInstanceForInstructions(instructionAstNode , document);
                }
            }

            return document.Text;
        }

        /// <summary>
        /// The generate instance for instructions.
        /// </summary>
        /// <param name="nodeElement">
        /// The node element.
        /// </param>
        /// <param name="document">
        /// The document.
        /// </param>
        private void GenerateInstanceForInstructions(IAstNode nodeElement, IEditorDocument document)
        {
            if (document == null)
            {
                return ;
            }

            // Branch children are handled recursively. The branch node itself then reaches the
            // FunctionAstNode cast, and the method returns there unless the node is also a
            // function.
            if (nodeElement is BranchAstNode || nodeElement is SubBranchAstNode)
            {
                foreach (var child in nodeElement.Children)
                {
                    this.GenerateInstanceForInstructions(child, document);
                }    
            }

            var function = nodeElement as FunctionAstNode;
            if (function == null)
            {
                return;
            }

            // The node's text value is mapped to a POU name before lookup. Names with no POU get
            // no instance.
            string pouName = this.Pous.GetMapingName(nodeElement.Value);
            var pou = this.Pous.FindPou(pouName);

            if (pou == null)
            {
                return;
            }

            if (!this.IsMotionInstructionsNeedInstance(pou.Name))
            {
                return;
            }

            string instanceString = this.Pous.GetNewInstanceName(pou.Name);
            // The trailing space keeps the instance name apart from the text that follows it.
            instanceString += " ";

            var startOffset = function.StartOffset;
            if (startOffset == null)
            {
                return;
            }

            // Ensures that position start plus name length plus one exists before inserting. For
            // example, with start 10, offsetCount 0 and the 7-character MC_Stop in 17-character
            // text, a space is added at 17 and the instance is inserted at 18.
            if (startOffset.Value + this.offsetCount + function.Name.Length + 1 >= ((EditorDocument)document).Text.Length)
            {
                document.InsertText(new TypeA(), startOffset.Value + this.offsetCount + function.Name.Length, " ");
            }

            document.InsertText(new TypeA(), startOffset.Value + this.offsetCount + function.Name.Length +1, instanceString);
            // Shifts all later nodes. An inserted name of 10 characters, counting its space, moves
            // every following offset by 10.
            this.offsetCount += instanceString.Length;
        }

        /// <summary>
        /// The if is motion instructions need instance.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <returns>
        /// The <see cref="bool"/>.
        /// </returns>
        private bool IsMotionInstructionsNeedInstance(string name)
        {
            // This is an exact, case-sensitive match of the POU name against the seven listed
            // names.
            if (this.motionRelatedInstructions.Contains(name))
            {
                return true;
            }

            return false;
        }
    }
}
