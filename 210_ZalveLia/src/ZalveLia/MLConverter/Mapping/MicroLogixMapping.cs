namespace ZalveLia.MLConverter.Mapping {
    using System;
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System.Collections.Generic; 
    using System.IO;
    using ZalveLia.MLConverter.IO;
    using System.Text.RegularExpressions;
    using System.Linq;
    using ZalveLia.Acf.Control;
    using ZalveLia.Acf;
    using ZalveLia.DotNet.Util;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.ObviFen.Control.Iec61131;
    using System.Xml;
    using ZalveLia.MLConverter.CAMCCW;
    
    
    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
	public class InstructionMappingMicroLogixCCWVersion
	{
        [XmlIgnore]
        private MappingInterruptDefinitions _mappingInterruptDefinitions;

        [XmlIgnore]
        public MappingInterruptDefinitions InterruptDefinitions
        {
            get
            {
                if (_mappingInterruptDefinitions == null)
                {
                    if (this.MappingInterruptDefinitions == null)
                    {
                        _mappingInterruptDefinitions = new MappingInterruptDefinitions();
                    }
                    else
                    {
                        _mappingInterruptDefinitions = new MappingInterruptDefinitions(this.MappingInterruptDefinitions);
                    }
                }
                return _mappingInterruptDefinitions;
            }
        }

		private MappingInterruptDefinition[] mappingInterruptDefinitionsField;

		private InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructions[] cCWDefinedWordsInstructionsField;

		private InstructionMappingMicroLogixCCWVersionDefinedWords definedWordsField;

		private InstructionMappingMicroLogixCcwVersionInstruction[] instructionField;

		private string choiceField;
		
		private string negativeHexaDecimalLiteralDefinedWordField;

		/// <remarks/>
		[XmlArrayAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		[XmlArrayItemAttribute("MappingInterruptDefinition", typeof(MappingInterruptDefinition), Form=System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable=false)]
		public MappingInterruptDefinition[] MappingInterruptDefinitions {
			get {
				return this.mappingInterruptDefinitionsField;
			}
			set {
				this.mappingInterruptDefinitionsField = value;
			}
		}
		
		/// <remarks/>
		[XmlElementAttribute("CCWDefinedWordsInstructions", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public InstructionMappingMicroLogixCCWVersionCCWDefinedWordsInstructions[] CCWDefinedWordsInstructions {
			get {
				return this.cCWDefinedWordsInstructionsField;
			}
			set {
				this.cCWDefinedWordsInstructionsField = value;
			}
		}
		
		/// <remarks/>
		[XmlElementAttribute(Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public InstructionMappingMicroLogixCCWVersionDefinedWords DefinedWords {
			get {
				return this.definedWordsField;
			}
			set {
				this.definedWordsField = value;
			}
		}
		
		/// <remarks/>
		[XmlElementAttribute("Instruction", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public InstructionMappingMicroLogixCcwVersionInstruction[] Instruction {
			get {
				return this.instructionField;
			}
			set {
				this.instructionField = value;
			}
		}
		
		/// <remarks/>
		[XmlAttributeAttribute()]
		public string choice {
			get {
				return this.choiceField;
			}
			set {
				this.choiceField = value;
			}
		}

		/// <remarks/>
		[XmlAttributeAttribute()]
		public string NegativeHexaDecimalLiteralDefinedWord {
			get {
				return this.negativeHexaDecimalLiteralDefinedWordField;
			}
			set {
				this.negativeHexaDecimalLiteralDefinedWordField = value;
			}
		}
	}

    public sealed class InterruptMappedComparer : IComparer<InterruptMapped>, IDisposable
    {
        private IComparer<string> comparer;

        public InterruptMappedComparer(bool inAscendingOrder = true)
        {
            comparer = new NaturalSortComparer(inAscendingOrder);
        }

        public void Dispose()
        {
            var disposable = comparer as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
            comparer = null;
        }

        public int Compare(InterruptMapped x, InterruptMapped y)
        {
            if (x == null)
            {
                if (y == null)
                {
                    return 0;
                }

                return -1;
            }

            if (y == null)
            {
                return 1;
            }

            return comparer.Compare(x.Udfb.Number, y.Udfb.Number);
        }
    }

    public class InterruptMapped : IEquatable<InterruptMapped>
    {
        public InterruptMapped(MappedLadder udfb)
        {
            if (udfb == null)
            {
                throw new ArgumentNullException("udfb");
            }

            Udfb = udfb;
        }

        public MappedLadder Udfb
        {
            get;
            private set;
        }

        public bool Equals(InterruptMapped other)
        {
            bool isEqual = false;

            if (other != null)
            {
                isEqual = (this.Udfb == other.Udfb);
            }
            return isEqual;
        }
    }

    public class MappingInterruptDefinitions
    {
        public MappingInterruptDefinitions()
        {
            Interrupts = new List<MappingInterruptDefinition>();
        }

        public MappingInterruptDefinitions(IEnumerable<MappingInterruptDefinition> mappingInterruptDefinitions)
        {
            Interrupts = new List<MappingInterruptDefinition>(mappingInterruptDefinitions);
        }

        public IEnumerable<MappingInterruptDefinition> Interrupts
        {
            get;
            private set;
        }

        public InterruptInfo GetInterruptInfo(string ladNumber)
        {
            InterruptInfo interruptInfo = null;
            foreach (MappingInterruptDefinition interrupDefinition in Interrupts)
            {
                if (interrupDefinition.MicroLogixLadderNumber.Equals(ladNumber, StringComparison.InvariantCultureIgnoreCase))
                {
                    MappingInterruptDefinition defintionCorrespondingToCurrentLadder = interrupDefinition;
                    interruptInfo = new InterruptInfo()
                    {
                        Name = defintionCorrespondingToCurrentLadder.CcwInterruptName
                    };

                    InitInitialValue(interruptInfo);
                    break;
                }
            }

            return interruptInfo ;
        }

        private void InitInitialValue(InterruptInfo interruptInfo)
        {
            if (interruptInfo.Name.StartsWith("STI"))
            {
                Sti sti = new Sti();

                MicroLogixVariable as2_1 = new MicroLogixVariable("S:2/1");
                IVariableInitialisation st1_1Varinit = null;
                if (Singleton<Mapping>.Instance.MapVariableInitialisation.TryGetValue(as2_1.GetVariableNameForUsage(), out st1_1Varinit))
                {
                    MicroLogix1000Parser.MicroLogixTokenData firstValue =  st1_1Varinit.FirstOrDefault();
                    if (firstValue != null)
                    {
                        int value = firstValue.ConvertToUInt16();
                        bool as2_1Value = (value & 0x2) == 0x2;
                        sti.AS = as2_1Value;
                    }
                }

                if (string.Compare(Singleton<Mapping>.Instance.Bulletin, "Bul.1761", StringComparison.InvariantCultureIgnoreCase) == 0)
                {
                    MicroLogixVariable sp1 = new MicroLogixVariable("S:30");
                    IVariableInitialisation sp1Varinit = null;
                    if (Singleton<Mapping>.Instance.MapVariableInitialisation.TryGetValue(sp1.GetVariableNameForUsage(), out sp1Varinit))
                    {
                        MicroLogix1000Parser.MicroLogixTokenData firstValue = sp1Varinit.FirstOrDefault();
                        if (firstValue != null)
                        {
                            int value = firstValue.ConvertToUInt16() * 10;
                            sti.SP = (ushort)value;
                        }
                    }
                }

                interruptInfo.InitialValue = sti.GetInitialValues();
            }
        }
    }

    [GeneratedCodeAttribute("xsd", "4.0.30319.1")]
    [SerializableAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlTypeAttribute(AnonymousType=true)]
    [XmlRootAttribute(Namespace="", IsNullable=false)]
	public class InstructionMapping
	{
		private InstructionMappingMicroLogix[] microLogixField;

		private string mappingVersionField;

		private string dateField;

        [XmlIgnore]
        public string LonguestPouName
        {
            get;
            private set;
        }

		public static InstructionMapping Load(string path)
		{
			InstructionMapping instructionMapping = null;

			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
			{
				XmlSerializer serializer = new XmlSerializer(typeof(InstructionMapping));
				instructionMapping = (InstructionMapping)serializer.Deserialize(fs);
			}

            instructionMapping.InitInterrupt();
			instructionMapping.InitSubFoldersForWrappers(System.IO.Path.GetDirectoryName(path));
			instructionMapping.Validate();

			return instructionMapping;
		}

        private void InitInterrupt()
        {
            foreach (InstructionMappingMicroLogix microLogix in this.MicroLogix)
            {
                foreach (InstructionMappingMicroLogixCCWVersion ccwVersion in microLogix.CCWVersion)
                {
                    if (ccwVersion.MappingInterruptDefinitions != null)
                    {
                        foreach (MappingInterruptDefinition mappingInterruptDefinition in ccwVersion.MappingInterruptDefinitions)
                        {
                            if (mappingInterruptDefinition.MicroLogixRelateds != null)
                            {
                                foreach (MicroLogixRelated microLogixRelated in mappingInterruptDefinition.MicroLogixRelateds)
                                {
                                    // Trouver l'instruction correspondante.
                                    foreach (InstructionMappingMicroLogixCcwVersionInstruction ccwVersionInstruction in ccwVersion.Instruction)
                                    {
                                        if (microLogixRelated.Name.Equals(ccwVersionInstruction.MLName, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            ccwVersionInstruction.InterruptDefinition = mappingInterruptDefinition;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }

		private void InitSubFoldersForWrappers(string directory)
		{
			if (directory == null)
			{
				directory = string.Empty;
			}

			foreach (InstructionMappingMicroLogix microLogix in this.MicroLogix)
			{
				foreach (InstructionMappingMicroLogixCCWVersion ccwVersion in microLogix.CCWVersion)
				{
					string subFolder = ccwVersion.choice;
					string pathLocation = Path.Combine(directory, subFolder);
					foreach (InstructionMappingMicroLogixCcwVersionInstruction instruction in ccwVersion.Instruction)
					{
						instruction.FolderPathLocation = pathLocation;
					}
				}
			}
		}


		public static InstructionMapping Load(TextReader content)
		{
			XmlSerializer serializer = new XmlSerializer(typeof(InstructionMapping));
			return (InstructionMapping) serializer.Deserialize(content);
		}

		private void Validate()
		{
            List<string> errorMessages = new List<string>();

			// Validate choice property
			foreach (InstructionMappingMicroLogix microLogix in this.MicroLogix)
			{
				foreach (InstructionMappingMicroLogixCCWVersion ccwVersion in microLogix.CCWVersion)
				{
					try
					{
						#pragma warning disable 168
						VersionMatch versionMatch = new VersionMatch(ccwVersion.choice);
						#pragma warning restore 168
					}
					catch (Exception ex)
					{
						if (ex is ArgumentException || ex is FormatException || ex is OverflowException)
						{
                            string message = String.Format("Invalid mapping file: choice value is invalid '{0}'.\n{1}", ccwVersion.choice, ex.Message);
                            errorMessages.Add(message);
						}
						else
						{
							throw;
						}
					}

					// Validate Rule
					foreach (InstructionMappingMicroLogixCcwVersionInstruction instruction in ccwVersion.Instruction)
					{
						if (instruction.Rule == null || !instruction.Rule.Any() || instruction.Rule.First() == null)
						{
							string message = String.Format("Rule '{0}' must have at least one Rule", instruction.MLName);
                            errorMessages.Add(message);
						}

                        if (instruction.Conditions != null)
                        {
                            List<Tuple<string, string>> mlNameWithFilenameList = new List<Tuple<string, string>>();

                            foreach(Condition condition in instruction.Conditions)
                            {
                                if(condition.Exchange != null && condition.Exchange.File != null)
                                {
                                    string filename = condition.Exchange.File.GetFileName();
                                    mlNameWithFilenameList.Add(new Tuple<string, string>(instruction.MLName, filename));

                                    if(condition.Exchange.DependencyFiles != null)
                                    {
                                        foreach(WrapperFile file in condition.Exchange.DependencyFiles)
                                        {
                                            if (file != null)
                                            {
                                                filename = file.GetFileName();
                                                mlNameWithFilenameList.Add(new Tuple<string, string>(instruction.MLName, filename));
                                            }
                                        }
                                    }

                                    if (condition.Additionals != null)
                                    {
                                        foreach (Additional additional in condition.Additionals)
                                        {
                                            if (additional != null)
                                            {
                                                if (!string.IsNullOrEmpty(additional.Apply) && !"Before".Equals(additional.Apply, StringComparison.InvariantCultureIgnoreCase))
                                                {
                                                    string message = string.Format(Globalization.InstructionMappingRules.InvalidRuleAdditionalApplyValue, instruction.MLName, additional.Apply);
                                                    errorMessages.Add(message);
                                                }

                                                filename = additional.Exchange.File.GetFileName();
                                                mlNameWithFilenameList.Add(new Tuple<string, string>(instruction.MLName, filename));
                                            }
                                        }
                                    }
                                }
                            }

                            foreach (var pair in mlNameWithFilenameList)
                            {
                                string errorMsg;
                                string mlName = pair.Item1;
                                string filename = pair.Item2;
                                if (!ValidatePouFileName(filename, mlName, out errorMsg))
                                {
                                    errorMessages.Add(errorMsg);
                                }
                            }
                        }
					}
				}
			}

            if(errorMessages.Any())
            {
                string errorMessage = string.Empty;
                foreach(string message in errorMessages)
                {
                    errorMessage = errorMessage + message + "\n";
                }
                throw new InvalidDataException(errorMessage);
            }
		}

        private bool ValidatePouFileName(string isaxmlFullname, string mlName, out string errorMsg)
        {
            errorMsg = string.Empty;
            if (string.IsNullOrEmpty(isaxmlFullname))
            {
                errorMsg = string.Format("Invalid mapping file for instruction '{0}': missing filename.", mlName);
            }
            else if (!File.Exists(isaxmlFullname))
            {
                errorMsg = string.Format("Invalid mapping file for instruction '{0}': filename '{1}' does not exist.", mlName, isaxmlFullname);
            }
            else
            {
                string isaxmlFilename = Path.GetFileName(isaxmlFullname);
                if (string.IsNullOrEmpty(LonguestPouName) || isaxmlFilename.Length > LonguestPouName.Length)
                {
                    LonguestPouName = isaxmlFilename;
                }
            }

            return string.IsNullOrEmpty(errorMsg);
        }

		[XmlElementAttribute("MicroLogix", Form=System.Xml.Schema.XmlSchemaForm.Unqualified)]
		public InstructionMappingMicroLogix[] MicroLogix {
			get {
				return this.microLogixField;
			}
			set {
				this.microLogixField = value;
			}
		}

		/// <remarks/>
		[XmlAttributeAttribute()]
		public string MappingVersion {
			get {
				return this.mappingVersionField;
			}
			set {
				this.mappingVersionField = value;
			}
		}
		
		/// <remarks/>
		[XmlAttributeAttribute()]
		public string Date {
			get {
				return this.dateField;
			}
			set {
				this.dateField = value;
			}
		}
	}

    /// <summary>
    /// Element name mapping management from MicroLogix to by Control Station ( timer->TIMER, counter -> COUNTER...)
    /// </summary>
    public class ElementNameMapping : IMlConverterEngine
    {
        private const string Suffix = "FromMicroLogix";

        private const string DefaultTimerStructName = "TIMER";
        private const string DefaultCounterStructName = "COUNTER";
        private const string DefaultControlStructName = "CONTROL";
        private const string DefaultPidStructName = "PD";
        private const string DefaultMgStructName = "MG";
        private const string DefaultRiStructName = "RI";
        private const string DefaultRixStructName = "RIX";
        private const string DefaultPlsStructName = "PLS_Data";
        private const string DefaultDefinedWordMicroLogixToMicro800ConverterVersionName = "MicroLogixToMicro800ConverterVersion";

        private const int MaxRetry = 20;

        public static string dataTypeInt = "INT";
        public static string dataTypeDint = "DINT";
        public static string dataTypeString = "STRING";
        public static string dataTypeReal = "REAL";

        private Dictionary<string, string> dataTypes;

        public void Init(IMlConverterParameter parameters)
        {
        }

        public void Start()
        {            
            InitNamesToAvoidCollision();

            DefinedWordMicroLogixToMicro800ConverterVersionName = GetUniqueName(DefaultDefinedWordMicroLogixToMicro800ConverterVersionName);

            TimerStructName = GetUniqueName(DefaultTimerStructName);
            CounterStructName = GetUniqueName(DefaultCounterStructName);
            ControlStructName = GetUniqueName(DefaultControlStructName);
            PidStructName = GetUniqueName(DefaultPidStructName);
            MgStructName = GetUniqueName(DefaultMgStructName);
            RiStructName = GetUniqueName(DefaultRiStructName);
            RixStructName = GetUniqueName(DefaultRixStructName);
            PlsStructName = GetUniqueName(DefaultPlsStructName);

            dataTypes = new Dictionary<string, string>() {
                {"O", string.Empty},
                {"I", string.Empty},
                {"S", dataTypeInt},
                {"B", dataTypeInt},
                {"T", TimerStructName},
                {"C", CounterStructName},
                {"R", ControlStructName},
                {"N", dataTypeInt},
                {"F", dataTypeReal},
                {DefaultPidStructName, PidStructName},
                {"ST", dataTypeString},
                {"L", dataTypeDint},
                {"A", dataTypeInt},
                {DefaultMgStructName, MgStructName},
                {DefaultRiStructName, RiStructName},
                {DefaultRixStructName, RixStructName},
                {"PLS", PlsStructName}
            };

            ConventionForNegativeHexaDecimalLiteralDefinedWord = _defaultNegativeHexaDecimalLiteralDefinedWord;
        }

        public void Shutdown()
        {
            dataTypes = null;
        }

        public string TimerStructName
        {
            get;
            private set;
        }

        public string CounterStructName
        {
            get;
            private set;
        }

        public string ControlStructName
        {
            get;
            private set;
        }

        public string PidStructName
        {
            get;
            private set;
        }

        public string MgStructName
        {
            get;
            private set;
        }

        public string PlsStructName
        {
            get;
            private set;
        }

        public string RiStructName
        {
            get;
            private set;
        }

        public string RixStructName
        {
            get;
            private set;
        }

        public string DefinedWordMicroLogixToMicro800ConverterVersionName
        {
            get;
            private set;
        }

        public string ConventionForNegativeHexaDecimalLiteralDefinedWord
        {
            get;
            set;
        }

        public string GetDataTypeFromName(string rsLogixName)
        {
            string type = string.Empty;

            if (rsLogixName.Contains("S:24"))
            {
                type = "DINT";
            }
            else
            {
                Regex regex = new Regex(@"\d|:"); // \d or :
                string name = rsLogixName.Substring(0, regex.Match(rsLogixName).Index);
                if( dataTypes.ContainsKey(name) )
                {
                    type = dataTypes[name];
                }
            }

            return type;
        }

        public string MakeAUniqueName(string proposedName)
        {
            return GetUniqueName(proposedName, false);
        }

        public string GetUniqueName(string proposedName)
        {
            return GetUniqueName(proposedName, true);
        }

        private string GetUniqueName(string proposedName, bool addItInNameToAvoidCollision)
        {
            string uniqueName = proposedName;

            for (int i = 0; i < MaxRetry; i++)
            {
                if (!IsNameAlreadyDefined(uniqueName))
                {
                    break;
                }

                if (i == 0)
                {
                    uniqueName += Suffix;
                }
                else
                {
                    uniqueName += i.ToString(System.Globalization.CultureInfo.InvariantCulture);
                }
            }

            if (addItInNameToAvoidCollision)
            {
                namesToAvoidCollision.Add(uniqueName.ToUpperInvariant());
            }

            return uniqueName;
        }

        public bool IsNameAlreadyDefined(string name)
        {
            return namesToAvoidCollision.Contains(name.ToUpperInvariant());
        }

        public void AddSymbolNameToAvoidCollision(string name)
        {
            namesToAvoidCollision.Add(name != null ? name.ToUpperInvariant() : name);
        }

        private ISet<string> namesToAvoidCollision;

        private void InitNamesToAvoidCollision()
        {
            // get IAcfElement
            IIsa5Library isa5library = CCWCamProvider.GetIsa5Library();
            if (isa5library == null)
            {
                throw new InvalidOperationException("Cannot obtain IIsa5Library.");
            }

            IAcfElement acfElement = isa5library;
            if (isa5library.Configurations != null && isa5library.Configurations.Count > 0)
            {
                ZalveLia.Acf.Control.Iec61131.IAcfConfiguration configure = isa5library.Configurations.First();
                acfElement = configure;
                if (configure.Resources != null && configure.Resources.Count > 0)
                {
                    acfElement = configure.Resources.First();
                }
            }

            // build IAcfSymbolicElementTable
            IAcfSymbolicElementTable table = acfElement.CreateSymbolicElementTable();
            namesToAvoidCollision = new HashSet<string>(table.FindAll<IAcfSymbolicElement>(null).Select(s => s.Name.ToUpperInvariant()));
        }

        private string _defaultNegativeHexaDecimalLiteralDefinedWord = "HEXA_{0}";
    }
}
