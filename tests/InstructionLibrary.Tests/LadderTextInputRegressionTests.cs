using System;
using System.Linq;
using System.Threading.Tasks;
using ActiproSoftware.Text.Lexing.Implementation;
using MlgeLdEditorHost;
using SELDALOR.TextBaseLadderEditor;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Grammars.StfFrameParser;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Ast;
using ZalveLia.Workbench.Mlge.LanguageContainer.LD.TextInput.Syntax;

namespace InstructionLibrary.Tests
{
    /// <summary>The ladder text editor's instruction model, lexer and syntax tree on plain input.</summary>
    public class LadderTextInputRegressionTests
    {
        private static InstructionsModel Pous()
        {
            string text = string.Join(Environment.NewLine, "PROGRAM Main", "#info= QLD", "BOF", "", "", "(**)", "",
                "SOR  [0,1] (**) (**)  XIC  [1,0] (*a*) (**)" + Environment.NewLine + "EOR [9,0]", "EOF", "#end_info", "END_PROGRAM");
            var parser = new StfFrameParser(new AcfSymbolicElementTable(), Isa5Language.LD) { Text = text };
            Assert.True(parser.Parse());
            var view = new LdEditorView(parser.StfContent.LangageContainers.Single(), null);
            var pous = new InstructionsModel(new WbLdDocumentWrapper(view));
            pous.Reset();
            return pous;
        }

        // Parameter hints for a contact or coil, which have no POU, list the operand.
        [Fact]
        public void ParameterHintsOfAContactListItsOperand()
        {
            var lists = Pous().GetParametersList("XIC");
            Assert.Equal(new[] { "operand" }, lists.First());
        }

        // A word too many followed by a full-width space, a no-break space or a carriage return
        // is one unknown instruction without the space, and the text is lexed to its end.
        [Theory]
        [InlineData("XIC a b\u3000OTE c")]
        [InlineData("XIC a b\u00A0OTE c")]
        [InlineData("XIC a b\r\nOTE c")]
        public void UnknownWordBeforeOtherWhiteSpaceIsLexed(string text)
        {
            var lexer = new LdAsciiLexer(Pous());
            var run = Task.Run(() => LexerRunner.Tokenize(lexer, text));
            Assert.True(run.Wait(TimeSpan.FromSeconds(10)), "the lexer does not end");
            Assert.Contains(run.Result, t => t.Id == (int)LdAsciiToken.keywordRPExpression && t.StartOffset == 6 && t.EndOffset == 7);
        }

        // Members added to nodes that nobody has read yet are kept.
        [Fact]
        public void MembersAddedToNewNodesAreKept()
        {
            var branch = new BranchAstNode();
            var sub = new SubBranchAstNode();
            branch.AddMemberAt(sub, 0);
            Assert.Same(sub, branch.Members.Single());

            var rungs = new RungListAstNode();
            var rung = new RungAstNode();
            rungs.AddMember(rung);
            Assert.Same(rung, rungs.Members.Single());

            var instruction = new FunctionAstNode();
            rung.AddMember(instruction);
            Assert.Same(instruction, rung.Members.Single());
        }
    }
}
