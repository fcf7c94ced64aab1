/*
 * Converts a translated project into an XML project of the target format, writes it to disk and
 * then imports that file into the open project through a core port. Import is the entry point: it
 * stores the literal and variable-initialisation maps, gets the port, creates a project from the
 * library and saves it as a template file, then ConvertToXml fills in define words, global
 * variables, one POU per ladder and the UDFB wrappers in use, and saves the result over the same
 * file. The port then deserializes that file in append mode, and the open project is saved before
 * and after that step. The fields set in Import and ConvertToXml are read by the private helpers,
 * so those helpers only work after Import has set them. CleanUp deletes the intermediate XML
 * folder afterwards.
 */
namespace ZalveLia.MLConverter.CAMCCW
{
	using ZalveLia.Acf;
	using ZalveLia.Acf.Control;
	using ZalveLia.Acf.Core;
	using ZalveLia.Acf.Core.Authoring;
	using ZalveLia.Acf.Core.DistributedComponents;
	using ZalveLia.Acf.Internal.Core.DistributedComponents;
	using ZalveLia.DotNet.Util;
	using ZalveLia.Acf.Core.Rights;
	using ZalveLia.ObviFen.Control;
	using ZalveLia.MLConverter.Comments;
	using ZalveLia.MLConverter.Globalization;
	using ZalveLia.MLConverter.Mapping;
	using log4net;
	using Microsoft.Build.Framework;
	using System;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Globalization;
	using System.IO;
	using System.Linq;
	using System.Security;

	internal class CcwSerializer
	{
		#region Constants

		/// <summary>
		/// Subfolder of the conversion report directory where the intermediate XML project file is
		/// written.
		/// </summary>
		private const string XmlDataFolder = "XMLData";
		/// <summary>
		/// Ladder number that marks the main program; GetLocalVars compares it with each ladder's
		/// Number to choose how locals are declared.
		/// </summary>
		private const string MainProgramID = "2";
		private const string LocalDirection = "Local";

		/// <summary>
		/// Modifier given to locals of the main program; the next constant is the modifier for
		/// locals of every other ladder.
		/// </summary>
		private const string ModifierMain = "Constant";
		private const string ModifierUdfb = "NonRetain";
		private const string LocalKindVar = "Var";
		/// <summary>
		/// A variable name whose first character is this prefix counts as a system variable in
		/// CreateVariable, unless the name also contains StringVariableName.
		/// </summary>
		private const string SystemVariableName = "S";
		private const string StringVariableName = "ST";
		private const string StringTypeValue = "STRING";
		/// <summary>
		/// String size written for variables of type STRING; variables of every other type get "0".
		/// </summary>
		private const string StringSizeDefault = "82";

		#endregion

		#region Fields

		private readonly IMlConverterParameter parameters;

		/// <summary>
		/// STF file names already warned about, so an empty UDFB produces one warning even when
		/// several mapping conditions load it.
		/// </summary>
		private readonly ISet<string> reportedConversionOfEmptyUdfbs = new HashSet<string>();

		/// <summary>
		/// Literal map, set by Import; each entry is reported once, with its value shown before its
		/// key.
		/// </summary>
		private IDictionary<string, string> mapLiterals;

		/// <summary>
		/// Variable initialisations keyed by variable name; GetVariablesToAdd builds the extra
		/// global declarations from them.
		/// </summary>
		private IDictionary<string, IVariableInitialisation> mapVariableInitialisation;

		/// <summary>
		/// Created in ConvertToXml before GetVariablesToAdd runs, which needs its data types and
		/// structures.
		/// </summary>
		private StructureDataProvider structureDataProvider;

		/// <summary>
		/// Core port obtained in Import; it supplies the default file name and extension and
		/// deserializes the written XML file.
		/// </summary>
		private IAcfCorePort xml;

		/// <summary>
		/// Set in Import to the XMLData folder under the report directory; it stays null until
		/// then, and CleanUp then finds no directory to delete.
		/// </summary>
		private string xmlDataPath;

		#endregion

		#region Constructors and Destructors

		/// <summary>
		/// Uses the given conversion parameters; a null argument throws ArgumentNullException.
		/// </summary>
		public CcwSerializer(IMlConverterParameter parameters)
		{
			if(parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}

			this.parameters = parameters;
		}

		/// <summary>
		/// Takes the parameters from the ParameterProvider singleton and throws
		/// InvalidOperationException if it has none.
		/// </summary>
		public CcwSerializer()
		{
			parameters = Singleton<ParameterProvider>.Instance.Parameter;
			if(parameters == null)
			{
				throw new InvalidOperationException("Singleton<ParameterProvider>.Instance.Parameter is null.");
			}
		}

		#endregion

		private static ProjectDefineWordsDefineWord ProjectDefineWord
		{
			get
			{
				return new ProjectDefineWordsDefineWord
				{
					Name = Singleton<ElementNameMapping>.Instance.DefinedWordMicroLogixToMicro800ConverterVersionName,
					Define = "'" + AssemblyInformation.FileVersion + "'",
					Comment = CCWProjectTemplateResource.MicroLogixConverterVersionComment,
					Access = "UserDefined",
				};
			}
		}

		#region Public Methods and Operators

		/// <summary>
		/// localVar maps a variable name to a ladder number: those names are left out of the global
		/// variables and declared as locals of the ladder with that number.
		/// </summary>
		public void Import(
			ProjectMapped translatedProject,
			IDictionary<string, IVariableInitialisation> mapVariableInitialisation,
			IDictionary<string, string> mapLiterals,
			Dictionary<string, string> localVar)
		{
			if(translatedProject == null)
			{
				throw new ArgumentNullException("translatedProject");
			}

			if(mapVariableInitialisation == null)
			{
				throw new ArgumentNullException("mapVariableInitialisation");
			}

			if(mapLiterals == null)
			{
				throw new ArgumentNullException("mapLiterals");
			}

			this.mapVariableInitialisation = mapVariableInitialisation;
			this.mapLiterals = mapLiterals;
			// The port must be obtained before any path is built, because its default file name
			// and extension name the XML file.
			this.xml = CCWCamProvider.GetAcfCorePort();
			if(this.xml == null)
			{
				throw new InvalidOperationException("Cannot obtain IAcfCorePort");
			}

			// Publishes the port's default extension through the XOptions singleton before any
			// file is written.
			Singleton<XOptions>.Instance.FileDefaultExtension = this.xml.FileDefaultExtension;
			this.xmlDataPath = Path.Combine(this.parameters.ConversionReportDirectoryPath, XmlDataFolder);

			var xProjectFactory = new XCcwProjectFactory();
			var xmlProject = xProjectFactory.CreateNewXProject(CCWCamProvider.GetIsa5Library());
			
			// Writes the freshly created project first, creating the folder if needed;
			// ConvertToXml later overwrites the same file with the filled project.
			this.SaveXmlProject(xmlProject);
			this.ConvertToXml(translatedProject, xmlProject, localVar);
			SaveCcwProject();

			// The same path SaveXmlProject writes to, so the deserializer reads the project that
			// ConvertToXml saved.
			var xmlFilePath = Path.Combine(
				this.xmlDataPath,
				Path.ChangeExtension(this.xml.FileDefaultName, this.xml.FileDefaultExtension));
			// Appends the file's content into the current project, recursively and keeping element
			// identity, with a filter callback that returns false for every call.
			var arguments = new AcfCorePortArguments
			{
				FilePath = xmlFilePath,
				IsIncludingAnnex = false,
				Recursive = true,
				PreserveIdentity = true,
				ContentFilterCallback = this.ContentFilterCallback,
				IsAppend = true
			};
			this.xml.Deserialize(arguments);
			SaveCcwProject();
			// Messages gathered during deserialization are forwarded to the conversion report only
			// after the project has been saved again.
			foreach(var message in arguments.Messages)
			{
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(message, null, message, MessageImportance.Normal));
			}
		}

		/// <summary>
		/// Deletes the XML folder and everything in it, if it exists.
		/// </summary>
		public void CleanUp()
		{
			try
			{
				if(Directory.Exists(this.xmlDataPath))
				{
					Directory.Delete(this.xmlDataPath, true);
				}
			}
			catch(Exception ex)
			{
				// Argument, access, IO and security failures only log a warning so that cleanup
				// cannot end the run; any other exception is rethrown unchanged.
				if(
					ex is ArgumentException || ex is UnauthorizedAccessException || ex is IOException
					|| ex is SecurityException)
				{
					Log.GetLogger().Warn("Cannot clean up: " + this.xmlDataPath, ex);
				}
				else
				{
					throw;
				}
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Filter handed to the deserializer; it ignores both arguments and always answers false.
		/// </summary>
		private bool ContentFilterCallback(object sender, string flag)
		{
			return false;
		}

		/// <summary>
		/// Creates the folder if it is missing and writes the project to the file named by the
		/// port's default name and extension, replacing any earlier copy.
		/// </summary>
		private void SaveXmlProject(Project xmlProject)
		{
			if(!Directory.Exists(this.xmlDataPath))
			{
				Directory.CreateDirectory(this.xmlDataPath);
			}

			var xmlFilePath = Path.Combine(
				this.xmlDataPath,
				Path.ChangeExtension(this.xml.FileDefaultName, this.xml.FileDefaultExtension));
			Project.Save(xmlProject, xmlFilePath);
		}

		/// <summary>
		/// Adds one normal-importance message per literal mapping, formatting the value first and
		/// the key second.
		/// </summary>
		private void ReportLiteralMappingInformation()
		{
			foreach(var literalMap in this.mapLiterals)
			{
				Report.GetReporter().LogMessageEvent(new BuildMessageEventArgs(
					string.Format(
						ConversionReportResource.LiteralTranslation,
						literalMap.Value,
						literalMap.Key),
					null,
					ConversionReportResource.LiteralTranslation,
					MessageImportance.Normal));
			}
		}
		
		/// <summary>
		/// Keeps each global whose name is not a key of localVar, in the original order; for
		/// globals A, B, C and localVar {B:"3"}, the result is A, C.
		/// </summary>
		private List<Variable> FilterGloableXml(List<Variable> xmlGlobalVariables, Dictionary<string, string> localVar)
		{
			var result = new List<Variable>();
			foreach(var item in xmlGlobalVariables)
			{
				if(!localVar.ContainsKey(item.Name))
				{
					result.Add(item);
				}
			}
			
			return result;
		}

		/// <summary>
		/// Fills the template project in place and saves it. It works on the first configuration
		/// and its first resource; Enumerable.First throws if either collection is empty.
		/// </summary>
		private void ConvertToXml(ProjectMapped translatedProject, Project xmlProject, Dictionary<string, string> localVar)
		{
			// The GUID service may be missing; each POU then gets a GUID from System.Guid instead.
			var guidService = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(SGuidService)) as IGuidService;
			
			// For now, we are assuming there is only one XDevice and one XResouce.
			var xmlDevice = xmlProject.XConfigurations.First();
			var xmlResource = xmlDevice.XResources.First();
			
			// PROJECT DEFINE WORD
			var projectDefineWord = xmlProject.DefineWords != null ? xmlProject.DefineWords.ToList() : new List<ProjectDefineWordsDefineWord>();
			var newDefineWord = ProjectDefineWord;
			projectDefineWord.Add(newDefineWord);
			if(translatedProject.DefinedWords != null)
			{
				foreach(var item in translatedProject.DefinedWords)
				{
					projectDefineWord.Add(new ProjectDefineWordsDefineWord
						{
							Name = item.Word,
							Define = item.Equivalent,
							Comment = item.Comment,
							Access = "UserDefined",
						});
				}
			}

			xmlProject.DefineWords = projectDefineWord.ToArray();

			// Literal mappings are reported once per conversion, before any variable or POU is
			// processed.
			this.ReportLiteralMappingInformation();

			// GetVariablesToAdd, called a few lines below, throws unless this provider is set and
			// its project has data types and structures.
			this.structureDataProvider = new StructureDataProvider();
			this.structureDataProvider.XmlProject = xmlProject;
			
			// Only checks that the translated device name is non-empty and throws if it is not; no
			// name is changed.
			ChangeDeviceName(translatedProject.DeviceName);
			
			//
			// GLOBAL VARIABLES
			//
			var xmlGlobalVariables = xmlResource.GlobalVars != null ? xmlResource.GlobalVars.ToList() : new List<Variable>();
						
			// Global order is template globals, then globals built from the initialisation map,
			// then translated variables. The unfiltered list is kept in xmlGlobalVariables so
			// GetLocalVars can still copy the globals that localVar moves into ladders.
			xmlGlobalVariables.AddRange(this.GetVariablesToAdd(xmlDevice, xmlResource));
			xmlGlobalVariables.AddRange(translatedProject.Variables);
			xmlResource.GlobalVars = FilterGloableXml(xmlGlobalVariables, localVar).ToArray();

			//
			// POUS - PROGRAM, FUNCTION, or FUNCTIONBLOCK
			//
			var xmlPous = xmlResource.Pous;
			// A template without POU containers gets one empty container, so the rest of the
			// method can always use the first one.
			if(xmlPous == null || !xmlPous.Any())
			{
				xmlPous = new[] { new ResourcePous() };
			}

			// Null declaration arrays are replaced with empty ones so that the ToList calls below
			// cannot fail.
			var xmlPou = xmlPous.First();
			if(xmlPou.Program == null)
			{
				xmlPou.Program = new List<ResourcePousProgram>().ToArray();
			}

			if(xmlPou.FunctionBlock == null)
			{
				xmlPou.FunctionBlock = new List<ResourcePousFunctionBlock>().ToArray();
			}

			if(xmlPou.Function == null)
			{
				xmlPou.Function = new List<ResourcePousFunction>().ToArray();
			}
			
			// Declarations are collected in these lists while ladders and UDFBs are added, and
			// written back to the container after the loops.
			var xmlPrograms = xmlPou.Program.ToList();
			var xmlFunctionblocks = xmlPou.FunctionBlock.ToList();
			var xmlFunctions = xmlPou.Function.ToList();

			// The selection singleton names the current configuration and resource, and each
			// ladder's POU is set before its body is converted.
			Singleton<Selection>.Instance.Configuration = new Acf61131Configuration() { Name = xmlDevice.Name };
			Singleton<Selection>.Instance.Resource = new Acf61131Resource() { Name = xmlResource.Name };

			foreach(var ladder in translatedProject.Ladders)
			{
				var pouName = ladder.PouName;
				Singleton<Selection>.Instance.Pou = new Acf61131Pou() { Name = pouName };

				// Converts the ladder to its text body, which becomes the content of the new POU.
				var ladderInstance = new Ladder(ladder.PouKind, pouName, ladder);
				string ladderBody = ladderInstance.ConvertToStf();

				var guid = guidService == null ? System.Guid.NewGuid().ToString() : guidService.NewGuid().ToString();
				// Besides building the POU, this appends a matching program, function block or
				// function declaration to one of the three lists.
				var xmlPouItem = CreateXmlPou(pouName, guid, ladderBody, ladder, xmlPrograms, xmlFunctionblocks, xmlFunctions);
				
				// Runs after CreateXmlPou has merged the ladder's own variables, so those come
				// before the locals copied from globals.
				xmlPouItem.LocalVars = this.GetLocalVars(xmlGlobalVariables, ladder, xmlPouItem, localVar);
				
				xmlResource.XPous.Add(xmlPouItem);
			}

			//
			// INCLUDE USED UDFBs IN THE CONVERTED CCWPROJECT
			foreach(var udfbMapKvp in Singleton<Mapping>.Instance.MapConversionData)
			{
				var udfbMapping = udfbMapKvp.Value;
				// A mapping counts if it is used at least once, or if the parameters ask for every
				// UDFB to be imported.
				if(udfbMapping.NumberOfUsage > 0 || this.parameters.ImportAllUdfbIntoConvertedProject)
				{
					if(udfbMapping.Conditions != null && udfbMapping.Conditions.Any())
					{
						foreach(var condition in udfbMapping.Conditions)
						{
							// A condition is only processed when it has an exchange file and the
							// mapping has rules; other conditions are skipped without a message.
							if(condition != null && condition.Exchange != null
								&& condition.Exchange.File != null && udfbMapping.Rule != null)
							{
								// File is the UDFB wrapper file which will be added to the CCW project.
								if(condition.NumberOfUses > 0 || this.parameters.ImportAllUdfbIntoConvertedProject)
								{
									// A wrapper with an empty file name throws
									// InvalidDataException and ends the conversion.
									var xudfbFileName = condition.Exchange.File.GetFileName();
									if(!string.IsNullOrEmpty(xudfbFileName))
									{
										var xFb = Pou.Load(xudfbFileName);
										// Compared by name against every POU already in the
										// resource, including the ladders added above, so a
										// wrapper used by several conditions is added once.
										var isXFbAdded = xmlResource.XPous.Any(p => p.Name.Equals(xFb.Name));
										// Functions get a function declaration and no
										// dependencies; all other wrappers are handled as function
										// blocks.
										if(this.IsFunction(condition, udfbMapping))
										{
											var xFunction = CreateFunctionDefinition(xFb);
											if(!isXFbAdded)
											{
												xmlFunctions.Add(xFunction);
												xmlResource.XPous.Add(xFb);
											}
										}
										else
										{
											var xFbMaker = CreateFBDefinition(xFb);
											if(!isXFbAdded)
											{
												xmlFunctionblocks.Add(xFbMaker);
												xmlResource.XPous.Add(xFb);
											}

											// The empty-body warning runs even when the block was
											// already added; ReportEmptyUdfbConversion keeps it to
											// one warning per block.
											if(xFb.IsPouBodyEmpty())
											{
												this.ReportEmptyUdfbConversion(xmlDevice, xmlResource, xFbMaker.Name);
											}

											// Dependencies are the exchange files of the
											// condition's additionals followed by the exchange's
											// own dependency files.
											var dependencyPous = new List<WrapperFile>();
											if(condition.Additionals != null)
											{
												foreach(var additional in condition.Additionals)
												{
													dependencyPous.Add(additional.Exchange.File);
												}
											}

											if(condition.Exchange.DependencyFiles != null)
											{
												dependencyPous.AddRange(condition.Exchange.DependencyFiles);
											}

											IncludeDependencyPous(dependencyPous, xmlResource, xmlFunctionblocks);
										}
									}
									else
									{
										throw new InvalidDataException("Invalid mapping file for " + udfbMapping.MLName + " . There is no UDFB or UDF wrapper file specified.");
									}
								}
							}
						}
					}
				}
				else
				{
					Log.GetLogger().Info("UDFB wrapper " + udfbMapping.MLName + " is unused in the imported project. Thus, it is not imported.");
				}
			}

			// Writes the collected declarations back, then places the container back as the
			// resource's single POU array.
			xmlPou.Program = xmlPrograms.ToArray();
			xmlPou.FunctionBlock = xmlFunctionblocks.ToArray();
			xmlPou.Function = xmlFunctions.ToArray();
			
			xmlPous[0] = xmlPou;
			xmlResource.Pous = xmlPous.ToArray();

			// Overwrites the template file written by Import with the filled project.
			this.SaveXmlProject(xmlProject);

			MappingNameProvider.ReportItemsAlreadyExistingInProjectTemplate(xmlProject);
			MappingNameProvider.ReportItemsMissingInProjectTemplate(xmlProject);
		}

		/// <summary>
		/// The first mapping rule whose Name equals condition.Rule decides; if no rule matches or
		/// any input or rule list is null, the answer is false and the wrapper is treated as a
		/// function block.
		/// </summary>
		private bool IsFunction(Condition condition, InstructionMappingMicroLogixCcwVersionInstruction udfbMapping)
		{
			if(condition == null || condition.Rule == null || udfbMapping == null || udfbMapping.Rule == null)
			{
				return false;
			}

			var fbType = FbInstanceType.None;
			foreach(var rule in udfbMapping.Rule)
			{
				if(rule.Name == condition.Rule)
				{
					fbType = rule.FbInstanceType;
					break;
				}
			}

			return fbType == FbInstanceType.Function;
		}
		
		/// <summary>
		/// Gathers the names that localVar assigns to this ladder's number, sizes the array for the
		/// POU's existing locals plus those names, and puts the existing locals first. It then adds
		/// a local copy of each matching global, made in the main-program form when the ladder
		/// number is "2".
		/// </summary>
		private Variable[] GetLocalVars(List<Variable> xmlGlobalVariables, MappedLadder translatedLadder, Pou xmlPou, Dictionary<string, string> localVar)
		{
			Variable[] retVal;
			List<string> localVariables = localVar
				.Where(x => x.Value.Equals(translatedLadder.Number))
				.Select(x => x.Key).ToList();

			var index = 0;
			if(xmlPou.LocalVars != null)
			{
				retVal = new Variable[localVariables.Count + xmlPou.LocalVars.Length];
				foreach(var xmlLocalVar in xmlPou.LocalVars)
				{
					retVal[index++] = xmlLocalVar;
				}
			}
			else
			{
				retVal = new Variable[localVariables.Count];
			}

			var isMain = translatedLadder.Number.Equals(MainProgramID);
			foreach(var xmlGlobalVar in xmlGlobalVariables)
			{
				if(localVariables.Contains(xmlGlobalVar.Name))
				{
					retVal[index++] = LocalVariableCreate(xmlGlobalVar, isMain);
				}	
			}

			return retVal;
		}

		/// <summary>
		/// Copies the global's declaration into a local (Var) declaration with an empty address and
		/// a string size of "82" for STRING or "0" otherwise; a null input gives null.
		/// </summary>
		private static Variable LocalVariableCreate(Variable variableInput, bool isMain)
		{
			if(variableInput == null)
			{
				return null;
			}

			Variable retVal;
			string stringSize = variableInput.DataType == StringTypeValue ? StringSizeDefault : "0";

			// Main-program locals get the Constant modifier and the Local direction; other locals
			// get NonRetain, no direction, and empty retain flags and group name.
			if(isMain)
			{
				retVal = new Variable()
							{
								Name = variableInput.Name, DataType = variableInput.DataType,
								AccessRights = variableInput.AccessRights,
								InitialValue = variableInput.InitialValue, Direction = LocalDirection,
								Dimension = variableInput.Dimension, Comment = variableInput.Comment,
								CommentFields = variableInput.CommentFields, Alias = variableInput.Alias,
								Address = string.Empty, Modifier = ModifierMain, Kind = LocalKindVar,
								StringSize = stringSize, Attributes = "0"
							};
			}
			else
			{
				retVal = new Variable()
							{
								Name = variableInput.Name, DataType = variableInput.DataType,
								InitialValue = variableInput.InitialValue, Comment = variableInput.Comment,
								Address = string.Empty, Modifier = ModifierUdfb, Kind = LocalKindVar,
								Alias = variableInput.Alias, AccessRights = variableInput.AccessRights,
								StringSize = stringSize, RetainFlags = string.Empty,
								CommentFields = variableInput.CommentFields, Attributes = "0",
								GroupName = string.Empty, Dimension = variableInput.Dimension
							};
			}

			return retVal;
		}

		/// <summary>
		/// Loads each non-null dependency with a non-empty file name and adds both its POU and a
		/// function block declaration. It skips a dependency when either a POU or a declaration
		/// with that name already exists; null entries and empty names are skipped without a
		/// message.
		/// </summary>
		private static void IncludeDependencyPous(
			IEnumerable<WrapperFile> dependencyFiles,
			Resource xmlResource,
			List<ResourcePousFunctionBlock> xmlFunctionblocks)
		{
			if(dependencyFiles == null)
			{
				throw new ArgumentNullException("dependencyFiles");
			}

			if(xmlResource == null)
			{
				throw new ArgumentNullException("xmlResource");
			}

			if(xmlFunctionblocks == null)
			{
				throw new ArgumentNullException("xmlFunctionblocks");
			}

			foreach(var auxiliary in dependencyFiles)
			{
				if(auxiliary != null)
				{
					var xAuxiliaryFileName = auxiliary.GetFileName();
					if(!string.IsNullOrEmpty(xAuxiliaryFileName))
					{
						var xPou = Pou.Load(xAuxiliaryFileName);
						var xFbMaker = CreateFBDefinition(xPou);

						// Make sure there is no previously added UDFB with same name in the resource
						bool isAdded = false;
						foreach(var item in xmlResource.XPous)
						{
							if(item.Name.Equals(xPou.Name))
							{
								isAdded = true;
								break;
							}
						}

						if(!isAdded)
						{
							foreach(var item in xmlFunctionblocks)
							{
								if(item.Name.Equals(xFbMaker.Name))
								{
									isAdded = true;
									break;
								}
							}
						}

						if(!isAdded)
						{
							xmlFunctionblocks.Add(xFbMaker);
							xmlResource.XPous.Add(xPou);
						}
					}
				}
			}
		}

		/// <summary>
		/// Copies the POU's name and GUID. The language is LD unless the body has content, in which
		/// case it is read from that content.
		/// </summary>
		private static ResourcePousFunctionBlock CreateFBDefinition(Pou xmlPou)
		{
			var name = xmlPou.Name;
			var guid = xmlPou.ElementGuid;
			var language = AcfLanguageContainerKind.LD;
			if(xmlPou.PouBody != null && !string.IsNullOrEmpty(xmlPou.PouBody.Content))
			{
				language = Ladder.GetLanguageFromContent(xmlPou.PouBody.Content);
			}

			var text = language.ToString();

			var retVal = new ResourcePousFunctionBlock()
							{
								Name = name,
								Language = text,
								ElementGuid = guid
							};

			return retVal;
		}

		/// <summary>
		/// Same as CreateFBDefinition but produces a function declaration.
		/// </summary>
		private static ResourcePousFunction CreateFunctionDefinition(Pou xmlPou)
		{
			var name = xmlPou.Name;
			var guid = xmlPou.ElementGuid;
			var language = AcfLanguageContainerKind.LD;
			if(xmlPou.PouBody != null && !string.IsNullOrEmpty(xmlPou.PouBody.Content))
			{
				language = Ladder.GetLanguageFromContent(xmlPou.PouBody.Content);
			}

			var text = language.ToString();

			var retVal = new ResourcePousFunction()
			{
				Name = name,
				Language = text,
				ElementGuid = guid
			};

			return retVal;
		}

		/// <summary>
		/// Builds the key from the device, resource and POU names, and logs the empty-UDFB warning
		/// only the first time each key is seen by this serializer.
		/// </summary>
		private void ReportEmptyUdfbConversion(
			Configuration xmlDevice,
			Resource xmlResource,
			string pouName)
		{
			var stfFileName = Ladder.GetStfFilename(xmlDevice.Name, xmlResource.Name, pouName);

			if(!this.reportedConversionOfEmptyUdfbs.Contains(stfFileName))
			{
				this.reportedConversionOfEmptyUdfbs.Add(stfFileName);
				Report.GetReporter().LogWarningEvent(
					new BuildWarningEventArgs(
						null,
						null,
						stfFileName,
						0,
						0,
						0,
						0,
						string.Format(ConversionReportResource.EmptyUDFBConversion, pouName),
						null,
						ConversionReportResource.EmptyUDFBConversion));
			}
		}

		/// <summary>
		/// Builds an LD POU with the ladder's comment as its single text line and the converted
		/// body, then adds its declaration. The ladder's own variables are appended to any locals;
		/// LocalVars stays null when there are none.
		/// </summary>
		private static Pou CreateXmlPou(
			string pouName,
			string guid,
			string body,
			MappedLadder translatedLadder,
			List<ResourcePousProgram> programs,
			List<ResourcePousFunctionBlock> functionblocks,
			List<ResourcePousFunction> functions)
		{
			var retVal = new Pou()
							{
								Name = pouName,
								ElementGuid = guid,
								SingleTextLine = translatedLadder.Comment,
								Localization = "Prj",
								Language = "LD",
								GenerateSymbMon = true,
								GenerateSymbMonSpecified = true,
								PouBody = new NodeType()
											 {
												 Content = body
											 }
							};

			// The lists are changed in place; of the ref arguments, only the POU's FunctionBlock
			// or Function member is assigned.
			AddNewItemsForXmlPou(pouName, guid, ref translatedLadder, ref programs, ref retVal, ref functionblocks, ref functions);
			var xmlLocalVars = retVal.LocalVars == null ? new List<Variable>() : retVal.LocalVars.ToList();
			xmlLocalVars.AddRange(translatedLadder.Variables);
			if(xmlLocalVars.Any())
			{
				retVal.LocalVars = xmlLocalVars.ToArray();
			}

			return retVal;
		}

		/// <summary>
		/// Adds one LD declaration to the list that matches the ladder's POU kind. Function blocks
		/// and functions also get a single symbol-monitoring entry with SymbMonExtraBytes "128" if
		/// the POU has none yet, and any other kind throws NotImplementedException.
		/// </summary>
		private static void AddNewItemsForXmlPou(string pouName, string guid, ref MappedLadder translatedLadder, ref List<ResourcePousProgram> programs, ref Pou xmlPou, ref List<ResourcePousFunctionBlock> functionblocks, ref List<ResourcePousFunction> functions)
		{
			var pouKind = translatedLadder.PouKind;
			switch(pouKind)
			{
				case AcfPouKind.Program:
					ResourcePousProgram xmlProgram = GetProgramDefination(translatedLadder, pouName, guid);
					programs.Add(xmlProgram);
					break;
				case AcfPouKind.FunctionBlock:
					var xmlFunctionblock = new ResourcePousFunctionBlock()
												{
													Name = pouName,
													Language = "LD",
													ElementGuid = guid,
												};
					functionblocks.Add(xmlFunctionblock);

					if(xmlPou.FunctionBlock == null)
					{
						xmlPou.FunctionBlock = new[]
						{
							new PouFunctionBlock()
							{
								SymbMonExtraBytes = "128"
							}
						};
					}

					break;
				case AcfPouKind.Function:
					var xmlFunction = new ResourcePousFunction()
					{
						Name = pouName,
						Language = "LD",
						ElementGuid = guid,
					};
					functions.Add(xmlFunction);

					if (xmlPou.Function == null)
					{
						xmlPou.Function = new[]
						{
							new PouFunction()
							{
								SymbMonExtraBytes = "128"
							}
						};
					}

					break;
				default:
					throw new NotImplementedException(pouKind + " POU kind translation is not supported.");
			}
		}

		/// <summary>
		/// The interrupt name and value are copied only when they are non-empty; otherwise the
		/// declaration keeps its defaults.
		/// </summary>
		private static ResourcePousProgram GetProgramDefination(MappedLadder translatedLadder, string pouName, string guid)
		{
			var retVal = new ResourcePousProgram()
							{
								Name = pouName,
								Language = "LD",
								ElementGuid = guid
							};

			if(!string.IsNullOrEmpty(translatedLadder.Interrupt))
			{
				retVal.Interrupt = translatedLadder.Interrupt;
			}

			if(!string.IsNullOrEmpty(translatedLadder.InterruptValue))
			{
				retVal.InterruptValue = translatedLadder.InterruptValue;
			}

			return retVal;
		}

		/// <summary>
		/// Builds global declarations from the initialisation map by branching on each entry's data
		/// type. INT, DINT and REAL use the plain initial-value builder (its flag is true only for
		/// REAL), structures use the struct builder, and an empty data type adds nothing. Any other
		/// type falls back to the plain builder. Entries for which CreateVariable returns null are
		/// dropped.
		/// </summary>
		private IEnumerable<Variable> GetVariablesToAdd(Configuration xmlDevice, Resource xmlResource)
		{
			if(this.structureDataProvider.ProjectDataTypes == null)
			{
				throw new InvalidOperationException("_projectDataTypes must be set in the XML project.");
			}

			if(this.structureDataProvider.IsNullStruct())
			{
				throw new InvalidOperationException("Structures must be added in the XML project.");
			}

			var retVal = new List<Variable>();
			// Globals already present in the template, keyed by name, decide below whether an
			// address without a data type maps onto an existing variable.
			var mlVariableNameVsAcfVariable = GetGlobalVariablesInPrjTemplate(xmlDevice, xmlResource);

			foreach(var variableInit in this.mapVariableInitialisation)
			{
				if(variableInit.Value.DataTypeName == "INT" || variableInit.Value.DataTypeName == "DINT")
				{
					var initialValues = InitialValueBuilder.ComputeCsvInitialValues(variableInit.Value, false);
					var variable = CreateVariable(variableInit.Key, variableInit.Value, initialValues);
					if(variable != null)
					{
						retVal.Add(variable);
					}
				}
				else if(variableInit.Value.DataTypeName == "REAL")
				{
					var initialValues = InitialValueBuilder.ComputeCsvInitialValues(variableInit.Value, true);
					var variable = CreateVariable(variableInit.Key, variableInit.Value, initialValues);
					if(variable != null)
					{
						retVal.Add(variable);
					}
				}
				else if(this.structureDataProvider.IsStructDataType(variableInit.Value.DataTypeName))
				{
					var structDataType = this.structureDataProvider.GetCurrentStruct(variableInit.Value.DataTypeName);
					IList<Tuple<int, bool, string>> initialValuesTypeSize = null;
					if(variableInit.Value.DataTypeName.Equals(this.structureDataProvider.TimerStruct.Name))
					{
						// The timer structure gets a fixed list of three tuples for the struct
						// builder; every other structure passes null.
						initialValuesTypeSize = new List<Tuple<int, bool, string>>
						{
							new Tuple<int, bool, string>(9, true, "0.001"),
							new Tuple<int, bool, string>(10, true, "1.0"),
							new Tuple<int, bool, string>(10, false, "0.01")
						};
					}

					var initialValues = InitialValueBuilder.ComputeCsvInitialValuesForAStruct(variableInit.Value, structDataType, initialValuesTypeSize);
					var variable = CreateVariable(variableInit.Key, variableInit.Value, initialValues);
					if(variable != null)
					{
						retVal.Add(variable);
					}
				}
				else if(string.IsNullOrEmpty(variableInit.Value.DataTypeName))
				{
					// With no data type, the key is used directly as the variable name, and no new
					// global is added for it.
					var addressName = variableInit.Key;
					var variableName = addressName;
					var isConvertToGlobalVariable = mlVariableNameVsAcfVariable.ContainsKey(variableName);
					// This declaration is only a source of comment and alias for the template
					// global and for the report; it is never added to the result.
					var variable = CreateVariable(variableInit.Key, variableInit.Value, string.Empty);

					if(isConvertToGlobalVariable)
					{
						var globalVar = mlVariableNameVsAcfVariable[variableName];
						if(globalVar != null)
						{
							var iec61131Variable = globalVar as IIsa5Variable;
							if(iec61131Variable != null)
							{
								// Names that are values of the synonym map cannot take comments,
								// so the aggregated comments, joined with "; ", are reported
								// instead. Any other name has its comment and alias copied onto
								// the template global.
								if(MicroLogixVariable.MapRsLogixVariableBoolToCcwSysVarSynonym.ContainsValue(variableInit.Key))
								{
									var localComments = string.Join("; ", variableInit.Value.CommentsAggregated);
									if(!string.IsNullOrWhiteSpace(localComments))
									{
										var messageComment = string.Format(
											ConversionReportResource.DescriptionOfVariableCannotBeAddedToSynonym,
											variableInit.Value.RsLogixName,
											variableInit.Key,
											localComments);
										Report.GetReporter()
											.LogMessageEvent(
												new BuildMessageEventArgs(
													messageComment,
													null,
													ConversionReportResource.DescriptionOfVariableCannotBeAddedToSynonym,
													MessageImportance.Normal));
									}
								}
								else if(variable != null)
								{
									iec61131Variable.Comment = variable.Comment;
									iec61131Variable.Alias = variable.Alias;
								}
							}
						}
					}

					// Report the status of conversion of RSLogix variable:
					if(variableInit.Value.NumUsed > 0)
					{
						if(isConvertToGlobalVariable)
						{
							Report.GetReporter().LogMessageEvent(
								new BuildMessageEventArgs(
									string.Format(
										ConversionReportResource.VariableConvertedTo,
										variableInit.Value.RsLogixName,
										variableName),
									null,
									ConversionReportResource.VariableConvertedTo,
									MessageImportance.Normal));
						}
						else
						{
							Report.GetReporter().LogWarningEvent(
								new BuildWarningEventArgs(
									null,
									null,
									null,
									0,
									0,
									0,
									0,
									string.Format(
										ConversionReportResource.VariableNotImported,
										variableInit.Value.RsLogixName,
										variableName),
									null,
									ConversionReportResource.VariableNotImported));
							if(!string.IsNullOrEmpty(variable.Alias) && !string.IsNullOrEmpty(variable.Comment))
							{
								var messageSymbolAndDescription = string.Format(
									ConversionReportResource.forAddress_SymbolDescriptionNotConverted,
									variableInit.Value.RsLogixName,
									variable.Alias,
									variable.Comment);
								Report.GetReporter()
									.LogMessageEvent(
										new BuildMessageEventArgs(
											messageSymbolAndDescription,
											null,
											ConversionReportResource.forAddress_SymbolDescriptionNotConverted,
											MessageImportance.Normal));
							}
							else if(!string.IsNullOrEmpty(variable.Comment))
							{
								var messageDescription = string.Format(
									ConversionReportResource.forAddress_DescriptionNotConverted,
									variableInit.Value.RsLogixName,
									variable.Comment);
								Report.GetReporter()
									.LogMessageEvent(
										new BuildMessageEventArgs(
											messageDescription,
											null,
											ConversionReportResource.forAddress_DescriptionNotConverted,
											MessageImportance.Normal));
							}
							else if(!string.IsNullOrEmpty(variable.Alias))
							{
								var messageSymbol = string.Format(
									ConversionReportResource.forAddress_SymbolNotConverted,
									variableInit.Value.RsLogixName,
									variable.Alias);
								Report.GetReporter()
									.LogMessageEvent(
										new BuildMessageEventArgs(
											messageSymbol,
											null,
											ConversionReportResource.forAddress_SymbolNotConverted,
											MessageImportance.Normal));
							}
						}
					}
				}
				else
				{
					// Any other data type gets plain initial values computed with the flag false;
					// a null initialisation gets a warning and an empty value.
					string initialValues;
					if(variableInit.Value != null)
					{
						initialValues = InitialValueBuilder.ComputeCsvInitialValues(variableInit.Value, false);
					}
					else
					{
						InitialValueBuilder.DisplayWarningInitialValueNotImported(variableInit.Value);
						initialValues = string.Empty;
					}

					var variable = CreateVariable(variableInit.Key, variableInit.Value, initialValues);
					if(variable != null)
					{
						retVal.Add(variable);
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Creates the variable declaration.
		/// </summary>
		/// <param name="variableName">Name of the variable.</param>
		/// <param name="variableInit">The variable initialisation.</param>
		/// <param name="initialValues">The initial values.</param>
		/// <returns>
		/// Variable declaration
		/// </returns>
		private Variable CreateVariable(
			string variableName,
			IVariableInitialisation variableInit,
			string initialValues)
		{
			// Returns null when the variable is dropped, which callers check before adding it.
			Variable retVal = null;
			var toAdd = true;

			// Convert the system variable (S:xx). But not STRING created userfloat synonym.
			if(variableName.First().ToString().Equals(SystemVariableName)
				&& !variableName.Contains(StringVariableName))
			{
				if(variableInit.NumUsed <= 0)
				{
					toAdd = false;
				}
			}
			else if(MicroLogixVariable.MapRsLogixVariableBoolToCcwSysVarSynonym.ContainsKey(variableName))
			{
				toAdd = false;
			}

			if(toAdd || this.parameters.ImportAllUdfbIntoConvertedProject)
			{
				string comment;
				var commentFields = string.Empty;
				// Scalars get the single-line text plus the lone aggregated comment, or the
				// compacted comma-joined list when there are several; arrays put that compacted
				// list in CommentFields instead.
				if(variableInit.Dimension == null)
				{
					comment = string.IsNullOrEmpty(variableInit.SingleLineOfText)
								? string.Empty
								: variableInit.SingleLineOfText;
					if(variableInit.CommentsAggregated.Count == 1)
					{
						comment = comment + variableInit.CommentsAggregated[0];
					}
					else if(variableInit.CommentsAggregated.Count > 0)
					{
						comment = comment
								+ InitialValueBuilder.CompactNotation(string.Join(",", variableInit.CommentsAggregated));
					}
				}
				else
				{
					comment = string.IsNullOrEmpty(variableInit.SingleLineOfText)
								? string.Empty
								: variableInit.SingleLineOfText;
					if(variableInit.CommentsAggregated.Count > 0)
					{
						commentFields = InitialValueBuilder.CompactNotation(
							string.Join(",", variableInit.CommentsAggregated));
					}
				}

				Dimension dimension = null;
				// Bounds are written with the invariant culture, so they never depend on the
				// machine's number format; scalars keep a null dimension.
				if(variableInit.Dimension != null)
				{
					dimension = new Dimension
					{
						Lower = variableInit.Dimension.Lower.ToString(CultureInfo.InvariantCulture),
						Upper = variableInit.Dimension.Upper.ToString(CultureInfo.InvariantCulture)
					};
				}

				var symbolCount = 0;
				var aliasSymbol = string.Empty;
				// The alias is the symbol of the last EAS comment whose data file converts to this
				// variable name and has a non-empty symbol.
				foreach(var commentEas in variableInit.CommentsEas.Values)
				{
					if(
						string.Compare(
							new MicroLogixVariable(commentEas.DataFile).GetVariableNameAsCcw(),
							variableName,
							StringComparison.InvariantCulture) == 0 && !string.IsNullOrEmpty(commentEas.Symbol))
					{
						symbolCount++;
						aliasSymbol = commentEas.Symbol;
					}
				}
				
				// Every variable built here is a read-write global; the dimension array always
				// holds one element, which is null for scalars.
				retVal = new Variable
				{
					Name = variableName,
					DataType = variableInit.DataTypeName,
					AccessRights = "ReadWrite",
					InitialValue = initialValues,
					Direction = AcfVariableKind.Global.ToString(),
					Dimension = new[] { dimension },
					Comment = comment,
					CommentFields = commentFields,
					Alias = aliasSymbol,
					StringSize = variableInit.DataTypeName == StringTypeValue ? StringSizeDefault : "0"
				};
			}

			return retVal;
		}

		/// <summary>
		/// Indexes the template's global variables by name; Dictionary.Add throws ArgumentException
		/// if two of them share a name.
		/// </summary>
		private static Dictionary<string, IAcfVariable> GetGlobalVariablesInPrjTemplate(
			Configuration xmlDevice,
			Resource xmlResource)
		{
			var global = MappingNameProvider.GetGlobalVariables(xmlDevice.Name, xmlResource.Name);
			var mlVariableNameVsAcfVariable = new Dictionary<string, IAcfVariable>();
			if(global != null)
			{
				foreach(var variable in global)
				{
					mlVariableNameVsAcfVariable.Add(variable.Name, variable);
				}
			}

			return mlVariableNameVsAcfVariable;
		}

		/// <summary>
		/// Saves the open project through the service provider and throws InvalidOperationException
		/// if that service cannot be resolved.
		/// </summary>
		private static void SaveCcwProject()
		{
			var ccwProject = Singleton<ServiceProviderContainer>.Instance.ServiceProvider.GetService(typeof(SCCWProject)) as ICCWProject;
			if(ccwProject == null)
			{
				throw new InvalidOperationException("SCCWProject service is unavailable.");
			}

			ccwProject.Save();
		}

		/// <summary>
		/// Throws for a null or empty name and does nothing else.
		/// </summary>
		private static void ChangeDeviceName(string newName)
		{
			if(string.IsNullOrEmpty(newName))
			{
				throw new ArgumentNullException(newName);
			}
		}

		#endregion
	}
}
