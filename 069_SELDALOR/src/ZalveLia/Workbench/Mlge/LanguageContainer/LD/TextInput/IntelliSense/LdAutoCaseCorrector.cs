/*
 * Inserts ladder text automatically while the user types in the LD text editor.
 * OnDocumentTextChanging caches the parsed rung list from before the edit. OnDocumentTextChanged
 * handles single-line typing that is not an undo or redo: it records where the change starts and
 * runs AutoCorrect, which calls GetCaseCorrectText for the tokens. A replacement is produced only
 * for a BitNC token whose preceding token ends exactly at that start offset. After an open bracket
 * it inserts a branch template and queues a caret move through textRange. After an instruction it
 * inserts an instance name, ENENO:=True, or both.
 */
namespace ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.IntelliSense
{
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
    using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Parsing;
    using System;
    using System.Linq;
    using ActiproSoftware.Text;
    using ActiproSoftware.Text.Analysis.Implementation;
    using ActiproSoftware.Text.Lexing;
    using ActiproSoftware.Text.Parsing;
    using ActiproSoftware.Text.Parsing.LLParser;
    using ActiproSoftware.Windows.Controls.SyntaxEditor;
    using ActiproSoftware.Windows.Controls.SyntaxEditor.IntelliPrompt;
    using ZalveLia.Acf.Control.Imperative;
    using SELDALOR.TextBaseLadderEditor;


    /// <summary>
    /// An auto-correct provider that can automatically correct case for an <see cref="IToken" />.
    /// </summary>
    public class LdAutoCaseCorrector : AutoCaseCorrector
    {
        private readonly IInstructionsModel instructionsModel;
        private const string BranchNodeExp = "NXB  BND";
        private const string TextChangeTyping = "Typing";
        private const string EnEnoExp = "ENENO:=True";
        /// <summary>
        /// Set before AutoCorrect runs. GetCaseCorrectText only acts on a token whose previous
        /// token ends at this offset, so only text right after the typing point changes.
        /// </summary>
        private int textChangeStartOffset;
        /// <summary>
        /// -1 means no pending caret move. The bracket case sets it, and OnDocumentTextChanged uses
        /// it and then resets it.
        /// </summary>
        private int textRange = -1;
        /// <summary>
        /// Parse tree from before the edit, used to find an existing instance name. It is replaced
        /// only when the new tree has members, so an empty parse keeps the previous tree.
        /// </summary>
        private RungListAstNode latestRungAstNode;

        public LdAutoCaseCorrector(IInstructionsModel instructionsModel)
        {
            this.instructionsModel = instructionsModel;
        }

        protected override void OnDocumentTextChanging(SyntaxEditor editor, EditorSnapshotChangingEventArgs e)
        {
            var codeDocument = e.OldSnapshot.Document as ICodeDocument;
            if (codeDocument == null)
            {
                return;
            }

            var parseData = codeDocument.ParseData as ILLParseData;
            if (parseData == null)
            {
                return;
            }

            var latestRungAstNode = parseData.Ast as RungListAstNode;
            if (latestRungAstNode == null || !latestRungAstNode.HasMembers)
            {
                return;
            }

            this.latestRungAstNode = latestRungAstNode;
        }

        protected override void OnDocumentTextChanged(SyntaxEditor editor, EditorSnapshotChangedEventArgs e)
        {
            // Only plain typing is handled. Other change types, undo and redo are skipped, so
            // undoing an insertion does not insert it again.
            if (!string.Equals(e.TextChange.Type.Description, TextChangeTyping, StringComparison.OrdinalIgnoreCase)
                || e.TextChange.IsRedo
                || e.TextChange.IsUndo)
            {
                return;
            }

            textChangeStartOffset = e.ChangedSnapshotRange.StartOffset;
            var startLineIdx = e.ChangedSnapshotRange.StartLine.Index;
            var endLineIdx = e.ChangedSnapshotRange.EndLine.Index;
            // Changes spanning several lines are skipped.
            if (startLineIdx != endLineIdx)
            {
                return;
            }

            this.AutoCorrect(e.ChangedSnapshotRange);
            if (textRange != -1)
            {
                // A zero-length range just places the caret. For example, a token at offset 10
                // puts the caret at 11, inside the inserted leading spaces.
                var newTextRange = new TextRange(textRange, textRange);
                editor.ActiveView.Selection.SelectRange(newTextRange);
                textRange = -1;
            }
        }

        protected override string GetCaseCorrectText(ITextSnapshot snapshot, IToken token)
        {
            // Returning null leaves a token unchanged, and only BitNC tokens are candidates.
            if (token.Id != (int)LDTokenType.BitNC)
            {
                return null;
            }

            var reader = snapshot.GetReader(token.StartOffset);
            if (reader == null)
            {
                return null;
            }

            var reverseToken = reader.ReadTokenReverse();
            if (reverseToken == null)
            {
                return null;
            }

            if (reverseToken.EndOffset != textChangeStartOffset)
            {
                return null;
            }

            switch (reverseToken.Id)
            {
                case (int)LDTokenType.OpenBracket:
                    {
                        if (IsNeedAutoFillBranchStruction(snapshot, token))
                        {
                            textRange = token.StartOffset + 1;
                            // The replacement is two spaces, the branch nodes and a trailing
                            // space, so the caret lands between the two leading spaces.
                            return "  " + BranchNodeExp + " ";
                        }

                        break;
                    }

                case (int)LDTokenType.Instruction:
                    {
                        var funNameNotParanth = string.Empty;
                        // Process the instance name.
                        var reverseTokenText = new TextSnapshotRange(snapshot, reverseToken.TextRange);
                        var funName = instructionsModel.GetMapingName(reverseTokenText.Text);
                        // An instance name already present in the cached tree takes priority over
                        // a newly generated one.
                        var instanceName = AutoFillInstanceName(reverseTokenText, funName);
                        if (instanceName != null)
                        {
                            funNameNotParanth = string.Format(" {0}  ", instanceName);
                        }

                        // Process ENENO:=True.
                        var isEnEno = AutoFillEnEno(funName);
                        if (isEnEno != null)
                        {
                            // With instance "Inst1" the text goes from " Inst1  " to " Inst1
                            // ENENO:=True  ". Without an instance it becomes " ENENO:=True  ".
                            funNameNotParanth = string.Format("{0} {1}  ", funNameNotParanth.TrimEnd(' '), isEnEno);
                        }

                        // An empty result means nothing needs filling, and control falls through
                        // to return null.
                        if (funNameNotParanth != string.Empty)
                        {
                            return funNameNotParanth;
                        }

                        break;
                    }
            }

            return null;
        }

        private bool IsNeedAutoFillBranchStruction(ITextSnapshot snapshot, IToken token)
        {
            var reader = snapshot.GetReader(token.StartOffset);
            if (reader == null)
            {
                return false;
            }

            // Counts brackets from the start of the current line up to EndOfLine. The result is
            // true only when opens exceed closes by exactly one. For example, "[ [ ]" gives 2 - 1
            // = 1.
            reader.GoToCurrentSnapshotLineStart();
            var nextToken = reader.ReadToken();
            var simpleOpenBracket = 0;
            var simpleCloseBracket = 0;
            while (nextToken != null && nextToken.Id != (int)LDTokenType.EndOfLine)
            {
                switch (nextToken.Id)
                {
                    case (int)LDTokenType.OpenBracket:
                        simpleOpenBracket++;
                        break;

                    case (int)LDTokenType.CloseBracket:
                        simpleCloseBracket++;
                        break;

                    default:
                        break;
                }

                nextToken = reader.ReadToken();
            }

            return simpleOpenBracket - simpleCloseBracket == 1;
        }

        private string AutoFillInstanceName(TextSnapshotRange reverseTokenText, string funName)
        {
            if (!instructionsModel.IsPouInstanciable(funName))
            {
                return null;
            }

            var funAstNode = GetFunctionAstNode(reverseTokenText);
            // If the cached node's Part is a POU call, its existing InstanceName is reused.
            if (funAstNode != null && funAstNode.Part != null)
            {
                var pouCall = funAstNode.Part as IAcfPouCall;
                if (pouCall != null)
                {
                    return pouCall.InstanceName;
                }
            }

            // A blank generated name counts as no name.
            var instanceName = instructionsModel.GetNewInstanceName(funName);
            if (!string.IsNullOrWhiteSpace(instanceName))
            {
                return instanceName;
            }

            return null;
        }

        private string AutoFillEnEno(string funName)
        {
            // When the global default-force setting is off, ENENO:=True is never inserted.
            var defaultForceEnEno = WbLdGraphicalDefaultSettingsSingleton.Instance.DefaultForceEnEno.Value;
            if (!defaultForceEnEno)
            {
                return null;
            }

            var instruction = instructionsModel.FindPou(funName);
            if (instruction == null)
            {
                return null;
            }

            // POUs for which HasEnEnoProvidedReadonly is true get nothing.
            if (instructionsModel.HasEnEnoProvidedReadonly(instruction))
            {
                return null;
            }

            return EnEnoExp;
        }

        private InstructionAstNode GetFunctionAstNode(TextSnapshotRange textSnapshotRange)
        {
            if (latestRungAstNode == null || !latestRungAstNode.HasMembers)
            {
                return null;
            }

            if (latestRungAstNode.Members.Count < textSnapshotRange.EndPosition.Line + 1)
            {
                return null;
            }

            return TextInputUtility.FindInstructionNodeFromTextSnapshot(latestRungAstNode.Members[textSnapshotRange.EndPosition.Line], textSnapshotRange);
        }
    }
}
