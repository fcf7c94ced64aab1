/*
 * Builds an Isa5SfcBody from a language identifier token and an optional body token. The
 * identifier is mapped to a language kind through a fixed table, and the body token's text becomes
 * the source, with QLD bodies first wrapped in an info header. Each constructor that runs
 * InitializeStatement replaces Statement, so the last run decides which symbol table the body
 * holds.
 */
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.ObviFen.Control.Imperative.Sfc;
using Oblelin.Parser;

namespace ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser
{
    internal class Isa5SfcLanguageInfoStackData : Isa5SfcCodeInfoStackData
    {
        public const string Boo = "Boo";
        public const string Il = "IL";
        public const string St = "ST";
        public const string Qld = "QLD";
        public const string Sfc = "SFC";

        private readonly IAcfSymbolicElementTable _symbolTable;
        
        public Isa5SfcBody Statement { get; private set; }

        #region Constructors
        

        /// <summary>
        /// Chaining to the other constructor runs InitializeStatement before _symbolTable is set,
        /// so the body is built again once the table is set.
        /// </summary>
        public Isa5SfcLanguageInfoStackData(IAcfSymbolicElementTable symbolTable, AcfTokenStackData identifier) :
            this(identifier, null)
        {
            _symbolTable = symbolTable;
            InitializeStatement();
        }

        /// <summary>
        /// When called directly, InitializeStatement runs with _symbolTable still null.
        /// </summary>
        public Isa5SfcLanguageInfoStackData(AcfTokenStackData identifier, StackData body)
            :
                base(identifier, body)
        {
            InitializeStatement();
        }
        #endregion

        /// <summary>
        /// Identifiers missing from the table, Boo among them, give
        /// default(AcfLanguageContainerKind), because the default pair has a default Value.
        /// </summary>
        public AcfLanguageContainerKind GetLanguageEquivalent(string identifier)
        {
            var languagePair = GetLanguages().FirstOrDefault(keyValue => keyValue.Key == identifier);
            return languagePair.Value;
        }

        private void InitializeStatement()
        {
            Statement = new Isa5SfcBody(_symbolTable, GetLanguageEquivalent(Identifier.Text), GetBodySource());
        }

        private string GetBodySource()
        {
            // A null body, or a body that is not a token, gives an empty source.
            var stringBody = Body is AcfTokenStackData ? ((AcfTokenStackData)Body).Text : string.Empty;
            // Only QLD maps to LD, so only QLD bodies are wrapped; identifier QLD with body X
            // gives "#info= QLD X #end_info".
            if (GetLanguageEquivalent(Identifier.Text) == AcfLanguageContainerKind.LD)
                return ApplyBodySignature(stringBody);

            return stringBody;
        }

        private static IEnumerable<KeyValuePair<string, AcfLanguageContainerKind>> GetLanguages()
        {
            yield return new KeyValuePair<string, AcfLanguageContainerKind>(Sfc, AcfLanguageContainerKind.Sfc);
            yield return new KeyValuePair<string, AcfLanguageContainerKind>(Il, AcfLanguageContainerKind.IL);
            yield return new KeyValuePair<string, AcfLanguageContainerKind>(St, AcfLanguageContainerKind.ST);
            yield return new KeyValuePair<string, AcfLanguageContainerKind>(Qld, AcfLanguageContainerKind.LD);
        }

        private string ApplyBodySignature(string body)
        {
            return string.Format("#info= {0} {1} #end_info", Identifier.Text, body);
        }
    }
}
