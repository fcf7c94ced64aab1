namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        internal void InitVars(bool initTable) {
            this.tableDefines = ((DefinesDataTable)(base.Tables["Defines"]));
            if ((initTable == true)) {
                if ((this.tableDefines != null)) {
                    this.tableDefines.InitVars();
                }
            }
            this.tableHistory = ((HistoryDataTable)(base.Tables["History"]));
            if ((initTable == true)) {
                if ((this.tableHistory != null)) {
                    this.tableHistory.InitVars();
                }
            }
            this.tableReserved_words = ((Reserved_wordsDataTable)(base.Tables["Reserved words"]));
            if ((initTable == true)) {
                if ((this.tableReserved_words != null)) {
                    this.tableReserved_words.InitVars();
                }
            }
            this.tableLibraries = ((LibrariesDataTable)(base.Tables["Libraries"]));
            if ((initTable == true)) {
                if ((this.tableLibraries != null)) {
                    this.tableLibraries.InitVars();
                }
            }
            this.tableDefinition_type = ((Definition_typeDataTable)(base.Tables["Definition type"]));
            if ((initTable == true)) {
                if ((this.tableDefinition_type != null)) {
                    this.tableDefinition_type.InitVars();
                }
            }
            this.tableFields = ((FieldsDataTable)(base.Tables["Fields"]));
            if ((initTable == true)) {
                if ((this.tableFields != null)) {
                    this.tableFields.InitVars();
                }
            }
            this.tableNetworkList = ((NetworkListDataTable)(base.Tables["NetworkList"]));
            if ((initTable == true)) {
                if ((this.tableNetworkList != null)) {
                    this.tableNetworkList.InitVars();
                }
            }
            this.tableNet_Parameters = ((Net_ParametersDataTable)(base.Tables["Net Parameters"]));
            if ((initTable == true)) {
                if ((this.tableNet_Parameters != null)) {
                    this.tableNet_Parameters.InitVars();
                }
            }
            this.tableOEM_parameter = ((OEM_parameterDataTable)(base.Tables["OEM parameter"]));
            if ((initTable == true)) {
                if ((this.tableOEM_parameter != null)) {
                    this.tableOEM_parameter.InitVars();
                }
            }
            this.tableArray_type_dimension = ((Array_type_dimensionDataTable)(base.Tables["Array type dimension"]));
            if ((initTable == true)) {
                if ((this.tableArray_type_dimension != null)) {
                    this.tableArray_type_dimension.InitVars();
                }
            }
            this.tableComplexInstanceList = ((ComplexInstanceListDataTable)(base.Tables["ComplexInstanceList"]));
            if ((initTable == true)) {
                if ((this.tableComplexInstanceList != null)) {
                    this.tableComplexInstanceList.InitVars();
                }
            }
            this.tableBoardList = ((BoardListDataTable)(base.Tables["BoardList"]));
            if ((initTable == true)) {
                if ((this.tableBoardList != null)) {
                    this.tableBoardList.InitVars();
                }
            }
            this.tableResPara = ((ResParaDataTable)(base.Tables["ResPara"]));
            if ((initTable == true)) {
                if ((this.tableResPara != null)) {
                    this.tableResPara.InitVars();
                }
            }
            this.tableTargetPOUList = ((TargetPOUListDataTable)(base.Tables["TargetPOUList"]));
            if ((initTable == true)) {
                if ((this.tableTargetPOUList != null)) {
                    this.tableTargetPOUList.InitVars();
                }
            }
            this.tablePrograms = ((ProgramsDataTable)(base.Tables["Programs"]));
            if ((initTable == true)) {
                if ((this.tablePrograms != null)) {
                    this.tablePrograms.InitVars();
                }
            }
            this.tableFunctions = ((FunctionsDataTable)(base.Tables["Functions"]));
            if ((initTable == true)) {
                if ((this.tableFunctions != null)) {
                    this.tableFunctions.InitVars();
                }
            }
            this.tableFunction_blocks = ((Function_blocksDataTable)(base.Tables["Function blocks"]));
            if ((initTable == true)) {
                if ((this.tableFunction_blocks != null)) {
                    this.tableFunction_blocks.InitVars();
                }
            }
            this.tableFunctions_and_FB_Parameters = ((Functions_and_FB_ParametersDataTable)(base.Tables["Functions and FB Parameters"]));
            if ((initTable == true)) {
                if ((this.tableFunctions_and_FB_Parameters != null)) {
                    this.tableFunctions_and_FB_Parameters.InitVars();
                }
            }
            this.tableFFB_parameters_dimension = ((FFB_parameters_dimensionDataTable)(base.Tables["FFB parameters dimension"]));
            if ((initTable == true)) {
                if ((this.tableFFB_parameters_dimension != null)) {
                    this.tableFFB_parameters_dimension.InitVars();
                }
            }
            this.tableBinding_error_symbols = ((Binding_error_symbolsDataTable)(base.Tables["Binding error symbols"]));
            if ((initTable == true)) {
                if ((this.tableBinding_error_symbols != null)) {
                    this.tableBinding_error_symbols.InitVars();
                }
            }
            this.tableResource_links = ((Resource_linksDataTable)(base.Tables["Resource links"]));
            if ((initTable == true)) {
                if ((this.tableResource_links != null)) {
                    this.tableResource_links.InitVars();
                }
            }
            this.tableResIXDNet = ((ResIXDNetDataTable)(base.Tables["ResIXDNet"]));
            if ((initTable == true)) {
                if ((this.tableResIXDNet != null)) {
                    this.tableResIXDNet.InitVars();
                }
            }
            this.tableInstance_of_Net_parameters = ((Instance_of_Net_parametersDataTable)(base.Tables["Instance of Net parameters"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Net_parameters != null)) {
                    this.tableInstance_of_Net_parameters.InitVars();
                }
            }
            this.tableInstance_of_ResPara = ((Instance_of_ResParaDataTable)(base.Tables["Instance of ResPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_ResPara != null)) {
                    this.tableInstance_of_ResPara.InitVars();
                }
            }
            this.tableInstance_of_VarNetPara = ((Instance_of_VarNetParaDataTable)(base.Tables["Instance of VarNetPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_VarNetPara != null)) {
                    this.tableInstance_of_VarNetPara.InitVars();
                }
            }
            this.tableConnections = ((ConnectionsDataTable)(base.Tables["Connections"]));
            if ((initTable == true)) {
                if ((this.tableConnections != null)) {
                    this.tableConnections.InitVars();
                }
            }
            this.tableInstance_of_ConnectPara = ((Instance_of_ConnectParaDataTable)(base.Tables["Instance of ConnectPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_ConnectPara != null)) {
                    this.tableInstance_of_ConnectPara.InitVars();
                }
            }
            this.tableInstance_of_ConnectPara_for_a_resource = ((Instance_of_ConnectPara_for_a_resourceDataTable)(base.Tables["Instance of ConnectPara for a resource"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_ConnectPara_for_a_resource != null)) {
                    this.tableInstance_of_ConnectPara_for_a_resource.InitVars();
                }
            }
            this.tableInstance_of_device = ((Instance_of_deviceDataTable)(base.Tables["Instance of device"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_device != null)) {
                    this.tableInstance_of_device.InitVars();
                }
            }
            this.tableInstance_of_Oem_parameters = ((Instance_of_Oem_parametersDataTable)(base.Tables["Instance of Oem parameters"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Oem_parameters != null)) {
                    this.tableInstance_of_Oem_parameters.InitVars();
                }
            }
            this.tableInstance_of_Exported_VarNetPara = ((Instance_of_Exported_VarNetParaDataTable)(base.Tables["Instance of Exported VarNetPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Exported_VarNetPara != null)) {
                    this.tableInstance_of_Exported_VarNetPara.InitVars();
                }
            }
            this.tableCode_for_resource = ((Code_for_resourceDataTable)(base.Tables["Code for resource"]));
            if ((initTable == true)) {
                if ((this.tableCode_for_resource != null)) {
                    this.tableCode_for_resource.InitVars();
                }
            }
            this.tableCode_for_target = ((Code_for_targetDataTable)(base.Tables["Code for target"]));
            if ((initTable == true)) {
                if ((this.tableCode_for_target != null)) {
                    this.tableCode_for_target.InitVars();
                }
            }
            this.tableGroup = ((GroupDataTable)(base.Tables["Group"]));
            if ((initTable == true)) {
                if ((this.tableGroup != null)) {
                    this.tableGroup.InitVars();
                }
            }
            this.tableUser_defined_system_variables = ((User_defined_system_variablesDataTable)(base.Tables["User defined system variables"]));
            if ((initTable == true)) {
                if ((this.tableUser_defined_system_variables != null)) {
                    this.tableUser_defined_system_variables.InitVars();
                }
            }
            this.tableInterrupt = ((InterruptDataTable)(base.Tables["Interrupt"]));
            if ((initTable == true)) {
                if ((this.tableInterrupt != null)) {
                    this.tableInterrupt.InitVars();
                }
            }
            this.tableInstance_of_Interrupt = ((Instance_of_InterruptDataTable)(base.Tables["Instance of Interrupt"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Interrupt != null)) {
                    this.tableInstance_of_Interrupt.InitVars();
                }
            }
            this.tableInstance_of_user_defined_system_variables = ((Instance_of_user_defined_system_variablesDataTable)(base.Tables["Instance of user defined system variables"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_user_defined_system_variables != null)) {
                    this.tableInstance_of_user_defined_system_variables.InitVars();
                }
            }
            this.tableTargetFeatureDefinition = ((TargetFeatureDefinitionDataTable)(base.Tables["TargetFeatureDefinition"]));
            if ((initTable == true)) {
                if ((this.tableTargetFeatureDefinition != null)) {
                    this.tableTargetFeatureDefinition.InitVars();
                }
            }
            this.tableTargetCustomFields = ((TargetCustomFieldsDataTable)(base.Tables["TargetCustomFields"]));
            if ((initTable == true)) {
                if ((this.tableTargetCustomFields != null)) {
                    this.tableTargetCustomFields.InitVars();
                }
            }
            this.tableTargetLanguageDefinition = ((TargetLanguageDefinitionDataTable)(base.Tables["TargetLanguageDefinition"]));
            if ((initTable == true)) {
                if ((this.tableTargetLanguageDefinition != null)) {
                    this.tableTargetLanguageDefinition.InitVars();
                }
            }
            this.tableTargetStdPOUs = ((TargetStdPOUsDataTable)(base.Tables["TargetStdPOUs"]));
            if ((initTable == true)) {
                if ((this.tableTargetStdPOUs != null)) {
                    this.tableTargetStdPOUs.InitVars();
                }
            }
            this.tableTargetFeatureSupport = ((TargetFeatureSupportDataTable)(base.Tables["TargetFeatureSupport"]));
            if ((initTable == true)) {
                if ((this.tableTargetFeatureSupport != null)) {
                    this.tableTargetFeatureSupport.InitVars();
                }
            }
            this.tableTargetLanguageSupport = ((TargetLanguageSupportDataTable)(base.Tables["TargetLanguageSupport"]));
            if ((initTable == true)) {
                if ((this.tableTargetLanguageSupport != null)) {
                    this.tableTargetLanguageSupport.InitVars();
                }
            }
            this.tableTargetStdPOUSupport = ((TargetStdPOUSupportDataTable)(base.Tables["TargetStdPOUSupport"]));
            if ((initTable == true)) {
                if ((this.tableTargetStdPOUSupport != null)) {
                    this.tableTargetStdPOUSupport.InitVars();
                }
            }
            this.tableTargetDataTypeSupport = ((TargetDataTypeSupportDataTable)(base.Tables["TargetDataTypeSupport"]));
            if ((initTable == true)) {
                if ((this.tableTargetDataTypeSupport != null)) {
                    this.tableTargetDataTypeSupport.InitVars();
                }
            }
            this.tableResources = ((ResourcesDataTable)(base.Tables["Resources"]));
            if ((initTable == true)) {
                if ((this.tableResources != null)) {
                    this.tableResources.InitVars();
                }
            }
            this.tableConfigurations = ((ConfigurationsDataTable)(base.Tables["Configurations"]));
            if ((initTable == true)) {
                if ((this.tableConfigurations != null)) {
                    this.tableConfigurations.InitVars();
                }
            }
            this.tableProject = ((ProjectDataTable)(base.Tables["Project"]));
            if ((initTable == true)) {
                if ((this.tableProject != null)) {
                    this.tableProject.InitVars();
                }
            }
            this.tableTarget = ((TargetDataTable)(base.Tables["Target"]));
            if ((initTable == true)) {
                if ((this.tableTarget != null)) {
                    this.tableTarget.InitVars();
                }
            }
            this.tableNetwork = ((NetworkDataTable)(base.Tables["Network"]));
            if ((initTable == true)) {
                if ((this.tableNetwork != null)) {
                    this.tableNetwork.InitVars();
                }
            }
            this.tableConnectPara = ((ConnectParaDataTable)(base.Tables["ConnectPara"]));
            if ((initTable == true)) {
                if ((this.tableConnectPara != null)) {
                    this.tableConnectPara.InitVars();
                }
            }
            this._tableI_O_device = ((_I_O_deviceDataTable)(base.Tables["I/O device"]));
            if ((initTable == true)) {
                if ((this._tableI_O_device != null)) {
                    this._tableI_O_device.InitVars();
                }
            }
            this.tableVarNetPara = ((VarNetParaDataTable)(base.Tables["VarNetPara"]));
            if ((initTable == true)) {
                if ((this.tableVarNetPara != null)) {
                    this.tableVarNetPara.InitVars();
                }
            }
            this.tableDPM_Network = ((DPM_NetworkDataTable)(base.Tables["DPM Network"]));
            if ((initTable == true)) {
                if ((this.tableDPM_Network != null)) {
                    this.tableDPM_Network.InitVars();
                }
            }
            this.tableExchange_data = ((Exchange_dataDataTable)(base.Tables["Exchange data"]));
            if ((initTable == true)) {
                if ((this.tableExchange_data != null)) {
                    this.tableExchange_data.InitVars();
                }
            }
            this.tableSymbols = ((SymbolsDataTable)(base.Tables["Symbols"]));
            if ((initTable == true)) {
                if ((this.tableSymbols != null)) {
                    this.tableSymbols.InitVars();
                }
            }
            this.tableImportedBindingGroups = ((ImportedBindingGroupsDataTable)(base.Tables["ImportedBindingGroups"]));
            if ((initTable == true)) {
                if ((this.tableImportedBindingGroups != null)) {
                    this.tableImportedBindingGroups.InitVars();
                }
            }
            this.tableImportedBindingVars = ((ImportedBindingVarsDataTable)(base.Tables["ImportedBindingVars"]));
            if ((initTable == true)) {
                if ((this.tableImportedBindingVars != null)) {
                    this.tableImportedBindingVars.InitVars();
                }
            }
            this.tableResource_properties = ((Resource_propertiesDataTable)(base.Tables["Resource properties"]));
            if ((initTable == true)) {
                if ((this.tableResource_properties != null)) {
                    this.tableResource_properties.InitVars();
                }
            }
            this.tablePOUs = ((POUsDataTable)(base.Tables["POUs"]));
            if ((initTable == true)) {
                if ((this.tablePOUs != null)) {
                    this.tablePOUs.InitVars();
                }
            }
            this.tableInstance_of_Imported_VarNetPara = ((Instance_of_Imported_VarNetParaDataTable)(base.Tables["Instance of Imported VarNetPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Imported_VarNetPara != null)) {
                    this.tableInstance_of_Imported_VarNetPara.InitVars();
                }
            }
            this.tableExportedBindingVars = ((ExportedBindingVarsDataTable)(base.Tables["ExportedBindingVars"]));
            if ((initTable == true)) {
                if ((this.tableExportedBindingVars != null)) {
                    this.tableExportedBindingVars.InitVars();
                }
            }
            this.tableExportedBindingGroups = ((ExportedBindingGroupsDataTable)(base.Tables["ExportedBindingGroups"]));
            if ((initTable == true)) {
                if ((this.tableExportedBindingGroups != null)) {
                    this.tableExportedBindingGroups.InitVars();
                }
            }
            this.tableResNetPara = ((ResNetParaDataTable)(base.Tables["ResNetPara"]));
            if ((initTable == true)) {
                if ((this.tableResNetPara != null)) {
                    this.tableResNetPara.InitVars();
                }
            }
            this._tableI_O_Symbols = ((_I_O_SymbolsDataTable)(base.Tables["I/O Symbols"]));
            if ((initTable == true)) {
                if ((this._tableI_O_Symbols != null)) {
                    this._tableI_O_Symbols.InitVars();
                }
            }
            this.tableDimension = ((DimensionDataTable)(base.Tables["Dimension"]));
            if ((initTable == true)) {
                if ((this.tableDimension != null)) {
                    this.tableDimension.InitVars();
                }
            }
            this.tableInstance_of_ResNetPara = ((Instance_of_ResNetParaDataTable)(base.Tables["Instance of ResNetPara"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_ResNetPara != null)) {
                    this.tableInstance_of_ResNetPara.InitVars();
                }
            }
            this.tableVariable_Groups = ((Variable_GroupsDataTable)(base.Tables["Variable Groups"]));
            if ((initTable == true)) {
                if ((this.tableVariable_Groups != null)) {
                    this.tableVariable_Groups.InitVars();
                }
            }
            this.tableOEM_channel_parameter = ((OEM_channel_parameterDataTable)(base.Tables["OEM channel parameter"]));
            if ((initTable == true)) {
                if ((this.tableOEM_channel_parameter != null)) {
                    this.tableOEM_channel_parameter.InitVars();
                }
            }
            this.tableInstance_of_Oem_channel_parameters = ((Instance_of_Oem_channel_parametersDataTable)(base.Tables["Instance of Oem channel parameters"]));
            if ((initTable == true)) {
                if ((this.tableInstance_of_Oem_channel_parameters != null)) {
                    this.tableInstance_of_Oem_channel_parameters.InitVars();
                }
            }
            this.tableC_POU_polymorphic_inputs = ((C_POU_polymorphic_inputsDataTable)(base.Tables["C POU polymorphic inputs"]));
            if ((initTable == true)) {
                if ((this.tableC_POU_polymorphic_inputs != null)) {
                    this.tableC_POU_polymorphic_inputs.InitVars();
                }
            }
            this.relationDefinition_type_Fields_RefDefType = this.Relations["Definition type_Fields_RefDefType"];
            this.relationNetwork_NetParameters_RefNet = this.Relations["Network_NetParameters_RefNet"];
            this.relationDefinitionType_ArrayTypeDimension_RefDefType = this.Relations["DefinitionType_ArrayTypeDimension_RefDefType"];
            this.relationTarget_TargetPOUList_RefTarget = this.Relations["Target_TargetPOUList_RefTarget"];
            this.relationPOUs_Programs_RefPOUs = this.Relations["POUs_Programs_RefPOUs"];
            this.relationPOUs_Functions_RefPOUs = this.Relations["POUs_Functions_RefPOUs"];
            this.relationPOUs_FunctionBlocks_RefPOUs = this.Relations["POUs_FunctionBlocks_RefPOUs"];
            this.relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter = this.Relations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"];
            this.relationNetwork_BindingErrorSymbols_RefNet = this.Relations["Network_BindingErrorSymbols_RefNet"];
            this.relationResources_BindingErrorSymbols_RefResource = this.Relations["Resources_BindingErrorSymbols_RefResource"];
            this.relationResources_ResIXDNet_RefResource = this.Relations["Resources_ResIXDNet_RefResource"];
            this.relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork = this.Relations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"];
            this.relationNetParameters_InstanceOfNetParameters_RefNetParameters = this.Relations["NetParameters_InstanceOfNetParameters_RefNetParameters"];
            this.relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara = this.Relations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"];
            this.relationDPMNetwork_Connections_RefDPMNetwork = this.Relations["DPMNetwork_Connections_RefDPMNetwork"];
            this.relationConfigurations_Connections_RefConfiguration = this.Relations["Configurations_Connections_RefConfiguration"];
            this.relationConnectPara_InstanceOfConnectPara_RefConnectPara = this.Relations["ConnectPara_InstanceOfConnectPara_RefConnectPara"];
            this.relationConnections_InstanceOfConnectPara_RefConnection = this.Relations["Connections_InstanceOfConnectPara_RefConnection"];
            this.relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara = this.Relations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"];
            this.relationResources_InstanceOfConnectParaForAResource_RefResource = this.Relations["Resources_InstanceOfConnectParaForAResource_RefResource"];
            this._relationI_ODevice_InstanceOfDevice_RefDevice = this.Relations["I/ODevice_InstanceOfDevice_RefDevice"];
            this.relationResources_InstanceOfDevice_RefResource = this.Relations["Resources_InstanceOfDevice_RefResource"];
            this.relationOEMParameter_InstanceOfOemParameters_RefOemParameter = this.Relations["OEMParameter_InstanceOfOemParameters_RefOemParameter"];
            this.relationInstanceOfDevice_InstanceOfOemParameters_RefInstance = this.Relations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"];
            this.relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar = this.Relations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"];
            this.relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara = this.Relations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"];
            this.relationFK_Target_User_defined_system_variables = this.Relations["FK_Target_User defined system variables"];
            this.relationFK_Target_Interrupt = this.Relations["FK_Target_Interrupt"];
            this.relationFK_Definition_type_Interrupt = this.Relations["FK_Definition type_Interrupt"];
            this.relationFK_POUs_Instance_of_Interrupt = this.Relations["FK_POUs_Instance of Interrupt"];
            this.relationFK_Interrupt_Instance_of_Interrupt = this.Relations["FK_Interrupt_Instance of Interrupt"];
            this.relationFK_Resources_Instance_of_user_defined_system_variables = this.Relations["FK_Resources_Instance of user defined system variables"];
            this.relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables = this.Relations["FK_User defined system variables_Instance of user defined system variables"];
            this.relationFK_Target_TargetCustomFields = this.Relations["FK_Target_TargetCustomFields"];
            this.relationFK_Target_TargetFeatureSupport = this.Relations["FK_Target_TargetFeatureSupport"];
            this.relationFK_Target_TargetLanguageSupport = this.Relations["FK_Target_TargetLanguageSupport"];
            this.relationFK_Target_TargetStdPOUSupport = this.Relations["FK_Target_TargetStdPOUSupport"];
            this.relationFK_Target_TargetDataTypeSupport = this.Relations["FK_Target_TargetDataTypeSupport"];
            this.relationFK_Defines_TargetDataTypeSupport = this.Relations["FK_Defines_TargetDataTypeSupport"];
            this.relationConfigurations_Resources_RefConfiguration = this.Relations["Configurations_Resources_RefConfiguration"];
            this.relationTarget_Configurations_RefTarget = this.Relations["Target_Configurations_RefTarget"];
            this.relationProject_Configurations_RefProject = this.Relations["Project_Configurations_RefProject"];
            this.relationNetwork_ConnectPara_RefNet = this.Relations["Network_ConnectPara_RefNet"];
            this.relationNetwork_VarNetPara_RefNet = this.Relations["Network_VarNetPara_RefNet"];
            this.relationNetwork_DPMNetwork_RefNet = this.Relations["Network_DPMNetwork_RefNet"];
            this.relationResourceLinks_ExchangeData_RefResourceLink = this.Relations["ResourceLinks_ExchangeData_RefResourceLink"];
            this.relationNetwork_ExchangeData_RefNet = this.Relations["Network_ExchangeData_RefNet"];
            this.relationResources_ImportedBindingGroups_RefResource = this.Relations["Resources_ImportedBindingGroups_RefResource"];
            this.relationFK_Symbols_ImportedBindingVars = this.Relations["FK_Symbols_ImportedBindingVars"];
            this.relationResources_ResourceProperties_RefResource = this.Relations["Resources_ResourceProperties_RefResource"];
            this.relationFK_ImportedBindingVars_Instance_of_Imported_VarNetPara = this.Relations["FK_ImportedBindingVars_Instance of Imported VarNetPara"];
            this.relationFK_VarNetPara_Instance_of_Imported_VarNetPara = this.Relations["FK_VarNetPara_Instance of Imported VarNetPara"];
            this.relationFK_Symbols_ExportedBindingVars = this.Relations["FK_Symbols_ExportedBindingVars"];
            this.relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup = this.Relations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"];
            this.relationResources_ExportedBindingGroups_RefResource = this.Relations["Resources_ExportedBindingGroups_RefResource"];
            this.relationNetwork_ExportedBindingGroups_RefNet = this.Relations["Network_ExportedBindingGroups_RefNet"];
            this.relationNetwork_ResNetPara_RefNet = this.Relations["Network_ResNetPara_RefNet"];
            this._relationI_ODevice_I_OSymbols_RefDevice = this.Relations["I/ODevice_I/OSymbols_RefDevice"];
            this._relationSymbols_I_OSymbols_RefSymbols = this.Relations["Symbols_I/OSymbols_RefSymbols"];
            this.relationSymbols_Dimension_RefSymbols = this.Relations["Symbols_Dimension_RefSymbols"];
            this.relationFK_ResNetPara_Instance_of_ResNetPara = this.Relations["FK_ResNetPara_Instance of ResNetPara"];
            this.relationFK_Resources_Instance_of_ResNetPara = this.Relations["FK_Resources_Instance of ResNetPara"];
            this.relationFK_Group_Variable_Groups = this.Relations["FK_Group_Variable Groups"];
            this.relationFK_Symbols_Variable_Groups = this.Relations["FK_Symbols_Variable Groups"];
            this.relationInstance_of_device_Instance_of_Oem_channel_parameters = this.Relations["Instance of device_Instance of Oem channel parameters"];
            this.relationFK_OEM_channel_parameter_Instance_of_Oem_channel_parameters = this.Relations["FK_OEM channel parameter_Instance of Oem channel parameters"];
            this.relationFK_Functions_and_FB_Parameters_C_POU_polymorphic_inputs = this.Relations["FK_Functions and FB Parameters_C POU polymorphic inputs"];
            this.relationPrograms_Programs_RefFather = this.Relations["Programs_Programs_RefFather"];
            this.relationFK_Definition_type_Definition_type = this.Relations["FK_Definition type_Definition type"];
            this.relationFK_TargetFeatureDefinition_TargetFeatureSupport = this.Relations["FK_TargetFeatureDefinition_TargetFeatureSupport"];
            this.relationFK_TargetLanguageDefinition_TargetLanguageSupport = this.Relations["FK_TargetLanguageDefinition_TargetLanguageSupport"];
            this.relationFK_TargetStdPOUs_TargetStdPOUSupport = this.Relations["FK_TargetStdPOUs_TargetStdPOUSupport"];
            this.relationFunction_blocks_Function_blocks_RefFather = this.Relations["Function blocks_Function blocks_RefFather"];
            this.relationDefinition_type_Fields_RefDefType1 = this.Relations["Definition type_Fields_RefDefType1"];
            this.relationFK_Definition_type_User_defined_system_variables = this.Relations["FK_Definition type_User defined system variables"];
            this.relationResources_CodeForResource_RefResource = this.Relations["Resources_CodeForResource_RefResource"];
            this.relationTarget_ResPara_RefTarget = this.Relations["Target_ResPara_RefTarget"];
            this.relationTarget_NetworkList_RefTarget = this.Relations["Target_NetworkList_RefTarget"];
            this.relationTarget_CodeForTarget_RefTarget = this.Relations["Target_CodeForTarget_RefTarget"];
            this.relationNetwork_ResIXDNet_RefNet = this.Relations["Network_ResIXDNet_RefNet"];
            this.relationNetwork_NetworkList_RefNet = this.Relations["Network_NetworkList_RefNet"];
            this.relationNetwork_ResourceLinks_RefNet = this.Relations["Network_ResourceLinks_RefNet"];
            this._relationI_ODevice_OEMParameter_RefDevice = this.Relations["I/ODevice_OEMParameter_RefDevice"];
            this._relationTarget_I_ODevice_RefTarget = this.Relations["Target_I/ODevice_RefTarget"];
            this.relationResources_POUs_RefResource = this.Relations["Resources_POUs_RefResource"];
            this.relationPOUs_TargetStdPOUs = this.Relations["POUs_TargetStdPOUs"];
            this.relationPOUs_FunctionsAndFBParameters_RefPOUs = this.Relations["POUs_FunctionsAndFBParameters_RefPOUs"];
            this.relationPOUs_TargetPOUList_RefPOUs = this.Relations["POUs_TargetPOUList_RefPOUs"];
            this.relationImportedBindingGroups_ImportedBindingVars = this.Relations["ImportedBindingGroups_ImportedBindingVars"];
            this._relationI_O_device_OEM_channel_parameter = this.Relations["I/O device_OEM channel parameter"];
            this._relationInstance_of_device_I_O_Symbols = this.Relations["Instance of device_I/O Symbols"];
            this.relationInstance_of_device_ComplexInstanceList = this.Relations["Instance of device_ComplexInstanceList"];
            this.relationBinding_error_symbols_ImportedBindingGroups = this.Relations["Binding error symbols_ImportedBindingGroups"];
        }
    }
}
#pragma warning restore 1591
