namespace ZalveLia.MLConverter
{
    using ZalveLia.Acf.Control;
    using ZalveLia.DotNet.Util;
    using ZalveLia.Acf.Core.Rights;
    using ZalveLia.MLConverter;
    using ZalveLia.MLConverter.CAMCCW;
    using ZalveLia.MLConverter.Globalization;
    using ZalveLia.MLConverter.Mapping;
    using ZalveLia.MLConverter.MicroLogix1000Parser;
    using Microsoft.Build.Framework;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;
    using Parameter = ZalveLia.MLConverter.Mapping.Parameter;
    using ZalveLia.MLConverter.IO;

    /// <summary>
    /// A mapped instruction to a specific rule using the <see cref="Mapping.Mapping"/> singleton.
    /// </summary>
    [DebuggerDisplay("{Identifier}")]
    public class InstructionMapped
    {
        /// <summary>
        /// Enumeration for <see cref="IdentifierType"/>.
        /// </summary>
        public enum IdentifierType
        {
            /// <summary>
            /// Indirect address calculation case.
            /// </summary>
            IndirectAddressing = 0,
            /// <summary>
            /// Unsupported function case.
            /// </summary>
            UnsupportFiles,
            /// <summary>
            /// String data access.
            /// </summary>
            StringData,
        }

        /// <summary>
        /// Set only by PreConditionCheckForInitialization, so it stays null for the three light
        /// constructors; ApplyDataType reads its DefinedWords when a DEFINEDWORD conversion is
        /// needed.
        /// </summary>
        private ProjectMapped projectMapped;
        /// <summary>
        /// Holds the rule's report messages when Init finds some; otherwise the MessagesStorage
        /// property creates an empty store on first read.
        /// </summary>
        private IMessagesStorage pMessagesStorage;

        /// <summary>
        /// Filled by Init only on the function block path and then sorted; the Arguments property
        /// returns this same list, not a copy.
        /// </summary>
        private readonly List<ParameterMapped> arguments = new List<ParameterMapped>();

        /* miscellaneous */
        private string lastMessage = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionMapped"/> class.
        /// </summary>
        public InstructionMapped()
        {
            // Gives a blank mapping: opt code and instance name empty, no identifier, coordinates
            // included; DataConversion and projectMapped stay null and no reporting or lookup
            // happens.
            this.SlcInstructionName = string.Empty;
            this.CcwOptCode = string.Empty;
            this.TokCode = MicroLogixTokenType.Identifier;
            this.IncludeCoordinate = true;
            this.Identifier = null;

            this.InstanceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionMapped"/> class with a opt code with no associated identifier.
        /// </summary>
        /// <param name="ccwOptCode">Opt code with no associated identifier.</param>
        public InstructionMapped(string ccwOptCode)
        {
            // Same defaults as the parameterless constructor, except that the given opt code is
            // stored as is, with no rule lookup and no identifier.
            this.SlcInstructionName = string.Empty;
            this.CcwOptCode = ccwOptCode;
            this.TokCode = MicroLogixTokenType.Identifier;
            this.IncludeCoordinate = true;
            this.Identifier = null;

            this.InstanceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionMapped"/> class with a opt code with no associated identifier.
        /// </summary>
        /// <param name="ccwOptCode">Opt code with no associated identifier.</param>
        /// <param name="identifier">An identifier.</param>
        public InstructionMapped(string ccwOptCode, ParameterMapped identifier)
        {
            // Stores the opt code and the supplied identifier as given; no arguments are added, so
            // Arguments stays empty unless a caller fills it.
            this.SlcInstructionName = string.Empty;
            this.CcwOptCode = ccwOptCode;
            this.TokCode = MicroLogixTokenType.Identifier;
            this.IncludeCoordinate = true;
            this.Identifier = identifier;

            this.InstanceName = string.Empty;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionMapped"/> class.
        /// </summary>
        /// <param name="translatedProject">Translated output model of the overall project being converted.</param>
        /// <param name="ladderTranslated">Ladder translated.</param>
        /// <param name="instructionSlc">The input instruction to map from.</param>
        public InstructionMapped(ProjectMapped translatedProject, MappedLadder ladderTranslated, Instruction instructionSlc)
        {
            // Must run first: it throws before any singleton state is touched when the parameter
            // provider or the project is missing, and it stores the project for ApplyDataType.
            PreConditionCheckForInitialization(translatedProject);

            // The raw opt code text drives both the required-variable switch and the mapping
            // lookup below.
            string tokenValue = instructionSlc.TokOptCode.TokValue;

            /* Maintain in order of case use */
            this.AddRequiredGlobalVariables(tokenValue, Is1761Controlelr());

            // GetRule returns a pair of Rule and Condition; the condition can be null, in which
            // case Init takes the opt code from the rule name.
            Rule rule = null;
            Condition condition = null;
            this.DataConversion = Singleton<Mapping.Mapping>.Instance.GetConversionData(tokenValue);

            if (this.DataConversion != null)
            {
                var conditionFound = this.DataConversion.GetRule(instructionSlc);
                rule = conditionFound.Item1;
                condition = conditionFound.Item2;
            }

            // Covers both an unknown opt code and a known opt code whose rules match none of this
            // instruction's forms; either way an error is logged at the opt code's line and
            // column.
            if (this.DataConversion == null || rule == null)
            {
                string errorMessage = instructionSlc.TokOptCode.TokValue;
                string message = string.Format(ConversionReportResource.MissingIntructionMappingDefinitionPleaseContactAdmin, errorMessage);
                Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, instructionSlc.TokOptCode.Line, instructionSlc.TokOptCode.Column, 0, 0, message, null, ConversionReportResource.MissingIntructionMappingDefinitionPleaseContactAdmin));

                this.DataConversion = CreateDummyMapping(instructionSlc);
                var ruleArguments = this.DataConversion.GetRule(instructionSlc);
                rule = ruleArguments.Item1;
                condition = ruleArguments.Item2;
            }

            this.Init(translatedProject, ladderTranslated, instructionSlc, rule, condition);
        }

        /// <summary>
        /// Throws InvalidOperationException when the parameter provider has no Parameter, because
        /// every report call reads SlcSourceProjectFilePath from it. Throws ArgumentNullException
        /// for a null project. Otherwise it keeps the project for later defined-word checks.
        /// </summary>
        private void PreConditionCheckForInitialization(ProjectMapped translatedProject)
        {
            if (Singleton<ParameterProvider>.Instance.Parameter == null)
            {
                throw new System.InvalidOperationException("Singleton<ParameterProvider>.Instance.Parameter is null.");
            }

            if (translatedProject == null)
            {
                throw new System.ArgumentNullException("translatedProject");
            }

            this.projectMapped = translatedProject;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="InstructionMapped"/> class.
        /// </summary>
        /// <param name="translatedProject">Translated output model of the overall project being converted.</param>
        /// <param name="ladderTranslated">Ladder translated.</param>
        /// <param name="instructionSlc">The slc instruction to map from.</param>
        /// <param name="mappingDefinition">A mapping instruction rule.</param>
        /// <param name="additional">An additional configuration for the instruction.</param>
        public InstructionMapped(ProjectMapped translatedProject, MappedLadder ladderTranslated, Instruction instructionSlc, InstructionMappingMicroLogixCcwVersionInstruction mappingDefinition, Additional additional)
        {
            // Unlike the lookup constructor, this one takes the definition and the rule choice
            // from the caller and does no required-variable marking and no missing-mapping
            // fallback.
            PreConditionCheckForInitialization(translatedProject);

            Rule rule = null;
            // Matches rule names case-insensitively and then writes the rule's own spelling back
            // into additional.Rule, so the caller's object ends up with the exact name; the loop
            // stops at the first match.
            foreach (Rule ruleIterator in mappingDefinition.Rule)
            {
                // additional.Rule must name one of the definition's rules, because Init reads
                // members of rule without a null check.
                if (additional.Rule.Equals(ruleIterator.Name, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    rule = ruleIterator;
                    additional.Rule = rule.Name;
                    break;
                }
            }

            // The condition carries only Exchange. Because it is non-null, Init takes CcwOptCode
            // from condition.Name and AdditionalInstructionMapped from condition.Additionals
            // instead of from the rule.
            Condition condition = new Condition
            {
                Exchange = additional.Exchange,
            };

            this.Init(translatedProject, ladderTranslated, instructionSlc, rule, condition);
        }

        /// <summary>
        /// Initializes the instruction mapped.
        /// </summary>
        /// <param name="translatedProject">Translated output model of the overall project being converted.</param>
        /// <param name="ladderTranslated">Ladder translated.</param>
        /// <param name="instructionSlc">The slc instruction to map from.</param>
        /// <param name="rule">The rule to use for mapping.</param>
        /// <param name="condition">The condition to use for mapping.</param>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Cyclomatic Complexity on this is high, but makes it easier to understand this way.")]
        private void Init(ProjectMapped translatedProject, MappedLadder ladderTranslated, Instruction instructionSlc, Rule rule, Condition condition)
        {
            // SlcInstructionName must be set before VerifyParametersMatch and ApplyDataType run,
            // since both read it for the AWA/AWT adjustment and for report messages.
            this.SlcInstructionName = instructionSlc.TokOptCode.TokValue;

            this.TokCode = instructionSlc.TokOptCode.TokType;

            // Rule messages are kept only when the rule has some and does not ask to ignore them
            // for comparator and arithmetic operations; otherwise the lazily created empty store
            // is used.
            if (rule.HasMessagesToReport == true && rule.IgnoreMessageForComparatorsArithmetixOperations == false)
            {
                this.pMessagesStorage = new MessagesStorage(rule.MessagesToReport);
            }

            // The condition name, when a condition exists, overrides the rule name; this value
            // later becomes either the opt code or, on the function block path, Identifier.Name.
            string ccwOptCode;
            if (condition == null)
            {
                ccwOptCode = rule.Name;
            }
            else
            {
                ccwOptCode = condition.Name;
                this.AdditionalInstructionMapped = condition.Additionals;
            }

            this.CcwOptCode = ccwOptCode;

            this.InstanceName = string.Empty;

            // An empty value or any casing of "True" means true; every other value, such as
            // "false" or "no", turns coordinates off.
            if (string.IsNullOrEmpty(rule.IncludeCoordinate) || true.ToString().Equals(rule.IncludeCoordinate, System.StringComparison.InvariantCultureIgnoreCase))
            {
                this.IncludeCoordinate = true;
            }
            else
            {
                this.IncludeCoordinate = false;
            }

            // A rule whose PouType is "AddNew" (any casing) registers this ladder as an interrupt
            // in the project each time such an instruction is mapped.
            if ("AddNew".Equals(rule.PouType, System.StringComparison.InvariantCultureIgnoreCase))
            {
                translatedProject.InterruptsMapped.Add(new InterruptMapped(ladderTranslated));
            }

            // Only opt code and keyword tokens get an identifier and arguments; other token types
            // keep just the names and flags set above.
            if (TokCode == MicroLogixTokenType.OptCode || TokCode == MicroLogixTokenType.KeyWord)
            {
                // A rule with no Parameter array skips all argument handling, including
                // MarkUsageOfVariables.
                List<Parameter> mappingDefArgs = rule.Parameter == null ? null : rule.Parameter.ToList();

                if (mappingDefArgs != null)
                {
                    // Only reports mismatches; conversion continues with whatever arguments exist,
                    // and missing positions become empty identifiers further down.
                    this.VerifyParametersMatch(instructionSlc, mappingDefArgs);
                    
                    string identifierString = ccwOptCode;
                    // A JSR with exactly one argument uses the converted name of its target
                    // routine as the identifier, and it always takes the function block path even
                    // when the rule has a single parameter.
                    bool isJSR = "JSR".Equals(instructionSlc.TokOptCode.TokValue, System.StringComparison.InvariantCultureIgnoreCase) && instructionSlc.ArgList.Count == 1;
                    if (isJSR == true)
                    {
                        identifierString = Singleton<Mapping.Mapping>.Instance.ConvertPouName(instructionSlc.ArgList.First().TokValue);
                    }

                    // A single-parameter rule (not JSR) makes the instruction an identifier-only
                    // element: no Arguments, CcwOptCode unchanged, and the one source argument (if
                    // any) becomes Identifier.Identifier.
                    if (mappingDefArgs.Count == 1 && isJSR == false)
                    {
                        ParameterMapped dummy;
                        if (instructionSlc.ArgList != null && instructionSlc.ArgList.Any())
                        {
                            // The parameter Name doubles as a format convention here: {0} is the
                            // first argument's token text and {1} the ladder number. For example,
                            // "X{0}_{1}" with token "5" in ladder 3 gives "X5_3". An empty name
                            // means the variable itself is translated instead.
                            string conventionForIdentifier = mappingDefArgs.First().Name;
                            if (string.IsNullOrEmpty(conventionForIdentifier))
                            {
                                // Goes through GetIdentifierName, so indirect and unsupported-file
                                // names are rewritten and warned about, and UDF names are kept as
                                // written.
                                identifierString = this.GetIdentifierName(instructionSlc.ArgList.First().VariableStd);
                                dummy = new ParameterMapped
                                {
                                    Name = ccwOptCode,
                                    Identifier = identifierString,
                                    MicroLogixTokenValue = instructionSlc.ArgList.First().VariableStd.NameOrigine,
                                };
                                this.AddConversionReportMessagesIfAppliable(dummy, instructionSlc.ArgList.First().VariableStd);
                            }
                            else
                            {
                                identifierString = string.Format(conventionForIdentifier, instructionSlc.ArgList.First().TokValue, ladderTranslated.Number);
                                dummy = new ParameterMapped
                                {
                                    Name = ccwOptCode,
                                    Identifier = identifierString,
                                };
                            }
                        }
                        else
                        {
                            // An instruction without arguments still gets an identifier object,
                            // with an empty Identifier, so later code and AddLabel can rely on
                            // Identifier being set.
                            dummy = new ParameterMapped
                            {
                                Name = ccwOptCode,
                                Identifier = string.Empty,
                            };
                        }

                        this.Identifier = dummy;
                    }
                    else
                    {
                        // Every other shape becomes a function block call: the opt code is
                        // replaced by "FB" and the real block name moves into Identifier.Name,
                        // with identifierString as its Identifier.
                        this.CcwOptCode = "FB";

                        this.Identifier = new ParameterMapped
                        {
                            Name = ccwOptCode,
                            Identifier = identifierString,
                        };

                        // The sort puts the definition parameters in the comparer's order before
                        // they are read; the produced arguments are sorted again at the end.
                        mappingDefArgs.Sort(new XmlRulesParameterSortComparer());
                        foreach (Parameter mappingDefArgument in mappingDefArgs)
                        {
                            // Parameters without a Name produce no argument at all.
                            if (!string.IsNullOrEmpty(mappingDefArgument.Name))
                            {
                                // No MLOrder means the argument is fixed by the rule and not taken
                                // from the source instruction: its Value is used, or an empty
                                // identifier when Value is empty. A Name of "{FuncName}" is
                                // replaced by the block's identifier string.
                                if (string.IsNullOrEmpty(mappingDefArgument.MLOrder))
                                {
                                    ParameterMapped argument = new ParameterMapped
                                    {
                                        Name = mappingDefArgument.Name.Equals("{FuncName}", StringComparison.OrdinalIgnoreCase) ? identifierString : mappingDefArgument.Name,
                                        Identifier = (string.IsNullOrEmpty(mappingDefArgument.Value)) ? string.Empty : mappingDefArgument.Value,
                                        Direction = mappingDefArgument.EDirection,
                                        Order = mappingDefArgument.NOrder
                                    };

                                    this.Arguments.Add(argument);
                                }
                                else
                                {
                                    // A separate store per argument collects messages, such as the
                                    // negative hexadecimal note, that belong to this argument
                                    // only.
                                    MessagesStorage aMessagesStorage = new MessagesStorage();
                                    string identifier;
                                    string tokenString = string.Empty;
                                    MicroLogixTokenData tokenData = null;
                                    // NMlOrder is the zero-based position in the source argument
                                    // list. A position past the end, or a missing list, gives an
                                    // empty identifier and leaves tokenData null for the steps
                                    // after the switch.
                                    if (instructionSlc.ArgList == null || mappingDefArgument.NMlOrder >= instructionSlc.ArgList.Count)
                                    {
                                        identifier = string.Empty;
                                    }
                                    else
                                    {
                                        tokenData = instructionSlc.ArgList[mappingDefArgument.NMlOrder];
                                        // Captured before any rewriting of the token, so
                                        // MicroLogixTokenValue keeps the text exactly as parsed.
                                        tokenString = tokenData.TokValue;

                                        switch (tokenData.TokType)
                                        {
                                            case MicroLogixTokenType.Binary:
                                                // Each numeric literal is converted with the radix
                                                // of its token type. Bcd tokens use radix 10 like
                                                // decimal ones, while Real and String values pass
                                                // through unchanged.
                                                identifier = Literal.ConvertLiteral(tokenData.TokValue, 2);
                                                break;
                                            case MicroLogixTokenType.Octal:
                                                identifier = Literal.ConvertLiteral(tokenData.TokValue, 8);
                                                break;
                                            case MicroLogixTokenType.Real:
                                                identifier = tokenData.TokValue;
                                                break;
                                            case MicroLogixTokenType.String:
                                                identifier = tokenData.TokValue;
                                                break;
                                            case MicroLogixTokenType.Int32:
                                            case MicroLogixTokenType.Int16:
                                                identifier = Literal.ConvertLiteral(tokenData.TokValue, 10);
                                                break;
                                            case MicroLogixTokenType.Hexa:
                                                identifier = Literal.ConvertLiteral(tokenData.TokValue, 16);
                                                // The raw digits are also read as a 16-bit value to
                                                // spot values whose sign bit is set. For example,
                                                // "FFFF" reads as -1 and "7FFF" as 32767. Digits
                                                // that cannot be parsed, or that do not fit, leave
                                                // the value at 0, so no defined word is made.
                                                string rawStringValue = Literal.ConvertLiteralToRawStringValue(tokenData.TokValue, 16);
                                                int convertedIntValue = 0;
                                                try
                                                {
                                                    convertedIntValue = System.Convert.ToInt16(rawStringValue, 16);
                                                }
                                                catch (ArgumentException)
                                                {
                                                    /* Do nothing */
                                                }
                                                catch (FormatException)
                                                {
                                                    /* Do nothing */
                                                }
                                                catch (OverflowException)
                                                {
                                                    /* Do nothing */
                                                }

                                                // A negative reading makes the argument use a
                                                // project defined word, named by the negative-hex
                                                // convention, whose value is the signed decimal text
                                                // and whose comment is the converted literal. A
                                                // literal-translation message is recorded for this
                                                // argument.
                                                if (convertedIntValue < 0)
                                                {
                                                    string word = string.Format(Singleton<ElementNameMapping>.Instance.ConventionForNegativeHexaDecimalLiteralDefinedWord, rawStringValue);
                                                    string value = convertedIntValue.ToString(CultureInfo.InvariantCulture);
                                                    string comment = identifier;
                                                    identifier = Singleton<Mapping.Mapping>.Instance.AddDefinedWordInConvertedProject(word, value, comment).Word;

                                                    string msg = string.Format(ConversionReportResource.LiteralTranslation, tokenData.TokValue, identifier);

                                                    ResourceAndMessage message = new ResourceAndMessage(ConversionReportResource.LiteralTranslation, msg);
                                                    aMessagesStorage.Messages.Add(message);
                                                }

                                                break;
                                            case MicroLogixTokenType.Bcd:
                                                identifier = Literal.ConvertLiteral(tokenData.TokValue, 10);
                                                break;
                                            case MicroLogixTokenType.Variable:
                                                // Matching the special-string pattern strips leading
                                                // '#' from the token object itself, so later readers
                                                // of this token see the trimmed text. GetIdentifier
                                                // still receives the untrimmed tokenString captured
                                                // above.
                                                if (MicroLogixConverterRegularExpressions.VariableSpecialString.IsMatch(tokenData.TokValue))
                                                {
                                                    tokenData.TokValue = tokenData.TokValue.TrimStart(new char[] { '#' });
                                                    identifier = this.GetIdentifier(tokenString, tokenData.VariableStd);
                                                }
                                                else if (string.IsNullOrEmpty(mappingDefArgument.SplitFor) == false && this.IsSplitEnabled(tokenData.TokValue))
                                                {
                                                    // The SplitFor format receives the variable's parts
                                                    // as placeholders {0} to {10}, in the order listed
                                                    // here. {2} is the file type and {5} the word
                                                    // number, so a rule can rebuild any mix of parts.
                                                    MicroLogixVariable variable = new MicroLogixVariable(tokenData.TokValue);
                                                    var parts = variable.SplittedParts;
                                                    identifier = string.Format(mappingDefArgument.SplitFor, parts[VariableNamePart.None], parts[VariableNamePart.FileIndicator], parts[VariableNamePart.FileType], parts[VariableNamePart.FileNumber], parts[VariableNamePart.FileDelimiter], parts[VariableNamePart.WordNumber], parts[VariableNamePart.StructDelimiter], parts[VariableNamePart.StructMember], parts[VariableNamePart.BitDelimiter], parts[VariableNamePart.BitNumber], parts[VariableNamePart.SlotNumber]);

                                                    // When the variable needs a simple data type, uses
                                                    // indexed addressing and the format includes the
                                                    // file type placeholder, the result is marked with a
                                                    // leading '#'.
                                                    if (variable.NeedToConvertToSimpleDataType && variable.IsIndexedAddressing() && mappingDefArgument.SplitFor.Contains("{" + 2 + "}"))
                                                    {
                                                        identifier = "#" + identifier;
                                                    }
                                                }
                                                else
                                                {
                                                    identifier = this.GetIdentifier(tokenString, tokenData.VariableStd);
                                                }

                                                break;
                                            case MicroLogixTokenType.ParameterLiteral:
                                                // Parameter literals are translated per instruction
                                                // name by the Mapping singleton rather than by
                                                // radix.
                                                identifier = Singleton<Mapping.Mapping>.Instance.ConvertParameterLiteral(tokenData.TokValue, this.SlcInstructionName);
                                                break;
                                            default:
                                                // Any token type not listed above stops the
                                                // conversion with NotImplementedException.
                                                throw new System.NotImplementedException("Arguments of type " + tokenData.TokType + " is not implemented.");
                                        }
                                    }

                                    // Runs for every positional argument, including the empty
                                    // ones, and its result replaces the identifier before the
                                    // argument is built; it is given the rule parameter name and
                                    // the possibly null token.
                                    identifier = DataTypeMatch.IgnoreNotMatchedVariableForMappingRuleOfAny(mappingDefArgument.Name, tokenData, identifier);

                                    // Built with the per-argument store so that messages gathered
                                    // in the switch travel with the argument.
                                    var argument = new ParameterMapped(aMessagesStorage)
                                    {
                                        Name = mappingDefArgument.Name,
                                        Identifier = identifier,
                                        Direction = mappingDefArgument.EDirection,
                                        Order = mappingDefArgument.NOrder,
                                        MicroLogixTokenValue = tokenString,
                                    };

                                    // May return a copy with a quoted or defined-word identifier;
                                    // the returned object, not the original, is the one kept.
                                    argument = this.ApplyDataType(mappingDefArgument, argument);

                                    // A missing token passes null, which adds no status-variable
                                    // messages.
                                    this.AddConversionReportMessagesIfAppliable(argument, tokenData == null ? null : tokenData.VariableStd);

                                    this.Arguments.Add(argument);
                                }
                            }
                        }

                        // Must come before instance creation, because CreateLocalFBinstance and
                        // CreateorUseGlobalFBinstance build the initial values CSV from Arguments
                        // in their current order.
                        arguments.Sort(new ParameterMapped());

                        CreateFbInstanceAndSetInstanceName(translatedProject, ladderTranslated, rule, condition);
                    }

                    // Runs on both the identifier-only and the function block paths, marking every
                    // source argument variable as used.
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariables(instructionSlc.ArgList);
                }
            }
        }

        /// <summary>
        /// Splitting is refused for names carrying the indirect-address or unsupported-function
        /// prefixes, and for variables whose file type part is exactly "I" or "O". Anything else,
        /// including names that yield no parts, may be split.
        /// </summary>
        private bool IsSplitEnabled(string tokValue)
        {
            if (tokValue.StartsWith("IndAddr_") == true)
            {
                return false;
            }

            if (tokValue.StartsWith("UnsFunc_") == true)
            {
                return false;
            }

            MicroLogixVariable variable = new MicroLogixVariable(tokValue);
            if (variable.SplittedParts != null)
            {
                var parts = variable.SplittedParts;
                if (parts[VariableNamePart.FileType] == "I" || parts[VariableNamePart.FileType] == "O")
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Checks in a fixed order: indirect addressing, unsupported file, string data (each
        /// rewritten and warned about), then string length (returned untouched). Everything else
        /// gets the variable's target name.
        /// </summary>
        private string GetIdentifier(string tokenValue, MicroLogixVariable variableStd, bool notDisplayMessage = false)
        {
            if (MicroLogixConverterRegularExpressions.VariableIndirectAddressing.IsMatch(tokenValue))
            {
                return this.UpdateUnsupportedVariable(tokenValue, IdentifierType.IndirectAddressing, notDisplayMessage, variableStd);
            }
            else if (MicroLogixConverterRegularExpressions.VariableUnsupportFile.IsMatch(tokenValue))
            {
                return this.UpdateUnsupportedVariable(tokenValue, IdentifierType.UnsupportFiles, notDisplayMessage, variableStd);
            }
            else if (MicroLogixConverterRegularExpressions.VariableStringDataReg.IsMatch(tokenValue))
            {
                return this.UpdateUnsupportedVariable(tokenValue, IdentifierType.StringData, notDisplayMessage, variableStd);
            }
            else if (MicroLogixConverterRegularExpressions.VariableStringLenReg.IsMatch(tokenValue))
            {
                return tokenValue;
            }
            else
            {
                return variableStd.GetVariableNameAsCcw();
            }
        }

        /// <summary>
        /// Like GetIdentifier, but works on the variable's original name and does not check string
        /// patterns. UDF-style names are returned as written instead of being translated.
        /// </summary>
        private string GetIdentifierName(MicroLogixVariable variableStd, bool notDisplayMessage = false)
        {
            string variableName = variableStd.NameOrigine;

            if (MicroLogixConverterRegularExpressions.VariableIndirectAddressing.IsMatch(variableName))
            {
                variableName = this.UpdateUnsupportedVariable(variableName, IdentifierType.IndirectAddressing, notDisplayMessage, variableStd);
            }
            else if (MicroLogixConverterRegularExpressions.VariableUnsupportFile.IsMatch(variableName))
            {
                variableName = this.UpdateUnsupportedVariable(variableName, IdentifierType.UnsupportFiles, notDisplayMessage, variableStd);
            }
            else if (MicroLogixConverterRegularExpressions.VariableUdfNameReg.IsMatch(variableName))
            {
                variableName = variableStd.NameOrigine;
            }
            else
            {
                variableName = variableStd.GetVariableNameAsCcw();
            }

            return variableName;
        }

        /// <summary>
        /// Every bracket, dot, colon and slash becomes an underscore, runs of underscores are
        /// shortened, and trailing underscores are dropped. For example, "IA_N7:1/3" gives
        /// "IA_N7_1_3", and "A[B].C" passes through "A_B__C" to "A_B_C".
        /// </summary>
        private string RemoveInvalidChar(string input)
        {
            string output = input.Replace("[", "_").Replace("]", "_").Replace(".", "_").Replace(":", "_").Replace("/", "_").Replace("___", "_").Replace("__", "_").TrimEnd(new char[] { '_' });
            return output;
        }

        /// <summary>
        /// Returns the rewritten name and logs a warning that spans the original name's length at
        /// the variable's position, or at 0,0 when no variable is given.
        /// </summary>
        private string UpdateUnsupportedVariable(string identifierName, IdentifierType calcTypes, bool notDisplayMessage = false, MicroLogixVariable variableStd = null)
        {
            string message = string.Empty;
            string originalIdentifier = string.Empty;
            if (calcTypes == IdentifierType.IndirectAddressing)
            {
                // Remove Indirect addressing chars from name
                originalIdentifier = identifierName.Replace("IndAddr_", "");
                // For example, "IndAddr_N7:1" has an original part of "N7:1" and becomes
                // "IA_N7_1".
                identifierName = this.RemoveInvalidChar("IA_" + originalIdentifier);
                // Build warning message
                message = string.Format(ConversionReportResource.IndirectAddressConversionMsg, originalIdentifier, identifierName);
            }
            else if (calcTypes == IdentifierType.UnsupportFiles)
            {
                // Remove Unsupported Function chars from name
                originalIdentifier = identifierName.Replace("UnsFunc_", string.Empty);
                // The prefix is swapped for "UF_" before cleaning, so the reported original is the
                // name without its prefix.
                identifierName = identifierName.Replace("UnsFunc_", "UF_");
                identifierName = this.RemoveInvalidChar(identifierName);
                // Build warning message
                message = string.Format(ConversionReportResource.UnsupportedFunctionConversionMsg, originalIdentifier, identifierName);
            }
            else if (calcTypes == IdentifierType.StringData)
            {
                originalIdentifier = identifierName;
                identifierName = this.RemoveInvalidChar(identifierName);
                // Build warning message
                message = string.Format(ConversionReportResource.StringDataConversionMsg, originalIdentifier, identifierName);
            }

            // A warning is skipped when suppressed, or when it would repeat this instance's
            // previous message word for word. lastMessage is updated either way, so a suppressed
            // message also blocks an identical one right after.
            if (notDisplayMessage == false && this.lastMessage != message)
            {
                int line = variableStd == null ? 0 : variableStd.Line;
                int column = variableStd == null ? 0 : variableStd.Column;
                Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, line, column, line, column + originalIdentifier.Length, message, null, null));
            }

            this.lastMessage = message;
            return identifierName;
        }
        /// <summary>
        /// Runs before the mapping lookup and affects only the Mapping singleton: it marks status
        /// words as used and, for the high-speed counter opt codes, creates and marks globals. HSC,
        /// HSL, RAC and RES do this only on a 1761 controller, HSD and HSE always; unknown opt
        /// codes do nothing.
        /// </summary>
        private void AddRequiredGlobalVariables(string slcInstructionName, bool is1761Controller)
        {
            switch (slcInstructionName)
            {
                case "DDV":
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_13");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_14");
                    break;
                case "FFL":
                case "FFU":
                case "LFU":
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_24");
                    break;
                case "HSC":
                case "HSL":
                case "RAC":
                case "RES":
                    if (is1761Controller == true)
                    {
                        Singleton<Mapping.Mapping>.Instance.CreateGlobalVariable("Hsc0App", "HSCAPP");
                        Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("Hsc0App");
                        Singleton<Mapping.Mapping>.Instance.CreateGlobalVariable("Hsc0Sts", "HSCSTS");
                        Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("Hsc0Sts");
                    }

                    break;
                case "HSD":
                case "HSE":
                    Singleton<Mapping.Mapping>.Instance.CreateGlobalVariable("Hsc0App", "HSCAPP");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("Hsc0App");
                    break;
                case "STE":
                case "STD":
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_2");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_5");
                    break;
                case "STS":
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_2");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_5");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_30");
                    Singleton<Mapping.Mapping>.Instance.MarkUsageOfVariable("S_31");
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Create a FB instance and set the InstanceName field,
        /// based on the mapping rule and condition used for the conversion of the current instruction.
        /// </summary>
        /// <param name="translatedProject">Translated output model of the overall project being converted.</param>
        /// <param name="ladderTranslated">Ladder translated.</param>
        /// <param name="rule">The rule to use for mapping.</param>
        /// <param name="condition">The condition to use for mapping.</param>
        public void CreateFbInstanceAndSetInstanceName(ProjectMapped translatedProject, MappedLadder ladderTranslated, Rule rule, Condition condition)
        {
            FbInstanceType fbInstanceType = this.GetFbInstanceType(rule, condition);

            switch (fbInstanceType)
            {
                case FbInstanceType.Manual:
                    Variable instanceCreatedLocally = CreateLocalFBinstance(ladderTranslated, rule.InstanceName);
                    this.InstanceName = instanceCreatedLocally.Name;
                    break;
                case FbInstanceType.GlobalManual:
                    Variable instanceCreatedGlobally = CreateorUseGlobalFBinstance(translatedProject, rule.InstanceName);
                    this.InstanceName = instanceCreatedGlobally.Name;
                    break;
                case FbInstanceType.None:
                case FbInstanceType.Automatic:
                case FbInstanceType.Function:
                    break;
                default:
                    // A new enum member that is not listed here stops conversion.
                    throw new System.NotImplementedException("FbInstanceType" + fbInstanceType);
            }
        }

        /// <summary>
        /// A null rule gives None. A rule with no instance type becomes Manual when it is paired
        /// with a condition that is not a direct mapping.
        /// </summary>
        private FbInstanceType GetFbInstanceType(Rule rule, Condition condition)
        {
            FbInstanceType fbInstanceType = rule == null ? FbInstanceType.None : rule.FbInstanceType;

            if (fbInstanceType == FbInstanceType.None && condition != null && !condition.IsDirectMapping)
            {
                fbInstanceType = FbInstanceType.Manual;
            }

            return fbInstanceType;
        }

        /// <summary>
        /// Gets the identifier, which contains the translated identifier info that matches this instruction map.
        /// </summary>
        public ParameterMapped Identifier { get; private set; }

        /// <summary>
        /// Gets the name of the function block instance created for this instruction.
        /// </summary>
        public string InstanceName { get; private set; }

        /// <summary>
        /// Gets the parameters/arguments that will be passed to a function.
        /// </summary>
        public IList<ParameterMapped> Arguments
        {
            get
            {
                return this.arguments;
            }
        }

        /// <summary>
        /// Gets the opt code that will be used in the CCW function.
        /// </summary>
        public string CcwOptCode { get; private set; }

        /// <summary>
        /// Gets the opt code for slc.
        /// </summary>
        public string SlcInstructionName { get; private set; }

        /// <summary>
        /// Gets a value indicating whether the coordinate should be included in layout or not.
        /// Sample: CALL ccwInstructionCopy = new CALL("{UDM_TRUCK}"); gives the syntax below.
        /// "UDM_TRUCK".param(0);
        /// Notice the Coordinate is not included, if Coordinate is required in the syntax, otherwise it does not display correctly, it could look similar to the syntax below, but may have more parameters.
        /// "UDM_TRUCK".param(0, Coordinate("~typeof(param0)~",p=2,l=25));
        /// </summary>
        public bool IncludeCoordinate { get; private set; }

        /// <summary>
        /// Gets the conversion mapping rule definition and condition associated with the ruleslogic to use.
        /// </summary>
        public InstructionMappingMicroLogixCcwVersionInstruction DataConversion { get; private set; }

        /// <summary>
        /// Gets a structure for <see cref="Additional"/>.
        /// </summary>
        public Additional[] AdditionalInstructionMapped { get; private set; }

        /// <summary>
        /// Gets the messages storage associated with the conversion unit.
        /// </summary>
        public IMessagesStorage MessagesStorage
        {
            // Created on first read, so callers always get a store even when the rule had no
            // messages.
            get { return this.pMessagesStorage ?? (this.pMessagesStorage = new MessagesStorage()); }
        }

        private MicroLogixTokenType TokCode { get; set; }

        /// <summary>
        /// An empty rule instance name falls back to the block name. The new variable's type is
        /// Identifier.Name, and it is added to the ladder's variables.
        /// </summary>
        private Variable CreateLocalFBinstance(MappedLadder ladderTranslated, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = this.Identifier.Name;
            }

            // Always adds a numeric suffix, so the base name alone is never used.
            name = FindUniqueInstanceName(ladderTranslated, name);

            Variable variable = new Variable
            {
                Name = name,
                DataType = this.Identifier.Name,
                AccessRights = "ReadWrite",
                InitialValue = ParameterMapped.BuildCsvInitialValues(this.Arguments),
                Kind = AcfVariableKind.DeviceVar.ToString(),
            };

            ladderTranslated.Variables.Add(variable);

            return variable;
        }

        /// <summary>
        /// An empty name falls back to Identifier.Identifier, which is also the data type. The name
        /// always gets "_1", so every instruction using the same base name shares one global.
        /// </summary>
        private Variable CreateorUseGlobalFBinstance(ProjectMapped translatedProject, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                name = this.Identifier.Identifier;
            }

            string instanceName = string.Format("{0}_{1}", name, 1);

            Variable variable = new Variable
            {
                Name = instanceName,
                DataType = this.Identifier.Identifier,
                AccessRights = "ReadWrite",
                InitialValue = ParameterMapped.BuildCsvInitialValues(this.Arguments),
                Kind = AcfVariableKind.DeviceVar.ToString(),
            };

            // Adds the variable only when no project variable has that name in any casing. The
            // returned object is the newly built one either way, so only its Name is reliable as
            // the instance name.
            if (translatedProject.Variables.Any(delegate (Variable variableIterate)
            {
                return variableIterate.Name.Equals(instanceName, StringComparison.InvariantCultureIgnoreCase);
            }) == false)
            {
                translatedProject.Variables.Add(variable);
            }

            return variable;
        }

        /// <summary>
        /// Tries name_1, name_2 and so on against the ladder's variables, ignoring case. For
        /// example, with "TON_1" and "ton_2" present, "TON" gives "TON_3". The loop ends at the
        /// first free suffix.
        /// </summary>
        private static string FindUniqueInstanceName(MappedLadder ladderTranslated, string name)
        {
            int postfix = 1;
            bool running = false;
            string instanceName = name;
            while (running == false)
            {
                running = true;
                instanceName = string.Format("{0}_{1}", name, postfix);

                foreach (Variable variable in ladderTranslated.Variables)
                {
                    if (instanceName.Equals(variable.Name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        running = false;
                        ++postfix;
                        break;
                    }
                }
            }

            return instanceName;
        }

        /// <summary>
        /// Apply datatype convention.
        /// </summary>
        /// <param name="mappingDefArgument">The mapping definition associated with a slc instruction parameter.</param>
        /// <param name="parameterMapped">The instruction parameter identifier.</param>
        /// <returns>The instruction parameter associated with a datatype convention.</returns>
        private ParameterMapped ApplyDataType(Parameter mappingDefArgument, ParameterMapped parameterMapped)
        {
            ParameterMapped result = parameterMapped;
            string dataTypePrefix = mappingDefArgument.GetDataTypeConversion();

            if (!string.IsNullOrEmpty(dataTypePrefix))
            {
                ParameterMapped converted = new ParameterMapped(parameterMapped);

                switch (dataTypePrefix)
                {
                    case "STRING":
                        // Wraps the identifier in single quotes, for example "ABC" becomes
                        // "'ABC'", and records an informational message.
                        converted.Identifier = "'" + parameterMapped.Identifier + "'";
                        string message = string.Format(ConversionReportResource.VariableConvertedWithDataType, new object[] { parameterMapped.Identifier, this.SlcInstructionName, dataTypePrefix, converted.Identifier });
                        ResourceAndMessage resourceAndMessage = new ResourceAndMessage(ConversionReportResource.VariableConvertedWithDataType, message);

                        converted.MessagesStorage.Messages.Add(resourceAndMessage);
                        break;
                    case "DEFINEDWORD":
                        // Check if predefined defined word matches
                        bool isDefined = false;
                        // A choice is accepted only when the project has a defined word with that
                        // name whose equivalent equals the current identifier, both checks
                        // ignoring case. The inner loop stops at its first hit, but later choices
                        // are still checked.
                        IEnumerable<string> definedWordChoice = mappingDefArgument.GetDataTypeDefinedWordChoices();
                        if (definedWordChoice != null)
                        {
                            foreach (string choice in definedWordChoice)
                            {
                                if (this.projectMapped.DefinedWords != null)
                                {
                                    foreach (InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord word in this.projectMapped.DefinedWords)
                                    {
                                        if (word.Word.Equals(choice, StringComparison.InvariantCultureIgnoreCase) && word.Equivalent.Equals(parameterMapped.Identifier, StringComparison.InvariantCultureIgnoreCase))
                                        {
                                            converted.Identifier = word.Word;
                                            isDefined = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }

                        // With no match, the identifier is left as it was and a warning is added
                        // instead of a message.
                        if (!isDefined)
                        {
                            string error = string.Format(ConversionReportResource.VariableConvertedWithDataTypeError, new object[] { parameterMapped.Identifier, this.SlcInstructionName, dataTypePrefix, converted.Identifier });
                            ResourceAndMessage message2 = new ResourceAndMessage(ConversionReportResource.VariableConvertedWithDataTypeError, error);

                            converted.MessagesStorage.Warnings.Add(message2);
                        }

                        break;
                    default:
                        // Any other conversion name stops the conversion with
                        // InvalidEnumArgumentException.
                        throw new InvalidEnumArgumentException(string.Format("DataType '{0}' is not implemented.", mappingDefArgument.DataType));
                }
                
                result = converted;
            }

            return result;
        }

        /// <summary>
        /// Only non-indexed status variables get a note. S_24 is reported as a DINT user variable
        /// only when no bit is used. Other whole words become user variables, and bit accesses
        /// become a system variable when the synonym map knows the concatenated parts, or a user
        /// variable with bit access otherwise.
        /// </summary>
        private void AddConversionReportMessagesIfAppliable(ParameterMapped parameterMapped, MicroLogixVariable microLogixVariable)
        {
            if (microLogixVariable != null)
            {
                if (microLogixVariable.VariableType == MicroLogixVariableType.Status && !microLogixVariable.IsIndexedAddressing())
                {
                    if ("S_24".Equals(microLogixVariable.GetVariableNameForUsage(), StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (string.IsNullOrEmpty(microLogixVariable.SplittedParts[VariableNamePart.BitNumber]))
                        {
                            string message = string.Format(ConversionReportResource.VariableConvertedToUserVariableWithDatatypeChanged, microLogixVariable.NameOrigine, microLogixVariable.GetVariableNameAsCcw(), "DINT");
                            ResourceAndMessage resourceAndMessage = new ResourceAndMessage(ConversionReportResource.VariableConvertedToUserVariableWithDatatypeChanged, message);
                            parameterMapped.MessagesStorage.Warnings.Add(resourceAndMessage);
                        }
                    }
                    else
                    {
                        if (string.IsNullOrEmpty(microLogixVariable.SplittedParts[VariableNamePart.BitNumber]))
                        {
                            string message = string.Format(ConversionReportResource.VariableConvertedToUserVariable, microLogixVariable.NameOrigine, microLogixVariable.GetVariableNameAsCcw());
                            ResourceAndMessage resourceAndMessage = new ResourceAndMessage(ConversionReportResource.VariableConvertedToUserVariable, message);
                            parameterMapped.MessagesStorage.Warnings.Add(resourceAndMessage);
                        }
                        else
                        {
                            string systemVariable;
                            if (MicroLogixVariable.MapRsLogixVariableBoolToCcwSysVarSynonym.TryGetValue(microLogixVariable.ConcatParts(), out systemVariable))
                            {
                                string message = string.Format(ConversionReportResource.VariableConvertedToSystemVariable, microLogixVariable.NameOrigine, microLogixVariable.GetVariableNameAsCcw());
                                ResourceAndMessage resourceAndMessage = new ResourceAndMessage(ConversionReportResource.VariableConvertedToSystemVariable, message);
                                parameterMapped.MessagesStorage.Warnings.Add(resourceAndMessage);
                            }
                            else
                            {
                                string message = string.Format(ConversionReportResource.VariableConvertedToUserVariableWithBitAccess, microLogixVariable.NameOrigine, microLogixVariable.GetVariableNameAsCcw());
                                ResourceAndMessage resourceAndMessage = new ResourceAndMessage(ConversionReportResource.VariableConvertedToUserVariableWithBitAccess, message);
                                parameterMapped.MessagesStorage.Warnings.Add(resourceAndMessage);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The comparison is exact and case-sensitive, and any missing piece along the chain yields
        /// false.
        /// </summary>
        private static bool IsMsgOrLcdInstruction(Instruction instruction)
        {
            if (instruction == null)
            {
                return false;
            }

            if (instruction.TokOptCode == null)
            {
                return false;
            }

            if (instruction.TokOptCode.TokValue == null)
            {
                return false;
            }

            bool result = instruction.TokOptCode.TokValue == "MSG" || instruction.TokOptCode.TokValue == "LCD";
            return result;
        }

        /// <summary>
        /// Checks the bulletin inside the <see cref="Mapping.Mapping"/> singleton.
        /// </summary>
        /// <returns>True if it is a 1761, false otherwise.</returns>
        public static bool Is1761Controlelr()
        {
            // Any bulletin containing "1761" anywhere counts as a match.
            return Singleton<Mapping.Mapping>.Instance.Bulletin.Contains("1761");
        }

        /// <summary>
        /// Logs one warning listing the parameters that are dropped. MSG uses the first argument
        /// with its wrapper markers removed, while LCD needs exactly seven arguments, which fill
        /// the resource's placeholders, and logs nothing otherwise. Both use the MSG resource as
        /// the help keyword.
        /// </summary>
        private void LogWarningMessageForMsgLcd(Instruction instruction)
        {
            if (instruction == null) { return; }
            if (instruction.ArgList == null) { return; }
            if (instruction.TokOptCode == null) { return; }

            var first = instruction.ArgList.FirstOrDefault();
            if (first != null)
            {
                string listParamRemoveWarningMessage;

                if (instruction.TokOptCode.TokValue == "MSG")
                {
                    if (instruction.ArgList.Count <= 0) { return; }
                    string parameterWarningMessage = first.TokValue.Trim();
                    parameterWarningMessage = parameterWarningMessage.Replace("MsgPara@,", string.Empty);
                    parameterWarningMessage = parameterWarningMessage.Replace("," + "@ParaEnd".TrimStart(new char[] { }), string.Empty);

                    listParamRemoveWarningMessage = string.Format(ConversionReportResource.WarningForRemoveMsgParameters, parameterWarningMessage.TrimEnd(new char[] { }));
                }
                else
                {
                    var items = instruction.ArgList.Select(x => x.TokValue).ToArray();
                    if (items.Length != 7) { return; }

                    listParamRemoveWarningMessage = string.Format(ConversionReportResource.WarningForRemoveLcdParameters, items);
                }

                var singleton = Singleton<ParameterProvider>.Instance.Parameter;
                Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, singleton.SlcSourceProjectFilePath, instruction.TokOptCode.Line, instruction.TokOptCode.Column, 0, 0, listParamRemoveWarningMessage, null, ConversionReportResource.WarningForRemoveMsgParameters));
            }
        }

        /// <summary>
        /// Logs one error when the source argument count does not fit the definition, and never
        /// throws. MSG and LCD on controllers other than 1761 only get the removal warning, with no
        /// count check.
        /// </summary>
        private void VerifyParametersMatch(Instruction instruction, IEnumerable<Parameter> mappingDefinitionArguments)
        {
            if (instruction == null)
            {
                return;
            }

            if (IsMsgOrLcdInstruction(instruction) && !Is1761Controlelr())
            {
                this.LogWarningMessageForMsgLcd(instruction);
                return;
            }

            bool isMatch = true;

            int numberOfArgumentsOnInstruction = instruction.ArgList == null ? 0 : instruction.ArgList.Count;
            int numberOfArgumentsInDefinition = 0;

            // Natural sorting keeps "10" after "9"; parameters that share an MLOrder end up next
            // to each other, which both loops below rely on.
            Parameter[] orderedParameters = mappingDefinitionArguments.OrderBy(v => v.MLOrder, new NaturalSortComparer(true)).ToArray();

            int numberOfPossibleArguments = 0;
            Parameter previousMapping = null;
            // Counts the required positions: distinct MLOrder values not flagged optional ("True"
            // in any casing). A repeat of the previous parameter's order is counted once.
            foreach (Parameter incrementMaxAmountOfArg in orderedParameters)
            {
                if (!string.IsNullOrEmpty(incrementMaxAmountOfArg.MLOrder))
                {
                    if (!true.ToString().Equals(incrementMaxAmountOfArg.Optional, StringComparison.InvariantCultureIgnoreCase))
                    {
                        if (previousMapping == null || previousMapping.NMlOrder != incrementMaxAmountOfArg.NMlOrder)
                        {
                            ++numberOfPossibleArguments;
                        }
                    }
                }

                previousMapping = incrementMaxAmountOfArg;
            }

            int previousOrder = 0;
            previousMapping = null;
            // Counts all distinct positions and checks that they run 0, 1, 2 with no gap. For
            // example, orders 0 and 2 break the match at 2. Orders 0, 1, 1 and 2 with 2 optional
            // give 3 positions, 2 of them required.
            foreach (Parameter v in orderedParameters)
            {
                if (!string.IsNullOrEmpty(v.MLOrder))
                {
                    if (previousMapping == null || previousMapping.NMlOrder != v.NMlOrder)
                    {
                        if (v.NMlOrder != previousOrder)
                        {
                            isMatch = false;
                        }

                        ++previousOrder;
                        ++numberOfArgumentsInDefinition;
                    }
                }

                previousMapping = v;
            }

            if (isMatch)
            {
                // AWA and AWT instructions carry one more source argument than the definition
                // lists, so one is left out of the count.
                if (SlcInstructionName == "AWA" || SlcInstructionName == "AWT")
                {
                    --numberOfArgumentsOnInstruction;
                }

                if (numberOfArgumentsInDefinition != numberOfArgumentsOnInstruction)
                {
                    // A different count is still accepted when it lies between the required and
                    // total positions. With 2 required and 3 total, 2 or 3 arguments pass and 4
                    // fails.
                    isMatch = numberOfArgumentsOnInstruction >= numberOfPossibleArguments && !(numberOfArgumentsOnInstruction > numberOfArgumentsInDefinition);
                }
            }

            if (!isMatch)
            {
                string message = string.Format(ConversionReportResource.InvalidMappingInstruction, SlcInstructionName);
                var singleton = Singleton<ParameterProvider>.Instance.Parameter;
                Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, singleton.SlcSourceProjectFilePath, instruction.TokOptCode.Line, instruction.TokOptCode.Column, 0, 0, message, null, ConversionReportResource.InvalidMappingInstruction));
            }
        }

        /// <summary>
        /// Add a label to the identifier parameter of an instruction SOR.
        /// </summary>
        /// <param name="label">The label to be added.</param>
        public void AddLabel(string label)
        {
            // Only an identifier named "SOR" (any casing) may take a label, and the label replaces
            // its Identifier value.
            if (this.Identifier == null || !this.Identifier.Name.Equals("SOR", StringComparison.InvariantCultureIgnoreCase))
            {
                throw new System.InvalidOperationException("Label can only be added on a SOR instruction.");
            }

            this.Identifier.Identifier = label;
        }

        private static InstructionMappingMicroLogixCcwVersionInstruction CreateDummyMapping(Instruction instruction)
        {
            string name = instruction.TokOptCode.TokValue;
            Rule rule = new Rule
            {
                Name = name,
            };

            InstructionMappingMicroLogixCcwVersionInstruction instructionMappingMicroLogixCcw = new InstructionMappingMicroLogixCcwVersionInstruction()
            {
                MLName = name,
                Rule = new Rule[] { rule },
            };

            if (instruction.ArgList != null && instruction.ArgList.Any())
            {
                // The EN and ENO parameters have no MLOrder, so Init adds them as fixed arguments
                // with empty identifiers.
                List<Parameter> parameters = new List<Parameter>()
                {
                    new Parameter
                    {
                        MLName = string.Empty,
                        Name = "EN:EN",
                        Direction = AcfVariableKind.InVar.ToString(),
                        MLOrder = string.Empty,
                        Order = "0"
                    },
                    new Parameter
                    {
                        MLName = string.Empty,
                        Name = "ENO:ENO",
                        Direction = AcfVariableKind.OutVar.ToString(),
                        MLOrder = string.Empty,
                        Order = "0",
                    },
                };

                int maxRequiredMLOrder = 0;
                // Adds one input per source argument. With three arguments this gives i1:, i2: and
                // i3:, with MLOrder 0 to 2 and Order 1 to 3, so each source position maps to one
                // input in sequence.
                for (int jRequiredMLOrderArg = 1; jRequiredMLOrderArg < instruction.ArgList.Count + 1; jRequiredMLOrderArg++)
                {
                    string requiredArg = jRequiredMLOrderArg.ToString(CultureInfo.InvariantCulture);
                    string mlOrder = maxRequiredMLOrder.ToString(CultureInfo.InvariantCulture);

                    parameters.Add(
                        new Parameter
                        {
                            MLName = requiredArg,
                            Name = "i" + requiredArg + ":",
                            Direction = AcfVariableKind.InVar.ToString(),
                            MLOrder = mlOrder,
                            Order = requiredArg,
                        });

                    maxRequiredMLOrder++;
                }

                rule.Parameter = parameters.ToArray();
            }

            return instructionMappingMicroLogixCcw;
        }
    }
}
