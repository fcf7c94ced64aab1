/*
 * Holds an SFC body's language kind, source text and symbol table, and builds its language
 * container collection lazily on the first read of LangageContainers, under SyncRoot. The first
 * build creates one container for the chosen language, with IL, ST and LD built from the source
 * text and SFC from the context. After the build, the source text and symbol table are dropped,
 * and the context is kept so that GetContext still works. CreatePart makes new empty containers of
 * a given kind, and equality compares the language first and then the containers.
 */
using System;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Sfc;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.ObviFen.ComponentModel;
using ZalveLia.ObviFen.Control.Imperative.Ld;
using ZalveLia.ObviFen.Control.Imperative.St;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.Grammars.LDLanguageContainerParser;
namespace ZalveLia.ObviFen.Control.Imperative.Sfc
{
    public class Isa5SfcBody : AcfServiceProviderElement, IIsa5SfcBody
    {
        /// <summary>
        /// Null when the body was made with the parameterless constructor, and then the collection
        /// starts empty.
        /// </summary>
        private readonly AcfLanguageContainerKind? _language;
        private string _bodySource;
        private IAcfSymbolicElementTable _symbolTable;
        private IAcfCollection<IAcfLanguageContainer> _languageContainers;
        private IAcfElement _context;

        public IAcfElement GetContext()
        {
            if (_symbolTable != null)
            {
                // The context is the first program found in the symbol table; the cast assumes the
                // concrete table type and throws otherwise. Once the table has been released, it
                // returns the context kept at release.
                var pou = (_symbolTable as AcfSymbolicElementTable).Symbols.OfType<AcfPou>().FirstOrDefault();
                if (pou != null)
                    return pou;
            }
            return _context;
        }

        /// <summary>
        /// Copied into IdMax of the initial container, so it must be set before the first read of
        /// LangageContainers to take effect.
        /// </summary>
        public int InitialIdMax { get; internal set; }

        public Isa5SfcBody(IAcfSymbolicElementTable symbolTable, AcfLanguageContainerKind language, string source)
        {
            // A null source throws, but an empty string is accepted and gives an empty initial
            // container.
            if (source == null)
                throw new ArgumentNullException();

            _symbolTable = symbolTable;
            _language = language;
            _bodySource = source;
        }

        /// <summary>
        /// Only for collection initializer
        /// </summary>
        public Isa5SfcBody()
        {
        }

        protected override void Dispose(bool disposing)
        {
            // Containers are disposed only on an explicit dispose, while the reference is cleared
            // in both cases.
            if (disposing)
            {
                Isa5Element.DisposePart(_languageContainers);
            }

            _languageContainers = null;

            base.Dispose(disposing);
        }

        private IAcfCollection<IAcfLanguageContainer> CreateInitialLanguageContainers()
        {
            var languageContainers = new Isa5SfcLimitedLanguageContainerCollection();

            var languageContainer = CreateInitialLanguageContainer();

            // With no language, or a kind not in the switch, the result is an empty collection,
            // and the source and symbol table are kept.
            if (languageContainer == null)
                return languageContainers;

            var isa5LanguageContainer = languageContainer as Isa5LanguageContainer;
            // Only Isa5LanguageContainer has IdMax, so other container types ignore InitialIdMax.
            if (isa5LanguageContainer != null)
                isa5LanguageContainer.IdMax = InitialIdMax;

            languageContainers.Add(languageContainer);

            // The resets must follow creation, because the creators read _bodySource and
            // _symbolTable, and ResetSymbolTable saves the context before clearing the table.
            ResetBodySource();
            ResetSymbolTable();

            return languageContainers;
        }

        private IAcfLanguageContainer CreateInitialLanguageContainer()
        {
            if (_language == null)
                return null;

            switch (_language.Value)
            {
                case AcfLanguageContainerKind.Sfc:
                    // GetContext is called before the reset, so it still reads the first program
                    // from the symbol table.
                    return CreateInitialSfcLanguageContainer(GetContext());

                case AcfLanguageContainerKind.ST:
                    return CreateInitialStLanguageContainer();

                case AcfLanguageContainerKind.LD:
                    return CreateInitialLdLanguageContainer();

                case AcfLanguageContainerKind.IL:
                    return CreateInitialIlLanguageContainer();
            }

            return null;
        }

        private void ResetBodySource()
        {
            _bodySource = null;
        }

        private void ResetSymbolTable()
        {
            // The context is saved only for the concrete table type, because GetContext casts to
            // it, and otherwise the earlier _context is kept.
            if (_symbolTable is AcfSymbolicElementTable)
                _context = GetContext();
            _symbolTable = null;
        }

        private IAcfLanguageContainer CreateInitialIlLanguageContainer()
        {
            return new Isa5TextLanguageContainer(AcfLanguageContainerKind.IL, AcfLanguageContainerKind.IL.ToString(), _bodySource);
        }

        private IAcfLanguageContainer CreateInitialStLanguageContainer()
        {
            return new Isa5StLanguageContainer(_bodySource);
        }

        private IAcfLanguageContainer CreateInitialLdLanguageContainer()
        {
            // LD text is parsed against the symbol table, and the result is the parser's
            // QldContainer.
            var ld = new LDLanguageContainerParser(_symbolTable) { Text = _bodySource };
            ld.Parse();
            return ld.QldContainer;
        }

        private static IAcfLanguageContainer CreateInitialSfcLanguageContainer(IAcfElement context)
        {
            return new Isa5SfcLanguageContainer(context);
        }

        public IAcfLanguageContainer CreateLanguageContainer()
        {
            return (IAcfLanguageContainer)CreatePart(typeof(IAcfLanguageContainer));
        }

        public IAcfTextLanguageContainer CreateTextLanguageContainer()
        {
            return (IAcfTextLanguageContainer)CreatePart(typeof(IAcfTextLanguageContainer));
        }

        public IAcfCollection<IAcfLanguageContainer> LangageContainers
        {
            get
            {
                // The lock stops two threads from both building the initial collection at the same
                // time.
                lock (SyncRoot)
                {
                    return GetLanguageContainers();
                }
            }
        }

        private IAcfCollection<IAcfLanguageContainer> InitializeLangageContainers()
        {
            _languageContainers = CreateInitialLanguageContainers();

            PostInitializeChild(_languageContainers);

            return _languageContainers;
        }

        private IAcfCollection<IAcfLanguageContainer> GetLanguageContainers()
        {
            // The first call builds and stores the collection, and later calls return the stored
            // one.
            return _languageContainers ?? InitializeLangageContainers();
        }

        public IAcfLanguageContainer CreatePart(AcfLanguageContainerKind param)
        {
            var kind = param;
            switch (kind)
            {
                // Unlike the initial containers, these start empty and ignore the body source: IL
                // gets empty text, ST uses the parameterless constructor, and LD and SFC get only
                // the current context.
                case AcfLanguageContainerKind.IL:
                    return new Isa5TextLanguageContainer(AcfLanguageContainerKind.IL, AcfLanguageContainerKind.IL.ToString(), string.Empty);

                case AcfLanguageContainerKind.LD:
                    return new Isa5QLDLanguageContainer(GetContext());

                case AcfLanguageContainerKind.ST:
                    return new Isa5StLanguageContainer();

                case AcfLanguageContainerKind.Sfc:
                    return new Isa5SfcLanguageContainer(GetContext());


                default:
                    // Any kind other than IL, LD, ST or SFC throws.
                    throw new ArgumentException();
            }

        }

        public override int GetHashCode()
        {
            // The hash depends only on the language, and a null language hashes to 0, so bodies
            // with the same language share a hash.
            return _language.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            if (ReferenceEquals(obj, this)) return true;
            if (obj == null) return false;
            // Bodies with different languages are rejected here, before any containers are built.
            if (obj.GetHashCode() != GetHashCode()) return false;

            var body = obj as Isa5SfcBody;
            if (body == null) return false;

            #region Verify Null container kind issue
            // When neither side has a language, both hold no container and count as equal
            // without building their containers; otherwise the containers are compared.
            var noLanguages = body._language == null && _language == null;

            if (noLanguages)
                return true;
            #endregion

            // Reading LangageContainers on both sides builds their containers if needed, which
            // also drops their source text and symbol tables.
            return Isa5Collection.ItemsEquals(body.LangageContainers, LangageContainers);
        }
    }

}
