#pragma warning disable 1591

namespace ZalveLia.ObviFen.Control
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using Acf;
    using Acf.Control;
    using Acf.Control.Iec61131;
    using Acf.Core.Authoring;
    using Acf.Core.Rights;
    using Acf.DeviceManagement;
    using Acf.Fieldbus.Monitor;

    using ZalveLia.ObviFen.Utilities;


    /// <summary>
    /// An ZalveLia 5 operator
    /// </summary>
    public class Isa5Operator : AcfPou, IIsa5Operator, IAcfNotifyDocumentChange
    {
        /// <summary>
        /// One gain name
        /// </summary>
        public static readonly string OneGainName = "1 gain";

        /// <summary>
        /// Neg name
        /// </summary>
        public static readonly string NegName = "Neg";

        private bool _supportMonitoring;
        private AcfElementStatus _status;
        private string _name;
        protected string[] BodyLines;
        private List<IAcfDataType> _inputDataTypes;
        private List<IAcfDataType> _outputDataTypes;
        private int? _inputParametersCount;
        private bool _inputParameterFixed;
        private int _customFbd;

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5Operator"/> class.
        /// </summary>
        /// <param name="bodyLines">The body lines.</param>
        public Isa5Operator(string[] bodyLines)
            : this(bodyLines, AcfElementStatus.None)
        {
        }

        /// <summary>
        /// The online behavior.
        /// </summary>
        private AcfOnlineBehavior _onlineBehavior = AcfOnlineBehavior.CanRevisionOnline | AcfOnlineBehavior.CanWriteOnline;

        /// <summary>
        /// Initializes a new instance of the <see cref="Isa5Operator"/> class.
        /// </summary>
        /// <param name="bodyLines"> The body lines. </param>
        /// <param name="initialStatus"> The initial Status. </param>
        protected Isa5Operator(string[] bodyLines, AcfElementStatus initialStatus)
        {
            BodyLines = bodyLines;
            _status = initialStatus;
        }

        /// <summary>
        /// Returns the raw body lines as defined in the Operator.ini file.
        /// </summary>
        /// <returns>The raw body lines as defined in the Operator.ini file.</returns>
        public string[] GetBodyLines()
        {
            return BodyLines;
        }

        /// <summary>
        /// Gets the data type with the specified dataTypeName.
        /// </summary>
        /// <param name="dataTypeName">The name of the data type.</param>
        /// <returns>
        /// A new data type object.
        /// </returns>
        private IAcfDataType GetDataType(string dataTypeName)
        {
            // Takes the first library element of the thread and assumes its data types are an
            // Isa5DataTypeCollection; First throws when none exists.
            var library = GetThreadElements<IAcf61131Library>().First();
            return ((Isa5DataTypeCollection)library.DataTypes).FindSymbol(dataTypeName);
        }

        /// <summary>
        /// Initializes the name from body.
        /// </summary>
        /// <returns>The name</returns>
        private string InitializeName()
        {
            _name = ParseName(BodyLines);
            return _name;
        }

        /// <summary>
        /// Parses the input parameters count.
        /// </summary>
        /// <param name="bodyLines"> The body lines. </param>
        /// <param name="countFixed"> if [count fixed]. </param>
        /// <returns>Amount of input parameters</returns>
        private static int ParseInputParametersCount(string[] bodyLines, out bool countFixed)
        {
            // Line 1 holds the input count, optionally followed by '*'; the star is stripped
            // before parsing, so "2*" gives 2 and "2" gives 2 too.
            var text = TrimWhitespaces(bodyLines[1]);

            var intermediate = text.TrimEnd('*');
            // The count is fixed only when no trailing '*' was removed; "3" is fixed, "3*" is
            // variable because trimming changed the length.
            countFixed = text.Length == intermediate.Length;

            // Convert.ToInt32 throws on a non-numeric line, so a malformed definition fails the
            // first read of the count.
            return Convert.ToInt32(intermediate);
        }

        /// <summary>
        /// Parses the name.
        /// </summary>
        /// <param name="bodyLines"> The body lines. </param>
        /// <returns> The name</returns>
        private static string ParseName(string[] bodyLines)
        {
            // Line 0 of the definition is the operator name; surrounding tabs, newlines and spaces
            // are dropped.
            var text = TrimWhitespaces(bodyLines[0]);

            return text;
        }

        /// <summary>
        /// Parses the input parameters.
        /// </summary>
        /// <param name="bodyLines"> The body lines. </param>
        /// <param name="line"> The line. </param>
        /// <returns> The collection of parameters</returns>
        private static IEnumerable<string> ParseParameters(string[] bodyLines, int line)
        {
            var text = bodyLines[line];
            text = TrimWhitespaces(text);
            // Splitting on ',' keeps empty entries and inner spaces, so "INT, REAL" yields " REAL"
            // with its leading space.
            return text.Split(',');
        }

        /// <summary>
        /// Trims the whitespaces.
        /// </summary>
        /// <param name="text"> The text. </param>
        /// <returns> The trimmed text without whitespaces</returns>
        private static string TrimWhitespaces(string text)
        {
            // Only the ends are trimmed; carriage returns are not in the set and survive.
            return text.Trim('\n', '\t', ' ');
        }


        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="BasicStorable"/> object and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only unmanaged resources.
        /// </param>
        protected override void Dispose(bool disposing)
        {
            _inputDataTypes = null;
            _outputDataTypes = null;

            BodyLines = null;
            base.Dispose(disposing);
        }

        /// <summary>
        /// core method to create identifier for element
        /// </summary>
        /// <returns>persist identifier</returns>
        protected override Acf.AcfPersistId CreateIdCore()
        {
            return new Isa5OperatorPersistId(Name);
        }

        /// <summary>
        /// Gets the comment.
        /// </summary>
        /// <returns>The comment</returns>
        protected override string GetCommentCore()
        {
            // Comments are keyed by the upper-case name, so lookup ignores the case of the defined
            // name.
            if (!Isa5OperatorRelevantData.Comments.ContainsKey(Name.ToUpper()))
            {
                return string.Empty;
            }

            return Isa5OperatorRelevantData.Comments[Name.ToUpper()];
        }

        /// <summary>
        /// Gets the documentation.
        /// </summary>
        /// <returns>The documentation</returns>
        protected override string GetDocumentationCore()
        {
            return string.Empty;
        }

        /// <summary>
        /// Initializes the input data types from .Ini file.
        /// </summary>
        /// <returns> The input data types</returns>
        private List<IAcfDataType> InitializeInputParameterDataTypes()
        {
            // Line 2 lists the input types separated by commas.
            var inputParameters = ParseParameters(BodyLines, 2);
            _inputDataTypes = new List<IAcfDataType>();
            foreach (var inputParameter in inputParameters)
            {
                _inputDataTypes.Add(GetDataType(inputParameter));
            }

            if (_inputDataTypes.Count > 1)
            {
                // With several allowed types, Unknown is placed first, so "INT,REAL" becomes
                // [Unknown, INT, REAL] and First() yields Unknown; a single type stays alone at
                // index 0.
                _inputDataTypes.Insert(0, AcfDataType.Unknown);
            }

            return _inputDataTypes;
        }

        /// <summary>
        /// Gets the input data types.
        /// </summary>
        /// <returns> The input data types</returns>
        protected internal List<IAcfDataType> GetInputParameterDataTypes()
        {
            // The list is built once on first use and cached until Dispose clears it.
            return _inputDataTypes ?? InitializeInputParameterDataTypes();
        }

        /// <summary>
        /// Initializes the output data types from .Ini file.
        /// </summary>
        /// <returns> The output data types</returns>
        private List<IAcfDataType> InitializeOutputParameterDataTypes()
        {
            // Line 3 lists the output types, handled the same way as the inputs.
            var outputParameters = ParseParameters(BodyLines, 3);
            _outputDataTypes = new List<IAcfDataType>();
            foreach (var outputParameter in outputParameters)
            {
                _outputDataTypes.Add(GetDataType(outputParameter));
            }

            if (_outputDataTypes.Count > 1)
            {
                // As with inputs, several output types put Unknown in front so the pin type stays
                // open.
                _outputDataTypes.Insert(0, AcfDataType.Unknown);
            }

            return _outputDataTypes;
        }

        /// <summary>
        /// Gets the output data types.
        /// </summary>
        /// <returns>The output data types</returns>
        protected internal List<IAcfDataType> GetOutputParameterDataTypes()
        {
            return _outputDataTypes ?? InitializeOutputParameterDataTypes();
        }

        /// <summary>
        /// Initializes the input parameters count from body.
        /// </summary>
        private void InitializeInputParametersCount()
        {
            _inputParametersCount = ParseInputParametersCount(BodyLines, out _inputParameterFixed);
        }


        /// <summary>
        /// Gets the input parameters count.
        /// </summary>
        /// <returns> The amount of input parameters</returns>
        protected internal int GetInputParametersCount()
        {
            // The count is parsed once; the fixed flag is filled by the same parse.
            if (!_inputParametersCount.HasValue)
            {
                InitializeInputParametersCount();
            }

            // After initialization the value is always set, so the zero fallback is reached only
            // if parsing leaves it empty.
            if (_inputParametersCount != null)
            {
                return _inputParametersCount.Value;
            }

            return 0;
        }

        /// <summary>
        /// Determines whether input parameters count is fixed.
        /// </summary>
        /// <returns>
        /// <c>true</c> if input parameters count is fixed; otherwise, <c>false</c>.
        /// </returns>
        private bool IsInputParametersCountFixed()
        {
            // Reading the fixed flag forces the parse first, because the flag is only written
            // there.
            if (!_inputParametersCount.HasValue)
            {
                InitializeInputParametersCount();
            }

            return _inputParameterFixed;
        }

        #region Overrides of BasicElement

        /// <summary>
        /// Basic implementation of the Status core method.
        /// </summary>
        /// <returns>The Status of the object.</returns>
        protected override AcfElementStatus GetStatusCore()
        {
            // Deny flags are taken from the parent before the read-only bit is added.
            Isa5Element.FollowParentDenyAccesses(this, ref _status);

            if (IsInputParametersCountFixed())
            {
                // A fixed input count makes the operator read-only; the bit is OR-ed into the
                // stored status and is never cleared here.
                _status |= AcfElementStatus.ReadOnly;
            }

            return _status;
        }

        /// <summary>
        /// Propagates this SF query to possibly aggregated SF providers.
        /// </summary>
        /// <param name="featureId">The SF ID to be queried</param>
        /// <param name="args">Additional arguments passed to the SF query; may be <c>null</c> or empty if not required.</param>
        /// <returns>
        /// <c>true</c> if the query has been successfully processed, <c>false</c> otherwise.
        /// </returns>
        protected override bool DemandFeature(Guid featureId, IAcfFeatureArgs args)
        {
            // An empty argument set is replaced by one naming this element, so the feature check
            // always has a target.
            return Isa5Element.ProcessDemandFeature(featureId, AcfFeatureArgs.IsNullOrEmpty(args) ? new AcfElementFeatureArg(this) : args);
        }

        #endregion

        #region Overrides of BasicElement

        /// <summary>
        /// Sets the name core.
        /// </summary>
        /// <param name="newName">The new name.</param>
        protected override void SetNameCore(string newName)
        {
            // Renaming is silently ignored when editing the POU is not permitted.
            if (!DemandFeature("SetNameCore", AcfControlFeatures.EditPou, AcfFeatureArgs.Empty))
            {
                return;
            }

            _name = newName;
        }

        /// <summary>
        /// Gets the name core.
        /// </summary>
        /// <returns>The name Core of the object.</returns>
        protected override string GetNameCore()
        {
            // The name comes from the body only until a rename succeeds; later the stored name is
            // used.
            return _name ?? InitializeName();
        }

        #endregion

        #region Overrides of IAcfPouDefinition

        /// <summary>
        /// Gets the category.
        /// </summary>
        /// <value>
        /// The category.
        /// </value>
        public override AcfPouCategory Category
        {
            get { return AcfPouCategory.Standard; }
        }

        /// <summary>
        /// Gets the kind.
        /// </summary>
        /// <value>
        /// The kind.
        /// </value>
        public override AcfPouKind Kind
        {
            get { return AcfPouKind.Function; }
        }

        #endregion

        #region Overrides of IAcfVariableCollectionProvider

        /// <summary>
        /// Creates the initial variables.
        /// </summary>
        /// <returns> The collection of initial variables</returns>
        protected override IAcfCollection<IAcfVariable> CreateInitialVariables()
        {
            // create in and out parameters only
            var variables = new Isa5VariableCollection();

            // One input variable per parsed count, named i1, i2 and onward; a count of 3 gives i1,
            // i2 and i3.
            for (var i = 0; i < GetInputParametersCount(); i++)
            {
                var addVar = CreateVariable();
                addVar.Kind = AcfVariableKind.VarInput;
                addVar.Name = $"i{i + 1}";
                // Every input gets the first type of the list, which is Unknown whenever several
                // types are allowed.
                addVar.DataType = GetInputParameterDataTypes().First();
                if (addVar is IAcfAttributes)
                {
                    ((IAcfAttributes)addVar).Attributes = Isa5AttributesUtility.ProtectedReadOnlyVariableAttributes;
                }

                variables.Add(addVar);
            }

            var outVar = CreateVariable();
            outVar.Kind = AcfVariableKind.VarOutput;
            // There is always exactly one output, o1, typed from the first output entry.
            outVar.Name = "o1";
            outVar.DataType = GetOutputParameterDataTypes().First();
            if (outVar is IAcfAttributes)
            {
                ((IAcfAttributes)outVar).Attributes = Isa5AttributesUtility.ProtectedReadOnlyVariableAttributes;
            }

            variables.Add(outVar);

            return variables;
        }

        /// <summary>
        ///     Provides a requested viewpoint specific interface representing this viewpoint or part thereof.
        /// </summary>
        /// <param name="viewpoint">
        ///     The <run refid="AcfTypes.AcfViewpoint" /> value representing a viewpoint GUID.
        /// </param>
        /// <returns>
        ///     The viewpoint specific interface or <c>null</c> if no interface is available for the viewpoint specified.
        /// </returns>
        protected override object GetViewpointCore(Guid viewpoint)
        {
            return Isa5Utility.GetViewpointFromFactory(this, viewpoint);
        }

        #endregion

        #region Overrides of ZalveLia.Acf.AcfPart

        /// <summary>
        ///     Determines whether this part provides a viewpoint specific interface.
        /// </summary>
        /// <param name="viewpoint">
        ///     The <run refid="AcfTypes.AcfViewpoint" /> value representing a viewpoint GUID.
        /// </param>
        /// <returns>
        ///     <c>true</c> if this part provides a viewpoint, <c>false</c> otherwise.
        /// </returns>
        protected override bool HasViewpointCore(Guid viewpoint)
        {
            return viewpoint == AcfViewpoint.DictionaryEditor || base.HasViewpointCore(viewpoint);
        }

        #endregion

        #region Overrides of AcfPou

#pragma warning disable 1591

        protected override IAcfCollection<IAcfLanguageContainer> CreateLanguageContainersCore()
        {
            // The operator has no language bodies, so the container collection stays empty.
            var containers = new Isa5LanguageContainerCollection
            {
            };

            return containers;
        }

        #endregion

        #region IIsa5OperatorElement Members

        /// <summary>
        /// Gets or sets the custom FBD.
        /// </summary>
        /// <value>The custom FBD.</value>
        public int CustomFBD
        {
            get { return _customFbd; }
            set { _customFbd = value; }
        }

        /// <summary>
        /// Gets the group name.
        /// </summary>
        /// <value>
        /// The group name.
        /// </value>
        public string GroupName
        {
            get
            {
                // Group lookup uses the same upper-case key as comments; unknown names give an
                // empty group.
                if (!Isa5OperatorRelevantData.Families.ContainsKey(Name.ToUpper()))
                {
                    return string.Empty;
                }

                return Isa5OperatorRelevantData.Families[Name.ToUpper()];
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is generating monitoring symbols.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is generating monitoring symbols; otherwise, <c>false</c>.
        /// </value>
        public bool IsGeneratingMonitoringSymbols
        {
            get
            {
                return false;
            }
            set
            {
                throw
                    new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is generate debug info.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is generate debug info; otherwise, <c>false</c>.
        /// </value>
        public bool IsGenerateDebugInfo
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is iec61499.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is iec61499; otherwise, <c>false</c>.
        /// </value>
        public bool IsIec61499
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Gets or sets the language.
        /// </summary>
        /// <value>
        /// The language.
        /// </value>
        public Isa5Language Language
        {
            get
            {
                return Isa5Language.None;
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is interrupt.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is interrupt; otherwise, <c>false</c>.
        /// </value>
        public bool IsInterrupt
        {
            get
            {
                return false;
            }
            set
            {
                throw new NotImplementedException();
            }
        }


        /// <summary>
        /// Gets a value indicating whether this instance is encrypted.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is encrypted; otherwise, <c>false</c>.
        /// </value>
        public bool IsEncrypted
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region IIsa5OrderedElement Members

        /// <summary>
        /// Gets the file system path.
        /// </summary>
        /// <param name="bindingKind">Kind of the binding.</param>
        /// <returns>The file system info</returns>
        /// <exception cref="NotSupportedException">Has no file system path</exception>
        public FileSystemInfo GetFileSystemPath(AcfFileSystemBindingKind bindingKind)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Gets or sets the order.
        /// </summary>
        /// <value>The order.</value>
        public int Order
        {
            get
            {
                return 0;
            }
            set
            {
                throw new NotSupportedException();
            }
        }

        #endregion

        #region ICloneable Members

        public virtual object Clone()
        {
            // The clone shares the same body array and parent but starts from the default status
            // instead of this status.
            var clone = new Isa5Operator(BodyLines, Isa5Element.DefaultStatus) { Parent = Parent };
            return clone;
        }

        #endregion

        #region Equality compare operators

        public static bool operator ==(Isa5Operator left, Isa5Operator right)
        {
            // Two null operands are equal; a single null operand gives false.
            if (ReferenceEquals(left, null) && ReferenceEquals(right, null))
            {
                return true;
            }

            if (ReferenceEquals(left, null) || ReferenceEquals(right, null))
            {
                return false;
            }

            return left.Equals(right);
        }

        public static bool operator !=(Isa5Operator left, Isa5Operator right)
        {
            return !(left == right);
        }

        public override bool Equals(object obj)
        {
            if ((obj == null) || (GetType() != obj.GetType()))
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var operator2 = obj as Isa5Operator;

            // Only definitions of exactly four lines can compare equal.
            if ((BodyLines.Length != 4) || (BodyLines.Length != operator2.BodyLines.Length))
            {
                return false;
            }

            // name
            var firstName = TrimWhitespaces(BodyLines[0]);
            var secondName = TrimWhitespaces(operator2.BodyLines[0]);

            // Names compare without regard to case or surrounding whitespace.
            if (!firstName.Equals(secondName, StringComparison.InvariantCultureIgnoreCase))
            {
                return false;
            }

            // input parameters
            var firstInputParameters = ParseParameters(BodyLines, 2);
            var secondInputParameters = ParseParameters(operator2.BodyLines, 2);

            // Count mismatch is checked first so the paired walk below always has a partner for
            // each entry.
            if (firstInputParameters.Count() != secondInputParameters.Count())
            {
                return false;
            }

            var dataTypes = firstInputParameters.GetEnumerator();
            foreach (var dataType in secondInputParameters)
            {
                if (!dataTypes.MoveNext())
                {
                    return false;
                }

                // Type names compare case-insensitively in order, but untrimmed, so a stray space
                // after a comma counts as a difference.
                if (!dataType.Equals(dataTypes.Current, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }

            // output parameters
            var firstOutputParameters = ParseParameters(BodyLines, 3);
            var secondOutputParameters = ParseParameters(operator2.BodyLines, 3);

            if (firstOutputParameters.Count() != secondOutputParameters.Count())
            {
                return false;
            }

            var outputDataTypes = firstOutputParameters.GetEnumerator();
            foreach (var dataType in secondOutputParameters)
            {
                if (!outputDataTypes.MoveNext())
                {
                    return false;
                }

                if (!dataType.Equals(outputDataTypes.Current, StringComparison.InvariantCultureIgnoreCase))
                {
                    return false;
                }
            }

            return true;
        }

        #endregion

        #region IAcfHelpLinkedPart Members

        /// <summary>
        /// Gets a string representing a www address to offer online help for this part.
        /// If the part has no www address an empty string is returned.
        /// </summary>
        public string HelpLink
        {
            get
            {
                var provider = (IAcfHelpLinkProvider)GetService(typeof(IAcfHelpLinkProvider));
                if (provider == null)
                {
                    return string.Empty;
                }

                // The link is keyed by runtime type and upper-case name, so corners and operators
                // of one name can get different links.
                var helpLink = provider.GetHelpLink(GetType(), Name.ToUpper()).HelpLink;
                return helpLink ?? string.Empty;
            }
        }

        /// <summary>
        /// Gets a value representing the format of the help link, represented by an <see cref="AcfHelpLinkFormat"/> value.
        /// </summary>
        public AcfHelpLinkFormat HelpLinkFormat
        {
            get
            {
                return AcfHelpLinkFormat.URL;
            }
        }

        #endregion

        #region IAcfDataTypeProvider

        /// <summary>
        /// Gets the input parameters.
        /// </summary>
        /// <value> The input parameters</value>
        public IEnumerable<IAcfDataType> InputDataTypes
        {
            get
            {
                // Locking keeps the lazy build of the type list from running twice at once.
                lock (SyncRoot)
                {
                    return GetInputParameterDataTypes();
                }
            }
        }

        /// <summary>
        /// Gets the output input parameters.
        /// </summary>
        /// <value> The output input parameters.</value>
        public IEnumerable<IAcfDataType> OutputDataTypes
        {
            get
            {
                lock (SyncRoot)
                {
                    return GetOutputParameterDataTypes();
                }
            }
        }

        #endregion

        #region Implementation of IAcfCompactElement

        /// <summary>
        /// Returns the outer collection of this part. If the collection does not yet exist, but can be filled by core methods, a new
        /// collection will be created.
        /// </summary>
        /// <remarks>
        /// <para/>
        /// <note type="implementer">
        /// This method is only invoked, if the constructor which expects an outer collection was called by
        /// <see cref="AcfPartFactory"/>. For all other construction methods make sure, the outer collection is correctly initialized using this
        /// method.
        /// </note>
        /// </remarks>
        /// <returns>The outer collection this part is belonging to.</returns>
        public IAcfCollection InitializeOuterCollectionIfNecessary()
        {
            throw new NotImplementedException();
        }

        #endregion

        #region IAcfNotifyDocumentChange Members

        /// <summary>Occurs when document saving has been requested.</summary>
        event EventHandler<AcfDocumentSavingEventArgs> IAcfNotifyDocumentChange.DocumentSaving
        {
            // Save events are accepted but never stored or raised, as the operator is not saved as
            // a document.
            add {  }
            remove { }
        }

        /// <summary>Occurs when the document has finished saving its content.</summary>
        event EventHandler<AcfDocumentSavedEventArgs> IAcfNotifyDocumentChange.DocumentSaved
        {
            add {  }
            remove { }
        }

        #endregion

        #region IAcfOnlineInfo Members

        /// <summary>
        /// Gets a value from the device.
        /// </summary>
        /// <value>
        /// The value from the device.
        /// </value>
        public AcfOnlineBehavior OnlineBehavior
        {
            get { return _onlineBehavior; }
            set { _onlineBehavior = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance supports monitoring.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance supports monitoring; otherwise, <c>false</c>.
        /// </value>
        public bool SupportMonitoring
        {
            get
            {
                return GetSupportMonitoringCore();
            }

            set
            {
                SetSupportMonitoringCore(value);
            }
        }

        /// <summary>
        /// Gets the support monitoring core.
        /// </summary>
        /// <returns></returns>
        private bool GetSupportMonitoringCore()
        {
            return _supportMonitoring;
        }

        /// <summary>
        /// Sets the support monitoring core.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        private void SetSupportMonitoringCore(bool value)
        {
            _supportMonitoring = value;
        }

        #endregion
        #region Implementation of IAcfDataTypeReferenceUpdateProvider

        /// <summary>
        ///     Updates all data type references that satisfies the predicate specified.
        /// </summary>
        /// <param name="predicate">
        ///     The criteria of the updating all required references.
        /// </param>
        public void UpdateDataTypeReferences(Predicate<IAcfDataType> predicate)
        {
        }
        #endregion
    }
}
