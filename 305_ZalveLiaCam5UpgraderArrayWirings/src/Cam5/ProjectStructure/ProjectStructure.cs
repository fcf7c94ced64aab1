#pragma warning disable 1591

namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    [global::System.Serializable()]
    [global::System.ComponentModel.DesignerCategoryAttribute("code")]
    [global::System.ComponentModel.ToolboxItem(true)]
    [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedDataSetSchema")]
    [global::System.Xml.Serialization.XmlRootAttribute("ProjectStructure")]
    [global::System.ComponentModel.Design.HelpKeywordAttribute("vs.data.DataSet")]
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        /// <summary>
        /// A public const is copied into every assembly that reads it when that assembly is
        /// compiled, so a changed value only reaches callers after they are rebuilt.
        /// </summary>
        public const string Version = "05.50.07";
        /// <summary>
        /// Keeping the column name in one const lets callers look the column up by this shared
        /// string instead of repeating the literal. Like Version, the value is copied into callers
        /// when they are compiled.
        /// </summary>
        public const string CamIdColumnName = "CamId";

        /// <summary>
        /// Each private field from here down to tableC_POU_polymorphic_inputs holds one typed table
        /// of the set. Being private, they can only be assigned or read inside this partial class.
        /// </summary>
        private DefinesDataTable tableDefines;
        
        private HistoryDataTable tableHistory;
        
        private Reserved_wordsDataTable tableReserved_words;
        
        private LibrariesDataTable tableLibraries;
        
        private Definition_typeDataTable tableDefinition_type;
        
        private FieldsDataTable tableFields;
        
        private NetworkListDataTable tableNetworkList;
        
        private Net_ParametersDataTable tableNet_Parameters;
        
        private OEM_parameterDataTable tableOEM_parameter;
        
        private Array_type_dimensionDataTable tableArray_type_dimension;
        
        private ComplexInstanceListDataTable tableComplexInstanceList;
        
        private BoardListDataTable tableBoardList;
        
        private ResParaDataTable tableResPara;
        
        private TargetPOUListDataTable tableTargetPOUList;
        
        private ProgramsDataTable tablePrograms;
        
        private FunctionsDataTable tableFunctions;
        
        private Function_blocksDataTable tableFunction_blocks;
        
        private Functions_and_FB_ParametersDataTable tableFunctions_and_FB_Parameters;
        
        private FFB_parameters_dimensionDataTable tableFFB_parameters_dimension;
        
        private Binding_error_symbolsDataTable tableBinding_error_symbols;
        
        private Resource_linksDataTable tableResource_links;
        
        private ResIXDNetDataTable tableResIXDNet;
        
        private Instance_of_Net_parametersDataTable tableInstance_of_Net_parameters;
        
        private Instance_of_ResParaDataTable tableInstance_of_ResPara;
        
        private Instance_of_VarNetParaDataTable tableInstance_of_VarNetPara;

        private ConnectionsDataTable tableConnections;
        
        private Instance_of_ConnectParaDataTable tableInstance_of_ConnectPara;
        
        private Instance_of_ConnectPara_for_a_resourceDataTable tableInstance_of_ConnectPara_for_a_resource;

        private Instance_of_deviceDataTable tableInstance_of_device;
        
        private Instance_of_Oem_parametersDataTable tableInstance_of_Oem_parameters;
        
        private Instance_of_Exported_VarNetParaDataTable tableInstance_of_Exported_VarNetPara;
        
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
        
        private ResourcesDataTable tableResources;
        
        private ConfigurationsDataTable tableConfigurations;
        
        private ProjectDataTable tableProject;
        
        private TargetDataTable tableTarget;
        
        private NetworkDataTable tableNetwork;
        
        private ConnectParaDataTable tableConnectPara;
        
        private _I_O_deviceDataTable _tableI_O_device;
        
        private VarNetParaDataTable tableVarNetPara;
        
        private DPM_NetworkDataTable tableDPM_Network;
        
        private Exchange_dataDataTable tableExchange_data;
        
        private SymbolsDataTable tableSymbols;
        
        private ImportedBindingGroupsDataTable tableImportedBindingGroups;
        
        private ImportedBindingVarsDataTable tableImportedBindingVars;
        
        private Resource_propertiesDataTable tableResource_properties;
        
        private POUsDataTable tablePOUs;
        
        private Instance_of_Imported_VarNetParaDataTable tableInstance_of_Imported_VarNetPara;
        
        private ExportedBindingVarsDataTable tableExportedBindingVars;
        
        private ExportedBindingGroupsDataTable tableExportedBindingGroups;
        
        private ResNetParaDataTable tableResNetPara;
        
        private _I_O_SymbolsDataTable _tableI_O_Symbols;
        
        private DimensionDataTable tableDimension;
        
        private Instance_of_ResNetParaDataTable tableInstance_of_ResNetPara;
        
        private Variable_GroupsDataTable tableVariable_Groups;
        
        private OEM_channel_parameterDataTable tableOEM_channel_parameter;
        
        private Instance_of_Oem_channel_parametersDataTable tableInstance_of_Oem_channel_parameters;

        private C_POU_polymorphic_inputsDataTable tableC_POU_polymorphic_inputs;

        /// <summary>
        /// Each DataRelation field from here on links a parent table to a child table in this set.
        /// The field names describe the tables they join, but the code that builds the relations
        /// decides which columns are actually joined.
        /// </summary>
        private global::System.Data.DataRelation relationDefinition_type_Fields_RefDefType;
        
        private global::System.Data.DataRelation relationNetwork_NetParameters_RefNet;
        
        private global::System.Data.DataRelation relationDefinitionType_ArrayTypeDimension_RefDefType;
        
        private global::System.Data.DataRelation relationTarget_TargetPOUList_RefTarget;
        
        private global::System.Data.DataRelation relationPOUs_Programs_RefPOUs;
        
        private global::System.Data.DataRelation relationPOUs_Functions_RefPOUs;
        
        private global::System.Data.DataRelation relationPOUs_FunctionBlocks_RefPOUs;
        
        private global::System.Data.DataRelation relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter;
        
        private global::System.Data.DataRelation relationNetwork_BindingErrorSymbols_RefNet;
        
        private global::System.Data.DataRelation relationResources_BindingErrorSymbols_RefResource;
        
        private global::System.Data.DataRelation relationResources_ResIXDNet_RefResource;
        
        private global::System.Data.DataRelation relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork;
        
        private global::System.Data.DataRelation relationNetParameters_InstanceOfNetParameters_RefNetParameters;
        
        private global::System.Data.DataRelation relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara;
        
        private global::System.Data.DataRelation relationDPMNetwork_Connections_RefDPMNetwork;
        
        private global::System.Data.DataRelation relationConfigurations_Connections_RefConfiguration;
        
        private global::System.Data.DataRelation relationConnectPara_InstanceOfConnectPara_RefConnectPara;
        
        private global::System.Data.DataRelation relationConnections_InstanceOfConnectPara_RefConnection;
        
        private global::System.Data.DataRelation relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara;
        
        private global::System.Data.DataRelation relationResources_InstanceOfConnectParaForAResource_RefResource;
        
        private global::System.Data.DataRelation _relationI_ODevice_InstanceOfDevice_RefDevice;
        
        private global::System.Data.DataRelation relationResources_InstanceOfDevice_RefResource;
        
        private global::System.Data.DataRelation relationOEMParameter_InstanceOfOemParameters_RefOemParameter;
        
        private global::System.Data.DataRelation relationInstanceOfDevice_InstanceOfOemParameters_RefInstance;
        
        private global::System.Data.DataRelation relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar;
        
        private global::System.Data.DataRelation relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara;
        
        private global::System.Data.DataRelation relationFK_Target_User_defined_system_variables;
        
        private global::System.Data.DataRelation relationFK_Target_Interrupt;
        
        private global::System.Data.DataRelation relationFK_Definition_type_Interrupt;
        
        private global::System.Data.DataRelation relationFK_POUs_Instance_of_Interrupt;
        
        private global::System.Data.DataRelation relationFK_Interrupt_Instance_of_Interrupt;
        
        private global::System.Data.DataRelation relationFK_Resources_Instance_of_user_defined_system_variables;
        
        private global::System.Data.DataRelation relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables;
        
        private global::System.Data.DataRelation relationFK_Target_TargetCustomFields;
        
        private global::System.Data.DataRelation relationFK_Target_TargetFeatureSupport;
        
        private global::System.Data.DataRelation relationFK_Target_TargetLanguageSupport;
        
        private global::System.Data.DataRelation relationFK_Target_TargetStdPOUSupport;
        
        private global::System.Data.DataRelation relationFK_Target_TargetDataTypeSupport;
        
        private global::System.Data.DataRelation relationFK_Defines_TargetDataTypeSupport;
        
        private global::System.Data.DataRelation relationConfigurations_Resources_RefConfiguration;
        
        private global::System.Data.DataRelation relationTarget_Configurations_RefTarget;
        
        private global::System.Data.DataRelation relationProject_Configurations_RefProject;

        private global::System.Data.DataRelation relationNetwork_ConnectPara_RefNet;
        
        private global::System.Data.DataRelation relationNetwork_VarNetPara_RefNet;
        
        private global::System.Data.DataRelation relationNetwork_DPMNetwork_RefNet;
        
        private global::System.Data.DataRelation relationResourceLinks_ExchangeData_RefResourceLink;
        
        private global::System.Data.DataRelation relationNetwork_ExchangeData_RefNet;
        
        private global::System.Data.DataRelation relationResources_ImportedBindingGroups_RefResource;
        
        private global::System.Data.DataRelation relationFK_Symbols_ImportedBindingVars;
        
        private global::System.Data.DataRelation relationResources_ResourceProperties_RefResource;
        
        private global::System.Data.DataRelation relationFK_ImportedBindingVars_Instance_of_Imported_VarNetPara;
        
        private global::System.Data.DataRelation relationFK_VarNetPara_Instance_of_Imported_VarNetPara;
        
        private global::System.Data.DataRelation relationFK_Symbols_ExportedBindingVars;
        
        private global::System.Data.DataRelation relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup;
        
        private global::System.Data.DataRelation relationResources_ExportedBindingGroups_RefResource;
        
        private global::System.Data.DataRelation relationNetwork_ExportedBindingGroups_RefNet;
        
        private global::System.Data.DataRelation relationNetwork_ResNetPara_RefNet;
        
        private global::System.Data.DataRelation _relationI_ODevice_I_OSymbols_RefDevice;
        
        private global::System.Data.DataRelation _relationSymbols_I_OSymbols_RefSymbols;
        
        private global::System.Data.DataRelation relationSymbols_Dimension_RefSymbols;
        
        private global::System.Data.DataRelation relationFK_ResNetPara_Instance_of_ResNetPara;
        
        private global::System.Data.DataRelation relationFK_Resources_Instance_of_ResNetPara;
        
        private global::System.Data.DataRelation relationFK_Group_Variable_Groups;
        
        private global::System.Data.DataRelation relationFK_Symbols_Variable_Groups;
        
        private global::System.Data.DataRelation relationInstance_of_device_Instance_of_Oem_channel_parameters;
        
        private global::System.Data.DataRelation relationFK_OEM_channel_parameter_Instance_of_Oem_channel_parameters;

        private global::System.Data.DataRelation relationFK_Functions_and_FB_Parameters_C_POU_polymorphic_inputs;

        /// <summary>
        /// This relation, like the ones at 301 and 309, is named with the same table on both sides.
        /// </summary>
        private global::System.Data.DataRelation relationPrograms_Programs_RefFather;
        
        private global::System.Data.DataRelation relationFK_Definition_type_Definition_type;
        
        private global::System.Data.DataRelation relationFK_TargetFeatureDefinition_TargetFeatureSupport;
        
        private global::System.Data.DataRelation relationFK_TargetLanguageDefinition_TargetLanguageSupport;
        
        private global::System.Data.DataRelation relationFK_TargetStdPOUs_TargetStdPOUSupport;
        
        private global::System.Data.DataRelation relationFunction_blocks_Function_blocks_RefFather;
        
        /// <summary>
        /// This is a second field for the Definition_type and Fields pair. A DataSet can hold
        /// several relations between the same two tables as long as each relation has its own name.
        /// </summary>
        private global::System.Data.DataRelation relationDefinition_type_Fields_RefDefType1;
        
        private global::System.Data.DataRelation relationFK_Definition_type_User_defined_system_variables;
        
        private global::System.Data.DataRelation relationResources_CodeForResource_RefResource;
        
        private global::System.Data.DataRelation relationTarget_ResPara_RefTarget;
        
        private global::System.Data.DataRelation relationTarget_NetworkList_RefTarget;
        
        private global::System.Data.DataRelation relationTarget_CodeForTarget_RefTarget;
        
        private global::System.Data.DataRelation relationNetwork_ResIXDNet_RefNet;
        
        private global::System.Data.DataRelation relationNetwork_NetworkList_RefNet;
        
        private global::System.Data.DataRelation relationNetwork_ResourceLinks_RefNet;
        
        private global::System.Data.DataRelation _relationI_ODevice_OEMParameter_RefDevice;
        
        private global::System.Data.DataRelation _relationTarget_I_ODevice_RefTarget;
        
        private global::System.Data.DataRelation relationResources_POUs_RefResource;
        
        private global::System.Data.DataRelation relationPOUs_TargetStdPOUs;
        
        private global::System.Data.DataRelation relationPOUs_FunctionsAndFBParameters_RefPOUs;
        
        private global::System.Data.DataRelation relationPOUs_TargetPOUList_RefPOUs;
        
        private global::System.Data.DataRelation relationImportedBindingGroups_ImportedBindingVars;
        
        private global::System.Data.DataRelation _relationI_O_device_OEM_channel_parameter;
        
        private global::System.Data.DataRelation _relationInstance_of_device_I_O_Symbols;
        
        private global::System.Data.DataRelation relationInstance_of_device_ComplexInstanceList;
        
        private global::System.Data.DataRelation relationBinding_error_symbols_ImportedBindingGroups;
        
        /// <summary>
        /// IncludeSchema is the starting value, so the schema is written along with the data
        /// whenever the set is serialized, unless this field is changed.
        /// </summary>
        private global::System.Data.SchemaSerializationMode _schemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;

        /// <summary>
        /// The debugger treats this constructor as non-user code, so stepping into a new
        /// ProjectStructure skips its body.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        public ProjectStructure() {
            // BeginInit and EndInit are the ISupportInitialize pair, and InitClass runs between
            // them so the DataSet handles all of its setup as one initialization. EndInit has to
            // be reached, otherwise the DataSet stays in its initializing state.
            this.BeginInit();
            this.InitClass();
            // One handler instance is shared by both collections, so adding or removing a table or
            // a relation is reported through the same SchemaChanged method.
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler1 = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            // These subscriptions are made after InitClass has run, so the tables and relations it
            // adds do not raise SchemaChanged. Only schema changes made after construction are
            // reported.
            base.Tables.CollectionChanged += schemaChangedHandler1;
            base.Relations.CollectionChanged += schemaChangedHandler1;
            // This closes the initialization opened by BeginInit above. It must come after
            // InitClass and after the handlers are attached.
            this.EndInit();
        }

        /// <summary>
        /// Builds a "copy" name from the value at rowValues[nameColumn] by adding or incrementing a
        /// trailing _Copy_N suffix. Only this one value is used, and no other row is checked for a
        /// clash. A value that is neither DBNull nor a string makes the cast throw
        /// InvalidCastException. A nameColumn outside the array throws IndexOutOfRangeException.
        /// </summary>
        public static string MakeUniqueName(object[] rowValues, int nameColumn) {
            // The pattern is anchored only at the end with $. Because \w also matches underscores,
            // the greedy name group keeps any earlier suffixes, so "A_Copy_2_Copy_5" gives name
            // "A_Copy_2" and number 5.
            const string RE_COPY_NAME = @"(?<name>\w+)_Copy_(?<number>\d+)$";
            // Despite the RE prefix, this is a String.Format template rather than a regex: {0}
            // takes the base name and {1} takes the copy number.
            const string RE_COPY_TITLE = @"{0}_Copy_{1}";

            // A DBNull value is treated as an empty string. An empty string cannot match, because
            // \w+ needs at least one character, so it falls through to the default suffix and
            // becomes "_Copy_1".
            string result = rowValues[nameColumn] is global::System.DBNull ? string.Empty : (string) rowValues[nameColumn];
            // This is the copy number used when the name has no _Copy_ suffix yet, so "Motor"
            // becomes "Motor_Copy_1".
            int unique = 1;


            // Regex.Match returns the first match found scanning from the left, and \w+ cannot
            // cross a non-word character. So for "my name_Copy_2" the match starts at "name", and
            // only that part is kept as the base.
            var match = System.Text.RegularExpressions.Regex.Match(result, RE_COPY_NAME);
            // If there is a match, the old suffix is stripped and its number advanced. For
            // example, "Motor_Copy_3" gives base "Motor" and number 3, which becomes 4.
            if( match.Success ) {
                // Only the text captured by the name group is kept, so anything before the match
                // is dropped: "my name_Copy_2" ends up as "name_Copy_3".
                result = match.Result("${name}");
                // The number group holds only digits, so the parse cannot fail on format. A digit
                // run too large for an int makes Convert.ToInt32 throw OverflowException.
                unique = global::System.Convert.ToInt32(match.Result("${number}"));
                unique++;
            }

            // The base and the number are joined with the template, for example "Motor" and 4 give
            // "Motor_Copy_4".
            result = global::System.String.Format(RE_COPY_TITLE, result, unique);
            return result;
        }

        /// <summary>
        /// Returns the group id found at rowValues[groupIdColumn] plus one, for example 7 gives 8.
        /// Like MakeUniqueName, it checks no other row, so the result is unique only if the caller
        /// ensures that.
        /// </summary>
        static int MakeUniqueGroupId(object[] rowValues, int groupIdColumn) {
            // Unboxing with (int) succeeds only when the element is a boxed int. A boxed long, a
            // DBNull or a null makes this cast throw instead of converting the value.
            int result = (int) rowValues[groupIdColumn];
            result = result + 1;
            return result;
        }
    }
}
