using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.Acf.Core.DistributedComponents;
using ZalveLia.Acf.DataImport;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Imperative;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Control.Imperative.St;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Grammars.FBDLanguageContainerParser;
using ZalveLia.ObviFen.Grammars.LDLanguageContainerParser;
using ZalveLia.ObviFen.Grammars.SfcLanguageContainerParser;

namespace ZalveLia.ObviFen.Core.DistributedComponents
{
    /// <summary>
    /// Validates envelopes against the language container envelope schema.
    /// </summary>
    public class Isa5LanguageContainerEnvelopeValidator : AcfPart
    {
        /// <summary>
        /// Validates whether the envelope has a compatible schema and is a language container envelope.
        /// </summary>
        public static Isa5LanguageContainerEnvelope ValidateEnvelopeCompatible(IAcfEnvelope envelope)
        {
            // The same exception is used both for a wrong schema and for an envelope of another
            // type, so callers can't tell the two cases apart.
            var ex = new ArgumentException("The specified envelope does not have a compatible schema.");
            // The schema is checked before the type, so any envelope reporting another schema is
            // rejected without a cast.
            if (envelope.Schema != Isa5LanguageContainerEnvelope.Isa5LanguageContainerEnvelopeSchema)
            {
                throw ex;
            }

            var sharedEnvelope = envelope as Isa5LanguageContainerEnvelope;
            if (sharedEnvelope == null)
            {
                throw ex;
            }

            return sharedEnvelope;
        }
    }

    /// <summary>
    /// Defines the Envelope used by remoting to export language containers.
    /// This envelope can simply import the body of the serialized language container. 
    ///  It must be used when the language container is going to be imported in a different database from the one it was extracted. 
    ///  If not the elements reference (variables, aliases, SFC elements, etc ...) simply vanish.
    /// </summary>
    [Serializable]
    public class Isa5LanguageContainerEnvelope : AcfPart, IAcfEnvelope, ICloneable
    {
        /// <summary>
        /// Schema of the Envelope
        /// </summary>
        public static Guid
            Isa5LanguageContainerEnvelopeSchema = new Guid("{DE909A09-E676-4742-B79B-8B7B265AB522}");

       
        /// <summary>
        /// Generated source text of the first container added. Null means no root element has been
        /// accepted yet.
        /// </summary>
        string _body;
        AcfLanguageContainerKind _kind;
        /// <summary>
        /// Maps each root element's persist id to its annexed data. The key is taken from
        /// RetreiveIdentifier, so every lookup must build its id the same way.
        /// </summary>
        readonly Dictionary<AcfPersistId, List<IAcfAnnexedData>> _rootElementIdentifiers;

        List<XElement> _envelopeAnnexedData;

        /// <summary>
        /// Simple constructor
        /// </summary>
        public Isa5LanguageContainerEnvelope()
        {
            _rootElementIdentifiers = new Dictionary<AcfPersistId, List<IAcfAnnexedData>>();
        }

        /// <summary>
        /// Constructor based on the prefixes of the Aliases being used and possibly
        /// the new names for certain variables.
        /// </summary>
        public Isa5LanguageContainerEnvelope(string inputPrefix, string outputPrefix, string oneGainName, string cornerName)
        {
            _inputPrefix = inputPrefix;
            _outputPrefix = outputPrefix;
            _oneGainName = oneGainName;
            _cornerName = cornerName;

            _rootElementIdentifiers = new Dictionary<AcfPersistId, List<IAcfAnnexedData>>();
        }

        /// <summary>
        /// Adds an annexed data to the envelope.
        /// </summary>
        public void AddAnnexedData(IAcfElement element, IAcfAnnexedData data)
        {
            lock (SyncRoot)
            {
                AddAnnexedDataCore(element, data);
            }
        }

        /// <summary>
        /// Adds an annexed data to the envelope.
        /// </summary>
        /// <remarks>
        /// Our implementation is required to use the RetreiveIdentifier method.
        /// Entries in our collections are identified by their returned identity.
        /// </remarks>
        protected virtual void AddAnnexedDataCore(IAcfElement element, IAcfAnnexedData data)
        {
            AcfPersistId identifier = RetreiveIdentifier(element);
            // A linear search with Equals rather than a dictionary lookup. An id that was never
            // added comes back as the default pair.
            KeyValuePair<AcfPersistId, List<IAcfAnnexedData>> keyValue = _rootElementIdentifiers.FirstOrDefault(keyValue_ => keyValue_.Key.Equals(identifier));

            // The element must already have been added through AddRootElement. An unknown id gives
            // the default pair and is rejected here.
            if (default(KeyValuePair<AcfPersistId, List<IAcfAnnexedData>>).Equals(keyValue))
                throw new ArgumentException();

            if (keyValue.Value == null)
                throw new ArgumentException();
            
            // The data goes into the list object stored for that root, so it shows up in later
            // GetAnnexedData calls.
            keyValue.Value.Add(data);
        }

        /// <summary>
        /// Adds an arbitrary data the annexed data envelope level.
        /// </summary>
        public void AddElementData(XElement data)
        {
            lock (SyncRoot)
            {
                AddElementDataCore(data);
            }
        }

        /// <summary>
        /// Adds an arbitrary data the annexed data envelope level.
        /// </summary>
        protected virtual void AddElementDataCore(XElement data)
        {
            // The list is created lazily, so GetElementDataCore has to fall back to an empty
            // sequence while it is still null.
            if (_envelopeAnnexedData == null)
                _envelopeAnnexedData = new List<XElement>();

            _envelopeAnnexedData.Add(data);
        }

        /// <summary>
        /// Creates arbitrary annexed data for the importer to write into.
        /// Annexed data are associated with root elements.
        /// </summary>
        public IAcfAnnexedData CreateAnnexedData(Guid serviceId)
        {
            lock (SyncRoot)
            {
                return CreateAnnexedDataCore(serviceId);
            }
        }

        /// <summary>
        /// Creates arbitrary annexed data for the importer to write into.
        /// Annexed data are associated with root elements.
        /// </summary>
        /// <param name="serviceId">
        /// The service is assigning service ids to the annexed data.
        /// </param>
        public IAcfAnnexedData CreateAnnexedDataCore(Guid serviceId)
        {
            // This takes no lock and touches no envelope state. It only builds a new object tagged
            // with the service id.
            return new AcfAnnexedData(serviceId);
        }

        /// <summary>
        /// Returns annexed data of the envelope level that pertain to a root element, dispatched by service id.
        /// </summary>
        public IEnumerable<IAcfAnnexedData> GetAnnexedData(IAcfElement element)
        {
            lock (SyncRoot)
            {
                // The lock covers only the lookup. The list handed back is the live one stored in
                // the envelope, not a copy.
                return GetAnnexedDataCore(element);
            }
        }

        /// <summary>
        /// Returns annexed data of the envelope level that pertain to a root element, dispatched by service id.
        /// </summary>
        /// <remarks>
        /// Our implementation is required to use the RetreiveIdentifier method.
        /// Entries in our collections are identified by their returned identity.
        /// </remarks>
        protected virtual IEnumerable<IAcfAnnexedData> GetAnnexedDataCore(IAcfElement element)
        {
            List<IAcfAnnexedData> annexedData;
            AcfPersistId identifier = RetreiveIdentifier(element);

            _rootElementIdentifiers.TryGetValue(identifier, out annexedData);

            // An element that was never added yields an empty sequence, not null.
            return annexedData ?? Enumerable.Empty<IAcfAnnexedData>();
        }

        /// <summary>
        /// Return an arbitrary annexed data found at the envelope level. The service is responsible of maintaining 
        /// as many syntax data as he needs. It can also signal to the intermediate service of its availability.
        /// </summary>
        public IEnumerable<XElement> GetElementData()
        {
            lock (SyncRoot)
            {
                return GetElementDataCore();
            }
        }

        /// <summary>
        /// Return an arbitrary annexed data found at the envelope level. The service is responsible of maintaining 
        /// as many syntax data as he needs. It can also signal to the intermediate service of its availability.
        /// </summary>
        protected virtual IEnumerable<XElement> GetElementDataCore()
        {
            return _envelopeAnnexedData ?? Enumerable.Empty<XElement>();
        }

        /// <summary>
        /// Returns all elements to be use as the input materials for the export service.
        /// </summary>
        public IEnumerable<IAcfElement> GetRootElements(IAcfSymbolicElementTable symbolTable)
        {
            // No lock is taken here. The result is a lazy sequence that parses _body when it is
            // first enumerated.
            return GetRootElementsCore(symbolTable);
        }

        /// <summary>
        /// Returns all elements to be use as the input materials for the export service.
        /// </summary>
        protected virtual IEnumerable<IAcfElement> GetRootElementsCore(IAcfSymbolicElementTable symbolTable)
        {
            return GetInitialRootElements(symbolTable);
        }

        /// <summary>
        /// Returns all root elements using an empty symbol table.
        /// </summary>
        public IEnumerable<IAcfElement> GetRootElements ()
        {
            // Resolves names against an empty table. References that need the target project's
            // symbols are then not bound.
            return GetRootElements(AcfSymbolicElementTable.Empty);
        }

        /// <summary>
        /// Schema of the envelope.
        /// </summary>
        public Guid Schema 
        {
            get
            {
                lock (SyncRoot)
                {
                    return SchemaCore;
                }
            }
        }

        /// <summary>
        /// Schema of the envelope.
        /// </summary>
        protected virtual Guid SchemaCore
        {
            get { return Isa5LanguageContainerEnvelopeSchema; }
        }

        /// <summary>
        /// Adds a root element to the envelope. Checks if initialization has already occurred.
        /// </summary>
        public void AddRootElement(IAcfElement rootElement, List<IAcfAnnexedData> annexedData)
        {
            lock (SyncRoot)
            {
                AddRootElementCore(rootElement, annexedData);
            }
        }

        /// <summary>
        /// Adds a root element to the envelope. Checks if initialization has already occurred.
        /// </summary>
        /// <remarks>
        /// Our implementation is required to use the RetreiveIdentifier method.
        /// Entries in our collections are identified by their returned identity.
        /// </remarks>
        protected virtual void AddRootElementCore(IAcfElement rootElement, List<IAcfAnnexedData> annexedData)
        {
            if (null == rootElement)
                throw new ArgumentNullException();

            // The root may be the container itself or an element inside one. Anything that isn't
            // in a container is rejected.
            IAcfLanguageContainer container = GetContainer(rootElement);

            if (container == null)
                throw new ArgumentException();

            if (annexedData == null)
                annexedData = new List<IAcfAnnexedData>();

            // Runs cleanup on every call, even for roots already present, because it comes before
            // the duplicate-id check.
            GenerateSourceCodeNull (container);

            AcfPersistId identifier = RetreiveIdentifier(rootElement);

            if (null == identifier)
                throw new ArgumentException();
           
            // Adding the same id twice is ignored, and the annexed data passed the second time is
            // discarded.
            if (_rootElementIdentifiers.ContainsKey(identifier))
                return;
 
            // Only the first container added fixes _body and _kind. Later roots must come from
            // that same container, or their ids won't bind on import.
            if (_body == null)
            {
                InitializeBody(container);
                InitializeKind(container);
            }

            _rootElementIdentifiers.Add(identifier, annexedData);
        }

        /// <summary>
        /// Force the execution of pre-save cleanup routines by performing a "no-sense" code 
        /// generation that is typically not performed in user projects.
        /// </summary>
        static void GenerateSourceCodeNull (IAcfServiceProviderElement container)
        {
            IIsa5SourceCodeGenerator generator = container.GetService(typeof(IIsa5SourceCodeGenerator)) as IIsa5SourceCodeGenerator;

            if (generator == null)
                return;

            // The output goes to TextWriter.Null, so only the generator's side effects matter
            // here.
            generator.Generate(null, container, TextWriter.Null );
        }

        /// <summary>
        /// Returns the unique top level identifier known by this envelope. 
        /// </summary>
        static AcfPersistId RetreiveIdentifier(IAcfElement element)
        {
            // The cast throws if an element's Id is not an AcfPersistId.
            return (AcfPersistId)element.Id;
        }

        /// <summary>
        /// Returns the container matching the given root element.
        /// </summary>
        static IAcfLanguageContainer GetContainer(IAcfElement rootElement)
        {
            if (rootElement is IAcfLanguageContainer)
                return (IAcfLanguageContainer) rootElement;

            return rootElement.GetThreadElements<IAcfLanguageContainer>().FirstOrDefault();
        }

        /// <summary>
        /// Initializes the kind of the language container.
        /// </summary>
        void InitializeKind(IAcfLanguageContainer container)
        {
            _kind = container.Kind;
        }

        /// <summary>
        /// Initializes the body of the language container.
        /// </summary>
        void InitializeBody(IAcfServiceProviderElement container)
        {
            IIsa5SourceCodeGenerator generator = container.GetService(typeof(IIsa5SourceCodeGenerator)) as IIsa5SourceCodeGenerator;
            
            // Without a generator, _body stays null. The next AddRootElement will try to
            // initialise it again, and this container's kind is not recorded.
            if (generator == null)
                return;

            using (var sw = new StringWriter())
            {
                var options = new Isa5SourceCodeGeneratorOptions
                                          {
                                              GenerateVariablesAliases = true,
                                              GenerateFunctionBlocksInstances = true
                                          };
                // Aliases and function block instances are included so the text can rebuild them
                // on import. The origin passed here, (1,1), matches the point handed to the FBD
                // parser.
                generator.GenerateSourceCode(options, new System.Drawing.Point(1,1), null, container, sw);
                _body = sw.ToString();
            }
        }

        readonly string _inputPrefix;
        readonly string _outputPrefix;
        readonly string _oneGainName;
        readonly string _cornerName;

        /// <summary>
        /// Returns the root elements based on the initial Container.
        /// </summary>
        protected virtual IEnumerable<IAcfElement> GetInitialRootElements(IAcfSymbolicElementTable symbolTable)
        {
            // Every call parses _body again, so each enumeration yields newly built elements.
            IAcfLanguageContainer container = CreateInitialLanguageContainer(symbolTable);
            if (container == null)
                yield break;

            IIsa5StatementTracer tracer = container.GetService(typeof(IIsa5StatementTracer)) as IIsa5StatementTracer;

            foreach (KeyValuePair<AcfPersistId, List<IAcfAnnexedData>> keyValue in _rootElementIdentifiers)
            {
                // Statement ids are rebound into the rebuilt container. Ids that can't be bound,
                // or any statement id when the container has no tracer, are skipped silently.
                if (keyValue.Key is Isa5StatementPersistId)
                {
                    if (null == tracer)
                        continue;

                    Isa5StatementPersistId identifier = (Isa5StatementPersistId)keyValue.Key;
                    IAcfElement element = identifier.BindStatement(container);
                    if (null == element)
                        continue;

                    yield return element;
                }

                // A container id yields the whole rebuilt container. If the dictionary holds
                // several keys, that container may appear next to its own statements.
                if (keyValue.Key is Isa5LanguageContainerPersistId)
                {
                    yield return container;
                    continue;
                }
            }
        }

        /// <summary>
        /// Creates the language container.
        /// </summary>
        protected IAcfLanguageContainer CreateInitialLanguageContainer(IAcfSymbolicElementTable symbolTable)
        {
            // The kind recorded at export picks the parser. ExtendedLadderDiagram and
            // FunctionChart are rebuilt through the FBD parser, and any other kind yields null, so
            // there are no roots.
            switch (_kind)
            {
                case AcfLanguageContainerKind.SFC:
                    return CreateInitialSfcLanguageContainer (symbolTable);

                case AcfLanguageContainerKind.ST:
                    return CreateInitialStLanguageContainer();

                case AcfLanguageContainerKind.LD:
                    return CreateInitialLdLanguageContainer (symbolTable);

                case AcfLanguageContainerKind.FBD:
                case AcfLanguageContainerKind.ExtendedLadderDiagram:
                case AcfLanguageContainerKind.FC:
                    return CreateInitialFbdLanguageContainer(symbolTable);

                case AcfLanguageContainerKind.IL:
                    return CreateInitialIlLanguageContainer ();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates the initial IL container.
        /// </summary>
        IAcfLanguageContainer CreateInitialIlLanguageContainer()
        {
            // The IL text is kept verbatim and not parsed. The kind's name is also used as the
            // container's name.
            return new Isa5TextLanguageContainer(AcfLanguageContainerKind.IL, AcfLanguageContainerKind.IL.ToString(), _body);
        }

        /// <summary>
        /// Creates the initial ST container.
        /// </summary>
        IAcfLanguageContainer CreateInitialStLanguageContainer()
        {
            return new Isa5StLanguageContainer(_body);
        }

        /// <summary>
        /// Creates the initial LD container.
        /// </summary>
        IAcfLanguageContainer CreateInitialLdLanguageContainer(IAcfSymbolicElementTable symbolTable)
        {
            var ldParser = new LDLanguageContainerParser(symbolTable) { Text = _body };
            ldParser.Parse();

            return ldParser.QldContainer;
        }

        /// <summary>
        /// Creates the initial FBD container.
        /// </summary>
        IAcfLanguageContainer CreateInitialFbdLanguageContainer(IAcfSymbolicElementTable symbolTable)
        {
            // The alias prefixes and renamed variables given to the four-string constructor are
            // applied here. With the parameterless constructor they are all null.
            var fbdParser = new FBDLanguageContainerParser((Isa5FBDFactory.CellSize), new System.Drawing.Point(1, 1), symbolTable, _inputPrefix, _outputPrefix, _oneGainName, _cornerName) { Text = _body };
            fbdParser.Parse();

            return fbdParser.FbdContainer;
        }

        /// <summary>
        /// Creates the initial SFC container.
        /// </summary>
        IAcfLanguageContainer CreateInitialSfcLanguageContainer(IAcfSymbolicElementTable symbolTable)
        {
            var sfcParser = new SfcLanguageContainerParser(symbolTable) { Text = _body };
            sfcParser.Parse();

            return sfcParser.SfcContainer;
        }

        /// <summary>
        /// Clones the envelope.
        /// </summary>
        public object Clone()
        {
            // This is a shallow copy. The clone shares the same dictionary and annexed-data lists
            // as the original, so changes made through either one show up in both.
            return MemberwiseClone();
        }
    }
}
