using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.Diagnostics;
using ZalveLia.Acf.DataImport.FilePersistence;
using ZalveLia.ObviFen;
using ZalveLia.ObviFen.Build;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using ZalveLia.ObviFen.Grammars.StfFrameParser;

namespace ObviFen.Tests
{
    /// <summary>
    /// 068's project model as the program reaches it without a project database: a library's
    /// expression parser, a body's diagnostic text and the password protection of a POU's files.
    /// </summary>
    public class ObviFenModelTests
    {
        private static IAcfExpression Parse(string text, Isa5Library library = null)
        {
            var parser = (IAcfExpressionParser)(library ?? new Isa5Library()).GetService(typeof(IAcfExpressionParser));
            return parser.ParseExpression(null, text);
        }

        // A library parses an IEC operand: a variable path into its variable, field and array
        // item accesses, a based literal into its value.
        [Fact]
        public void LibraryParserSplitsVariablePathsAndReadsLiterals()
        {
            var path = Assert.IsAssignableFrom<IAcfVariableAccess>(Parse("Motor.Speed[2]"));
            Assert.Equal(new[] { "Motor", "Speed", "2" }, path.Statements.Select(s => s.ToString()));
            Assert.IsAssignableFrom<IAcfFieldAccess>(path.Statements.ElementAt(1));
            Assert.IsAssignableFrom<IAcfArrayItemAccess>(path.Statements.ElementAt(2));

            var literal = Assert.IsAssignableFrom<IAcfLiteralAccess>(Parse("16#FF"));
            Assert.Equal(255L, Convert.ToInt64(literal.Value.Value));
        }

        // A direct address is one variable: its dot is no field access.
        [Fact]
        public void DirectAddressStaysOneVariable()
        {
            var address = Assert.IsAssignableFrom<IAcfVariableAccess>(Parse("%IX0.1"));
            Assert.Empty(address.Statements);
        }

        // An FBD body's diagnostic text names the container, then each statement with its
        // accesses, one tab deeper per level; an access met again is marked, not written twice.
        [Fact]
        public void FbdBodyDiagnosticTextDumpsItsStatements()
        {
            var library = new Isa5Library();
            var container = new Isa5FBDLanguageContainer(library, new System.Drawing.Size(10, 10), new System.Drawing.Point(1, 1));
            container.Statements.Add(Parse("Motor.Speed", library));
            var generator = (IAcfTextGenerator)container.GetService(typeof(IAcfDiagnosticTextGenerator));
            var text = new StringWriter();

            generator.Generate(null, container, text);

            var lines = text.ToString().Replace("\r", "").Split('\n');
            Assert.Equal("Language container : FBD", lines[0]);
            Assert.Equal("\tExpression : Isa5VariableAccess", lines[1]);
            Assert.Contains("\t\t\tExpression : Isa5VariableAccess[Duplicate]", lines);
            Assert.Contains("\t\tReference : Motor.Speed", lines);
        }

        // A protected POU hands the file layer its encryption: the file is written plain, then
        // encrypted on close; only the POU's password reads it back.
        [Fact]
        public void ProtectedPouFileIsEncryptedOnCloseAndReadBackWithItsPassword()
        {
            var file = Path.Combine(Path.GetTempPath(), "obvifen-pou-" + Guid.NewGuid().ToString("N") + ".stf");
            const string source = "PROGRAM Main\nEND_PROGRAM\n";
            var encryption = new Isa5Encryption("0123456789ABCDEF");
            try
            {
                using (var stream = new AcfEncryptedStream(encryption, file, FileMode.Create, FileAccess.ReadWrite))
                {
                    var bytes = Encoding.ASCII.GetBytes(source);
                    stream.Write(bytes, 0, bytes.Length);
                }

                Assert.DoesNotContain("PROGRAM", Encoding.ASCII.GetString(File.ReadAllBytes(file)));
                Assert.Equal(source, encryption.Decrypt(file));
                Assert.Equal(string.Empty, new Isa5Encryption("FEDCBA9876543210").Decrypt(file));
            }
            finally
            {
                File.Delete(file);
            }
        }

        // A library's POUs start with the operators that the code names, read from the embedded
        // operator list: one POU each, the one-gain operator also as the FBD corner, each with
        // its group and comment.
        [Fact]
        public void LibraryListsTheOperatorsThatTheCodeNames()
        {
            var pous = new Isa5Library().Pous.ToList();

            var operators = pous.OfType<Isa5Operator>().Where(op => !(op is Isa5Corner)).ToList();
            Assert.Equal(Isa5OperatorRelevantData.Families.Keys.OrderBy(k => k), operators.Select(op => op.Name.ToUpper()).OrderBy(n => n));
            Assert.Contains(pous, pou => pou.Name == Isa5Operator.NegName);
            Assert.Equal(Isa5Operator.OneGainName, Assert.Single(pous.OfType<Isa5Corner>()).Name);
            var add = operators.Single(op => op.Name == "+");
            Assert.Equal("Arithmetic", add.GroupName);
            Assert.Equal("Addition", add.Comment);
            Assert.Equal(AcfElementStatus.ReadOnly, operators.Single(op => op.Name == "NOT").Status & AcfElementStatus.ReadOnly);
            Assert.Equal(AcfElementStatus.None, add.Status & AcfElementStatus.ReadOnly);
        }

        // The model's validator reports, rather than throws, an SFC action qualifier that the
        // action's kind does not take, and a name that is no IEC identifier.
        [Fact]
        public void SfcActionQualifierAndBadNameAreReportedAsValidationResults()
        {
            string text = string.Join(Environment.NewLine, "PROGRAM Main", "INITIAL_STEP S1 :", "A1 (D, T#5s);",
                "#info= COORD", "[ 2 , 3 ]", "#end_info", "END_STEP",
                "ACTION A1 :", "#info= ST", "y := TRUE;", "#end_info", "END_ACTION", "END_PROGRAM");
            var parser = new StfFrameParser(new AcfSymbolicElementTable(), Isa5Language.SFC) { Text = text };
            Assert.True(parser.Parse());
            var chart = (IAcfSfcStatementCollectionProvider)parser.StfContent.LangageContainers.Single();
            var action = chart.SfcStatements.OfType<Isa5SfcAction>().Single();

            var result = Assert.Single(action.Validator.Validate(action));
            Assert.False(result.IsValid);
            Assert.Equal("The qualifier of the action A1 is not valid; valid qualifiers: N, P, L, S, R.", result.Message);

            var name = Assert.Single(((IAcfSymbolicElementValidator)action.Validator).Validate("9bad", action));
            Assert.False(name.IsValid);
            Assert.StartsWith("The name is not valid", name.Message);
        }

        // An operand whose bracket is never closed is reported as a malformed expression.
        [Fact]
        public void UnclosedSubscriptIsAMalformedExpression()
        {
            Assert.Throws<AcfMalformedExpressionException>(() => Parse("Motor[2"));
        }

        // Switching a distributed call's automatic instance off names it after the called unit.
        [Fact]
        public void DistributedCallTurnedNamedGetsAnInstanceName()
        {
            var call = new Isa5FBDDistributedPouCall(new Isa5Library()) { CalledPouName = "TON" };
            call.IsAutomaticInstance = false;
            Assert.False(call.IsAutomaticInstance);
            Assert.StartsWith("TON", call.InstanceName);
        }

        // A library with no project loaded reports version 0 and an empty database version.
        [Fact]
        public void LibraryWithoutProjectReportsEmptyVersions()
        {
            var library = new Isa5Library();
            Assert.Equal(0, library.Version);
            Assert.Equal(string.Empty, library.DBVersion);
        }
    }
}
