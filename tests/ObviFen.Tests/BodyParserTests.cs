using System.IO;
using System.Linq;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Grammars.StfFrameParser;

namespace ObviFen.Tests
{
    /// <summary>
    /// A POU's source file as 068 reads and writes it: the frame parser builds the body's
    /// container with the parser of the POU's language, and the container's generator with the
    /// frame generator writes it back.
    /// </summary>
    public class BodyParserTests
    {
        private static IAcfLanguageContainer Load(string text, Isa5Language language)
        {
            var parser = new StfFrameParser(new AcfSymbolicElementTable(), language) { Text = text };
            Assert.True(parser.Parse());
            return parser.StfContent.LangageContainers.Single();
        }

        private static string Save(IAcfLanguageContainer container)
        {
            var writer = new StringWriter();
            Isa5StfFrameGenerator.WritePrologue(AcfPouKind.Program, "Main", writer);
            var generator = (IIsa5SourceCodeGenerator)container.GetService(typeof(IIsa5SourceCodeGenerator));
            generator.Generate(generator, container, writer);
            var ids = container as IIsa5IdMaxGenerator;
            if (ids != null && ids.HasIdMax && ids.IdMax > 0)
            {
                writer.WriteLine("#info= ID_MAX");
                writer.WriteLine("NextId={0}", ids.IdMax);
                writer.WriteLine("#end_info");
            }
            Isa5StfFrameGenerator.WriteEpilogue(AcfPouKind.Program, writer);
            return writer.ToString();
        }

        private static string Lines(params string[] lines)
        {
            return string.Join(System.Environment.NewLine, lines);
        }

        // An LD body with a branch, a function block, a jump and a return is read back as the
        // same rungs and written out as the same text; its next id comes from the ID_MAX block.
        [Fact]
        public void LdBodyRoundTrips()
        {
            string text = Lines("PROGRAM Main", "#info= QLD", "BOF", "", "", "(*first*)", "",
                "SOR  [0,1] (*R1*) (**)  ",
                " BST  XIC  [1,0] (*a*) (**)  XIO  [2,0] (*c*) (**)",
                "   NXB  XIP  [1,1] (*d*) (**)",
                " BND",
                "  OTO  [3,0] (*b*) (**)",
                "EOR [4,0]", "", "", "(**)", "",
                "SOR  [0,4] (**) (**)  FB  [1,0] (*TON*) (*T1*) ( (*IN:IN*)(*x*) (**)  , (*PT:PT*)(*t*) (**) ; (*Q:Q*)(*y*) (**)  , (*ET:ET*)(**) (**) )  JMP [4,0] (*L1*) (**)  RET [5,0]",
                "EOR [6,0]", "EOF", "#end_info", "#info= ID_MAX", "NextId=7", "#end_info", "END_PROGRAM");

            var container = (Isa5QLDLanguageContainer)Load(text, Isa5Language.LD);

            Assert.Equal(7, container.IdMax);
            var coil = container.Statements.OfType<Isa5QLDRung>().First().Statements.OfType<Isa5QLDCoil>().Single();
            Assert.Equal(AcfCoilModifier.NegatedCoil, coil.Modifier);
            Assert.Equal(text, Save(container));
        }

        // An FBD body (variables, a function, a comment and links, one of them negated) is
        // written by the FBD generator in the text its parser reads, and read back the same.
        [Fact]
        public void FbdBodyRoundTrips()
        {
            string text = Lines("PROGRAM Main", "#info= FBD",
                "@VAR [1]: POS = (10, 20), SIZE = (48, 12), PORTS = (0, 1), NAME = {a}",
                "@VAR [2]: POS = (10, 40), SIZE = (48, 12), PORTS = (0, 1), NAME = {b}",
                "@FB [3]: POS = (80, 20), SIZE = (48, 36), PORTS = (2, 1), NAME = {ADD}; TYPE = 0",
                "@VAR [4]: POS = (150, 20), SIZE = (48, 12), PORTS = (0, 1), NAME = {c}",
                "@TXT [5]: POS = (0, 0), SIZE = (0, 0), PORTS = (0, 0), MAX = 7 {sum a+b}",
                "@LNK (FROM BOX.PORT, TO BOX.PORT) FROM = (1, 0), TO = (3, 0) ROUTE = [58, 26; 80, 26]",
                "@NOT (FROM BOX.PORT, TO BOX.PORT) FROM = (2, 0), TO = (3, 1) ROUTE = [58, 46; 80, 46]",
                "@LNK (FROM BOX.PORT, TO BOX.PORT) FROM = (3, 0), TO = (4, 0)",
                "#end_info", "#info= OTHER", "Version = INT(2)", "CellSize = POINT(16, 12)", "#end_info",
                "#info= ID_MAX", "NextId=5", "#end_info", "END_PROGRAM");

            var container = Load(text, Isa5Language.FBD);

            Assert.Equal(3, ((ZalveLia.Acf.Control.Imperative.IAcfStatementLanguageContainer)container).Statements.OfType<ZalveLia.ObviFen.Control.Imperative.Fbd.Isa5FBDLink>().Count());
            Assert.Equal(text, Save(container));
        }

        // An SFC chart (steps, a transition with an ST condition, links and an action whose body
        // is LD) is written again as it was read, after the generator lays its links out once.
        [Fact]
        public void SfcBodyRoundTrips()
        {
            string text = Lines("PROGRAM Main", "TRANSITION __GT0", "FROM ", "TO S1 :",
                "#info= LINK", "COORD= 2 4", "COORD= 2 5", "FROM= 2 S1", "TO= 3 T1", "#end_info",
                "#info= LINK", "COORD= 2 6", "COORD= 2 7", "FROM= 3 T1", "TO= 2 S2", "#end_info", "END_TRANSITION",
                "INITIAL_STEP S1 :", "A1 (N);", "#info= COORD", "[ 2 , 3 ]", "#end_info", "END_STEP",
                "TRANSITION T1", "FROM S1", "TO S2 :", "#info= ST", "x > 5", "#end_info",
                "#info= COORD", "[ 2 , 5 ]", "#end_info", "END_TRANSITION",
                "STEP S2 :", "A2 (L, T#5s);", "#info= COORD", "[ 2 , 7 ]", "#end_info", "END_STEP",
                "ACTION A1 :", "#info= QLD", "BOF", "", "", "(**)", "",
                "SOR  [0,1] (**) (**)  XIC  [1,0] (*a*) (**)  OTE  [2,0] (*b*) (**)", "EOR [3,0]", "EOF", "#end_info",
                "END_ACTION", "ACTION A2 :", "#info= ST", "y := TRUE;", "#end_info", "END_ACTION", "END_PROGRAM");

            string saved = Save(Load(text, Isa5Language.SFC));

            Assert.Contains(Lines("TRANSITION T1", "FROM S1", "TO S2 :"), saved);
            Assert.Contains(Lines("STEP S2 :", "A2 (L, T#5s);"), saved);
            Assert.Equal(saved, Save(Load(saved, Isa5Language.SFC)));
        }

        // The frame alone: its body text is what lies between the POU's first line and its
        // closing keyword; a text with no frame is refused; an ST body becomes a text container.
        [Fact]
        public void StfFrameSplitsOffItsBody()
        {
            string text = Lines("FUNCTION_BLOCK Motor", "x := x + 1;", "END_FUNCTION_BLOCK");
            var frame = new StfFrameParser() { Text = text };
            Assert.True(frame.Parse());
            Assert.Equal("x := x + 1;" + System.Environment.NewLine, frame.BodyContent);
            Assert.False(new StfFrameParser() { Text = "x := 1;" }.Parse());

            var st = (IAcfTextLanguageContainer)Load(text, Isa5Language.ST);
            Assert.Equal("x := x + 1;" + System.Environment.NewLine, st.Text);
        }

        // A syntax error in a body stops the load with the place of the error in the file.
        [Fact]
        public void BodySyntaxErrorGivesItsPosition()
        {
            string text = Lines("PROGRAM Main", "#info= QLD", "BOF", "(**)", "SOR [0,1] (**) (**) XIC [1,0 (*a*) (**)",
                "EOR [2,0]", "EOF", "#end_info", "END_PROGRAM");
            var parser = new StfFrameParser(new AcfSymbolicElementTable(), Isa5Language.LD) { Text = text };

            var error = Assert.Throws<InvalidDataException>(() => parser.Parse());

            Assert.Equal("Syntax error in the LD body at line 5, column 30.", error.Message);
        }
    }
}
