/*
 * Answers lookup questions for a text-based ladder editor: whether a name is a contact, coil,
 * Jump, Return or callable POU, what modifier or description it has, and which ordered parameter
 * labels a call shows. Names pass through InstructionMapping, which maps internal names (keys) to
 * display names (values); GetMapingName turns a display name back into its key before any table
 * lookup, and GetPouName goes the other way. Reset must run before the POU lookups, because it
 * builds PouList and the instanciability cache from the document's symbol table, and both stay
 * null until then. Parameter lists are built from optional labels (InputsCount, Instance, EN/ENO)
 * followed by the POU's inputs and then its outputs. The first Boolean input and the first Boolean
 * output are hidden unless EN/ENO is forced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalveLia.Acf;
using ZalveLia.Acf.Aam.Util;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Imperative.Ld;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Core.Authoring;
using SELDALOR.ChangeThemePackage;
using TorvaZa.ConnectedComponentsWorkbench.CCWUtilities;

namespace SELDALOR.TextBaseLadderEditor
{
    /// <summary>
    /// Instructions Model.
    /// </summary>
    public class InstructionsModel : IInstructionsModel
    {
        /// <summary>
        /// Instruction mapping cache.
        /// </summary>
        private Dictionary<string, string> instructionMapping;

        /// <summary>
        /// The minimum number of input.
        /// </summary>
        private const uint MinNumInput = 2;

        /// <summary>
        /// The maximum number of input.
        /// </summary>
        private const uint MaxNumInput = 127;

        /// <summary>
        /// Names of pous with variable inputs.
        /// </summary>
        private readonly string[] inputPouNames = new[]
        {
            "AND",
            "OR",
            "+",
            "*"
        };

        /// <summary>
        /// Prefix for the extra input names made by AddParametersByInputsCount; for example, input
        /// 3 becomes "i3".
        /// </summary>
        private const string InputParameterPrefix = "i";

        /// <summary>
        /// Keyword texts looked up case-insensitively by IsRetFunction and IsJmpFunction, and used
        /// as the names in metadataOther.
        /// </summary>
        private const string RetFunName = "Return";
        private const string JmpFunName = "Jump";

        private const string InstanceName = "Instance";
        /// <summary>
        /// Text that must start the first existing parameter for GetInputsCount to read an inputs
        /// count from it; for example, "IN:=4" yields "4".
        /// </summary>
        private const string InuptsCountPrefix = "IN:=";
        /// <summary>
        /// Compared case-insensitively with the existing parameter just after the optional inputs
        /// count and Instance, to decide whether EN/ENO is forced on or shown without forcing.
        /// </summary>
        private const string ENenoTrue = "ENENO:=True";
        private const string ENenoFalse = "ENENO:=False";
        /// <summary>
        /// Exposed through EmptyBlock; nothing in this class compares against it.
        /// </summary>
        private const string EmptyBlockName = "Unknown";

        /// <summary>
        /// LD metadata of coils.
        /// </summary>
        private readonly TupleList<string, Type, AcfCoilModifier, string> metadataCoils =
            new TupleList<string, Type, AcfCoilModifier, string>
            {
                { "OTE", typeof(IAcfCoil), AcfCoilModifier.Coil, TextLDResource.OteFunDescription },
                { "OTO", typeof(IAcfCoil), AcfCoilModifier.NegatedCoil, TextLDResource.OtoFunDescription },
                {
                    "OTF",
                    typeof(IAcfCoil),
                    AcfCoilModifier.NegativeTransitionSensingCoil,
                    TextLDResource.OtfFunDescription
                },
                {
                    "OTP",
                    typeof(IAcfCoil),
                    AcfCoilModifier.PositiveTransitionSensingCoil,
                    TextLDResource.OtpFunDescription
                },
                {
                    "OTR",
                    typeof(IAcfCoil),
                    AcfCoilModifier.ResetCoil,
                    TextLDResource.OtrFunDescription
                },
                {
                    "OTS",
                    typeof(IAcfCoil),
                    AcfCoilModifier.SetCoil,
                    TextLDResource.OtsFunDescription
                }
            };

        /// <summary>
        /// LD metadata of contacts.
        /// </summary>
        private readonly TupleList<string, Type, AcfContactModifier, string> metadataContacts =
            new TupleList<string, Type, AcfContactModifier, string>
            {
                {
                    "XIO",
                    typeof(IAcfContact),
                    AcfContactModifier.ClosedContact,
                    TextLDResource.XioFunDescription
                },
                {
                    "XIC",
                    typeof(IAcfContact),
                    AcfContactModifier.OpenedContact,
                    TextLDResource.XicFunDescription
                },
                {
                    "XIP",
                    typeof(IAcfContact),
                    AcfContactModifier.PositiveTransitionSensingContact,
                    TextLDResource.XipFunDescription
                },
                {
                    "XIF",
                    typeof(IAcfContact),
                    AcfContactModifier.NegativeTransitionSensingContact,
                    TextLDResource.XifFunDescription
                }
            };

        /// <summary>
        /// The metadata for some special standard functions.
        /// </summary>
        private readonly TupleList<string, Type, object, string> metadataOther = new TupleList<string, Type, object, string>
        {
            // Jump function.
            { JmpFunName, typeof(IAcfJump), null, TextLDResource.JmpFunDescription },
            
            // Return function.
            { RetFunName, typeof(IAcfReturn), null, TextLDResource.RetFunDescription }
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionsModel"/> class.
        /// </summary>
        /// <param name="ldDocument">The LD document.</param>
        public InstructionsModel(IWbLdDocument ldDocument)
        {
            // Loading the mapping does not read LdDocument, so it can run before the document is
            // stored.
            LoadInstructionMappings();
            LdDocument = ldDocument;
        }

        /// <summary>
        /// Gets the IN:= count block.
        /// </summary>
        public string InuptsCount
        {
            // Prefix that GetInputsCount strips from the first existing parameter.
            get { return InuptsCountPrefix; }
        }

        /// <summary>
        /// Gets the ENENO:= True.
        /// </summary>
        public string EnenoTrue
        {
            get { return ENenoTrue; }
        }

        /// <summary>
        /// Gets the ENENO:= False.
        /// </summary>
        public string EnenoFalse
        {
            get { return ENenoFalse; }
        }

        /// <summary>
        /// Gets the empty block name.
        /// </summary>
        public string EmptyBlock
        {
            get { return EmptyBlockName; }
        }

        /// <summary>
        /// Gets or sets the cached instance names.
        /// </summary>
        /// <value>
        /// The cached instance names.
        /// </value>
        public List<string> CachedInstanceNames { get; set; }

        /// <summary>
        /// Gets the IWbLdDocument.
        /// </summary>
        private IWbLdDocument LdDocument { get; set; }

        /// <summary>
        /// Gets or sets the pou list.
        /// </summary>
        private Dictionary<string, IAcfPou> PouList { get; set; }

        /// <summary>
        /// Instanciability of each POU as computed once by Reset, so IsPouInstanciable can skip
        /// PouUtils for known POUs; null until Reset runs.
        /// </summary>
        private Dictionary<IAcfPou, bool> PouInstancesValueList { get; set; }

        /// <summary>
        /// Gets the instruction mapping.
        /// </summary>
        private Dictionary<string, string> InstructionMapping
        {
            // Created on first access, so the mapping methods never see a null dictionary, even if
            // no mapping has been loaded.
            get { return instructionMapping ?? (instructionMapping = new Dictionary<string, string>()); }
        }

        /// <summary>
        /// Gets the minimum input count.
        /// </summary>
        public uint MinInputCount
        {
            get
            {
                return MinNumInput;
            }
        }

        /// <summary>
        /// Gets the maximum input count.
        /// </summary>
        public uint MaxInputCount
        {
            get
            {
                return MaxNumInput;
            }
        }

        /// <summary>
        /// True is watting to show password dialog.
        /// </summary>
        public bool IsWattingPasswordDialog
        {
            get;
            set;
        }

        /// <summary>
        /// Reset all information.
        /// </summary>
        public void Reset()
        {
            // Both lookups are replaced on every call, so POUs that are no longer in the symbol
            // table drop out; POU names are matched case-insensitively in the current culture.
            PouList = new Dictionary<string, IAcfPou>(StringComparer.CurrentCultureIgnoreCase);
            PouInstancesValueList = new Dictionary<IAcfPou, bool>();

            // With no language container, both lookups stay empty but non-null, so later lookups
            // return null, false or empty instead of failing.
            IAcfLanguageContainer container = LdDocument.PouLanguageContainer;
            if (container == null)
            {
                return;
            }

            IAcfSymbolicElementTable table = container.CreateSymbolicElementTable();
            if (table != null)
            {
                // POUs are visited sorted by FullName, and programs are skipped, so a program can
                // never be found as a callable instruction.
                foreach (IAcfPou pou in table.FindAll<IAcfPou>().ToList().OrderBy(pou => pou.FullName))
                {
                    if (pou is IAcfProgram)
                    {
                        continue;
                    }

                    // Dictionary.Add throws if two non-program POUs have names that differ only in
                    // case, because the keys ignore case.
                    PouList.Add(pou.Name, pou);

                    // Instanciability is computed here once per Reset; IsPouInstanciable reuses
                    // this value for every POU found in the table.
                    PouInstancesValueList.Add(pou, IsInstancePouInstruction(pou));
                }
            }

            // The document's own POU is removed by name, so FindPou, IsFunctionName and GetPouName
            // never return it as a callable instruction.
            if (PouList.ContainsValue(LdDocument.AcfPou))
            {
                PouList.Remove(LdDocument.AcfPou.Name);
            }
        }


        /// <summary>
        /// Is text a contact in LD.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>True if it is a contact, otherwise false.</returns>
        public bool IsContact(string funName)
        {
            // Case-insensitive match against the four contact names in metadataContacts; display
            // names from the mapping are not checked here.
            return metadataContacts.Any(x => string.Equals(x.Item1, funName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Get modifier of a contact.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>The contact modifier.</returns>
        public AcfContactModifier GetContactModifier(string funName)
        {
            // Single throws when the name is not in the table, so callers should check IsContact
            // first; for example, "xic" gives OpenedContact.
            return metadataContacts.Single(x => string.Equals(x.Item1, funName, StringComparison.CurrentCultureIgnoreCase)).Item3;
        }

        /// <summary>
        /// Is text a coli in LD.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>True is it is a coil, otherwise false.</returns>
        public bool IsCoil(string funName)
        {
            return this.metadataCoils.Any(x => string.Equals(x.Item1, funName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Get modifier of a coil.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>The coil modifier.</returns>
        public AcfCoilModifier GetCoilModifier(string funName)
        {
            // Like GetContactModifier, this throws for a name that is not a coil, so IsCoil should
            // be checked first.
            return metadataCoils.Single(x => string.Equals(x.Item1, funName, StringComparison.CurrentCultureIgnoreCase)).Item3;
        }

        /// <summary>
        /// Is it an Return Keyword in LD.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>True is it is an Return keyword, otherwise false.</returns>
        public bool IsRetFunction(string funName)
        {
            return string.Equals(RetFunName, funName, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Is it an Jump Keyword in LD.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>True is it is an Jump keyword, otherwise false.</returns>
        public bool IsJmpFunction(string funName)
        {
            return string.Equals(JmpFunName, funName, StringComparison.CurrentCultureIgnoreCase);
        }

        /// <summary>
        /// Returns different function name base on the discription.
        /// </summary>
        /// <param name="funName">The function name.</param>
        /// <returns>The mapped function name.</returns>
        public string GetMapingName(string funName)
        {
            // Reverse lookup from a display name to its internal key. If several keys share the
            // display name, the first entry in the dictionary wins. A name that is not a display
            // name is returned unchanged.
            if (InstructionMapping.Values.Contains(funName, StringComparer.CurrentCultureIgnoreCase))
            {
                funName = InstructionMapping.First(x => x.Value.Equals(funName, StringComparison.CurrentCultureIgnoreCase)).Key;
            }

            return funName;
        }

        /// <summary>
        /// Get the name of the function.
        /// </summary>
        /// <param name="rungExp">The rung expression.</param>
        /// <returns>The function name.</returns>
        public string GetPouName(IAcfExpression rungExp)
        {
            // Stays empty when the expression is none of the handled kinds, or when a call's POU
            // is not in PouList.
            string entityText = string.Empty;

            var functionCall = rungExp as IAcfPouCall;
            if (functionCall != null)
            {
                // A call is named only when its POU is still in PouList, so calls to programs or
                // to the document's own POU give an empty name.
                if (functionCall.CalledPou != null && PouList.ContainsKey(functionCall.CalledPou.Name))
                {
                    entityText = InstructionMapping.ContainsKey(functionCall.CalledPou.Name)
                        ? InstructionMapping[functionCall.CalledPou.Name]
                        : functionCall.CalledPou.Name;
                }
            }

            var contact = rungExp as IAcfContact;
            if (contact != null)
            {
                // The contact's modifier selects its row in metadataContacts, and that row's name
                // is then turned into its display name when the mapping has one. Single throws if
                // the modifier is not in the table.
                entityText = InstructionMapping.ContainsKey(metadataContacts.Single(c => contact.Modifier == c.Item3).Item1)
                    ? InstructionMapping[metadataContacts.Single(c => contact.Modifier == c.Item3).Item1]
                    : metadataContacts.Single(c => contact.Modifier == c.Item3).Item1;
            }

            var coil = rungExp as IAcfCoil;
            if (coil != null)
            {
                entityText = InstructionMapping.ContainsKey(metadataCoils.Single(c => coil.Modifier == c.Item3).Item1)
                   ? InstructionMapping[metadataCoils.Single(c => coil.Modifier == c.Item3).Item1]
                   : metadataCoils.Single(c => coil.Modifier == c.Item3).Item1;
            }

            var jump = rungExp as IAcfJump;
            if (jump != null)
            {
                // Jump and Return are matched by type against metadataOther instead of by
                // modifier, because those rows store no modifier.
                entityText = InstructionMapping.ContainsKey(metadataOther.Single(c => c.Item2.IsInstanceOfType(jump)).Item1)
                   ? InstructionMapping[metadataOther.Single(c => c.Item2.IsInstanceOfType(jump)).Item1]
                   : metadataOther.Single(c => c.Item2.IsInstanceOfType(jump)).Item1;
            }

            var ret = rungExp as IAcfReturn;
            if (ret != null)
            {
                entityText = InstructionMapping.ContainsKey(metadataOther.Single(c => c.Item2.IsInstanceOfType(ret)).Item1)
                   ? InstructionMapping[metadataOther.Single(c => c.Item2.IsInstanceOfType(ret)).Item1]
                   : metadataOther.Single(c => c.Item2.IsInstanceOfType(ret)).Item1;
            }

            return entityText;
        }

        /// <summary>
        /// Get the description of a contact/coil/functioname.
        /// </summary>
        /// <param name="nodeName">The node name.</param>
        /// <returns>The description.</returns>
        public string GetInstructionDescription(string nodeName)
        {
            var description = string.Empty;
            // A display name is first turned back into its internal key, so the description
            // lookups below compare against table names and POU names.
            var mappedNodeElement = InstructionMapping.Values.Contains(nodeName, StringComparer.CurrentCultureIgnoreCase) ?
                InstructionMapping.First(x => x.Value.Equals(nodeName, StringComparison.CurrentCultureIgnoreCase)).Key : nodeName;

            // Checked in a fixed order: contacts, coils, Jump/Return, then POU comments. A name
            // found in none of them gives an empty description.
            if (metadataContacts.Any(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)))
            {
                description = metadataContacts.Single(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)).Item4;
            }
            else if (metadataCoils.Any(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)))
            {
                description = metadataCoils.Single(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)).Item4;
            }
            else if (metadataOther.Any(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)))
            {
                description = metadataOther.Single(x => x.Item1.Equals(mappedNodeElement, StringComparison.CurrentCultureIgnoreCase)).Item4;
            }
            else if (PouList.ContainsKey(mappedNodeElement))
            {
                description = PouList[mappedNodeElement].Comment;
            }
            return description;
        }

        /// <summary>
        /// Find the pou with a pouName.
        /// </summary>
        /// <param name="pouName">Pou name.</param>
        /// <returns>The pou, or null if not found.</returns>
        public IAcfPou FindPou(string pouName)
        {
            // Needs Reset to have run, because PouList is null before then. The lookup ignores
            // case.
            if (!PouList.ContainsKey(pouName))
            {
                return null;
            }
            return PouList[pouName];
        }

        /// <summary>
        /// Is the functionName is one of these functions?
        /// </summary>
        /// <param name="functionName">Function name.</param>
        /// <returns>True if it is a known function name.</returns>
        public bool IsFunctionName(string functionName)
        {
            // Accepts either a display name or an internal name, because display names are
            // converted to keys before the four checks below.
            if (InstructionMapping.Values.Contains(functionName, StringComparer.CurrentCultureIgnoreCase))
            {
                functionName = InstructionMapping.First(x => x.Value.Equals(functionName, StringComparison.CurrentCultureIgnoreCase)).Key;
            }

            return PouList.ContainsKey(functionName)
                   || metadataContacts.Any(x => x.Item1.Equals(functionName, StringComparison.CurrentCultureIgnoreCase))
                   || metadataCoils.Any(x => x.Item1.Equals(functionName, StringComparison.CurrentCultureIgnoreCase))
                   || metadataOther.Any(x => x.Item1.Equals(functionName, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Does a pou have an instanceType? Is it a FB/FUN?
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <returns>True if the pou is instanciable.</returns>
        public bool IsPouInstanciable(IAcfPou pou)
        {
            // A null POU or a missing language container means not instanciable, without touching
            // the cache.
            if (pou == null || LdDocument.PouLanguageContainer == null)
            {
                return false;
            }

            bool getValue;
            var result = PouInstancesValueList.TryGetValue(pou, out getValue);

            // POUs that Reset did not see are computed on demand, and that result is not added to
            // the cache.
            return !result ? IsInstancePouInstruction(pou) : getValue;
        }

        private bool IsInstancePouInstruction(IAcfPou pou)
        {
            if (LdDocument.PouLanguageContainer == null)
            {
                return false;
            }
            // The POU that the container returns from GetService for IAcfPou is the target passed
            // to PouUtils. Only a true flag paired with a non-null instance type counts as
            // instanciable.
            var targetPou = (IAcfPou)LdDocument.PouLanguageContainer.GetService(typeof(IAcfPou));
            Tuple<bool, IAcfPouInstanceType> check = PouUtils.IsInstanciable(targetPou, pou);
            return check.Item1 && check.Item2 != null;
        }

        /// <summary>
        /// Does a pou have an instanceType? Is it a FB/FUN?
        /// </summary>
        /// <param name="pouName">The pou name.</param>
        /// <returns>True if the pou is instanciable.</returns>
        public bool IsPouInstanciable(string pouName)
        {
            // An unknown name gives false instead of an exception, because FindPou returns null.
            var pou = FindPou(pouName);
            return pou != null && this.IsPouInstanciable(pou);
        }

        /// <summary>
        /// Is it name of a pou with variable inputs, like AND instruction.
        /// </summary>
        /// <param name="pouName">Pou name.</param>
        /// <returns>True if the pou has variable inputs.</returns>
        public bool IsInputPouName(string pouName)
        {
            // Exact, case-sensitive match against the four names in inputPouNames, so "and" gives
            // false while "AND" gives true.
            return inputPouNames.Contains(pouName);
        }

        /// <summary>
        /// Gets the number of the input parameters.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="eneno">Is support eneno.</param>
        /// <returns>Number of input parameters.</returns>
        public int NumberofInputParameter(IAcfPou pou, bool eneno)
        {
            // Inputs flagged Deleted are never counted. When eneno is false, a Boolean first input
            // is not counted either.
            return GetInputParameter(pou, eneno).Count;
        }

        /// <summary>
        /// Gets the number of the output parameters.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="eneno">Is support eneno.</param>
        /// <returns>Number of output parameters.</returns>
        public int NumberofOutputParameter(IAcfPou pou, bool eneno)
        {
            return GetOutputParameter(pou, eneno).Count;
        }

        /// <summary>
        /// Gets the parameters.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="eneno">Is eneno check.</param>
        /// <returns>Parameters list.</returns>
        public List<string> GetParameters(string functionName, bool eneno)
        {
            var parameters = new List<string>();

            // A display name is turned back into its key first, so both spellings give the same
            // parameter list.
            functionName = GetMapingName(functionName);
            if (IsCoil(functionName) || IsContact(functionName) || IsJmpFunction(functionName))
            {
                // Contacts, coils and Jump take a single operand. Return, and any unknown name,
                // fall through to FindPou and usually get an empty list.
                parameters.Add("operand");
            }
            else
            {
                var pou = FindPou(functionName);
                if (pou != null)
                {
                    if (IsPouInstanciable(pou))
                    {
                        parameters.Add(InstanceName);
                    }

                    if (eneno)
                    {
                        // Here the EN/ENO label depends only on the caller's flag, not on whether
                        // the POU has Boolean first parameters. The private overload checks that.
                        parameters.Add("EN/ENO");
                    }

                    // For example, a non-instanciable POU with Boolean inputs X, Y and Boolean
                    // output Q gives [Y] when eneno is false, and ["EN/ENO", X, Y, Q] when eneno
                    // is true.
                    parameters.AddRange(GetParameters(pou, eneno));
                }
            }

            return parameters;
        }

        /// <summary>
        /// Get all parameters which is adapted by input fun name.
        /// </summary>
        /// <param name="functionName">Function name.</param>
        /// <returns>All parameter lists.</returns>
        public List<List<string>> GetParametersList(string functionName)
        {
            // Collects every parameter layout a call of this name may show: the plain list,
            // optionally prefixed by InputsCount, and EN/ENO variants. This gives one, two, three
            // or five lists.
            var p = new List<List<string>>();
            var parameters = GetParameters(functionName, false);
            p.Add(parameters);
            functionName = GetMapingName(functionName);
            var pou = FindPou(functionName);
            // This is true when the POU's first input or first output is Boolean, meaning EN/ENO
            // can be shown. A name with no POU gives false.
            var hasEneno = pou != null && !HasEnEnoProvidedReadonly(pou);
            var isInputPouName = IsInputPouName(functionName);
            if (isInputPouName)
            {
                // A copy, so inserting InputsCount does not change the plain list that was already
                // added.
                var parametersByInputsCount = new List<string>(parameters.ToArray());
                parametersByInputsCount.Insert(0, "InputsCount");
                p.Add(parametersByInputsCount);
            }

            if (hasEneno)
            {
                // The first variant shows the EN/ENO label but still hides the first Boolean input
                // and output. The second variant also lists them, because it is forced.
                var parametersByEneno = GetParameters(functionName, false, true);
                p.Add(parametersByEneno);
                parametersByEneno = GetParameters(functionName, true, true);
                p.Add(parametersByEneno);
            }

            // For example, an input-count POU such as AND with EN/ENO support yields five lists:
            // plain, InputsCount+plain, two EN/ENO variants, and those two with InputsCount in
            // front.
            if (isInputPouName && hasEneno)
            {
                var parametersByInputsCount = GetParameters(functionName, false, true);
                parametersByInputsCount.Insert(0, "InputsCount");
                p.Add(parametersByInputsCount);
                parametersByInputsCount = GetParameters(functionName, true, true);
                parametersByInputsCount.Insert(0, "InputsCount");
                p.Add(parametersByInputsCount);
            }

            return p;
        }

        /// <summary>
        /// Compares two parameter lists position by position with ordinal, case-sensitive equality.
        /// For example, [A, B] and [A, b] are not equal, and lists of different lengths are
        /// rejected before any element is read.
        /// </summary>
        public bool IsParametersEquial(List<string> parameters1, List<string> parameters2)
        {
            if (parameters1.Count != parameters2.Count)
            {
                return false;
            }

            // The index overload of Where pairs each element of the first list with the element at
            // the same position in the second.
            return !parameters1.Where((t, i) => !string.Equals(t, parameters2[i])).Any();
        }

        /// <summary>
        /// Gets the parameters by existed parameters.
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="existedParameters">The existed parameters.</param>
        /// <returns>Parameters list.</returns>
        public List<string> GetParameters(string functionName, List<string> existedParameters)
        {
            // A blank name or a missing list gives null instead of an empty list, so callers must
            // handle both results.
            if (string.IsNullOrWhiteSpace(functionName) || existedParameters == null)
            {
                return null;
            }

            var parameters = new List<string>();
            var parametersAppend = new List<string>();
            functionName = GetMapingName(functionName);
            var pou = FindPou(functionName);
            if (IsInputPouName(functionName))
            {
                var isInputsCount = false;
                uint inputsCount;
                // Only POUs named in inputPouNames read an inputs count. The extra names i3..iN
                // are prepared here and inserted before the outputs at the end.
                if (existedParameters.Count > 0 && uint.TryParse(GetInputsCount(existedParameters), out inputsCount))
                {
                    isInputsCount = true;
                    parametersAppend = AddParametersByInputsCount(inputsCount);
                }

                if (isInputsCount)
                {
                    // The InputsCount label is added only when the first existing parameter
                    // actually parsed as a count, so a plain "AND" call gets no such label.
                    parameters.Add("InputsCount");
                }
            }

            // Finds where the EN/ENO setting would sit in the existing parameters: after Instance
            // (if instanciable), and after a leading inputs count, which is checked for any POU
            // and not only input-count POUs.
            var parametersStartPos = IsPouInstanciable(pou) ? 1 : 0;
            var isEnoneFlag = false;

            if (existedParameters.Count > 0)
            {
                uint inputsCount;
                if (uint.TryParse(GetInputsCount(existedParameters), out inputsCount))
                {
                    parametersStartPos++;
                }

                if (existedParameters.Count > parametersStartPos)
                {
                    // For example, with existing ["IN:=4", "T_1", "ENENO:=True", ...] for an
                    // instanciable POU, the position is 2. That matches, so EN/ENO is shown and
                    // the first Boolean input and output are listed.
                    if (string.Equals(existedParameters[parametersStartPos],
                            EnenoTrue,
                            StringComparison.CurrentCultureIgnoreCase))
                    {
                        isEnoneFlag = true;
                        parameters.AddRange(GetParameters(functionName, true, true));
                    }
                    else if (string.Equals(existedParameters[parametersStartPos],
                                 EnenoFalse,
                                 StringComparison.CurrentCultureIgnoreCase))
                    {
                        parameters.AddRange(GetParameters(functionName, false, true));
                    }
                    else
                    {
                        // Any other text at that position, or too few existing parameters, means
                        // EN/ENO is neither shown nor forced.
                        parameters.AddRange(GetParameters(functionName, false, false));
                    }
                }
                else
                {
                    parameters.AddRange(GetParameters(functionName, false, false));
                }
            }
            else
            {
                parameters.AddRange(GetParameters(functionName, false, false));
            }

            if (parametersAppend.Count != 0)
            {
                // The extra inputs go just before the outputs. For example, [InputsCount, EN/ENO,
                // A, B, Q] with one output and count 4 becomes [InputsCount, EN/ENO, A, B, i3, i4,
                // Q].
                var insertPos = parameters.Count - NumberofOutputParameter(pou, isEnoneFlag);
                parameters.InsertRange(insertPos, parametersAppend);
            }

            return parameters;
        }

        private string GetInputsCount(List<string> existedParameters)
        {
            if (InuptsCount == null)
            {
                return string.Empty;
            }

            // Only the first existing parameter is read, so callers must pass a non-empty list.
            // Anything without the prefix gives an empty string, which then fails uint.TryParse.
            if (!existedParameters[0].StartsWith(InuptsCount, StringComparison.CurrentCultureIgnoreCase))
            {
                return string.Empty;
            }

            // Takes everything after the prefix, so "IN:=12" gives "12" and "IN:=" gives an empty
            // string.
            return existedParameters[0].Substring(InuptsCount.Length, existedParameters[0].Length - InuptsCount.Length);
        }

        private List<string> GetParameters(string functionName, bool forcedEneno, bool showEneno)
        {
            var parameters = new List<string>();

            functionName = GetMapingName(functionName);
            // Same shape as the public GetParameters(string, bool), but the EN/ENO label and the
            // listing of the first Boolean parameters are controlled separately.
            if (IsCoil(functionName) || IsContact(functionName) || IsJmpFunction(functionName))
            {
                parameters.Add("operand");
            }
            else
            {
                var pou = FindPou(functionName);
                if (pou != null)
                {
                    if (IsPouInstanciable(pou))
                    {
                        parameters.Add(InstanceName);
                    }

                    // EN/ENO is shown only when asked for and when the POU's first input or first
                    // output is Boolean.
                    if (!HasEnEnoProvidedReadonly(pou) && showEneno)
                    {
                        parameters.Add("EN/ENO");
                    }

                    // When forcedEneno is false, a Boolean first input and a Boolean first output
                    // are left out of the list.
                    parameters.AddRange(GetParameters(pou, forcedEneno));
                }
            }

            return parameters;
        }

        /// <summary>
        /// Get parameters
        /// </summary>
        /// <param name="functionName">Name of the function.</param>
        /// <param name="part">The expression of the call.</param>
        /// <returns>Parameters list.</returns>
        public List<string> GetParameters(string functionName, IAcfExpression part)
        {
            var parameters = new List<string>();
            functionName = GetMapingName(functionName);
            if (IsCoil(functionName) || IsContact(functionName) || IsJmpFunction(functionName))
            {
                parameters.Add("operand");
            }
            else
            {
                var pou = FindPou(functionName);
                if (pou != null)
                {
                    var pouCall = part as IAcfPouCall;
                    // Instanciability is checked directly against the document's POU here, instead
                    // of through the cache built by Reset.
                    Tuple<bool, IAcfPouInstanceType> check = PouUtils.IsInstanciable(LdDocument.AcfPou, pou);
                    bool hasEn;
                    bool hasEno;
                    // EN/ENO is reported only when the call itself has arguments named both EN and
                    // ENO. Declared variables are not consulted.
                    HasEnEnoProvidedByManufacturer(pouCall, out hasEn, out hasEno);

                    if (check.Item1 && check.Item2 != null)
                    {
                        parameters.Add(InstanceName);
                    }

                    if (hasEn && hasEno)
                    {
                        parameters.Add("EN/ENO");
                    }

                    // Without a call, the parameters are the declared inputs and then the outputs,
                    // EN and ENO included. With a call, they are the call's arguments minus EN,
                    // ENO and any argument flagged Deleted.
                    if (pouCall == null)
                    {
                        parameters.AddRange(pou.Variables.Where(x => x.Kind == AcfVariableKind.Input).Select(y => y.Name));
                        parameters.AddRange(pou.Variables.Where(x => x.Kind == AcfVariableKind.Output).Select(y => y.Name));
                    }
                    else
                    {
                        // EN and ENO are left out by comparing case-sensitively against the names
                        // of the called POU's EN and ENO, and arguments flagged Deleted are
                        // skipped.
                        parameters.AddRange(
                            pouCall.Arguments.Where(
                                x =>
                                    x.IsInput && x.Reference != pouCall.CalledPouEN.Name
                                    && (x.Status & AcfElementStatus.Deleted) == 0)
                                .Select(y => y.Reference));
                        parameters.AddRange(
                            pouCall.Arguments.Where(
                                x =>
                                    x.IsOutput && x.Reference != pouCall.CalledPouENO.Name
                                    && (x.Status & AcfElementStatus.Deleted) == 0).Select(y => y.Reference));
                    }
                }
            }

            return parameters;
        }

        private List<string> AddParametersByInputsCount(uint inputsCount)
        {
            var parameters = new List<string>();

            // Counts of two or fewer, or above 127, add nothing. The names start at i3, so a count
            // of 5 gives i3, i4, i5.
            if (inputsCount <= MinNumInput || inputsCount > MaxNumInput)
            {
                return parameters;
            }

            for (uint i = 3; i <= inputsCount; i++)
            {
                var lastOutput = InputParameterPrefix + i;
                parameters.Add(lastOutput);
            }

            return parameters;
        }

        /// <summary>
        /// Checks only the first declared input and the first declared output. It returns true when
        /// neither one is Boolean, so a POU with no inputs or outputs at all also gives true.
        /// </summary>
        public bool HasEnEnoProvidedReadonly(IAcfPou pou)
        {
            var firstInput = false;
            var firstOutput = false;
            var enInputVariable = pou.Variables.FirstOrDefault(arg => arg.Kind == AcfVariableKind.Input);
            if ((enInputVariable != null) && (enInputVariable.DataType.StandardDataType == AcfStandardDataType.Boolean))
            {
                firstInput = true;
            }
            var eNoOutputVariable = pou.Variables.FirstOrDefault(arg => arg.Kind == AcfVariableKind.Output);
            if ((eNoOutputVariable != null) && eNoOutputVariable.DataType.StandardDataType == AcfStandardDataType.Boolean)
            {
                firstOutput = true;
            }

            return !firstInput && !firstOutput;
        }

        public bool IsVaildArgument(IAcfPouCall pouCall, int argIndex)
        {
            // argIndex must be a valid index into the call's arguments. The EN and ENO names are
            // compared here ignoring case.
            if (pouCall.Arguments[argIndex].Reference.Equals(pouCall.CalledPouEN.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                // EN cannot be changed.
                return false;
            }

            if (pouCall.Arguments[argIndex].Reference.Equals(pouCall.CalledPouENO.Name, StringComparison.CurrentCultureIgnoreCase))
            {
                // ENO cannot be changed.
                return false;
            }

            // Arguments flagged Deleted are kept in the call but treated as removed.
            if ((pouCall.Arguments[argIndex].Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
            {
                // Removed argument cannot be changed.
                return false;
            }

            return true;
        }

        /// <summary>
        /// Gets the name of the new instance.
        /// </summary>
        /// <param name="funName">Name of the function.</param>
        /// <returns>New instance name.</returns>
        public string GetNewInstanceName(string funName)
        {
            if (string.IsNullOrWhiteSpace(funName))
            {
                return string.Empty;
            }

            // Counts up from 1 using the upper-cased name, for example "ton" gives TON_1, then
            // TON_2 when TON_1 is taken. The loop ends only when a free name is found.
            var index = 1;
            do
            {
                var instanceName = string.Format("{0}_{1}", funName.ToUpper(), index);
                if (this.IsVaildInstanceName(instanceName))
                {
                    if (this.CachedInstanceNames == null)
                    {
                        this.CachedInstanceNames = new List<string>();
                    }

                    // The returned name is remembered, so a second call before the variable is
                    // declared does not hand out the same name again.
                    this.CachedInstanceNames.Add(instanceName);
                    return instanceName;
                }

                index++;
            }
            while (true);
        }

        /// <summary>
        /// Determines whether [is vaild instance name] [the specified instance name].
        /// </summary>
        /// <param name="instanceName">Name of the instance.</param>
        /// <returns>True if the instance name is not in use.</returns>
        private bool IsVaildInstanceName(string instanceName)
        {
            if (string.IsNullOrWhiteSpace(instanceName))
            {
                return false;
            }

            // Names already handed out are compared with ordinal case-insensitive rules; local
            // variables and globals are compared with current-culture case-insensitive rules.
            if (this.CachedInstanceNames != null && this.CachedInstanceNames.Count > 0
                && this.CachedInstanceNames.Contains(instanceName, StringComparer.OrdinalIgnoreCase))
            {
                return false;
            }

            // When the document's POU has no variable collection, the name is accepted without
            // checking global variables.
            if (LdDocument.AcfPou.Variables == null)
            {
                return true;
            }

            if (LdDocument.AcfPou.Variables.Any(x => x.Name.Equals(instanceName, StringComparison.CurrentCultureIgnoreCase)))
            {
                return false;
            }
            else
            {
                return !this.IsExistsInGlobalVariable(instanceName);
            }
        }

        /// <summary>
        /// Determines whether variable name is exists in global variables.
        /// </summary>
        /// <param name="variableName">Name of the variable.</param>
        /// <returns>True if a global variable has this name.</returns>
        private bool IsExistsInGlobalVariable(string variableName)
        {
            // If the global variables are not returned as an ICollection of IAcfVariable, the name
            // is treated as not used globally.
            var varCollection = VariableUtility.GetGlobalVariables() as ICollection<IAcfVariable>;
            if (varCollection != null && varCollection.Any(x => x.Name.Equals(variableName, StringComparison.CurrentCultureIgnoreCase)))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Gets the input parameter.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="eneno">Is eneno check.</param>
        /// <returns>Input parameters.</returns>
        private List<string> GetInputParameter(IAcfPou pou, bool eneno)
        {
            var parameters = new List<string>();
            // Inputs keep their declaration order. The first input is dropped when eneno is false
            // and it is Boolean, so it does not appear as a normal parameter.
            var arguments = pou.Variables.Where(x => x.Kind == AcfVariableKind.Input).ToList();
            var count = arguments.Count;
            for (var i = 0; i < count; i++)
            {
                var variable = arguments[i];
                if (i == 0 && !eneno)
                {
                    if (variable.DataType.StandardDataType == AcfStandardDataType.Boolean)
                    {
                        continue;
                    }
                }

                // Variables flagged Deleted are always left out, whatever the eneno
                // setting.
                if ((variable.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
                {
                    continue;
                }

                parameters.Add(variable.Name);
            }

            return parameters;
        }

        /// <summary>
        /// Gets the output parameter.
        /// </summary>
        /// <param name="pou">The pou.</param>
        /// <param name="eneno">Is eneno check.</param>
        /// <returns>Output parameter.</returns>
        private List<string> GetOutputParameter(IAcfPou pou, bool eneno)
        {
            var parameters = new List<string>();
            // Mirrors GetInputParameter for outputs: a Boolean first output is dropped unless
            // eneno is true, and outputs flagged Deleted are always dropped.
            var arguments = pou.Variables.Where(x => x.Kind == AcfVariableKind.Output).ToList();
            var count = arguments.Count;
            for (var i = 0; i < count; i++)
            {
                var variable = arguments[i];
                if (i == 0 && !eneno)
                {
                    if (variable.DataType.StandardDataType == AcfStandardDataType.Boolean)
                    {
                        continue;
                    }
                }

                if ((variable.Status & AcfElementStatus.Deleted) == AcfElementStatus.Deleted)
                {
                    continue;
                }

                parameters.Add(variable.Name);
            }

            return parameters;
        }

        private List<string> GetParameters(IAcfPou pou, bool eneno)
        {
            var parameters = new List<string>();
            // Inputs come before outputs. GetParameters(string, List<string>) relies on this order
            // to insert extra inputs at Count minus the output count.
            parameters.AddRange(GetInputParameter(pou, eneno));
            parameters.AddRange(GetOutputParameter(pou, eneno));
            return parameters;
        }

        private void LoadInstructionMappings()
        {
            // Entries are copied from the theme manager's mapping. A key already present is kept,
            // so the first value seen for a key wins.
            var preferenceManager = new DisplayThemeManager();
            if (preferenceManager.InstructionBlockMapping == null)
            {
                return;
            }

            foreach (var v in preferenceManager.InstructionBlockMapping)
            {
                if (!InstructionMapping.ContainsKey(v.Key))
                {
                    InstructionMapping.Add(v.Key, v.Value);
                }
            }

            // These two fixed adjustments run on every load, after the theme entries: a "1 gain"
            // key is added if missing, and any "MOV" key is removed.
            if (!InstructionMapping.ContainsKey("1 gain"))
            {
                InstructionMapping.Add("1 gain", "MOV");
            }

            if (InstructionMapping.ContainsKey("MOV"))
            {
                InstructionMapping.Remove("MOV");
            }

        }

        public void ReloadInstructionMapping()
        {
            // Clearing first means keys removed from the theme no longer map after reloading.
            InstructionMapping.Clear();
            LoadInstructionMappings();
        }

        private void HasEnEnoProvidedByManufacturer(IAcfPouCall pouCall, out bool hasEn, out bool hasEno)
        {
            // Both flags start false, so a null call or a call without arguments reports no
            // EN/ENO.
            hasEn = false;
            hasEno = false;
            if (pouCall != null)
            {
                foreach (var t in pouCall.Arguments)
                {
                    if (t != null)
                    {
                        var argumentName = t.Reference;
                        // Argument names are compared with "EN" and "ENO" case-insensitively using
                        // the invariant culture. Null arguments are skipped.
                        if (string.Compare("EN", argumentName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        {
                            hasEn = true;
                        }
                        else if (string.Compare("ENO", argumentName, true, System.Globalization.CultureInfo.InvariantCulture) == 0)
                        {
                            hasEno = true;
                        }
                    }

                    // Stops scanning once both names have been found.
                    if (hasEn && hasEno)
                    {
                        break;
                    }
                }
            }
        }

        public string GetCorrectFunctionName(string functionName)
        {
            // A match on a display name returns the mapping's own spelling of it; otherwise a
            // match on an internal name returns the stored key. For example, "mov" returns "MOV"
            // when that is a stored display name.
            var item = InstructionMapping.FirstOrDefault(x => string.Equals(x.Value, functionName, StringComparison.CurrentCultureIgnoreCase));
            if (item.Key != null)
            {
                return item.Value;
            }

            item = InstructionMapping.FirstOrDefault(x => string.Equals(x.Key, functionName, StringComparison.CurrentCultureIgnoreCase));
            if (item.Key != null)
            {
                return item.Key;
            }

            // Names that are in neither side of the mapping come back exactly as they were passed
            // in.
            return functionName;
        }
    }
}
