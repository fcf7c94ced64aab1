using System;
using System.Linq;
using System.Threading;
using ActiproSoftware.Text;
using ActiproSoftware.Text.Implementation;
using ActiproSoftware.Text.Parsing;
using ActiproSoftware.Text.Parsing.LLParser;
using MlgeLdEditorHost;
using SELDALOR.AstCompare;
using SELDALOR.TextBaseLadderEditor;
using SELDALOR.TextBaseLadderEditor.Ast;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Grammars.StfFrameParser;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

namespace InstructionLibrary.Tests
{
    /// <summary>
    /// The ladder text editor's model as LdCodeEditor runs it: the graphic rungs of an LD body shown as
    /// text, typed text parsed by the LD ASCII grammar, compared with the graphic rung and merged into it.
    /// </summary>
    public class LadderTextEditorTests
    {
        private sealed class Editor
        {
            public readonly LdEditorView View;
            public readonly WbLdDocumentWrapper LdDocument;
            public readonly InstructionsModel Pous;
            public readonly EditorDocument Document = new EditorDocument();
            public readonly RefreshTextFromGrahpics Refresh;
            public readonly MergeInstructionNodes Merge;
            public readonly ParseDataOperator Operator;

            public Editor(params string[] rungs)
            {
                string body = string.Join(Environment.NewLine, rungs.Select((r, i) => "SOR  [0," + (i + 1) + "] (**) (**)  " + r + Environment.NewLine + "EOR [9,0]"));
                string text = string.Join(Environment.NewLine, "PROGRAM Main", "#info= QLD", "BOF", "", "", "(**)", "", body, "EOF", "#end_info", "END_PROGRAM");
                var parser = new StfFrameParser(new AcfSymbolicElementTable(), Isa5Language.LD) { Text = text };
                Assert.True(parser.Parse());
                View = new LdEditorView(parser.StfContent.LangageContainers.Single(), null);
                LdDocument = new WbLdDocumentWrapper(View);
                Pous = new InstructionsModel(LdDocument);
                Pous.Reset();
                // The language's lexer and parser, as LdAsciiLanguage registers them (its WPF services aside).
                var language = new SyntaxLanguage(LdAsciiLanguage.LanguageName);
                language.RegisterService<ActiproSoftware.Text.Lexing.ILexer>(new LdAsciiLexer(Pous));
                language.RegisterService<IParser>(new LdAsciiParser(Pous, Document, new LdAsciiClassificationTypeProvider()));
                Document.Language = language;
                Refresh = new RefreshTextFromGrahpics { Pous = Pous, LdDocument = LdDocument, TextEditorDocument = Document, TextEditorContent = string.Empty };
                Operator = new ParseDataOperator { Document = Document };
                Merge = new MergeInstructionNodes { LdDocument = LdDocument, InstructionsModel = Pous, ScrollAction = x => View.ScrollIntoView(x) };
                Refresh.RefreshText();
                Pair(WaitParse());
            }

            public ILLParseData WaitParse()
            {
                for (int i = 0; i < 250; i++)
                {
                    var data = Document.ParseData as ILLParseData;
                    if (data != null && data.Snapshot.Version.Number == Document.CurrentSnapshot.Version.Number) return data;
                    Thread.Sleep(20);
                }

                throw new TimeoutException();
            }

            // What the editor does after a parse: AST rungs get their graphic parts and the text is kept.
            private void Pair(ILLParseData data)
            {
                Operator.OperateParseData();
                var root = (RungListAstNode)data.Ast;
                int index = 0;
                foreach (var rung in LdDocument.Statements.OfType<IAcfRung>())
                    if (index < root.Members.Count) root.Members[index++].Part = rung;
                Refresh.SetAstParts();
                Merge.SaveCurrentRungData(data.Snapshot.Text, root);
            }

            public void Type(int line, string text)
            {
                var snapshotLine = Document.CurrentSnapshot.Lines[line];
                var change = Document.CreateTextChange(null);
                change.ReplaceText(new TextRange(snapshotLine.StartOffset, snapshotLine.EndOffset), text);
                change.Apply();
                Merge.SetTextPosition(change.SelectionPositionRange);
                var data = WaitParse();
                Operator.OperateParseData();
                Merge.MergeAction(data.Snapshot.Text, (RungListAstNode)data.Ast);
                Pair(data);
            }

            public string[] Graphic(int rung)
            {
                return LdDocument.Statements.OfType<IAcfRung>().ElementAt(rung).Statements.Select(Describe).ToArray();
            }

            private static string Describe(IAcfExpression e)
            {
                var contact = e as IAcfContact;
                if (contact != null) return contact.Modifier + " " + ((IAcfVariableAccess)contact.Right).Reference;
                var coil = e as IAcfCoil;
                if (coil != null) return coil.Modifier + " " + ((IAcfVariableAccess)coil.Left).Reference;
                var call = e as IAcfPouCall;
                if (call != null) return "unknown " + call.CalledPouName;
                var branch = e as IAcfBranch;
                if (branch != null) return "branch(" + string.Join(" | ", branch.SubBranches.Select(s => string.Join(", ", s.Statements.Select(Describe)))) + ")";
                return e.GetType().Name;
            }

            public RungListAstNode Parse(string text)
            {
                Document.SetText(text);
                var data = WaitParse();
                Operator.OperateParseData();
                return (RungListAstNode)data.Ast;
            }
        }

        // Job: "XIC a OTE b" typed over the rung "XIC a", then an unknown instruction typed in: each is
        // parsed, compared with the graphic rung and merged into it, one undoable step each.
        [Fact]
        public void TypedRungIsMergedIntoTheGraphicRung()
        {
            var editor = new Editor("XIC  [1,0] (*a*) (**)");
            Assert.Equal("XIC a ", editor.Document.Text);

            editor.Type(0, "XIC a OTE b");
            Assert.Equal(new[] { "OpenedContact a", "Coil b" }, editor.Graphic(0));

            editor.Type(0, "XIC a FOO x OTE b");
            Assert.Equal(new[] { "OpenedContact a", "unknown FOO x", "Coil b" }, editor.Graphic(0));
            Assert.Equal(2, editor.View.Document.UndoCount);

            editor.Refresh.TextEditorContent = string.Empty;
            editor.Refresh.RefreshText();
            Assert.Equal("XIC a !FOO x OTE b ", editor.Document.Text);
        }

        // Removing, replacing and branching: the graphic rung follows the text, the removed element by
        // its position among those of its name.
        [Fact]
        public void MergeRemovesReplacesAndBranches()
        {
            var editor = new Editor("XIC  [1,0] (*a*) (**)  XIC  [2,0] (*b*) (**)  OTE  [3,0] (*c*) (**)");
            editor.Type(0, "XIC a OTE c");
            Assert.Equal(new[] { "OpenedContact a", "Coil c" }, editor.Graphic(0));

            editor.Type(0, "XIO a OTE c");
            Assert.Equal(new[] { "ClosedContact a", "Coil c" }, editor.Graphic(0));

            editor.Type(0, "BST XIO a NXB XIC d BND OTE c");
            Assert.Equal(new[] { "branch(ClosedContact a | OpenedContact d)", "Coil c" }, editor.Graphic(0));
        }

        // Rung text rules: variables keep their array indexes and fields, branches give sub-branches,
        // words that cannot stand where they are make one unknown instruction.
        [Fact]
        public void RungTextIsParsedByTheLadderGrammar()
        {
            var editor = new Editor("XIC  [1,0] (*a*) (**)");
            var rungs = editor.Parse("XIC a[1,i+2].b OTE c\nBST XIC d NXB XIO e NXB XIP f BND OTS g\nFOO h OTE i");

            Assert.Equal(3, rungs.Members.Count);
            var first = rungs.Members[0].Members.Cast<FunctionAstNode>().ToArray();
            Assert.Equal("a[1,i+2].b", first[0].Members.Single().Name);
            Assert.Equal("OTE", first[1].Name);

            var branch = (BranchAstNode)rungs.Members[1].Members[0];
            Assert.Equal(new[] { "XIC", "XIO", "XIP" }, branch.Members.Cast<SubBranchAstNode>().Select(s => ((FunctionAstNode)s.Members.Single()).Name));

            var unknown = (UnKnowFunc)rungs.Members[2].Members[0];
            Assert.Equal("FOO h", unknown.Name);
            Assert.Equal("OTE", ((FunctionAstNode)rungs.Members[2].Members[1]).Name);
        }

        // An index left open is an error at its position; the variable becomes an unknown one and the
        // rest of the rung and the next rungs still parse.
        [Fact]
        public void ErrorInARungIsReportedAndTheRestParses()
        {
            var editor = new Editor("XIC  [1,0] (*a*) (**)");
            var rungs = editor.Parse("XIC a[1 OTE b\nOTE c");

            var error = ((ILLParseData)editor.Document.ParseData).Errors.Single();
            Assert.Equal(ParseErrorLevel.Error, error.Level);
            Assert.Equal(new TextPosition(0, 8), error.PositionRange.StartPosition);
            Assert.Equal(2, rungs.Members.Count);
            var first = rungs.Members[0].Members.Cast<FunctionAstNode>().ToArray();
            Assert.IsType<UnknowVariableAstNode>(first[0].Members.Single());
            Assert.Equal("OTE b", first[1].Name + " " + first[1].Members.Single().Name);
        }

        // The comparison of an old and a new rung: nothing for equal rungs, a removal by name and
        // occurrence, an insertion at the start or after an unchanged instruction.
        [Fact]
        public void RungComparisonListsTheChanges()
        {
            var editor = new Editor("XIC  [1,0] (*a*) (**)");
            var rungs = editor.Parse("XIC a XIC b OTE c\nXIC a XIC b OTE c\nXIC a OTE c\nXIO z XIC a XIC b OTE c");

            Assert.False(AstNodeCompareUitlity.CompareAstNodes(rungs.Members[0], rungs.Members[1]).DocumentElement.FirstChild.HasChildNodes);

            var removed = (System.Xml.XmlElement)AstNodeCompareUitlity.CompareAstNodes(rungs.Members[0], rungs.Members[2]).DocumentElement.FirstChild.FirstChild;
            Assert.Equal("XIC", removed.Name);
            Assert.Equal("Remove", removed.GetAttribute("Transform"));
            Assert.Equal("1", removed.GetAttribute("Locator"));

            var inserted = (System.Xml.XmlElement)AstNodeCompareUitlity.CompareAstNodes(rungs.Members[0], rungs.Members[3]).DocumentElement.FirstChild.FirstChild;
            Assert.Equal("XIO", inserted.Name);
            Assert.Equal("InsertBefore()", inserted.GetAttribute("Transform"));
            Assert.Equal("z", inserted.InnerText);
        }
    }

    /// <summary>Pasting rungs copied from other ladder editors into the graphic ladder (the paste handler's choices).</summary>
    public class GraphicalPasteSourceTests
    {
        // Job (headless part): the clipboard formats say where the copy came from, and each source
        // gets its paste handler; a Logix routine or an unknown copy is not pasted.
        [Fact]
        public void ClipboardFormatsChooseThePasteHandler()
        {
            var identifier = new SELDALOR.GraphicalCopyPaste.LadderGraphicalCopyiedSourceIdentifier();
            var factory = new SELDALOR.GraphicalCopyPaste.CcwGraphicalPasteFactory();
            var logix = SELDALOR.GraphicalCopyPaste.Common.LogixLadderFormat;

            var rung = identifier.IsRecognizedSource(new System.Collections.Generic.List<string> { logix, "Neutral Text Rung" });
            var instruction = identifier.IsRecognizedSource(new System.Collections.Generic.List<string> { logix, "Neutral Text Rung", "Neutral Text Element" });
            var rs500 = identifier.IsRecognizedSource(new System.Collections.Generic.List<string> { "RSLibrary Object", "Ladder Element" });

            Assert.Equal(SELDALOR.GraphicalCopyPaste.CopySource.LogixDesignerRung, rung);
            Assert.Equal(SELDALOR.GraphicalCopyPaste.CopySource.LogixDesignerInstruction, instruction);
            Assert.Equal(SELDALOR.GraphicalCopyPaste.CopySource.RsLogix500Instruction, rs500);
            Assert.Equal(SELDALOR.GraphicalCopyPaste.CopySource.UnKnown, identifier.IsRecognizedSource(new System.Collections.Generic.List<string> { "Neutral Text Rung" }));
            Assert.IsType<SELDALOR.GraphicalCopyPaste.LogixGraphicToCcwGraphicalPaste>(factory.InstantiateGraphicalPaste(rung));
            Assert.IsType<SELDALOR.GraphicalCopyPaste.RsLogix500ToCcwGraphicalPaste>(factory.InstantiateGraphicalPaste(SELDALOR.GraphicalCopyPaste.CopySource.RsLogix500Rung));
            Assert.Null(factory.InstantiateGraphicalPaste(SELDALOR.GraphicalCopyPaste.CopySource.UnKnown));
        }
    }
}
