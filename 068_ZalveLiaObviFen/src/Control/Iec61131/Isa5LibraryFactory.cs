/*
 * Maps requested part types to creator methods that build project elements, most of them by taking
 * a new row from the inherited ProjectDataset's typed tables and returning that row's wrapper.
 * CreateCreatorsCore builds the type-to-creator table. Each creator does one of three things: it
 * wraps a single fresh row, it combines several rows into one wrapper (programs, functions,
 * function blocks, resources), or it builds an object that has no dataset row at all. The Context
 * given to the constructor matters in two ways: most wrappers receive it as their alternate
 * service provider, and CreatePart(AcfVariableKind) uses its runtime type to decide whether a new
 * variable becomes a symbol, a parameter or a volatile variable. Creating a configuration needs at
 * least one Target row to exist already.
 */
using System;
using System.Collections.Generic;

using ZalveLia.Acf;
using ZalveLia.Acf.Control;
using ZalveLia.Acf.Control.Iec61131;
using ZalveLia.Acf.Control.Imperative;
using ZalveLia.Acf.Control.Network;
using ZalveLia.Acf.Core.Authoring;
using ZalveLia.DotNet.Util;
using ZalveLia.ObviFen.Control.Imperative;
using static ZalveLia.ObviFen.ProjectStructure;
using ZalveLia.ObviFen.Control.Iec61499;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.DeviceManagement;
using ZalveLia.ObviFen.Core.Authoring;
using ZalveLia.ObviFen.Control.Imperative.Fbd;
using ZalveLia.ObviFen.Control.Imperative.Ld;


namespace ZalveLia.ObviFen.Control.Iec61131
{
	/// <summary>
	/// Factory bound to one context element, with ProjectDataset and Context inherited from
	/// Isa5PartFactory. Besides filling the creator table, it builds variables by kind and
	/// buildable project configurations through its two CreatePart overloads.
	/// </summary>
	public class Isa5LibraryFactory: Isa5PartFactory, IAcfFactory<AcfVariableKind, IAcfVariable>, IAcfFactory<ZalveLia.Acf.VsxBase.Project.ProjectConfiguration, ZalveLia.Acf.VsxBase.Project.BuildableProjectConfiguration>, IAcfPart
	{
		//-------------------------------------------------------------------------------------------------

		#region .ctor

		//-------------------------------------------------------------------------------------------------

		public Isa5LibraryFactory(IAcfElement context)
			: base(context)
		{
		}

		//-------------------------------------------------------------------------------------------------

		#endregion // .ctor

		//-------------------------------------------------------------------------------------------------

		#region Methods

		/// <summary>
		/// Creates the generic part creators.
		/// </summary>
		/// <returns>A dictionary of part creators, indexed by part types.</returns>
		protected override IDictionary<Type, PartCreator> CreateCreatorsCore()
		{
			// Each entry pairs a requested part type with the method that builds it, and each
			// method group converts to a PartCreator. Dictionary lookup matches a Type exactly, so
			// several parts appear twice, once as an interface and once as a concrete class (for
			// example IAcfLiteralAccess and Isa5LiteralAccess), so that either key reaches the
			// same creator. The collection initializer calls Add for every entry, so a repeated
			// Type key would throw ArgumentException while the table is being built.
			Dictionary<Type, PartCreator> creators = new Dictionary<Type, PartCreator>
			{
				//
				// IEC 61131-3
				//
				{ typeof(IAcfField), CreateField },
				{ typeof(IAcfDefinedWord), CreateDefinedWord },
				{ typeof(IAcfDataType), CreateDataType },
				{ typeof(IAcfElementaryType), CreateElementaryType },
				{ typeof(IAcfArrayType), CreateArrayType },
				{ typeof(IAcfStringType), CreateStringType },
				{ typeof(IAcfStructureType), CreateStructureType },
				{ typeof(IAcfEnumType), CreateEnumType },
				{ typeof(IAcfPouInstanceType), CreatePouInstanceType },
				{ typeof(IIsa5Iec61499Program), CreateIec61499Program },
				{ typeof(IAcfProgram), CreateProgram },
				{ typeof(IAcfFunction), CreateFunction },
				{ typeof(IAcfFunctionBlock), CreateFunctionBlock },
				{ typeof(IAcfResource), CreateResource },
				{ typeof(IAcfDeviceNode), CreateConfiguration },
				{ typeof(IAcfConfiguration), CreateConfiguration },
				{ typeof(IAcfNetwork), CreateDpmNetwork },
				{ typeof(IAcfVariable), CreateVariable },
				{ typeof(IAcfArrayDimension), CreateArrayDimension },
				{ typeof(IAcfElementaryValue), CreateElementaryValue },
				{ typeof(IAcfExpressionParser), CreateExpressionParser },
				{ typeof(IAcfLiteralAccess), CreateLiteralAccess },
				{ typeof(Isa5LiteralAccess), CreateLiteralAccess },
				{ typeof(IAcfVariableAccess), CreateVariableAccess },
				{ typeof(Isa5VariableAccess), CreateVariableAccess },
				{ typeof(IAcfArrayItemAccess), CreateArrayItemAccess },
				{ typeof(Isa5ArrayItemAccess), CreateArrayItemAccess },
				{ typeof(IAcfPouCall), CreatePouCall },
				{ typeof(Isa5PouCall), CreatePouCall },
				{ typeof(IAcfFieldAccess), CreateFieldAccess },
				{ typeof(Isa5FieldAccess), CreateFieldAccess },
				{ typeof(IAcfDependency), CreateLibraryReference },
				{ typeof(Isa5LibraryReference), CreateLibraryReference },

				//
				// Network
				//
				{ typeof(IAcfConnection), CreateConnection },

				//
				// Authoring
				//
				{ typeof(IAcfTag), CreateTag },

				//
				// ZalveLia flavored
				//
				{ typeof(IIsa5IOSymbol), CreateIsa5IoSymbol },
				{ typeof(IIsa5Symbol), CreateIsa5Symbol },
				{ typeof(IIsa5Parameter), CreateIsa5Parameter },
				{ typeof(IIsa5ArrayDimension), CreateIsa5ArrayDimension },
				{ typeof(IIsa5SymbolDimension), CreateIsa5VariableDimension },
				{ typeof(IIsa5ParameterDimension), CreateIsa5ParameterDimension },
				{ typeof(IIsa5IODeviceInstance), CreateIoDeviceInstance },
				{ typeof(IIsa5ComplexInstanceList), CreateComplexInstanceList },
				{ typeof(IIsa5ResourceInterrupt), CreateIsa5ResourceInterrupt },
				{ typeof(IIsa5ResourceTargetParameterValue), CreateResourceTargetParameterValue },
				{ typeof(IAcfDeviceInfo), CreateTarget },
				{ typeof(IIsa5Target), CreateTarget },
				{ typeof(IAcfConnectionInfo), CreateConnectionInfo },
				{ typeof(IIsa5TargetCustomField), CreateCustomField },
				{ typeof(Isa5TargetCodeType), CreateTargetCodeType },
				{ typeof(IIsa5ResourceTargetParameter), CreateResourceTargetParameter },
				{ typeof(IIsa5TargetFeature), CreateTargetFeature },
				{ typeof(IIsa5TargetLanguage), CreateTargetLanguage },
				{ typeof(IIsa5TargetUserSystemVariable), CreateTargetUserSystemVariable },
				{ typeof(IIsa5TargetInterrupt), CreateTargetInterrupt },
				{ typeof(IIsa5IODevice), CreateIoDevice },
				{ typeof(IIsa5OemParameter), CreateOemParameter },
				{ typeof(IIsa5BoardList), CreateBoardList },
				{ typeof(IIsa5ConnectionParameter), CreateConnectionParameter },
				{ typeof(IIsa5VarNetPara), CreateVarNetPara },
				{ typeof(IIsa5ResourceNetworkParameter), CreateResourceNetworkParameter },
				{ typeof(IIsa5NetworkParameter), CreateNetworkParameter },
				{ typeof(IAcfNetworkInfo), CreateNetworkInfo },
				{ typeof(IIsa5ResourceNetworkParameterValue), CreateResourceNetworkParameterValue },

				//
				//ObviFen LiteralAccess & VariableAccess for the FBD & LD
				//
				{ typeof(Isa5FBDVariableAccess), CreateFBDVariableAccess },
				{ typeof(Isa5QLDVariableAccess), CreateLDVariableAccess },
				{ typeof(Isa5ArgumentInput), CreateInputArgument },
				{ typeof(Isa5ArgumentOutput), CreateOutputArgument }
			};

			// A new dictionary is built on every call, so callers never share or mutate the same
			// table through this method.
			return creators;
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5ResourceNetworkParameterValue.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ResourceNetworkParameterValue.</returns>
		private IAcfPart CreateResourceNetworkParameterValue()
		{
			// The typed NewInstance_of_ResNetParaRow gives a row that uses the table's schema but
			// has not been added to the table. This method does not add it, and it calls no
			// SetInitialValues, unlike the symbol, POU and resource creators.
			Instance_of_ResNetParaRow instanceResNetParaRow = this.ProjectDataset.Instance_of_ResNetPara.NewInstance_of_ResNetParaRow();

			// Callers receive the row's wrapper, not the row itself, as the IAcfPart.
			return instanceResNetParaRow.GetWrapper();
		}


		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of Isa5TargetCodeType
		/// </summary>
		/// <returns>A new instance</returns> 
		private IAcfPart CreateTargetCodeType()
		{
			// Same pattern in one expression: new Code_for_target row, wrapped, with no initial
			// values set and no add to the table.
			return ProjectDataset.Code_for_target.NewCode_for_targetRow().GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------
		/// <summary>
		/// Creates a new instance of IAcfNetworkInfo.
		/// </summary>
		/// <returns>The newly created instance of IAcfNetworkInfo.</returns>
		private IAcfPart CreateNetworkInfo()
		{
			// The IAcfNetworkInfo key leads here, to a row of the Network table. This is a
			// different table from DPM_Network, which CreateDpmNetwork uses for IAcfNetwork.
			NetworkRow iso_dpRow=this.ProjectDataset.Network.NewNetworkRow();

			return iso_dpRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5ConnectionParameter.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ConnectionParameter.</returns>
		private IAcfPart CreateConnectionParameter()
		{
			// Connection parameters come from the ConnectPara table. Connections themselves come
			// from the Connections table in CreateConnection.
			ConnectParaRow connectParaRow=this.ProjectDataset.ConnectPara.NewConnectParaRow();

			return connectParaRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5VarNetPara.
		/// </summary>
		/// <returns>The newly created instance of IIsa5VarNetPara.</returns>
		private IAcfPart CreateVarNetPara()
		{
			// A fresh VarNetPara row, wrapped directly without initial values.
			VarNetParaRow varNetParaRow=this.ProjectDataset.VarNetPara.NewVarNetParaRow();

			return varNetParaRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5ResourceNetworkParameter.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ResourceNetworkParameter.</returns>
		private IAcfPart CreateResourceNetworkParameter()
		{
			// Resource network parameters use ResNetPara. Their per-instance values use
			// Instance_of_ResNetPara in CreateResourceNetworkParameterValue.
			ResNetParaRow resNetParaRow = this.ProjectDataset.ResNetPara.NewResNetParaRow();

			return resNetParaRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------
		/// <summary>
		/// Creates a new instance of IIsa5NetworkParameter.
		/// </summary>
		/// <returns>The newly created instance of IIsa5NetworkParameter.</returns>
		private IAcfPart CreateNetworkParameter()
		{
			// Network parameters come from Net_Parameters. No other table is touched.
			Net_ParametersRow iso_netParaRow=this.ProjectDataset.Net_Parameters.NewNet_ParametersRow();

			return iso_netParaRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5BoardList.
		/// </summary>
		/// <returns>The newly created instance of IIsa5BoardList.</returns>
		private IAcfPart CreateBoardList()
		{
			// Board lists are plain BoardList rows with no initial-value step.
			BoardListRow boardListRow = this.ProjectDataset.BoardList.NewBoardListRow();

			return boardListRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5OemParameter
		/// </summary>
		/// <returns>A new instance</returns>
		private IAcfPart CreateOemParameter()
		{
			// OEM parameters come from OEM_parameter, wrapped in one expression.
			return ProjectDataset.OEM_parameter.NewOEM_parameterRow().GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5IODevice.
		/// </summary>
		/// <returns>The newly created instance of IIsa5IODevice.</returns>
		private IAcfPart CreateIoDevice()
		{
			// The _I_O_device table holds device definitions. Device instances come from
			// Instance_of_device in CreateIoDeviceInstance, which, unlike this method, calls
			// SetInitialValues.
			_I_O_deviceRow ioDeviceRow = this.ProjectDataset._I_O_device.New_I_O_deviceRow();

			return ioDeviceRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5TargetInterrupt
		/// </summary>
		/// <returns>A new instance</returns>
		private IAcfPart CreateTargetInterrupt()
		{
			// Target interrupts come from the Interrupt table. Resource-level interrupts come from
			// Instance_of_Interrupt in CreateIsa5ResourceInterrupt.
			return ProjectDataset.Interrupt.NewInterruptRow().GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5TargetUserSystemVariable.
		/// </summary>
		/// <returns>A new instance</returns>
		private IAcfPart CreateTargetUserSystemVariable()
		{
			// User-defined system variables of a target, taken from their own table and wrapped.
			return ProjectDataset.User_defined_system_variables.NewUser_defined_system_variablesRow().GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5TargetLanguage.
		/// </summary>
		/// <returns>A new instance</returns> 
		private IAcfPart CreateTargetLanguage()
		{
			// Language support entries of a target come from TargetLanguageSupport.
			return ProjectDataset.TargetLanguageSupport.NewTargetLanguageSupportRow().GetWrapper();
		}

		/// <summary>
		/// Creates a new instance of IIsa5TargetFeature.
		/// </summary>
		/// <returns>A new instance</returns> 
		private IAcfPart CreateTargetFeature()
		{
			// Feature support entries of a target come from TargetFeatureSupport, in the same way
			// as languages.
			return ProjectDataset.TargetFeatureSupport.NewTargetFeatureSupportRow().GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5ResourceTargetParameter.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ResourceTargetParameter.</returns>
		private IAcfPart CreateResourceTargetParameter()
		{
			// Resource target parameters use ResPara. Their values use Instance_of_ResPara in
			// CreateResourceTargetParameterValue.
			ResParaRow paraRow = this.ProjectDataset.ResPara.NewResParaRow();

			return paraRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5TargetCustomField.
		/// </summary>
		/// <returns>The newly created instance of IIsa5TargetCustomField.</returns>
		private IAcfPart CreateCustomField()
		{
			// Custom target fields come from TargetCustomFields, wrapped without initial values.
			TargetCustomFieldsRow paraRow = this.ProjectDataset.TargetCustomFields.NewTargetCustomFieldsRow();

			return paraRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IAcfConnectionInfo.
		/// </summary>
		/// <returns>The newly created instance of IAcfConnectionInfo</returns>
		private IAcfPart CreateConnectionInfo()
		{
			// Both IAcfConnectionInfo requests land here and produce a NetworkList row.
			NetworkListRow connectionInfoRow = ProjectDataset.NetworkList.NewNetworkListRow();

			return connectionInfoRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5Target.
		/// </summary>
		/// <returns>The newly created instance of IIsa5Target</returns>
		private IAcfPart CreateTarget()
		{
			// Both IAcfDeviceInfo and IIsa5Target requests land here, so either key produces a
			// Target row.
			TargetRow targetRow = ProjectDataset.Target.NewTargetRow();

			// The target row gets its initial values before wrapping. This is one of the few
			// single-row creators in the network and target group that does so.
			targetRow.SetInitialValues();

			return targetRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IAcfConnection.
		/// </summary>
		/// <returns>The newly created instance of IAcfConnection.</returns>
		private IAcfConnection CreateConnection()
		{
			// The return type is IAcfConnection, so the wrapper of a Connections row is used as a
			// network connection without a cast.
			ConnectionsRow connectionsRow = this.ProjectDataset.Connections.NewConnectionsRow();

			return connectionsRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		private IIsa5ResourceTargetParameterValue CreateResourceTargetParameterValue()
		{
			// Pairs with CreateResourceTargetParameter: this row holds a parameter's value, that
			// one the parameter.
			Instance_of_ResParaRow instanceResParaRow = this.ProjectDataset.Instance_of_ResPara.NewInstance_of_ResParaRow();

			return instanceResParaRow.GetWrapper();
		}

		/// <summary>
		/// Creates a new instance of IIsa5IODeviceInstance.
		/// </summary>
		/// <returns>The newly created instance of IIsa5IODeviceInstance</returns>
		private IIsa5IODeviceInstance CreateIoDeviceInstance()
		{
			// Create a new instance of IIsa5IODeviceInstance.
			Instance_of_deviceRow ioDeviceInstanceRow = this.ProjectDataset.Instance_of_device.NewInstance_of_deviceRow();

			// Initial values are set on the detached row before GetWrapper, so the wrapper is
			// built over a row that already holds them.
			ioDeviceInstanceRow.SetInitialValues();

			return ioDeviceInstanceRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of IIsa5ComplexInstanceList.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ComplexInstanceList</returns>
		private IIsa5ComplexInstanceList CreateComplexInstanceList()
		{
			// Create a new instance of IIsa5ComplexInstanceList.
			ComplexInstanceListRow ComplexInstanceListRow = this.ProjectDataset.ComplexInstanceList.NewComplexInstanceListRow();

			// Same order as for device instances: initial values first, then the wrapper.
			ComplexInstanceListRow.SetInitialValues();

			return ComplexInstanceListRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Creates a new instance of Isa5LibraryReference.
		/// </summary>
		/// <returns>The newly created instance of Isa5LibraryReference.</returns>
		private Isa5LibraryReference CreateLibraryReference()
		{
			// Both IAcfDependency and Isa5LibraryReference keys reach this method, so every
			// dependency request yields a Libraries row wrapper with initial values set.
			LibrariesRow librariesRow = this.ProjectDataset.Libraries.NewLibrariesRow();

			librariesRow.SetInitialValues();

			return librariesRow.GetWrapper();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfExpressionParser CreateExpressionParser()
		{
			// Expression parsers and the literal, variable, array-item and field accesses below
			// all come from the shared Isa5VariableAccessFactory.Singleton, not from the project
			// dataset, so they do not depend on this factory's Context.
			return Isa5VariableAccessFactory.Singleton.CreateExpressionParser();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfLiteralAccess CreateLiteralAccess()
		{
			// Same singleton delegation, for literal accesses.
			return Isa5VariableAccessFactory.Singleton.CreateLiteralAccess();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfVariableAccess CreateVariableAccess()
		{
			// Same singleton delegation, for variable accesses.
			return Isa5VariableAccessFactory.Singleton.CreateVariableAccess();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfPouCall CreatePouCall()
		{
			// POU calls are built directly with a null constructor argument. No dataset row is
			// involved.
			return new Isa5PouCall(null);
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfVariableAccess CreateFBDVariableAccess()
		{
			// FBD variable accesses are built directly with an empty string argument. They have no
			// dataset row and no service provider.
			return new Isa5FBDVariableAccess("");
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5ArgumentInput CreateInputArgument()
		{
			// Input arguments are plain objects with a parameterless constructor, outside the
			// dataset.
			return new Isa5ArgumentInput();
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5ArgumentOutput CreateOutputArgument()
		{
			// Output arguments mirror input arguments: a plain parameterless construction.
			return new Isa5ArgumentOutput();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfVariableAccess CreateLDVariableAccess()
		{
			// The LD variant mirrors CreateFBDVariableAccess, with the same empty string argument.
			return new Isa5QLDVariableAccess("");
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfArrayItemAccess CreateArrayItemAccess()
		{
			// Singleton delegation for array-item accesses.
			return Isa5VariableAccessFactory.Singleton.CreateArrayItemAccess();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfFieldAccess CreateFieldAccess()
		{
			// Singleton delegation for field accesses.
			return Isa5VariableAccessFactory.Singleton.CreateFieldAccess();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElementaryValue CreateElementaryValue()
		{
			// Elementary values are standalone objects with no dataset row.
			return new Isa5ElementaryValue();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfResource CreateResource()
		{
			// A resource is built from four rows. The Resources, Resource_properties and ResIXDNet
			// rows get initial values but are not added to their tables here. The
			// Code_for_resource row is the only one this method adds.
			ResourcesRow resourcesRow = this.ProjectDataset.Resources.NewResourcesRow();

			resourcesRow.SetInitialValues();

			Resource_propertiesRow resourcePropertiesRow = this.ProjectDataset.Resource_properties.NewResource_propertiesRow();

			resourcePropertiesRow.SetInitialValues();

			ResIXDNetRow resourceExternalDefinitionRow = this.ProjectDataset.ResIXDNet.NewResIXDNetRow();

			resourceExternalDefinitionRow.SetInitialValues();

			Code_for_resourceRow codeForResourceRow = this.ProjectDataset.Code_for_resource.NewCode_for_resourceRow();
			// The code row takes the type code 1, assigned as a literal.
			codeForResourceRow.RefTypeCode = 1;
			// The link to the resources row is set through the typed ResourcesRow property before
			// the code row is added to its table in the next step.
			codeForResourceRow.ResourcesRow = resourcesRow;
			// Adding this row is the only table insertion this factory performs. Every other
			// creator leaves its rows detached.
			this.ProjectDataset.Code_for_resource.AddCode_for_resourceRow(codeForResourceRow);

			// The resources row's wrapper is initialized together with the properties row and the
			// external-definition row. One resource element therefore covers three of the four
			// rows, and the fourth is reachable through the link set above.
			var resource = resourcesRow.InitializeWrapperWithCompanions(resourcePropertiesRow, resourceExternalDefinitionRow);
			// If Context does not implement IServiceProvider, the 'as' cast yields null and the
			// resource gets a null alternate provider.
			resource.AlternateServiceProvider = Context as IServiceProvider;

			return resource;
		}//-------------------------------------------------------------------------------------------------

		/// <summary>
		/// Array type dimensions come from Array_type_dimension rows with initial values. Variable
		/// dimensions come from Dimension and parameter dimensions from FFB_parameters_dimension,
		/// the two creators below.
		/// </summary>
		private IIsa5ArrayDimension CreateIsa5ArrayDimension()
		{
			// A new detached row from the Array_type_dimension table.
			Array_type_dimensionRow dimRow = this.ProjectDataset.Array_type_dimension.NewArray_type_dimensionRow();
			// Initial values are set before the wrapper is built over the row.
			dimRow.SetInitialValues();
			// The wrapper is kept as the concrete Isa5ArrayDimension and then returned through the
			// IIsa5ArrayDimension return type.
			Isa5ArrayDimension proxy = dimRow.GetWrapper();
			return proxy;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfArrayDimension CreateArrayDimension()
		{
			// Unlike the IIsa5 dimension creators, a plain IAcfArrayDimension request gets a
			// standalone proxy object with no dataset row.
			return new Isa5ArrayDimensionProxy();
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfArrayDimension CreateIsa5VariableDimension()
		{
			// Serves the IIsa5SymbolDimension key. The result is an Isa5SymbolDimension over a
			// Dimension row, returned as IAcfArrayDimension.
			DimensionRow variableDimensionRow = this.ProjectDataset.Dimension.NewDimensionRow();
			variableDimensionRow.SetInitialValues();
			Isa5SymbolDimension proxy = variableDimensionRow.GetWrapper();
			return proxy;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfArrayDimension CreateIsa5ParameterDimension()
		{
			// Serves the IIsa5ParameterDimension key, using a row of the function and function
			// block parameter dimension table.
			FFB_parameters_dimensionRow functionParameterDimensionRow = this.ProjectDataset.FFB_parameters_dimension.NewFFB_parameters_dimensionRow();
			functionParameterDimensionRow.SetInitialValues();
			Isa5ParameterDimension proxy = functionParameterDimensionRow.GetWrapper();
			return proxy;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfField CreateField()
		{
			// Structure fields come from Fields rows with initial values.
			FieldsRow fieldsRow = this.ProjectDataset.Fields.NewFieldsRow();

			fieldsRow.SetInitialValues();
			Isa5StructureField retVal = fieldsRow.GetWrapper();
			Isa5StructureField variable = retVal;
			// If the wrapper is null, the provider step is skipped and null is returned to the
			// caller.
			if (variable != null)
			{
				variable.AlternateServiceProvider = Context as IServiceProvider;
			}

			return variable;
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5DirectVariable CreateIsa5IoSymbol()
		{
			// I/O symbols (direct variables) come from _I_O_Symbols rows with initial values.
			_I_O_SymbolsRow ioSymbolsRow = this.ProjectDataset._I_O_Symbols.New_I_O_SymbolsRow();
			ioSymbolsRow.SetInitialValues();
			var retVal = ioSymbolsRow.GetWrapper();

			// The provider is set only when the wrapper is an AcfServiceProviderElement. Otherwise
			// the wrapper is returned without it.
			var variable = retVal as AcfServiceProviderElement;
			if (variable != null)
			{
				variable.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfVariable CreateVariable()
		{
			// Goes through the public CreatePart with kind Variable, so the element type produced
			// depends on Context. In a program it is a symbol, in a function block a parameter.
			return this.CreatePart(AcfVariableKind.Variable);
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5VolatileVariable CreateIsa5VolatileVariable(AcfVariableKind kind)
		{
			// Volatile variables are not backed by any dataset row. They are always created
			// read-write, with the requested kind and the context's service provider.
			return new Isa5VolatileVariable()
			{
				AlternateServiceProvider = this.Context as IServiceProvider,
				Kind = kind,
				AccessRights = AcfReadWriteAccess.ReadWrite
			};
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5Symbol CreateIsa5Symbol()
		{
			// Plain symbols use the Symbols table. I/O symbols use _I_O_Symbols in
			// CreateIsa5IoSymbol.
			SymbolsRow ioSymbolsRow = this.ProjectDataset.Symbols.NewSymbolsRow();
			ioSymbolsRow.SetInitialValues();
			var retVal = ioSymbolsRow.GetWrapper();

			// The same guarded provider assignment as for I/O symbols.
			var variable = retVal as AcfServiceProviderElement;
			if (variable != null)
			{
				variable.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5Symbol CreateIsa5Symbol(AcfVariableKind kind)
		{
			// This overload only stamps Kind onto a symbol built by the parameterless overload.
			// For example, a Function context with kind Variable reaches here and gets a
			// Symbols-row wrapper with Kind set to Variable.
			Isa5Symbol symbol = this.CreateIsa5Symbol();
			symbol.Kind = kind;
			return symbol;
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5Parameter CreateIsa5Parameter()
		{
			// Function and function block parameters come from Functions_and_FB_Parameters rows
			// with initial values.
			Functions_and_FB_ParametersRow parameterRow = this.ProjectDataset.Functions_and_FB_Parameters.NewFunctions_and_FB_ParametersRow();
			parameterRow.SetInitialValues();
			var retVal = parameterRow.GetWrapper();

			var variable = retVal as AcfServiceProviderElement;
			if (variable != null)
			{
				variable.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private Isa5Parameter CreateIsa5Parameter(AcfVariableKind kind)
		{
			// Sets Kind after creation. In a Function context, any kind other than Variable (and
			// other than Volatile, which is handled earlier) ends up here.
			Isa5Parameter parameter = this.CreateIsa5Parameter();
			parameter.Kind = kind;
			return parameter;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateDefinedWord()
		{
			// Defined words come from Defines rows with initial values and the guarded provider
			// assignment.
			DefinesRow definesRow = this.ProjectDataset.Defines.NewDefinesRow();

			definesRow.SetInitialValues();
			var retVal = definesRow.GetWrapper();

			var element = retVal as AcfServiceProviderElement;
			if (element != null)
			{
				element.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateDataType()
		{
			// The base creator for every data type. The elementary, string, array, structure, enum
			// and POU-instance creators all call it and then overwrite StandardDataType.
			Definition_typeRow definitionRow = this.ProjectDataset.Definition_type.NewDefinition_typeRow();

			definitionRow.SetInitialValues();
			var retVal = definitionRow.GetWrapper();

			var element = retVal as AcfServiceProviderElement;
			if (element != null)
			{
				// When the wrapper is an AcfServiceProviderElement, this cast to Isa5DataType must
				// also succeed. It sets StandardDataType to Undefined, which the callers below
				// overwrite.
				element.AlternateServiceProvider = Context as IServiceProvider;
				((Isa5DataType)element).StandardDataType = AcfStandardDataType.Undefined;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateElementaryType()
		{
			// The unconditional cast requires CreateDataType to return an Isa5DataType. Trace:
			// CreateDataType sets Undefined, then this line's caller sets AnyElementary.
			var element = (Isa5DataType)this.CreateDataType();

			element.StandardDataType = AcfStandardDataType.AnyElementary;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateStringType()
		{
			// Same pattern: Undefined from CreateDataType, then String.
			var element = (Isa5DataType)this.CreateDataType();

			element.StandardDataType = AcfStandardDataType.String;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateArrayType()
		{
			// Same pattern: Undefined from CreateDataType, then Array.
			var element = (Isa5DataType)this.CreateDataType();

			element.StandardDataType = AcfStandardDataType.Array;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateStructureType()
		{
			// Same pattern: Undefined from CreateDataType, then Structure.
			var element = (Isa5DataType)this.CreateDataType();

			element.StandardDataType = AcfStandardDataType.Structure;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateEnumType()
		{
			// Same pattern: Undefined from CreateDataType, then AnyEnum.
			var element = (Isa5DataType)this.CreateDataType();

			element.StandardDataType = AcfStandardDataType.AnyEnum;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreatePouInstanceType()
		{
			// Built through CreateArrayType, so StandardDataType passes through Undefined and then
			// Array before it ends as AnyPouInstance.
			var element = (Isa5DataType)this.CreateArrayType();

			element.StandardDataType = AcfStandardDataType.AnyPouInstance;
			return element;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateIec61499Program()
		{
			// Same rows as CreateProgram: a Programs row and a POUs row typed Program. The
			// difference is that this method uses InitializeIec61499ProgramWrapper.
			ProgramsRow programsRow = this.ProjectDataset.Programs.NewProgramsRow();
			programsRow.SetInitialValues();
			POUsRow pouRow =this.ProjectDataset.POUs.NewPOUsRow();
			pouRow.SetInitialValues();
			pouRow.RefPOUtype = (int)Isa5PouType.Program;
			Isa5Pou retVal = pouRow.InitializeIec61499ProgramWrapper(programsRow);
			// Set after wrapping, on the returned POU.
			retVal.AlternateServiceProvider = Context as IServiceProvider;

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateProgram()
		{
			// A program is a Programs row plus a POUs row. Both get initial values, and the pair
			// is joined by the POU row's wrapper initializer.
			ProgramsRow programsRow = this.ProjectDataset.Programs.NewProgramsRow();

			programsRow.SetInitialValues();

			POUsRow pouRow = this.ProjectDataset.POUs.NewPOUsRow();

			pouRow.SetInitialValues();
			// The POU row carries its type code (Isa5PouType), from which the wrapper and the kind
			// are read.
			pouRow.RefPOUtype = (int)Isa5PouType.Program;

			// The POU row builds the wrapper and receives the programs row as its partner.
			Isa5Pou retVal = pouRow.InitializeProgramWrapper(programsRow);
			retVal.AlternateServiceProvider = Context as IServiceProvider;

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateFunction()
		{
			// Functions follow the same two-row pattern, with RefPOUtype set to Function and a
			// Functions row as the partner.
			FunctionsRow functionsRow = this.ProjectDataset.Functions.NewFunctionsRow();

			functionsRow.SetInitialValues();

			POUsRow pouRow = this.ProjectDataset.POUs.NewPOUsRow();

			pouRow.SetInitialValues();
			pouRow.RefPOUtype = (int)Isa5PouType.Function;

			// The result is typed Isa5Function instead of Isa5Pou, because the function wrapper
			// initializer returns that type.
			Isa5Function retVal = pouRow.InitializeFunctionWrapper(functionsRow);
			retVal.AlternateServiceProvider = Context as IServiceProvider;

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateFunctionBlock()
		{
			// Function blocks repeat the pattern with a Function_blocks row, and the POU type is
			// FunctionBlock.
			Function_blocksRow functionBlocksRow = this.ProjectDataset.Function_blocks.NewFunction_blocksRow();

			functionBlocksRow.SetInitialValues();

			POUsRow pouRow = this.ProjectDataset.POUs.NewPOUsRow();

			pouRow.SetInitialValues();
			pouRow.RefPOUtype = (int)Isa5PouType.FunctionBlock;

			Isa5Pou retVal = pouRow.InitializeFunctionBlockWrapper(functionBlocksRow);
			retVal.AlternateServiceProvider = Context as IServiceProvider;

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateConfiguration()
		{
			// Both IAcfDeviceNode and IAcfConfiguration requests come here.
			ConfigurationsRow configurationRow = this.ProjectDataset.Configurations.NewConfigurationsRow();

			// Takes the first column of the first Target row and casts it to int. This needs at
			// least one Target row, otherwise Rows[0] throws, and needs that value to be a boxed
			// int, otherwise the cast throws InvalidCastException. RefTarget is set before
			// SetInitialValues runs.
			configurationRow.RefTarget = (int)this.ProjectDataset.Target.Rows[0].ItemArray[0];
			configurationRow.SetInitialValues();

			var retVal = configurationRow.GetWrapper();

			var element = retVal as AcfServiceProviderElement;
			if (element != null)
			{
				element.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfElement CreateDpmNetwork()
		{
			// DPM networks come from DPM_Network rows and get no initial values.
			DPM_NetworkRow dpmNetworkRow = this.ProjectDataset.DPM_Network.NewDPM_NetworkRow();

			var retVal = dpmNetworkRow.GetWrapper();

			// Here the provider guard checks for Isa5DPMNetwork rather than
			// AcfServiceProviderElement.
			var element = retVal as Isa5DPMNetwork;
			if (element != null)
			{
				element.AlternateServiceProvider = Context as IServiceProvider;
			}

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------
		/// <summary>
		/// Creates a new instance of IIsa5ResourceInterrupt.
		/// </summary>
		/// <returns>The newly created instance of IIsa5ResourceInterrupt.</returns>
		private IIsa5ResourceInterrupt CreateIsa5ResourceInterrupt()
		{
			// Resource interrupt instances come from Instance_of_Interrupt rows, with no initial
			// values and no provider.
			Instance_of_InterruptRow instanceOfInterruptRow = this.ProjectDataset.Instance_of_Interrupt.NewInstance_of_InterruptRow();
			var retVal = instanceOfInterruptRow.GetWrapper();

			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		private IAcfTag CreateTag()
		{
			// Tags come from Group table rows, wrapped with no initial values and no provider.
			GroupRow tag = this.ProjectDataset.Group.NewGroupRow();
			var retVal = tag.GetWrapper();
			return retVal;
		}

		//-------------------------------------------------------------------------------------------------

		#endregion // Methods

		//-------------------------------------------------------------------------------------------------

		#region IAcfFactory<AcfVariableKind,IAcfVariable> Members

		public IAcfVariable CreatePart(AcfVariableKind kind)
		{
			// Volatile is checked first, so a Volatile kind always gives a volatile variable,
			// whatever the Context.
			if (kind == AcfVariableKind.Volatile)
				return this.CreateIsa5VolatileVariable(kind).GetProxy();

			// Context types are tested in order and the first match wins. Every kind except
			// Volatile in a function block context becomes a parameter, because this test comes
			// before the Isa5Function test.
			if (this.Context is Isa5FunctionBlock)
			{
				return this.CreateIsa5Parameter(kind).GetProxy();
			}
			if (this.Context is Isa5Function)
			{
				// In a function, only the Variable kind becomes a symbol. Any other kind, for
				// example an input, becomes a parameter.
				switch (kind)
				{
					case AcfVariableKind.Variable:
						return this.CreateIsa5Symbol(kind).GetProxy();
					default:
						return this.CreateIsa5Parameter(kind).GetProxy();
				}
			}
			// Programs and resources turn every non-volatile kind into a symbol.
			if (this.Context is Isa5Program || this.Context is Isa5Resource)
			{
				return this.CreateIsa5Symbol(kind).GetProxy();
			}
			// A Context that matches none of the types above, including a null Context, falls back
			// to a volatile variable of the requested kind.
			return this.CreateIsa5VolatileVariable(kind).GetProxy();
		}


		#endregion

		#region IAcfFactory<ProjectConfiguration,BuildableProjectConfiguration> Members

		/// <summary>
		/// Virtual, so a subclass can replace how a project configuration is wrapped for building.
		/// This version wraps param in a new Isa5BuildableProjectConfiguration.
		/// </summary>
		public virtual ZalveLia.Acf.VsxBase.Project.BuildableProjectConfiguration CreatePart(ZalveLia.Acf.VsxBase.Project.ProjectConfiguration param)
		{
			return new Isa5BuildableProjectConfiguration(param);
		}

		#endregion

	}
}
