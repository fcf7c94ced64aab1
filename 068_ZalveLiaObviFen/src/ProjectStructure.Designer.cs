namespace ZalveLia.ObviFen
{
    using System;
    using System.Data;
    using System.Linq;
    using System.Text.RegularExpressions;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("ProjectStructure")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
    public partial class ProjectStructure : global::System.Data.DataSet
    {

        public const string Version = "05.30.27";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'Attributes' in the table 'Symbols'.
        /// </para>
        /// </summary>
        public const string AttributesColumnName = "Attributes";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'CamId' in the table 'Project'.
        /// </para>
        /// </summary>
        public const string CamIdColumnName = "CamId";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'OnlineMaxExtraPous' in the table 'Configurations'.
        /// </para>
        /// </summary>
        public const string OnlineMaxExtraPousColumnName = "OnlineMaxExtraPous";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'OnlineMemorySfc' in the table 'Configurations'.
        /// </para>
        /// </summary>
        public const string OnlineMemorySfcColumnName = "OnlineMemorySfc";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'Order' in the table 'OEM_parameter'.
        /// </para>
        /// </summary>
        public const string OrderColumnName = "Order";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'Is1499' in the table 'Function_blocks'.
        /// </para>
        /// </summary>
        public const string Is1499ColumnName = "Is1499";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'IsComplexMember' in the table '_I_O_Symbols'.
        /// </para>
        /// </summary>
        public const string IOSymbolsIsComplexMemberColumnName = "IsComplexMember";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'MaxPouSize' in the table 'Target'.
        /// </para>
        /// </summary>
        public const string MaxPouSizeColumnName = "MaxPouSize";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RefsDPMNetwork' in the table 'Target'.
        /// </para>
        /// </summary>
        public const string RefsDPMNetworkColumnName = "RefsDPMNetwork";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RefResource' in the table 'DPM_Network'.
        /// </para>
        /// </summary>
        public const string RefResourceColumnName = "RefResource";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'EnableCVT' in the table 'Resources'.
        /// </para>
        /// </summary>
        public const string EnableCVTColumnName = "EnableCVT";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'IsWorkbenchNetwork' in the table 'NetworkList'.
        /// </para>
        /// </summary>
        public const string IsWorkbenchNetworkColumnName = "IsWorkbenchNetwork";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'BindingService' in the table 'Network'.
        /// </para>
        /// </summary>
        public const string BindingServiceColumnName = "BindingService";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'AllowWorkbenchCommunications' in the table 'ResPara'.
        /// </para>
        /// </summary>
        public const string AllowWorkbenchCommunicationsColumnName = "AllowWorkbenchCommunications";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'ComplexWiring' in the table '_I_O_Symbols'.
        /// </para>
        /// </summary>
        public const string IOSymbolsComplexWiringColumnName = "ComplexWiring";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'GUID' in the table 'Resources'.
        /// </para>
        /// </summary>
        public const string GUIDColumnName = "GUID";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'IsHidden' in the table '_I_O_device'.
        /// </para>
        /// </summary>
        public const string IODeviceIsHiddenColumnName = "IsHidden";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'ComplexOption' in the table '_I_O_device'.
        /// </para>
        /// </summary>
        public const string IODeviceIsComplexOptionColumnName = "ComplexOption";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'IsComplexMember' in the table 'ExportedBindingVars'.
        /// </para>
        /// </summary>
        public const string ExportedBindingVarsIsComplexMemberColumnName = "IsComplexMember";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'IsComplexMember' in the table 'ImportedBindingVars'.
        /// </para>
        /// </summary>
        public const string ImportedBindingVarsIsComplexMemberColumnName = "IsComplexMember";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RefExportedBindingGroup' in the table 'Instance_of_ResNetPara'.
        /// </para>
        /// </summary>
        public const string InstanceOfResNetParaRefExportedBindingGroupColumnName = "RefExportedBindingGroup";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RefImportedBindingGroup' in the table 'Instance_of_ResNetPara'.
        /// </para>
        /// </summary>
        public const string InstanceOfResNetParaRefImportedBindingGroupColumnName = "RefImportedBindingGroup";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'AllowOPCWriteAccess' in the table 'Symbols'.
        /// </para>
        /// </summary>
        public const string SymbolsAllowOPCWriteAccessColumnName = "AllowOPCWriteAccess";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'ComplexMemberName' in the table 'ExportedBindingVars'.
        /// </para>
        /// </summary>
        public const string ExportedBindingVarsComplexMemberNameColumnName = "ComplexMemberName";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'ComplexMemberName' in the table 'ImportedBindingVars'.
        /// </para>
        /// </summary>
        public const string ImportedBindingVarsComplexMemberNameColumnName = "ComplexMemberName";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RefNet' in the table 'Instance_of_Net_parameters'.
        /// </para>
        /// </summary>
        public const string RefNetColumnName = "RefNet";

        /// <summary>
        /// <para>
        /// Represents the name of the column 'RetainFlags' in the table 'ExportedBindingVars'.
        /// </para>
        /// </summary>
        public const string RetainFlagsColumnName = "RetainFlags";

        private ZalveLia.ObviFen.Control.Iec61131.Isa5Library _wrapper;
        
        private DefinesDataTable tableDefines;
        
        private HistoryDataTable tableHistory;
        
        private Reserved_wordsDataTable tableReserved_words;
        
        private LibrariesDataTable tableLibraries;
        
        private TargetDataTable tableTarget;
        
        private Definition_typeDataTable tableDefinition_type;
        
        private FieldsDataTable tableFields;
        
        private NetworkDataTable tableNetwork;
        
        private NetworkListDataTable tableNetworkList;
        
        private Net_ParametersDataTable tableNet_Parameters;
        
        private ResNetParaDataTable tableResNetPara;
        
        private VarNetParaDataTable tableVarNetPara;
        
        private _I_O_deviceDataTable _tableI_O_device;

        private OEM_parameterDataTable tableOEM_parameter;

        private Array_type_dimensionDataTable tableArray_type_dimension;
        
        private ComplexInstanceListDataTable tableComplexInstanceList;
        
        private BoardListDataTable tableBoardList;
        
        private ResParaDataTable tableResPara;
        
        private ProjectDataTable tableProject;
        
        private ConfigurationsDataTable tableConfigurations;
        
        private ResourcesDataTable tableResources;
        
        private Resource_propertiesDataTable tableResource_properties;
        
        private POUsDataTable tablePOUs;
        
        private TargetPOUListDataTable tableTargetPOUList;
        
        private ProgramsDataTable tablePrograms;
        
        private FunctionsDataTable tableFunctions;
        
        private Function_blocksDataTable tableFunction_blocks;
        
        private Functions_and_FB_ParametersDataTable tableFunctions_and_FB_Parameters;
        
        private FFB_parameters_dimensionDataTable tableFFB_parameters_dimension;
        
        private SymbolsDataTable tableSymbols;
        
        private _I_O_SymbolsDataTable _tableI_O_Symbols;
        
        private Binding_error_symbolsDataTable tableBinding_error_symbols;

        private DimensionDataTable tableDimension;

        private Resource_linksDataTable tableResource_links;

        private ResIXDNetDataTable tableResIXDNet;

        private DPM_NetworkDataTable tableDPM_Network;
        
        private Instance_of_Net_parametersDataTable tableInstance_of_Net_parameters;
        
        private Instance_of_ResParaDataTable tableInstance_of_ResPara;
        
        private Instance_of_ResNetParaDataTable tableInstance_of_ResNetPara;
        
        private Instance_of_VarNetParaDataTable tableInstance_of_VarNetPara;
        
        private ConnectParaDataTable tableConnectPara;
        
        private ConnectionsDataTable tableConnections;
        
        private Instance_of_ConnectParaDataTable tableInstance_of_ConnectPara;
        
        private Instance_of_ConnectPara_for_a_resourceDataTable tableInstance_of_ConnectPara_for_a_resource;
        
        private Instance_of_deviceDataTable tableInstance_of_device;
        
        private Instance_of_Oem_parametersDataTable tableInstance_of_Oem_parameters;
        
        private Exchange_dataDataTable tableExchange_data;
        
        private ExportedBindingGroupsDataTable tableExportedBindingGroups;
        
        private ExportedBindingVarsDataTable tableExportedBindingVars;
        
        private Instance_of_Exported_VarNetParaDataTable tableInstance_of_Exported_VarNetPara;
        
        private ImportedBindingGroupsDataTable tableImportedBindingGroups;
        
        private ImportedBindingVarsDataTable tableImportedBindingVars;
        
        private Code_for_resourceDataTable tableCode_for_resource;
        
        private Code_for_targetDataTable tableCode_for_target;
        
        private GroupDataTable tableGroup;
        
        private User_defined_system_variablesDataTable tableUser_defined_system_variables;
        
        private InterruptDataTable tableInterrupt;
        
        private Instance_of_InterruptDataTable tableInstance_of_Interrupt;
        
        private Instance_of_user_defined_system_variablesDataTable tableInstance_of_user_defined_system_variables;
        
        private TargetFeatureDefinitionDataTable tableTargetFeatureDefinition;
        
        private TargetCustomFieldsDataTable tableTargetCustomFields;
        
        private TargetLanguageDefinitionDataTable tableTargetLanguageDefinition;

        private TargetStdPOUsDataTable tableTargetStdPOUs;
        
        private TargetFeatureSupportDataTable tableTargetFeatureSupport;

        private TargetLanguageSupportDataTable tableTargetLanguageSupport;

        private TargetStdPOUSupportDataTable tableTargetStdPOUSupport;

        private TargetDataTypeSupportDataTable tableTargetDataTypeSupport;

        private global::System.Data.DataRelation relationDefinition_type_Fields_RefDefType;

        private global::System.Data.DataRelation relationNetwork_NetParameters_RefNet;

        private global::System.Data.DataRelation relationNetwork_ResNetPara_RefNet;

        private global::System.Data.DataRelation relationNetwork_VarNetPara_RefNet;

        private global::System.Data.DataRelation relationDefinitionType_ArrayTypeDimension_RefDefType;

        private global::System.Data.DataRelation relationProject_Configurations_RefProject;

        private global::System.Data.DataRelation relationTarget_Configurations_RefTarget;

        private global::System.Data.DataRelation relationConfigurations_Resources_RefConfiguration;

        private global::System.Data.DataRelation relationResources_ResourceProperties_RefResource;

        private global::System.Data.DataRelation relationTarget_TargetPOUList_RefTarget;

        private global::System.Data.DataRelation relationPOUs_Programs_RefPOUs;

        private global::System.Data.DataRelation relationPOUs_Functions_RefPOUs;

        private global::System.Data.DataRelation relationPOUs_FunctionBlocks_RefPOUs;

        private global::System.Data.DataRelation relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter;

        private global::System.Data.DataRelation _relationSymbols_I_OSymbols_RefSymbols;

        private global::System.Data.DataRelation _relationI_ODevice_I_OSymbols_RefDevice;

        private global::System.Data.DataRelation relationResources_BindingErrorSymbols_RefResource;

        private global::System.Data.DataRelation relationNetwork_BindingErrorSymbols_RefNet;

        private global::System.Data.DataRelation relationSymbols_Dimension_RefSymbols;

        private global::System.Data.DataRelation relationResources_ResIXDNet_RefResource;

        private global::System.Data.DataRelation relationNetwork_DPMNetwork_RefNet;

        private global::System.Data.DataRelation relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork;

        private global::System.Data.DataRelation relationNetParameters_InstanceOfNetParameters_RefNetParameters;

        private global::System.Data.DataRelation relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara;

        private global::System.Data.DataRelation relationNetwork_ConnectPara_RefNet;

        private global::System.Data.DataRelation relationDPMNetwork_Connections_RefDPMNetwork;

        private global::System.Data.DataRelation relationConfigurations_Connections_RefConfiguration;

        private global::System.Data.DataRelation relationConnections_InstanceOfConnectPara_RefConnection;

        private global::System.Data.DataRelation relationConnectPara_InstanceOfConnectPara_RefConnectPara;

        private global::System.Data.DataRelation relationResources_InstanceOfConnectParaForAResource_RefResource;

        private global::System.Data.DataRelation relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara;

        private global::System.Data.DataRelation _relationI_ODevice_InstanceOfDevice_RefDevice;

        private global::System.Data.DataRelation relationResources_InstanceOfDevice_RefResource;
        
        private global::System.Data.DataRelation relationInstanceOfDevice_InstanceOfOemParameters_RefInstance;

        private global::System.Data.DataRelation relationOEMParameter_InstanceOfOemParameters_RefOemParameter;
        
        private global::System.Data.DataRelation relationNetwork_ExchangeData_RefNet;

        private global::System.Data.DataRelation relationResourceLinks_ExchangeData_RefResourceLink;

        private global::System.Data.DataRelation relationNetwork_ExportedBindingGroups_RefNet;

        private global::System.Data.DataRelation relationResources_ExportedBindingGroups_RefResource;

        private global::System.Data.DataRelation relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup;

        private global::System.Data.DataRelation relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar;

        private global::System.Data.DataRelation relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara;

        private global::System.Data.DataRelation relationInstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance;

        private global::System.Data.DataRelation relationResources_ImportedBindingGroups_RefResource;

        private global::System.Data.DataRelation relationImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup;

        private global::System.Data.DataRelation relationFK_Target_User_defined_system_variables;

        private global::System.Data.DataRelation relationFK_Target_Interrupt;

        private global::System.Data.DataRelation relationFK_Definition_type_Interrupt;

        private global::System.Data.DataRelation relationFK_Interrupt_Instance_of_Interrupt;

        private global::System.Data.DataRelation relationFK_POUs_Instance_of_Interrupt;

        private global::System.Data.DataRelation relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables;
        
        private global::System.Data.DataRelation relationFK_Resources_Instance_of_user_defined_system_variables;

        private global::System.Data.DataRelation relationFK_Target_TargetCustomFields;

        private global::System.Data.DataRelation relationFK_Target_TargetFeatureSupport;

        private global::System.Data.DataRelation relationFK_Target_TargetLanguageSupport;

        private global::System.Data.DataRelation relationFK_Target_TargetStdPOUSupport;

        private global::System.Data.DataRelation relationFK_Defines_TargetDataTypeSupport;

        private global::System.Data.DataRelation relationFK_Target_TargetDataTypeSupport;

        private global::System.Data.DataRelation relationPOUs_TargetPOUList_RefPOUs;

        private global::System.Data.DataRelation relationPrograms_Programs_RefFather;

        private global::System.Data.DataRelation relationFK_Definition_type_Definition_type;

        private global::System.Data.DataRelation relationResources_POUs_RefResource;

        private global::System.Data.DataRelation relationNetwork_ResIXDNet_RefNet;
        
        private global::System.Data.DataRelation relationTarget_NetworkList_RefTarget;

        private global::System.Data.DataRelation relationNetwork_NetworkList_RefNet;

        private global::System.Data.DataRelation _relationTarget_I_ODevice_RefTarget;

        private global::System.Data.DataRelation _relationI_ODevice_OEMParameter_RefDevice;

        private global::System.Data.DataRelation relationTarget_ResPara_RefTarget;

        private global::System.Data.DataRelation relationPOUs_FunctionsAndFBParameters_RefPOUs;

        private global::System.Data.DataRelation relationResources_CodeForResource_RefResource;

        private global::System.Data.DataRelation relationTarget_CodeForTarget_RefTarget;

        private global::System.Data.DataRelation relationNetwork_ResourceLinks_RefNet;

        private global::System.Data.DataRelation relationPOUs_TargetStdPOUs;

        private global::System.Data.DataRelation relationFK_TargetFeatureDefinition_TargetFeatureSupport;

        private global::System.Data.DataRelation relationFK_TargetLanguageDefinition_TargetLanguageSupport;

        private global::System.Data.DataRelation relationFK_TargetStdPOUs_TargetStdPOUSupport;

        private global::System.Data.DataRelation relationFunction_blocks_Function_blocks_RefFather;

        private global::System.Data.DataRelation relationDefinition_type_Fields_RefDefType1;
        
        private global::System.Data.DataRelation relationFK_Definition_type_User_defined_system_variables;
        

        internal bool IsWrapperInitialized() {
            return this._wrapper != null;
        }

        internal void ResetWrapper() {
            this._wrapper = null;
        }

        private ZalveLia.ObviFen.Control.Iec61131.Isa5Library InitializeWrapper() {
            if (!Project.Columns.Contains(CamIdColumnName)) {
                global::System.Data.DataColumn camIdColumn = new global::System.Data.DataColumn(CamIdColumnName, typeof(string));
                camIdColumn.DefaultValue = string.Empty;
                Project.Columns.Add(camIdColumn);
            }
            if (!Project.Columns.Contains(GUIDColumnName)) {
                global::System.Data.DataColumn guidColumnID = new global::System.Data.DataColumn(GUIDColumnName, typeof(System.Guid));
                guidColumnID.AllowDBNull = true;
                guidColumnID.DefaultValue = System.DBNull.Value;
                Project.Columns.Add(guidColumnID);
            }
            _wrapper = new ZalveLia.ObviFen.Control.Iec61131.Isa5Library();
            _wrapper.SetProject(this);
            return _wrapper;
        }

        internal ZalveLia.ObviFen.Control.Iec61131.Isa5Library GetWrapper() {
            if (_wrapper != null) return _wrapper;
            return InitializeWrapper();
        }

        internal void SetWrapper(ZalveLia.ObviFen.Control.Iec61131.Isa5Library wrapper) {
            _wrapper = wrapper;
        }

        protected override void Dispose(Boolean disposing) {
            if (disposing) {
                var allRows =
                    from DataTable table in Tables
                    from DataRow row in table.Rows
                    select row;
                foreach (IDisposable disposable in allRows.OfType<IDisposable>()) {
                    disposable.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Function used for adding a new row within a DataSet.
        /// </summary>
        public static string MakeUniqueName(object[] rowValues, int nameColumn) {
            string pattern = global::ZalveLia.ObviFen.Globalization.ImportExport.CopyOfParsePattern;
            string format = global::ZalveLia.ObviFen.Globalization.ImportExport.CopyOfFormatPattern;
            // Obtain the current name or initialize with empty when it's null
            string newName = rowValues[nameColumn] is DBNull ? string.Empty : (string)rowValues[nameColumn];
            int newNumber = 1;
            Match match = Regex.Match(newName, pattern);
            if (match.Success) {
                newName = match.Result("${name}");
                newNumber = Convert.ToInt32(match.Result("${number}"));
                // Prepare for next
                newNumber = checked(newNumber + 1);
            }
            // Generate a new name
            newName = string.Format(format, newName, newNumber);
            return newName;
        }

        /// <summary>
        /// Function used for adding a new row within a DataSet.
        /// </summary>
        public static int MakeUniqueGroupId(object[] rowValues, int groupIdColumn) {
            int groupId = (int)rowValues[groupIdColumn];
            // Generate a new group ID
            groupId = checked(groupId + 1);
            return groupId;
        }
    }
}
