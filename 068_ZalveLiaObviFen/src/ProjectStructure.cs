/*
 * Builds the whole schema of a typed DataSet in one pass. InitClass first creates one typed table
 * per record kind and registers each in Tables. It then attaches ForeignKeyConstraint objects to
 * child tables; these cascade deletes and key changes down from parents, so removing a Target,
 * Resources, Network or POUs row can reach rows several levels below. Finally it adds DataRelation
 * objects with constraint creation turned off. These give named parent/child navigation, and the
 * ones that have no matching constraint are never checked. The order of tables, then constraints,
 * then relations matters, because each step names columns from the step before.
 */
namespace ZalveLia.ObviFen {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        /// Runs the schema build in three ordered phases and keeps a field for every table and
        /// relation it creates. The debugger attribute makes a Just My Code debugger step over it.
        /// Nothing here adds rows, so every constraint is attached to empty tables and cannot fail
        /// on data already present.
        /// </summary>
        [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        private void InitClass() {
            // This name becomes the root element of XML written by WriteXml and the DataSet
            // element in the generated XML schema. Changing it changes the shape of every XML
            // document produced from this data.
            this.DataSetName = "ProjectStructure";
            // An empty prefix means elements in the DataSet's namespace, if one is set, are
            // written without a qualifying prefix.
            this.Prefix = "";
            // This is switched on before any constraint exists, so each constraint added below is
            // enforced as soon as it is attached, and later inserts, deletes and key changes are
            // checked immediately. Code that loads rows children-first can turn this off for the
            // load. Turning it back on re-validates every row and throws ConstraintException if a
            // child row points at a missing parent or a unique parent key repeats.
            this.EnforceConstraints = true;
            // IncludeSchema makes the serialized form carry the table, constraint and relation
            // schema together with the rows, rather than leaving the receiving side to rebuild it.
            this.SchemaSerializationMode = global::System.Data.SchemaSerializationMode.IncludeSchema;
            // Every table is created and registered before the first constraint, because a
            // ForeignKeyConstraint or DataRelation can only join columns of tables that already
            // belong to this DataSet. The Add order only fixes the index order of the Tables
            // collection. Parent and child roles come from the constraints and relations further
            // down, not from position.
            this.tableDefines = new DefinesDataTable();
            base.Tables.Add(this.tableDefines);
            // History is one of eight tables that appear in no constraint or relation in this
            // method; the others are Defines, Reserved_words, Libraries, ComplexInstanceList,
            // BoardList, Instance_of_ResPara and Instance_of_ResNetPara. Their rows are never
            // cascaded, never checked against another table, and cannot be reached through a named
            // relation.
            this.tableHistory = new HistoryDataTable();
            base.Tables.Add(this.tableHistory);
            this.tableReserved_words = new Reserved_wordsDataTable();
            base.Tables.Add(this.tableReserved_words);
            this.tableLibraries = new LibrariesDataTable();
            base.Tables.Add(this.tableLibraries);
            // Target is the parent of nine tables through cascading constraints. It is also the
            // parent of four more (NetworkList, the I/O device table, ResPara and Code_for_target)
            // through relations only. Deleting a Target row therefore removes rows in the first
            // group but leaves rows in the second group untouched, still holding the old RefTarget
            // value.
            this.tableTarget = new TargetDataTable();
            base.Tables.Add(this.tableTarget);
            // Definition_type is a constraint parent of Fields, Array_type_dimension, Interrupt
            // and TargetDataTypeSupport. It also has relation-only links to itself, to a second
            // Fields column and to User_defined_system_variables, so only the first four follow a
            // deleted or renumbered type.
            this.tableDefinition_type = new Definition_typeDataTable();
            base.Tables.Add(this.tableDefinition_type);
            this.tableFields = new FieldsDataTable();
            base.Tables.Add(this.tableFields);
            // Network has eight children joined by cascading constraints. NetworkList, ResIXDNet's
            // network column and Resource_links reach it by relation only, so they survive the
            // deletion of their network.
            this.tableNetwork = new NetworkDataTable();
            base.Tables.Add(this.tableNetwork);
            // NetworkList joins Target and Network, but both of its links are relations without
            // constraints. Its rows are never checked against either table and are not removed
            // when a target or network is deleted.
            this.tableNetworkList = new NetworkListDataTable();
            base.Tables.Add(this.tableNetworkList);
            this.tableNet_Parameters = new Net_ParametersDataTable();
            base.Tables.Add(this.tableNet_Parameters);
            this.tableResNetPara = new ResNetParaDataTable();
            base.Tables.Add(this.tableResNetPara);
            this.tableVarNetPara = new VarNetParaDataTable();
            base.Tables.Add(this.tableVarNetPara);
            // The I/O device table cascades into the I/O symbols and device-instance tables.
            // However, it is only a relation child of Target and only a relation parent of
            // OEM_parameter. Deleting a target therefore leaves device rows in place, and deleting
            // a device leaves its OEM_parameter rows in place.
            this._tableI_O_device = new _I_O_deviceDataTable();
            base.Tables.Add(this._tableI_O_device);
            this.tableOEM_parameter = new OEM_parameterDataTable();
            base.Tables.Add(this.tableOEM_parameter);
            this.tableArray_type_dimension = new Array_type_dimensionDataTable();
            base.Tables.Add(this.tableArray_type_dimension);
            this.tableComplexInstanceList = new ComplexInstanceListDataTable();
            base.Tables.Add(this.tableComplexInstanceList);
            this.tableBoardList = new BoardListDataTable();
            base.Tables.Add(this.tableBoardList);
            this.tableResPara = new ResParaDataTable();
            base.Tables.Add(this.tableResPara);
            // Project heads a cascade chain five levels deep: Configurations, then Resources, then
            // ExportedBindingGroups, then ExportedBindingVars, then
            // Instance_of_Exported_VarNetPara. One Project delete can reach all of them.
            this.tableProject = new ProjectDataTable();
            base.Tables.Add(this.tableProject);
            this.tableConfigurations = new ConfigurationsDataTable();
            base.Tables.Add(this.tableConfigurations);
            // Resources is the parent of nine tables through cascading constraints. POUs and
            // Code_for_resource are linked to it by relation only, so they outlive a deleted
            // resource and keep its old RefResource value.
            this.tableResources = new ResourcesDataTable();
            base.Tables.Add(this.tableResources);
            this.tableResource_properties = new Resource_propertiesDataTable();
            base.Tables.Add(this.tableResource_properties);
            // POUs cascades into Programs, Functions and Function_blocks, and into
            // Instance_of_Interrupt through that table's RefProg column. TargetPOUList,
            // Functions_and_FB_Parameters and TargetStdPOUs reach it by relation only, and it is
            // itself only a relation child of Resources.
            this.tablePOUs = new POUsDataTable();
            base.Tables.Add(this.tablePOUs);
            this.tableTargetPOUList = new TargetPOUListDataTable();
            base.Tables.Add(this.tableTargetPOUList);
            // Programs and Function_blocks each carry a second key column, RefFather, that a
            // self-relation further down points back at their own RefPOUs column, giving each
            // table an internal parent/child tree.
            this.tablePrograms = new ProgramsDataTable();
            base.Tables.Add(this.tablePrograms);
            this.tableFunctions = new FunctionsDataTable();
            base.Tables.Add(this.tableFunctions);
            this.tableFunction_blocks = new Function_blocksDataTable();
            base.Tables.Add(this.tableFunction_blocks);
            this.tableFunctions_and_FB_Parameters = new Functions_and_FB_ParametersDataTable();
            base.Tables.Add(this.tableFunctions_and_FB_Parameters);
            this.tableFFB_parameters_dimension = new FFB_parameters_dimensionDataTable();
            base.Tables.Add(this.tableFFB_parameters_dimension);
            this.tableSymbols = new SymbolsDataTable();
            base.Tables.Add(this.tableSymbols);
            this._tableI_O_Symbols = new _I_O_SymbolsDataTable();
            base.Tables.Add(this._tableI_O_Symbols);
            this.tableBinding_error_symbols = new Binding_error_symbolsDataTable();
            base.Tables.Add(this.tableBinding_error_symbols);
            this.tableDimension = new DimensionDataTable();
            base.Tables.Add(this.tableDimension);
            this.tableResource_links = new Resource_linksDataTable();
            base.Tables.Add(this.tableResource_links);
            this.tableResIXDNet = new ResIXDNetDataTable();
            base.Tables.Add(this.tableResIXDNet);
            this.tableDPM_Network = new DPM_NetworkDataTable();
            base.Tables.Add(this.tableDPM_Network);
            this.tableInstance_of_Net_parameters = new Instance_of_Net_parametersDataTable();
            base.Tables.Add(this.tableInstance_of_Net_parameters);
            this.tableInstance_of_ResPara = new Instance_of_ResParaDataTable();
            base.Tables.Add(this.tableInstance_of_ResPara);
            this.tableInstance_of_ResNetPara = new Instance_of_ResNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_ResNetPara);
            this.tableInstance_of_VarNetPara = new Instance_of_VarNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_VarNetPara);
            this.tableConnectPara = new ConnectParaDataTable();
            base.Tables.Add(this.tableConnectPara);
            this.tableConnections = new ConnectionsDataTable();
            base.Tables.Add(this.tableConnections);
            this.tableInstance_of_ConnectPara = new Instance_of_ConnectParaDataTable();
            base.Tables.Add(this.tableInstance_of_ConnectPara);
            this.tableInstance_of_ConnectPara_for_a_resource = new Instance_of_ConnectPara_for_a_resourceDataTable();
            base.Tables.Add(this.tableInstance_of_ConnectPara_for_a_resource);
            this.tableInstance_of_device = new Instance_of_deviceDataTable();
            base.Tables.Add(this.tableInstance_of_device);
            this.tableInstance_of_Oem_parameters = new Instance_of_Oem_parametersDataTable();
            base.Tables.Add(this.tableInstance_of_Oem_parameters);
            this.tableExchange_data = new Exchange_dataDataTable();
            base.Tables.Add(this.tableExchange_data);
            this.tableExportedBindingGroups = new ExportedBindingGroupsDataTable();
            base.Tables.Add(this.tableExportedBindingGroups);
            this.tableExportedBindingVars = new ExportedBindingVarsDataTable();
            base.Tables.Add(this.tableExportedBindingVars);
            this.tableInstance_of_Exported_VarNetPara = new Instance_of_Exported_VarNetParaDataTable();
            base.Tables.Add(this.tableInstance_of_Exported_VarNetPara);
            this.tableImportedBindingGroups = new ImportedBindingGroupsDataTable();
            base.Tables.Add(this.tableImportedBindingGroups);
            this.tableImportedBindingVars = new ImportedBindingVarsDataTable();
            base.Tables.Add(this.tableImportedBindingVars);
            this.tableCode_for_resource = new Code_for_resourceDataTable();
            base.Tables.Add(this.tableCode_for_resource);
            this.tableCode_for_target = new Code_for_targetDataTable();
            base.Tables.Add(this.tableCode_for_target);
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
            // The feature, language and standard-POU definition tables created in this stretch are
            // relation parents of the matching support tables and have no constraints. The support
            // tables themselves cascade from Target, so deleting a target removes support rows but
            // never definition rows.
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
            // One variable is reused for every constraint. Each assignment creates a new object,
            // and because the child table's collection holds that object, setting the rules on fkc
            // right after Add changes the constraint already attached. If a rule assignment were
            // moved past the next new ForeignKeyConstraint, it would apply to the wrong
            // constraint.
            global::System.Data.ForeignKeyConstraint fkc;
            // Each constraint is built from the parent column and the child column, and is added
            // to the child table's Constraints. Adding it also places a UniqueConstraint on the
            // parent column if that column has none, so from here no two Definition_type rows may
            // share a RefDefType value. A child row holding DBNull in the foreign column is not
            // checked against the parent.
            fkc = new global::System.Data.ForeignKeyConstraint("Definition type_Fields_RefDefType", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableFields.RefDefTypeColumn});
            this.tableFields.Constraints.Add(fkc);
            // With AcceptRejectRule None, calling AcceptChanges or RejectChanges on a
            // Definition_type row does not carry over to its Fields rows; each row's pending
            // changes are accepted or rolled back on their own. Every constraint in this method
            // uses these same three rule settings.
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            // Cascade on delete removes every Fields row whose RefDefType equals the deleted row's
            // value, so no field is left pointing at a type that no longer exists.
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            // Cascade on update rewrites the child column when the parent key changes. For
            // example, if a Definition_type row's RefDefType goes from 7 to 12, each Fields row
            // holding 7 is set to 12 and stays attached to that type.
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Network's key feeds three parameter tables in a row, so deleting one Network row
            // clears its Net_Parameters, ResNetPara and VarNetPara rows together. Net_Parameters
            // then cascades further into Instance_of_Net_parameters.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_NetParameters_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetColumn});
            this.tableNet_Parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // ResNetPara's only link in this method is to Network. Its rows change only when their
            // network's RefNet is deleted or renumbered, and the similarly named instance table
            // has no link to it.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_ResNetPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableResNetPara.RefNetColumn});
            this.tableResNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // VarNetPara is a middle link. Deleting a network removes its VarNetPara rows, and
            // those deletions cascade again into Instance_of_VarNetPara and
            // Instance_of_Exported_VarNetPara, so a single Network delete reaches three levels
            // along this path.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_VarNetPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefNetColumn});
            this.tableVarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // With Fields above, Definition_type now has two cascading children, so deleting a
            // type removes its fields and its array dimensions in the same operation.
            fkc = new global::System.Data.ForeignKeyConstraint("DefinitionType_ArrayTypeDimension_RefDefType", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableArray_type_dimension.RefDefTypeColumn});
            this.tableArray_type_dimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Worked example: deleting one Project row whose single configuration holds two
            // resources, each with three Resource_properties rows, removes 1 configuration, 2
            // resources and 6 property rows. That is nine dependents, before counting the
            // resources' other children.
            fkc = new global::System.Data.ForeignKeyConstraint("Project_Configurations_RefProject", new global::System.Data.DataColumn[] {
                        this.tableProject.RefProjectColumn}, new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefProjectColumn});
            this.tableConfigurations.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Configurations has two constraint parents. Unless the foreign column is DBNull, each
            // configuration row must match both an existing Project and an existing Target, and it
            // is deleted when either parent is. Changing a Target's RefTarget rewrites RefTarget
            // in its configurations while leaving RefProject as it was.
            fkc = new global::System.Data.ForeignKeyConstraint("Target_Configurations_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefTargetColumn});
            this.tableConfigurations.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Resources hangs under Configurations by constraint, so removing a configuration
            // removes its resources and everything that cascades from each of them.
            fkc = new global::System.Data.ForeignKeyConstraint("Configurations_Resources_RefConfiguration", new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new global::System.Data.DataColumn[] {
                        this.tableResources.RefConfigurationColumn});
            this.tableResources.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Resource_properties depends on Resources alone; its rows exist only as long as their
            // resource does.
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_ResourceProperties_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableResource_properties.RefResourceColumn});
            this.tableResource_properties.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // TargetPOUList is tied to Target by this constraint but to POUs later only by a
            // relation. Deleting a Target clears its list entries, while deleting a POUs row
            // leaves list entries still holding that POU's key in RefPOU.
            fkc = new global::System.Data.ForeignKeyConstraint("Target_TargetPOUList_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefTargetColumn});
            this.tableTargetPOUList.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Programs, Functions and Function_blocks each cascade from POUs on the same RefPOUs
            // column. A kind-specific row shares its key value with its POUs row, and renumbering
            // the POU renumbers that row too.
            fkc = new global::System.Data.ForeignKeyConstraint("POUs_Programs_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn});
            this.tablePrograms.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("POUs_Functions_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunctions.RefPOUsColumn});
            this.tableFunctions.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("POUs_FunctionBlocks_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn});
            this.tableFunction_blocks.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // FFB_parameters_dimension cascades from Functions_and_FB_Parameters, but that table
            // reaches POUs only by a relation. Deleting a POU therefore leaves its parameters and
            // their dimensions, whereas deleting a parameter row does remove its dimension rows.
            fkc = new global::System.Data.ForeignKeyConstraint("FunctionsAndFBParameters_FFBParametersDimension_RefParameter", new global::System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new global::System.Data.DataColumn[] {
                        this.tableFFB_parameters_dimension.RefParameterColumn});
            this.tableFFB_parameters_dimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The I/O symbols table has two constraint parents, Symbols and the I/O device table,
            // and each I/O symbol row is deleted when either its symbol or its device is.
            fkc = new global::System.Data.ForeignKeyConstraint("Symbols_I/OSymbols_RefSymbols", new global::System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new global::System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefSymbolsColumn});
            this._tableI_O_Symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Constraint names are free text and may contain slashes, as this one does, or spaces,
            // as several below do. A lookup of a constraint by name must use the exact string,
            // even though the C# fields for the same tables begin with an underscore.
            fkc = new global::System.Data.ForeignKeyConstraint("I/ODevice_I/OSymbols_RefDevice", new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new global::System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefDeviceColumn});
            this._tableI_O_Symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Binding_error_symbols has two constraint parents, Resources and Network, so a row is
            // removed as soon as either its resource or its network is deleted.
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_BindingErrorSymbols_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefResourceColumn});
            this.tableBinding_error_symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Network_BindingErrorSymbols_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefNetColumn});
            this.tableBinding_error_symbols.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Dimension rows belong to Symbols. Together with the I/O symbol constraint, deleting
            // one Symbols row clears both its dimension rows and its I/O symbol rows.
            fkc = new global::System.Data.ForeignKeyConstraint("Symbols_Dimension_RefSymbols", new global::System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new global::System.Data.DataColumn[] {
                        this.tableDimension.RefSymbolsColumn});
            this.tableDimension.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // ResIXDNet cascades from Resources only. Its RefNet column is tied to Network later
            // by a relation without a constraint, so deleting a network leaves ResIXDNet rows that
            // still hold the old RefNet.
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_ResIXDNet_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableResIXDNet.RefResourceColumn});
            this.tableResIXDNet.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // DPM_Network is both a Network child and the parent of Instance_of_Net_parameters and
            // Connections, so a Network delete flows through it into those two tables.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_DPMNetwork_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefNetColumn});
            this.tableDPM_Network.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_Net_parameters needs both a DPM_Network parent and a Net_Parameters
            // parent. Both of those descend from Network, so deleting one network reaches these
            // rows along two paths, and either path alone is enough to remove them.
            fkc = new global::System.Data.ForeignKeyConstraint("DPMNetwork_InstanceOfNetParameters_RefDPMNetwork", new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefDPMNetworkColumn});
            this.tableInstance_of_Net_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Changing RefNetParameters on a Net_Parameters row rewrites that column in its
            // instance rows and leaves their RefDPMNetwork unchanged.
            fkc = new global::System.Data.ForeignKeyConstraint("NetParameters_InstanceOfNetParameters_RefNetParameters", new global::System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetParametersColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefNetParametersColumn});
            this.tableInstance_of_Net_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_VarNetPara has this single parent. The exported variant further down
            // also needs an exported binding variable and a device instance.
            fkc = new global::System.Data.ForeignKeyConstraint("VarNetPara_InstanceOfVarNetPara_RefVarNetPara", new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_VarNetPara.RefVarNetParaColumn});
            this.tableInstance_of_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // ConnectPara hangs off Network and in turn parents two instance tables: one keyed by
            // connection and one keyed by resource.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_ConnectPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefNetColumn});
            this.tableConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Connections has two constraint parents, DPM_Network and Configurations. A connection
            // row is deleted when either its DPM network or its configuration is, and its
            // Instance_of_ConnectPara rows follow it.
            fkc = new global::System.Data.ForeignKeyConstraint("DPMNetwork_Connections_RefDPMNetwork", new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnections.RefDPMNetworkColumn});
            this.tableConnections.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Configurations_Connections_RefConfiguration", new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnections.RefConfigurationColumn});
            this.tableConnections.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_ConnectPara joins a connection to a connection parameter and is deleted
            // when either of them is.
            fkc = new global::System.Data.ForeignKeyConstraint("Connections_InstanceOfConnectPara_RefConnection", new global::System.Data.DataColumn[] {
                        this.tableConnections.RefConnectionColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectionColumn});
            this.tableInstance_of_ConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("ConnectPara_InstanceOfConnectPara_RefConnectPara", new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectParaColumn});
            this.tableInstance_of_ConnectPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The per-resource variant keys on Resources instead of Connections. Deleting a
            // resource removes only these rows; Instance_of_ConnectPara is unaffected, since no
            // constraint path leads from Resources to Connections.
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_InstanceOfConnectParaForAResource_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn});
            this.tableInstance_of_ConnectPara_for_a_resource.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara", new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn});
            this.tableInstance_of_ConnectPara_for_a_resource.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_device has two parents, the I/O device table and Resources. It is also
            // the parent of Instance_of_Oem_parameters and Instance_of_Exported_VarNetPara, so
            // removing one device instance removes its rows in both of those tables.
            fkc = new global::System.Data.ForeignKeyConstraint("I/ODevice_InstanceOfDevice_RefDevice", new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefDeviceColumn});
            this.tableInstance_of_device.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_InstanceOfDevice_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefResourceColumn});
            this.tableInstance_of_device.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_Oem_parameters needs both a device instance and an OEM_parameter row.
            // Deleting an OEM_parameter row removes its instances, but OEM_parameter rows are not
            // removed with their device, because that link is a relation only.
            fkc = new global::System.Data.ForeignKeyConstraint("InstanceOfDevice_InstanceOfOemParameters_RefInstance", new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefInstanceColumn});
            this.tableInstance_of_Oem_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("OEMParameter_InstanceOfOemParameters_RefOemParameter", new global::System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefOemParameterColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefOemParameterColumn});
            this.tableInstance_of_Oem_parameters.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Exchange_data has two parents, Network and Resource_links. Since Resource_links
            // hangs off Network by relation only, deleting a network removes its Exchange_data
            // rows directly but leaves its Resource_links rows in place.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_ExchangeData_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableExchange_data.RefNetColumn});
            this.tableExchange_data.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("ResourceLinks_ExchangeData_RefResourceLink", new global::System.Data.DataColumn[] {
                        this.tableResource_links.RefResourceLinkColumn}, new global::System.Data.DataColumn[] {
                        this.tableExchange_data.RefResourceLinkColumn});
            this.tableExchange_data.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // ExportedBindingGroups must match both a network and a resource. Deleting either one
            // removes the group, its ExportedBindingVars and the instances under those variables.
            fkc = new global::System.Data.ForeignKeyConstraint("Network_ExportedBindingGroups_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefNetColumn});
            this.tableExportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_ExportedBindingGroups_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefResourceColumn});
            this.tableExportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Worked example: deleting one exported group with 4 variables, each holding 2
            // instance rows, removes 4 + 8 = 12 rows below the group.
            fkc = new global::System.Data.ForeignKeyConstraint("ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup", new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefExportedBindingGroupColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingGroupColumn});
            this.tableExportedBindingVars.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_Exported_VarNetPara has three constraint parents: an exported binding
            // variable, a VarNetPara row and a device instance. A row is checked against all three
            // and removed when any one of them is deleted, so cascades starting at Network,
            // Resources or the I/O device table can each reach it.
            fkc = new global::System.Data.ForeignKeyConstraint("ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar", new global::System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingVarColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn});
            this.tableInstance_of_Exported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara", new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn});
            this.tableInstance_of_Exported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance", new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn});
            this.tableInstance_of_Exported_VarNetPara.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Imported bindings have Resources as their single constraint parent, unlike exported
            // groups, which also need a network. Deleting a resource removes its imported groups
            // and then their ImportedBindingVars.
            fkc = new global::System.Data.ForeignKeyConstraint("Resources_ImportedBindingGroups_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefResourceColumn});
            this.tableImportedBindingGroups.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup", new global::System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefImportedBindingGroupColumn}, new global::System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefImportedBindingGroupColumn});
            this.tableImportedBindingVars.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Group rows are removed along with their resource, but this constraint has no
            // relation among those added below, so a Resources row cannot reach its Group rows
            // through a named relation.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Resources_Group", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableGroup.RefResourceColumn});
            this.tableGroup.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // User_defined_system_variables cascades from Target, and its instance rows cascade
            // from it and from Resources. Its link to Definition_type is added later as a relation
            // only, so deleting a type leaves these variables in place.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_User defined system variables", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefTargetColumn});
            this.tableUser_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Interrupt has two constraint parents, Target and Definition_type. Unlike a
            // user-defined variable, an interrupt is removed when its type is deleted.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_Interrupt", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefTargetColumn});
            this.tableInterrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Definition type_Interrupt", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefDefTypeColumn});
            this.tableInterrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Instance_of_Interrupt needs both an Interrupt row and a POUs row. Its POU link uses
            // the child column RefProg against the parent's RefPOUs, so renumbering a POU rewrites
            // RefProg in these rows.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Interrupt_Instance of Interrupt", new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefInterruptColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefInterruptColumn});
            this.tableInstance_of_Interrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_POUs_Instance of Interrupt", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefProgColumn});
            this.tableInstance_of_Interrupt.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // An instance of a user-defined system variable is removed when either its variable or
            // its resource is deleted.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_User defined system variables_Instance of user defined system variables", new global::System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefVariableColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefVariableColumn});
            this.tableInstance_of_user_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Resources_Instance of user defined system variables", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefResourceColumn});
            this.tableInstance_of_user_defined_system_variables.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // The custom-field, feature, language and standard-POU support tables all cascade from
            // Target; their definition tables join them only through relations added later.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_TargetCustomFields", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetCustomFields.RefTargetColumn});
            this.tableTargetCustomFields.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_TargetFeatureSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetColumn});
            this.tableTargetFeatureSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_TargetLanguageSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetColumn});
            this.tableTargetLanguageSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_TargetStdPOUSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetColumn});
            this.tableTargetStdPOUSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Although its name mentions Defines, this constraint takes its parent column from
            // Definition_type, and the Defines table has no links at all. TargetDataTypeSupport
            // therefore has two parents, Definition_type and Target, and is removed with either.
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Defines_TargetDataTypeSupport", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefDefTypeColumn});
            this.tableTargetDataTypeSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            fkc = new global::System.Data.ForeignKeyConstraint("FK_Target_TargetDataTypeSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefTargetColumn});
            this.tableTargetDataTypeSupport.Constraints.Add(fkc);
            fkc.AcceptRejectRule = global::System.Data.AcceptRejectRule.None;
            fkc.DeleteRule = global::System.Data.Rule.Cascade;
            fkc.UpdateRule = global::System.Data.Rule.Cascade;
            // Relations come after all constraints. Passing false creates no constraint when the
            // relation is added, so for pairs already constrained above, the checks and cascades
            // come from those constraints and the relation adds navigation through GetChildRows
            // and GetParentRow. Building a DataRelation still requires matching data types on both
            // columns and throws if they differ.
            this.relationDefinition_type_Fields_RefDefType = new global::System.Data.DataRelation("Definition type_Fields_RefDefType", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableFields.RefDefTypeColumn}, false);
            // The relation reuses the constraint's name without a clash, because relation names
            // live in the DataSet's Relations collection and constraint names live in each table's
            // Constraints. Each relation is also kept in a field.
            this.Relations.Add(this.relationDefinition_type_Fields_RefDefType);
            this.relationNetwork_NetParameters_RefNet = new global::System.Data.DataRelation("Network_NetParameters_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_NetParameters_RefNet);
            this.relationNetwork_ResNetPara_RefNet = new global::System.Data.DataRelation("Network_ResNetPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableResNetPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResNetPara_RefNet);
            this.relationNetwork_VarNetPara_RefNet = new global::System.Data.DataRelation("Network_VarNetPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_VarNetPara_RefNet);
            this.relationDefinitionType_ArrayTypeDimension_RefDefType = new global::System.Data.DataRelation("DefinitionType_ArrayTypeDimension_RefDefType", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableArray_type_dimension.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationDefinitionType_ArrayTypeDimension_RefDefType);
            this.relationProject_Configurations_RefProject = new global::System.Data.DataRelation("Project_Configurations_RefProject", new global::System.Data.DataColumn[] {
                        this.tableProject.RefProjectColumn}, new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefProjectColumn}, false);
            this.Relations.Add(this.relationProject_Configurations_RefProject);
            // A Configurations row has two parent relations, so a parent lookup on it must name
            // which one to follow: this relation yields its Target, and the Project relation
            // yields its project.
            this.relationTarget_Configurations_RefTarget = new global::System.Data.DataRelation("Target_Configurations_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_Configurations_RefTarget);
            this.relationConfigurations_Resources_RefConfiguration = new global::System.Data.DataRelation("Configurations_Resources_RefConfiguration", new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new global::System.Data.DataColumn[] {
                        this.tableResources.RefConfigurationColumn}, false);
            this.Relations.Add(this.relationConfigurations_Resources_RefConfiguration);
            this.relationResources_ResourceProperties_RefResource = new global::System.Data.DataRelation("Resources_ResourceProperties_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableResource_properties.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ResourceProperties_RefResource);
            this.relationTarget_TargetPOUList_RefTarget = new global::System.Data.DataRelation("Target_TargetPOUList_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_TargetPOUList_RefTarget);
            this.relationPOUs_Programs_RefPOUs = new global::System.Data.DataRelation("POUs_Programs_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_Programs_RefPOUs);
            this.relationPOUs_Functions_RefPOUs = new global::System.Data.DataRelation("POUs_Functions_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunctions.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_Functions_RefPOUs);
            this.relationPOUs_FunctionBlocks_RefPOUs = new global::System.Data.DataRelation("POUs_FunctionBlocks_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_FunctionBlocks_RefPOUs);
            this.relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter = new global::System.Data.DataRelation("FunctionsAndFBParameters_FFBParametersDimension_RefParameter", new global::System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefParameterColumn}, new global::System.Data.DataColumn[] {
                        this.tableFFB_parameters_dimension.RefParameterColumn}, false);
            this.Relations.Add(this.relationFunctionsAndFBParameters_FFBParametersDimension_RefParameter);
            this._relationSymbols_I_OSymbols_RefSymbols = new global::System.Data.DataRelation("Symbols_I/OSymbols_RefSymbols", new global::System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new global::System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefSymbolsColumn}, false);
            this.Relations.Add(this._relationSymbols_I_OSymbols_RefSymbols);
            this._relationI_ODevice_I_OSymbols_RefDevice = new global::System.Data.DataRelation("I/ODevice_I/OSymbols_RefDevice", new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new global::System.Data.DataColumn[] {
                        this._tableI_O_Symbols.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_I_OSymbols_RefDevice);
            this.relationResources_BindingErrorSymbols_RefResource = new global::System.Data.DataRelation("Resources_BindingErrorSymbols_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_BindingErrorSymbols_RefResource);
            this.relationNetwork_BindingErrorSymbols_RefNet = new global::System.Data.DataRelation("Network_BindingErrorSymbols_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableBinding_error_symbols.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_BindingErrorSymbols_RefNet);
            this.relationSymbols_Dimension_RefSymbols = new global::System.Data.DataRelation("Symbols_Dimension_RefSymbols", new global::System.Data.DataColumn[] {
                        this.tableSymbols.RefSymbolsColumn}, new global::System.Data.DataColumn[] {
                        this.tableDimension.RefSymbolsColumn}, false);
            this.Relations.Add(this.relationSymbols_Dimension_RefSymbols);
            this.relationResources_ResIXDNet_RefResource = new global::System.Data.DataRelation("Resources_ResIXDNet_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableResIXDNet.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ResIXDNet_RefResource);
            this.relationNetwork_DPMNetwork_RefNet = new global::System.Data.DataRelation("Network_DPMNetwork_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_DPMNetwork_RefNet);
            // A DPM_Network row and a Net_Parameters row each reach Instance_of_Net_parameters
            // through their own relation, and each returns only the rows whose matching column
            // equals that parent's key.
            this.relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork = new global::System.Data.DataRelation("DPMNetwork_InstanceOfNetParameters_RefDPMNetwork", new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefDPMNetworkColumn}, false);
            this.Relations.Add(this.relationDPMNetwork_InstanceOfNetParameters_RefDPMNetwork);
            this.relationNetParameters_InstanceOfNetParameters_RefNetParameters = new global::System.Data.DataRelation("NetParameters_InstanceOfNetParameters_RefNetParameters", new global::System.Data.DataColumn[] {
                        this.tableNet_Parameters.RefNetParametersColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Net_parameters.RefNetParametersColumn}, false);
            this.Relations.Add(this.relationNetParameters_InstanceOfNetParameters_RefNetParameters);
            this.relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara = new global::System.Data.DataRelation("VarNetPara_InstanceOfVarNetPara_RefVarNetPara", new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_VarNetPara.RefVarNetParaColumn}, false);
            this.Relations.Add(this.relationVarNetPara_InstanceOfVarNetPara_RefVarNetPara);
            this.relationNetwork_ConnectPara_RefNet = new global::System.Data.DataRelation("Network_ConnectPara_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ConnectPara_RefNet);
            this.relationDPMNetwork_Connections_RefDPMNetwork = new global::System.Data.DataRelation("DPMNetwork_Connections_RefDPMNetwork", new global::System.Data.DataColumn[] {
                        this.tableDPM_Network.RefDPMNetworkColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnections.RefDPMNetworkColumn}, false);
            this.Relations.Add(this.relationDPMNetwork_Connections_RefDPMNetwork);
            this.relationConfigurations_Connections_RefConfiguration = new global::System.Data.DataRelation("Configurations_Connections_RefConfiguration", new global::System.Data.DataColumn[] {
                        this.tableConfigurations.RefConfigurationColumn}, new global::System.Data.DataColumn[] {
                        this.tableConnections.RefConfigurationColumn}, false);
            this.Relations.Add(this.relationConfigurations_Connections_RefConfiguration);
            this.relationConnections_InstanceOfConnectPara_RefConnection = new global::System.Data.DataRelation("Connections_InstanceOfConnectPara_RefConnection", new global::System.Data.DataColumn[] {
                        this.tableConnections.RefConnectionColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectionColumn}, false);
            this.Relations.Add(this.relationConnections_InstanceOfConnectPara_RefConnection);
            this.relationConnectPara_InstanceOfConnectPara_RefConnectPara = new global::System.Data.DataRelation("ConnectPara_InstanceOfConnectPara_RefConnectPara", new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara.RefConnectParaColumn}, false);
            this.Relations.Add(this.relationConnectPara_InstanceOfConnectPara_RefConnectPara);
            this.relationResources_InstanceOfConnectParaForAResource_RefResource = new global::System.Data.DataRelation("Resources_InstanceOfConnectParaForAResource_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_InstanceOfConnectParaForAResource_RefResource);
            this.relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara = new global::System.Data.DataRelation("ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara", new global::System.Data.DataColumn[] {
                        this.tableConnectPara.RefConnectParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn}, false);
            this.Relations.Add(this.relationConnectPara_InstanceOfConnectParaForAResource_RefConnectPara);
            this._relationI_ODevice_InstanceOfDevice_RefDevice = new global::System.Data.DataRelation("I/ODevice_InstanceOfDevice_RefDevice", new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_InstanceOfDevice_RefDevice);
            this.relationResources_InstanceOfDevice_RefResource = new global::System.Data.DataRelation("Resources_InstanceOfDevice_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_InstanceOfDevice_RefResource);
            this.relationInstanceOfDevice_InstanceOfOemParameters_RefInstance = new global::System.Data.DataRelation("InstanceOfDevice_InstanceOfOemParameters_RefInstance", new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefInstanceColumn}, false);
            this.Relations.Add(this.relationInstanceOfDevice_InstanceOfOemParameters_RefInstance);
            this.relationOEMParameter_InstanceOfOemParameters_RefOemParameter = new global::System.Data.DataRelation("OEMParameter_InstanceOfOemParameters_RefOemParameter", new global::System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefOemParameterColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Oem_parameters.RefOemParameterColumn}, false);
            this.Relations.Add(this.relationOEMParameter_InstanceOfOemParameters_RefOemParameter);
            this.relationNetwork_ExchangeData_RefNet = new global::System.Data.DataRelation("Network_ExchangeData_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableExchange_data.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ExchangeData_RefNet);
            this.relationResourceLinks_ExchangeData_RefResourceLink = new global::System.Data.DataRelation("ResourceLinks_ExchangeData_RefResourceLink", new global::System.Data.DataColumn[] {
                        this.tableResource_links.RefResourceLinkColumn}, new global::System.Data.DataColumn[] {
                        this.tableExchange_data.RefResourceLinkColumn}, false);
            this.Relations.Add(this.relationResourceLinks_ExchangeData_RefResourceLink);
            this.relationNetwork_ExportedBindingGroups_RefNet = new global::System.Data.DataRelation("Network_ExportedBindingGroups_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ExportedBindingGroups_RefNet);
            this.relationResources_ExportedBindingGroups_RefResource = new global::System.Data.DataRelation("Resources_ExportedBindingGroups_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ExportedBindingGroups_RefResource);
            this.relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup = new global::System.Data.DataRelation("ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup", new global::System.Data.DataColumn[] {
                        this.tableExportedBindingGroups.RefExportedBindingGroupColumn}, new global::System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingGroupColumn}, false);
            this.Relations.Add(this.relationExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup);
            this.relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar = new global::System.Data.DataRelation("ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar", new global::System.Data.DataColumn[] {
                        this.tableExportedBindingVars.RefExportedBindingVarColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn}, false);
            this.Relations.Add(this.relationExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar);
            this.relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara = new global::System.Data.DataRelation("VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara", new global::System.Data.DataColumn[] {
                        this.tableVarNetPara.RefVarNetParaColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn}, false);
            this.Relations.Add(this.relationVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara);
            this.relationInstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance = new global::System.Data.DataRelation("InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance", new global::System.Data.DataColumn[] {
                        this.tableInstance_of_device.RefInstanceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn}, false);
            this.Relations.Add(this.relationInstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance);
            this.relationResources_ImportedBindingGroups_RefResource = new global::System.Data.DataRelation("Resources_ImportedBindingGroups_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_ImportedBindingGroups_RefResource);
            this.relationImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup = new global::System.Data.DataRelation("ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup", new global::System.Data.DataColumn[] {
                        this.tableImportedBindingGroups.RefImportedBindingGroupColumn}, new global::System.Data.DataColumn[] {
                        this.tableImportedBindingVars.RefImportedBindingGroupColumn}, false);
            this.Relations.Add(this.relationImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup);
            this.relationFK_Target_User_defined_system_variables = new global::System.Data.DataRelation("FK_Target_User defined system variables", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_User_defined_system_variables);
            this.relationFK_Target_Interrupt = new global::System.Data.DataRelation("FK_Target_Interrupt", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_Interrupt);
            this.relationFK_Definition_type_Interrupt = new global::System.Data.DataRelation("FK_Definition type_Interrupt", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Definition_type_Interrupt);
            this.relationFK_Interrupt_Instance_of_Interrupt = new global::System.Data.DataRelation("FK_Interrupt_Instance of Interrupt", new global::System.Data.DataColumn[] {
                        this.tableInterrupt.RefInterruptColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefInterruptColumn}, false);
            this.Relations.Add(this.relationFK_Interrupt_Instance_of_Interrupt);
            // GetChildRows on a POUs row through this relation returns the interrupt instances
            // whose RefProg equals that row's RefPOUs value.
            this.relationFK_POUs_Instance_of_Interrupt = new global::System.Data.DataRelation("FK_POUs_Instance of Interrupt", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_Interrupt.RefProgColumn}, false);
            this.Relations.Add(this.relationFK_POUs_Instance_of_Interrupt);
            this.relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables = new global::System.Data.DataRelation("FK_User defined system variables_Instance of user defined system variables", new global::System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefVariableColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefVariableColumn}, false);
            this.Relations.Add(this.relationFK_User_defined_system_variables_Instance_of_user_defined_system_variables);
            this.relationFK_Resources_Instance_of_user_defined_system_variables = new global::System.Data.DataRelation("FK_Resources_Instance of user defined system variables", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableInstance_of_user_defined_system_variables.RefResourceColumn}, false);
            this.Relations.Add(this.relationFK_Resources_Instance_of_user_defined_system_variables);
            this.relationFK_Target_TargetCustomFields = new global::System.Data.DataRelation("FK_Target_TargetCustomFields", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetCustomFields.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetCustomFields);
            this.relationFK_Target_TargetFeatureSupport = new global::System.Data.DataRelation("FK_Target_TargetFeatureSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetFeatureSupport);
            this.relationFK_Target_TargetLanguageSupport = new global::System.Data.DataRelation("FK_Target_TargetLanguageSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetLanguageSupport);
            this.relationFK_Target_TargetStdPOUSupport = new global::System.Data.DataRelation("FK_Target_TargetStdPOUSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetStdPOUSupport);
            this.relationFK_Defines_TargetDataTypeSupport = new global::System.Data.DataRelation("FK_Defines_TargetDataTypeSupport", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Defines_TargetDataTypeSupport);
            this.relationFK_Target_TargetDataTypeSupport = new global::System.Data.DataRelation("FK_Target_TargetDataTypeSupport", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetDataTypeSupport.RefTargetColumn}, false);
            this.Relations.Add(this.relationFK_Target_TargetDataTypeSupport);
            // From here on, every relation has no matching constraint. Child-side values may point
            // at nothing, deleting a parent leaves the children in place, and changing a parent
            // key does not rewrite them. This one matches TargetPOUList.RefPOU against
            // POUs.RefPOUs, while the list's only constraint is on Target.
            this.relationPOUs_TargetPOUList_RefPOUs = new global::System.Data.DataRelation("POUs_TargetPOUList_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetPOUList.RefPOUColumn}, false);
            this.Relations.Add(this.relationPOUs_TargetPOUList_RefPOUs);
            // Parent and child are the same table. A Programs row's RefFather holds the RefPOUs of
            // another Programs row, and GetChildRows on a row returns the rows whose RefFather
            // equals its RefPOUs. Without a constraint, a RefFather naming no row is accepted and
            // nothing rejects a loop.
            this.relationPrograms_Programs_RefFather = new global::System.Data.DataRelation("Programs_Programs_RefFather", new global::System.Data.DataColumn[] {
                        this.tablePrograms.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tablePrograms.RefFatherColumn}, false);
            this.Relations.Add(this.relationPrograms_Programs_RefFather);
            // Definition_type also refers to itself, from RefDefType to RefDefType1. Renumbering a
            // type does not update other types that name it in RefDefType1, because only relations
            // cover this column.
            this.relationFK_Definition_type_Definition_type = new global::System.Data.DataRelation("FK_Definition type_Definition type", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefType1Column}, false);
            this.Relations.Add(this.relationFK_Definition_type_Definition_type);
            // POUs hang under Resources by navigation only. A POUs row keeps its RefResource after
            // its resource is deleted, in contrast to the nine Resources children that are
            // cascaded.
            this.relationResources_POUs_RefResource = new global::System.Data.DataRelation("Resources_POUs_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_POUs_RefResource);
            // ResIXDNet is cascaded from Resources but only navigable from Network, so after a
            // network is deleted its ResIXDNet rows remain until their resource goes.
            this.relationNetwork_ResIXDNet_RefNet = new global::System.Data.DataRelation("Network_ResIXDNet_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableResIXDNet.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResIXDNet_RefNet);
            // NetworkList's two relations let code move from a Target or a Network to the list
            // rows that name it, but nothing checks that a list row's RefTarget or RefNet exists.
            this.relationTarget_NetworkList_RefTarget = new global::System.Data.DataRelation("Target_NetworkList_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkList.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_NetworkList_RefTarget);
            this.relationNetwork_NetworkList_RefNet = new global::System.Data.DataRelation("Network_NetworkList_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableNetworkList.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_NetworkList_RefNet);
            // Target to the I/O device table is navigation only. Devices outlive their target, and
            // since the device table's own cascades start at the device, removing a target does
            // not reach I/O symbols or device instances through devices.
            this._relationTarget_I_ODevice_RefTarget = new global::System.Data.DataRelation("Target_I/ODevice_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefTargetColumn}, false);
            this.Relations.Add(this._relationTarget_I_ODevice_RefTarget);
            // OEM_parameter rows can be listed from their device but are neither checked against
            // it nor removed with it, while Instance_of_Oem_parameters does cascade from
            // OEM_parameter.
            this._relationI_ODevice_OEMParameter_RefDevice = new global::System.Data.DataRelation("I/ODevice_OEMParameter_RefDevice", new global::System.Data.DataColumn[] {
                        this._tableI_O_device.RefDeviceColumn}, new global::System.Data.DataColumn[] {
                        this.tableOEM_parameter.RefDeviceColumn}, false);
            this.Relations.Add(this._relationI_ODevice_OEMParameter_RefDevice);
            // ResPara's only link is this relation from Target, so its rows are never removed with
            // a target and never checked against one.
            this.relationTarget_ResPara_RefTarget = new global::System.Data.DataRelation("Target_ResPara_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableResPara.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_ResPara_RefTarget);
            // POUs to Functions_and_FB_Parameters is navigation only, so parameters survive their
            // POU. Their dimension rows still cascade from the parameter rows through the
            // constraint added earlier.
            this.relationPOUs_FunctionsAndFBParameters_RefPOUs = new global::System.Data.DataRelation("POUs_FunctionsAndFBParameters_RefPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunctions_and_FB_Parameters.RefPOUsColumn}, false);
            this.Relations.Add(this.relationPOUs_FunctionsAndFBParameters_RefPOUs);
            // Code_for_resource and Code_for_target are reachable from their resource or target
            // but are not removed with it and are not validated against it.
            this.relationResources_CodeForResource_RefResource = new global::System.Data.DataRelation("Resources_CodeForResource_RefResource", new global::System.Data.DataColumn[] {
                        this.tableResources.RefResourceColumn}, new global::System.Data.DataColumn[] {
                        this.tableCode_for_resource.RefResourceColumn}, false);
            this.Relations.Add(this.relationResources_CodeForResource_RefResource);
            this.relationTarget_CodeForTarget_RefTarget = new global::System.Data.DataRelation("Target_CodeForTarget_RefTarget", new global::System.Data.DataColumn[] {
                        this.tableTarget.RefTargetColumn}, new global::System.Data.DataColumn[] {
                        this.tableCode_for_target.RefTargetColumn}, false);
            this.Relations.Add(this.relationTarget_CodeForTarget_RefTarget);
            // Resource_links hangs off Network by navigation only, yet it is the constraint parent
            // of Exchange_data, so deleting a Resource_links row does remove its exchange rows.
            this.relationNetwork_ResourceLinks_RefNet = new global::System.Data.DataRelation("Network_ResourceLinks_RefNet", new global::System.Data.DataColumn[] {
                        this.tableNetwork.RefNetColumn}, new global::System.Data.DataColumn[] {
                        this.tableResource_links.RefNetColumn}, false);
            this.Relations.Add(this.relationNetwork_ResourceLinks_RefNet);
            // This relation matches by Name text rather than by a reference column. Renaming a
            // POUs row detaches the TargetStdPOUs rows that carried the old name, and no update
            // rule renames them.
            this.relationPOUs_TargetStdPOUs = new global::System.Data.DataRelation("POUs_TargetStdPOUs", new global::System.Data.DataColumn[] {
                        this.tablePOUs.NameColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetStdPOUs.NameColumn}, false);
            this.Relations.Add(this.relationPOUs_TargetStdPOUs);
            // The feature, language and standard-POU definitions each reach their support table by
            // navigation only. Deleting a definition row leaves support rows that still hold its
            // key.
            this.relationFK_TargetFeatureDefinition_TargetFeatureSupport = new global::System.Data.DataRelation("FK_TargetFeatureDefinition_TargetFeatureSupport", new global::System.Data.DataColumn[] {
                        this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn}, false);
            this.Relations.Add(this.relationFK_TargetFeatureDefinition_TargetFeatureSupport);
            this.relationFK_TargetLanguageDefinition_TargetLanguageSupport = new global::System.Data.DataRelation("FK_TargetLanguageDefinition_TargetLanguageSupport", new global::System.Data.DataColumn[] {
                        this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn}, false);
            this.Relations.Add(this.relationFK_TargetLanguageDefinition_TargetLanguageSupport);
            this.relationFK_TargetStdPOUs_TargetStdPOUSupport = new global::System.Data.DataRelation("FK_TargetStdPOUs_TargetStdPOUSupport", new global::System.Data.DataColumn[] {
                        this.tableTargetStdPOUs.RefTargetStdPOUColumn}, new global::System.Data.DataColumn[] {
                        this.tableTargetStdPOUSupport.RefTargetStdPOUColumn}, false);
            this.Relations.Add(this.relationFK_TargetStdPOUs_TargetStdPOUSupport);
            // Function_blocks refers to itself in the same way as Programs, from RefPOUs to
            // RefFather, with no check that the father exists.
            this.relationFunction_blocks_Function_blocks_RefFather = new global::System.Data.DataRelation("Function blocks_Function blocks_RefFather", new global::System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefPOUsColumn}, new global::System.Data.DataColumn[] {
                        this.tableFunction_blocks.RefFatherColumn}, false);
            this.Relations.Add(this.relationFunction_blocks_Function_blocks_RefFather);
            // Fields carries a second type column, RefDefType1, that is only navigable. Deleting
            // or renumbering a type updates Fields rows through RefDefType alone and leaves
            // RefDefType1 values as they were.
            this.relationDefinition_type_Fields_RefDefType1 = new global::System.Data.DataRelation("Definition type_Fields_RefDefType1", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableFields.RefDefType1Column}, false);
            this.Relations.Add(this.relationDefinition_type_Fields_RefDefType1);
            // User-defined system variables can be listed from their Definition_type but cascade
            // only from Target, so deleting a type leaves them holding its old key.
            this.relationFK_Definition_type_User_defined_system_variables = new global::System.Data.DataRelation("FK_Definition type_User defined system variables", new global::System.Data.DataColumn[] {
                        this.tableDefinition_type.RefDefTypeColumn}, new global::System.Data.DataColumn[] {
                        this.tableUser_defined_system_variables.RefDefTypeColumn}, false);
            this.Relations.Add(this.relationFK_Definition_type_User_defined_system_variables);
        }
    }
}
