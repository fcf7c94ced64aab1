using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using ZalveLia.MLConverter.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using ZalveLia.Acf.Control;
using ZalveLia.DotNet.Util;
using ZalveLia.Acf.Core.Rights;
using ZalveLia.MLConverter.CAMCCW;
using ZalveLia.MLConverter.Comments;
using ZalveLia.MLConverter.Globalization;
using ZalveLia.MLConverter.MicroLogix1000Parser;
using Microsoft.Build.Framework;

namespace ZalveLia.MLConverter.Mapping
{
	/// <summary>
	/// StringLenUsage reaches the maps through Singleton&lt;Mapping&gt;.Instance rather than this,
	/// so the globals it creates land in this instance's map only when this instance is that
	/// singleton.
	/// </summary>
	public class Mapping
	{
		/// <summary>
		/// Keyed by (MicroLogix instruction name, literal value as written in the source) and
		/// giving the CCW defined word to use instead. LoadCcwDefinedWordInstruction fills it and
		/// ConvertParameterLiteral reads it. Tuple keys compare item by item, so the sorted
		/// dictionary needs no custom comparer, and a duplicate pair in the mapping file makes Add
		/// throw.
		/// </summary>
		private readonly IDictionary<Tuple<String, String>, String> mapCcwDefinedWordsInstruction;
		/// <summary>
		/// Taken from Singleton&lt;ParameterProvider&gt; at the start of Execute; the methods that
		/// read it for comment-file paths and import options assume Execute has already set it.
		/// </summary>
		private IMlConverterParameter                               parameters;
		/// <summary>
		/// Non-null only while Execute runs; Execute sets it back to null before returning, on both
		/// the success and the invalid-input path. StringLenUsage, EndRungMappedForUdf,
		/// TranslateInterrupts, AddDefinedWordInConvertedProject and AddCommentEasToMapProgram read
		/// it, so they only work inside that window.
		/// </summary>
		private ProjectMapped                                       translatedProject;
		/// <summary>
		/// Interrupt definitions of the selected CCW-version mapping; LoadDataConversion sets them,
		/// and DetermineImplicitInterrupts and AddInterrupt read them.
		/// </summary>
		private MappingInterruptDefinitions                         interruptDefinitions;

		/// <summary>
		/// Version string of the instruction-mapping file, set when LoadDataConversion loads that
		/// file.
		/// </summary>
		public String MappingVersion
		{
			get; private set;
		}

		/// <summary>
		/// Version token from the source's program header; LoadDataConversion tests it against each
		/// processor entry's ProcessorType regex to pick the mapping.
		/// </summary>
		public String Bulletin
		{
			get; private set;
		}

		/// <summary>
		/// Zero-based positions in a data row's value list that AddTokens keeps for each structure
		/// type; positions not listed are dropped. A PID row keeps 0 and 2 but not 1, and skips 10,
		/// 18 and 19.
		/// </summary>
		private static readonly List<int> PidIndexs = new List<Int32>
		{
			0, 2, 3, 4, 5, 6, 7, 8, 9, 11, 12, 13, 14, 15, 16, 17, 20,
		};

		/// <summary>
		/// Timer, counter and control rows keep their first three values, positions 0 to 2.
		/// </summary>
		private static readonly List<int> TcrIndexs = new List<Int32>
		{
			0, 1, 2,
		};

		/// <summary>
		/// Message rows drop positions 0, 1 and 20 and keep 2 to 24 otherwise.
		/// </summary>
		private static readonly List<int> MsgIndexs = new List<Int32>
		{
			2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 21, 22, 23, 24,
		};

		/// <summary>
		/// PLS rows keep positions 0 to 3; TranslateDataSection skips PLS rows of five values
		/// before this list is used.
		/// </summary>
		private static readonly List<int> PlsIndexs = new List<Int32>
		{
			0, 1, 2, 3,
		};

		/// <summary>
		/// RI rows keep positions 0 to 17, eighteen values in all.
		/// </summary>
		private static readonly List<int> RiIndexs = new List<Int32>
		{
			0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17,
		};

		/// <summary>
		/// RIX rows keep positions 0 to 23, twenty-four values in all.
		/// </summary>
		private static readonly List<int> RixIndexs = new List<Int32>
		{
			0, 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12, 13, 14, 15, 16, 17, 18, 19, 20, 21, 22, 23,
		};

		/// <summary>
		/// Only the maps are created here; the parameters, mapping file and interrupt definitions
		/// are loaded later by Execute. Programs, variable initialisations and literals are ordered
		/// by NaturalSortComparer(true), and that ordering also decides the order in which
		/// TranslateProgramNames assigns unique names and AggregateComments walks the variables.
		/// </summary>
		public Mapping()
		{
			MapConversionData   = new SortedDictionary<String, InstructionMappingMicroLogixCcwVersionInstruction>();
			MapPrograms         = new SortedDictionary<String, MicroLogixProgram>(new NaturalSortComparer(true));
			MapVariableInitialisation       = new SortedDictionary<String, IVariableInitialisation>(new NaturalSortComparer(true));
			MapLiterals         = new SortedDictionary<String, String>(new NaturalSortComparer(true));
			mapCcwDefinedWordsInstruction = new SortedDictionary<System.Tuple<String, String>, String>();
		}

		/// <summary>
		/// Creates a global variable for each system variable synonym and records its RSLogix name.
		/// </summary>
		private void AddSynonymInMapVariableInitialisation()
		{
			// For each RSLogix boolean name that has a CCW system-variable synonym, makes sure a
			// global named after the synonym exists, with an empty data type if it has to be
			// created. It then records the RSLogix name on that entry, overwriting any name an
			// existing entry already had. It runs after TranslateDataSection, so entries built
			// from data sections are reused, and before AggregateComments, which skips entries
			// that have no RsLogixName.
			foreach (var variable in MicroLogixVariable.MapRsLogixVariableBoolToCcwSysVarSynonym)
			{
				CreateGlobalVariable(variable.Value, String.Empty);

				IVariableInitialisation variableInitialisation;
				MapVariableInitialisation.TryGetValue(variable.Value, out variableInitialisation);
				if (variableInitialisation != null)
				{
					variableInitialisation.RsLogixName = variable.Key;
				}
			}
		}

		/// <summary>
		/// Conversion data per MicroLogix instruction name for the selected CCW version. Keys use
		/// the default string ordering, so lookups must match the name's case.
		/// </summary>
		public IDictionary<String, InstructionMappingMicroLogixCcwVersionInstruction> MapConversionData
		{
			get; private set;
		}

		/// <summary>
		/// Program number mapped to its SLC and CCW program names; TranslateProgramNames fills it
		/// and TranslateInstructions, AddCommentEasToMapProgram and ConvertPouName(string) read it.
		/// </summary>
		private IDictionary<String, MicroLogixProgram> MapPrograms
		{
			get; set;
		}

		/// <summary>
		/// Variable entries keyed by their CCW name. They come from data sections, synonyms and
		/// CreateGlobalVariable, and are read by usage marking, comment loading and
		/// AggregateComments.
		/// </summary>
		public IDictionary<String, IVariableInitialisation> MapVariableInitialisation
		{
			get; private set;
		}

		/// <summary>
		/// Maps each CCW literal name to the first RSLogix value it was produced from.
		/// </summary>
		public IDictionary<String, String> MapLiterals
		{
			get; private set;
		}

		public InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord AddDefinedWordInConvertedProject(String word, String equivalent, String comment)
		{
			InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord definedWord = null;

			// The existing-word check compares the requested word case-insensitively. When it
			// matches, that entry is returned unchanged and the new equivalent and comment are
			// ignored; for example, asking for motor_on when MOTOR_ON exists returns MOTOR_ON.
			foreach (var item in translatedProject.DefinedWords.Where(item => String.Compare (item.Word, word, StringComparison.InvariantCultureIgnoreCase) == 0))
			{
				definedWord = item;
				break;
			}

			if (definedWord == null)
			{
				// Only new words pass through MakeAUniqueName, so the stored Word can differ from
				// the requested one when it collides with another symbol. This needs
				// translatedProject, so it must be called during Execute.
				var definedWordUnique = Singleton<ElementNameMapping>.Instance.MakeAUniqueName(word);
				definedWord = new InstructionMappingMicroLogixCCWVersionDefinedWordsDefinedWord { Word = definedWordUnique, Equivalent = equivalent, Comment = comment };

				translatedProject.DefinedWords.Add(definedWord);
			}

			return definedWord;
		}

		/// <summary>
		/// Runs the whole conversion. It returns true with projectMapped set only when the source
		/// passes StartProductionValidator; otherwise projectMapped stays null and nothing is
		/// translated. Step order follows data needs: program names before instructions,
		/// instructions before interrupts (usage counters and ladders), ladders before comments
		/// (ERP and EAS attach to them), and comments before aggregation. The maps are not emptied
		/// here, so a second run on the same instance needs Shutdown first, or the Add calls hit
		/// duplicate keys.
		/// </summary>
		public bool Execute(StartProduction startProduction, out ProjectMapped projectMapped)
		{
			projectMapped = null;
            this.parameters = Singleton<ParameterProvider>.Instance.Parameter;

			if (parameters == null)
			{
				throw new InvalidOperationException("Singleton<ParameterProvider>.Instance.Parameter is null.");
			}

			if (StartProductionValidator.IsValid(startProduction))
			{
            
				// These three report calls only log; they run before any translation and change no
				// state.
				AddToReportWarningAboutStatusVariable(startProduction);
				AddToReportProjectSummaryIsDropped();
				AddToReportLibraryDescriptionIsDropped(startProduction);

				translatedProject = new ProjectMapped();
				// Bulletin must be set before LoadDataConversion, which picks the processor
				// mapping from it.
				Bulletin = startProduction.Heading.ProgramHeader.Version.TokValue;

				InstructionMappingMicroLogixCCWVersion target = this.LoadDataConversion(this.Bulletin, parameters.CcwProductVersion);
				// Defined words listed in the mapping file seed the project's list, so
				// AddDefinedWordInConvertedProject finds them by name instead of creating new
				// entries.
				if (target != null && target.DefinedWords != null && target.DefinedWords.DefinedWord != null)
				{
					translatedProject.DefinedWords.AddRange(target.DefinedWords.DefinedWord);
				}

				// Data sections fill MapVariableInitialisation first; the synonym step,
				// program-name uniqueness and usage marking all look up the entries created here.
				this.TranslateDataSection(startProduction);
				AddSynonymInMapVariableInitialisation();

				this.TranslateProgramNames(startProduction, translatedProject);
				this.TranslateInstructions(startProduction, translatedProject);
                this.TranslateInterrupts(translatedProject.InterruptsMapped);
				this.SetFbInstanceInitialValues(translatedProject);
                this.LoadCommentFiles(this.parameters, translatedProject, startProduction);
				this.AggregateComments();

				projectMapped = translatedProject;
			}

			// Cleared on both paths, so methods that work on the current project cannot reach a
			// finished one after Execute returns.
			translatedProject = null;

			return projectMapped != null;
		}

         
		/// <summary>
		/// Merges the interrupts found by DetermineImplicitInterrupts into the set already on the
		/// project, skipping ones the set already contains, then builds one wrapper POU per
		/// interrupt. It must run after TranslateInstructions, because the decision reads
		/// NumberOfUsage and NumUsed counters and searches translatedProject.Ladders.
		/// </summary>
		private void TranslateInterrupts(ISet<InterruptMapped> interrupts)
		{
			foreach (var interrupt in DetermineImplicitInterrupts())
			{
				if (!interrupts.Contains(interrupt))
				{
					interrupts.Add(interrupt);
				}
			}

			// Each AddInterrupt call appends a new ladder to the project, which is why the loop
			// walks the interrupt set and not the ladder list.
			foreach (var interrupt in interrupts)
			{
				this.AddInterrupt(translatedProject, interrupt.Udfb);
			}
		}
         
		/// <summary>
		/// Returns the translated ladders to wrap as interrupts. A definition with no related
		/// MicroLogix elements always qualifies. One with related elements qualifies when any of
		/// them is in use, or when ImportAllUdfbIntoConvertedProject is set. Either way, every
		/// translated ladder whose number equals the definition's ladder number (ignoring case) is
		/// added, so nothing is added if that ladder was never translated.
		/// </summary>
		private IList<InterruptMapped> DetermineImplicitInterrupts()
		{
			var interruptToConvert = new List<InterruptMapped>();
			foreach (var interruptToTest in interruptDefinitions.Interrupts)
			{
				if (interruptToTest.MicroLogixRelateds == null || !interruptToTest.MicroLogixRelateds.Any())
				{
					// need to be converted as per requirement STR520
					foreach (var translatedLadder in translatedProject.Ladders)
					{
						if (interruptToTest.MicroLogixLadderNumber.Equals(translatedLadder.Number, StringComparison.InvariantCultureIgnoreCase))
						{
							interruptToConvert.Add(new InterruptMapped(translatedLadder));
						}
					}
				}
				else
				{
					// need to determine if this interrupt is used
					var usageFound = false;
					foreach (var microLogixRelated in interruptToTest.MicroLogixRelateds)
					{
						InstructionMappingMicroLogixCcwVersionInstruction conversionData;
						// TryGetConversionData is used instead of GetConversionData so this check
						// does not raise NumberOfUsage itself. A related instruction counts as
						// used once it has been looked up at least once.
						if (TryGetConversionData(microLogixRelated.Name, out conversionData))
						{
							if (conversionData.NumberOfUsage > 0)
							{
								usageFound = true;
							}
						}
						else
						{
							// A related name that is not a known instruction but parses as a
							// variable counts as used when its entry has NumUsed above zero. If it
							// was never used, it still counts when any of its initial values is
							// non-zero: an unused entry with values 0, 0, 5 counts because of the
							// 5.
							if (MicroLogixConverterRegularExpressions.Variable.IsMatch(microLogixRelated.Name))
							{
								var variable = new MicroLogixVariable(microLogixRelated.Name);
								IVariableInitialisation variableInitialisation;
								if (MapVariableInitialisation.TryGetValue(variable.GetVariableNameForUsage(), out variableInitialisation))
								{
									if (variableInitialisation.NumUsed > 0)
									{
										usageFound = true;
									}
									else
									{
										foreach (var value in variableInitialisation)
										{
											if (!MicroLogixTokenInitialData.IsValueZero(value))
											{
												usageFound = true;	
											}
										}
									}
								}
							}
						}
						// Stops at the first related element found in use.
						if (usageFound)
						{
							break;
						}
					}

					if (usageFound || parameters.ImportAllUdfbIntoConvertedProject)
					{
						foreach (var translatedLadder in translatedProject.Ladders)
						{
							if (interruptToTest.MicroLogixLadderNumber.Equals(translatedLadder.Number, StringComparison.InvariantCultureIgnoreCase))
							{
								interruptToConvert.Add(new InterruptMapped(translatedLadder));
							}
						}
					}
				}
			}
			return interruptToConvert;
		}

		/// <summary>
		/// Builds a one-rung POU that calls the interrupt ladder as a function block: SOR, a
		/// carrier instruction holding two manual-configuration warnings, an FB call with EN and
		/// ENO, then EOR. It needs the mapping to define an INT instruction whose rule gives the
		/// block name and the POU naming pattern. Without such a rule nothing is added and nothing
		/// is logged.
		/// </summary>
		private void AddInterrupt(ProjectMapped translatedProject, MappedLadder ladderTranslated)
		{
			Rule fbRule = null;
			Condition fbCondition = null;
			InstructionMappingMicroLogixCcwVersionInstruction conversionData;

			if (TryGetConversionData("INT", out conversionData))
			{
				var tupleRuleAndCondition = conversionData.GetRule(null);
				fbRule = tupleRuleAndCondition.Item1;
				fbCondition = tupleRuleAndCondition.Item2;
			}

			if (fbRule != null)
			{
				// The rule's PouName is the format string, with {0} the ladder number and {1} its
				// SLC POU name. Passing forInterrupt makes FormatPouName always use that format,
				// and ConvertPouName then makes the result unique.
				var newPouName = this.ConvertPouName(ladderTranslated.Number, ladderTranslated.OriginalSlcPouName, false, fbRule.PouName, true);

				// The new ladder's variable name and initial value come from the interrupt
				// definition for this ladder number; both are null when no definition exists.
				var interruptInfo = interruptDefinitions.GetInterruptInfo(ladderTranslated.Number);

				var interruptMapped = new MappedLadder(newPouName, interruptInfo == null ? null : interruptInfo.Name, interruptInfo == null ? null : interruptInfo.InitialValue);

				var rungMapped = new RungMapped();
				var instructionMapped = new InstructionMapped("SOR",
				                                              new ParameterMapped { Name = String.Empty, Identifier = String.Empty });
				rungMapped.InstructionsTranslated.Add(instructionMapped);

				// This instruction has no opcode; it exists only to carry the two warnings on the
				// rung.
				instructionMapped = new InstructionMapped();
				var message = String.Format(ConversionReportResource.InterruptNeedManualConfiguration, interruptMapped.PouName, ladderTranslated.PouName);
				var rim = new ResourceAndMessage(ConversionReportResource.InterruptNeedManualConfiguration, message);
				instructionMapped.MessagesStorage.Warnings.Add(rim);
				message = String.Format(ConversionReportResource.InterruptNeedRevision, ladderTranslated.PouName);
				rim = new ResourceAndMessage(ConversionReportResource.InterruptNeedManualConfiguration, message);
				instructionMapped.MessagesStorage.Warnings.Add(rim);
				rungMapped.InstructionsTranslated.Add(instructionMapped);

				instructionMapped = new InstructionMapped("FB",
				                                                    new ParameterMapped { Name = fbRule.Name, Identifier = ladderTranslated.PouName });
				// EN and ENO are the only arguments of the call, with Order 0 and 1.
				instructionMapped.Arguments.Add(new ParameterMapped() { Name = "EN:EN", Direction = AcfVariableKind.InputWithEnableOut, Order = 0, });
				instructionMapped.Arguments.Add(new ParameterMapped() { Name = "ENO:ENO", Direction = AcfVariableKind.OutputWithEnableOut, Order = 1, });
				instructionMapped.CreateFbInstanceAndSetInstanceName(translatedProject, ladderTranslated, fbRule, fbCondition);
				rungMapped.InstructionsTranslated.Add(instructionMapped);

				instructionMapped = new InstructionMapped("EOR");
				rungMapped.InstructionsTranslated.Add(instructionMapped);

				interruptMapped.RungsMapped.Add(rungMapped);
				translatedProject.Ladders.Add(interruptMapped);
			}
		}

		private void AddToReportLibraryDescriptionIsDropped(StartProduction startProduction)
		{
			// Logs one informational message, at the comment's line and column in the SLC source
			// file, only when the header carries a non-empty library comment.
			if (startProduction.Heading.ProgramHeader.CommentLibrary != null && !string.IsNullOrEmpty(startProduction.Heading.ProgramHeader.CommentLibrary.TokValue))
			{
				var messageToReport = string.Format(ConversionReportResource.DroppingLibraryDescription, startProduction.Heading.ProgramHeader.CommentLibrary.TokValue);
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.SlcSourceProjectFilePath, startProduction.Heading.ProgramHeader.CommentLibrary.Line, startProduction.Heading.ProgramHeader.CommentLibrary.Column, 0, 0, messageToReport, null, ConversionReportResource.DroppingLibraryDescription, MessageImportance.Normal));
			}
		}

		private void AddToReportWarningAboutStatusVariable(StartProduction startProduction)
		{

            // Warns once, with no file position, when any ladder argument addresses the status
            // file.
            if (this.IsStatusIsUsedOnce(startProduction))
            {
                Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, ConversionReportResource.StatusFileUsage, null, ConversionReportResource.StatusFileUsage));
            }
		}

		/// <summary>
		/// Returns true as soon as any variable argument in any ladder rung has file type S; the
		/// nested breaks stop every loop level on that first hit. Non-ladder bodies, null rung
		/// lists, null instruction lists and null argument lists are skipped. An argument that
		/// MicroLogixVariable rejects with ArgumentException is logged and treated as not matching.
		/// </summary>
		private bool IsStatusIsUsedOnce(StartProduction startProduction)
		{
		    bool isStatusIsUsedOnce = false;
			foreach (var bodyProd in startProduction.BodyProds)
			{
				if (bodyProd != null && bodyProd.BodyProdType == MicroLogixBodyProd.Ladder)
				{
					if (bodyProd.Ladder.Rungs != null)
					{
						foreach (var rung in bodyProd.Ladder.Rungs)
						{
							if (rung.Instructions != null)
							{
								foreach (var instruction in rung.Instructions)
								{
									if (instruction.ArgList != null)
									{
										foreach (var arg in instruction.ArgList)
										{
											if (arg.TokType == MicroLogixTokenType.Variable)
											{
											    try
											    {
                                                    var variable = new MicroLogixVariable(arg.TokValue, arg.Line, arg.Column);
                                                    if (variable.SplittedParts[VariableNamePart.FileType] == "S")
                                                    {
                                                        isStatusIsUsedOnce = true;
                                                        break;
                                                    }
											    }
											    catch (ArgumentException ex)
											    {
                                                    Log.GetLogger().Error(String.Format("Cannot create a MicroLogixVariable with: '{0}'", arg.TokValue), ex);
											    }
											}
										}
									}

									if (isStatusIsUsedOnce)
									{
										break;
									}
								}
							}

							if (isStatusIsUsedOnce)
							{
								break;
							}
						}
					}
				}

				if (isStatusIsUsedOnce)
				{
					break;
				}
			}

		    return isStatusIsUsedOnce;
		}

		private void AddToReportProjectSummaryIsDropped()
		{
			// Always logs that the project summary is not converted; nothing from the summary is
			// read.
			Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(String.Format(ConversionReportResource.ProjectSummaryCannotBeConverted), null, ConversionReportResource.ProjectSummaryCannotBeConverted, MessageImportance.Normal));
		}

		private void AggregateComments()
		{
		    // Builds CommentsAggregated for every variable entry that has an RsLogixName. Entries
		    // created without one, such as the string-length globals from StringLenUsage, are
		    // skipped. Arrays get one aggregated comment per element; scalars, and status or I/O
		    // entries even when they have a Dimension, get a single one. This must run after the
		    // comment files are loaded, since it only reads CommentsEas and CommentsEic.
		    foreach (KeyValuePair<String, IVariableInitialisation> variableInitTuple in MapVariableInitialisation)
		    {
                IVariableInitialisation varValue = variableInitTuple.Value;

		        if (!String.IsNullOrEmpty(varValue.RsLogixName))
		        {
		            var vCompareInit = varValue.RsLogixName;
		            
                    // This is an array
		            if (varValue.Dimension != null && !varValue.RsLogixName.Contains("S:") && !varValue.RsLogixName.Contains("I:") && !varValue.RsLogixName.Contains("O:"))
		            {
		                // Elements run from 0 to Upper inclusive and each adds one builder, so
		                // list position i holds element i. For example, RsLogixName N7 with Upper
		                // 3 gives the keys N7:0 to N7:3 and four entries. Lower is not consulted
		                // here.
		                for (int i = 0; i <= varValue.Dimension.Upper; i++)
		                {
		                    var aggregatedComments = new StringBuilder();
		                    var key = new MicroLogixVariable(vCompareInit + ":" + i);
		                    var vCompare = key.GetVariableNameAsCcw();

		                    AggregateComments(varValue, vCompare, key, aggregatedComments, variableInitTuple);
		                }

		                // Now parse comments aggregated in order to drop variable comments to long and which cause overflow in variable initialisation file.
		                var lengthCommentAggregated = varValue.CommentsAggregated.Count - 1; //separator between comments
		                var length64K = lengthCommentAggregated;
		                var isDropCommentAggregatedFound = false;

		                for (int i = 0; i < varValue.CommentsAggregated.Count; i++)
		                {
		                    var commentAggregated = varValue.CommentsAggregated[i];
		                    var lengthCommentAggregatedCurrent = commentAggregated.Length;
		                    // Example with three comments of 30000, 30000 and 10000 characters:
		                    // the total starts at 2, becomes 30002 and then 60002. The third
		                    // comment would pass 64000, so it is cut to 64000 - 60002 - 2 = 3996
		                    // characters and the cut-off part is reported. Any later comment that
		                    // also fails this test is replaced by an empty builder.
		                    if (length64K + lengthCommentAggregatedCurrent < 64000)
		                    {
		                        //Ok calculate just the length
		                        length64K += lengthCommentAggregatedCurrent;
		                    }
		                    else
		                    {
		                        if (isDropCommentAggregatedFound)
		                        {
		                            //Drop this comment
		                            varValue.CommentsAggregated[i] = new StringBuilder();
		                        }
		                        else
		                        {
		                            // Partial add and notify
		                            isDropCommentAggregatedFound = true;

		                            // Take partially the comment
		                            var lengthMaxItem = 64000 - length64K - lengthCommentAggregated;
		                            // The dropped tail is escaped with the variable's first EAS
		                            // comment, when there is one, only for the report message; the
		                            // stored text is shortened separately by Remove.
		                            var strDrop = commentAggregated.ToString().Substring(lengthMaxItem, lengthCommentAggregatedCurrent - lengthMaxItem);
		                            var firstCharDrop = strDrop.FirstOrDefault();

		                            var tupleLocalEasComment = varValue.CommentsEas.FirstOrDefault();
		                            if (tupleLocalEasComment.Value != null)
		                            {
		                                strDrop = tupleLocalEasComment.Value.SingleQuoting(strDrop, false);
		                                strDrop = tupleLocalEasComment.Value.EscapingSpecialCharacterIec61131String(strDrop, false);
		                            }

		                            commentAggregated.Remove(lengthMaxItem, lengthCommentAggregatedCurrent - lengthMaxItem);

		                            // If the cut leaves a trailing '$' and the dropped part began
		                            // with '$' or a quote, that '$' is removed as well, so the
		                            // kept text does not end on half of an IEC 61131-3 escape
		                            // pair.
		                            if (commentAggregated[commentAggregated.Length - 1] == '$')
		                            {
		                                if (firstCharDrop == '$' || firstCharDrop == '\'')
		                                {
		                                    commentAggregated.Remove(commentAggregated.Length - 1, 1);
		                                }
		                            }
		                            var messageToReport = string.Format(ConversionReportResource.ConcatenationOfCommentsTooBig, variableInitTuple.Key, 64000, strDrop);
		                            Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(messageToReport, null, ConversionReportResource.ConcatenationOfCommentsTooBig, MessageImportance.Normal));
		                        }
		                    }
		                }
		            }
		            else
		                // scalar
		            {
		                var aggregatedComments = new StringBuilder();
		                var vKey = new MicroLogixVariable(vCompareInit);
		                var vCompare = vKey.GetVariableNameAsCcw();

		                AggregateComments(varValue, vCompare, vKey, aggregatedComments, variableInitTuple);
		            }
		        }
		    }
		}

		/// <param name="vCompare">compare variable without dimension.</param>
		private void AggregateComments(IVariableInitialisation varValue, String vCompare, MicroLogixVariable vKey, StringBuilder aggregat, KeyValuePair<String, IVariableInitialisation> variableInitTuple)
		{
			// Appends every EAS comment whose key text starts with vCompare, capped at 252
			// characters through AggregateTextForComment, then EIC comments the same way. The
			// finished builder, quoted when it is non-empty, is appended to CommentsAggregated. So
			// each call adds exactly one entry, even when no comment matched.
			if (varValue.CommentsEas.Count != 0)
			{
				foreach (var tuple in varValue.CommentsEas.ToList().FindAll(tuple => tuple.Key.ToString().StartsWith(vCompare)))
				{
					this.AggregateTextForComment(vKey, ref aggregat, tuple.Value, 252, parameters.EasSourceProjectAddressDescriptionsFilePath);
				}
			}

		    if (varValue.CommentsEic.Count != 0)
		    {
		        foreach (var tuple in varValue.CommentsEic.ToList().FindAll(tuple => tuple.Key.ToString().StartsWith(vCompare)))
                {
		            foreach (var eic in tuple.Value)
		            {
                        // An EIC comment is added only while nothing has been aggregated yet, or
                        // when OptionConcatenate is set; otherwise it is dropped and reported at
                        // its position in the EIC file. Without concatenation, a non-empty EAS
                        // description therefore wins over every EIC comment for that key.
                        if (aggregat.Length == 0 || Singleton<ParameterProvider>.Instance.Parameter.OptionConcatenate)
                        {
                            this.AggregateTextForComment(vKey, ref aggregat, eic, 252, parameters.EicSourceProjectInstructionCommentsFilePath);
                        }
                        else
                        {
                            var instructionDescription = eic.GetDescriptionToDisplayInConversionReport();
                            var messageToReport = string.Format(ConversionReportResource.InstructionDescriptionDropped, vKey, instructionDescription);
                            Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, parameters.EicSourceProjectInstructionCommentsFilePath, tuple.Key.Line, tuple.Key.Column, 0, 0, messageToReport, null, ConversionReportResource.InstructionDescriptionDropped, MessageImportance.Normal));
		                }
		            }
		        }
		    }

            // Quoting the whole comment for IEC 61131-3.
            // The comment will be quoted for ST and IL.
            var tupleTmp = varValue.CommentsEas.FirstOrDefault();
            // Quoting uses the first EAS comment or, if there is none, the first comment of the
            // first EIC list. With neither, or with nothing aggregated, the text is stored
            // unquoted.
            var comment = tupleTmp.Value as CommentBasic;
            if (comment == null)
            {
                var tupleFirstEic = varValue.CommentsEic.FirstOrDefault();
                if (tupleFirstEic.Value != null)
                {
                    comment = tupleFirstEic.Value.FirstOrDefault();
                }
            }
            
            if (comment != null && aggregat.Length > 0)
            {
                // The quoted result replaces aggregat, so the quoted builder is the one stored
                // below.
                aggregat = comment.SingleQuoting(aggregat, true);
            }
			variableInitTuple.Value.CommentsAggregated.Add(aggregat);
		}

		private void TranslateInstructions(StartProduction startProduction, ProjectMapped translatedProject)
		{
			// Translates each ladder body, in source order, into a MappedLadder and adds it to the
			// project. Each ladder's program must already be in MapPrograms: TranslateProgramNames
			// adds every ladder number, and the indexer would throw otherwise.
			foreach (var bodyProd in startProduction.BodyProds)
			{
				if (bodyProd.BodyProdType == MicroLogixBodyProd.Ladder)
				{
					var slcLadderNumber = bodyProd.Ladder.Number.TokValue;
					var program = MapPrograms[slcLadderNumber];
					var slcPRogramName = program.SlcProgramName;
					var ccwProgramName = program.CcwProgramName;
					var ladderTranslated = new MappedLadder(slcLadderNumber, bodyProd.Ladder.Debug, slcPRogramName, ccwProgramName);

					var slcLadderRungs = bodyProd.Ladder.Rungs;
				    if (slcLadderRungs != null)
				    {
                        foreach (var slcRung in slcLadderRungs)
                        {
                            // The rung number is the second token of the rung identifier; ERP rung
                            // comments later find rungs by this exact text.
                            var rungTranslated = new RungMapped { Number = slcRung.RungIdentifier[1].TokValue };
                            InstructionMapped instructionMappedSOR = null;
                            // HasMsgIns is reset on the source rung and set again below only when
                            // a commented rung contains a single-argument MSG.
                            slcRung.HasMsgIns = false;

                            foreach (var ccwInstruction in slcRung.Instructions)
                            {
                                // Building the mapped instruction may yield additional
                                // instructions. Each is created from the same source instruction
                                // and conversion data and goes into the rung ahead of the main
                                // instruction.
                                InstructionMapped ccwInstructionMapped = new InstructionMapped(translatedProject, ladderTranslated, ccwInstruction);

                                if (ccwInstructionMapped.AdditionalInstructionMapped != null)
                                {
                                    //creating an Instruction mapped for each additional instruction
                                    foreach (var additionInstructionXmlElement in ccwInstructionMapped.AdditionalInstructionMapped)
                                    {
                                        InstructionMapped additionInstructionMapped = new InstructionMapped(translatedProject, ladderTranslated, ccwInstruction, ccwInstructionMapped.DataConversion, additionInstructionXmlElement);
                                        rungTranslated.InstructionsTranslated.Add(additionInstructionMapped);
                                    }
                                }

                                // String-length arguments are rewritten here, and the MLEN
                                // instructions they need are added to the rung before the
                                // instruction itself.
                                StringLenUsage(ref ccwInstructionMapped, ref rungTranslated, ladderTranslated);

                                rungTranslated.InstructionsTranslated.Add(ccwInstructionMapped);

                                // A SOR is remembered until the next single-argument LBL, which
                                // becomes its label, and then it is forgotten. So one SOR gets at
                                // most one label, a later SOR replaces an earlier unlabelled one,
                                // and an LBL with no pending SOR adds no label.
                                if ("SOR".Equals(ccwInstruction.TokOptCode.TokValue, StringComparison.InvariantCultureIgnoreCase))
                                {
                                    instructionMappedSOR = ccwInstructionMapped;
                                }
                                else if ("LBL".Equals(ccwInstruction.TokOptCode.TokValue, StringComparison.InvariantCultureIgnoreCase) && ccwInstruction.ArgList.Count == 1)
                                {
                                    if (instructionMappedSOR != null)
                                    {
                                        String label = ccwInstruction.ArgList.First().TokValue;
                                        // When the LBL rule's first parameter has a name, that
                                        // name is used as a format string with {0} the label and
                                        // {1} the ladder number. For example, format L{1}_{0} with
                                        // label 5 on ladder 3 gives L3_5.
                                        if (ccwInstructionMapped.DataConversion != null && ccwInstructionMapped.DataConversion.Rule.First().Parameter != null && ccwInstructionMapped.DataConversion.Rule.First().Parameter.Length > 0 && !String.IsNullOrEmpty(ccwInstructionMapped.DataConversion.Rule.First().Parameter.First().Name))
                                        {
                                            label = String.Format(ccwInstructionMapped.DataConversion.Rule.First().Parameter.First().Name, label, slcLadderNumber);
                                        }

                                        instructionMappedSOR.AddLabel(label);
                                        instructionMappedSOR = null;
                                    }
                                }

                                // STR 211 for JMP, JSR and Message
                                if (slcRung.Comment != null && slcRung.Comment.RungOutput != null && slcRung.Comment.RungOutput.TokType == MicroLogixTokenType.KeyWordOutput && ccwInstruction.TokOptCode.TokType == MicroLogixTokenType.OptCode)
                                {
                                    if (ccwInstruction.TokOptCode.TokValue == "JMP" && ccwInstruction.ArgList.Count == 1)
                                    {
                                        var argument = ccwInstruction.ArgList[0];
                                        rungTranslated.OutputVariable = MicroLogixVariable.CreateJmpVariable(slcLadderNumber, argument.TokValue);
                                    }
                                    else if (ccwInstruction.TokOptCode.TokValue == "JSR" && ccwInstruction.ArgList.Count == 1)
                                    {
                                        var argument = ccwInstruction.ArgList[0];
                                        rungTranslated.OutputVariable = MicroLogixVariable.CreateJsrVariable(argument.TokValue);
                                    }
                                    else if (ccwInstruction.TokOptCode.TokValue == "MSG" && ccwInstruction.ArgList.Count == 1)
                                    {
                                        // The output of this rung is a message. We cannot use the rung comment as is.
                                        // For example for rung 7 lad 3
                                        //   MSG  msgRW0[200]  Echange analog in   1747-SN S:1
                                        // The RSLinx definition is read N100:200
                                        // which can be seen as a side-effect.
                                        // On the other hand of the spectrum, the variable I:1.fault is very clear as an output of the rung.
                                        slcRung.HasMsgIns = true;
                                    }
                                    else
                                    {
                                        //Message / output is the last variable
                                        for (int index = ccwInstruction.ArgList.Count - 1; index >= 0; index--)
                                        {
                                            var argument = ccwInstruction.ArgList[index];

                                            if (argument.TokType == MicroLogixTokenType.Variable)
                                            {
                                                rungTranslated.OutputVariable = new MicroLogixVariable(argument.TokValue);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }

                            // The rung's own comment is copied onto the mapped rung; all three
                            // tokens are read, so a comment with a RungOutput is expected to carry
                            // a description and a title as well.
                            if (slcRung.Comment != null && slcRung.Comment.RungOutput != null)
                            {
                                rungTranslated.Comment.RungOutput = slcRung.Comment.RungOutput.TokValue;
                                rungTranslated.Comment.Description = slcRung.Comment.Description.TokValue;
                                rungTranslated.Comment.Title = slcRung.Comment.Title.TokValue;
                                rungTranslated.Number = slcRung.RungIdentifier[1].TokValue;
                            }

                            ladderTranslated.RungsMapped.Add(rungTranslated);
                        }


				        // STR 260 - Add an additional rung after last normal rung
				        if (!slcLadderNumber.Equals("2") && !slcLadderNumber.Equals("0") && ladderTranslated.PouKind == AcfPouKind.Function)
				        {
				            ladderTranslated.RungsMapped.Add(this.EndRungMappedForUdf(ladderTranslated, ccwProgramName));
				        }
				    }

					translatedProject.Ladders.Add(ladderTranslated);

                    // I put this code at the end because I need the Udfb that is determine by AddLabel() (this method must be call before Additional argument that uses UdfbName).
					//STR289
                    AddInConversionReportPouTranslationName(ladderTranslated);
				}
			}
		}

		/// <summary>
		/// Add and end rungs in UDF.
		/// </summary>
		private RungMapped EndRungMappedForUdf(MappedLadder ladderTranslated, String ccwPouName)
		{
			// The closing rung is numbered NA, so ERP rung comments, which look rungs up by
			// number, never match it. Its body is SOR, OTE on the POU's own name, then EOR, built
			// from synthetic instructions through the normal InstructionMapped path.
			RungMapped rungTranslated = new RungMapped
			{
				Number = "NA"
			};

			var ins1 = GetInstruction("SOR", null);
            InstructionMapped instructionMapped = new InstructionMapped(this.translatedProject, ladderTranslated, ins1);
			rungTranslated.InstructionsTranslated.Add(instructionMapped);

            // VariableUdfNameReg is shared static state, set to the POU name used as a pattern
            // just before the OTE is built. MarkUsageOfVariables skips its undeclared-variable
            // error for arguments matching it, so the POU's own name is not reported. Each
            // function ladder overwrites the pattern.
            MicroLogixConverterRegularExpressions.VariableUdfNameReg = new Regex(ccwPouName);
			var ins2 = GetInstruction("OTE", new[] { ccwPouName });
            var instructionMapped2 = new InstructionMapped(this.translatedProject, ladderTranslated, ins2);
			rungTranslated.InstructionsTranslated.Add(instructionMapped2);

			var ins3 = GetInstruction("EOR", null);
            InstructionMapped instructionMapped3 = new InstructionMapped(this.translatedProject, ladderTranslated, ins3);
			rungTranslated.InstructionsTranslated.Add(instructionMapped3);

			return rungTranslated;
		}

		private void StringLenUsage(ref InstructionMapped ccwInstructionMapped, ref RungMapped rungTranslated, MappedLadder ladderTranslated)
		{
			// For each argument whose identifier matches VariablestringLenMlReg, swaps the
			// identifier for an INT global named by replacing ':' and '.' with '_' (A:1.B becomes
			// A_1_B), creating that global if it is absent. The first regex group names the source
			// string. One MLEN(source, length variable) is added per distinct source within this
			// instruction, so two arguments on the same string share one MLEN.
			List<String> paraLengthUsed = new List<String>();
			if (ccwInstructionMapped.Arguments != null)
			{
				for (int parametersIndex = 0; parametersIndex < ccwInstructionMapped.Arguments.Count; parametersIndex++)
				{
					var para = ccwInstructionMapped.Arguments[parametersIndex];
					Regex strLenReg = MicroLogixConverterRegularExpressions.VariablestringLenMlReg;
					string identifier = para.Identifier;
					if (identifier != null && strLenReg.IsMatch(identifier))
					{
						string strStrLenStruName = identifier.Replace(":", "_").Replace(".", "_");
						Match strLenMatches = strLenReg.Match(identifier);
						string srcStrName = strLenMatches.Groups.Count >= 1 ? strLenMatches.Groups[1].ToString() : string.Empty;

						if (!Singleton<Mapping>.Instance.MapVariableInitialisation.ContainsKey(strStrLenStruName))
						{
							Singleton<Mapping>.Instance.CreateGlobalVariable(strStrLenStruName, ElementNameMapping.dataTypeInt);
						}

						ccwInstructionMapped.Arguments[parametersIndex].Identifier = strStrLenStruName;
						if (!paraLengthUsed.Contains(srcStrName)) // the second time when the src used in other instruction's parameters
						{
							paraLengthUsed.Add(srcStrName);
							var strLenIns = GetInstruction("MLEN", new[] { srcStrName, strStrLenStruName });
							InstructionMapped strLenInsMap = new InstructionMapped(translatedProject, ladderTranslated, strLenIns);
							rungTranslated.InstructionsTranslated.Add(strLenInsMap);
						}
					}
				}
			}
		}

		private MicroLogix1000Parser.Instruction GetInstruction(string mlInsName, string[] paras)
		{
			var instruction = new MicroLogix1000Parser.Instruction(null, null)
			{
				TokOptCode = new MicroLogixTokenData(1, 1, MicroLogixTokenType.OptCode) { TokValue = mlInsName },
				ArgList = new List<MicroLogixTokenData>()
			};

			if (paras != null)
			{
				foreach (var item in paras)
				{
					var mlVariable = new MicroLogixVariable(item);
					string tokValue;
					if (mlVariable.SplittedParts == null || String.IsNullOrEmpty(mlVariable.SplittedParts[VariableNamePart.FileType]))
					{
						tokValue = item;
					}
					else
					{
						tokValue = mlVariable.ToString();
					}

					MicroLogixTokenData arg = new MicroLogixTokenData(1, 1, MicroLogixTokenType.Variable) { TokValue = tokValue, VariableStd = mlVariable };
					instruction.ArgList.Add(arg);
				}
			}

			return instruction;
		}

		/// <summary>
		/// Sets the initial value of each fb instance from the initial values of the variables of its POU, as a CSV string.
		/// </summary>
		private void SetFbInstanceInitialValues(ProjectMapped translatedProject)
		{
			// Only variables whose data type equals, case-sensitively, the POU name of a
			// translated ladder are changed. Because this runs after TranslateInterrupts,
			// interrupt wrapper ladders count as POUs too. Inner values are wrapped in parentheses
			// and empty ones kept as empty strings so positions stay aligned: inner values 5, none
			// and TRUE give (5), empty, (TRUE), which go with the instance name to
			// ComputeCsvInitialValues.
			foreach (Variable item in translatedProject.Variables)
			{
				var pou = this.FindPou(translatedProject, item.DataType);

				if (pou != null)
				{
					var innerVariablesInitValues = new List<String>();
					foreach (Variable inner in pou.Variables)
					{
						String innerInitValue = inner.InitialValue;

						if (!string.IsNullOrEmpty(innerInitValue))
						{
							innerInitValue = "(" + innerInitValue + ")";
						}

						innerVariablesInitValues.Add(innerInitValue);
					}

					var initVal = InitialValueBuilder.ComputeCsvInitialValues(innerVariablesInitValues, item.Name);
					item.InitialValue = initVal;
				}
			}
		}

		private MappedLadder FindPou(ProjectMapped translatedProject, string pouName)
		{
			// Returns the first ladder whose PouName equals pouName exactly (ordinal,
			// case-sensitive), or null for an empty name or when nothing matches.
			MappedLadder searched = null;

			if (!String.IsNullOrEmpty(pouName))
			{
				foreach (var item in translatedProject.Ladders)
				{
					if (pouName.Equals(item.PouName))
					{
						searched = item;
						break;
					}
				}
			}

			return searched;
		}

		/// <summary>
		/// Add in Conversion report LD UDFB translations.
		/// </summary>
		private static void AddInConversionReportPouTranslationName(MappedLadder ladderTranslated)
		{
			// Only Program and FunctionBlock get a type label; any other kind, such as Function,
			// is reported with an empty type.
			var type = string.Empty;
			if (ladderTranslated.PouKind == AcfPouKind.Program)
			{
				type = ConversionReportDecorate.Program;
			}
			else if (ladderTranslated.PouKind == AcfPouKind.FunctionBlock)
			{
				type = ConversionReportDecorate.UDFB;
			}

			var programFileTranslationFormat = String.Format(ConversionReportResource.ProgramFileTranslation, ladderTranslated.SlcPouName, type, ladderTranslated.PouName);
			Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(programFileTranslationFormat, null, ConversionReportResource.ProgramFileTranslation, MessageImportance.Normal));
		}

		private void TranslateProgramNames(StartProduction startProduction, ProjectMapped translatedProject)
		{
			// Collects program names from the Projects section keyed by program number, adds an
			// unnamed entry for each ladder number not named there, then derives a CCW name for
			// every program. The device name is read from the same section.
			foreach (var bodyProd in startProduction.BodyProds)
			{
				if (bodyProd.BodyProdType == MicroLogixBodyProd.Projects)
				{
					translatedProject.DeviceName = bodyProd.Projects.DeviceName.TokValue;
				    if (bodyProd.Projects != null)
				    {
                        foreach (var programName in bodyProd.Projects.ProgramNames)
                        {
                            MicroLogixProgram program = new MicroLogixProgram { SlcProgramName = programName.Name.TokValue };
                            // Add throws if the number is already present, whether from a repeat
                            // within this section or from a ladder body seen earlier.
                            MapPrograms.Add(programName.Number.TokValue, program);
                        }
				    }
				}
				else
				{
					if (bodyProd.BodyProdType == MicroLogixBodyProd.Ladder && !MapPrograms.ContainsKey(bodyProd.Ladder.Number.TokValue))
					{
						MapPrograms.Add(bodyProd.Ladder.Number.TokValue, new MicroLogixProgram());
					}
				}
			}

			// Names are compared case-insensitively across all programs. If another number has the
			// same name, both use the LAD{number}_{name} form: two programs named Main as numbers
			// 3 and 4 become LAD3_Main and LAD4_Main. Unnamed programs skip the comparison.
			foreach (var item in MapPrograms)
			{
				var useRsLogixNamingConvention = false;
				var number = item.Key;
				var value = item.Value;

				if (value.SlcProgramName != null)
				{
					foreach (var tuple in MapPrograms)
					{
						if (!number.Equals(tuple.Key) && value.SlcProgramName.Equals(tuple.Value.SlcProgramName, StringComparison.InvariantCultureIgnoreCase))
						{
							useRsLogixNamingConvention = true;
							break;
						}
					}
				}

				value.CcwProgramName = this.ConvertPouName(number, value.SlcProgramName, useRsLogixNamingConvention, null, false);
			}
		}

		/// <summary>
		/// Convert PouName, ensure that the generated name is unique.
		/// </summary>
		/// <param name="slcPouName">Format = SlcProgramName with format &lt;Number&gt; : SlcPouName</param>
        private string ConvertPouName(string number, string slcPouName, bool useRsLogixNamingConvention, String namingConvention, bool forInterrupt)
		{
            // Formats the name, then passes it to GetUniqueName on the shared ElementNameMapping
            // so that the returned POU name is unique.
            string strTemp = this.FormatPouName(number, slcPouName, useRsLogixNamingConvention, namingConvention, forInterrupt);
			
            strTemp = Singleton<ElementNameMapping>.Instance.GetUniqueName(strTemp);

			return strTemp;
		}

        private string FormatPouName(String number, String slcPouName, bool useRsLogixNamingConvention, String namingConvention, bool forInterrupt)
		{
		    // Cleans the SLC name, then picks one of three forms. For an empty cleaned name, or
		    // for interrupts, the pattern is filled with {0} number and {1} name and trimmed of
		    // spaces, underscores and hyphens at both ends. The default pattern is Prog{0} for
		    // ladders 0 and 2, otherwise FB{0} on 1761 controllers or LAD{0}. Otherwise
		    // LAD{number}_{name} is used when requested or when the name is already defined, else
		    // the cleaned name alone. For example, unnamed ladder 0 gives Prog0.
		    slcPouName = this.RenameNotSupportedCharacterInCcwPouName(slcPouName);

		    String strTemp;
		    String arrayOrScalarFormat;
		    if (String.IsNullOrEmpty(namingConvention))
		    {
		        if (number == "0" || number == "2")
		        {
		            arrayOrScalarFormat = "Prog{0}";
		        }
		        else
		        {
		            arrayOrScalarFormat = InstructionMapped.Is1761Controlelr() ? "FB{0}" : "LAD{0}";
		        }
		    }
		    else
		    {
		        arrayOrScalarFormat = namingConvention;
		    }

		    if (string.IsNullOrEmpty(slcPouName) | forInterrupt)
			{
                 strTemp = string.Format(arrayOrScalarFormat, number, slcPouName);
                 strTemp = strTemp.Trim(new[] {' ', '_', '-'});
			}
            else if (useRsLogixNamingConvention || Singleton<ElementNameMapping>.Instance.IsNameAlreadyDefined(slcPouName))
            {
                 strTemp = string.Format("LAD{0}_{1}", number, slcPouName);
            }
            else
            {
                 strTemp = slcPouName;
            }

		    return strTemp;
		}

        /// <summary>
        /// Removes the characters that are not supported in a CCW POU name.
        /// </summary>
        private string RenameNotSupportedCharacterInCcwPouName(string name)
        {
            // A name that already matches SymbolName is returned as is, and null or empty gives
            // empty. Otherwise, characters before the first one accepted by Alphabetic are
            // skipped. An underscore is kept only when the previous kept character is not one,
            // other characters are kept when AlphaNumeric accepts them, and a trailing underscore
            // is removed at the end.
            string strTemp = string.Empty;

            if (!string.IsNullOrEmpty(name))
            {
                if (!MicroLogixConverterRegularExpressions.SymbolName.IsMatch(name))
                {
                    for (int i = 0; i < name.Length; i++)
                    {
                        if (string.IsNullOrEmpty(strTemp))
                        {
                            if (MicroLogixConverterRegularExpressions.Alphabetic.IsMatch(name[i].ToString(CultureInfo.InvariantCulture)))
                            {
                                strTemp += name[i];
                            }
                        }
                        else if (name[i] == '_' && strTemp.Last() != '_')
                        {
                            strTemp += name[i];
                        }
                        else if (MicroLogixConverterRegularExpressions.AlphaNumeric.IsMatch(name[i].ToString(CultureInfo.InvariantCulture)))
                        {
                            strTemp += name[i];
                        }
                    }

                    if (!string.IsNullOrEmpty(strTemp) && strTemp.Last() == '_')
                    {
                        strTemp = strTemp.Remove(strTemp.Length - 1, 1);
                    }
                }
                else
                {
                    strTemp = name;
                }
            }
            return strTemp;
        }

		private static List<MicroLogixTokenData> AddTokens(MicroLogixVariableType type, DataRowAbc dataRowAbc)
		{
			// Picks the position list for the structure type and returns the row's values at those
			// positions, in list order; any other type gets an empty list. Each value is found
			// with First over IndexOf, so a listed position beyond the row makes First throw.
			// TranslateDataSection checks the row length against StructValueCount before calling
			// this.
			var localTokenData = new List<MicroLogixTokenData>();

			List<int> indexToAdd = null;
			switch (type)
			{
				case MicroLogixVariableType.Timer:
				case MicroLogixVariableType.Control:
				case MicroLogixVariableType.Counter:
					indexToAdd = TcrIndexs;
                break;
				case MicroLogixVariableType.Pid:
					indexToAdd = PidIndexs;
                break;
				case MicroLogixVariableType.Mg:
					indexToAdd = MsgIndexs;
                break;
				case MicroLogixVariableType.Pls:
					indexToAdd = PlsIndexs;
                break;
				case MicroLogixVariableType.Ri:
					indexToAdd = RiIndexs;
                break;
				case MicroLogixVariableType.Rix:
					indexToAdd = RixIndexs;
				break;
			}

			if (indexToAdd != null)
			{
				foreach (var index in indexToAdd)
				{
					var td = dataRowAbc.ValueList.First(x => dataRowAbc.ValueList.IndexOf(x) == index);
					localTokenData.Add(td);
				}
			}

			return localTokenData;
		}

		private void TranslateDataSection(StartProduction startProduction)
		{
			// Creates or extends a variable-initialisation entry for each value in every data
			// section, naming entries after the SLC address they initialise. Rows of structure
			// types must hold exactly the value count StructureDataProvider expects. PLS rows of
			// five values are skipped, and any other mismatch throws InvalidDataException naming
			// the row's line.
			foreach (var bodyProd in startProduction.BodyProds)
			{
				if (bodyProd.BodyProdType == MicroLogixBodyProd.DataSection)
				{
					var slcVariableNameStr = string.Empty;
					var variableType = bodyProd.Section.Statement.Variable.VariableStd.VariableType;
					MicroLogixVariable mlLocalVaiable = new MicroLogixVariable(bodyProd.Section.Statement.Variable.TokValue);

					var splittedParts = mlLocalVaiable.SplittedParts;
					var varFileTypeStr = splittedParts[VariableNamePart.FileType];
					var varFileNumberStr = splittedParts[VariableNamePart.FileNumber];

					var strStructBitTemplateWrittingNumber = 0;
					int localWordN;
					// The starting word comes from the address; when it does not parse, counting
					// starts at 0.
					int.TryParse(splittedParts[VariableNamePart.WordNumber], out localWordN);

					foreach (var dataRowAbc in bodyProd.Section.Statement.DataRows)
					{
						if (variableType == MicroLogixVariableType.Timer || variableType == MicroLogixVariableType.Control || variableType == MicroLogixVariableType.Counter 
						|| variableType == MicroLogixVariableType.Pid || variableType == MicroLogixVariableType.Mg || variableType == MicroLogixVariableType.Pls 
						|| variableType == MicroLogixVariableType.Ri || variableType == MicroLogixVariableType.Rix)
						{
							if (dataRowAbc.ValueList.Count == StructureDataProvider.StructValueCount[variableType])
							{
								// With NeedToConvertToSimpleDataType, each row gets its own
								// element address: file type T, number 4, starting word 0 gives
								// T4:0, then T4:1, and so on. Otherwise every row adds its kept
								// values to one entry for the whole file, T4.
								slcVariableNameStr = mlLocalVaiable.NeedToConvertToSimpleDataType
									? string.Format("{0}{1}:{2}", varFileTypeStr, varFileNumberStr, localWordN++)
									: string.Format("{0}{1}", varFileTypeStr, varFileNumberStr);

								var variableInitialisation = this.AddVariableInitialisation(slcVariableNameStr, bodyProd);

                                List<MicroLogixTokenData> tokens = AddTokens(variableType, dataRowAbc);
                                variableInitialisation.AddTokens(new List<MicroLogixTokenData>(tokens));
							}
                            else if (variableType == MicroLogixVariableType.Pls && dataRowAbc.ValueList.Count == 5)
                            {
                                // This is the exception with PLS.
                                // MicroLogix 1000 Instruction set documentation seems with error.
                                // Ad displayed in RSLogix editor.
                                continue;
                            }
                            else
							{
								throw new InvalidDataException(String.Format(ConversionReportResource.MissingMemberForInitialisationOfStructure, dataRowAbc.ValueList[0].Line));
							}
						}
						else
						{
							// Non-structure values produce one entry per value with increasing
							// word numbers when converting to simple types. Otherwise all values
							// are appended to the file's single entry.
							foreach (var tokenMicroLogixData in dataRowAbc.ValueList)
							{
								if (mlLocalVaiable.NeedToConvertToSimpleDataType)
								{
									if (variableType == MicroLogixVariableType.Binary || variableType == MicroLogixVariableType.Status)
									{
										// Binary and status files converted to simple types expand
										// each value into 16 bit entries
										// {type}{number}:0.{k}/{bit}, where k counts values from
										// 0, and each bit entry receives the whole token. For file
										// B3, the first value fills B3:0.0/0 to B3:0.0/15 and the
										// second starts at B3:0.1/0.
										for (int bitNumber = 0; bitNumber < 16; bitNumber++)
										{
											slcVariableNameStr = string.Format(
												"{0}{1}:0.{2}/{3}", 
												varFileTypeStr, 
												varFileNumberStr, 
												strStructBitTemplateWrittingNumber, 
												bitNumber);
											if (localWordN > 15)
											{
												localWordN = 0;
											}
											var variableInitialisation = this.AddVariableInitialisation(slcVariableNameStr, bodyProd);
											variableInitialisation.AddToken(tokenMicroLogixData);
										}

										strStructBitTemplateWrittingNumber++;
									}
									else
									{
										slcVariableNameStr = string.Format("{0}{1}:{2}", varFileTypeStr, varFileNumberStr, localWordN++);
										var variableInitialisation = this.AddVariableInitialisation(slcVariableNameStr, bodyProd);
										variableInitialisation.AddToken(tokenMicroLogixData);
									}
								}
								else
								{
									slcVariableNameStr = string.Format("{0}{1}", varFileTypeStr, varFileNumberStr);
									var variableInitialisation = this.AddVariableInitialisation(slcVariableNameStr, bodyProd);
									variableInitialisation.AddToken(tokenMicroLogixData);
								}

								//STR 307
								if (slcVariableNameStr.Equals("S:2", StringComparison.InvariantCultureIgnoreCase))
								{
									Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, null, 0, 0, 0, 0, ConversionReportResource.MathOverflowSelectedUnsupported, null, ConversionReportResource.MathOverflowSelectedUnsupported));
								}
							}
						}
					}
				}
			}
		}

		private IVariableInitialisation AddVariableInitialisation(string varName, BodyProd bodyProd)
		{
			// Keys entries by the CCW initialisation name of varName and returns the existing
			// entry when there is one, so repeated rows extend the same entry. A new entry takes
			// its data type from ElementNameMapping, keeps varName as RsLogixName and starts with
			// NumUsed 0. It is Forced only when the section keyword equals FORCE exactly, with
			// case.
			var resultKey = varName;
			var localOperandsNStrCcw = new MicroLogixVariable(varName).GetVariablenameAsCcwforInitialization();

			IVariableInitialisation variableInitialisation;
			if (!MapVariableInitialisation.TryGetValue(localOperandsNStrCcw, out variableInitialisation))
			{
				var initType = Singleton<ElementNameMapping>.Instance.GetDataTypeFromName(resultKey);
                variableInitialisation = GetVarinitBasedOnType(this.parameters.ConvertDataFilesToSimpleDataTypeVariables, initType);
                variableInitialisation.RsLogixName = resultKey;
                variableInitialisation.DataTypeName = initType;
				variableInitialisation.Forced = bodyProd.Section.DataKeyword.TokValue.Equals("FORCE");
				variableInitialisation.NumUsed = 0;

				MapVariableInitialisation.Add(localOperandsNStrCcw, variableInitialisation);
			}

			return variableInitialisation;
		}

		private IVariableInitialisation GetVarinitBasedOnType(Boolean isToSimpleDataTypeVariables, String dataTypeName)
		{
			// Non-structure types get a basic entry. Structure types get a single structure when
			// data files are converted to simple variables, and a structure array otherwise.
			if (!StructureDataProvider.IsStructByName(dataTypeName))
			{
				return new VariableInitialisationBasic();
			}

		    return isToSimpleDataTypeVariables ? (IVariableInitialisation)new VariableInitialisationStructure() : new VariableInitialisationStructureArray();
		}

        private InstructionMappingMicroLogixCCWVersion LoadDataConversion(String micrologixBulletinNumber, String ccwProductVersion)
		{
			// Loads the mapping file, picks a processor entry by the bulletin, then the
			// instruction set for the CCW version; a miss at either step throws
			// InvalidDataException. It then fills MapConversionData, reserves names of conditions
			// and additionals that carry an exchange file so generated symbols avoid them, stores
			// the interrupt definitions and loads the defined-word literal map.
			var mapping = InstructionMapping.Load(this.parameters.InstructionMappingFilePath);

			this.MappingVersion = mapping.MappingVersion;

			Log.GetLogger().Debug("Instruction Mapping " + mapping.MappingVersion + " " + mapping.Date + " : " + parameters.InstructionMappingFilePath);

			// If not found throws invalid Mapping
			InstructionMappingMicroLogix instructionMappingMicroLogix = mapping.MicroLogix.FirstOrDefault(instructionMappingMicroLogix1 => Regex.IsMatch(micrologixBulletinNumber, instructionMappingMicroLogix1.ProcessorType));
			if (instructionMappingMicroLogix == null)
			{
				throw new InvalidDataException("Invalid Mapping file! Current Bulletin is:" + micrologixBulletinNumber + " Unsupported Mapping file " + mapping.MappingVersion + " for " + mapping.MicroLogix + " : " + parameters.InstructionMappingFilePath);
			}

			var target = instructionMappingMicroLogix.MatchInstructionConversionBasedOnCCWVersion(ccwProductVersion);

			if (target == null)
			{
				throw new InvalidDataException(String.Format("Invalid Mapping file! Cannot find a CCWVersion must be \"{0}\" or \"*\"", ccwProductVersion));
			}

			if (!String.IsNullOrEmpty(target.NegativeHexaDecimalLiteralDefinedWord))
            {
                // The naming convention for negative hexadecimal literals is changed only when the
                // target provides one.
                Singleton<ElementNameMapping>.Instance.ConventionForNegativeHexaDecimalLiteralDefinedWord = target.NegativeHexaDecimalLiteralDefinedWord;
            }

            foreach (var instruction in target.Instruction)
			{
				// A duplicate MLName is logged as fatal, and the Add that follows then throws
				// ArgumentException, which stops loading there.
				if (MapConversionData.ContainsKey(instruction.MLName))
				{
					Log.GetLogger().Fatal(String.Format("Instruction '{0}' is found twice in XML Mapping file {1}.", instruction.MLName, parameters.InstructionMappingFilePath));
				}

				MapConversionData.Add(instruction.MLName, instruction);
				if (instruction.Conditions != null)
				{
                    foreach (var itemCondition in instruction.Conditions)
					{
                        if (itemCondition.Exchange != null && itemCondition.Exchange.File != null)
						{
                            Singleton<ElementNameMapping>.Instance.AddSymbolNameToAvoidCollision(itemCondition.Name);
						}
                        if (itemCondition.Additionals != null)
						{
                                foreach (var itemAdditional in itemCondition.Additionals)
							{
                                if (itemAdditional != null && itemAdditional.Exchange != null && itemAdditional.Exchange.File != null)
								{
                                    Singleton<ElementNameMapping>.Instance.AddSymbolNameToAvoidCollision(itemAdditional.Name);
								}
							}
						}
					}
				}
			}

			this.interruptDefinitions = target.InterruptDefinitions;

			this.LoadCcwDefinedWordInstruction(target);

			return target;
		}

		private void LoadCcwDefinedWordInstruction(InstructionMappingMicroLogixCCWVersion target)
		{
			// Each literal of each CCW defined-word instruction maps (instruction name, MicroLogix
			// value) to a CCW defined word and reserves that word so generated names avoid it.
			// Instructions without literals are skipped, and a repeated pair makes Add throw.
			if (target.CCWDefinedWordsInstructions != null)
			{
				foreach (var holaInstruction in target.CCWDefinedWordsInstructions)
				{
					if (holaInstruction.Literal != null)
					{
						foreach (var literal in holaInstruction.Literal)
						{
							mapCcwDefinedWordsInstruction.Add(new Tuple<String, String>(holaInstruction.MicroLogixInstructionName, literal.MicroLogixValue), literal.CCWDefinedWord);
							Singleton<ElementNameMapping>.Instance.AddSymbolNameToAvoidCollision(literal.CCWDefinedWord);
						}
					}
				}
			}
		}

		/// <summary>
		/// Get conversion data.
		/// </summary>
		/// <param name="slcInstructionName"></param>
		/// <returns>not Null if found, null if not found</returns>
		public InstructionMappingMicroLogixCcwVersionInstruction GetConversionData(String slcInstructionName)
		{
			// Every successful lookup counts as a usage: it increments the instruction's
			// NumberOfUsage, and its interrupt definition's counter when it has one.
			// DetermineImplicitInterrupts reads NumberOfUsage, so internal checks use
			// TryGetConversionData to avoid counting themselves. Returns null when the name is
			// unknown.
			InstructionMappingMicroLogixCcwVersionInstruction data;
			if (this.TryGetConversionData(slcInstructionName, out data))
			{
				data.NumberOfUsage++;
                if (data.InterruptDefinition != null)
				{
                    data.InterruptDefinition.NumberOfUsage++;
				}
			}
			return data;
		}

		private bool TryGetConversionData(String slcInstructionName, out InstructionMappingMicroLogixCcwVersionInstruction value)
		{
			// A plain lookup that counts nothing; the key must match exactly, including case.
			return MapConversionData.TryGetValue(slcInstructionName, out value);
		}

		public void Shutdown()
		{
			// Empties all five maps so the instance can run Execute again. Parameters, interrupt
			// definitions, MappingVersion and Bulletin are left untouched here.
			MapPrograms.Clear();
            MapVariableInitialisation.Clear();
			MapConversionData.Clear();
            MapLiterals.Clear();
			mapCcwDefinedWordsInstruction.Clear();
		}

		private void LoadCommentFiles(IMlConverterParameter paramData, ProjectMapped projectMapped, StartProduction startProduction)
		{
            // Each of the four comment files is read only when its path is set and the file exists
            // with at least one byte, in the order EAS, EIC, ERP, ESG. This runs after translation
            // because EAS program comments and ERP rung comments attach to existing ladders and
            // rungs. EAS and EIC entries attach only to variables already in
            // MapVariableInitialisation.
            if (paramData.EasSourceProjectAddressDescriptionsFilePath != null)
			{
                FileInfo fl = new FileInfo(paramData.EasSourceProjectAddressDescriptionsFilePath);
				if (fl.Exists && fl.Length > 0)
				{   
					this.LoadEasComments(paramData.EasSourceProjectAddressDescriptionsFilePath, startProduction);
				}
			}

            if (paramData.EicSourceProjectInstructionCommentsFilePath != null)
			{
                FileInfo fl = new FileInfo(paramData.EicSourceProjectInstructionCommentsFilePath);
				if (fl.Exists && fl.Length > 0)
				{
					this.LoadEicComments(paramData.EicSourceProjectInstructionCommentsFilePath);
				}
			}

            if (paramData.ErpSourceProjectRungDescriptionFilePath != null)
			{
                FileInfo fl = new FileInfo(paramData.ErpSourceProjectRungDescriptionFilePath);
				if (fl.Exists && fl.Length > 0)
				{
					this.LoadErpComments(paramData.ErpSourceProjectRungDescriptionFilePath, projectMapped);
				}
			}

            if (paramData.EsgSourceProjectSymbolGroupsFilePath != null)
			{
                FileInfo fl = new FileInfo(paramData.EsgSourceProjectSymbolGroupsFilePath);
				if (fl.Exists && fl.Length > 0)
				{
					this.LoadEsgComments(paramData.EsgSourceProjectSymbolGroupsFilePath);
				}
			}
		}

		private void LoadEsgComments(String esgSourceProjectSymbolGroupsFilePath)
		{
			// Symbol groups are not converted. The file is read without a header, only its first
			// record is parsed, and a single message at that record's line says the file is
			// ignored; a file with no records gives no message.
			using (var reader = new StreamReader(esgSourceProjectSymbolGroupsFilePath, Singleton<ParameterProvider>.Instance.Parameter.SourceProjectCommentsEncoding))
			{
				using (var csv = new CsvHelper.CsvReader(reader))
				{
				    int line = 1;
				    // no header
				    csv.Configuration.HasHeaderRecord = false;
				    while (csv.Read())
				    {
				        CommentEsg commentGroup = new CommentEsg(csv, line++);

				        // Comment file ignore for STR 677
				        var messageToReport = String.Format(ConversionReportResource.CommentFileIgnoredNoUsageForData);
				        Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EsgSourceProjectSymbolGroupsFilePath, commentGroup.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.CommentFileIgnoredNoUsageForData, MessageImportance.Normal));
				        break;
				    }
				}
			}
		}

		private void LoadEasComments(String sourceProjectAddressCommentsFilePath, StartProduction startProduction)
		{
			using (var reader = new StreamReader(sourceProjectAddressCommentsFilePath, Singleton<ParameterProvider>.Instance.Parameter.SourceProjectCommentsEncoding))
			{
			    // The reader is wrapped by MlConverterParameter before CSV parsing, and line
			    // counts records from 1 for report positions.
			    var csv = new CsvHelper.CsvReader(MlConverterParameter.FixEasFileIssue(reader));

			    int line = 1;
                MlConverterParameter.ConfigureReadingCsvFile(csv);

			    while (csv.Read())
			    {
			        var commentAddressSymbol = new CommentEas(csv, line++);

			        // A record with a blank symbol and no description carries nothing to convert;
			        // it is reported only when it names an address.
			        if (commentAddressSymbol.Symbol.Trim(' ').Length == 0 && commentAddressSymbol.IsDescriptionEmpty)
			        {
			            if (!String.IsNullOrEmpty(commentAddressSymbol.DataFile))
			            {
			                var messageToReport = string.Format(ConversionReportResource.IgnoringEntryWithEmptyDataEas, commentAddressSymbol.DataFile);
			                Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, sourceProjectAddressCommentsFilePath, commentAddressSymbol.Line, commentAddressSymbol.Column, 0, 0, messageToReport, null, ConversionReportResource.IgnoringEntryWithEmptyDataEas, MessageImportance.Normal));
			            }
			        }
			        else
			        {
			            // Records are dispatched by address shape. Element addresses go to
			            // variables when the slot is supported, data-file addresses to data-file
			            // comments and program-file addresses to program comments; anything else
			            // is reported as dropped.
			            if (MicroLogixConverterRegularExpressions.Variable.IsMatch(commentAddressSymbol.DataFile) || MicroLogixConverterRegularExpressions.VariableNewLogix.IsMatch(commentAddressSymbol.DataFile))
			            {
			                if (commentAddressSymbol.IsSupportedSlotNumber())
			                {
			                    this.AddCommentEasToMapVariableInitialisation(commentAddressSymbol);
			                }
			            }
			            else
			            {
			                if (MicroLogixConverterRegularExpressions.CommentEasDfile.IsMatch(commentAddressSymbol.DataFile))
			                {
			                    this.AddCommentEasToDataFile(commentAddressSymbol, startProduction);
			                }
			                else
			                {
			                    if (MicroLogixConverterRegularExpressions.CommentEasPfile.IsMatch(commentAddressSymbol.DataFile))
			                    {
			                        this.AddCommentEasToMapProgram(commentAddressSymbol);
			                    }
			                    else
			                    {
			                        String messageToReport;
			                        String resource;
			                        var instructionDescription = commentAddressSymbol.GetDescriptionToDisplayInConversionReport();
			                        // A symbol on an empty address gets its own message; every
			                        // other unrecognised address shares the generic one.
			                        if (commentAddressSymbol.Symbol.Length != 0 && commentAddressSymbol.DataFile.Length == 0)
			                        {
			                            messageToReport = String.Format(ConversionReportResource.SymbolIsAssignedOnEmptyAddress, commentAddressSymbol.Symbol, instructionDescription);
			                            resource = ConversionReportResource.SymbolIsAssignedOnEmptyAddress;
			                        }
			                        else
			                        {
			                            messageToReport = String.Format(ConversionReportResource.EntryNotRecognizedDroppingSymbDescr, commentAddressSymbol.DataFile, commentAddressSymbol.Symbol, instructionDescription);
			                            resource = ConversionReportResource.EntryNotRecognizedDroppingSymbDescr;
			                        }
			                        Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, sourceProjectAddressCommentsFilePath, commentAddressSymbol.Line, 1, 0, 0, messageToReport, null, resource, MessageImportance.Normal));
			                    }
			                }
			            }
			        }
			    }
			}
		}

		private void AddCommentEasToDataFile(CommentEas eas, StartProduction startProduction)
		{
			// Attaches the description of a data-file address to that file's variable entry. The
			// file number is group 1 of CommentEasDfile with leading zeros removed, so 007 becomes
			// 7. The file type comes from a data section with that number, and the last one found
			// wins when several match.
			var micrologixVariable = MicroLogixConverterRegularExpressions.CommentEasDfile.Match(eas.DataFile);

			var fileNumber = micrologixVariable.Groups[1].Value;
			fileNumber = fileNumber.TrimStart('0');
			var varFileTypeStr = string.Empty;
			var typePresent = false;
			foreach (BodyProd bodyProd in startProduction.BodyProds)
			{
				if (bodyProd.BodyProdType == MicroLogixBodyProd.DataSection && bodyProd.Section.Statement.Variable != null && bodyProd.Section.Statement.Variable.VariableStd != null)
				{
					String currentFileNumber;
					bodyProd.Section.Statement.Variable.VariableStd.SplittedParts.TryGetValue(VariableNamePart.FileNumber, out currentFileNumber);
					if (fileNumber == currentFileNumber)
					{
						typePresent = true;
						bodyProd.Section.Statement.Variable.VariableStd.SplittedParts.TryGetValue(VariableNamePart.FileType, out varFileTypeStr);
					}
				}
			}

			if (fileNumber.Length == 0)
			{
				fileNumber = "0";
			}	

			// Descriptions 1 to 4 are joined with no separator to form the file comment;
			// Descriptions[0] appears only in the drop message. GetRange(1, 4) needs at least five
			// description entries.
			var commentToAdd = string.Join("", eas.Descriptions.GetRange(1, 4));
			if (0 <= Int32.Parse(fileNumber) && typePresent)
			{
				bool addedToMapVariableInitialisation = false;
				// An empty joined text is neither stored nor reported. When there is text but no
				// entry keyed by file type plus number, the flag below is set and the comment is
				// reported as dropped.
				if (commentToAdd.Length > 0)
				{
					var mapDataFileStr = varFileTypeStr + fileNumber;

					IVariableInitialisation varValue;
					if (MapVariableInitialisation.TryGetValue(mapDataFileStr, out varValue))
					{
						varValue.SingleLineOfText = commentToAdd;
					}
					else
					{
						addedToMapVariableInitialisation = true;
					}
				}

				if (addedToMapVariableInitialisation)
				{
					var messageToReport = string.Format(ConversionReportResource.DataFileDroppingName, fileNumber, eas.Descriptions[0], commentToAdd);
					Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DataFileDroppingName, MessageImportance.Normal));
				}  
			}
			else
			{
				// EAS n'a pas de représentation dans le fichier micrologix, il ne sera pas utilisé
				string messageToReport = string.Format(ConversionReportResource.DataFileDroppingName, fileNumber, eas.Descriptions[0], commentToAdd);
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DataFileDroppingName, MessageImportance.Normal));
			}
		}

		private void AddCommentEasToMapProgram(CommentEas eas)
		{
			// Keeps only the first EAS entry per program number, which also becomes the matching
			// ladder's comment. Later entries are warned as duplicate titles, and unknown numbers
			// are warned too. The number has its leading zeros removed before lookup, and
			// translatedProject is read, so this works only during Execute.
			var micrologixVariable = MicroLogixConverterRegularExpressions.CommentEasPfile.Match(eas.DataFile);

			var programNumber = micrologixVariable.Groups[1].Value;
			programNumber = programNumber.TrimStart('0');

			MicroLogixProgram dataProgram;
			if (MapPrograms.TryGetValue(programNumber, out dataProgram))
			{
				if (dataProgram.CommentEas == null)
				{
					dataProgram.CommentEas = eas;

					// STR 423 Put comment on ladder
					var mappedLadder = translatedProject.Ladders.FirstOrDefault(m => m.Number != null && m.Number.Equals(programNumber, StringComparison.InvariantCultureIgnoreCase));
					if (mappedLadder != null)
					{
						mappedLadder.Comment = dataProgram.CommentEas.ToString();
					}
				}
				else
				{
					Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 0, 0, 0, String.Format(ConversionReportResource.DuplicateTitleDescription, programNumber, eas.Symbol, eas.Description), null, ConversionReportResource.DuplicateTitleDescription));
				}
			}
			else
			{
				string message = string.Format(ConversionReportResource.ProgramNumberNotFound, new object[] { programNumber, eas.DataFile, eas.Symbol, eas.Description });
				Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 0, 0, 0, message, null, "AddCommentEasToMapProgram"));
			}
		}

		private void AddCommentEasToMapVariableInitialisation(CommentEas eas)
		{
			// Finds the variable entry by the address's usage name and stores the EAS comment
			// under the parsed address; a second comment for the same address is warned and
			// ignored.
			var mlVariable = new MicroLogixVariable(eas.DataFile);

			var firstPartVariable = mlVariable.GetVariableNameForUsage();

			IVariableInitialisation varValue;
			if (MapVariableInitialisation.TryGetValue(firstPartVariable, out varValue))
			{
                CommentEas foundCommentEas;
				if (varValue.CommentsEas.TryGetValue(mlVariable, out foundCommentEas))
				{
					var messageToReport = string.Format(ConversionReportResource.AddressAlreadyHasDescription, eas.DataFile, eas.Symbol, eas.GetDescriptionToDisplayInConversionReport());
					Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.AddressAlreadyHasDescription));
					return;
				}
				else
				{
					bool addToMapVariableInitialisation = true;
					// Status addresses keep their comment only when the status entry has been
					// used. For a used bit address, an empty description drops the comment, a
					// symbol is reported as not converted, and the symbol is always cleared.
					// Word-level status addresses of a used entry keep their symbol.
					if (mlVariable.SplittedParts[VariableNamePart.FileType] == "S")
					{
						if (0 < varValue.NumUsed)
						{
							if (mlVariable.SplittedParts[VariableNamePart.BitNumber].Length != 0)
							{
								if (eas.IsDescriptionEmpty)
								{
									addToMapVariableInitialisation = false;
									//Case 1.2
									//Case 2.1
									string messageToReport = string.Format(ConversionReportResource.DroppingAddress, eas.DataFile, eas.Symbol, eas.Description);
									Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingAddress, MessageImportance.Normal));
								}
								else if (!String.IsNullOrEmpty(eas.Symbol))
								{
									String messageToReport = String.Format(ConversionReportResource.DroppingSymbolNoConversionIntoAlias, eas.DataFile, eas.Symbol);
									Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingSymbolNoConversionIntoAlias, MessageImportance.Normal));
								}

								eas.Symbol = string.Empty;
							}
						}
						else
						{
							addToMapVariableInitialisation = false;
						}
					}
					else
					{
						if (string.Compare(mlVariable.SplittedParts[VariableNamePart.FileType], "O", StringComparison.InvariantCulture) != 0 && string.Compare(mlVariable.SplittedParts[VariableNamePart.FileType], "I", StringComparison.InvariantCulture) != 0)
						{
							// this value is not meaningful for variable type B (except with bit 2 of status)
							if (!String.IsNullOrEmpty(eas.Symbol))
							{
								RemoveSymbolFromEas(eas);
							}
						}
					}

					if (addToMapVariableInitialisation)
					{
						ReportDocumentScopeIgnored(eas);
						varValue.CommentsEas.Add(mlVariable, eas);
					}
				}
				// EO CASE STR307
			}
			else
			{
				if (eas.DataFile.StartsWith("Q"))
				{
					string messageToReport = string.Format(ConversionReportResource.DroppingAddress, eas.DataFile, eas.Symbol, eas.Description);
					Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingAddress, MessageImportance.Normal));
				}
				else if (eas.DataFile.StartsWith("U:"))
				{
					//STR 281
					string messageToReport = string.Format(ConversionReportResource.DroppingAddress, eas.DataFile, eas.Symbol, eas.Description);
					Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingAddress, MessageImportance.Normal));
				}
				else if (string.Compare(mlVariable.SplittedParts[VariableNamePart.FileType], "O", StringComparison.InvariantCulture) == 0 || string.Compare(mlVariable.SplittedParts[VariableNamePart.FileType], "I", StringComparison.InvariantCulture) == 0)
				{
					string messageToReport = string.Format(ConversionReportResource.DroppingAddress, eas.DataFile, eas.Symbol, eas.Description);
					Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingAddress, MessageImportance.Normal));
				}
			}
		}

		
		private void RemoveSymbolFromEas(CommentEas eas)
		{
			// The message is formatted before the symbol is cleared, so it still shows the
			// original symbol.
			String messageToReport = String.Format(ConversionReportResource.DroppingSymbolNoConversionIntoAlias, eas.DataFile, eas.Symbol);
			eas.Symbol = string.Empty;
			Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.DroppingSymbolNoConversionIntoAlias, MessageImportance.Normal));
		}

		
		private static void ReportDocumentScopeIgnored(CommentEas eas)
		{
			// Only a scope other than 0 is reported, and only as ignored; a null scope is skipped.
			if (eas.ScopeGlobalLocal != null)
			{
				if (!eas.ScopeGlobalLocal.Equals("0", StringComparison.InvariantCulture))
				{
					String messageToReport = String.Format(ConversionReportResource.IgnoringScope, eas.DataFile, eas.ScopeGlobalLocal);
					Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EasSourceProjectAddressDescriptionsFilePath, eas.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.IgnoringScope, MessageImportance.Normal));
				}
			}
		}

		/// <summary>
		/// Aggregate text, truncating what overflows the frontier size.
		/// </summary>
		private void AggregateTextForComment(MicroLogixVariable variable, ref StringBuilder commentAggregated, CommentBasic commentToAdd, int frontierSize, string fileFrom)
		{
			// Appends the description, preceded by "; " when the aggregate already has text, as
			// long as the sum stays under frontierSize. With frontier 252, an aggregate of 200 and
			// a description of 40 give 200 + 40 + 2 = 242, so the whole text is appended. With an
			// aggregate of 230 the sum is 272, so only 22 characters of "; " plus the description
			// are appended, filling it to 252, and the drop-message path runs.
			var descriptionToAdd = commentToAdd.Description;
			var newDescriptionToAddLength = descriptionToAdd.Length;
			var commentAggregatedLength = commentAggregated.Length;

			if (commentAggregatedLength + 	newDescriptionToAddLength + "; ".Length < frontierSize)
			{
				if (commentAggregatedLength != 0)
				{
					var beginString = "; ";
					// An empty description still adds the separator when the aggregate already has
					// text.
					if (!commentToAdd.IsDescriptionEmpty)
					{
						beginString += descriptionToAdd;
					}
					commentAggregated.Append(beginString);
				}
				else
				{
					commentAggregated.Append(descriptionToAdd);
				}
			}
			else
			{
				int lengthMax = frontierSize - commentAggregated.Length;
				var strWithSeparator = "; " + descriptionToAdd;
				commentAggregated.Append(strWithSeparator.Substring(0, lengthMax));

				lengthMax = frontierSize - commentAggregated.Length;

				// The dropped text is escaped for IEC 61131-3 strings before it is reported.
				var strDrop = descriptionToAdd.Substring(lengthMax, descriptionToAdd.Length - lengthMax);
				strDrop = commentToAdd.EscapingSpecialCharacterIec61131String(strDrop, false);

				AggregateTextForCommentDropMessage(strDrop, ref commentAggregated, variable, frontierSize, fileFrom, commentToAdd);
			}
		}

		/// <param name="variable">Key to report even when dimension</param>
		private void AggregateTextForCommentDropMessage(string strDrop, ref StringBuilder commentAggregated, MicroLogixVariable variable, int frontierSize, string fileFrom, CommentBasic commentToAdd)
		{
			// Removes a trailing '$' from the cut aggregate when the dropped part starts with '$'
			// or a quote, so the kept text does not end on half of an escape pair. It then reports
			// the overflow at the comment's line in the file it came from.
			var firstCharDrop = strDrop.FirstOrDefault();

			if (commentAggregated[commentAggregated.Length - 1] == '$')
			{
				if (firstCharDrop == '$' || firstCharDrop == '\'')
				{
					commentAggregated.Remove(commentAggregated.Length - 1, 1);
				}
			}

		    String messageToReport = String.Format(ConversionReportResource.OverflowComment, variable, frontierSize, strDrop);
			Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, fileFrom, commentToAdd.Line, 1, 0, 0, messageToReport, null, ConversionReportResource.OverflowComment, MessageImportance.Normal));
		}

		private void LoadEicComments(string eicSourceProjectInstructionCommentsFilePath)
		{
			// Each EIC record whose address matches the Variable pattern and whose slot is
			// supported is attached to its variable; any other address is warned as unrecognised
			// at its line and column.
			using (var reader = new StreamReader(eicSourceProjectInstructionCommentsFilePath, Singleton<ParameterProvider>.Instance.Parameter.SourceProjectCommentsEncoding))
			{
				using (var csv = new CsvHelper.CsvReader(reader))
				{
					int line = 1;
					MlConverterParameter.ConfigureReadingCsvFile(csv);

				    while (csv.Read())
					{
						var commentDataInstructionComment = new CommentEic(csv, line++);

						if (MicroLogixConverterRegularExpressions.Variable.IsMatch(commentDataInstructionComment.DataFile))
						{
							if (commentDataInstructionComment.IsSupportedSlotNumber())
							{
								this.AddCommentEicToMapVariableInitialisation(commentDataInstructionComment);
							}
						}
						else
						{
							var messageToReport = String.Format(ConversionReportResource.EntryNotRecognizedDroppingDescr, commentDataInstructionComment.DataFile, commentDataInstructionComment.GetDescriptionToDisplayInConversionReport());
							Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, eicSourceProjectInstructionCommentsFilePath, commentDataInstructionComment.Line, commentDataInstructionComment.Column, 0, 0, messageToReport, null, ConversionReportResource.EntryNotRecognizedDroppingDescr));
						}
					}
				}
			}
		}

		private void AddCommentEicToMapVariableInitialisation(CommentEic eic)
		{
			// STR52 STR179
			if (eic.IsDescriptionEmpty)
			{
				var messageToReport = String.Format(ConversionReportResource.DroppingAddressInstructionDescriptionIsEmpty, eic.DataFile, eic.Instruction);
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath, eic.Line, eic.Column, 0, 0, messageToReport, null, ConversionReportResource.DroppingAddressInstructionDescriptionIsEmpty, MessageImportance.Normal));
			}
			else
			{
				var mlVariable = new MicroLogixVariable(eic.DataFile, eic.Line, eic.Column);
				var firstPartVariable = mlVariable.GetVariableNameForUsage();
				IVariableInitialisation varValue;
				if (MapVariableInitialisation.TryGetValue(firstPartVariable, out varValue))
				{
                    List<CommentEic> commentsEic;
					// EIC comments are grouped per parsed address. A second comment with the same
					// data file and instruction text (ordinal compare) is warned and dropped,
					// while comments on different instructions at the same address are all kept,
					// in file order.
					if (varValue.CommentsEic.TryGetValue(mlVariable, out commentsEic))
					{
						var commentEic = commentsEic.Find(eicTmp => string.Compare(eicTmp.DataFile, eic.DataFile, StringComparison.InvariantCulture) == 0 && string.Compare(eicTmp.Instruction, eic.Instruction, StringComparison.InvariantCulture) == 0);
						if (commentEic != null)
						{
							String strInstructionDescription = String.Format(ConversionReportResource.AddressAlreadyHasDescriptionOnInstruction, eic.GetDescriptionToDisplayInConversionReport());
							Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath, eic.Line, eic.Column, 0, 0, strInstructionDescription, null, ConversionReportResource.AddressAlreadyHasDescriptionOnInstruction));
						}
						else
						{
							commentsEic.Add(eic);
						}
					}
					else
					{
						List<CommentEic> list = new List<CommentEic> { eic };
						varValue.CommentsEic.Add(mlVariable, list);
					}
				}
				else
				{
					if (eic.DataFile.StartsWith("Q"))
					{
						var messageToReport = String.Format(ConversionReportResource.NoConversionForAddressInstructionDescription, eic.Description);
						Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath, eic.Line, eic.Column, 0, 0, messageToReport, null, ConversionReportResource.NoConversionForAddressInstructionDescription, MessageImportance.Normal));
					}
					else if (eic.DataFile.StartsWith("U:"))
					{
						//STR 281
						var messageToReport = String.Format(ConversionReportResource.NoConversionForAddressInstructionDescription, eic.Description);
						Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath, eic.Line, eic.Column, 0, 0, messageToReport, null, ConversionReportResource.NoConversionForAddressInstructionDescription, MessageImportance.Normal));
					}
                    else if (((new string[] { "O", "I" }).Contains(mlVariable.SplittedParts[VariableNamePart.FileType])) && mlVariable.SplittedParts[VariableNamePart.BitNumber].Length == 0)
					{
						var messageToReport = String.Format(ConversionReportResource.NoConversionForAddressInstructionDescription, eic.Description);
						Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.EicSourceProjectInstructionCommentsFilePath, eic.Line, eic.Column, 0, 0, messageToReport, null, ConversionReportResource.NoConversionForAddressInstructionDescription, MessageImportance.Normal));
					}
				}
			}
		}

		private void LoadErpComments(string erpSourceProjectRungCommentsFilePath, ProjectMapped projectMapped)
		{
			// The reader is wrapped by MlConverterParameter before parsing, and CommentErp
			// advances line itself through the ref parameter.
			using (var reader = new StreamReader(erpSourceProjectRungCommentsFilePath, Singleton<ParameterProvider>.Instance.Parameter.SourceProjectCommentsEncoding))
			{
			    using (var csv = new CsvHelper.CsvReader(MlConverterParameter.FixErpFileNewLineIssue(reader)))
			    {
			        int line = 1;
			        MlConverterParameter.ConfigureReadingCsvFile(csv);

			        while (csv.Read())
			        {
			            var commentErp = new CommentErp(csv, ref line);

			            // An id that is an address attaches to every rung with that output, and an
			            // id matching the rung pattern attaches to one rung; anything else is
			            // reported.
			            if (MicroLogixConverterRegularExpressions.Variable.IsMatch(commentErp.Id))
			            {
			                if (commentErp.IsSupportedSlotNumber())
			                {
			                    this.AddCommentErpOutputToRung(commentErp, projectMapped);
			                }
			            }
			            else
			            {
			                if (MicroLogixConverterRegularExpressions.RegexRungInCommentErp.IsMatch(commentErp.Id))
			                {
			                    this.AddCommentErpToRung(commentErp, projectMapped);
			                }
			                else
			                {
			                    var messageToReport = String.Format(ConversionReportResource.EntryNotRecognizedDroppingTitleDescr, commentErp.Id, commentErp.TitlePage, commentErp.Description);
			                    Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.ErpSourceProjectRungDescriptionFilePath, commentErp.Line, commentErp.Column, 0, 0, messageToReport, null, ConversionReportResource.EntryNotRecognizedDroppingTitleDescr, MessageImportance.Normal));
			                }
			            }
			        }
			    }
			}
		}

		private void AddCommentErpOutputToRung(CommentErp erp, ProjectMapped projectMapped)
		{
			// Sets the title and description on every mapped rung, across all ladders, whose
			// OutputVariable is equivalent to the id, so one entry can annotate several rungs;
			// when nothing matches, the entry is reported as unused.
			int count = 0;
			MicroLogixVariable outputVariable = new MicroLogixVariable(erp.Id);

		    foreach (var slcLadder in projectMapped.Ladders)
			{
				foreach (var mappedRung in slcLadder.RungsMapped)
				{
					if (mappedRung.OutputVariable != null && mappedRung.OutputVariable.IsEquivalent(outputVariable))
					{
						count++;
						mappedRung.Comment.Title = erp.TitlePage;
						mappedRung.Comment.Description = erp.Description;
					}
				}
			}

			if (count == 0)
			{
				//STR 210
				var messageToReport = String.Format(ConversionReportResource.EntryNotUsedDroppingTitleDescr, erp.Id, erp.TitlePage, erp.Description);
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgsWithFileLineColumn(null, null, Singleton<ParameterProvider>.Instance.Parameter.ErpSourceProjectRungDescriptionFilePath, erp.Line, erp.Column, 0, 0, messageToReport, null, ConversionReportResource.EntryNotUsedDroppingTitleDescr, MessageImportance.Normal));
			}
		}

		private void AddCommentErpToRung(CommentErp erp, ProjectMapped projectMapped)
		{
			// Ladder and rung numbers come from groups 1 and 2 with leading zeros removed, and an
			// all-zero rung becomes 0, so rung 000 matches rung 0; the ladder number gets no such
			// default. Both lookups ignore case, and a missing ladder or rung is warned.
			var match = MicroLogixConverterRegularExpressions.RegexRungInCommentErp.Match(erp.Id);

			var ladderValue = match.Groups[1].Value;
			ladderValue = ladderValue.TrimStart('0');
			var rungValue = match.Groups[2].Value;
			rungValue = rungValue.TrimStart('0');
			if (0 == rungValue.Length)
			{
				rungValue = "0";
			}

			MappedLadder mappedLadder = projectMapped.Ladders.FirstOrDefault(m => m.Number != null && m.Number.Equals(ladderValue, StringComparison.InvariantCultureIgnoreCase));
			if (mappedLadder == null)
			{
				string messageToReport = string.Format(ConversionReportResource.DroppingLAD, new object[] { ladderValue, erp.Id, erp.TitlePage, erp.Description });
				Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.ErpSourceProjectRungDescriptionFilePath, erp.Line, 0, 0, 0, messageToReport, null, ConversionReportResource.DroppingLAD));
			}
			else
			{
				var mappedRung = mappedLadder.RungsMapped.FirstOrDefault(n => n.Number != null && n.Number.Equals(rungValue, StringComparison.InvariantCultureIgnoreCase));
				if (mappedRung == null)
				{
					string messageToReport = string.Format(ConversionReportResource.DroppingRung, new object[] { ladderValue, rungValue, erp.Id, erp.TitlePage, erp.Description });
					Report.GetReporter().LogWarningEvent(new BuildWarningEventArgs(null, null, Singleton<ParameterProvider>.Instance.Parameter.ErpSourceProjectRungDescriptionFilePath, erp.Line, 0, 0, 0, messageToReport, null, ConversionReportResource.DroppingRung));
				}
				else
				{
					mappedRung.Comment.Title = erp.TitlePage;
					mappedRung.Comment.Description = erp.Description;
				}
			}
		}

		/// <summary>
		/// Convert RSLogix POU name into CCW one.
		/// </summary>
		/// <param name="rsLogixName">xx:xx format. Example 01:03</param>
		/// <returns>A valid name for CCW</returns>
		public string ConvertPouName(string rsLogixName)
		{
			// Indexes MapPrograms by its key, the program number recorded in
			// TranslateProgramNames; an unknown key throws KeyNotFoundException.
			return MapPrograms[rsLogixName].CcwProgramName;
		}

		public string ConvertParameterLiteral(String inputValue, String slcInstructionName)
		{
		    // Replaces the value with the CCW defined word mapped for this instruction and value,
		    // when one exists, and records the pair in MapLiterals. Null or empty input is
		    // returned unchanged and not recorded. The lookup needs an exact match on both parts.
		    String strTemp = inputValue;

			if (!String.IsNullOrEmpty(strTemp))
			{
				String value;
				if (mapCcwDefinedWordsInstruction.TryGetValue(new Tuple<String, String>(slcInstructionName, inputValue), out value))
				{
					strTemp = value;
				}

				MarkUsageOfLiteral(strTemp, inputValue);
			}

			return strTemp;
		}

		private void MarkUsageOfLiteral(String ccwName, String rslogixName)
		{
			// The first RSLogix value seen for a CCW literal is kept; later values for the same
			// name are ignored.
			if (!MapLiterals.ContainsKey(ccwName))
			{
				MapLiterals.Add(ccwName, rslogixName);
			}
		}

		public void MarkUsageOfVariable(String variableName)
		{
			IVariableInitialisation value;
			// Unknown names are ignored; a known entry has NumUsed raised by one. NumUsed is read
			// by interrupt selection and by status-address comment handling.
			MapVariableInitialisation.TryGetValue(variableName, out value);

			if (value != null)
			{
				value.NumUsed++;
			}
		}

		/// <summary>
		/// Used for synonyms. Note that synonyms are usually defined directly in variable initialisation mapping file, 
		/// but some elements can't be defined in this file, they must be created here.
		/// </summary>
		/// <param name="variableName"></param>
		/// <param name="dataType"></param>
		public void CreateGlobalVariable(String variableName, String dataType)
		{
			// Adds a basic entry with the given data type only when the name is absent; an
			// existing entry keeps its type. The new entry has no RsLogixName, so
			// AggregateComments skips it unless one is set later, as
			// AddSynonymInMapVariableInitialisation does.
			IVariableInitialisation value;
			MapVariableInitialisation.TryGetValue(variableName, out value);

			if (value == null)
			{
				value = new VariableInitialisationBasic { DataTypeName = dataType };
				MapVariableInitialisation.Add(variableName, value);
			}
		}
		
		public void MarkUsageOfVariables(IList<MicroLogixTokenData> arglist)
		{
			// Counts the usage of each variable argument and reports undeclared ones as errors at
			// the argument's line and column. Non-variable arguments and a null list are ignored.
			if (arglist != null)
			{
				foreach (var argument in arglist)
				{
					if (argument.TokType == MicroLogixTokenType.Variable)
					{
						IVariableInitialisation value;

						// Indexed addresses are first looked up by their S24-based CCW name; they
						// then also go through the general check below.
						if (argument.VariableStd.IsIndexedAddressing()) // For some file class, necessary value 0 is not added, cannot call GetVariableNameForUsage(), lead to dictionary cannot be find key
						{
							var indirectName = argument.VariableStd.GetS24CcwName();

							MapVariableInitialisation.TryGetValue(indirectName, out value);
							if (value != null)
							{
								value.NumUsed++;
							}
							else
							{
								String message = String.Format(ConversionReportResource.UndeclaredVariable, indirectName);
								Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, parameters.SlcSourceProjectFilePath, argument.Line, argument.Column, 0, 0, message, null, ConversionReportResource.UndeclaredVariable));
							}
						}
                        if (!(argument.TokType == MicroLogixTokenType.Variable && (argument.VariableStd.VariableType == MicroLogixVariableType.Input || argument.VariableStd.VariableType == MicroLogixVariableType.Output) && (argument.VariableStd.SplittedParts[VariableNamePart.BitDelimiter].Length == 0)))
						{	
							int dim;
							String variableNameForUsage = argument.VariableStd.GetVariableNameForUsage(out dim);
							MapVariableInitialisation.TryGetValue(variableNameForUsage, out value);
							bool isValidDimensionIndex = IsValidDimensionIndex(dim, value);
							if (value != null)
							{
								value.NumUsed++;
							}

							// A missing entry, or an index outside the entry's bounds, is an error
							// unless the text matches the indirect-addressing, special-string,
							// unsupported-file or current UDF-name pattern. NumUsed is raised even
							// when the index is out of bounds.
							if (!isValidDimensionIndex || value == null)
							{
								if (!MicroLogixConverterRegularExpressions.VariableIndirectAddressing.IsMatch(argument.TokValue)
								&&  !MicroLogixConverterRegularExpressions.VariableSpecialString.IsMatch(argument.TokValue)
								&&  !MicroLogixConverterRegularExpressions.VariableUnsupportFile.IsMatch(argument.TokValue)
								&&  !MicroLogixConverterRegularExpressions.VariableUdfNameReg.IsMatch(argument.TokValue))
								{
									String message = String.Format(ConversionReportResource.UndeclaredVariable, argument.TokValue);
									Report.GetReporter().LogErrorEvent(new BuildErrorEventArgs(null, null, parameters.SlcSourceProjectFilePath, argument.Line, argument.Column, 0, 0, message, null, ConversionReportResource.UndeclaredVariable));
								}
							}
						}
					}
				}
			}
		}

		private static bool IsValidDimensionIndex(long dimensionIndex, IVariableInitialisation varInit)
		{
			// An index of -1 means the address carries none and always passes. Otherwise the entry
			// must exist with a Dimension and Lower <= index <= Upper: with bounds 0 to 9, index 9
			// passes and 10 fails, as does any index on a scalar entry.
			if (-1 != dimensionIndex)
			{
				if (null != varInit && null != varInit.Dimension && varInit.Dimension.Lower <= dimensionIndex && dimensionIndex <= varInit.Dimension.Upper)
				{
					return true;
				}
				else
				{
					return false;
				}
			}

			return true;
		}
	}
}
