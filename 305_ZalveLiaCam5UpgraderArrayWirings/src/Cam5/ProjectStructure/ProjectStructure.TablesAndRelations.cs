/*
 * Builds the full schema of a strongly typed DataSet in one pass. Each table object is created,
 * kept in a field and registered with the DataSet. The tables are then linked by foreign-key
 * constraints and by navigation relations. All 72 tables are added before any link is made,
 * because every constraint and relation points at column objects of tables that must already
 * belong to this DataSet. The 70 constraints cascade deletes and key updates from parent rows to
 * child rows. The 93 relations are all built without constraints, so checking comes only from the
 * constraints added explicitly.
 */
namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        /// <summary>
        /// Sets the DataSet-level properties, then runs three phases in a fixed order: tables, then
        /// constraints, then relations. A constraint or relation built on a column of a table not
        /// yet in base.Tables could not be tied to this DataSet, so the table phase must come
        /// first. The method expects an empty DataSet. A second call would try to add relations
        /// whose names are already in Relations, and DataRelationCollection rejects duplicate names
        /// with an exception. The debugger attribute makes debuggers step over this method by
        /// default.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
        private void InitClass() {
            // Sets the DataSet name, which WriteXml and GetXml use as the root element that
            // encloses the rows of every table.
            this.DataSetName = "ProjectStructure";
            // An empty prefix means the elements written to XML for this DataSet carry no
            // namespace prefix.
            this.Prefix = "";
            // Turns constraint checking on, which is also the DataSet default. While it is true,
            // each row change is checked at once against the unique and foreign-key constraints
            // added below, and a change that breaks one throws. A loader that inserts child rows
            // before their parents can set it to false for the load. Setting it back to true
            // re-checks every row and throws ConstraintException if any row still fails.
            this.EnforceConstraints = true;
            // When this DataSet is serialized through ISerializable, as in binary or remoting
            // transfer, the full table, constraint and relation schema built here is written out
            // with the rows, rather than the rows alone.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Each table is created, stored in its field, then added to base.Tables. The field and
            // the collection must hold the same instance, because the constraint and relation code
            // below reads columns through the fields. Defines, like History, Reserved_words,
            // Libraries and BoardList, appears in no constraint or relation in this method. Rows
            // of these tables are therefore never checked against, or cascaded from, any other
            // table.
            this.tableDefines = new DefinesDataTable();
            base.Tables.Add(this.tableDefines);
            this.tableHistory = new HistoryDataTable();
            base.Tables.Add(this.tableHistory);
            this.tableReserved_words = new Reserved_wordsDataTable();
            base.Tables.Add(this.tableReserved_words);
            this.tableLibraries = new LibrariesDataTable();
            base.Tables.Add(this.tableLibraries);
            // Definition_type is the cascading parent, on RefDefType, of Fields,
            // Array_type_dimension, Interrupt and TargetDataTypeSupport, so deleting a type
            // removes those rows too. It is also linked without any constraint to
            // User_defined_system_variables, to Fields through RefDefType1, and to itself through
            // RefDefType1. None of those three links is checked or cascaded.
            this.tableDefinition_type = new Definition_typeDataTable();
            base.Tables.Add(this.tableDefinition_type);
            // Fields has two links to Definition_type. RefDefType is constrained and cascades.
            // RefDefType1 is only a navigation relation, so a RefDefType1 value may name a type
            // that does not exist, and it is left unchanged when that type's key changes.
            this.tableFields = new FieldsDataTable();
            base.Tables.Add(this.tableFields);
            // NetworkList is reached from Target and from Network only through relations without
            // constraints. Its RefTarget and RefNet values are neither checked on insert nor
            // cascaded when those parent rows are deleted or rekeyed.
            this.tableNetworkList = new NetworkListDataTable();
            base.Tables.Add(this.tableNetworkList);
            // Net_Parameters is the middle level of a two-step cascade. It is a child of Network
            // on RefNet and the parent of Instance_of_Net_parameters on RefNetParameters. Deleting
            // a Network row therefore also removes the instance rows of its parameters.
            this.tableNet_Parameters = new Net_ParametersDataTable();
            base.Tables.Add(this.tableNet_Parameters);
            // OEM_parameter is linked to I_O_device only by a relation, so deleting a device
            // leaves its OEM_parameter rows in place. Deleting an OEM_parameter row does remove
            // the Instance_of_Oem_parameters rows whose RefOemParameter matches it.
            this.tableOEM_parameter = new OEM_parameterDataTable();
            base.Tables.Add(this.tableOEM_parameter);
            this.tableArray_type_dimension = new Array_type_dimensionDataTable();
            base.Tables.Add(this.tableArray_type_dimension);
            // ComplexInstanceList's only link is a relation without a constraint from
            // Instance_of_device on RefCpxInstance. Its rows stay when the device instance they
            // name is deleted, and no check rejects a RefCpxInstance value that names no instance.
            this.tableComplexInstanceList = new ComplexInstanceListDataTable();
            base.Tables.Add(this.tableComplexInstanceList);
            this.tableBoardList = new BoardListDataTable();
            base.Tables.Add(this.tableBoardList);
            // ResPara, Code_for_target and I_O_device hang off Target only through relations.
            // Deleting a Target row cascades into many tables, but not into these three.
            this.tableResPara = new ResParaDataTable();
            base.Tables.Add(this.tableResPara);
            // TargetPOUList is cascaded from Target on RefTarget but tied to POUs on RefPOU only
            // by a relation. Removing a POU row leaves the TargetPOUList rows that name it.
            this.tableTargetPOUList = new TargetPOUListDataTable();
            base.Tables.Add(this.tableTargetPOUList);
            // Programs is cascaded from POUs on RefPOUs and also relates to itself. Its RefFather
            // column points at another Programs row's RefPOUs, forming a tree that GetParentRow
            // and GetChildRows can walk. That tree is not enforced: a missing father is not
            // rejected, and deleting a father does not remove its children.
            this.tablePrograms = new ProgramsDataTable();
            base.Tables.Add(this.tablePrograms);
            this.tableFunctions = new FunctionsDataTable();
            base.Tables.Add(this.tableFunctions);
            // Function_blocks follows the same pattern as Programs. It is a cascading child of
            // POUs on RefPOUs and has an unenforced self relation through RefFather.
            this.tableFunction_blocks = new Function_blocksDataTable();
            base.Tables.Add(this.tableFunction_blocks);
            // Functions_and_FB_Parameters is tied to POUs only by a relation, so removing a POU
            // does not remove its parameters. It is itself a cascading parent, on RefParameter, of
            // FFB_parameters_dimension and C_POU_polymorphic_inputs.
            this.tableFunctions_and_FB_Parameters = new Functions_and_FB_ParametersDataTable();
            base.Tables.Add(this.tableFunctions_and_FB_Parameters);
            this.tableFFB_parameters_dimension = new FFB_parameters_dimensionDataTable();
            base.Tables.Add(this.tableFFB_parameters_dimension);
            // Binding_error_symbols has two cascading parents, Network on RefNet and Resources on
            // RefResource, and deleting either parent removes the row. It is also the parent side
            // of a relation without constraint to ImportedBindingGroups on
            // RefImportedBindingGroup.
            this.tableBinding_error_symbols = new Binding_error_symbolsDataTable();
            base.Tables.Add(this.tableBinding_error_symbols);
            this.tableResource_links = new Resource_linksDataTable();
            base.Tables.Add(this.tableResource_links);
            // ResIXDNet is cascaded from Resources on RefResource but linked to Network only by a
            // relation. A network delete therefore leaves ResIXDNet rows that name that network.
            this.tableResIXDNet = new ResIXDNetDataTable();
            base.Tables.Add(this.tableResIXDNet);
            // Instance_of_Net_parameters has two cascading parents, DPM_Network and
            // Net_Parameters. While constraints are enforced, a new row must match an existing row
            // in each of them, unless its key column for that parent is null.
            this.tableInstance_of_Net_parameters = new Instance_of_Net_parametersDataTable();
            base.Tables.Add(this.tableInstance_of_Net_parameters);
            this.tableInstance_of_ResPara = new Instance_of_ResParaDataTable();
            base.Tables.Add(this.tableInstance_of_ResPara);
            this.tableInstance_of_VarNetPara = new Instance_of_VarNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_VarNetPara);
            // Connections is a cascading child of both DPM_Network and Configurations and the
            // cascading parent of Instance_of_ConnectPara. A delete that reaches Connections from
            // either side continues one level further down.
            this.tableConnections = new ConnectionsDataTable();
            base.Tables.Add(this.tableConnections);
            this.tableInstance_of_ConnectPara = new Instance_of_ConnectParaDataTable();
            base.Tables.Add(this.tableInstance_of_ConnectPara);
            this.tableInstance_of_ConnectPara_for_a_resource = new Instance_of_ConnectPara_for_a_resourceDataTable();
            base.Tables.Add(this.tableInstance_of_ConnectPara_for_a_resource);
            // Instance_of_device has cascading parents I_O_device and Resources. On RefInstance it
            // cascades to Instance_of_Oem_parameters and Instance_of_Oem_channel_parameters. Its
            // relations to I_O_Symbols and ComplexInstanceList carry no constraint.
            this.tableInstance_of_device = new Instance_of_deviceDataTable();
            base.Tables.Add(this.tableInstance_of_device);
            this.tableInstance_of_Oem_parameters = new Instance_of_Oem_parametersDataTable();
            base.Tables.Add(this.tableInstance_of_Oem_parameters);
            this.tableInstance_of_Exported_VarNetPara = new Instance_of_Exported_VarNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_Exported_VarNetPara);
            // Code_for_resource is linked to Resources only by a relation, so it is not cleared
            // when a resource is deleted.
            this.tableCode_for_resource = new Code_for_resourceDataTable();
            base.Tables.Add(this.tableCode_for_resource);
            this.tableCode_for_target = new Code_for_targetDataTable();
            base.Tables.Add(this.tableCode_for_target);
            // Group is a cascading child of Resources, but no DataRelation mirrors that
            // constraint. Its rows are still removed with their resource, yet Group rows cannot be
            // reached from a Resources row through a relation. Group in turn cascades to
            // Variable_Groups on RefGroup.
            this.tableGroup = new GroupDataTable();
            base.Tables.Add(this.tableGroup);
            this.tableUser_defined_system_variables = new User_defined_system_variablesDataTable();
            base.Tables.Add(this.tableUser_defined_system_variables);
            this.tableInterrupt = new InterruptDataTable();
            base.Tables.Add(this.tableInterrupt);
            this.tableInstance_of_Interrupt = new Instance_of_InterruptDataTable();
            base.Tables.Add(this.tableInstance_of_Interrupt);
            this.tableInstance_of_user_defined_system_variables = new Instance_of_user_defined_system_variablesDataTable();
            base.Tables.Add(this.tableInstance_of_user_defined_system_variables);
            // TargetFeatureDefinition, TargetLanguageDefinition and TargetStdPOUs are only
            // relation parents of the matching support tables. Those support rows are cascaded
            // from Target, not from these definition tables.
            this.tableTargetFeatureDefinition = new TargetFeatureDefinitionDataTable();
            base.Tables.Add(this.tableTargetFeatureDefinition);
            this.tableTargetCustomFields = new TargetCustomFieldsDataTable();
            base.Tables.Add(this.tableTargetCustomFields);
            this.tableTargetLanguageDefinition = new TargetLanguageDefinitionDataTable();
            base.Tables.Add(this.tableTargetLanguageDefinition);
            this.tableTargetStdPOUs = new TargetStdPOUsDataTable();
            base.Tables.Add(this.tableTargetStdPOUs);
            this.tableTargetFeatureSupport = new TargetFeatureSupportDataTable();
            base.Tables.Add(this.tableTargetFeatureSupport);
            this.tableTargetLanguageSupport = new TargetLanguageSupportDataTable();
            base.Tables.Add(this.tableTargetLanguageSupport);
            this.tableTargetStdPOUSupport = new TargetStdPOUSupportDataTable();
            base.Tables.Add(this.tableTargetStdPOUSupport);
            this.tableTargetDataTypeSupport = new TargetDataTypeSupportDataTable();
            base.Tables.Add(this.tableTargetDataTypeSupport);
            // Resources has ten cascading child tables: Binding_error_symbols, ResIXDNet,
            // Instance_of_ConnectPara_for_a_resource, Instance_of_device, Group,
            // Instance_of_user_defined_system_variables, ImportedBindingGroups,
            // Resource_properties, ExportedBindingGroups and Instance_of_ResNetPara. Several of
            // these cascade further. POUs and Code_for_resource are only related to Resources, so
            // they survive a resource delete.
            this.tableResources = new ResourcesDataTable();
            base.Tables.Add(this.tableResources);
            // Configurations has two cascading parents, Target and Project, and is itself the
            // cascading parent of Resources and Connections. It is the path through which a Target
            // or Project delete reaches all resource-level data.
            this.tableConfigurations = new ConfigurationsDataTable();
            base.Tables.Add(this.tableConfigurations);
            // Project's only link is the cascading constraint to Configurations. Deleting a
            // Project row removes its configurations and everything cascaded below them.
            this.tableProject = new ProjectDataTable();
            base.Tables.Add(this.tableProject);
            // Target is the cascading parent of TargetPOUList, User_defined_system_variables,
            // Interrupt, TargetCustomFields, TargetFeatureSupport, TargetLanguageSupport,
            // TargetStdPOUSupport, TargetDataTypeSupport and Configurations. ResPara, NetworkList,
            // Code_for_target and I_O_device are only related to it.
            this.tableTarget = new TargetDataTable();
            base.Tables.Add(this.tableTarget);
            // Network cascades on RefNet to Net_Parameters, Binding_error_symbols, ConnectPara,
            // VarNetPara, DPM_Network, Exchange_data, ExportedBindingGroups and ResNetPara. Its
            // links to ResIXDNet, NetworkList and Resource_links are relations only.
            this.tableNetwork = new NetworkDataTable();
            base.Tables.Add(this.tableNetwork);
            this.tableConnectPara = new ConnectParaDataTable();
            base.Tables.Add(this.tableConnectPara);
            // The field for I_O_device starts with an underscore, unlike the other table fields.
            // Its relation fields below follow the same form, so keep that spelling when touching
            // it. I_O_device cascades on RefDevice to Instance_of_device and I_O_Symbols, and is
            // only related to OEM_parameter and OEM_channel_parameter.
            this._tableI_O_device = new _I_O_deviceDataTable();
            base.Tables.Add(this._tableI_O_device);
            this.tableVarNetPara = new VarNetParaDataTable();
            base.Tables.Add(this.tableVarNetPara);
            this.tableDPM_Network = new DPM_NetworkDataTable();
            base.Tables.Add(this.tableDPM_Network);
            this.tableExchange_data = new Exchange_dataDataTable();
            base.Tables.Add(this.tableExchange_data);
            // Symbols has no parent here. On RefSymbols it cascades to ImportedBindingVars through
            // RefSymbolVarTo, to ExportedBindingVars through RefSymbol, and to I_O_Symbols,
            // Dimension and Variable_Groups.
            this.tableSymbols = new SymbolsDataTable();
            base.Tables.Add(this.tableSymbols);
            this.tableImportedBindingGroups = new ImportedBindingGroupsDataTable();
            base.Tables.Add(this.tableImportedBindingGroups);
            // ImportedBindingVars is cascaded from Symbols but tied to ImportedBindingGroups only
            // by a relation. Deleting a group leaves its variables, while deleting a symbol
            // removes them along with their Instance_of_Imported_VarNetPara rows.
            this.tableImportedBindingVars = new ImportedBindingVarsDataTable();
            base.Tables.Add(this.tableImportedBindingVars);
            this.tableResource_properties = new Resource_propertiesDataTable();
            base.Tables.Add(this.tableResource_properties);
            // POUs is the cascading parent of Programs, Functions, Function_blocks and
            // Instance_of_Interrupt, the last matched through RefProg. Its links to Resources,
            // Functions_and_FB_Parameters, TargetPOUList and TargetStdPOUs are relations only.
            this.tablePOUs = new POUsDataTable();
            base.Tables.Add(this.tablePOUs);
            this.tableInstance_of_Imported_VarNetPara = new Instance_of_Imported_VarNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_Imported_VarNetPara);
            this.tableExportedBindingVars = new ExportedBindingVarsDataTable();
            base.Tables.Add(this.tableExportedBindingVars);
            this.tableExportedBindingGroups = new ExportedBindingGroupsDataTable();
            base.Tables.Add(this.tableExportedBindingGroups);
            this.tableResNetPara = new ResNetParaDataTable();
            base.Tables.Add(this.tableResNetPara);
            this._tableI_O_Symbols = new _I_O_SymbolsDataTable();
            base.Tables.Add(this._tableI_O_Symbols);
            this.tableDimension = new DimensionDataTable();
            base.Tables.Add(this.tableDimension);
            // Instance_of_ResNetPara has four cascading parents: ResNetPara, Resources,
            // ExportedBindingGroups and ImportedBindingGroups. Only the first two also have
            // relations. A new row must match each parent whose key column is not null, and
            // deleting any one of those parents removes it.
            this.tableInstance_of_ResNetPara = new Instance_of_ResNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_ResNetPara);
            // Variable_Groups joins Group and Symbols, and both constraints cascade. A row
            // disappears when either its group or its symbol is deleted.
            this.tableVariable_Groups = new Variable_GroupsDataTable();
            base.Tables.Add(this.tableVariable_Groups);
            this.tableOEM_channel_parameter = new OEM_channel_parameterDataTable();
            base.Tables.Add(this.tableOEM_channel_parameter);
            this.tableInstance_of_Oem_channel_parameters = new Instance_of_Oem_channel_parametersDataTable();
            base.Tables.Add(this.tableInstance_of_Oem_channel_parameters);
            // C_POU_polymorphic_inputs is the last table added. No link is made until this point,
            // so every table is in base.Tables before the first constraint is built.
            this.tableC_POU_polymorphic_inputs = new C_POU_polymorphic_inputsDataTable();
            base.Tables.Add(this.tableC_POU_polymorphic_inputs);
            // One variable is reused for every constraint. Each new constraint is added to its
            // child table, and its rules are set afterwards. Setting them after Add still takes
            // effect, because the collection holds the same object that fkc points to.
            System.Data.ForeignKeyConstraint fkc;
            // A ForeignKeyConstraint takes the parent columns first and the child columns second,
            // and it is added to the child table. The parent columns must be unique. If the parent
            // table has no unique constraint on them, adding the foreign key gives it one, so
            // duplicate RefDefType values in Definition_type then throw while constraints are
            // enforced. Child rows whose key is null are not checked.
            fkc = new System.Data.ForeignKeyConstraint("Definition type_Fields_RefDefType", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableFields.RefDefTypeColumn});
            this.tableFields.Constraints.Add(fkc);
            // With AcceptRejectRule.None, calling AcceptChanges or RejectChanges on a parent row
            // does nothing to its child rows. Each row's change state is settled on its own, or by
            // a table-wide or DataSet-wide call.
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            // With a cascading delete, deleting a parent row also deletes every child row with the
            // same key. For example, if a Definition_type row has RefDefType 7 and three Fields
            // rows have RefDefType 7, deleting the type row marks all three Fields rows as
            // deleted.
            fkc.DeleteRule = System.Data.Rule.Cascade;
            // With a cascading update, changing a parent key rewrites the matching child keys. In
            // the same example, changing the type's RefDefType from 7 to 8 sets the three Fields
            // rows to 8, so they stay attached instead of failing the constraint.
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Network to Net_Parameters is the first step of a two-level chain. Deleting a Network
            // row removes its Net_Parameters rows, and the constraint on
            // Instance_of_Net_parameters then removes the instances of those parameters.
            fkc = new System.Data.ForeignKeyConstraint("Network_NetParameters_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetColumn});
            this.tableNet_Parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("DefinitionType_ArrayTypeDimension_RefDefType", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableArray_type_dimension.RefDefTypeColumn});
            this.tableArray_type_dimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Target_TargetPOUList_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefTargetColumn});
            this.tableTargetPOUList.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The three POUs constraints, to Programs, Functions and Function_blocks, share the
            // parent column RefPOUs. Adding the first one is enough to give POUs a unique
            // constraint on that column, and the later ones reuse it.
            fkc = new System.Data.ForeignKeyConstraint("POUs_Programs_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn});
            this.tablePrograms.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("POUs_Functions_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunctions.RefPOUsColumn});
            this.tableFunctions.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("POUs_FunctionBlocks_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn});
            this.tableFunction_blocks.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FunctionsAndFBParameters_FFBParametersDimension_RefParameter", new System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new System.Data.DataColumn[] {
                        this.tableFFB_parameters_dimension.RefParameterColumn});
            this.tableFFB_parameters_dimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Binding_error_symbols receives two constraints, one from Network and one from
            // Resources. Both are checked on every insert and change. A row whose RefNet is set
            // must name an existing network even if its RefResource is null, and the other way
            // round.
            fkc = new System.Data.ForeignKeyConstraint("Network_BindingErrorSymbols_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefNetColumn});
            this.tableBinding_error_symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_BindingErrorSymbols_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefResourceColumn});
            this.tableBinding_error_symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_ResIXDNet_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableResIXDNet.RefResourceColumn});
            this.tableResIXDNet.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The two constraints on Instance_of_Net_parameters come from DPM_Network and
            // Net_Parameters. Deleting a network reaches these rows by two paths, through
            // DPM_Network and through Net_Parameters, and either path is enough to remove them.
            fkc = new System.Data.ForeignKeyConstraint("DPMNetwork_InstanceOfNetParameters_RefDPMNetwork", new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefDPMNetworkColumn});
            this.tableInstance_of_Net_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("NetParameters_InstanceOfNetParameters_RefNetParameters", new System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetParametersColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefNetParametersColumn});
            this.tableInstance_of_Net_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("VarNetPara_InstanceOfVarNetPara_RefVarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_VarNetPara.RefVarNetParaColumn});
            this.tableInstance_of_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("DPMNetwork_Connections_RefDPMNetwork", new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new System.Data.DataColumn[] {
                        this.tableConnections.RefDPMNetworkColumn});
            this.tableConnections.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // With this constraint, Connections is cascaded from Configurations as well as
            // DPM_Network. The Instance_of_ConnectPara rows below a connection are then removed
            // when a configuration is deleted too.
            fkc = new System.Data.ForeignKeyConstraint("Configurations_Connections_RefConfiguration", new System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new System.Data.DataColumn[] {
                        this.tableConnections.RefConfigurationColumn});
            this.tableConnections.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("ConnectPara_InstanceOfConnectPara_RefConnectPara", new System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectParaColumn});
            this.tableInstance_of_ConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Connections_InstanceOfConnectPara_RefConnection", new System.Data.DataColumn[] {
                        this.tableConnections.RefConnectionColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectionColumn});
            this.tableInstance_of_ConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara", new System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn});
            this.tableInstance_of_ConnectPara_for_a_resource.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_InstanceOfConnectParaForAResource_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn});
            this.tableInstance_of_ConnectPara_for_a_resource.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The constraint name keeps the slash from the table naming. Constraint names only
            // need to be unique within the child table's collection, so characters like "/" and
            // spaces are accepted.
            fkc = new System.Data.ForeignKeyConstraint("I/ODevice_InstanceOfDevice_RefDevice", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefDeviceColumn});
            this.tableInstance_of_device.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_InstanceOfDevice_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefResourceColumn});
            this.tableInstance_of_device.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("OEMParameter_InstanceOfOemParameters_RefOemParameter", new System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefOemParameterColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefOemParameterColumn});
            this.tableInstance_of_Oem_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The parent here is Instance_of_device's RefInstance, so that column becomes unique
            // in Instance_of_device. Deleting a device instance removes its
            // Instance_of_Oem_parameters rows, and the later constraint on the same column removes
            // its Instance_of_Oem_channel_parameters rows.
            fkc = new System.Data.ForeignKeyConstraint("InstanceOfDevice_InstanceOfOemParameters_RefInstance", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefInstanceColumn});
            this.tableInstance_of_Oem_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar", new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingVarColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn});
            this.tableInstance_of_Exported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn});
            this.tableInstance_of_Exported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // This constraint has no DataRelation of the same name, unlike most constraints here.
            // Group rows are still checked and cascaded from Resources, but code cannot reach them
            // from a Resources row through a relation and must filter Group by RefResource.
            fkc = new System.Data.ForeignKeyConstraint("FK_Resources_Group", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableGroup.RefResourceColumn});
            this.tableGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_User defined system variables", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefTargetColumn});
            this.tableUser_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_Interrupt", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableInterrupt.RefTargetColumn});
            this.tableInterrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Definition type_Interrupt", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableInterrupt.RefDefTypeColumn});
            this.tableInterrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The child column is RefProg, but the parent is POUs' RefPOUs. Any POU row, not only
            // one that also has a Programs row, can be the parent of an Instance_of_Interrupt row.
            fkc = new System.Data.ForeignKeyConstraint("FK_POUs_Instance of Interrupt", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefProgColumn});
            this.tableInstance_of_Interrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Interrupt_Instance of Interrupt", new System.Data.DataColumn[] {
                        this.tableInterrupt.RefInterruptColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefInterruptColumn});
            this.tableInstance_of_Interrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Resources_Instance of user defined system variables", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefResourceColumn});
            this.tableInstance_of_user_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The parent column is RefVariable, not a RefTarget column.
            // User_defined_system_variables thus gains a unique constraint on RefVariable, while
            // its own RefTarget stays the child column of the Target constraint.
            fkc = new System.Data.ForeignKeyConstraint("FK_User defined system variables_Instance of user defined system variables", new System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefVariableColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefVariableColumn});
            this.tableInstance_of_user_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_TargetCustomFields", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetCustomFields.RefTargetColumn});
            this.tableTargetCustomFields.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_TargetFeatureSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetColumn});
            this.tableTargetFeatureSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_TargetLanguageSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetColumn});
            this.tableTargetLanguageSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_TargetStdPOUSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetColumn});
            this.tableTargetStdPOUSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Target_TargetDataTypeSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefTargetColumn});
            this.tableTargetDataTypeSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Despite the "Defines" in its name, this constraint's parent is
            // Definition_type.RefDefType, not the Defines table. TargetDataTypeSupport rows are
            // removed when either their target or their type is deleted.
            fkc = new System.Data.ForeignKeyConstraint("FK_Defines_TargetDataTypeSupport", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefDefTypeColumn});
            this.tableTargetDataTypeSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Configurations to Resources is the link that makes a Target or Project delete reach
            // all per-resource tables. Removing or relaxing it would leave those rows behind,
            // still pointing at deleted configurations.
            fkc = new System.Data.ForeignKeyConstraint("Configurations_Resources_RefConfiguration", new System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new System.Data.DataColumn[] {
                        this.tableResources.RefConfigurationColumn});
            this.tableResources.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // This constraint chains Target deletes into configurations. Deleting Target 5 removes
            // each Configurations row with RefTarget 5, which removes their Resources and
            // Connections, and so on down. Changing Target's key from 5 to 9 only rewrites
            // RefTarget in Configurations, because Configurations' own key is not changed.
            fkc = new System.Data.ForeignKeyConstraint("Target_Configurations_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableConfigurations.RefTargetColumn});
            this.tableConfigurations.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Project is a second cascading parent of Configurations. A configuration row must
            // name an existing project and an existing target unless the matching column is null.
            fkc = new System.Data.ForeignKeyConstraint("Project_Configurations_RefProject", new System.Data.DataColumn[] {
                        this.tableProject.RefProjectColumn}, new System.Data.DataColumn[] {
                        this.tableConfigurations.RefProjectColumn});
            this.tableConfigurations.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Network_ConnectPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableConnectPara.RefNetColumn});
            this.tableConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Network_VarNetPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefNetColumn});
            this.tableVarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // DPM_Network is a cascading child of Network and itself a parent of Connections and
            // Instance_of_Net_parameters. Deleting a network reaches three levels here: Network,
            // then DPM_Network, then Connections, then Instance_of_ConnectPara.
            fkc = new System.Data.ForeignKeyConstraint("Network_DPMNetwork_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefNetColumn});
            this.tableDPM_Network.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("ResourceLinks_ExchangeData_RefResourceLink", new System.Data.DataColumn[] {
                        this.tableResource_links.RefResourceLinkColumn}, new System.Data.DataColumn[] {
                        this.tableExchange_data.RefResourceLinkColumn});
            this.tableExchange_data.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Network_ExchangeData_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableExchange_data.RefNetColumn});
            this.tableExchange_data.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_ImportedBindingGroups_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefResourceColumn});
            this.tableImportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The child column is RefSymbolVarTo, so each ImportedBindingVars row is bound to one
            // symbol through that column. A symbol delete removes it and, through the next
            // constraint on ImportedBindingVars' key, its Instance_of_Imported_VarNetPara rows.
            fkc = new System.Data.ForeignKeyConstraint("FK_Symbols_ImportedBindingVars", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefSymbolVarToColumn});
            this.tableImportedBindingVars.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Resources_ResourceProperties_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableResource_properties.RefResourceColumn});
            this.tableResource_properties.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // ImportedBindingVars gains a unique constraint on RefImportedBindingVar here.
            // Instance_of_Imported_VarNetPara is cascaded from it and from VarNetPara, so deleting
            // either a variable binding or a network variable parameter removes the instance row.
            fkc = new System.Data.ForeignKeyConstraint("FK_ImportedBindingVars_Instance of Imported VarNetPara", new System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefImportedBindingVarColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Imported_VarNetPara.RefImportedBindingVarColumn});
            this.tableInstance_of_Imported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_VarNetPara_Instance of Imported VarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Imported_VarNetPara.RefVarNetParaColumn});
            this.tableInstance_of_Imported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The child column is RefSymbol here, not RefSymbolVarTo as on the imported side.
            // Exported binding variables are removed with their symbol and, through the next
            // constraint, with their ExportedBindingGroups row.
            fkc = new System.Data.ForeignKeyConstraint("FK_Symbols_ExportedBindingVars", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefSymbolColumn});
            this.tableExportedBindingVars.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // ExportedBindingGroups to ExportedBindingVars is enforced, while the matching
            // imported link, ImportedBindingGroups to ImportedBindingVars, is only a relation
            // below. A group delete therefore cascades to variables only on the exported side.
            fkc = new System.Data.ForeignKeyConstraint("ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup", new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefExportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingGroupColumn});
            this.tableExportedBindingVars.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // ExportedBindingGroups has two cascading parents, Resources and Network. Deleting
            // either removes the group, its ExportedBindingVars, their
            // Instance_of_Exported_VarNetPara rows and its Instance_of_ResNetPara rows.
            fkc = new System.Data.ForeignKeyConstraint("Resources_ExportedBindingGroups_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefResourceColumn});
            this.tableExportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Network_ExportedBindingGroups_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefNetColumn});
            this.tableExportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Network_ResNetPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableResNetPara.RefNetColumn});
            this.tableResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // I_O_Symbols is cascaded from both I_O_device on RefDevice and Symbols on RefSymbols.
            // Its third link, to Instance_of_device on RefInstance, is only a relation. Removing a
            // device instance does not remove its I/O symbol rows.
            fkc = new System.Data.ForeignKeyConstraint("I/ODevice_I/OSymbols_RefDevice", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefDeviceColumn});
            this._tableI_O_Symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Symbols_I/OSymbols_RefSymbols", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefSymbolsColumn});
            this._tableI_O_Symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("Symbols_Dimension_RefSymbols", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableDimension.RefSymbolsColumn});
            this.tableDimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The first of four constraints on Instance_of_ResNetPara. Each child column must
            // match its parent or be null, so a row naming a missing ResNetPara, resource,
            // exported group or imported group throws on insert while constraints are enforced.
            fkc = new System.Data.ForeignKeyConstraint("FK_ResNetPara_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableResNetPara.RefResNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefResNetParaColumn});
            this.tableInstance_of_ResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Resources_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefResourceColumn});
            this.tableInstance_of_ResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // This constraint and the next have no matching DataRelation. They are checked and
            // cascade like the others, but code cannot navigate from a binding group to its
            // Instance_of_ResNetPara rows through a relation.
            fkc = new System.Data.ForeignKeyConstraint("FK_ExportedBindingGroups_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefExportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefExportedBindingGroupColumn});
            this.tableInstance_of_ResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // ImportedBindingGroups gets a unique constraint on RefImportedBindingGroup here. That
            // uniqueness also makes it a valid parent key for the relation to ImportedBindingVars
            // added later.
            fkc = new System.Data.ForeignKeyConstraint("FK_ImportedBindingGroups_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefImportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefImportedBindingGroupColumn});
            this.tableInstance_of_ResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Group to Variable_Groups is enforced although Resources to Group has no relation.
            // The delete chain Resources, then Group, then Variable_Groups works even though it
            // cannot be navigated end to end through relations.
            fkc = new System.Data.ForeignKeyConstraint("FK_Group_Variable Groups", new System.Data.DataColumn[] {
                        this.tableGroup.RefGroupColumn}, new System.Data.DataColumn[] {
                        this.tableVariable_Groups.RefGroupColumn});
            this.tableVariable_Groups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_Symbols_Variable Groups", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableVariable_Groups.RefSymbolsColumn});
            this.tableVariable_Groups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // Instance_of_device's RefInstance is already unique from the
            // Instance_of_Oem_parameters constraint, so this one reuses that key. Channel
            // parameter instances are removed with their device instance or with their
            // OEM_channel_parameter row.
            fkc = new System.Data.ForeignKeyConstraint("Instance of device_Instance of Oem channel parameters", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_channel_parameters.RefInstanceColumn});
            this.tableInstance_of_Oem_channel_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            fkc = new System.Data.ForeignKeyConstraint("FK_OEM channel parameter_Instance of Oem channel parameters", new System.Data.DataColumn[] {
                        this.tableOEM_channel_parameter.RefOemChanParameterColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_channel_parameters.RefOemChanParameterColumn});
            this.tableInstance_of_Oem_channel_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // This is the last constraint. From here on, links are added as relations only, and
            // none of them adds any constraint.
            fkc = new System.Data.ForeignKeyConstraint("FK_Functions and FB Parameters_C POU polymorphic inputs", new System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new System.Data.DataColumn[] {
                        this.tableC_POU_polymorphic_inputs.RefParameterColumn});
            this.tableC_POU_polymorphic_inputs.Constraints.Add(fkc);
            fkc.AcceptRejectRule = System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = System.Data.Rule.Cascade;
            fkc.UpdateRule = System.Data.Rule.Cascade;
            // The final false argument builds the relation without creating a unique or
            // foreign-key constraint. Rows are checked only by the constraints added above. The
            // relation adds GetChildRows and GetParentRow navigation, and with Nested left false,
            // WriteXml writes child rows as separate elements rather than inside their parents.
            this.relationDefinition_type_Fields_RefDefType = new System.Data.DataRelation("Definition type_Fields_RefDefType", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableFields.RefDefTypeColumn}, false);
            // Relations.Add requires both tables to belong to this DataSet, which the Tables.Add
            // calls above guarantee. It also requires a name not already in Relations. Names only
            // have to match the constraints' names by convention, since the two live in different
            // collections.
            this.Relations.Add(this.relationDefinition_type_Fields_RefDefType);
            this.relationNetwork_NetParameters_RefNet = new System.Data.DataRelation("Network_NetParameters_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_NetParameters_RefNet);
            this.relationDefinitionType_ArrayTypeDimension_RefDefType = new System.Data.DataRelation("DefinitionType_ArrayTypeDimension_RefDefType", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableArray_type_dimension.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationDefinitionType_ArrayTypeDimension_RefDefType);
            this.relationTarget_TargetPOUList_RefTarget = new System.Data.DataRelation("Target_TargetPOUList_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_TargetPOUList_RefTarget);
            this.relationPOUs_Programs_RefPOUs = new System.Data.DataRelation("POUs_Programs_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_Programs_RefPOUs);
            this.relationPOUs_Functions_RefPOUs = new System.Data.DataRelation("POUs_Functions_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunctions.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_Functions_RefPOUs);
            this.relationPOUs_FunctionBlocks_RefPOUs = new System.Data.DataRelation("POUs_FunctionBlocks_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_FunctionBlocks_RefPOUs);
            this.relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter = new System.Data.DataRelation("FunctionsAndFBParameters_FFBParametersDimension_RefParameter", new System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new System.Data.DataColumn[] {
                        this.tableFFB_parameters_dimension.RefParameterColumn}, false);
            this.Relations.Add(this.relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter);
            this.relationNetwork_BindingErrorSymbols_RefNet = new System.Data.DataRelation("Network_BindingErrorSymbols_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_BindingErrorSymbols_RefNet);
            this.relationResources_BindingErrorSymbols_RefResource = new System.Data.DataRelation("Resources_BindingErrorSymbols_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_BindingErrorSymbols_RefResource);
            this.relationResources_ResIXDNet_RefResource = new System.Data.DataRelation("Resources_ResIXDNet_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableResIXDNet.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ResIXDNet_RefResource);
            this.relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork = new System.Data.DataRelation("DPMNetwork_InstanceOfNetParameters_RefDPMNetwork", new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefDPMNetworkColumn}, false);
            this.Relations.Add(this.relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork);
            this.relationNetParameters_InstanceOfNetParameters_RefNetParameters = new System.Data.DataRelation("NetParameters_InstanceOfNetParameters_RefNetParameters", new System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetParametersColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefNetParametersColumn}, false);
            this.Relations.Add(this.relationNetParameters_InstanceOfNetParameters_RefNetParameters);
            this.relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara = new System.Data.DataRelation("VarNetPara_InstanceOfVarNetPara_RefVarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_VarNetPara.RefVarNetParaColumn}, false);
            this.Relations.Add(this.relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara);
            this.relationDPMNetwork_Connections_RefDPMNetwork = new System.Data.DataRelation("DPMNetwork_Connections_RefDPMNetwork", new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new System.Data.DataColumn[] {
                        this.tableConnections.RefDPMNetworkColumn}, false);
            this.Relations.Add(this.relationDPMNetwork_Connections_RefDPMNetwork);
            this.relationConfigurations_Connections_RefConfiguration = new System.Data.DataRelation("Configurations_Connections_RefConfiguration", new System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new System.Data.DataColumn[] {
                        this.tableConnections.RefConfigurationColumn}, false);
            this.Relations.Add(this.relationConfigurations_Connections_RefConfiguration);
            this.relationConnectPara_InstanceOfConnectPara_RefConnectPara = new System.Data.DataRelation("ConnectPara_InstanceOfConnectPara_RefConnectPara", new System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectParaColumn}, false);
            this.Relations.Add(this.relationConnectPara_InstanceOfConnectPara_RefConnectPara);
            this.relationConnections_InstanceOfConnectPara_RefConnection = new System.Data.DataRelation("Connections_InstanceOfConnectPara_RefConnection", new System.Data.DataColumn[] {
                        this.tableConnections.RefConnectionColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectionColumn}, false);
            this.Relations.Add(this.relationConnections_InstanceOfConnectPara_RefConnection);
            this.relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara = new System.Data.DataRelation("ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara", new System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn}, false);
            this.Relations.Add(this.relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara);
            this.relationResources_InstanceOfConnectParaForAResource_RefResource = new System.Data.DataRelation("Resources_InstanceOfConnectParaForAResource_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_InstanceOfConnectParaForAResource_RefResource);
            this._relationI_ODevice_InstanceOfDevice_RefDevice = new System.Data.DataRelation("I/ODevice_InstanceOfDevice_RefDevice", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_InstanceOfDevice_RefDevice);
            this.relationResources_InstanceOfDevice_RefResource = new System.Data.DataRelation("Resources_InstanceOfDevice_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_InstanceOfDevice_RefResource);
            this.relationOEMParameter_InstanceOfOemParameters_RefOemParameter = new System.Data.DataRelation("OEMParameter_InstanceOfOemParameters_RefOemParameter", new System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefOemParameterColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefOemParameterColumn}, false);
            this.Relations.Add(this.relationOEMParameter_InstanceOfOemParameters_RefOemParameter);
            this.relationInstanceOfDevice_InstanceOfOemParameters_RefInstance = new System.Data.DataRelation("InstanceOfDevice_InstanceOfOemParameters_RefInstance", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefInstanceColumn}, false);
            this.Relations.Add(this.relationInstanceOfDevice_InstanceOfOemParameters_RefInstance);
            this.relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar = new System.Data.DataRelation("ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar", new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingVarColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn}, false);
            this.Relations.Add(this.relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar);
            this.relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara = new System.Data.DataRelation("VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn}, false);
            this.Relations.Add(this.relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara);
            this.relationFK_Target_User_defined_system_variables = new System.Data.DataRelation("FK_Target_User defined system variables", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_User_defined_system_variables);
            this.relationFK_Target_Interrupt = new System.Data.DataRelation("FK_Target_Interrupt", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableInterrupt.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_Interrupt);
            this.relationFK_Definition_type_Interrupt = new System.Data.DataRelation("FK_Definition type_Interrupt", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableInterrupt.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Definition_type_Interrupt);
            this.relationFK_POUs_Instance_of_Interrupt = new System.Data.DataRelation("FK_POUs_Instance of Interrupt", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefProgColumn}, false);
            this.Relations.Add(this.relationFK_POUs_Instance_of_Interrupt);
            this.relationFK_Interrupt_Instance_of_Interrupt = new System.Data.DataRelation("FK_Interrupt_Instance of Interrupt", new System.Data.DataColumn[] {
                        this.tableInterrupt.RefInterruptColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefInterruptColumn}, false);
            this.Relations.Add(this.relationFK_Interrupt_Instance_of_Interrupt);
            this.relationFK_Resources_Instance_of_user_defined_system_variables = new System.Data.DataRelation("FK_Resources_Instance of user defined system variables", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefResourceColumn}, false);
            this.Relations.Add(this.relationFK_Resources_Instance_of_user_defined_system_variables);
            this.relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables = new System.Data.DataRelation("FK_User defined system variables_Instance of user defined system variables", new System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefVariableColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefVariableColumn}, false);
            this.Relations.Add(this.relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables);
            this.relationFK_Target_TargetCustomFields = new System.Data.DataRelation("FK_Target_TargetCustomFields", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetCustomFields.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetCustomFields);
            this.relationFK_Target_TargetFeatureSupport = new System.Data.DataRelation("FK_Target_TargetFeatureSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetFeatureSupport);
            this.relationFK_Target_TargetLanguageSupport = new System.Data.DataRelation("FK_Target_TargetLanguageSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetLanguageSupport);
            this.relationFK_Target_TargetStdPOUSupport = new System.Data.DataRelation("FK_Target_TargetStdPOUSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetStdPOUSupport);
            this.relationFK_Target_TargetDataTypeSupport = new System.Data.DataRelation("FK_Target_TargetDataTypeSupport", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetDataTypeSupport);
            this.relationFK_Defines_TargetDataTypeSupport = new System.Data.DataRelation("FK_Defines_TargetDataTypeSupport", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Defines_TargetDataTypeSupport);
            this.relationConfigurations_Resources_RefConfiguration = new System.Data.DataRelation("Configurations_Resources_RefConfiguration", new System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new System.Data.DataColumn[] {
                        this.tableResources.RefConfigurationColumn}, false);
            this.Relations.Add(this.relationConfigurations_Resources_RefConfiguration);
            this.relationTarget_Configurations_RefTarget = new System.Data.DataRelation("Target_Configurations_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableConfigurations.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_Configurations_RefTarget);
            this.relationProject_Configurations_RefProject = new System.Data.DataRelation("Project_Configurations_RefProject", new System.Data.DataColumn[] {
                        this.tableProject.RefProjectColumn}, new System.Data.DataColumn[] {
                        this.tableConfigurations.RefProjectColumn}, false);
            this.Relations.Add(this.relationProject_Configurations_RefProject);
            this.relationNetwork_ConnectPara_RefNet = new System.Data.DataRelation("Network_ConnectPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableConnectPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ConnectPara_RefNet);
            this.relationNetwork_VarNetPara_RefNet = new System.Data.DataRelation("Network_VarNetPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_VarNetPara_RefNet);
            this.relationNetwork_DPMNetwork_RefNet = new System.Data.DataRelation("Network_DPMNetwork_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableDPM_Network.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_DPMNetwork_RefNet);
            this.relationResourceLinks_ExchangeData_RefResourceLink = new System.Data.DataRelation("ResourceLinks_ExchangeData_RefResourceLink", new System.Data.DataColumn[] {
                        this.tableResource_links.RefResourceLinkColumn}, new System.Data.DataColumn[] {
                        this.tableExchange_data.RefResourceLinkColumn}, false);
            this.Relations.Add(this.relationResourceLinks_ExchangeData_RefResourceLink);
            this.relationNetwork_ExchangeData_RefNet = new System.Data.DataRelation("Network_ExchangeData_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableExchange_data.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ExchangeData_RefNet);
            this.relationResources_ImportedBindingGroups_RefResource = new System.Data.DataRelation("Resources_ImportedBindingGroups_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ImportedBindingGroups_RefResource);
            this.relationFK_Symbols_ImportedBindingVars = new System.Data.DataRelation("FK_Symbols_ImportedBindingVars", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefSymbolVarToColumn}, false);
            this.Relations.Add(this.relationFK_Symbols_ImportedBindingVars);
            this.relationResources_ResourceProperties_RefResource = new System.Data.DataRelation("Resources_ResourceProperties_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableResource_properties.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ResourceProperties_RefResource);
            this.relationFK_ImportedBindingVars_Instance_of_Imported_VarNetPara = new System.Data.DataRelation("FK_ImportedBindingVars_Instance of Imported VarNetPara", new System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefImportedBindingVarColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Imported_VarNetPara.RefImportedBindingVarColumn}, false);
            this.Relations.Add(this.relationFK_ImportedBindingVars_Instance_of_Imported_VarNetPara);
            this.relationFK_VarNetPara_Instance_of_Imported_VarNetPara = new System.Data.DataRelation("FK_VarNetPara_Instance of Imported VarNetPara", new System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Imported_VarNetPara.RefVarNetParaColumn}, false);
            this.Relations.Add(this.relationFK_VarNetPara_Instance_of_Imported_VarNetPara);
            this.relationFK_Symbols_ExportedBindingVars = new System.Data.DataRelation("FK_Symbols_ExportedBindingVars", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefSymbolColumn}, false);
            this.Relations.Add(this.relationFK_Symbols_ExportedBindingVars);
            this.relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup = new System.Data.DataRelation("ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup", new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefExportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingGroupColumn}, false);
            this.Relations.Add(this.relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup);
            this.relationResources_ExportedBindingGroups_RefResource = new System.Data.DataRelation("Resources_ExportedBindingGroups_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ExportedBindingGroups_RefResource);
            this.relationNetwork_ExportedBindingGroups_RefNet = new System.Data.DataRelation("Network_ExportedBindingGroups_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ExportedBindingGroups_RefNet);
            this.relationNetwork_ResNetPara_RefNet = new System.Data.DataRelation("Network_ResNetPara_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableResNetPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResNetPara_RefNet);
            this._relationI_ODevice_I_OSymbols_RefDevice = new System.Data.DataRelation("I/ODevice_I/OSymbols_RefDevice", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_I_OSymbols_RefDevice);
            this._relationSymbols_I_OSymbols_RefSymbols = new System.Data.DataRelation("Symbols_I/OSymbols_RefSymbols", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefSymbolsColumn}, false);
            this.Relations.Add(this._relationSymbols_I_OSymbols_RefSymbols);
            this.relationSymbols_Dimension_RefSymbols = new System.Data.DataRelation("Symbols_Dimension_RefSymbols", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableDimension.RefSymbolsColumn}, false);
            this.Relations.Add(this.relationSymbols_Dimension_RefSymbols);
            this.relationFK_ResNetPara_Instance_of_ResNetPara = new System.Data.DataRelation("FK_ResNetPara_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableResNetPara.RefResNetParaColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefResNetParaColumn}, false);
            this.Relations.Add(this.relationFK_ResNetPara_Instance_of_ResNetPara);
            this.relationFK_Resources_Instance_of_ResNetPara = new System.Data.DataRelation("FK_Resources_Instance of ResNetPara", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_ResNetPara.RefResourceColumn}, false);
            this.Relations.Add(this.relationFK_Resources_Instance_of_ResNetPara);
            this.relationFK_Group_Variable_Groups = new System.Data.DataRelation("FK_Group_Variable Groups", new System.Data.DataColumn[] {
                        this.tableGroup.RefGroupColumn}, new System.Data.DataColumn[] {
                        this.tableVariable_Groups.RefGroupColumn}, false);
            this.Relations.Add(this.relationFK_Group_Variable_Groups);
            this.relationFK_Symbols_Variable_Groups = new System.Data.DataRelation("FK_Symbols_Variable Groups", new System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new System.Data.DataColumn[] {
                        this.tableVariable_Groups.RefSymbolsColumn}, false);
            this.Relations.Add(this.relationFK_Symbols_Variable_Groups);
            this.relationInstance_of_device_Instance_of_Oem_channel_parameters = new System.Data.DataRelation("Instance of device_Instance of Oem channel parameters", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_channel_parameters.RefInstanceColumn}, false);
            this.Relations.Add(this.relationInstance_of_device_Instance_of_Oem_channel_parameters);
            this.relationFK_OEM_channel_parameter_Instance_of_Oem_channel_parameters = new System.Data.DataRelation("FK_OEM channel parameter_Instance of Oem channel parameters", new System.Data.DataColumn[] {
                        this.tableOEM_channel_parameter.RefOemChanParameterColumn}, new System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_channel_parameters.RefOemChanParameterColumn}, false);
            this.Relations.Add(this.relationFK_OEM_channel_parameter_Instance_of_Oem_channel_parameters);
            this.relationFK_Functions_and_FB_Parameters_C_POU_polymorphic_inputs = new System.Data.DataRelation("FK_Functions and FB Parameters_C POU polymorphic inputs", new System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new System.Data.DataColumn[] {
                        this.tableC_POU_polymorphic_inputs.RefParameterColumn}, false);
            this.Relations.Add(this.relationFK_Functions_and_FB_Parameters_C_POU_polymorphic_inputs);
            // Programs relates to itself. Each row's RefFather is matched against the RefPOUs of
            // other Programs rows. Since no constraint comes with it, a RefFather naming no
            // program simply yields no parent row, and deleting a parent leaves its children.
            this.relationPrograms_Programs_RefFather = new System.Data.DataRelation("Programs_Programs_RefFather", new System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tablePrograms.RefFatherColumn}, false);
            this.Relations.Add(this.relationPrograms_Programs_RefFather);
            // Definition_type relates to itself through RefDefType1, on the same terms as the
            // Programs tree: navigation only, with no check of the parent's existence and no
            // cascade.
            this.relationFK_Definition_type_Definition_type = new System.Data.DataRelation("FK_Definition type_Definition type", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefType1Column}, false);
            this.Relations.Add(this.relationFK_Definition_type_Definition_type);
            // The three definition tables are parents of their support tables here only by
            // relation. A support row may name a feature, language or standard POU that is
            // missing, and it is not removed when that definition is deleted.
            this.relationFK_TargetFeatureDefinition_TargetFeatureSupport = new System.Data.DataRelation("FK_TargetFeatureDefinition_TargetFeatureSupport", new System.Data.DataColumn[] {
                        this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn}, new System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn}, false);
            this.Relations.Add(this.relationFK_TargetFeatureDefinition_TargetFeatureSupport);
            this.relationFK_TargetLanguageDefinition_TargetLanguageSupport = new System.Data.DataRelation("FK_TargetLanguageDefinition_TargetLanguageSupport", new System.Data.DataColumn[] {
                        this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn}, new System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn}, false);
            this.Relations.Add(this.relationFK_TargetLanguageDefinition_TargetLanguageSupport);
            this.relationFK_TargetStdPOUs_TargetStdPOUSupport = new System.Data.DataRelation("FK_TargetStdPOUs_TargetStdPOUSupport", new System.Data.DataColumn[] {
                        this.tableTargetStdPOUs.RefTargetStdPOUColumn}, new System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetStdPOUColumn}, false);
            this.Relations.Add(this.relationFK_TargetStdPOUs_TargetStdPOUSupport);
            // Function_blocks relates to itself through RefFather, exactly as Programs does.
            this.relationFunction_blocks_Function_blocks_RefFather = new System.Data.DataRelation("Function blocks_Function blocks_RefFather", new System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefFatherColumn}, false);
            this.Relations.Add(this.relationFunction_blocks_Function_blocks_RefFather);
            // This second relation from Definition_type to Fields uses RefDefType1 and needs its
            // own name, ending in 1, because relation names must be unique. Only the RefDefType
            // link has a constraint.
            this.relationDefinition_type_Fields_RefDefType1 = new System.Data.DataRelation("Definition type_Fields_RefDefType1", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableFields.RefDefType1Column}, false);
            this.Relations.Add(this.relationDefinition_type_Fields_RefDefType1);
            this.relationFK_Definition_type_User_defined_system_variables = new System.Data.DataRelation("FK_Definition type_User defined system variables", new System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Definition_type_User_defined_system_variables);
            // Code_for_resource is navigable from Resources but not cascaded. Clean-up of its
            // rows, if wanted, must be done by the caller.
            this.relationResources_CodeForResource_RefResource = new System.Data.DataRelation("Resources_CodeForResource_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tableCode_for_resource.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_CodeForResource_RefResource);
            this.relationTarget_ResPara_RefTarget = new System.Data.DataRelation("Target_ResPara_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableResPara.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_ResPara_RefTarget);
            this.relationTarget_NetworkList_RefTarget = new System.Data.DataRelation("Target_NetworkList_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableNetworkList.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_NetworkList_RefTarget);
            this.relationTarget_CodeForTarget_RefTarget = new System.Data.DataRelation("Target_CodeForTarget_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this.tableCode_for_target.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_CodeForTarget_RefTarget);
            this.relationNetwork_ResIXDNet_RefNet = new System.Data.DataRelation("Network_ResIXDNet_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableResIXDNet.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResIXDNet_RefNet);
            this.relationNetwork_NetworkList_RefNet = new System.Data.DataRelation("Network_NetworkList_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableNetworkList.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_NetworkList_RefNet);
            this.relationNetwork_ResourceLinks_RefNet = new System.Data.DataRelation("Network_ResourceLinks_RefNet", new System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new System.Data.DataColumn[] {
                        this.tableResource_links.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResourceLinks_RefNet);
            // I/O device to OEM_parameter and, further down, to OEM_channel_parameter are
            // relations only. The parameter definitions survive a device delete, while their
            // instance tables are still cascaded from their own parameter rows.
            this._relationI_ODevice_OEMParameter_RefDevice = new System.Data.DataRelation("I/ODevice_OEMParameter_RefDevice", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_OEMParameter_RefDevice);
            this._relationTarget_I_ODevice_RefTarget = new System.Data.DataRelation("Target_I/ODevice_RefTarget", new System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_device.RefTargetColumn}, false);
            this.Relations.Add(this._relationTarget_I_ODevice_RefTarget);
            // POUs is only related to Resources. A resource delete removes many tables but leaves
            // its POUs rows, and so also the Programs, Functions and Function_blocks rows cascaded
            // from them.
            this.relationResources_POUs_RefResource = new System.Data.DataRelation("Resources_POUs_RefResource", new System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new System.Data.DataColumn[] {
                        this.tablePOUs.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_POUs_RefResource);
            // This relation matches POUs and TargetStdPOUs by Name rather than by a key column. No
            // constraint makes Name unique in POUs, so more than one POU row may share a name and
            // match the same TargetStdPOUs rows.
            this.relationPOUs_TargetStdPOUs = new System.Data.DataRelation("POUs_TargetStdPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.NameColumn}, new System.Data.DataColumn[] {
                        this.tableTargetStdPOUs.NameColumn}, false);
            this.Relations.Add(this.relationPOUs_TargetStdPOUs);
            // POUs to Functions_and_FB_Parameters is navigation only. The parameter rows, and the
            // dimension and polymorphic-input rows cascaded from them, are not removed with their
            // POU.
            this.relationPOUs_FunctionsAndFBParameters_RefPOUs = new System.Data.DataRelation("POUs_FunctionsAndFBParameters_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_FunctionsAndFBParameters_RefPOUs);
            this.relationPOUs_TargetPOUList_RefPOUs = new System.Data.DataRelation("POUs_TargetPOUList_RefPOUs", new System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefPOUColumn}, false);
            this.Relations.Add(this.relationPOUs_TargetPOUList_RefPOUs);
            // Imported binding groups reach their variables only through this relation. A group
            // delete leaves ImportedBindingVars rows in place, unlike the exported side, where
            // ExportedBindingVars is cascaded from its group.
            this.relationImportedBindingGroups_ImportedBindingVars = new System.Data.DataRelation("ImportedBindingGroups_ImportedBindingVars", new System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefImportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefImportedBindingGroupColumn}, false);
            this.Relations.Add(this.relationImportedBindingGroups_ImportedBindingVars);
            this._relationI_O_device_OEM_channel_parameter = new System.Data.DataRelation("I/O device_OEM channel parameter", new System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new System.Data.DataColumn[] {
                        this.tableOEM_channel_parameter.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_O_device_OEM_channel_parameter);
            // I_O_Symbols can be navigated from Instance_of_device through RefInstance, but its
            // cascading parents are I_O_device and Symbols only.
            this._relationInstance_of_device_I_O_Symbols = new System.Data.DataRelation("Instance of device_I/O Symbols", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefInstanceColumn}, false);
            this.Relations.Add(this._relationInstance_of_device_I_O_Symbols);
            // ComplexInstanceList is matched to Instance_of_device on RefCpxInstance, using the
            // RefInstance key already made unique by the earlier constraints.
            this.relationInstance_of_device_ComplexInstanceList = new System.Data.DataRelation("Instance of device_ComplexInstanceList", new System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new System.Data.DataColumn[] {
                        this.tableComplexInstanceList.RefCpxInstanceColumn}, false);
            this.Relations.Add(this.relationInstance_of_device_ComplexInstanceList);
            // Binding_error_symbols is the parent side here and ImportedBindingGroups the child,
            // both on RefImportedBindingGroup. With no constraint, GetChildRows from a binding
            // error row returns every group with the same value, and nothing requires that value
            // to be unique in Binding_error_symbols.
            this.relationBinding_error_symbols_ImportedBindingGroups = new System.Data.DataRelation("Binding error symbols_ImportedBindingGroups", new System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefImportedBindingGroupColumn}, new System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefImportedBindingGroupColumn}, false);
            this.Relations.Add(this.relationBinding_error_symbols_ImportedBindingGroups);
        }
    }
}
