// Rebuilt parts of the typed DataSet ProjectStructure. The .xsd that the TypedDataSetGenerator read is not in the tree,
// and the generated code came in pieces (ProjectStructure*.cs) that hold the set's fields, InitClass with its keys and
// relations, InitVars, ReadXmlSerializable and part of the Resource properties table. The rest is written here in the
// generator's usual form: each table the pieces name, with the columns of the same DataSet in the ObviFen model (its
// earlier schema version, 068), the columns that this version's pieces and the upgrade read besides, and for the tables
// this version adds, the columns their relations name (OEM channel parameters and imported binding parameters take
// the columns of their OEM parameter and exported binding counterparts). Lengths and defaults that only the schema
// knew are left at the DataColumn defaults.
#pragma warning disable 1591
namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    public partial class ProjectStructure {
        public DefinesDataTable Defines { get { return this.tableDefines; } }
        public HistoryDataTable History { get { return this.tableHistory; } }
        public Reserved_wordsDataTable Reserved_words { get { return this.tableReserved_words; } }
        public LibrariesDataTable Libraries { get { return this.tableLibraries; } }
        public Definition_typeDataTable Definition_type { get { return this.tableDefinition_type; } }
        public FieldsDataTable Fields { get { return this.tableFields; } }
        public NetworkListDataTable NetworkList { get { return this.tableNetworkList; } }
        public Net_ParametersDataTable Net_Parameters { get { return this.tableNet_Parameters; } }
        public OEM_parameterDataTable OEM_parameter { get { return this.tableOEM_parameter; } }
        public Array_type_dimensionDataTable Array_type_dimension { get { return this.tableArray_type_dimension; } }
        public ComplexInstanceListDataTable ComplexInstanceList { get { return this.tableComplexInstanceList; } }
        public BoardListDataTable BoardList { get { return this.tableBoardList; } }
        public ResParaDataTable ResPara { get { return this.tableResPara; } }
        public TargetPOUListDataTable TargetPOUList { get { return this.tableTargetPOUList; } }
        public ProgramsDataTable Programs { get { return this.tablePrograms; } }
        public FunctionsDataTable Functions { get { return this.tableFunctions; } }
        public Function_blocksDataTable Function_blocks { get { return this.tableFunction_blocks; } }
        public Functions_and_FB_ParametersDataTable Functions_and_FB_Parameters { get { return this.tableFunctions_and_FB_Parameters; } }
        public FFB_parameters_dimensionDataTable FFB_parameters_dimension { get { return this.tableFFB_parameters_dimension; } }
        public Binding_error_symbolsDataTable Binding_error_symbols { get { return this.tableBinding_error_symbols; } }
        public Resource_linksDataTable Resource_links { get { return this.tableResource_links; } }
        public ResIXDNetDataTable ResIXDNet { get { return this.tableResIXDNet; } }
        public Instance_of_Net_parametersDataTable Instance_of_Net_parameters { get { return this.tableInstance_of_Net_parameters; } }
        public Instance_of_ResParaDataTable Instance_of_ResPara { get { return this.tableInstance_of_ResPara; } }
        public Instance_of_VarNetParaDataTable Instance_of_VarNetPara { get { return this.tableInstance_of_VarNetPara; } }
        public ConnectionsDataTable Connections { get { return this.tableConnections; } }
        public Instance_of_ConnectParaDataTable Instance_of_ConnectPara { get { return this.tableInstance_of_ConnectPara; } }
        public Instance_of_ConnectPara_for_a_resourceDataTable Instance_of_ConnectPara_for_a_resource { get { return this.tableInstance_of_ConnectPara_for_a_resource; } }
        public Instance_of_deviceDataTable Instance_of_device { get { return this.tableInstance_of_device; } }
        public Instance_of_Oem_parametersDataTable Instance_of_Oem_parameters { get { return this.tableInstance_of_Oem_parameters; } }
        public Instance_of_Exported_VarNetParaDataTable Instance_of_Exported_VarNetPara { get { return this.tableInstance_of_Exported_VarNetPara; } }
        public Code_for_resourceDataTable Code_for_resource { get { return this.tableCode_for_resource; } }
        public Code_for_targetDataTable Code_for_target { get { return this.tableCode_for_target; } }
        public GroupDataTable Group { get { return this.tableGroup; } }
        public User_defined_system_variablesDataTable User_defined_system_variables { get { return this.tableUser_defined_system_variables; } }
        public InterruptDataTable Interrupt { get { return this.tableInterrupt; } }
        public Instance_of_InterruptDataTable Instance_of_Interrupt { get { return this.tableInstance_of_Interrupt; } }
        public Instance_of_user_defined_system_variablesDataTable Instance_of_user_defined_system_variables { get { return this.tableInstance_of_user_defined_system_variables; } }
        public TargetFeatureDefinitionDataTable TargetFeatureDefinition { get { return this.tableTargetFeatureDefinition; } }
        public TargetCustomFieldsDataTable TargetCustomFields { get { return this.tableTargetCustomFields; } }
        public TargetLanguageDefinitionDataTable TargetLanguageDefinition { get { return this.tableTargetLanguageDefinition; } }
        public TargetStdPOUsDataTable TargetStdPOUs { get { return this.tableTargetStdPOUs; } }
        public TargetFeatureSupportDataTable TargetFeatureSupport { get { return this.tableTargetFeatureSupport; } }
        public TargetLanguageSupportDataTable TargetLanguageSupport { get { return this.tableTargetLanguageSupport; } }
        public TargetStdPOUSupportDataTable TargetStdPOUSupport { get { return this.tableTargetStdPOUSupport; } }
        public TargetDataTypeSupportDataTable TargetDataTypeSupport { get { return this.tableTargetDataTypeSupport; } }
        public ResourcesDataTable Resources { get { return this.tableResources; } }
        public ConfigurationsDataTable Configurations { get { return this.tableConfigurations; } }
        public ProjectDataTable Project { get { return this.tableProject; } }
        public TargetDataTable Target { get { return this.tableTarget; } }
        public NetworkDataTable Network { get { return this.tableNetwork; } }
        public ConnectParaDataTable ConnectPara { get { return this.tableConnectPara; } }
        public _I_O_deviceDataTable _I_O_device { get { return this._tableI_O_device; } }
        public VarNetParaDataTable VarNetPara { get { return this.tableVarNetPara; } }
        public DPM_NetworkDataTable DPM_Network { get { return this.tableDPM_Network; } }
        public Exchange_dataDataTable Exchange_data { get { return this.tableExchange_data; } }
        public SymbolsDataTable Symbols { get { return this.tableSymbols; } }
        public ImportedBindingGroupsDataTable ImportedBindingGroups { get { return this.tableImportedBindingGroups; } }
        public ImportedBindingVarsDataTable ImportedBindingVars { get { return this.tableImportedBindingVars; } }
        public Resource_propertiesDataTable Resource_properties { get { return this.tableResource_properties; } }
        public POUsDataTable POUs { get { return this.tablePOUs; } }
        public Instance_of_Imported_VarNetParaDataTable Instance_of_Imported_VarNetPara { get { return this.tableInstance_of_Imported_VarNetPara; } }
        public ExportedBindingVarsDataTable ExportedBindingVars { get { return this.tableExportedBindingVars; } }
        public ExportedBindingGroupsDataTable ExportedBindingGroups { get { return this.tableExportedBindingGroups; } }
        public ResNetParaDataTable ResNetPara { get { return this.tableResNetPara; } }
        public _I_O_SymbolsDataTable _I_O_Symbols { get { return this._tableI_O_Symbols; } }
        public DimensionDataTable Dimension { get { return this.tableDimension; } }
        public Instance_of_ResNetParaDataTable Instance_of_ResNetPara { get { return this.tableInstance_of_ResNetPara; } }
        public Variable_GroupsDataTable Variable_Groups { get { return this.tableVariable_Groups; } }
        public OEM_channel_parameterDataTable OEM_channel_parameter { get { return this.tableOEM_channel_parameter; } }
        public Instance_of_Oem_channel_parametersDataTable Instance_of_Oem_channel_parameters { get { return this.tableInstance_of_Oem_channel_parameters; } }
        public C_POU_polymorphic_inputsDataTable C_POU_polymorphic_inputs { get { return this.tableC_POU_polymorphic_inputs; } }
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) { if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) { this.InitVars(); } }
        [global::System.Serializable()]
        public partial class DefinesDataTable : global::System.Data.TypedTableBase<DefinesRow> {
            private global::System.Data.DataColumn columnRefDefine;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnDefine;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefTypeAccess;
            public DefinesDataTable() { this.TableName = "Defines"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DefinesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDefineColumn { get { return this.columnRefDefine; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn DefineColumn { get { return this.columnDefine; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefTypeAccessColumn { get { return this.columnRefTypeAccess; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public DefinesRow this[int index] { get { return ((DefinesRow)(this.Rows[index])); } }
            public void AddDefinesRow(DefinesRow row) { this.Rows.Add(row); }
            public DefinesRow NewDefinesRow() { return ((DefinesRow)(this.NewRow())); }
            public void RemoveDefinesRow(DefinesRow row) { this.Rows.Remove(row); }
            public DefinesRow FindByRefDefine(int RefDefine) { return ((DefinesRow)(this.Rows.Find(new object[] { RefDefine }))); }
            public override global::System.Data.DataTable Clone() { DefinesDataTable cln = ((DefinesDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new DefinesDataTable(); }
            internal void InitVars() {
                this.columnRefDefine = base.Columns["RefDefine"];
                this.columnName = base.Columns["Name"];
                this.columnDefine = base.Columns["Define"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefTypeAccess = base.Columns["RefTypeAccess"];
            }
            private void InitClass() {
                this.columnRefDefine = new global::System.Data.DataColumn("RefDefine", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefine);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnDefine = new global::System.Data.DataColumn("Define", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefine);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefTypeAccess = new global::System.Data.DataColumn("RefTypeAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTypeAccess);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefDefine }, true));
                this.columnRefDefine.AutoIncrement = true;
                this.columnRefDefine.AutoIncrementSeed = -1;
                this.columnRefDefine.AutoIncrementStep = -1;
                this.columnRefDefine.AllowDBNull = false;
                this.columnRefDefine.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new DefinesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DefinesRow); }
        }
        public partial class DefinesRow : global::System.Data.DataRow {
            private DefinesDataTable tableDefines;
            internal DefinesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDefines = ((DefinesDataTable)(this.Table)); }
            public int RefDefine { get { return ((int)(this[this.tableDefines.RefDefineColumn])); } set { this[this.tableDefines.RefDefineColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableDefines.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Defines\' is DBNull.", e); } } set { this[this.tableDefines.NameColumn] = value; } }
            public string Define { get { try { return ((string)(this[this.tableDefines.DefineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Define\' in table \'Defines\' is DBNull.", e); } } set { this[this.tableDefines.DefineColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableDefines.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Defines\' is DBNull.", e); } } set { this[this.tableDefines.SingleTextLineColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableDefines.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Defines\' is DBNull.", e); } } set { this[this.tableDefines.OrderColumn] = value; } }
            public int RefTypeAccess { get { try { return ((int)(this[this.tableDefines.RefTypeAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTypeAccess\' in table \'Defines\' is DBNull.", e); } } set { this[this.tableDefines.RefTypeAccessColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableDefines.NameColumn); }
            public bool IsDefineNull() { return this.IsNull(this.tableDefines.DefineColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableDefines.SingleTextLineColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableDefines.OrderColumn); }
            public bool IsRefTypeAccessNull() { return this.IsNull(this.tableDefines.RefTypeAccessColumn); }
        }
        [global::System.Serializable()]
        public partial class HistoryDataTable : global::System.Data.TypedTableBase<HistoryRow> {
            public HistoryDataTable() { this.TableName = "History"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal HistoryDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public HistoryRow this[int index] { get { return ((HistoryRow)(this.Rows[index])); } }
            public void AddHistoryRow(HistoryRow row) { this.Rows.Add(row); }
            public HistoryRow NewHistoryRow() { return ((HistoryRow)(this.NewRow())); }
            public void RemoveHistoryRow(HistoryRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { HistoryDataTable cln = ((HistoryDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new HistoryDataTable(); }
            internal void InitVars() {
            }
            private void InitClass() {
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new HistoryRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(HistoryRow); }
        }
        public partial class HistoryRow : global::System.Data.DataRow {
            private HistoryDataTable tableHistory;
            internal HistoryRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableHistory = ((HistoryDataTable)(this.Table)); }
        }
        [global::System.Serializable()]
        public partial class Reserved_wordsDataTable : global::System.Data.TypedTableBase<Reserved_wordsRow> {
            private global::System.Data.DataColumn columnRefReservedwords;
            private global::System.Data.DataColumn columnName;
            public Reserved_wordsDataTable() { this.TableName = "Reserved words"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Reserved_wordsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefReservedwordsColumn { get { return this.columnRefReservedwords; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Reserved_wordsRow this[int index] { get { return ((Reserved_wordsRow)(this.Rows[index])); } }
            public void AddReserved_wordsRow(Reserved_wordsRow row) { this.Rows.Add(row); }
            public Reserved_wordsRow NewReserved_wordsRow() { return ((Reserved_wordsRow)(this.NewRow())); }
            public void RemoveReserved_wordsRow(Reserved_wordsRow row) { this.Rows.Remove(row); }
            public Reserved_wordsRow FindByRefReservedwords(int RefReservedwords) { return ((Reserved_wordsRow)(this.Rows.Find(new object[] { RefReservedwords }))); }
            public override global::System.Data.DataTable Clone() { Reserved_wordsDataTable cln = ((Reserved_wordsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Reserved_wordsDataTable(); }
            internal void InitVars() {
                this.columnRefReservedwords = base.Columns["RefReservedwords"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                this.columnRefReservedwords = new global::System.Data.DataColumn("RefReservedwords", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefReservedwords);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefReservedwords }, true));
                this.columnRefReservedwords.AutoIncrement = true;
                this.columnRefReservedwords.AutoIncrementSeed = -1;
                this.columnRefReservedwords.AutoIncrementStep = -1;
                this.columnRefReservedwords.AllowDBNull = false;
                this.columnRefReservedwords.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Reserved_wordsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Reserved_wordsRow); }
        }
        public partial class Reserved_wordsRow : global::System.Data.DataRow {
            private Reserved_wordsDataTable tableReserved_words;
            internal Reserved_wordsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableReserved_words = ((Reserved_wordsDataTable)(this.Table)); }
            public int RefReservedwords { get { return ((int)(this[this.tableReserved_words.RefReservedwordsColumn])); } set { this[this.tableReserved_words.RefReservedwordsColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableReserved_words.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Reserved words\' is DBNull.", e); } } set { this[this.tableReserved_words.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableReserved_words.NameColumn); }
        }
        [global::System.Serializable()]
        public partial class LibrariesDataTable : global::System.Data.TypedTableBase<LibrariesRow> {
            private global::System.Data.DataColumn columnRefLibrary;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnFullPath;
            public LibrariesDataTable() { this.TableName = "Libraries"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal LibrariesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn FullPathColumn { get { return this.columnFullPath; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public LibrariesRow this[int index] { get { return ((LibrariesRow)(this.Rows[index])); } }
            public void AddLibrariesRow(LibrariesRow row) { this.Rows.Add(row); }
            public LibrariesRow NewLibrariesRow() { return ((LibrariesRow)(this.NewRow())); }
            public void RemoveLibrariesRow(LibrariesRow row) { this.Rows.Remove(row); }
            public LibrariesRow FindByRefLibrary(int RefLibrary) { return ((LibrariesRow)(this.Rows.Find(new object[] { RefLibrary }))); }
            public override global::System.Data.DataTable Clone() { LibrariesDataTable cln = ((LibrariesDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new LibrariesDataTable(); }
            internal void InitVars() {
                this.columnRefLibrary = base.Columns["RefLibrary"];
                this.columnName = base.Columns["Name"];
                this.columnFullPath = base.Columns["FullPath"];
            }
            private void InitClass() {
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnFullPath = new global::System.Data.DataColumn("FullPath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFullPath);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefLibrary }, true));
                this.columnRefLibrary.AutoIncrement = true;
                this.columnRefLibrary.AutoIncrementSeed = -1;
                this.columnRefLibrary.AutoIncrementStep = -1;
                this.columnRefLibrary.AllowDBNull = false;
                this.columnRefLibrary.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new LibrariesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(LibrariesRow); }
        }
        public partial class LibrariesRow : global::System.Data.DataRow {
            private LibrariesDataTable tableLibraries;
            internal LibrariesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableLibraries = ((LibrariesDataTable)(this.Table)); }
            public int RefLibrary { get { return ((int)(this[this.tableLibraries.RefLibraryColumn])); } set { this[this.tableLibraries.RefLibraryColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableLibraries.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Libraries\' is DBNull.", e); } } set { this[this.tableLibraries.NameColumn] = value; } }
            public string FullPath { get { try { return ((string)(this[this.tableLibraries.FullPathColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FullPath\' in table \'Libraries\' is DBNull.", e); } } set { this[this.tableLibraries.FullPathColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableLibraries.NameColumn); }
            public bool IsFullPathNull() { return this.IsNull(this.tableLibraries.FullPathColumn); }
        }
        [global::System.Serializable()]
        public partial class Definition_typeDataTable : global::System.Data.TypedTableBase<Definition_typeRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDataType;
            private global::System.Data.DataColumn columnRefDefType1;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefTypeAccess;
            private global::System.Data.DataColumn columnRefLibrary;
            private global::System.Data.DataColumn columnzOrderOfFieldToDisplay;
            private global::System.Data.DataColumn columnCRC;
            private global::System.Data.DataColumn columnStrCRC;
            public Definition_typeDataTable() { this.TableName = "Definition type"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Definition_typeDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDataTypeColumn { get { return this.columnRefDataType; } }
            public global::System.Data.DataColumn RefDefType1Column { get { return this.columnRefDefType1; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefTypeAccessColumn { get { return this.columnRefTypeAccess; } }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            public global::System.Data.DataColumn zOrderOfFieldToDisplayColumn { get { return this.columnzOrderOfFieldToDisplay; } }
            public global::System.Data.DataColumn CRCColumn { get { return this.columnCRC; } }
            public global::System.Data.DataColumn StrCRCColumn { get { return this.columnStrCRC; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Definition_typeRow this[int index] { get { return ((Definition_typeRow)(this.Rows[index])); } }
            public void AddDefinition_typeRow(Definition_typeRow row) { this.Rows.Add(row); }
            public Definition_typeRow NewDefinition_typeRow() { return ((Definition_typeRow)(this.NewRow())); }
            public void RemoveDefinition_typeRow(Definition_typeRow row) { this.Rows.Remove(row); }
            public Definition_typeRow FindByRefDefType(int RefDefType) { return ((Definition_typeRow)(this.Rows.Find(new object[] { RefDefType }))); }
            public override global::System.Data.DataTable Clone() { Definition_typeDataTable cln = ((Definition_typeDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Definition_typeDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnName = base.Columns["Name"];
                this.columnRefDataType = base.Columns["RefDataType"];
                this.columnRefDefType1 = base.Columns["RefDefType1"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefTypeAccess = base.Columns["RefTypeAccess"];
                this.columnRefLibrary = base.Columns["RefLibrary"];
                this.columnzOrderOfFieldToDisplay = base.Columns["zOrderOfFieldToDisplay"];
                this.columnCRC = base.Columns["CRC"];
                this.columnStrCRC = base.Columns["StrCRC"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefDataType = new global::System.Data.DataColumn("RefDataType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDataType);
                this.columnRefDefType1 = new global::System.Data.DataColumn("RefDefType1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType1);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefTypeAccess = new global::System.Data.DataColumn("RefTypeAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTypeAccess);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.columnzOrderOfFieldToDisplay = new global::System.Data.DataColumn("zOrderOfFieldToDisplay", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnzOrderOfFieldToDisplay);
                this.columnCRC = new global::System.Data.DataColumn("CRC", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRC);
                this.columnStrCRC = new global::System.Data.DataColumn("StrCRC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrCRC);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefDefType }, true));
                this.columnRefDefType.AutoIncrement = true;
                this.columnRefDefType.AutoIncrementSeed = -1;
                this.columnRefDefType.AutoIncrementStep = -1;
                this.columnRefDefType.AllowDBNull = false;
                this.columnRefDefType.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Definition_typeRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Definition_typeRow); }
        }
        public partial class Definition_typeRow : global::System.Data.DataRow {
            private Definition_typeDataTable tableDefinition_type;
            internal Definition_typeRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDefinition_type = ((Definition_typeDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableDefinition_type.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.s_GUIDColumn] = value; } }
            public int RefDefType { get { return ((int)(this[this.tableDefinition_type.RefDefTypeColumn])); } set { this[this.tableDefinition_type.RefDefTypeColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableDefinition_type.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.NameColumn] = value; } }
            public int RefDataType { get { try { return ((int)(this[this.tableDefinition_type.RefDataTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDataType\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.RefDataTypeColumn] = value; } }
            public int RefDefType1 { get { try { return ((int)(this[this.tableDefinition_type.RefDefType1Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType1\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.RefDefType1Column] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableDefinition_type.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.SingleTextLineColumn] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableDefinition_type.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.StringSizeColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableDefinition_type.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.OrderColumn] = value; } }
            public int RefTypeAccess { get { try { return ((int)(this[this.tableDefinition_type.RefTypeAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTypeAccess\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.RefTypeAccessColumn] = value; } }
            public int RefLibrary { get { try { return ((int)(this[this.tableDefinition_type.RefLibraryColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.RefLibraryColumn] = value; } }
            public int zOrderOfFieldToDisplay { get { try { return ((int)(this[this.tableDefinition_type.zOrderOfFieldToDisplayColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'zOrderOfFieldToDisplay\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.zOrderOfFieldToDisplayColumn] = value; } }
            public int CRC { get { try { return ((int)(this[this.tableDefinition_type.CRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CRC\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.CRCColumn] = value; } }
            public string StrCRC { get { try { return ((string)(this[this.tableDefinition_type.StrCRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StrCRC\' in table \'Definition type\' is DBNull.", e); } } set { this[this.tableDefinition_type.StrCRCColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableDefinition_type.s_GUIDColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableDefinition_type.NameColumn); }
            public bool IsRefDataTypeNull() { return this.IsNull(this.tableDefinition_type.RefDataTypeColumn); }
            public bool IsRefDefType1Null() { return this.IsNull(this.tableDefinition_type.RefDefType1Column); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableDefinition_type.SingleTextLineColumn); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableDefinition_type.StringSizeColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableDefinition_type.OrderColumn); }
            public bool IsRefTypeAccessNull() { return this.IsNull(this.tableDefinition_type.RefTypeAccessColumn); }
            public bool IsRefLibraryNull() { return this.IsNull(this.tableDefinition_type.RefLibraryColumn); }
            public bool IszOrderOfFieldToDisplayNull() { return this.IsNull(this.tableDefinition_type.zOrderOfFieldToDisplayColumn); }
            public bool IsCRCNull() { return this.IsNull(this.tableDefinition_type.CRCColumn); }
            public bool IsStrCRCNull() { return this.IsNull(this.tableDefinition_type.StrCRCColumn); }
            public Definition_typeRow Definition_typeRowParent { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_Definition type"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_Definition type"]); } }
            public FieldsRow[] GetFieldsRowsByDefinition_type_Fields_RefDefType() { if ((this.Table.ChildRelations["Definition type_Fields_RefDefType"] == null)) { return new FieldsRow[0]; } return ((FieldsRow[])(base.GetChildRows(this.Table.ChildRelations["Definition type_Fields_RefDefType"]))); }
            public Array_type_dimensionRow[] GetArray_type_dimensionRows() { if ((this.Table.ChildRelations["DefinitionType_ArrayTypeDimension_RefDefType"] == null)) { return new Array_type_dimensionRow[0]; } return ((Array_type_dimensionRow[])(base.GetChildRows(this.Table.ChildRelations["DefinitionType_ArrayTypeDimension_RefDefType"]))); }
            public InterruptRow[] GetInterruptRows() { if ((this.Table.ChildRelations["FK_Definition type_Interrupt"] == null)) { return new InterruptRow[0]; } return ((InterruptRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Definition type_Interrupt"]))); }
            public TargetDataTypeSupportRow[] GetTargetDataTypeSupportRows() { if ((this.Table.ChildRelations["FK_Defines_TargetDataTypeSupport"] == null)) { return new TargetDataTypeSupportRow[0]; } return ((TargetDataTypeSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Defines_TargetDataTypeSupport"]))); }
            public Definition_typeRow[] GetDefinition_typeRows() { if ((this.Table.ChildRelations["FK_Definition type_Definition type"] == null)) { return new Definition_typeRow[0]; } return ((Definition_typeRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Definition type_Definition type"]))); }
            public FieldsRow[] GetFieldsRowsByDefinition_type_Fields_RefDefType1() { if ((this.Table.ChildRelations["Definition type_Fields_RefDefType1"] == null)) { return new FieldsRow[0]; } return ((FieldsRow[])(base.GetChildRows(this.Table.ChildRelations["Definition type_Fields_RefDefType1"]))); }
            public User_defined_system_variablesRow[] GetUser_defined_system_variablesRows() { if ((this.Table.ChildRelations["FK_Definition type_User defined system variables"] == null)) { return new User_defined_system_variablesRow[0]; } return ((User_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Definition type_User defined system variables"]))); }
        }
        [global::System.Serializable()]
        public partial class FieldsDataTable : global::System.Data.TypedTableBase<FieldsRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefField;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDefType1;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefLibrary;
            public FieldsDataTable() { this.TableName = "Fields"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FieldsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefFieldColumn { get { return this.columnRefField; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDefType1Column { get { return this.columnRefDefType1; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FieldsRow this[int index] { get { return ((FieldsRow)(this.Rows[index])); } }
            public void AddFieldsRow(FieldsRow row) { this.Rows.Add(row); }
            public FieldsRow NewFieldsRow() { return ((FieldsRow)(this.NewRow())); }
            public void RemoveFieldsRow(FieldsRow row) { this.Rows.Remove(row); }
            public FieldsRow FindByRefField(int RefField) { return ((FieldsRow)(this.Rows.Find(new object[] { RefField }))); }
            public override global::System.Data.DataTable Clone() { FieldsDataTable cln = ((FieldsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new FieldsDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefField = base.Columns["RefField"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnName = base.Columns["Name"];
                this.columnRefDefType1 = base.Columns["RefDefType1"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefLibrary = base.Columns["RefLibrary"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefField = new global::System.Data.DataColumn("RefField", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefField);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefDefType1 = new global::System.Data.DataColumn("RefDefType1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType1);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefField }, true));
                this.columnRefField.AutoIncrement = true;
                this.columnRefField.AutoIncrementSeed = -1;
                this.columnRefField.AutoIncrementStep = -1;
                this.columnRefField.AllowDBNull = false;
                this.columnRefField.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FieldsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(FieldsRow); }
        }
        public partial class FieldsRow : global::System.Data.DataRow {
            private FieldsDataTable tableFields;
            internal FieldsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFields = ((FieldsDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableFields.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.s_GUIDColumn] = value; } }
            public int RefField { get { return ((int)(this[this.tableFields.RefFieldColumn])); } set { this[this.tableFields.RefFieldColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableFields.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.RefDefTypeColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableFields.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.NameColumn] = value; } }
            public int RefDefType1 { get { try { return ((int)(this[this.tableFields.RefDefType1Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType1\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.RefDefType1Column] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableFields.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.StringSizeColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableFields.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.SingleTextLineColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableFields.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.OrderColumn] = value; } }
            public int RefLibrary { get { try { return ((int)(this[this.tableFields.RefLibraryColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Fields\' is DBNull.", e); } } set { this[this.tableFields.RefLibraryColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableFields.s_GUIDColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableFields.RefDefTypeColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableFields.NameColumn); }
            public bool IsRefDefType1Null() { return this.IsNull(this.tableFields.RefDefType1Column); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableFields.StringSizeColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableFields.SingleTextLineColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableFields.OrderColumn); }
            public bool IsRefLibraryNull() { return this.IsNull(this.tableFields.RefLibraryColumn); }
            public Definition_typeRow Definition_typeRowByDefinition_type_Fields_RefDefType { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["Definition type_Fields_RefDefType"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Definition type_Fields_RefDefType"]); } }
            public Definition_typeRow Definition_typeRowByDefinition_type_Fields_RefDefType1 { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["Definition type_Fields_RefDefType1"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Definition type_Fields_RefDefType1"]); } }
        }
        [global::System.Serializable()]
        public partial class NetworkListDataTable : global::System.Data.TypedTableBase<NetworkListRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefNet;
            public NetworkListDataTable() { this.TableName = "NetworkList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal NetworkListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public NetworkListRow this[int index] { get { return ((NetworkListRow)(this.Rows[index])); } }
            public void AddNetworkListRow(NetworkListRow row) { this.Rows.Add(row); }
            public NetworkListRow NewNetworkListRow() { return ((NetworkListRow)(this.NewRow())); }
            public void RemoveNetworkListRow(NetworkListRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { NetworkListDataTable cln = ((NetworkListDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new NetworkListDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefNet = base.Columns["RefNet"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new NetworkListRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(NetworkListRow); }
        }
        public partial class NetworkListRow : global::System.Data.DataRow {
            private NetworkListDataTable tableNetworkList;
            internal NetworkListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNetworkList = ((NetworkListDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableNetworkList.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'NetworkList\' is DBNull.", e); } } set { this[this.tableNetworkList.RefTargetColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableNetworkList.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'NetworkList\' is DBNull.", e); } } set { this[this.tableNetworkList.RefNetColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableNetworkList.RefTargetColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableNetworkList.RefNetColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_NetworkList_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_NetworkList_RefTarget"]); } }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_NetworkList_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_NetworkList_RefNet"]); } }
        }
        [global::System.Serializable()]
        public partial class Net_ParametersDataTable : global::System.Data.TypedTableBase<Net_ParametersRow> {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefNetParameters;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            public Net_ParametersDataTable() { this.TableName = "Net Parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Net_ParametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefNetParametersColumn { get { return this.columnRefNetParameters; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Net_ParametersRow this[int index] { get { return ((Net_ParametersRow)(this.Rows[index])); } }
            public void AddNet_ParametersRow(Net_ParametersRow row) { this.Rows.Add(row); }
            public Net_ParametersRow NewNet_ParametersRow() { return ((Net_ParametersRow)(this.NewRow())); }
            public void RemoveNet_ParametersRow(Net_ParametersRow row) { this.Rows.Remove(row); }
            public Net_ParametersRow FindByRefNetParameters(int RefNetParameters) { return ((Net_ParametersRow)(this.Rows.Find(new object[] { RefNetParameters }))); }
            public override global::System.Data.DataTable Clone() { Net_ParametersDataTable cln = ((Net_ParametersDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Net_ParametersDataTable(); }
            internal void InitVars() {
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefNetParameters = base.Columns["RefNetParameters"];
                this.columnName = base.Columns["Name"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnLocalNet = base.Columns["LocalNet"];
                this.columnDistributedNet = base.Columns["DistributedNet"];
            }
            private void InitClass() {
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefNetParameters = new global::System.Data.DataColumn("RefNetParameters", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNetParameters);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnLocalNet = new global::System.Data.DataColumn("LocalNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocalNet);
                this.columnDistributedNet = new global::System.Data.DataColumn("DistributedNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDistributedNet);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefNetParameters }, true));
                this.columnRefNetParameters.AutoIncrement = true;
                this.columnRefNetParameters.AutoIncrementSeed = -1;
                this.columnRefNetParameters.AutoIncrementStep = -1;
                this.columnRefNetParameters.AllowDBNull = false;
                this.columnRefNetParameters.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Net_ParametersRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Net_ParametersRow); }
        }
        public partial class Net_ParametersRow : global::System.Data.DataRow {
            private Net_ParametersDataTable tableNet_Parameters;
            internal Net_ParametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNet_Parameters = ((Net_ParametersDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableNet_Parameters.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefNetColumn] = value; } }
            public int RefNetParameters { get { return ((int)(this[this.tableNet_Parameters.RefNetParametersColumn])); } set { this[this.tableNet_Parameters.RefNetParametersColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableNet_Parameters.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.NameColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableNet_Parameters.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableNet_Parameters.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableNet_Parameters.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableNet_Parameters.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.SingleTextLineColumn] = value; } }
            public bool LocalNet { get { try { return ((bool)(this[this.tableNet_Parameters.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.LocalNetColumn] = value; } }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableNet_Parameters.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.DistributedNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableNet_Parameters.RefNetColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableNet_Parameters.NameColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableNet_Parameters.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableNet_Parameters.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableNet_Parameters.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableNet_Parameters.SingleTextLineColumn); }
            public bool IsLocalNetNull() { return this.IsNull(this.tableNet_Parameters.LocalNetColumn); }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableNet_Parameters.DistributedNetColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_NetParameters_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_NetParameters_RefNet"]); } }
            public Instance_of_Net_parametersRow[] GetInstance_of_Net_parametersRows() { if ((this.Table.ChildRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"] == null)) { return new Instance_of_Net_parametersRow[0]; } return ((Instance_of_Net_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"]))); }
        }
        [global::System.Serializable()]
        public partial class OEM_parameterDataTable : global::System.Data.TypedTableBase<OEM_parameterRow> {
            private global::System.Data.DataColumn columnRefOemParameter;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            public OEM_parameterDataTable() { this.TableName = "OEM parameter"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal OEM_parameterDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefOemParameterColumn { get { return this.columnRefOemParameter; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public OEM_parameterRow this[int index] { get { return ((OEM_parameterRow)(this.Rows[index])); } }
            public void AddOEM_parameterRow(OEM_parameterRow row) { this.Rows.Add(row); }
            public OEM_parameterRow NewOEM_parameterRow() { return ((OEM_parameterRow)(this.NewRow())); }
            public void RemoveOEM_parameterRow(OEM_parameterRow row) { this.Rows.Remove(row); }
            public OEM_parameterRow FindByRefOemParameter(int RefOemParameter) { return ((OEM_parameterRow)(this.Rows.Find(new object[] { RefOemParameter }))); }
            public override global::System.Data.DataTable Clone() { OEM_parameterDataTable cln = ((OEM_parameterDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new OEM_parameterDataTable(); }
            internal void InitVars() {
                this.columnRefOemParameter = base.Columns["RefOemParameter"];
                this.columnName = base.Columns["Name"];
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
            }
            private void InitClass() {
                this.columnRefOemParameter = new global::System.Data.DataColumn("RefOemParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefOemParameter);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefOemParameter }, true));
                this.columnRefOemParameter.AutoIncrement = true;
                this.columnRefOemParameter.AutoIncrementSeed = -1;
                this.columnRefOemParameter.AutoIncrementStep = -1;
                this.columnRefOemParameter.AllowDBNull = false;
                this.columnRefOemParameter.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new OEM_parameterRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(OEM_parameterRow); }
        }
        public partial class OEM_parameterRow : global::System.Data.DataRow {
            private OEM_parameterDataTable tableOEM_parameter;
            internal OEM_parameterRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableOEM_parameter = ((OEM_parameterDataTable)(this.Table)); }
            public int RefOemParameter { get { return ((int)(this[this.tableOEM_parameter.RefOemParameterColumn])); } set { this[this.tableOEM_parameter.RefOemParameterColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableOEM_parameter.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.NameColumn] = value; } }
            public int RefDevice { get { try { return ((int)(this[this.tableOEM_parameter.RefDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.RefDeviceColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableOEM_parameter.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.NumberColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableOEM_parameter.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableOEM_parameter.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableOEM_parameter.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableOEM_parameter.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'OEM parameter\' is DBNull.", e); } } set { this[this.tableOEM_parameter.SingleTextLineColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableOEM_parameter.NameColumn); }
            public bool IsRefDeviceNull() { return this.IsNull(this.tableOEM_parameter.RefDeviceColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableOEM_parameter.NumberColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableOEM_parameter.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableOEM_parameter.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableOEM_parameter.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableOEM_parameter.SingleTextLineColumn); }
            public _I_O_deviceRow _I_O_deviceRow { get { return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_OEMParameter_RefDevice"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_OEMParameter_RefDevice"]); } }
            public Instance_of_Oem_parametersRow[] GetInstance_of_Oem_parametersRows() { if ((this.Table.ChildRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"] == null)) { return new Instance_of_Oem_parametersRow[0]; } return ((Instance_of_Oem_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"]))); }
        }
        [global::System.Serializable()]
        public partial class Array_type_dimensionDataTable : global::System.Data.TypedTableBase<Array_type_dimensionRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefField;
            private global::System.Data.DataColumn columnStart;
            private global::System.Data.DataColumn columnEnd;
            private global::System.Data.DataColumn columnOrder;
            public Array_type_dimensionDataTable() { this.TableName = "Array type dimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Array_type_dimensionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefFieldColumn { get { return this.columnRefField; } }
            public global::System.Data.DataColumn StartColumn { get { return this.columnStart; } }
            public global::System.Data.DataColumn EndColumn { get { return this.columnEnd; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Array_type_dimensionRow this[int index] { get { return ((Array_type_dimensionRow)(this.Rows[index])); } }
            public void AddArray_type_dimensionRow(Array_type_dimensionRow row) { this.Rows.Add(row); }
            public Array_type_dimensionRow NewArray_type_dimensionRow() { return ((Array_type_dimensionRow)(this.NewRow())); }
            public void RemoveArray_type_dimensionRow(Array_type_dimensionRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Array_type_dimensionDataTable cln = ((Array_type_dimensionDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Array_type_dimensionDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnRefField = base.Columns["RefField"];
                this.columnStart = base.Columns["Start"];
                this.columnEnd = base.Columns["End"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefField = new global::System.Data.DataColumn("RefField", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefField);
                this.columnStart = new global::System.Data.DataColumn("Start", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStart);
                this.columnEnd = new global::System.Data.DataColumn("End", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnd);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Array_type_dimensionRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Array_type_dimensionRow); }
        }
        public partial class Array_type_dimensionRow : global::System.Data.DataRow {
            private Array_type_dimensionDataTable tableArray_type_dimension;
            internal Array_type_dimensionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableArray_type_dimension = ((Array_type_dimensionDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableArray_type_dimension.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.s_GUIDColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableArray_type_dimension.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.RefDefTypeColumn] = value; } }
            public int RefField { get { try { return ((int)(this[this.tableArray_type_dimension.RefFieldColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefField\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.RefFieldColumn] = value; } }
            public int Start { get { try { return ((int)(this[this.tableArray_type_dimension.StartColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.StartColumn] = value; } }
            public int End { get { try { return ((int)(this[this.tableArray_type_dimension.EndColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.EndColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableArray_type_dimension.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Array type dimension\' is DBNull.", e); } } set { this[this.tableArray_type_dimension.OrderColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableArray_type_dimension.s_GUIDColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableArray_type_dimension.RefDefTypeColumn); }
            public bool IsRefFieldNull() { return this.IsNull(this.tableArray_type_dimension.RefFieldColumn); }
            public bool IsStartNull() { return this.IsNull(this.tableArray_type_dimension.StartColumn); }
            public bool IsEndNull() { return this.IsNull(this.tableArray_type_dimension.EndColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableArray_type_dimension.OrderColumn); }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["DefinitionType_ArrayTypeDimension_RefDefType"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["DefinitionType_ArrayTypeDimension_RefDefType"]); } }
        }
        [global::System.Serializable()]
        public partial class ComplexInstanceListDataTable : global::System.Data.TypedTableBase<ComplexInstanceListRow> {
            private global::System.Data.DataColumn columnRefCpxInstance;
            private global::System.Data.DataColumn columnRefSpleInstance;
            private global::System.Data.DataColumn columnOrder;
            public ComplexInstanceListDataTable() { this.TableName = "ComplexInstanceList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ComplexInstanceListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefCpxInstanceColumn { get { return this.columnRefCpxInstance; } }
            public global::System.Data.DataColumn RefSpleInstanceColumn { get { return this.columnRefSpleInstance; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ComplexInstanceListRow this[int index] { get { return ((ComplexInstanceListRow)(this.Rows[index])); } }
            public void AddComplexInstanceListRow(ComplexInstanceListRow row) { this.Rows.Add(row); }
            public ComplexInstanceListRow NewComplexInstanceListRow() { return ((ComplexInstanceListRow)(this.NewRow())); }
            public void RemoveComplexInstanceListRow(ComplexInstanceListRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { ComplexInstanceListDataTable cln = ((ComplexInstanceListDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ComplexInstanceListDataTable(); }
            internal void InitVars() {
                this.columnRefCpxInstance = base.Columns["RefCpxInstance"];
                this.columnRefSpleInstance = base.Columns["RefSpleInstance"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columnRefCpxInstance = new global::System.Data.DataColumn("RefCpxInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefCpxInstance);
                this.columnRefSpleInstance = new global::System.Data.DataColumn("RefSpleInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSpleInstance);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ComplexInstanceListRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ComplexInstanceListRow); }
        }
        public partial class ComplexInstanceListRow : global::System.Data.DataRow {
            private ComplexInstanceListDataTable tableComplexInstanceList;
            internal ComplexInstanceListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableComplexInstanceList = ((ComplexInstanceListDataTable)(this.Table)); }
            public int RefCpxInstance { get { try { return ((int)(this[this.tableComplexInstanceList.RefCpxInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefCpxInstance\' in table \'ComplexInstanceList\' is DBNull.", e); } } set { this[this.tableComplexInstanceList.RefCpxInstanceColumn] = value; } }
            public int RefSpleInstance { get { try { return ((int)(this[this.tableComplexInstanceList.RefSpleInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSpleInstance\' in table \'ComplexInstanceList\' is DBNull.", e); } } set { this[this.tableComplexInstanceList.RefSpleInstanceColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableComplexInstanceList.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'ComplexInstanceList\' is DBNull.", e); } } set { this[this.tableComplexInstanceList.OrderColumn] = value; } }
            public bool IsRefCpxInstanceNull() { return this.IsNull(this.tableComplexInstanceList.RefCpxInstanceColumn); }
            public bool IsRefSpleInstanceNull() { return this.IsNull(this.tableComplexInstanceList.RefSpleInstanceColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableComplexInstanceList.OrderColumn); }
            public Instance_of_deviceRow Instance_of_deviceRow { get { return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["Instance of device_ComplexInstanceList"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Instance of device_ComplexInstanceList"]); } }
        }
        [global::System.Serializable()]
        public partial class BoardListDataTable : global::System.Data.TypedTableBase<BoardListRow> {
            private global::System.Data.DataColumn columnRefCpxDevice;
            private global::System.Data.DataColumn columnRefSpeDevice;
            private global::System.Data.DataColumn columnOrder;
            public BoardListDataTable() { this.TableName = "BoardList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal BoardListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefCpxDeviceColumn { get { return this.columnRefCpxDevice; } }
            public global::System.Data.DataColumn RefSpeDeviceColumn { get { return this.columnRefSpeDevice; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public BoardListRow this[int index] { get { return ((BoardListRow)(this.Rows[index])); } }
            public void AddBoardListRow(BoardListRow row) { this.Rows.Add(row); }
            public BoardListRow NewBoardListRow() { return ((BoardListRow)(this.NewRow())); }
            public void RemoveBoardListRow(BoardListRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { BoardListDataTable cln = ((BoardListDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new BoardListDataTable(); }
            internal void InitVars() {
                this.columnRefCpxDevice = base.Columns["RefCpxDevice"];
                this.columnRefSpeDevice = base.Columns["RefSpeDevice"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columnRefCpxDevice = new global::System.Data.DataColumn("RefCpxDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefCpxDevice);
                this.columnRefSpeDevice = new global::System.Data.DataColumn("RefSpeDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSpeDevice);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new BoardListRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(BoardListRow); }
        }
        public partial class BoardListRow : global::System.Data.DataRow {
            private BoardListDataTable tableBoardList;
            internal BoardListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableBoardList = ((BoardListDataTable)(this.Table)); }
            public int RefCpxDevice { get { try { return ((int)(this[this.tableBoardList.RefCpxDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefCpxDevice\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.RefCpxDeviceColumn] = value; } }
            public int RefSpeDevice { get { try { return ((int)(this[this.tableBoardList.RefSpeDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSpeDevice\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.RefSpeDeviceColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableBoardList.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.OrderColumn] = value; } }
            public bool IsRefCpxDeviceNull() { return this.IsNull(this.tableBoardList.RefCpxDeviceColumn); }
            public bool IsRefSpeDeviceNull() { return this.IsNull(this.tableBoardList.RefSpeDeviceColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableBoardList.OrderColumn); }
        }
        [global::System.Serializable()]
        public partial class ResParaDataTable : global::System.Data.TypedTableBase<ResParaRow> {
            private global::System.Data.DataColumn columnRefPara;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            public ResParaDataTable() { this.TableName = "ResPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefParaColumn { get { return this.columnRefPara; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResParaRow this[int index] { get { return ((ResParaRow)(this.Rows[index])); } }
            public void AddResParaRow(ResParaRow row) { this.Rows.Add(row); }
            public ResParaRow NewResParaRow() { return ((ResParaRow)(this.NewRow())); }
            public void RemoveResParaRow(ResParaRow row) { this.Rows.Remove(row); }
            public ResParaRow FindByRefPara(int RefPara) { return ((ResParaRow)(this.Rows.Find(new object[] { RefPara }))); }
            public override global::System.Data.DataTable Clone() { ResParaDataTable cln = ((ResParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ResParaDataTable(); }
            internal void InitVars() {
                this.columnRefPara = base.Columns["RefPara"];
                this.columnName = base.Columns["Name"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
            }
            private void InitClass() {
                this.columnRefPara = new global::System.Data.DataColumn("RefPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPara);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefPara }, true));
                this.columnRefPara.AutoIncrement = true;
                this.columnRefPara.AutoIncrementSeed = -1;
                this.columnRefPara.AutoIncrementStep = -1;
                this.columnRefPara.AllowDBNull = false;
                this.columnRefPara.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ResParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ResParaRow); }
        }
        public partial class ResParaRow : global::System.Data.DataRow {
            private ResParaDataTable tableResPara;
            internal ResParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResPara = ((ResParaDataTable)(this.Table)); }
            public int RefPara { get { return ((int)(this[this.tableResPara.RefParaColumn])); } set { this[this.tableResPara.RefParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableResPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.NameColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableResPara.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.RefTargetColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableResPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.NumberColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableResPara.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableResPara.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableResPara.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableResPara.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ResPara\' is DBNull.", e); } } set { this[this.tableResPara.SingleTextLineColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableResPara.NameColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableResPara.RefTargetColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableResPara.NumberColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableResPara.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableResPara.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableResPara.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableResPara.SingleTextLineColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_ResPara_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_ResPara_RefTarget"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetPOUListDataTable : global::System.Data.TypedTableBase<TargetPOUListRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefPOU;
            public TargetPOUListDataTable() { this.TableName = "TargetPOUList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetPOUListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefPOUColumn { get { return this.columnRefPOU; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetPOUListRow this[int index] { get { return ((TargetPOUListRow)(this.Rows[index])); } }
            public void AddTargetPOUListRow(TargetPOUListRow row) { this.Rows.Add(row); }
            public TargetPOUListRow NewTargetPOUListRow() { return ((TargetPOUListRow)(this.NewRow())); }
            public void RemoveTargetPOUListRow(TargetPOUListRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { TargetPOUListDataTable cln = ((TargetPOUListDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetPOUListDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefPOU = base.Columns["RefPOU"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefPOU = new global::System.Data.DataColumn("RefPOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOU);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetPOUListRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetPOUListRow); }
        }
        public partial class TargetPOUListRow : global::System.Data.DataRow {
            private TargetPOUListDataTable tableTargetPOUList;
            internal TargetPOUListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetPOUList = ((TargetPOUListDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetPOUList.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetPOUList\' is DBNull.", e); } } set { this[this.tableTargetPOUList.RefTargetColumn] = value; } }
            public int RefPOU { get { try { return ((int)(this[this.tableTargetPOUList.RefPOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPOU\' in table \'TargetPOUList\' is DBNull.", e); } } set { this[this.tableTargetPOUList.RefPOUColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetPOUList.RefTargetColumn); }
            public bool IsRefPOUNull() { return this.IsNull(this.tableTargetPOUList.RefPOUColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_TargetPOUList_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_TargetPOUList_RefTarget"]); } }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_TargetPOUList_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_TargetPOUList_RefPOUs"]); } }
        }
        [global::System.Serializable()]
        public partial class ProgramsDataTable : global::System.Data.TypedTableBase<ProgramsRow> {
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefFather;
            public ProgramsDataTable() { this.TableName = "Programs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ProgramsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefFatherColumn { get { return this.columnRefFather; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ProgramsRow this[int index] { get { return ((ProgramsRow)(this.Rows[index])); } }
            public void AddProgramsRow(ProgramsRow row) { this.Rows.Add(row); }
            public ProgramsRow NewProgramsRow() { return ((ProgramsRow)(this.NewRow())); }
            public void RemoveProgramsRow(ProgramsRow row) { this.Rows.Remove(row); }
            public ProgramsRow FindByRefPOUs(int RefPOUs) { return ((ProgramsRow)(this.Rows.Find(new object[] { RefPOUs }))); }
            public override global::System.Data.DataTable Clone() { ProgramsDataTable cln = ((ProgramsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ProgramsDataTable(); }
            internal void InitVars() {
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefFather = base.Columns["RefFather"];
            }
            private void InitClass() {
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefFather = new global::System.Data.DataColumn("RefFather", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFather);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefPOUs }, true));
                this.columnRefPOUs.AllowDBNull = false;
                this.columnRefPOUs.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ProgramsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ProgramsRow); }
        }
        public partial class ProgramsRow : global::System.Data.DataRow {
            private ProgramsDataTable tablePrograms;
            internal ProgramsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePrograms = ((ProgramsDataTable)(this.Table)); }
            public int RefPOUs { get { return ((int)(this[this.tablePrograms.RefPOUsColumn])); } set { this[this.tablePrograms.RefPOUsColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tablePrograms.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Programs\' is DBNull.", e); } } set { this[this.tablePrograms.OrderColumn] = value; } }
            public int RefFather { get { try { return ((int)(this[this.tablePrograms.RefFatherColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFather\' in table \'Programs\' is DBNull.", e); } } set { this[this.tablePrograms.RefFatherColumn] = value; } }
            public bool IsOrderNull() { return this.IsNull(this.tablePrograms.OrderColumn); }
            public bool IsRefFatherNull() { return this.IsNull(this.tablePrograms.RefFatherColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_Programs_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_Programs_RefPOUs"]); } }
            public ProgramsRow ProgramsRowParent { get { return ((ProgramsRow)(this.GetParentRow(this.Table.ParentRelations["Programs_Programs_RefFather"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Programs_Programs_RefFather"]); } }
            public ProgramsRow[] GetProgramsRows() { if ((this.Table.ChildRelations["Programs_Programs_RefFather"] == null)) { return new ProgramsRow[0]; } return ((ProgramsRow[])(base.GetChildRows(this.Table.ChildRelations["Programs_Programs_RefFather"]))); }
        }
        [global::System.Serializable()]
        public partial class FunctionsDataTable : global::System.Data.TypedTableBase<FunctionsRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnIdentifierNb;
            private global::System.Data.DataColumn columnHelp;
            private global::System.Data.DataColumn columnKeyword;
            private global::System.Data.DataColumn columnConvDirection;
            public FunctionsDataTable() { this.TableName = "Functions"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FunctionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn IdentifierNbColumn { get { return this.columnIdentifierNb; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            public global::System.Data.DataColumn KeywordColumn { get { return this.columnKeyword; } }
            public global::System.Data.DataColumn ConvDirectionColumn { get { return this.columnConvDirection; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FunctionsRow this[int index] { get { return ((FunctionsRow)(this.Rows[index])); } }
            public void AddFunctionsRow(FunctionsRow row) { this.Rows.Add(row); }
            public FunctionsRow NewFunctionsRow() { return ((FunctionsRow)(this.NewRow())); }
            public void RemoveFunctionsRow(FunctionsRow row) { this.Rows.Remove(row); }
            public FunctionsRow FindByRefPOUs(int RefPOUs) { return ((FunctionsRow)(this.Rows.Find(new object[] { RefPOUs }))); }
            public override global::System.Data.DataTable Clone() { FunctionsDataTable cln = ((FunctionsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new FunctionsDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnIdentifierNb = base.Columns["IdentifierNb"];
                this.columnHelp = base.Columns["Help"];
                this.columnKeyword = base.Columns["Keyword"];
                this.columnConvDirection = base.Columns["ConvDirection"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnIdentifierNb = new global::System.Data.DataColumn("IdentifierNb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIdentifierNb);
                this.columnHelp = new global::System.Data.DataColumn("Help", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHelp);
                this.columnKeyword = new global::System.Data.DataColumn("Keyword", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKeyword);
                this.columnConvDirection = new global::System.Data.DataColumn("ConvDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnConvDirection);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefPOUs }, true));
                this.columnRefPOUs.AllowDBNull = false;
                this.columnRefPOUs.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FunctionsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(FunctionsRow); }
        }
        public partial class FunctionsRow : global::System.Data.DataRow {
            private FunctionsDataTable tableFunctions;
            internal FunctionsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFunctions = ((FunctionsDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableFunctions.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.s_GUIDColumn] = value; } }
            public int RefPOUs { get { return ((int)(this[this.tableFunctions.RefPOUsColumn])); } set { this[this.tableFunctions.RefPOUsColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableFunctions.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.RefDefTypeColumn] = value; } }
            public int IdentifierNb { get { try { return ((int)(this[this.tableFunctions.IdentifierNbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IdentifierNb\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.IdentifierNbColumn] = value; } }
            public string Help { get { try { return ((string)(this[this.tableFunctions.HelpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.HelpColumn] = value; } }
            public string Keyword { get { try { return ((string)(this[this.tableFunctions.KeywordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.KeywordColumn] = value; } }
            public int ConvDirection { get { try { return ((int)(this[this.tableFunctions.ConvDirectionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ConvDirection\' in table \'Functions\' is DBNull.", e); } } set { this[this.tableFunctions.ConvDirectionColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableFunctions.s_GUIDColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableFunctions.RefDefTypeColumn); }
            public bool IsIdentifierNbNull() { return this.IsNull(this.tableFunctions.IdentifierNbColumn); }
            public bool IsHelpNull() { return this.IsNull(this.tableFunctions.HelpColumn); }
            public bool IsKeywordNull() { return this.IsNull(this.tableFunctions.KeywordColumn); }
            public bool IsConvDirectionNull() { return this.IsNull(this.tableFunctions.ConvDirectionColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_Functions_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_Functions_RefPOUs"]); } }
        }
        [global::System.Serializable()]
        public partial class Function_blocksDataTable : global::System.Data.TypedTableBase<Function_blocksRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnIdentifierNb;
            private global::System.Data.DataColumn columnHelp;
            private global::System.Data.DataColumn columnKeyword;
            private global::System.Data.DataColumn columnInitInstance;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefFather;
            private global::System.Data.DataColumn columnSFCFactor;
            private global::System.Data.DataColumn columnSymbMonExtraBytes;
            private global::System.Data.DataColumn columnCRC;
            private global::System.Data.DataColumn columnStrCRC;
            public Function_blocksDataTable() { this.TableName = "Function blocks"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Function_blocksDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn IdentifierNbColumn { get { return this.columnIdentifierNb; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            public global::System.Data.DataColumn KeywordColumn { get { return this.columnKeyword; } }
            public global::System.Data.DataColumn InitInstanceColumn { get { return this.columnInitInstance; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefFatherColumn { get { return this.columnRefFather; } }
            public global::System.Data.DataColumn SFCFactorColumn { get { return this.columnSFCFactor; } }
            public global::System.Data.DataColumn SymbMonExtraBytesColumn { get { return this.columnSymbMonExtraBytes; } }
            public global::System.Data.DataColumn CRCColumn { get { return this.columnCRC; } }
            public global::System.Data.DataColumn StrCRCColumn { get { return this.columnStrCRC; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Function_blocksRow this[int index] { get { return ((Function_blocksRow)(this.Rows[index])); } }
            public void AddFunction_blocksRow(Function_blocksRow row) { this.Rows.Add(row); }
            public Function_blocksRow NewFunction_blocksRow() { return ((Function_blocksRow)(this.NewRow())); }
            public void RemoveFunction_blocksRow(Function_blocksRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Function_blocksDataTable cln = ((Function_blocksDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Function_blocksDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnIdentifierNb = base.Columns["IdentifierNb"];
                this.columnHelp = base.Columns["Help"];
                this.columnKeyword = base.Columns["Keyword"];
                this.columnInitInstance = base.Columns["InitInstance"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefFather = base.Columns["RefFather"];
                this.columnSFCFactor = base.Columns["SFCFactor"];
                this.columnSymbMonExtraBytes = base.Columns["SymbMonExtraBytes"];
                this.columnCRC = base.Columns["CRC"];
                this.columnStrCRC = base.Columns["StrCRC"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnIdentifierNb = new global::System.Data.DataColumn("IdentifierNb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIdentifierNb);
                this.columnHelp = new global::System.Data.DataColumn("Help", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHelp);
                this.columnKeyword = new global::System.Data.DataColumn("Keyword", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKeyword);
                this.columnInitInstance = new global::System.Data.DataColumn("InitInstance", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitInstance);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefFather = new global::System.Data.DataColumn("RefFather", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFather);
                this.columnSFCFactor = new global::System.Data.DataColumn("SFCFactor", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSFCFactor);
                this.columnSymbMonExtraBytes = new global::System.Data.DataColumn("SymbMonExtraBytes", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSymbMonExtraBytes);
                this.columnCRC = new global::System.Data.DataColumn("CRC", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRC);
                this.columnStrCRC = new global::System.Data.DataColumn("StrCRC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrCRC);
                this.columnHelp.MaxLength = 255;
                this.columnKeyword.MaxLength = 128;
                this.columnStrCRC.MaxLength = 536870910;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Function_blocksRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Function_blocksRow); }
        }
        public partial class Function_blocksRow : global::System.Data.DataRow {
            private Function_blocksDataTable tableFunction_blocks;
            internal Function_blocksRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFunction_blocks = ((Function_blocksDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableFunction_blocks.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.s_GUIDColumn] = value; } }
            public int RefPOUs { get { try { return ((int)(this[this.tableFunction_blocks.RefPOUsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPOUs\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.RefPOUsColumn] = value; } }
            public int IdentifierNb { get { try { return ((int)(this[this.tableFunction_blocks.IdentifierNbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IdentifierNb\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.IdentifierNbColumn] = value; } }
            public string Help { get { try { return ((string)(this[this.tableFunction_blocks.HelpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.HelpColumn] = value; } }
            public string Keyword { get { try { return ((string)(this[this.tableFunction_blocks.KeywordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.KeywordColumn] = value; } }
            public bool InitInstance { get { try { return ((bool)(this[this.tableFunction_blocks.InitInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitInstance\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.InitInstanceColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableFunction_blocks.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.OrderColumn] = value; } }
            public int RefFather { get { try { return ((int)(this[this.tableFunction_blocks.RefFatherColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFather\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.RefFatherColumn] = value; } }
            public int SFCFactor { get { try { return ((int)(this[this.tableFunction_blocks.SFCFactorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SFCFactor\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.SFCFactorColumn] = value; } }
            public int SymbMonExtraBytes { get { try { return ((int)(this[this.tableFunction_blocks.SymbMonExtraBytesColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SymbMonExtraBytes\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.SymbMonExtraBytesColumn] = value; } }
            public int CRC { get { try { return ((int)(this[this.tableFunction_blocks.CRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CRC\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.CRCColumn] = value; } }
            public string StrCRC { get { try { return ((string)(this[this.tableFunction_blocks.StrCRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StrCRC\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.StrCRCColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableFunction_blocks.s_GUIDColumn); }
            public bool IsRefPOUsNull() { return this.IsNull(this.tableFunction_blocks.RefPOUsColumn); }
            public bool IsIdentifierNbNull() { return this.IsNull(this.tableFunction_blocks.IdentifierNbColumn); }
            public bool IsHelpNull() { return this.IsNull(this.tableFunction_blocks.HelpColumn); }
            public bool IsKeywordNull() { return this.IsNull(this.tableFunction_blocks.KeywordColumn); }
            public bool IsInitInstanceNull() { return this.IsNull(this.tableFunction_blocks.InitInstanceColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableFunction_blocks.OrderColumn); }
            public bool IsRefFatherNull() { return this.IsNull(this.tableFunction_blocks.RefFatherColumn); }
            public bool IsSFCFactorNull() { return this.IsNull(this.tableFunction_blocks.SFCFactorColumn); }
            public bool IsSymbMonExtraBytesNull() { return this.IsNull(this.tableFunction_blocks.SymbMonExtraBytesColumn); }
            public bool IsCRCNull() { return this.IsNull(this.tableFunction_blocks.CRCColumn); }
            public bool IsStrCRCNull() { return this.IsNull(this.tableFunction_blocks.StrCRCColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_FunctionBlocks_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_FunctionBlocks_RefPOUs"]); } }
            public Function_blocksRow Function_blocksRowParent { get { return ((Function_blocksRow)(this.GetParentRow(this.Table.ParentRelations["Function blocks_Function blocks_RefFather"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Function blocks_Function blocks_RefFather"]); } }
            public Function_blocksRow[] GetFunction_blocksRows() { if ((this.Table.ChildRelations["Function blocks_Function blocks_RefFather"] == null)) { return new Function_blocksRow[0]; } return ((Function_blocksRow[])(base.GetChildRows(this.Table.ChildRelations["Function blocks_Function blocks_RefFather"]))); }
        }
        [global::System.Serializable()]
        public partial class Functions_and_FB_ParametersDataTable : global::System.Data.TypedTableBase<Functions_and_FB_ParametersRow> {
            private global::System.Data.DataColumn columnRefParameter;
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefParDirection;
            private global::System.Data.DataColumn columnShortName;
            private global::System.Data.DataColumn columnExtend;
            private global::System.Data.DataColumn columnNbMaxExtend;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnRefParamInstance;
            private global::System.Data.DataColumn columnInitValue;
            private global::System.Data.DataColumn columnRefLibrary;
            public Functions_and_FB_ParametersDataTable() { this.TableName = "Functions and FB Parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Functions_and_FB_ParametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefParameterColumn { get { return this.columnRefParameter; } }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefParDirectionColumn { get { return this.columnRefParDirection; } }
            public global::System.Data.DataColumn ShortNameColumn { get { return this.columnShortName; } }
            public global::System.Data.DataColumn ExtendColumn { get { return this.columnExtend; } }
            public global::System.Data.DataColumn NbMaxExtendColumn { get { return this.columnNbMaxExtend; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn RefParamInstanceColumn { get { return this.columnRefParamInstance; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Functions_and_FB_ParametersRow this[int index] { get { return ((Functions_and_FB_ParametersRow)(this.Rows[index])); } }
            public void AddFunctions_and_FB_ParametersRow(Functions_and_FB_ParametersRow row) { this.Rows.Add(row); }
            public Functions_and_FB_ParametersRow NewFunctions_and_FB_ParametersRow() { return ((Functions_and_FB_ParametersRow)(this.NewRow())); }
            public void RemoveFunctions_and_FB_ParametersRow(Functions_and_FB_ParametersRow row) { this.Rows.Remove(row); }
            public Functions_and_FB_ParametersRow FindByRefParameter(int RefParameter) { return ((Functions_and_FB_ParametersRow)(this.Rows.Find(new object[] { RefParameter }))); }
            public override global::System.Data.DataTable Clone() { Functions_and_FB_ParametersDataTable cln = ((Functions_and_FB_ParametersDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Functions_and_FB_ParametersDataTable(); }
            internal void InitVars() {
                this.columnRefParameter = base.Columns["RefParameter"];
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnName = base.Columns["Name"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnRefParDirection = base.Columns["RefParDirection"];
                this.columnShortName = base.Columns["ShortName"];
                this.columnExtend = base.Columns["Extend"];
                this.columnNbMaxExtend = base.Columns["NbMaxExtend"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnRefParamInstance = base.Columns["RefParamInstance"];
                this.columnInitValue = base.Columns["InitValue"];
                this.columnRefLibrary = base.Columns["RefLibrary"];
            }
            private void InitClass() {
                this.columnRefParameter = new global::System.Data.DataColumn("RefParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParameter);
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefParDirection = new global::System.Data.DataColumn("RefParDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParDirection);
                this.columnShortName = new global::System.Data.DataColumn("ShortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShortName);
                this.columnExtend = new global::System.Data.DataColumn("Extend", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtend);
                this.columnNbMaxExtend = new global::System.Data.DataColumn("NbMaxExtend", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbMaxExtend);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnRefParamInstance = new global::System.Data.DataColumn("RefParamInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParamInstance);
                this.columnInitValue = new global::System.Data.DataColumn("InitValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitValue);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefParameter }, true));
                this.columnRefParameter.AutoIncrement = true;
                this.columnRefParameter.AutoIncrementSeed = -1;
                this.columnRefParameter.AutoIncrementStep = -1;
                this.columnRefParameter.AllowDBNull = false;
                this.columnRefParameter.Unique = true;
                this.columnName.MaxLength = 128;
                this.columnShortName.MaxLength = 128;
                this.columnSingleTextLine.MaxLength = 255;
                this.columnInitValue.MaxLength = 536870910;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Functions_and_FB_ParametersRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Functions_and_FB_ParametersRow); }
        }
        public partial class Functions_and_FB_ParametersRow : global::System.Data.DataRow {
            private Functions_and_FB_ParametersDataTable tableFunctions_and_FB_Parameters;
            internal Functions_and_FB_ParametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFunctions_and_FB_Parameters = ((Functions_and_FB_ParametersDataTable)(this.Table)); }
            public int RefParameter { get { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParameterColumn])); } set { this[this.tableFunctions_and_FB_Parameters.RefParameterColumn] = value; } }
            public int RefPOUs { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefPOUsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPOUs\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.RefPOUsColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableFunctions_and_FB_Parameters.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.NameColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.OrderColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.RefDefTypeColumn] = value; } }
            public int RefParDirection { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParDirectionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefParDirection\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.RefParDirectionColumn] = value; } }
            public string ShortName { get { try { return ((string)(this[this.tableFunctions_and_FB_Parameters.ShortNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ShortName\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.ShortNameColumn] = value; } }
            public int Extend { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.ExtendColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Extend\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.ExtendColumn] = value; } }
            public int NbMaxExtend { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NbMaxExtend\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableFunctions_and_FB_Parameters.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.SingleTextLineColumn] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.StringSizeColumn] = value; } }
            public int RefParamInstance { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefParamInstance\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn] = value; } }
            public string InitValue { get { try { return ((string)(this[this.tableFunctions_and_FB_Parameters.InitValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.InitValueColumn] = value; } }
            public int RefLibrary { get { try { return ((int)(this[this.tableFunctions_and_FB_Parameters.RefLibraryColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Functions and FB Parameters\' is DBNull.", e); } } set { this[this.tableFunctions_and_FB_Parameters.RefLibraryColumn] = value; } }
            public bool IsRefPOUsNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.RefPOUsColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.NameColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.OrderColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.RefDefTypeColumn); }
            public bool IsRefParDirectionNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.RefParDirectionColumn); }
            public bool IsShortNameNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.ShortNameColumn); }
            public bool IsExtendNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.ExtendColumn); }
            public bool IsNbMaxExtendNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.SingleTextLineColumn); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.StringSizeColumn); }
            public bool IsRefParamInstanceNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.RefParamInstanceColumn); }
            public bool IsInitValueNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.InitValueColumn); }
            public bool IsRefLibraryNull() { return this.IsNull(this.tableFunctions_and_FB_Parameters.RefLibraryColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_FunctionsAndFBParameters_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_FunctionsAndFBParameters_RefPOUs"]); } }
            public FFB_parameters_dimensionRow[] GetFFB_parameters_dimensionRows() { if ((this.Table.ChildRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"] == null)) { return new FFB_parameters_dimensionRow[0]; } return ((FFB_parameters_dimensionRow[])(base.GetChildRows(this.Table.ChildRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"]))); }
            public C_POU_polymorphic_inputsRow[] GetC_POU_polymorphic_inputsRows() { if ((this.Table.ChildRelations["FK_Functions and FB Parameters_C POU polymorphic inputs"] == null)) { return new C_POU_polymorphic_inputsRow[0]; } return ((C_POU_polymorphic_inputsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Functions and FB Parameters_C POU polymorphic inputs"]))); }
        }
        [global::System.Serializable()]
        public partial class FFB_parameters_dimensionDataTable : global::System.Data.TypedTableBase<FFB_parameters_dimensionRow> {
            private global::System.Data.DataColumn columnRefParameter;
            private global::System.Data.DataColumn columnStart;
            private global::System.Data.DataColumn columnEnd;
            private global::System.Data.DataColumn columnOrder;
            public FFB_parameters_dimensionDataTable() { this.TableName = "FFB parameters dimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FFB_parameters_dimensionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefParameterColumn { get { return this.columnRefParameter; } }
            public global::System.Data.DataColumn StartColumn { get { return this.columnStart; } }
            public global::System.Data.DataColumn EndColumn { get { return this.columnEnd; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FFB_parameters_dimensionRow this[int index] { get { return ((FFB_parameters_dimensionRow)(this.Rows[index])); } }
            public void AddFFB_parameters_dimensionRow(FFB_parameters_dimensionRow row) { this.Rows.Add(row); }
            public FFB_parameters_dimensionRow NewFFB_parameters_dimensionRow() { return ((FFB_parameters_dimensionRow)(this.NewRow())); }
            public void RemoveFFB_parameters_dimensionRow(FFB_parameters_dimensionRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { FFB_parameters_dimensionDataTable cln = ((FFB_parameters_dimensionDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new FFB_parameters_dimensionDataTable(); }
            internal void InitVars() {
                this.columnRefParameter = base.Columns["RefParameter"];
                this.columnStart = base.Columns["Start"];
                this.columnEnd = base.Columns["End"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columnRefParameter = new global::System.Data.DataColumn("RefParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParameter);
                this.columnStart = new global::System.Data.DataColumn("Start", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStart);
                this.columnEnd = new global::System.Data.DataColumn("End", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnd);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new FFB_parameters_dimensionRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(FFB_parameters_dimensionRow); }
        }
        public partial class FFB_parameters_dimensionRow : global::System.Data.DataRow {
            private FFB_parameters_dimensionDataTable tableFFB_parameters_dimension;
            internal FFB_parameters_dimensionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFFB_parameters_dimension = ((FFB_parameters_dimensionDataTable)(this.Table)); }
            public int RefParameter { get { try { return ((int)(this[this.tableFFB_parameters_dimension.RefParameterColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefParameter\' in table \'FFB parameters dimension\' is DBNull.", e); } } set { this[this.tableFFB_parameters_dimension.RefParameterColumn] = value; } }
            public int Start { get { try { return ((int)(this[this.tableFFB_parameters_dimension.StartColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'FFB parameters dimension\' is DBNull.", e); } } set { this[this.tableFFB_parameters_dimension.StartColumn] = value; } }
            public int End { get { try { return ((int)(this[this.tableFFB_parameters_dimension.EndColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'FFB parameters dimension\' is DBNull.", e); } } set { this[this.tableFFB_parameters_dimension.EndColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableFFB_parameters_dimension.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'FFB parameters dimension\' is DBNull.", e); } } set { this[this.tableFFB_parameters_dimension.OrderColumn] = value; } }
            public bool IsRefParameterNull() { return this.IsNull(this.tableFFB_parameters_dimension.RefParameterColumn); }
            public bool IsStartNull() { return this.IsNull(this.tableFFB_parameters_dimension.StartColumn); }
            public bool IsEndNull() { return this.IsNull(this.tableFFB_parameters_dimension.EndColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableFFB_parameters_dimension.OrderColumn); }
            public Functions_and_FB_ParametersRow Functions_and_FB_ParametersRow { get { return ((Functions_and_FB_ParametersRow)(this.GetParentRow(this.Table.ParentRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FunctionsAndFBParameters_FFBParametersDimension_RefParameter"]); } }
        }
        [global::System.Serializable()]
        public partial class Binding_error_symbolsDataTable : global::System.Data.TypedTableBase<Binding_error_symbolsRow> {
            private global::System.Data.DataColumn columnRefSymbols;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefProdResource;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            public Binding_error_symbolsDataTable() { this.TableName = "Binding error symbols"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Binding_error_symbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefProdResourceColumn { get { return this.columnRefProdResource; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Binding_error_symbolsRow this[int index] { get { return ((Binding_error_symbolsRow)(this.Rows[index])); } }
            public void AddBinding_error_symbolsRow(Binding_error_symbolsRow row) { this.Rows.Add(row); }
            public Binding_error_symbolsRow NewBinding_error_symbolsRow() { return ((Binding_error_symbolsRow)(this.NewRow())); }
            public void RemoveBinding_error_symbolsRow(Binding_error_symbolsRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Binding_error_symbolsDataTable cln = ((Binding_error_symbolsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Binding_error_symbolsDataTable(); }
            internal void InitVars() {
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefProdResource = base.Columns["RefProdResource"];
                this.columnRefImportedBindingGroup = base.Columns["RefImportedBindingGroup"];
            }
            private void InitClass() {
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefProdResource = new global::System.Data.DataColumn("RefProdResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefProdResource);
                this.columnRefImportedBindingGroup = new global::System.Data.DataColumn("RefImportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingGroup);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Binding_error_symbolsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Binding_error_symbolsRow); }
        }
        public partial class Binding_error_symbolsRow : global::System.Data.DataRow {
            private Binding_error_symbolsDataTable tableBinding_error_symbols;
            internal Binding_error_symbolsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableBinding_error_symbols = ((Binding_error_symbolsDataTable)(this.Table)); }
            public int RefSymbols { get { try { return ((int)(this[this.tableBinding_error_symbols.RefSymbolsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSymbols\' in table \'Binding error symbols\' is DBNull.", e); } } set { this[this.tableBinding_error_symbols.RefSymbolsColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableBinding_error_symbols.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Binding error symbols\' is DBNull.", e); } } set { this[this.tableBinding_error_symbols.RefResourceColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableBinding_error_symbols.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Binding error symbols\' is DBNull.", e); } } set { this[this.tableBinding_error_symbols.RefNetColumn] = value; } }
            public int RefProdResource { get { try { return ((int)(this[this.tableBinding_error_symbols.RefProdResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefProdResource\' in table \'Binding error symbols\' is DBNull.", e); } } set { this[this.tableBinding_error_symbols.RefProdResourceColumn] = value; } }
            public int RefImportedBindingGroup { get { try { return ((int)(this[this.tableBinding_error_symbols.RefImportedBindingGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingGroup\' in table \'Binding error symbols\' is DBNull.", e); } } set { this[this.tableBinding_error_symbols.RefImportedBindingGroupColumn] = value; } }
            public bool IsRefSymbolsNull() { return this.IsNull(this.tableBinding_error_symbols.RefSymbolsColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableBinding_error_symbols.RefResourceColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableBinding_error_symbols.RefNetColumn); }
            public bool IsRefProdResourceNull() { return this.IsNull(this.tableBinding_error_symbols.RefProdResourceColumn); }
            public bool IsRefImportedBindingGroupNull() { return this.IsNull(this.tableBinding_error_symbols.RefImportedBindingGroupColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_BindingErrorSymbols_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_BindingErrorSymbols_RefNet"]); } }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_BindingErrorSymbols_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_BindingErrorSymbols_RefResource"]); } }
            public ImportedBindingGroupsRow[] GetImportedBindingGroupsRows() { if ((this.Table.ChildRelations["Binding error symbols_ImportedBindingGroups"] == null)) { return new ImportedBindingGroupsRow[0]; } return ((ImportedBindingGroupsRow[])(base.GetChildRows(this.Table.ChildRelations["Binding error symbols_ImportedBindingGroups"]))); }
        }
        [global::System.Serializable()]
        public partial class Resource_linksDataTable : global::System.Data.TypedTableBase<Resource_linksRow> {
            private global::System.Data.DataColumn columnRefResourceLink;
            private global::System.Data.DataColumn columnRefStartResource;
            private global::System.Data.DataColumn columnRefDesResource;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnFirstConfig;
            public Resource_linksDataTable() { this.TableName = "Resource links"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Resource_linksDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceLinkColumn { get { return this.columnRefResourceLink; } }
            public global::System.Data.DataColumn RefStartResourceColumn { get { return this.columnRefStartResource; } }
            public global::System.Data.DataColumn RefDesResourceColumn { get { return this.columnRefDesResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn FirstConfigColumn { get { return this.columnFirstConfig; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Resource_linksRow this[int index] { get { return ((Resource_linksRow)(this.Rows[index])); } }
            public void AddResource_linksRow(Resource_linksRow row) { this.Rows.Add(row); }
            public Resource_linksRow NewResource_linksRow() { return ((Resource_linksRow)(this.NewRow())); }
            public void RemoveResource_linksRow(Resource_linksRow row) { this.Rows.Remove(row); }
            public Resource_linksRow FindByRefResourceLink(int RefResourceLink) { return ((Resource_linksRow)(this.Rows.Find(new object[] { RefResourceLink }))); }
            public override global::System.Data.DataTable Clone() { Resource_linksDataTable cln = ((Resource_linksDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Resource_linksDataTable(); }
            internal void InitVars() {
                this.columnRefResourceLink = base.Columns["RefResourceLink"];
                this.columnRefStartResource = base.Columns["RefStartResource"];
                this.columnRefDesResource = base.Columns["RefDesResource"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnFirstConfig = base.Columns["FirstConfig"];
            }
            private void InitClass() {
                this.columnRefResourceLink = new global::System.Data.DataColumn("RefResourceLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResourceLink);
                this.columnRefStartResource = new global::System.Data.DataColumn("RefStartResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefStartResource);
                this.columnRefDesResource = new global::System.Data.DataColumn("RefDesResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDesResource);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnFirstConfig = new global::System.Data.DataColumn("FirstConfig", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFirstConfig);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefResourceLink }, true));
                this.columnRefResourceLink.AutoIncrement = true;
                this.columnRefResourceLink.AutoIncrementSeed = -1;
                this.columnRefResourceLink.AutoIncrementStep = -1;
                this.columnRefResourceLink.AllowDBNull = false;
                this.columnRefResourceLink.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Resource_linksRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Resource_linksRow); }
        }
        public partial class Resource_linksRow : global::System.Data.DataRow {
            private Resource_linksDataTable tableResource_links;
            internal Resource_linksRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResource_links = ((Resource_linksDataTable)(this.Table)); }
            public int RefResourceLink { get { return ((int)(this[this.tableResource_links.RefResourceLinkColumn])); } set { this[this.tableResource_links.RefResourceLinkColumn] = value; } }
            public int RefStartResource { get { try { return ((int)(this[this.tableResource_links.RefStartResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefStartResource\' in table \'Resource links\' is DBNull.", e); } } set { this[this.tableResource_links.RefStartResourceColumn] = value; } }
            public int RefDesResource { get { try { return ((int)(this[this.tableResource_links.RefDesResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDesResource\' in table \'Resource links\' is DBNull.", e); } } set { this[this.tableResource_links.RefDesResourceColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableResource_links.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Resource links\' is DBNull.", e); } } set { this[this.tableResource_links.RefNetColumn] = value; } }
            public string FirstConfig { get { try { return ((string)(this[this.tableResource_links.FirstConfigColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FirstConfig\' in table \'Resource links\' is DBNull.", e); } } set { this[this.tableResource_links.FirstConfigColumn] = value; } }
            public bool IsRefStartResourceNull() { return this.IsNull(this.tableResource_links.RefStartResourceColumn); }
            public bool IsRefDesResourceNull() { return this.IsNull(this.tableResource_links.RefDesResourceColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableResource_links.RefNetColumn); }
            public bool IsFirstConfigNull() { return this.IsNull(this.tableResource_links.FirstConfigColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResourceLinks_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ResourceLinks_RefNet"]); } }
            public Exchange_dataRow[] GetExchange_dataRows() { if ((this.Table.ChildRelations["ResourceLinks_ExchangeData_RefResourceLink"] == null)) { return new Exchange_dataRow[0]; } return ((Exchange_dataRow[])(base.GetChildRows(this.Table.ChildRelations["ResourceLinks_ExchangeData_RefResourceLink"]))); }
        }
        [global::System.Serializable()]
        public partial class ResIXDNetDataTable : global::System.Data.TypedTableBase<ResIXDNetRow> {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefNet;
            public ResIXDNetDataTable() { this.TableName = "ResIXDNet"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResIXDNetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResIXDNetRow this[int index] { get { return ((ResIXDNetRow)(this.Rows[index])); } }
            public void AddResIXDNetRow(ResIXDNetRow row) { this.Rows.Add(row); }
            public ResIXDNetRow NewResIXDNetRow() { return ((ResIXDNetRow)(this.NewRow())); }
            public void RemoveResIXDNetRow(ResIXDNetRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { ResIXDNetDataTable cln = ((ResIXDNetDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ResIXDNetDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefNet = base.Columns["RefNet"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ResIXDNetRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ResIXDNetRow); }
        }
        public partial class ResIXDNetRow : global::System.Data.DataRow {
            private ResIXDNetDataTable tableResIXDNet;
            internal ResIXDNetRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResIXDNet = ((ResIXDNetDataTable)(this.Table)); }
            public int RefResource { get { try { return ((int)(this[this.tableResIXDNet.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'ResIXDNet\' is DBNull.", e); } } set { this[this.tableResIXDNet.RefResourceColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableResIXDNet.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ResIXDNet\' is DBNull.", e); } } set { this[this.tableResIXDNet.RefNetColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableResIXDNet.RefResourceColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableResIXDNet.RefNetColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ResIXDNet_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_ResIXDNet_RefResource"]); } }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResIXDNet_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ResIXDNet_RefNet"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_Net_parametersDataTable : global::System.Data.TypedTableBase<Instance_of_Net_parametersRow> {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefNetParameters;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_Net_parametersDataTable() { this.TableName = "Instance of Net parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Net_parametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefNetParametersColumn { get { return this.columnRefNetParameters; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Net_parametersRow this[int index] { get { return ((Instance_of_Net_parametersRow)(this.Rows[index])); } }
            public void AddInstance_of_Net_parametersRow(Instance_of_Net_parametersRow row) { this.Rows.Add(row); }
            public Instance_of_Net_parametersRow NewInstance_of_Net_parametersRow() { return ((Instance_of_Net_parametersRow)(this.NewRow())); }
            public void RemoveInstance_of_Net_parametersRow(Instance_of_Net_parametersRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_Net_parametersDataTable cln = ((Instance_of_Net_parametersDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_Net_parametersDataTable(); }
            internal void InitVars() {
                this.columnRefDPMNetwork = base.Columns["RefDPMNetwork"];
                this.columnRefNetParameters = base.Columns["RefNetParameters"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefDPMNetwork = new global::System.Data.DataColumn("RefDPMNetwork", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDPMNetwork);
                this.columnRefNetParameters = new global::System.Data.DataColumn("RefNetParameters", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNetParameters);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_Net_parametersRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_Net_parametersRow); }
        }
        public partial class Instance_of_Net_parametersRow : global::System.Data.DataRow {
            private Instance_of_Net_parametersDataTable tableInstance_of_Net_parameters;
            internal Instance_of_Net_parametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Net_parameters = ((Instance_of_Net_parametersDataTable)(this.Table)); }
            public int RefDPMNetwork { get { try { return ((int)(this[this.tableInstance_of_Net_parameters.RefDPMNetworkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDPMNetwork\' in table \'Instance of Net parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Net_parameters.RefDPMNetworkColumn] = value; } }
            public int RefNetParameters { get { try { return ((int)(this[this.tableInstance_of_Net_parameters.RefNetParametersColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNetParameters\' in table \'Instance of Net parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Net_parameters.RefNetParametersColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_Net_parameters.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Net parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Net_parameters.ValueColumn] = value; } }
            public bool IsRefDPMNetworkNull() { return this.IsNull(this.tableInstance_of_Net_parameters.RefDPMNetworkColumn); }
            public bool IsRefNetParametersNull() { return this.IsNull(this.tableInstance_of_Net_parameters.RefNetParametersColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_Net_parameters.ValueColumn); }
            public DPM_NetworkRow DPM_NetworkRow { get { return ((DPM_NetworkRow)(this.GetParentRow(this.Table.ParentRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"]); } }
            public Net_ParametersRow Net_ParametersRow { get { return ((Net_ParametersRow)(this.GetParentRow(this.Table.ParentRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_ResParaDataTable : global::System.Data.TypedTableBase<Instance_of_ResParaRow> {
            private global::System.Data.DataColumn columnRefPara;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_ResParaDataTable() { this.TableName = "Instance of ResPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ResParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefParaColumn { get { return this.columnRefPara; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ResParaRow this[int index] { get { return ((Instance_of_ResParaRow)(this.Rows[index])); } }
            public void AddInstance_of_ResParaRow(Instance_of_ResParaRow row) { this.Rows.Add(row); }
            public Instance_of_ResParaRow NewInstance_of_ResParaRow() { return ((Instance_of_ResParaRow)(this.NewRow())); }
            public void RemoveInstance_of_ResParaRow(Instance_of_ResParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_ResParaDataTable cln = ((Instance_of_ResParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_ResParaDataTable(); }
            internal void InitVars() {
                this.columnRefPara = base.Columns["RefPara"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefPara = new global::System.Data.DataColumn("RefPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPara);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_ResParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_ResParaRow); }
        }
        public partial class Instance_of_ResParaRow : global::System.Data.DataRow {
            private Instance_of_ResParaDataTable tableInstance_of_ResPara;
            internal Instance_of_ResParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_ResPara = ((Instance_of_ResParaDataTable)(this.Table)); }
            public int RefPara { get { try { return ((int)(this[this.tableInstance_of_ResPara.RefParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPara\' in table \'Instance of ResPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResPara.RefParaColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_ResPara.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of ResPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResPara.RefResourceColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_ResPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ResPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResPara.ValueColumn] = value; } }
            public bool IsRefParaNull() { return this.IsNull(this.tableInstance_of_ResPara.RefParaColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_ResPara.RefResourceColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_ResPara.ValueColumn); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_VarNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_VarNetParaRow> {
            private global::System.Data.DataColumn columnRefDataLink;
            private global::System.Data.DataColumn columnRefVarNetPara;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_VarNetParaDataTable() { this.TableName = "Instance of VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDataLinkColumn { get { return this.columnRefDataLink; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return this.columnRefVarNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_VarNetParaRow this[int index] { get { return ((Instance_of_VarNetParaRow)(this.Rows[index])); } }
            public void AddInstance_of_VarNetParaRow(Instance_of_VarNetParaRow row) { this.Rows.Add(row); }
            public Instance_of_VarNetParaRow NewInstance_of_VarNetParaRow() { return ((Instance_of_VarNetParaRow)(this.NewRow())); }
            public void RemoveInstance_of_VarNetParaRow(Instance_of_VarNetParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_VarNetParaDataTable cln = ((Instance_of_VarNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_VarNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefDataLink = base.Columns["RefDataLink"];
                this.columnRefVarNetPara = base.Columns["RefVarNetPara"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefDataLink = new global::System.Data.DataColumn("RefDataLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDataLink);
                this.columnRefVarNetPara = new global::System.Data.DataColumn("RefVarNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_VarNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_VarNetParaRow); }
        }
        public partial class Instance_of_VarNetParaRow : global::System.Data.DataRow {
            private Instance_of_VarNetParaDataTable tableInstance_of_VarNetPara;
            internal Instance_of_VarNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_VarNetPara = ((Instance_of_VarNetParaDataTable)(this.Table)); }
            public int RefDataLink { get { try { return ((int)(this[this.tableInstance_of_VarNetPara.RefDataLinkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDataLink\' in table \'Instance of VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_VarNetPara.RefDataLinkColumn] = value; } }
            public int RefVarNetPara { get { try { return ((int)(this[this.tableInstance_of_VarNetPara.RefVarNetParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefVarNetPara\' in table \'Instance of VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_VarNetPara.RefVarNetParaColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_VarNetPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_VarNetPara.ValueColumn] = value; } }
            public bool IsRefDataLinkNull() { return this.IsNull(this.tableInstance_of_VarNetPara.RefDataLinkColumn); }
            public bool IsRefVarNetParaNull() { return this.IsNull(this.tableInstance_of_VarNetPara.RefVarNetParaColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_VarNetPara.ValueColumn); }
            public VarNetParaRow VarNetParaRow { get { return ((VarNetParaRow)(this.GetParentRow(this.Table.ParentRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"]); } }
        }
        [global::System.Serializable()]
        public partial class ConnectionsDataTable : global::System.Data.TypedTableBase<ConnectionsRow> {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefConfiguration;
            private global::System.Data.DataColumn columnRefConnection;
            public ConnectionsDataTable() { this.TableName = "Connections"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConnectionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefConfigurationColumn { get { return this.columnRefConfiguration; } }
            public global::System.Data.DataColumn RefConnectionColumn { get { return this.columnRefConnection; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConnectionsRow this[int index] { get { return ((ConnectionsRow)(this.Rows[index])); } }
            public void AddConnectionsRow(ConnectionsRow row) { this.Rows.Add(row); }
            public ConnectionsRow NewConnectionsRow() { return ((ConnectionsRow)(this.NewRow())); }
            public void RemoveConnectionsRow(ConnectionsRow row) { this.Rows.Remove(row); }
            public ConnectionsRow FindByRefConnection(int RefConnection) { return ((ConnectionsRow)(this.Rows.Find(new object[] { RefConnection }))); }
            public override global::System.Data.DataTable Clone() { ConnectionsDataTable cln = ((ConnectionsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ConnectionsDataTable(); }
            internal void InitVars() {
                this.columnRefDPMNetwork = base.Columns["RefDPMNetwork"];
                this.columnRefConfiguration = base.Columns["RefConfiguration"];
                this.columnRefConnection = base.Columns["RefConnection"];
            }
            private void InitClass() {
                this.columnRefDPMNetwork = new global::System.Data.DataColumn("RefDPMNetwork", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDPMNetwork);
                this.columnRefConfiguration = new global::System.Data.DataColumn("RefConfiguration", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConfiguration);
                this.columnRefConnection = new global::System.Data.DataColumn("RefConnection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConnection);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefConnection }, true));
                this.columnRefConnection.AutoIncrement = true;
                this.columnRefConnection.AutoIncrementSeed = -1;
                this.columnRefConnection.AutoIncrementStep = -1;
                this.columnRefConnection.AllowDBNull = false;
                this.columnRefConnection.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ConnectionsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ConnectionsRow); }
        }
        public partial class ConnectionsRow : global::System.Data.DataRow {
            private ConnectionsDataTable tableConnections;
            internal ConnectionsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableConnections = ((ConnectionsDataTable)(this.Table)); }
            public int RefDPMNetwork { get { try { return ((int)(this[this.tableConnections.RefDPMNetworkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDPMNetwork\' in table \'Connections\' is DBNull.", e); } } set { this[this.tableConnections.RefDPMNetworkColumn] = value; } }
            public int RefConfiguration { get { try { return ((int)(this[this.tableConnections.RefConfigurationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConfiguration\' in table \'Connections\' is DBNull.", e); } } set { this[this.tableConnections.RefConfigurationColumn] = value; } }
            public int RefConnection { get { return ((int)(this[this.tableConnections.RefConnectionColumn])); } set { this[this.tableConnections.RefConnectionColumn] = value; } }
            public bool IsRefDPMNetworkNull() { return this.IsNull(this.tableConnections.RefDPMNetworkColumn); }
            public bool IsRefConfigurationNull() { return this.IsNull(this.tableConnections.RefConfigurationColumn); }
            public DPM_NetworkRow DPM_NetworkRow { get { return ((DPM_NetworkRow)(this.GetParentRow(this.Table.ParentRelations["DPMNetwork_Connections_RefDPMNetwork"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["DPMNetwork_Connections_RefDPMNetwork"]); } }
            public ConfigurationsRow ConfigurationsRow { get { return ((ConfigurationsRow)(this.GetParentRow(this.Table.ParentRelations["Configurations_Connections_RefConfiguration"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Configurations_Connections_RefConfiguration"]); } }
            public Instance_of_ConnectParaRow[] GetInstance_of_ConnectParaRows() { if ((this.Table.ChildRelations["Connections_InstanceOfConnectPara_RefConnection"] == null)) { return new Instance_of_ConnectParaRow[0]; } return ((Instance_of_ConnectParaRow[])(base.GetChildRows(this.Table.ChildRelations["Connections_InstanceOfConnectPara_RefConnection"]))); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_ConnectParaDataTable : global::System.Data.TypedTableBase<Instance_of_ConnectParaRow> {
            private global::System.Data.DataColumn columnRefConnection;
            private global::System.Data.DataColumn columnRefConnectPara;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_ConnectParaDataTable() { this.TableName = "Instance of ConnectPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ConnectParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefConnectionColumn { get { return this.columnRefConnection; } }
            public global::System.Data.DataColumn RefConnectParaColumn { get { return this.columnRefConnectPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ConnectParaRow this[int index] { get { return ((Instance_of_ConnectParaRow)(this.Rows[index])); } }
            public void AddInstance_of_ConnectParaRow(Instance_of_ConnectParaRow row) { this.Rows.Add(row); }
            public Instance_of_ConnectParaRow NewInstance_of_ConnectParaRow() { return ((Instance_of_ConnectParaRow)(this.NewRow())); }
            public void RemoveInstance_of_ConnectParaRow(Instance_of_ConnectParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_ConnectParaDataTable cln = ((Instance_of_ConnectParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_ConnectParaDataTable(); }
            internal void InitVars() {
                this.columnRefConnection = base.Columns["RefConnection"];
                this.columnRefConnectPara = base.Columns["RefConnectPara"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefConnection = new global::System.Data.DataColumn("RefConnection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConnection);
                this.columnRefConnectPara = new global::System.Data.DataColumn("RefConnectPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConnectPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_ConnectParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_ConnectParaRow); }
        }
        public partial class Instance_of_ConnectParaRow : global::System.Data.DataRow {
            private Instance_of_ConnectParaDataTable tableInstance_of_ConnectPara;
            internal Instance_of_ConnectParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_ConnectPara = ((Instance_of_ConnectParaDataTable)(this.Table)); }
            public int RefConnection { get { try { return ((int)(this[this.tableInstance_of_ConnectPara.RefConnectionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConnection\' in table \'Instance of ConnectPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara.RefConnectionColumn] = value; } }
            public int RefConnectPara { get { try { return ((int)(this[this.tableInstance_of_ConnectPara.RefConnectParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConnectPara\' in table \'Instance of ConnectPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara.RefConnectParaColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_ConnectPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ConnectPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara.ValueColumn] = value; } }
            public bool IsRefConnectionNull() { return this.IsNull(this.tableInstance_of_ConnectPara.RefConnectionColumn); }
            public bool IsRefConnectParaNull() { return this.IsNull(this.tableInstance_of_ConnectPara.RefConnectParaColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_ConnectPara.ValueColumn); }
            public ConnectParaRow ConnectParaRow { get { return ((ConnectParaRow)(this.GetParentRow(this.Table.ParentRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"]); } }
            public ConnectionsRow ConnectionsRow { get { return ((ConnectionsRow)(this.GetParentRow(this.Table.ParentRelations["Connections_InstanceOfConnectPara_RefConnection"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Connections_InstanceOfConnectPara_RefConnection"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_ConnectPara_for_a_resourceDataTable : global::System.Data.TypedTableBase<Instance_of_ConnectPara_for_a_resourceRow> {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefConnectPara;
            public Instance_of_ConnectPara_for_a_resourceDataTable() { this.TableName = "Instance of ConnectPara for a resource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ConnectPara_for_a_resourceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefConnectParaColumn { get { return this.columnRefConnectPara; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ConnectPara_for_a_resourceRow this[int index] { get { return ((Instance_of_ConnectPara_for_a_resourceRow)(this.Rows[index])); } }
            public void AddInstance_of_ConnectPara_for_a_resourceRow(Instance_of_ConnectPara_for_a_resourceRow row) { this.Rows.Add(row); }
            public Instance_of_ConnectPara_for_a_resourceRow NewInstance_of_ConnectPara_for_a_resourceRow() { return ((Instance_of_ConnectPara_for_a_resourceRow)(this.NewRow())); }
            public void RemoveInstance_of_ConnectPara_for_a_resourceRow(Instance_of_ConnectPara_for_a_resourceRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_ConnectPara_for_a_resourceDataTable cln = ((Instance_of_ConnectPara_for_a_resourceDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_ConnectPara_for_a_resourceDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefConnectPara = base.Columns["RefConnectPara"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefConnectPara = new global::System.Data.DataColumn("RefConnectPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConnectPara);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_ConnectPara_for_a_resourceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_ConnectPara_for_a_resourceRow); }
        }
        public partial class Instance_of_ConnectPara_for_a_resourceRow : global::System.Data.DataRow {
            private Instance_of_ConnectPara_for_a_resourceDataTable tableInstance_of_ConnectPara_for_a_resource;
            internal Instance_of_ConnectPara_for_a_resourceRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_ConnectPara_for_a_resource = ((Instance_of_ConnectPara_for_a_resourceDataTable)(this.Table)); }
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of ConnectPara for a resource\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn] = value; } }
            public int RefConnectPara { get { try { return ((int)(this[this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConnectPara\' in table \'Instance of ConnectPara for a resource\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn); }
            public bool IsRefConnectParaNull() { return this.IsNull(this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn); }
            public ConnectParaRow ConnectParaRow { get { return ((ConnectParaRow)(this.GetParentRow(this.Table.ParentRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"]); } }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_InstanceOfConnectParaForAResource_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_InstanceOfConnectParaForAResource_RefResource"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_deviceDataTable : global::System.Data.TypedTableBase<Instance_of_deviceRow> {
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn columnNbOfChannels;
            private global::System.Data.DataColumn columnVirtual;
            private global::System.Data.DataColumn columnAlias;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnOrder;
            public Instance_of_deviceDataTable() { this.TableName = "Instance of device"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_deviceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn IndexColumn { get { return this.columnIndex; } }
            public global::System.Data.DataColumn NbOfChannelsColumn { get { return this.columnNbOfChannels; } }
            public global::System.Data.DataColumn VirtualColumn { get { return this.columnVirtual; } }
            public global::System.Data.DataColumn AliasColumn { get { return this.columnAlias; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_deviceRow this[int index] { get { return ((Instance_of_deviceRow)(this.Rows[index])); } }
            public void AddInstance_of_deviceRow(Instance_of_deviceRow row) { this.Rows.Add(row); }
            public Instance_of_deviceRow NewInstance_of_deviceRow() { return ((Instance_of_deviceRow)(this.NewRow())); }
            public void RemoveInstance_of_deviceRow(Instance_of_deviceRow row) { this.Rows.Remove(row); }
            public Instance_of_deviceRow FindByRefInstance(int RefInstance) { return ((Instance_of_deviceRow)(this.Rows.Find(new object[] { RefInstance }))); }
            public override global::System.Data.DataTable Clone() { Instance_of_deviceDataTable cln = ((Instance_of_deviceDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_deviceDataTable(); }
            internal void InitVars() {
                this.columnRefInstance = base.Columns["RefInstance"];
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnIndex = base.Columns["Index"];
                this.columnNbOfChannels = base.Columns["NbOfChannels"];
                this.columnVirtual = base.Columns["Virtual"];
                this.columnAlias = base.Columns["Alias"];
                this.columnComment = base.Columns["Comment"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnIndex = new global::System.Data.DataColumn("Index", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIndex);
                this.columnNbOfChannels = new global::System.Data.DataColumn("NbOfChannels", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbOfChannels);
                this.columnVirtual = new global::System.Data.DataColumn("Virtual", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVirtual);
                this.columnAlias = new global::System.Data.DataColumn("Alias", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlias);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefInstance }, true));
                this.columnRefInstance.AutoIncrement = true;
                this.columnRefInstance.AutoIncrementSeed = -1;
                this.columnRefInstance.AutoIncrementStep = -1;
                this.columnRefInstance.AllowDBNull = false;
                this.columnRefInstance.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_deviceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_deviceRow); }
        }
        public partial class Instance_of_deviceRow : global::System.Data.DataRow {
            private Instance_of_deviceDataTable tableInstance_of_device;
            internal Instance_of_deviceRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_device = ((Instance_of_deviceDataTable)(this.Table)); }
            public int RefInstance { get { return ((int)(this[this.tableInstance_of_device.RefInstanceColumn])); } set { this[this.tableInstance_of_device.RefInstanceColumn] = value; } }
            public int RefDevice { get { try { return ((int)(this[this.tableInstance_of_device.RefDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.RefDeviceColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_device.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.RefResourceColumn] = value; } }
            public int Index { get { try { return ((int)(this[this.tableInstance_of_device.IndexColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Index\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.IndexColumn] = value; } }
            public int NbOfChannels { get { try { return ((int)(this[this.tableInstance_of_device.NbOfChannelsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NbOfChannels\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.NbOfChannelsColumn] = value; } }
            public bool Virtual { get { try { return ((bool)(this[this.tableInstance_of_device.VirtualColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Virtual\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.VirtualColumn] = value; } }
            public string Alias { get { try { return ((string)(this[this.tableInstance_of_device.AliasColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Alias\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.AliasColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this.tableInstance_of_device.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.CommentColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableInstance_of_device.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Instance of device\' is DBNull.", e); } } set { this[this.tableInstance_of_device.OrderColumn] = value; } }
            public bool IsRefDeviceNull() { return this.IsNull(this.tableInstance_of_device.RefDeviceColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_device.RefResourceColumn); }
            public bool IsIndexNull() { return this.IsNull(this.tableInstance_of_device.IndexColumn); }
            public bool IsNbOfChannelsNull() { return this.IsNull(this.tableInstance_of_device.NbOfChannelsColumn); }
            public bool IsVirtualNull() { return this.IsNull(this.tableInstance_of_device.VirtualColumn); }
            public bool IsAliasNull() { return this.IsNull(this.tableInstance_of_device.AliasColumn); }
            public bool IsCommentNull() { return this.IsNull(this.tableInstance_of_device.CommentColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableInstance_of_device.OrderColumn); }
            public _I_O_deviceRow _I_O_deviceRow { get { return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_InstanceOfDevice_RefDevice"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_InstanceOfDevice_RefDevice"]); } }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_InstanceOfDevice_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_InstanceOfDevice_RefResource"]); } }
            public Instance_of_Oem_parametersRow[] GetInstance_of_Oem_parametersRows() { if ((this.Table.ChildRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"] == null)) { return new Instance_of_Oem_parametersRow[0]; } return ((Instance_of_Oem_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"]))); }
            public Instance_of_Oem_channel_parametersRow[] GetInstance_of_Oem_channel_parametersRows() { if ((this.Table.ChildRelations["Instance of device_Instance of Oem channel parameters"] == null)) { return new Instance_of_Oem_channel_parametersRow[0]; } return ((Instance_of_Oem_channel_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["Instance of device_Instance of Oem channel parameters"]))); }
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() { if ((this.Table.ChildRelations["Instance of device_I/O Symbols"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Instance of device_I/O Symbols"]))); }
            public ComplexInstanceListRow[] GetComplexInstanceListRows() { if ((this.Table.ChildRelations["Instance of device_ComplexInstanceList"] == null)) { return new ComplexInstanceListRow[0]; } return ((ComplexInstanceListRow[])(base.GetChildRows(this.Table.ChildRelations["Instance of device_ComplexInstanceList"]))); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_Oem_parametersDataTable : global::System.Data.TypedTableBase<Instance_of_Oem_parametersRow> {
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnRefOemParameter;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_Oem_parametersDataTable() { this.TableName = "Instance of Oem parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Oem_parametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn RefOemParameterColumn { get { return this.columnRefOemParameter; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Oem_parametersRow this[int index] { get { return ((Instance_of_Oem_parametersRow)(this.Rows[index])); } }
            public void AddInstance_of_Oem_parametersRow(Instance_of_Oem_parametersRow row) { this.Rows.Add(row); }
            public Instance_of_Oem_parametersRow NewInstance_of_Oem_parametersRow() { return ((Instance_of_Oem_parametersRow)(this.NewRow())); }
            public void RemoveInstance_of_Oem_parametersRow(Instance_of_Oem_parametersRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_Oem_parametersDataTable cln = ((Instance_of_Oem_parametersDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_Oem_parametersDataTable(); }
            internal void InitVars() {
                this.columnRefInstance = base.Columns["RefInstance"];
                this.columnRefOemParameter = base.Columns["RefOemParameter"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.columnRefOemParameter = new global::System.Data.DataColumn("RefOemParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefOemParameter);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_Oem_parametersRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_Oem_parametersRow); }
        }
        public partial class Instance_of_Oem_parametersRow : global::System.Data.DataRow {
            private Instance_of_Oem_parametersDataTable tableInstance_of_Oem_parameters;
            internal Instance_of_Oem_parametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Oem_parameters = ((Instance_of_Oem_parametersDataTable)(this.Table)); }
            public int RefInstance { get { try { return ((int)(this[this.tableInstance_of_Oem_parameters.RefInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefInstance\' in table \'Instance of Oem parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_parameters.RefInstanceColumn] = value; } }
            public int RefOemParameter { get { try { return ((int)(this[this.tableInstance_of_Oem_parameters.RefOemParameterColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefOemParameter\' in table \'Instance of Oem parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_parameters.RefOemParameterColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_Oem_parameters.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Oem parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_parameters.ValueColumn] = value; } }
            public bool IsRefInstanceNull() { return this.IsNull(this.tableInstance_of_Oem_parameters.RefInstanceColumn); }
            public bool IsRefOemParameterNull() { return this.IsNull(this.tableInstance_of_Oem_parameters.RefOemParameterColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_Oem_parameters.ValueColumn); }
            public OEM_parameterRow OEM_parameterRow { get { return ((OEM_parameterRow)(this.GetParentRow(this.Table.ParentRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"]); } }
            public Instance_of_deviceRow Instance_of_deviceRow { get { return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_Exported_VarNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_Exported_VarNetParaRow> {
            private global::System.Data.DataColumn columnRefExportedBindingVar;
            private global::System.Data.DataColumn columnRefVarNetPara;
            private global::System.Data.DataColumn columnValue;
            private global::System.Data.DataColumn columnRefInstance;
            public Instance_of_Exported_VarNetParaDataTable() { this.TableName = "Instance of Exported VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Exported_VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefExportedBindingVarColumn { get { return this.columnRefExportedBindingVar; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return this.columnRefVarNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Exported_VarNetParaRow this[int index] { get { return ((Instance_of_Exported_VarNetParaRow)(this.Rows[index])); } }
            public void AddInstance_of_Exported_VarNetParaRow(Instance_of_Exported_VarNetParaRow row) { this.Rows.Add(row); }
            public Instance_of_Exported_VarNetParaRow NewInstance_of_Exported_VarNetParaRow() { return ((Instance_of_Exported_VarNetParaRow)(this.NewRow())); }
            public void RemoveInstance_of_Exported_VarNetParaRow(Instance_of_Exported_VarNetParaRow row) { this.Rows.Remove(row); }
            public Instance_of_Exported_VarNetParaRow FindByRefInstance(int RefInstance) { return ((Instance_of_Exported_VarNetParaRow)(this.Rows.Find(new object[] { RefInstance }))); }
            public override global::System.Data.DataTable Clone() { Instance_of_Exported_VarNetParaDataTable cln = ((Instance_of_Exported_VarNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_Exported_VarNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefExportedBindingVar = base.Columns["RefExportedBindingVar"];
                this.columnRefVarNetPara = base.Columns["RefVarNetPara"];
                this.columnValue = base.Columns["Value"];
                this.columnRefInstance = base.Columns["RefInstance"];
            }
            private void InitClass() {
                this.columnRefExportedBindingVar = new global::System.Data.DataColumn("RefExportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingVar);
                this.columnRefVarNetPara = new global::System.Data.DataColumn("RefVarNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefInstance }, true));
                this.columnValue.MaxLength = 255;
                this.columnRefInstance.AutoIncrement = true;
                this.columnRefInstance.AutoIncrementSeed = -1;
                this.columnRefInstance.AutoIncrementStep = -1;
                this.columnRefInstance.AllowDBNull = false;
                this.columnRefInstance.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_Exported_VarNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_Exported_VarNetParaRow); }
        }
        public partial class Instance_of_Exported_VarNetParaRow : global::System.Data.DataRow {
            private Instance_of_Exported_VarNetParaDataTable tableInstance_of_Exported_VarNetPara;
            internal Instance_of_Exported_VarNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Exported_VarNetPara = ((Instance_of_Exported_VarNetParaDataTable)(this.Table)); }
            public int RefExportedBindingVar { get { try { return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefExportedBindingVar\' in table \'Instance of Exported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn] = value; } }
            public int RefVarNetPara { get { try { return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefVarNetPara\' in table \'Instance of Exported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_Exported_VarNetPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Exported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Exported_VarNetPara.ValueColumn] = value; } }
            public int RefInstance { get { return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn])); } set { this[this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn] = value; } }
            public bool IsRefExportedBindingVarNull() { return this.IsNull(this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn); }
            public bool IsRefVarNetParaNull() { return this.IsNull(this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_Exported_VarNetPara.ValueColumn); }
            public ExportedBindingVarsRow ExportedBindingVarsRow { get { return ((ExportedBindingVarsRow)(this.GetParentRow(this.Table.ParentRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"]); } }
            public VarNetParaRow VarNetParaRow { get { return ((VarNetParaRow)(this.GetParentRow(this.Table.ParentRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"]); } }
        }
        [global::System.Serializable()]
        public partial class Code_for_resourceDataTable : global::System.Data.TypedTableBase<Code_for_resourceRow> {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefTypeCode;
            public Code_for_resourceDataTable() { this.TableName = "Code for resource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Code_for_resourceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefTypeCodeColumn { get { return this.columnRefTypeCode; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Code_for_resourceRow this[int index] { get { return ((Code_for_resourceRow)(this.Rows[index])); } }
            public void AddCode_for_resourceRow(Code_for_resourceRow row) { this.Rows.Add(row); }
            public Code_for_resourceRow NewCode_for_resourceRow() { return ((Code_for_resourceRow)(this.NewRow())); }
            public void RemoveCode_for_resourceRow(Code_for_resourceRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Code_for_resourceDataTable cln = ((Code_for_resourceDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Code_for_resourceDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefTypeCode = base.Columns["RefTypeCode"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefTypeCode = new global::System.Data.DataColumn("RefTypeCode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTypeCode);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Code_for_resourceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Code_for_resourceRow); }
        }
        public partial class Code_for_resourceRow : global::System.Data.DataRow {
            private Code_for_resourceDataTable tableCode_for_resource;
            internal Code_for_resourceRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableCode_for_resource = ((Code_for_resourceDataTable)(this.Table)); }
            public int RefResource { get { try { return ((int)(this[this.tableCode_for_resource.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Code for resource\' is DBNull.", e); } } set { this[this.tableCode_for_resource.RefResourceColumn] = value; } }
            public int RefTypeCode { get { try { return ((int)(this[this.tableCode_for_resource.RefTypeCodeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTypeCode\' in table \'Code for resource\' is DBNull.", e); } } set { this[this.tableCode_for_resource.RefTypeCodeColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableCode_for_resource.RefResourceColumn); }
            public bool IsRefTypeCodeNull() { return this.IsNull(this.tableCode_for_resource.RefTypeCodeColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_CodeForResource_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_CodeForResource_RefResource"]); } }
        }
        [global::System.Serializable()]
        public partial class Code_for_targetDataTable : global::System.Data.TypedTableBase<Code_for_targetRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTypeCode;
            public Code_for_targetDataTable() { this.TableName = "Code for target"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Code_for_targetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTypeCodeColumn { get { return this.columnRefTypeCode; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Code_for_targetRow this[int index] { get { return ((Code_for_targetRow)(this.Rows[index])); } }
            public void AddCode_for_targetRow(Code_for_targetRow row) { this.Rows.Add(row); }
            public Code_for_targetRow NewCode_for_targetRow() { return ((Code_for_targetRow)(this.NewRow())); }
            public void RemoveCode_for_targetRow(Code_for_targetRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Code_for_targetDataTable cln = ((Code_for_targetDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Code_for_targetDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefTypeCode = base.Columns["RefTypeCode"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefTypeCode = new global::System.Data.DataColumn("RefTypeCode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTypeCode);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Code_for_targetRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Code_for_targetRow); }
        }
        public partial class Code_for_targetRow : global::System.Data.DataRow {
            private Code_for_targetDataTable tableCode_for_target;
            internal Code_for_targetRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableCode_for_target = ((Code_for_targetDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableCode_for_target.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'Code for target\' is DBNull.", e); } } set { this[this.tableCode_for_target.RefTargetColumn] = value; } }
            public int RefTypeCode { get { try { return ((int)(this[this.tableCode_for_target.RefTypeCodeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTypeCode\' in table \'Code for target\' is DBNull.", e); } } set { this[this.tableCode_for_target.RefTypeCodeColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableCode_for_target.RefTargetColumn); }
            public bool IsRefTypeCodeNull() { return this.IsNull(this.tableCode_for_target.RefTypeCodeColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_CodeForTarget_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_CodeForTarget_RefTarget"]); } }
        }
        [global::System.Serializable()]
        public partial class GroupDataTable : global::System.Data.TypedTableBase<GroupRow> {
            private global::System.Data.DataColumn columnRefGroup;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnOrder;
            public GroupDataTable() { this.TableName = "Group"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal GroupDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefGroupColumn { get { return this.columnRefGroup; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public GroupRow this[int index] { get { return ((GroupRow)(this.Rows[index])); } }
            public void AddGroupRow(GroupRow row) { this.Rows.Add(row); }
            public GroupRow NewGroupRow() { return ((GroupRow)(this.NewRow())); }
            public void RemoveGroupRow(GroupRow row) { this.Rows.Remove(row); }
            public GroupRow FindByRefGroup(int RefGroup) { return ((GroupRow)(this.Rows.Find(new object[] { RefGroup }))); }
            public override global::System.Data.DataTable Clone() { GroupDataTable cln = ((GroupDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new GroupDataTable(); }
            internal void InitVars() {
                this.columnRefGroup = base.Columns["RefGroup"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnName = base.Columns["Name"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columnRefGroup = new global::System.Data.DataColumn("RefGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefGroup);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefGroup }, true));
                this.columnRefGroup.AutoIncrement = true;
                this.columnRefGroup.AutoIncrementSeed = -1;
                this.columnRefGroup.AutoIncrementStep = -1;
                this.columnRefGroup.AllowDBNull = false;
                this.columnRefGroup.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new GroupRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(GroupRow); }
        }
        public partial class GroupRow : global::System.Data.DataRow {
            private GroupDataTable tableGroup;
            internal GroupRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableGroup = ((GroupDataTable)(this.Table)); }
            public int RefGroup { get { return ((int)(this[this.tableGroup.RefGroupColumn])); } set { this[this.tableGroup.RefGroupColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableGroup.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Group\' is DBNull.", e); } } set { this[this.tableGroup.RefResourceColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableGroup.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Group\' is DBNull.", e); } } set { this[this.tableGroup.NameColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableGroup.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Group\' is DBNull.", e); } } set { this[this.tableGroup.SingleTextLineColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableGroup.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Group\' is DBNull.", e); } } set { this[this.tableGroup.OrderColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableGroup.RefResourceColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableGroup.NameColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableGroup.SingleTextLineColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableGroup.OrderColumn); }
            public Variable_GroupsRow[] GetVariable_GroupsRows() { if ((this.Table.ChildRelations["FK_Group_Variable Groups"] == null)) { return new Variable_GroupsRow[0]; } return ((Variable_GroupsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Group_Variable Groups"]))); }
        }
        [global::System.Serializable()]
        public partial class User_defined_system_variablesDataTable : global::System.Data.TypedTableBase<User_defined_system_variablesRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefVariable;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnVA;
            private global::System.Data.DataColumn columnReadOnly;
            private global::System.Data.DataColumn columnInitValue;
            private global::System.Data.DataColumn columnSingleTextLine;
            public User_defined_system_variablesDataTable() { this.TableName = "User defined system variables"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal User_defined_system_variablesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefVariableColumn { get { return this.columnRefVariable; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn VAColumn { get { return this.columnVA; } }
            public global::System.Data.DataColumn ReadOnlyColumn { get { return this.columnReadOnly; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public User_defined_system_variablesRow this[int index] { get { return ((User_defined_system_variablesRow)(this.Rows[index])); } }
            public void AddUser_defined_system_variablesRow(User_defined_system_variablesRow row) { this.Rows.Add(row); }
            public User_defined_system_variablesRow NewUser_defined_system_variablesRow() { return ((User_defined_system_variablesRow)(this.NewRow())); }
            public void RemoveUser_defined_system_variablesRow(User_defined_system_variablesRow row) { this.Rows.Remove(row); }
            public User_defined_system_variablesRow FindByRefVariable(int RefVariable) { return ((User_defined_system_variablesRow)(this.Rows.Find(new object[] { RefVariable }))); }
            public override global::System.Data.DataTable Clone() { User_defined_system_variablesDataTable cln = ((User_defined_system_variablesDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new User_defined_system_variablesDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefVariable = base.Columns["RefVariable"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnName = base.Columns["Name"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnVA = base.Columns["VA"];
                this.columnReadOnly = base.Columns["ReadOnly"];
                this.columnInitValue = base.Columns["InitValue"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefVariable = new global::System.Data.DataColumn("RefVariable", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVariable);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnVA = new global::System.Data.DataColumn("VA", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVA);
                this.columnReadOnly = new global::System.Data.DataColumn("ReadOnly", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReadOnly);
                this.columnInitValue = new global::System.Data.DataColumn("InitValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitValue);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefVariable }, true));
                this.columnRefVariable.AutoIncrement = true;
                this.columnRefVariable.AutoIncrementSeed = -1;
                this.columnRefVariable.AutoIncrementStep = -1;
                this.columnRefVariable.AllowDBNull = false;
                this.columnRefVariable.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new User_defined_system_variablesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(User_defined_system_variablesRow); }
        }
        public partial class User_defined_system_variablesRow : global::System.Data.DataRow {
            private User_defined_system_variablesDataTable tableUser_defined_system_variables;
            internal User_defined_system_variablesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUser_defined_system_variables = ((User_defined_system_variablesDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableUser_defined_system_variables.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.RefTargetColumn] = value; } }
            public int RefVariable { get { return ((int)(this[this.tableUser_defined_system_variables.RefVariableColumn])); } set { this[this.tableUser_defined_system_variables.RefVariableColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableUser_defined_system_variables.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.RefDefTypeColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableUser_defined_system_variables.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.NameColumn] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableUser_defined_system_variables.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.StringSizeColumn] = value; } }
            public int VA { get { try { return ((int)(this[this.tableUser_defined_system_variables.VAColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VA\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.VAColumn] = value; } }
            public bool ReadOnly { get { try { return ((bool)(this[this.tableUser_defined_system_variables.ReadOnlyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.ReadOnlyColumn] = value; } }
            public string InitValue { get { try { return ((string)(this[this.tableUser_defined_system_variables.InitValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.InitValueColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableUser_defined_system_variables.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.SingleTextLineColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableUser_defined_system_variables.RefTargetColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableUser_defined_system_variables.RefDefTypeColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableUser_defined_system_variables.NameColumn); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableUser_defined_system_variables.StringSizeColumn); }
            public bool IsVANull() { return this.IsNull(this.tableUser_defined_system_variables.VAColumn); }
            public bool IsReadOnlyNull() { return this.IsNull(this.tableUser_defined_system_variables.ReadOnlyColumn); }
            public bool IsInitValueNull() { return this.IsNull(this.tableUser_defined_system_variables.InitValueColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableUser_defined_system_variables.SingleTextLineColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_User defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_User defined system variables"]); } }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_User defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_User defined system variables"]); } }
            public Instance_of_user_defined_system_variablesRow[] GetInstance_of_user_defined_system_variablesRows() { if ((this.Table.ChildRelations["FK_User defined system variables_Instance of user defined system variables"] == null)) { return new Instance_of_user_defined_system_variablesRow[0]; } return ((Instance_of_user_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_User defined system variables_Instance of user defined system variables"]))); }
        }
        [global::System.Serializable()]
        public partial class InterruptDataTable : global::System.Data.TypedTableBase<InterruptRow> {
            private global::System.Data.DataColumn columnRefInterrupt;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnStringSize;
            public InterruptDataTable() { this.TableName = "Interrupt"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal InterruptDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefInterruptColumn { get { return this.columnRefInterrupt; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public InterruptRow this[int index] { get { return ((InterruptRow)(this.Rows[index])); } }
            public void AddInterruptRow(InterruptRow row) { this.Rows.Add(row); }
            public InterruptRow NewInterruptRow() { return ((InterruptRow)(this.NewRow())); }
            public void RemoveInterruptRow(InterruptRow row) { this.Rows.Remove(row); }
            public InterruptRow FindByRefInterrupt(int RefInterrupt) { return ((InterruptRow)(this.Rows.Find(new object[] { RefInterrupt }))); }
            public override global::System.Data.DataTable Clone() { InterruptDataTable cln = ((InterruptDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new InterruptDataTable(); }
            internal void InitVars() {
                this.columnRefInterrupt = base.Columns["RefInterrupt"];
                this.columnName = base.Columns["Name"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnStringSize = base.Columns["StringSize"];
            }
            private void InitClass() {
                this.columnRefInterrupt = new global::System.Data.DataColumn("RefInterrupt", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInterrupt);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefInterrupt }, true));
                this.columnRefInterrupt.AutoIncrement = true;
                this.columnRefInterrupt.AutoIncrementSeed = -1;
                this.columnRefInterrupt.AutoIncrementStep = -1;
                this.columnRefInterrupt.AllowDBNull = false;
                this.columnRefInterrupt.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new InterruptRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(InterruptRow); }
        }
        public partial class InterruptRow : global::System.Data.DataRow {
            private InterruptDataTable tableInterrupt;
            internal InterruptRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInterrupt = ((InterruptDataTable)(this.Table)); }
            public int RefInterrupt { get { return ((int)(this[this.tableInterrupt.RefInterruptColumn])); } set { this[this.tableInterrupt.RefInterruptColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableInterrupt.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.NameColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableInterrupt.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.NumberColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableInterrupt.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.RefDefTypeColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableInterrupt.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.RefTargetColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableInterrupt.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.SingleTextLineColumn] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableInterrupt.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Interrupt\' is DBNull.", e); } } set { this[this.tableInterrupt.StringSizeColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableInterrupt.NameColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableInterrupt.NumberColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableInterrupt.RefDefTypeColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableInterrupt.RefTargetColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableInterrupt.SingleTextLineColumn); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableInterrupt.StringSizeColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_Interrupt"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_Interrupt"]); } }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_Interrupt"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_Interrupt"]); } }
            public Instance_of_InterruptRow[] GetInstance_of_InterruptRows() { if ((this.Table.ChildRelations["FK_Interrupt_Instance of Interrupt"] == null)) { return new Instance_of_InterruptRow[0]; } return ((Instance_of_InterruptRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Interrupt_Instance of Interrupt"]))); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_InterruptDataTable : global::System.Data.TypedTableBase<Instance_of_InterruptRow> {
            private global::System.Data.DataColumn columnRefProg;
            private global::System.Data.DataColumn columnRefInterrupt;
            private global::System.Data.DataColumn columnInitValue;
            public Instance_of_InterruptDataTable() { this.TableName = "Instance of Interrupt"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_InterruptDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefProgColumn { get { return this.columnRefProg; } }
            public global::System.Data.DataColumn RefInterruptColumn { get { return this.columnRefInterrupt; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_InterruptRow this[int index] { get { return ((Instance_of_InterruptRow)(this.Rows[index])); } }
            public void AddInstance_of_InterruptRow(Instance_of_InterruptRow row) { this.Rows.Add(row); }
            public Instance_of_InterruptRow NewInstance_of_InterruptRow() { return ((Instance_of_InterruptRow)(this.NewRow())); }
            public void RemoveInstance_of_InterruptRow(Instance_of_InterruptRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_InterruptDataTable cln = ((Instance_of_InterruptDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_InterruptDataTable(); }
            internal void InitVars() {
                this.columnRefProg = base.Columns["RefProg"];
                this.columnRefInterrupt = base.Columns["RefInterrupt"];
                this.columnInitValue = base.Columns["InitValue"];
            }
            private void InitClass() {
                this.columnRefProg = new global::System.Data.DataColumn("RefProg", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefProg);
                this.columnRefInterrupt = new global::System.Data.DataColumn("RefInterrupt", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInterrupt);
                this.columnInitValue = new global::System.Data.DataColumn("InitValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_InterruptRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_InterruptRow); }
        }
        public partial class Instance_of_InterruptRow : global::System.Data.DataRow {
            private Instance_of_InterruptDataTable tableInstance_of_Interrupt;
            internal Instance_of_InterruptRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Interrupt = ((Instance_of_InterruptDataTable)(this.Table)); }
            public int RefProg { get { try { return ((int)(this[this.tableInstance_of_Interrupt.RefProgColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefProg\' in table \'Instance of Interrupt\' is DBNull.", e); } } set { this[this.tableInstance_of_Interrupt.RefProgColumn] = value; } }
            public int RefInterrupt { get { try { return ((int)(this[this.tableInstance_of_Interrupt.RefInterruptColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefInterrupt\' in table \'Instance of Interrupt\' is DBNull.", e); } } set { this[this.tableInstance_of_Interrupt.RefInterruptColumn] = value; } }
            public string InitValue { get { try { return ((string)(this[this.tableInstance_of_Interrupt.InitValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'Instance of Interrupt\' is DBNull.", e); } } set { this[this.tableInstance_of_Interrupt.InitValueColumn] = value; } }
            public bool IsRefProgNull() { return this.IsNull(this.tableInstance_of_Interrupt.RefProgColumn); }
            public bool IsRefInterruptNull() { return this.IsNull(this.tableInstance_of_Interrupt.RefInterruptColumn); }
            public bool IsInitValueNull() { return this.IsNull(this.tableInstance_of_Interrupt.InitValueColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["FK_POUs_Instance of Interrupt"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_POUs_Instance of Interrupt"]); } }
            public InterruptRow InterruptRow { get { return ((InterruptRow)(this.GetParentRow(this.Table.ParentRelations["FK_Interrupt_Instance of Interrupt"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Interrupt_Instance of Interrupt"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_user_defined_system_variablesDataTable : global::System.Data.TypedTableBase<Instance_of_user_defined_system_variablesRow> {
            private global::System.Data.DataColumn columnRefVariable;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnInitValue;
            public Instance_of_user_defined_system_variablesDataTable() { this.TableName = "Instance of user defined system variables"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_user_defined_system_variablesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefVariableColumn { get { return this.columnRefVariable; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_user_defined_system_variablesRow this[int index] { get { return ((Instance_of_user_defined_system_variablesRow)(this.Rows[index])); } }
            public void AddInstance_of_user_defined_system_variablesRow(Instance_of_user_defined_system_variablesRow row) { this.Rows.Add(row); }
            public Instance_of_user_defined_system_variablesRow NewInstance_of_user_defined_system_variablesRow() { return ((Instance_of_user_defined_system_variablesRow)(this.NewRow())); }
            public void RemoveInstance_of_user_defined_system_variablesRow(Instance_of_user_defined_system_variablesRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_user_defined_system_variablesDataTable cln = ((Instance_of_user_defined_system_variablesDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_user_defined_system_variablesDataTable(); }
            internal void InitVars() {
                this.columnRefVariable = base.Columns["RefVariable"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnInitValue = base.Columns["InitValue"];
            }
            private void InitClass() {
                this.columnRefVariable = new global::System.Data.DataColumn("RefVariable", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVariable);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnInitValue = new global::System.Data.DataColumn("InitValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_user_defined_system_variablesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_user_defined_system_variablesRow); }
        }
        public partial class Instance_of_user_defined_system_variablesRow : global::System.Data.DataRow {
            private Instance_of_user_defined_system_variablesDataTable tableInstance_of_user_defined_system_variables;
            internal Instance_of_user_defined_system_variablesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_user_defined_system_variables = ((Instance_of_user_defined_system_variablesDataTable)(this.Table)); }
            public int RefVariable { get { try { return ((int)(this[this.tableInstance_of_user_defined_system_variables.RefVariableColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefVariable\' in table \'Instance of user defined system variables\' is DBNull.", e); } } set { this[this.tableInstance_of_user_defined_system_variables.RefVariableColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_user_defined_system_variables.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of user defined system variables\' is DBNull.", e); } } set { this[this.tableInstance_of_user_defined_system_variables.RefResourceColumn] = value; } }
            public string InitValue { get { try { return ((string)(this[this.tableInstance_of_user_defined_system_variables.InitValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'Instance of user defined system variables\' is DBNull.", e); } } set { this[this.tableInstance_of_user_defined_system_variables.InitValueColumn] = value; } }
            public bool IsRefVariableNull() { return this.IsNull(this.tableInstance_of_user_defined_system_variables.RefVariableColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_user_defined_system_variables.RefResourceColumn); }
            public bool IsInitValueNull() { return this.IsNull(this.tableInstance_of_user_defined_system_variables.InitValueColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["FK_Resources_Instance of user defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Resources_Instance of user defined system variables"]); } }
            public User_defined_system_variablesRow User_defined_system_variablesRow { get { return ((User_defined_system_variablesRow)(this.GetParentRow(this.Table.ParentRelations["FK_User defined system variables_Instance of user defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_User defined system variables_Instance of user defined system variables"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetFeatureDefinitionDataTable : global::System.Data.TypedTableBase<TargetFeatureDefinitionRow> {
            private global::System.Data.DataColumn columnRefTargetFeatureDefinition;
            private global::System.Data.DataColumn columnName;
            public TargetFeatureDefinitionDataTable() { this.TableName = "TargetFeatureDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetFeatureDefinitionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetFeatureDefinitionColumn { get { return this.columnRefTargetFeatureDefinition; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetFeatureDefinitionRow this[int index] { get { return ((TargetFeatureDefinitionRow)(this.Rows[index])); } }
            public void AddTargetFeatureDefinitionRow(TargetFeatureDefinitionRow row) { this.Rows.Add(row); }
            public TargetFeatureDefinitionRow NewTargetFeatureDefinitionRow() { return ((TargetFeatureDefinitionRow)(this.NewRow())); }
            public void RemoveTargetFeatureDefinitionRow(TargetFeatureDefinitionRow row) { this.Rows.Remove(row); }
            public TargetFeatureDefinitionRow FindByRefTargetFeatureDefinition(int RefTargetFeatureDefinition) { return ((TargetFeatureDefinitionRow)(this.Rows.Find(new object[] { RefTargetFeatureDefinition }))); }
            public override global::System.Data.DataTable Clone() { TargetFeatureDefinitionDataTable cln = ((TargetFeatureDefinitionDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetFeatureDefinitionDataTable(); }
            internal void InitVars() {
                this.columnRefTargetFeatureDefinition = base.Columns["RefTargetFeatureDefinition"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                this.columnRefTargetFeatureDefinition = new global::System.Data.DataColumn("RefTargetFeatureDefinition", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetFeatureDefinition);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefTargetFeatureDefinition }, true));
                this.columnRefTargetFeatureDefinition.AutoIncrement = true;
                this.columnRefTargetFeatureDefinition.AutoIncrementSeed = -1;
                this.columnRefTargetFeatureDefinition.AutoIncrementStep = -1;
                this.columnRefTargetFeatureDefinition.AllowDBNull = false;
                this.columnRefTargetFeatureDefinition.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetFeatureDefinitionRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetFeatureDefinitionRow); }
        }
        public partial class TargetFeatureDefinitionRow : global::System.Data.DataRow {
            private TargetFeatureDefinitionDataTable tableTargetFeatureDefinition;
            internal TargetFeatureDefinitionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetFeatureDefinition = ((TargetFeatureDefinitionDataTable)(this.Table)); }
            public int RefTargetFeatureDefinition { get { return ((int)(this[this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn])); } set { this[this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableTargetFeatureDefinition.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetFeatureDefinition\' is DBNull.", e); } } set { this[this.tableTargetFeatureDefinition.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetFeatureDefinition.NameColumn); }
            public TargetFeatureSupportRow[] GetTargetFeatureSupportRows() { if ((this.Table.ChildRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"] == null)) { return new TargetFeatureSupportRow[0]; } return ((TargetFeatureSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"]))); }
        }
        [global::System.Serializable()]
        public partial class TargetCustomFieldsDataTable : global::System.Data.TypedTableBase<TargetCustomFieldsRow> {
            private global::System.Data.DataColumn columnFieldName;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetCustomField;
            private global::System.Data.DataColumn columnValue;
            public TargetCustomFieldsDataTable() { this.TableName = "TargetCustomFields"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetCustomFieldsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn FieldNameColumn { get { return this.columnFieldName; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetCustomFieldColumn { get { return this.columnRefTargetCustomField; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetCustomFieldsRow this[int index] { get { return ((TargetCustomFieldsRow)(this.Rows[index])); } }
            public void AddTargetCustomFieldsRow(TargetCustomFieldsRow row) { this.Rows.Add(row); }
            public TargetCustomFieldsRow NewTargetCustomFieldsRow() { return ((TargetCustomFieldsRow)(this.NewRow())); }
            public void RemoveTargetCustomFieldsRow(TargetCustomFieldsRow row) { this.Rows.Remove(row); }
            public TargetCustomFieldsRow FindByRefTargetCustomField(int RefTargetCustomField) { return ((TargetCustomFieldsRow)(this.Rows.Find(new object[] { RefTargetCustomField }))); }
            public override global::System.Data.DataTable Clone() { TargetCustomFieldsDataTable cln = ((TargetCustomFieldsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetCustomFieldsDataTable(); }
            internal void InitVars() {
                this.columnFieldName = base.Columns["FieldName"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefTargetCustomField = base.Columns["RefTargetCustomField"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnFieldName = new global::System.Data.DataColumn("FieldName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFieldName);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefTargetCustomField = new global::System.Data.DataColumn("RefTargetCustomField", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetCustomField);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefTargetCustomField }, true));
                this.columnRefTargetCustomField.AutoIncrement = true;
                this.columnRefTargetCustomField.AutoIncrementSeed = -1;
                this.columnRefTargetCustomField.AutoIncrementStep = -1;
                this.columnRefTargetCustomField.AllowDBNull = false;
                this.columnRefTargetCustomField.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetCustomFieldsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetCustomFieldsRow); }
        }
        public partial class TargetCustomFieldsRow : global::System.Data.DataRow {
            private TargetCustomFieldsDataTable tableTargetCustomFields;
            internal TargetCustomFieldsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetCustomFields = ((TargetCustomFieldsDataTable)(this.Table)); }
            public string FieldName { get { try { return ((string)(this[this.tableTargetCustomFields.FieldNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FieldName\' in table \'TargetCustomFields\' is DBNull.", e); } } set { this[this.tableTargetCustomFields.FieldNameColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetCustomFields.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetCustomFields\' is DBNull.", e); } } set { this[this.tableTargetCustomFields.RefTargetColumn] = value; } }
            public int RefTargetCustomField { get { return ((int)(this[this.tableTargetCustomFields.RefTargetCustomFieldColumn])); } set { this[this.tableTargetCustomFields.RefTargetCustomFieldColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableTargetCustomFields.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'TargetCustomFields\' is DBNull.", e); } } set { this[this.tableTargetCustomFields.ValueColumn] = value; } }
            public bool IsFieldNameNull() { return this.IsNull(this.tableTargetCustomFields.FieldNameColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetCustomFields.RefTargetColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableTargetCustomFields.ValueColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetCustomFields"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetCustomFields"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetLanguageDefinitionDataTable : global::System.Data.TypedTableBase<TargetLanguageDefinitionRow> {
            private global::System.Data.DataColumn columnRefTargetLanguageDefinition;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefLanguage;
            public TargetLanguageDefinitionDataTable() { this.TableName = "TargetLanguageDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetLanguageDefinitionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetLanguageDefinitionColumn { get { return this.columnRefTargetLanguageDefinition; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefLanguageColumn { get { return this.columnRefLanguage; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetLanguageDefinitionRow this[int index] { get { return ((TargetLanguageDefinitionRow)(this.Rows[index])); } }
            public void AddTargetLanguageDefinitionRow(TargetLanguageDefinitionRow row) { this.Rows.Add(row); }
            public TargetLanguageDefinitionRow NewTargetLanguageDefinitionRow() { return ((TargetLanguageDefinitionRow)(this.NewRow())); }
            public void RemoveTargetLanguageDefinitionRow(TargetLanguageDefinitionRow row) { this.Rows.Remove(row); }
            public TargetLanguageDefinitionRow FindByRefTargetLanguageDefinition(int RefTargetLanguageDefinition) { return ((TargetLanguageDefinitionRow)(this.Rows.Find(new object[] { RefTargetLanguageDefinition }))); }
            public override global::System.Data.DataTable Clone() { TargetLanguageDefinitionDataTable cln = ((TargetLanguageDefinitionDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetLanguageDefinitionDataTable(); }
            internal void InitVars() {
                this.columnRefTargetLanguageDefinition = base.Columns["RefTargetLanguageDefinition"];
                this.columnName = base.Columns["Name"];
                this.columnRefLanguage = base.Columns["RefLanguage"];
            }
            private void InitClass() {
                this.columnRefTargetLanguageDefinition = new global::System.Data.DataColumn("RefTargetLanguageDefinition", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetLanguageDefinition);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefLanguage = new global::System.Data.DataColumn("RefLanguage", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLanguage);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefTargetLanguageDefinition }, true));
                this.columnRefTargetLanguageDefinition.AutoIncrement = true;
                this.columnRefTargetLanguageDefinition.AutoIncrementSeed = -1;
                this.columnRefTargetLanguageDefinition.AutoIncrementStep = -1;
                this.columnRefTargetLanguageDefinition.AllowDBNull = false;
                this.columnRefTargetLanguageDefinition.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetLanguageDefinitionRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetLanguageDefinitionRow); }
        }
        public partial class TargetLanguageDefinitionRow : global::System.Data.DataRow {
            private TargetLanguageDefinitionDataTable tableTargetLanguageDefinition;
            internal TargetLanguageDefinitionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetLanguageDefinition = ((TargetLanguageDefinitionDataTable)(this.Table)); }
            public int RefTargetLanguageDefinition { get { return ((int)(this[this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn])); } set { this[this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableTargetLanguageDefinition.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetLanguageDefinition\' is DBNull.", e); } } set { this[this.tableTargetLanguageDefinition.NameColumn] = value; } }
            public int RefLanguage { get { try { return ((int)(this[this.tableTargetLanguageDefinition.RefLanguageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLanguage\' in table \'TargetLanguageDefinition\' is DBNull.", e); } } set { this[this.tableTargetLanguageDefinition.RefLanguageColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetLanguageDefinition.NameColumn); }
            public bool IsRefLanguageNull() { return this.IsNull(this.tableTargetLanguageDefinition.RefLanguageColumn); }
            public TargetLanguageSupportRow[] GetTargetLanguageSupportRows() { if ((this.Table.ChildRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"] == null)) { return new TargetLanguageSupportRow[0]; } return ((TargetLanguageSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]))); }
        }
        [global::System.Serializable()]
        public partial class TargetStdPOUsDataTable : global::System.Data.TypedTableBase<TargetStdPOUsRow> {
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefTargetStdPOU;
            public TargetStdPOUsDataTable() { this.TableName = "TargetStdPOUs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetStdPOUsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefTargetStdPOUColumn { get { return this.columnRefTargetStdPOU; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetStdPOUsRow this[int index] { get { return ((TargetStdPOUsRow)(this.Rows[index])); } }
            public void AddTargetStdPOUsRow(TargetStdPOUsRow row) { this.Rows.Add(row); }
            public TargetStdPOUsRow NewTargetStdPOUsRow() { return ((TargetStdPOUsRow)(this.NewRow())); }
            public void RemoveTargetStdPOUsRow(TargetStdPOUsRow row) { this.Rows.Remove(row); }
            public TargetStdPOUsRow FindByRefTargetStdPOU(int RefTargetStdPOU) { return ((TargetStdPOUsRow)(this.Rows.Find(new object[] { RefTargetStdPOU }))); }
            public override global::System.Data.DataTable Clone() { TargetStdPOUsDataTable cln = ((TargetStdPOUsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetStdPOUsDataTable(); }
            internal void InitVars() {
                this.columnName = base.Columns["Name"];
                this.columnRefTargetStdPOU = base.Columns["RefTargetStdPOU"];
            }
            private void InitClass() {
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefTargetStdPOU = new global::System.Data.DataColumn("RefTargetStdPOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetStdPOU);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefTargetStdPOU }, true));
                this.columnRefTargetStdPOU.AutoIncrement = true;
                this.columnRefTargetStdPOU.AutoIncrementSeed = -1;
                this.columnRefTargetStdPOU.AutoIncrementStep = -1;
                this.columnRefTargetStdPOU.AllowDBNull = false;
                this.columnRefTargetStdPOU.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetStdPOUsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetStdPOUsRow); }
        }
        public partial class TargetStdPOUsRow : global::System.Data.DataRow {
            private TargetStdPOUsDataTable tableTargetStdPOUs;
            internal TargetStdPOUsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetStdPOUs = ((TargetStdPOUsDataTable)(this.Table)); }
            public string Name { get { try { return ((string)(this[this.tableTargetStdPOUs.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetStdPOUs\' is DBNull.", e); } } set { this[this.tableTargetStdPOUs.NameColumn] = value; } }
            public int RefTargetStdPOU { get { return ((int)(this[this.tableTargetStdPOUs.RefTargetStdPOUColumn])); } set { this[this.tableTargetStdPOUs.RefTargetStdPOUColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetStdPOUs.NameColumn); }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_TargetStdPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_TargetStdPOUs"]); } }
            public TargetStdPOUSupportRow[] GetTargetStdPOUSupportRows() { if ((this.Table.ChildRelations["FK_TargetStdPOUs_TargetStdPOUSupport"] == null)) { return new TargetStdPOUSupportRow[0]; } return ((TargetStdPOUSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]))); }
        }
        [global::System.Serializable()]
        public partial class TargetFeatureSupportDataTable : global::System.Data.TypedTableBase<TargetFeatureSupportRow> {
            private global::System.Data.DataColumn columnIsSupported;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetFeatureDefinition;
            public TargetFeatureSupportDataTable() { this.TableName = "TargetFeatureSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetFeatureSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetFeatureDefinitionColumn { get { return this.columnRefTargetFeatureDefinition; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetFeatureSupportRow this[int index] { get { return ((TargetFeatureSupportRow)(this.Rows[index])); } }
            public void AddTargetFeatureSupportRow(TargetFeatureSupportRow row) { this.Rows.Add(row); }
            public TargetFeatureSupportRow NewTargetFeatureSupportRow() { return ((TargetFeatureSupportRow)(this.NewRow())); }
            public void RemoveTargetFeatureSupportRow(TargetFeatureSupportRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { TargetFeatureSupportDataTable cln = ((TargetFeatureSupportDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetFeatureSupportDataTable(); }
            internal void InitVars() {
                this.columnIsSupported = base.Columns["IsSupported"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefTargetFeatureDefinition = base.Columns["RefTargetFeatureDefinition"];
            }
            private void InitClass() {
                this.columnIsSupported = new global::System.Data.DataColumn("IsSupported", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSupported);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefTargetFeatureDefinition = new global::System.Data.DataColumn("RefTargetFeatureDefinition", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetFeatureDefinition);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetFeatureSupportRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetFeatureSupportRow); }
        }
        public partial class TargetFeatureSupportRow : global::System.Data.DataRow {
            private TargetFeatureSupportDataTable tableTargetFeatureSupport;
            internal TargetFeatureSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetFeatureSupport = ((TargetFeatureSupportDataTable)(this.Table)); }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetFeatureSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetFeatureSupport\' is DBNull.", e); } } set { this[this.tableTargetFeatureSupport.IsSupportedColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetFeatureSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetFeatureSupport\' is DBNull.", e); } } set { this[this.tableTargetFeatureSupport.RefTargetColumn] = value; } }
            public int RefTargetFeatureDefinition { get { try { return ((int)(this[this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTargetFeatureDefinition\' in table \'TargetFeatureSupport\' is DBNull.", e); } } set { this[this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn] = value; } }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetFeatureSupport.IsSupportedColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetFeatureSupport.RefTargetColumn); }
            public bool IsRefTargetFeatureDefinitionNull() { return this.IsNull(this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetFeatureSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetFeatureSupport"]); } }
            public TargetFeatureDefinitionRow TargetFeatureDefinitionRow { get { return ((TargetFeatureDefinitionRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetLanguageSupportDataTable : global::System.Data.TypedTableBase<TargetLanguageSupportRow> {
            private global::System.Data.DataColumn columnIsSupported;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetLanguageDefinition;
            public TargetLanguageSupportDataTable() { this.TableName = "TargetLanguageSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetLanguageSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetLanguageDefinitionColumn { get { return this.columnRefTargetLanguageDefinition; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetLanguageSupportRow this[int index] { get { return ((TargetLanguageSupportRow)(this.Rows[index])); } }
            public void AddTargetLanguageSupportRow(TargetLanguageSupportRow row) { this.Rows.Add(row); }
            public TargetLanguageSupportRow NewTargetLanguageSupportRow() { return ((TargetLanguageSupportRow)(this.NewRow())); }
            public void RemoveTargetLanguageSupportRow(TargetLanguageSupportRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { TargetLanguageSupportDataTable cln = ((TargetLanguageSupportDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetLanguageSupportDataTable(); }
            internal void InitVars() {
                this.columnIsSupported = base.Columns["IsSupported"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefTargetLanguageDefinition = base.Columns["RefTargetLanguageDefinition"];
            }
            private void InitClass() {
                this.columnIsSupported = new global::System.Data.DataColumn("IsSupported", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSupported);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefTargetLanguageDefinition = new global::System.Data.DataColumn("RefTargetLanguageDefinition", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetLanguageDefinition);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetLanguageSupportRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetLanguageSupportRow); }
        }
        public partial class TargetLanguageSupportRow : global::System.Data.DataRow {
            private TargetLanguageSupportDataTable tableTargetLanguageSupport;
            internal TargetLanguageSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetLanguageSupport = ((TargetLanguageSupportDataTable)(this.Table)); }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetLanguageSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetLanguageSupport\' is DBNull.", e); } } set { this[this.tableTargetLanguageSupport.IsSupportedColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetLanguageSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetLanguageSupport\' is DBNull.", e); } } set { this[this.tableTargetLanguageSupport.RefTargetColumn] = value; } }
            public int RefTargetLanguageDefinition { get { try { return ((int)(this[this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTargetLanguageDefinition\' in table \'TargetLanguageSupport\' is DBNull.", e); } } set { this[this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn] = value; } }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetLanguageSupport.IsSupportedColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetLanguageSupport.RefTargetColumn); }
            public bool IsRefTargetLanguageDefinitionNull() { return this.IsNull(this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetLanguageSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetLanguageSupport"]); } }
            public TargetLanguageDefinitionRow TargetLanguageDefinitionRow { get { return ((TargetLanguageDefinitionRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetStdPOUSupportDataTable : global::System.Data.TypedTableBase<TargetStdPOUSupportRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetStdPOU;
            private global::System.Data.DataColumn columnIsSupported;
            public TargetStdPOUSupportDataTable() { this.TableName = "TargetStdPOUSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetStdPOUSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetStdPOUColumn { get { return this.columnRefTargetStdPOU; } }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetStdPOUSupportRow this[int index] { get { return ((TargetStdPOUSupportRow)(this.Rows[index])); } }
            public void AddTargetStdPOUSupportRow(TargetStdPOUSupportRow row) { this.Rows.Add(row); }
            public TargetStdPOUSupportRow NewTargetStdPOUSupportRow() { return ((TargetStdPOUSupportRow)(this.NewRow())); }
            public void RemoveTargetStdPOUSupportRow(TargetStdPOUSupportRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { TargetStdPOUSupportDataTable cln = ((TargetStdPOUSupportDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetStdPOUSupportDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnRefTargetStdPOU = base.Columns["RefTargetStdPOU"];
                this.columnIsSupported = base.Columns["IsSupported"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnRefTargetStdPOU = new global::System.Data.DataColumn("RefTargetStdPOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTargetStdPOU);
                this.columnIsSupported = new global::System.Data.DataColumn("IsSupported", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSupported);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetStdPOUSupportRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetStdPOUSupportRow); }
        }
        public partial class TargetStdPOUSupportRow : global::System.Data.DataRow {
            private TargetStdPOUSupportDataTable tableTargetStdPOUSupport;
            internal TargetStdPOUSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetStdPOUSupport = ((TargetStdPOUSupportDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetStdPOUSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.RefTargetColumn] = value; } }
            public int RefTargetStdPOU { get { try { return ((int)(this[this.tableTargetStdPOUSupport.RefTargetStdPOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTargetStdPOU\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.RefTargetStdPOUColumn] = value; } }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetStdPOUSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.IsSupportedColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetStdPOUSupport.RefTargetColumn); }
            public bool IsRefTargetStdPOUNull() { return this.IsNull(this.tableTargetStdPOUSupport.RefTargetStdPOUColumn); }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetStdPOUSupport.IsSupportedColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetStdPOUSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetStdPOUSupport"]); } }
            public TargetStdPOUsRow TargetStdPOUsRow { get { return ((TargetStdPOUsRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]); } }
        }
        [global::System.Serializable()]
        public partial class TargetDataTypeSupportDataTable : global::System.Data.TypedTableBase<TargetDataTypeSupportRow> {
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnIsSupported;
            public TargetDataTypeSupportDataTable() { this.TableName = "TargetDataTypeSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetDataTypeSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetDataTypeSupportRow this[int index] { get { return ((TargetDataTypeSupportRow)(this.Rows[index])); } }
            public void AddTargetDataTypeSupportRow(TargetDataTypeSupportRow row) { this.Rows.Add(row); }
            public TargetDataTypeSupportRow NewTargetDataTypeSupportRow() { return ((TargetDataTypeSupportRow)(this.NewRow())); }
            public void RemoveTargetDataTypeSupportRow(TargetDataTypeSupportRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { TargetDataTypeSupportDataTable cln = ((TargetDataTypeSupportDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetDataTypeSupportDataTable(); }
            internal void InitVars() {
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnIsSupported = base.Columns["IsSupported"];
            }
            private void InitClass() {
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnIsSupported = new global::System.Data.DataColumn("IsSupported", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSupported);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetDataTypeSupportRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetDataTypeSupportRow); }
        }
        public partial class TargetDataTypeSupportRow : global::System.Data.DataRow {
            private TargetDataTypeSupportDataTable tableTargetDataTypeSupport;
            internal TargetDataTypeSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetDataTypeSupport = ((TargetDataTypeSupportDataTable)(this.Table)); }
            public int RefDefType { get { try { return ((int)(this[this.tableTargetDataTypeSupport.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.RefDefTypeColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetDataTypeSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.RefTargetColumn] = value; } }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetDataTypeSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.IsSupportedColumn] = value; } }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableTargetDataTypeSupport.RefDefTypeColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetDataTypeSupport.RefTargetColumn); }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetDataTypeSupport.IsSupportedColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetDataTypeSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetDataTypeSupport"]); } }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Defines_TargetDataTypeSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Defines_TargetDataTypeSupport"]); } }
        }
        [global::System.Serializable()]
        public partial class ResourcesDataTable : global::System.Data.TypedTableBase<ResourcesRow> {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefConfiguration;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnAddress;
            private global::System.Data.DataColumn columnResourceNb;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnLastModifDate;
            private global::System.Data.DataColumn columnGenerateDebugInfo;
            private global::System.Data.DataColumn columnNumVersionCompil;
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnReadOnly;
            private global::System.Data.DataColumn columnUseProjectPassword;
            private global::System.Data.DataColumn columnUserName;
            private global::System.Data.DataColumn columnVSCStatus;
            public ResourcesDataTable() { this.TableName = "Resources"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResourcesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefConfigurationColumn { get { return this.columnRefConfiguration; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn AddressColumn { get { return this.columnAddress; } }
            public global::System.Data.DataColumn ResourceNbColumn { get { return this.columnResourceNb; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn LastModifDateColumn { get { return this.columnLastModifDate; } }
            public global::System.Data.DataColumn GenerateDebugInfoColumn { get { return this.columnGenerateDebugInfo; } }
            public global::System.Data.DataColumn NumVersionCompilColumn { get { return this.columnNumVersionCompil; } }
            public global::System.Data.DataColumn PasswordColumn { get { return this.columnPassword; } }
            public global::System.Data.DataColumn ReadOnlyColumn { get { return this.columnReadOnly; } }
            public global::System.Data.DataColumn UseProjectPasswordColumn { get { return this.columnUseProjectPassword; } }
            public global::System.Data.DataColumn UserNameColumn { get { return this.columnUserName; } }
            public global::System.Data.DataColumn VSCStatusColumn { get { return this.columnVSCStatus; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResourcesRow this[int index] { get { return ((ResourcesRow)(this.Rows[index])); } }
            public void AddResourcesRow(ResourcesRow row) { this.Rows.Add(row); }
            public ResourcesRow NewResourcesRow() { return ((ResourcesRow)(this.NewRow())); }
            public void RemoveResourcesRow(ResourcesRow row) { this.Rows.Remove(row); }
            public ResourcesRow FindByRefResource(int RefResource) { return ((ResourcesRow)(this.Rows.Find(new object[] { RefResource }))); }
            public override global::System.Data.DataTable Clone() { ResourcesDataTable cln = ((ResourcesDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ResourcesDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefConfiguration = base.Columns["RefConfiguration"];
                this.columnName = base.Columns["Name"];
                this.columnAddress = base.Columns["Address"];
                this.columnResourceNb = base.Columns["ResourceNb"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnComment = base.Columns["Comment"];
                this.columnLastModifDate = base.Columns["LastModifDate"];
                this.columnGenerateDebugInfo = base.Columns["GenerateDebugInfo"];
                this.columnNumVersionCompil = base.Columns["NumVersionCompil"];
                this.columnPassword = base.Columns["Password"];
                this.columnReadOnly = base.Columns["ReadOnly"];
                this.columnUseProjectPassword = base.Columns["UseProjectPassword"];
                this.columnUserName = base.Columns["UserName"];
                this.columnVSCStatus = base.Columns["VSCStatus"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefConfiguration = new global::System.Data.DataColumn("RefConfiguration", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConfiguration);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnAddress = new global::System.Data.DataColumn("Address", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAddress);
                this.columnResourceNb = new global::System.Data.DataColumn("ResourceNb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResourceNb);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnLastModifDate = new global::System.Data.DataColumn("LastModifDate", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastModifDate);
                this.columnGenerateDebugInfo = new global::System.Data.DataColumn("GenerateDebugInfo", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGenerateDebugInfo);
                this.columnNumVersionCompil = new global::System.Data.DataColumn("NumVersionCompil", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumVersionCompil);
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnReadOnly = new global::System.Data.DataColumn("ReadOnly", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReadOnly);
                this.columnUseProjectPassword = new global::System.Data.DataColumn("UseProjectPassword", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUseProjectPassword);
                this.columnUserName = new global::System.Data.DataColumn("UserName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserName);
                this.columnVSCStatus = new global::System.Data.DataColumn("VSCStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVSCStatus);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefResource }, true));
                this.columnRefResource.AutoIncrement = true;
                this.columnRefResource.AutoIncrementSeed = -1;
                this.columnRefResource.AutoIncrementStep = -1;
                this.columnRefResource.AllowDBNull = false;
                this.columnRefResource.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ResourcesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ResourcesRow); }
        }
        public partial class ResourcesRow : global::System.Data.DataRow {
            private ResourcesDataTable tableResources;
            internal ResourcesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResources = ((ResourcesDataTable)(this.Table)); }
            public int RefResource { get { return ((int)(this[this.tableResources.RefResourceColumn])); } set { this[this.tableResources.RefResourceColumn] = value; } }
            public int RefConfiguration { get { try { return ((int)(this[this.tableResources.RefConfigurationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConfiguration\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.RefConfigurationColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableResources.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.NameColumn] = value; } }
            public string Address { get { try { return ((string)(this[this.tableResources.AddressColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Address\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.AddressColumn] = value; } }
            public int ResourceNb { get { try { return ((int)(this[this.tableResources.ResourceNbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ResourceNb\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.ResourceNbColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableResources.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.SingleTextLineColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this.tableResources.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.CommentColumn] = value; } }
            public int LastModifDate { get { try { return ((int)(this[this.tableResources.LastModifDateColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LastModifDate\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.LastModifDateColumn] = value; } }
            public bool GenerateDebugInfo { get { try { return ((bool)(this[this.tableResources.GenerateDebugInfoColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GenerateDebugInfo\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.GenerateDebugInfoColumn] = value; } }
            public int NumVersionCompil { get { try { return ((int)(this[this.tableResources.NumVersionCompilColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NumVersionCompil\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.NumVersionCompilColumn] = value; } }
            public string Password { get { try { return ((string)(this[this.tableResources.PasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.PasswordColumn] = value; } }
            public bool ReadOnly { get { try { return ((bool)(this[this.tableResources.ReadOnlyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.ReadOnlyColumn] = value; } }
            public bool UseProjectPassword { get { try { return ((bool)(this[this.tableResources.UseProjectPasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UseProjectPassword\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.UseProjectPasswordColumn] = value; } }
            public string UserName { get { try { return ((string)(this[this.tableResources.UserNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UserName\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.UserNameColumn] = value; } }
            public string VSCStatus { get { try { return ((string)(this[this.tableResources.VSCStatusColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Resources\' is DBNull.", e); } } set { this[this.tableResources.VSCStatusColumn] = value; } }
            public bool IsRefConfigurationNull() { return this.IsNull(this.tableResources.RefConfigurationColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableResources.NameColumn); }
            public bool IsAddressNull() { return this.IsNull(this.tableResources.AddressColumn); }
            public bool IsResourceNbNull() { return this.IsNull(this.tableResources.ResourceNbColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableResources.SingleTextLineColumn); }
            public bool IsCommentNull() { return this.IsNull(this.tableResources.CommentColumn); }
            public bool IsLastModifDateNull() { return this.IsNull(this.tableResources.LastModifDateColumn); }
            public bool IsGenerateDebugInfoNull() { return this.IsNull(this.tableResources.GenerateDebugInfoColumn); }
            public bool IsNumVersionCompilNull() { return this.IsNull(this.tableResources.NumVersionCompilColumn); }
            public bool IsPasswordNull() { return this.IsNull(this.tableResources.PasswordColumn); }
            public bool IsReadOnlyNull() { return this.IsNull(this.tableResources.ReadOnlyColumn); }
            public bool IsUseProjectPasswordNull() { return this.IsNull(this.tableResources.UseProjectPasswordColumn); }
            public bool IsUserNameNull() { return this.IsNull(this.tableResources.UserNameColumn); }
            public bool IsVSCStatusNull() { return this.IsNull(this.tableResources.VSCStatusColumn); }
            public ConfigurationsRow ConfigurationsRow { get { return ((ConfigurationsRow)(this.GetParentRow(this.Table.ParentRelations["Configurations_Resources_RefConfiguration"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Configurations_Resources_RefConfiguration"]); } }
            public Binding_error_symbolsRow[] GetBinding_error_symbolsRows() { if ((this.Table.ChildRelations["Resources_BindingErrorSymbols_RefResource"] == null)) { return new Binding_error_symbolsRow[0]; } return ((Binding_error_symbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_BindingErrorSymbols_RefResource"]))); }
            public ResIXDNetRow[] GetResIXDNetRows() { if ((this.Table.ChildRelations["Resources_ResIXDNet_RefResource"] == null)) { return new ResIXDNetRow[0]; } return ((ResIXDNetRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_ResIXDNet_RefResource"]))); }
            public Instance_of_ConnectPara_for_a_resourceRow[] GetInstance_of_ConnectPara_for_a_resourceRows() { if ((this.Table.ChildRelations["Resources_InstanceOfConnectParaForAResource_RefResource"] == null)) { return new Instance_of_ConnectPara_for_a_resourceRow[0]; } return ((Instance_of_ConnectPara_for_a_resourceRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_InstanceOfConnectParaForAResource_RefResource"]))); }
            public Instance_of_deviceRow[] GetInstance_of_deviceRows() { if ((this.Table.ChildRelations["Resources_InstanceOfDevice_RefResource"] == null)) { return new Instance_of_deviceRow[0]; } return ((Instance_of_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_InstanceOfDevice_RefResource"]))); }
            public Instance_of_user_defined_system_variablesRow[] GetInstance_of_user_defined_system_variablesRows() { if ((this.Table.ChildRelations["FK_Resources_Instance of user defined system variables"] == null)) { return new Instance_of_user_defined_system_variablesRow[0]; } return ((Instance_of_user_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Resources_Instance of user defined system variables"]))); }
            public ImportedBindingGroupsRow[] GetImportedBindingGroupsRows() { if ((this.Table.ChildRelations["Resources_ImportedBindingGroups_RefResource"] == null)) { return new ImportedBindingGroupsRow[0]; } return ((ImportedBindingGroupsRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_ImportedBindingGroups_RefResource"]))); }
            public Resource_propertiesRow[] GetResource_propertiesRows() { if ((this.Table.ChildRelations["Resources_ResourceProperties_RefResource"] == null)) { return new Resource_propertiesRow[0]; } return ((Resource_propertiesRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_ResourceProperties_RefResource"]))); }
            public ExportedBindingGroupsRow[] GetExportedBindingGroupsRows() { if ((this.Table.ChildRelations["Resources_ExportedBindingGroups_RefResource"] == null)) { return new ExportedBindingGroupsRow[0]; } return ((ExportedBindingGroupsRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_ExportedBindingGroups_RefResource"]))); }
            public Instance_of_ResNetParaRow[] GetInstance_of_ResNetParaRows() { if ((this.Table.ChildRelations["FK_Resources_Instance of ResNetPara"] == null)) { return new Instance_of_ResNetParaRow[0]; } return ((Instance_of_ResNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Resources_Instance of ResNetPara"]))); }
            public Code_for_resourceRow[] GetCode_for_resourceRows() { if ((this.Table.ChildRelations["Resources_CodeForResource_RefResource"] == null)) { return new Code_for_resourceRow[0]; } return ((Code_for_resourceRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_CodeForResource_RefResource"]))); }
            public POUsRow[] GetPOUsRows() { if ((this.Table.ChildRelations["Resources_POUs_RefResource"] == null)) { return new POUsRow[0]; } return ((POUsRow[])(base.GetChildRows(this.Table.ChildRelations["Resources_POUs_RefResource"]))); }
        }
        [global::System.Serializable()]
        public partial class ConfigurationsDataTable : global::System.Data.TypedTableBase<ConfigurationsRow> {
            private global::System.Data.DataColumn columnRefConfiguration;
            private global::System.Data.DataColumn columnRefProject;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnVSCStatus;
            private global::System.Data.DataColumn columnIsGaltabex;
            private global::System.Data.DataColumn columnOnlineBehavior;
            private global::System.Data.DataColumn columnIsEnhanced;
            private global::System.Data.DataColumn columnIsEnhancedTarget;
            private global::System.Data.DataColumn columnSupportIEC61850;
            public ConfigurationsDataTable() { this.TableName = "Configurations"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConfigurationsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefConfigurationColumn { get { return this.columnRefConfiguration; } }
            public global::System.Data.DataColumn RefProjectColumn { get { return this.columnRefProject; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn PasswordColumn { get { return this.columnPassword; } }
            public global::System.Data.DataColumn VSCStatusColumn { get { return this.columnVSCStatus; } }
            public global::System.Data.DataColumn IsGaltabexColumn { get { return this.columnIsGaltabex; } }
            public global::System.Data.DataColumn OnlineBehaviorColumn { get { return this.columnOnlineBehavior; } }
            public global::System.Data.DataColumn IsEnhancedColumn { get { return this.columnIsEnhanced; } }
            public global::System.Data.DataColumn IsEnhancedTargetColumn { get { return this.columnIsEnhancedTarget; } }
            public global::System.Data.DataColumn SupportIEC61850Column { get { return this.columnSupportIEC61850; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConfigurationsRow this[int index] { get { return ((ConfigurationsRow)(this.Rows[index])); } }
            public void AddConfigurationsRow(ConfigurationsRow row) { this.Rows.Add(row); }
            public ConfigurationsRow NewConfigurationsRow() { return ((ConfigurationsRow)(this.NewRow())); }
            public void RemoveConfigurationsRow(ConfigurationsRow row) { this.Rows.Remove(row); }
            public ConfigurationsRow FindByRefConfiguration(int RefConfiguration) { return ((ConfigurationsRow)(this.Rows.Find(new object[] { RefConfiguration }))); }
            public override global::System.Data.DataTable Clone() { ConfigurationsDataTable cln = ((ConfigurationsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ConfigurationsDataTable(); }
            internal void InitVars() {
                this.columnRefConfiguration = base.Columns["RefConfiguration"];
                this.columnRefProject = base.Columns["RefProject"];
                this.columnName = base.Columns["Name"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnComment = base.Columns["Comment"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnPassword = base.Columns["Password"];
                this.columnVSCStatus = base.Columns["VSCStatus"];
                this.columnIsGaltabex = base.Columns["IsGaltabex"];
                this.columnOnlineBehavior = base.Columns["OnlineBehavior"];
                this.columnIsEnhanced = base.Columns["IsEnhanced"];
                this.columnIsEnhancedTarget = base.Columns["IsEnhancedTarget"];
                this.columnSupportIEC61850 = base.Columns["SupportIEC61850"];
            }
            private void InitClass() {
                this.columnRefConfiguration = new global::System.Data.DataColumn("RefConfiguration", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConfiguration);
                this.columnRefProject = new global::System.Data.DataColumn("RefProject", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefProject);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnVSCStatus = new global::System.Data.DataColumn("VSCStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVSCStatus);
                this.columnIsGaltabex = new global::System.Data.DataColumn("IsGaltabex", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsGaltabex);
                this.columnOnlineBehavior = new global::System.Data.DataColumn("OnlineBehavior", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineBehavior);
                this.columnIsEnhanced = new global::System.Data.DataColumn("IsEnhanced", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsEnhanced);
                this.columnIsEnhancedTarget = new global::System.Data.DataColumn("IsEnhancedTarget", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsEnhancedTarget);
                this.columnSupportIEC61850 = new global::System.Data.DataColumn("SupportIEC61850", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSupportIEC61850);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefConfiguration }, true));
                this.columnRefConfiguration.AutoIncrement = true;
                this.columnRefConfiguration.AutoIncrementSeed = -1;
                this.columnRefConfiguration.AutoIncrementStep = -1;
                this.columnRefConfiguration.AllowDBNull = false;
                this.columnRefConfiguration.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ConfigurationsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ConfigurationsRow); }
        }
        public partial class ConfigurationsRow : global::System.Data.DataRow {
            private ConfigurationsDataTable tableConfigurations;
            internal ConfigurationsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableConfigurations = ((ConfigurationsDataTable)(this.Table)); }
            public int RefConfiguration { get { return ((int)(this[this.tableConfigurations.RefConfigurationColumn])); } set { this[this.tableConfigurations.RefConfigurationColumn] = value; } }
            public int RefProject { get { try { return ((int)(this[this.tableConfigurations.RefProjectColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefProject\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.RefProjectColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableConfigurations.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.NameColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableConfigurations.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.SingleTextLineColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this.tableConfigurations.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.CommentColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this.tableConfigurations.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.RefTargetColumn] = value; } }
            public string Password { get { try { return ((string)(this[this.tableConfigurations.PasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.PasswordColumn] = value; } }
            public string VSCStatus { get { try { return ((string)(this[this.tableConfigurations.VSCStatusColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.VSCStatusColumn] = value; } }
            public bool IsGaltabex { get { try { return ((bool)(this[this.tableConfigurations.IsGaltabexColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsGaltabex\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.IsGaltabexColumn] = value; } }
            public int OnlineBehavior { get { try { return ((int)(this[this.tableConfigurations.OnlineBehaviorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.OnlineBehaviorColumn] = value; } }
            public bool IsEnhanced { get { try { return ((bool)(this[this.tableConfigurations.IsEnhancedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsEnhanced\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.IsEnhancedColumn] = value; } }
            public bool IsEnhancedTarget { get { try { return ((bool)(this[this.tableConfigurations.IsEnhancedTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsEnhancedTarget\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.IsEnhancedTargetColumn] = value; } }
            public bool SupportIEC61850 { get { try { return ((bool)(this[this.tableConfigurations.SupportIEC61850Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SupportIEC61850\' in table \'Configurations\' is DBNull.", e); } } set { this[this.tableConfigurations.SupportIEC61850Column] = value; } }
            public bool IsRefProjectNull() { return this.IsNull(this.tableConfigurations.RefProjectColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableConfigurations.NameColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableConfigurations.SingleTextLineColumn); }
            public bool IsCommentNull() { return this.IsNull(this.tableConfigurations.CommentColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this.tableConfigurations.RefTargetColumn); }
            public bool IsPasswordNull() { return this.IsNull(this.tableConfigurations.PasswordColumn); }
            public bool IsVSCStatusNull() { return this.IsNull(this.tableConfigurations.VSCStatusColumn); }
            public bool IsIsGaltabexNull() { return this.IsNull(this.tableConfigurations.IsGaltabexColumn); }
            public bool IsOnlineBehaviorNull() { return this.IsNull(this.tableConfigurations.OnlineBehaviorColumn); }
            public bool IsIsEnhancedNull() { return this.IsNull(this.tableConfigurations.IsEnhancedColumn); }
            public bool IsIsEnhancedTargetNull() { return this.IsNull(this.tableConfigurations.IsEnhancedTargetColumn); }
            public bool IsSupportIEC61850Null() { return this.IsNull(this.tableConfigurations.SupportIEC61850Column); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_Configurations_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_Configurations_RefTarget"]); } }
            public ProjectRow ProjectRow { get { return ((ProjectRow)(this.GetParentRow(this.Table.ParentRelations["Project_Configurations_RefProject"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Project_Configurations_RefProject"]); } }
            public ConnectionsRow[] GetConnectionsRows() { if ((this.Table.ChildRelations["Configurations_Connections_RefConfiguration"] == null)) { return new ConnectionsRow[0]; } return ((ConnectionsRow[])(base.GetChildRows(this.Table.ChildRelations["Configurations_Connections_RefConfiguration"]))); }
            public ResourcesRow[] GetResourcesRows() { if ((this.Table.ChildRelations["Configurations_Resources_RefConfiguration"] == null)) { return new ResourcesRow[0]; } return ((ResourcesRow[])(base.GetChildRows(this.Table.ChildRelations["Configurations_Resources_RefConfiguration"]))); }
        }
        [global::System.Serializable()]
        public partial class ProjectDataTable : global::System.Data.TypedTableBase<ProjectRow> {
            private global::System.Data.DataColumn columnRefProject;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnVersionNb;
            private global::System.Data.DataColumn columnStatus;
            private global::System.Data.DataColumn columnDBVersion;
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnReadOnly;
            private global::System.Data.DataColumn columnLegacyBindings;
            private global::System.Data.DataColumn columnVSCStatus;
            private global::System.Data.DataColumn columnOnlineBehavior;
            public ProjectDataTable() { this.TableName = "Project"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ProjectDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefProjectColumn { get { return this.columnRefProject; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn VersionNbColumn { get { return this.columnVersionNb; } }
            public global::System.Data.DataColumn StatusColumn { get { return this.columnStatus; } }
            public global::System.Data.DataColumn DBVersionColumn { get { return this.columnDBVersion; } }
            public global::System.Data.DataColumn PasswordColumn { get { return this.columnPassword; } }
            public global::System.Data.DataColumn ReadOnlyColumn { get { return this.columnReadOnly; } }
            public global::System.Data.DataColumn LegacyBindingsColumn { get { return this.columnLegacyBindings; } }
            public global::System.Data.DataColumn VSCStatusColumn { get { return this.columnVSCStatus; } }
            public global::System.Data.DataColumn OnlineBehaviorColumn { get { return this.columnOnlineBehavior; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ProjectRow this[int index] { get { return ((ProjectRow)(this.Rows[index])); } }
            public void AddProjectRow(ProjectRow row) { this.Rows.Add(row); }
            public ProjectRow NewProjectRow() { return ((ProjectRow)(this.NewRow())); }
            public void RemoveProjectRow(ProjectRow row) { this.Rows.Remove(row); }
            public ProjectRow FindByRefProject(int RefProject) { return ((ProjectRow)(this.Rows.Find(new object[] { RefProject }))); }
            public override global::System.Data.DataTable Clone() { ProjectDataTable cln = ((ProjectDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ProjectDataTable(); }
            internal void InitVars() {
                this.columnRefProject = base.Columns["RefProject"];
                this.columnName = base.Columns["Name"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnComment = base.Columns["Comment"];
                this.columnVersionNb = base.Columns["VersionNb"];
                this.columnStatus = base.Columns["Status"];
                this.columnDBVersion = base.Columns["DBVersion"];
                this.columnPassword = base.Columns["Password"];
                this.columnReadOnly = base.Columns["ReadOnly"];
                this.columnLegacyBindings = base.Columns["LegacyBindings"];
                this.columnVSCStatus = base.Columns["VSCStatus"];
                this.columnOnlineBehavior = base.Columns["OnlineBehavior"];
            }
            private void InitClass() {
                this.columnRefProject = new global::System.Data.DataColumn("RefProject", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefProject);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnVersionNb = new global::System.Data.DataColumn("VersionNb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVersionNb);
                this.columnStatus = new global::System.Data.DataColumn("Status", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStatus);
                this.columnDBVersion = new global::System.Data.DataColumn("DBVersion", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDBVersion);
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnReadOnly = new global::System.Data.DataColumn("ReadOnly", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReadOnly);
                this.columnLegacyBindings = new global::System.Data.DataColumn("LegacyBindings", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLegacyBindings);
                this.columnVSCStatus = new global::System.Data.DataColumn("VSCStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVSCStatus);
                this.columnOnlineBehavior = new global::System.Data.DataColumn("OnlineBehavior", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineBehavior);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefProject }, true));
                this.columnRefProject.AutoIncrement = true;
                this.columnRefProject.AutoIncrementSeed = -1;
                this.columnRefProject.AutoIncrementStep = -1;
                this.columnRefProject.AllowDBNull = false;
                this.columnRefProject.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ProjectRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ProjectRow); }
        }
        public partial class ProjectRow : global::System.Data.DataRow {
            private ProjectDataTable tableProject;
            internal ProjectRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableProject = ((ProjectDataTable)(this.Table)); }
            public int RefProject { get { return ((int)(this[this.tableProject.RefProjectColumn])); } set { this[this.tableProject.RefProjectColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableProject.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.NameColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableProject.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.SingleTextLineColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this.tableProject.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.CommentColumn] = value; } }
            public int VersionNb { get { try { return ((int)(this[this.tableProject.VersionNbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VersionNb\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.VersionNbColumn] = value; } }
            public int Status { get { try { return ((int)(this[this.tableProject.StatusColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Status\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.StatusColumn] = value; } }
            public string DBVersion { get { try { return ((string)(this[this.tableProject.DBVersionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DBVersion\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.DBVersionColumn] = value; } }
            public string Password { get { try { return ((string)(this[this.tableProject.PasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.PasswordColumn] = value; } }
            public bool ReadOnly { get { try { return ((bool)(this[this.tableProject.ReadOnlyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.ReadOnlyColumn] = value; } }
            public bool LegacyBindings { get { try { return ((bool)(this[this.tableProject.LegacyBindingsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LegacyBindings\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.LegacyBindingsColumn] = value; } }
            public string VSCStatus { get { try { return ((string)(this[this.tableProject.VSCStatusColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.VSCStatusColumn] = value; } }
            public int OnlineBehavior { get { try { return ((int)(this[this.tableProject.OnlineBehaviorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Project\' is DBNull.", e); } } set { this[this.tableProject.OnlineBehaviorColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableProject.NameColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableProject.SingleTextLineColumn); }
            public bool IsCommentNull() { return this.IsNull(this.tableProject.CommentColumn); }
            public bool IsVersionNbNull() { return this.IsNull(this.tableProject.VersionNbColumn); }
            public bool IsStatusNull() { return this.IsNull(this.tableProject.StatusColumn); }
            public bool IsDBVersionNull() { return this.IsNull(this.tableProject.DBVersionColumn); }
            public bool IsPasswordNull() { return this.IsNull(this.tableProject.PasswordColumn); }
            public bool IsReadOnlyNull() { return this.IsNull(this.tableProject.ReadOnlyColumn); }
            public bool IsLegacyBindingsNull() { return this.IsNull(this.tableProject.LegacyBindingsColumn); }
            public bool IsVSCStatusNull() { return this.IsNull(this.tableProject.VSCStatusColumn); }
            public bool IsOnlineBehaviorNull() { return this.IsNull(this.tableProject.OnlineBehaviorColumn); }
            public ConfigurationsRow[] GetConfigurationsRows() { if ((this.Table.ChildRelations["Project_Configurations_RefProject"] == null)) { return new ConfigurationsRow[0]; } return ((ConfigurationsRow[])(base.GetChildRows(this.Table.ChildRelations["Project_Configurations_RefProject"]))); }
        }
        [global::System.Serializable()]
        public partial class TargetDataTable : global::System.Data.TypedTableBase<TargetRow> {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnTargetDescription;
            private global::System.Data.DataColumn columnCodeType;
            private global::System.Data.DataColumn columnModel;
            private global::System.Data.DataColumn columnByteOrder;
            private global::System.Data.DataColumn columnAlignNumber;
            private global::System.Data.DataColumn columnMaxBlockSize;
            private global::System.Data.DataColumn columnUINT16Size;
            private global::System.Data.DataColumn columnUINT32Size;
            private global::System.Data.DataColumn columnUCHARSize;
            private global::System.Data.DataColumn columnPointerSize;
            private global::System.Data.DataColumn columnFirstVa;
            private global::System.Data.DataColumn columnQuantum;
            private global::System.Data.DataColumn columnEolChar;
            private global::System.Data.DataColumn columnOKReal;
            private global::System.Data.DataColumn columnOKString;
            private global::System.Data.DataColumn columnSM;
            private global::System.Data.DataColumn columnT1;
            private global::System.Data.DataColumn columnT2;
            private global::System.Data.DataColumn columnT3;
            private global::System.Data.DataColumn columnT4;
            private global::System.Data.DataColumn columnT5;
            private global::System.Data.DataColumn columnG1;
            private global::System.Data.DataColumn columnG2;
            private global::System.Data.DataColumn columnG3;
            private global::System.Data.DataColumn columnG4;
            private global::System.Data.DataColumn columnUserData;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnHelp;
            private global::System.Data.DataColumn columnKeyword;
            private global::System.Data.DataColumn columnSysVarCycleDate;
            private global::System.Data.DataColumn columnSysVarCycycTime;
            private global::System.Data.DataColumn columnSysVarCyCurrent;
            private global::System.Data.DataColumn columnSysVarCyMaximum;
            private global::System.Data.DataColumn columnSysVarCyOverFlow;
            private global::System.Data.DataColumn columnSysVarScanCnt;
            private global::System.Data.DataColumn columnSysVarCycleCnt;
            private global::System.Data.DataColumn columnSysVarResMode;
            private global::System.Data.DataColumn columnSysVarCCExec;
            private global::System.Data.DataColumn columnSysVarKVBPerr;
            private global::System.Data.DataColumn columnSysVarKVBCErr;
            private global::System.Data.DataColumn columnSysVarWNGNum;
            private global::System.Data.DataColumn columnSysVarWNGarg;
            private global::System.Data.DataColumn columnSysVarResName;
            private global::System.Data.DataColumn columnStrictAlignt;
            private global::System.Data.DataColumn columnMaxParam;
            private global::System.Data.DataColumn columnSysVarWNGCMD;
            private global::System.Data.DataColumn columnSysVarWNGCMPTNM;
            private global::System.Data.DataColumn columnIsGaltabex;
            private global::System.Data.DataColumn columnFeatures;
            private global::System.Data.DataColumn columnIsEnhancedTarget;
            private global::System.Data.DataColumn columnImage;
            public TargetDataTable() { this.TableName = "Target"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn TargetDescriptionColumn { get { return this.columnTargetDescription; } }
            public global::System.Data.DataColumn CodeTypeColumn { get { return this.columnCodeType; } }
            public global::System.Data.DataColumn ModelColumn { get { return this.columnModel; } }
            public global::System.Data.DataColumn ByteOrderColumn { get { return this.columnByteOrder; } }
            public global::System.Data.DataColumn AlignNumberColumn { get { return this.columnAlignNumber; } }
            public global::System.Data.DataColumn MaxBlockSizeColumn { get { return this.columnMaxBlockSize; } }
            public global::System.Data.DataColumn UINT16SizeColumn { get { return this.columnUINT16Size; } }
            public global::System.Data.DataColumn UINT32SizeColumn { get { return this.columnUINT32Size; } }
            public global::System.Data.DataColumn UCHARSizeColumn { get { return this.columnUCHARSize; } }
            public global::System.Data.DataColumn PointerSizeColumn { get { return this.columnPointerSize; } }
            public global::System.Data.DataColumn FirstVaColumn { get { return this.columnFirstVa; } }
            public global::System.Data.DataColumn QuantumColumn { get { return this.columnQuantum; } }
            public global::System.Data.DataColumn EolCharColumn { get { return this.columnEolChar; } }
            public global::System.Data.DataColumn OKRealColumn { get { return this.columnOKReal; } }
            public global::System.Data.DataColumn OKStringColumn { get { return this.columnOKString; } }
            public global::System.Data.DataColumn SMColumn { get { return this.columnSM; } }
            public global::System.Data.DataColumn T1Column { get { return this.columnT1; } }
            public global::System.Data.DataColumn T2Column { get { return this.columnT2; } }
            public global::System.Data.DataColumn T3Column { get { return this.columnT3; } }
            public global::System.Data.DataColumn T4Column { get { return this.columnT4; } }
            public global::System.Data.DataColumn T5Column { get { return this.columnT5; } }
            public global::System.Data.DataColumn G1Column { get { return this.columnG1; } }
            public global::System.Data.DataColumn G2Column { get { return this.columnG2; } }
            public global::System.Data.DataColumn G3Column { get { return this.columnG3; } }
            public global::System.Data.DataColumn G4Column { get { return this.columnG4; } }
            public global::System.Data.DataColumn UserDataColumn { get { return this.columnUserData; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            public global::System.Data.DataColumn KeywordColumn { get { return this.columnKeyword; } }
            public global::System.Data.DataColumn SysVarCycleDateColumn { get { return this.columnSysVarCycleDate; } }
            public global::System.Data.DataColumn SysVarCycycTimeColumn { get { return this.columnSysVarCycycTime; } }
            public global::System.Data.DataColumn SysVarCyCurrentColumn { get { return this.columnSysVarCyCurrent; } }
            public global::System.Data.DataColumn SysVarCyMaximumColumn { get { return this.columnSysVarCyMaximum; } }
            public global::System.Data.DataColumn SysVarCyOverFlowColumn { get { return this.columnSysVarCyOverFlow; } }
            public global::System.Data.DataColumn SysVarScanCntColumn { get { return this.columnSysVarScanCnt; } }
            public global::System.Data.DataColumn SysVarCycleCntColumn { get { return this.columnSysVarCycleCnt; } }
            public global::System.Data.DataColumn SysVarResModeColumn { get { return this.columnSysVarResMode; } }
            public global::System.Data.DataColumn SysVarCCExecColumn { get { return this.columnSysVarCCExec; } }
            public global::System.Data.DataColumn SysVarKVBPerrColumn { get { return this.columnSysVarKVBPerr; } }
            public global::System.Data.DataColumn SysVarKVBCErrColumn { get { return this.columnSysVarKVBCErr; } }
            public global::System.Data.DataColumn SysVarWNGNumColumn { get { return this.columnSysVarWNGNum; } }
            public global::System.Data.DataColumn SysVarWNGargColumn { get { return this.columnSysVarWNGarg; } }
            public global::System.Data.DataColumn SysVarResNameColumn { get { return this.columnSysVarResName; } }
            public global::System.Data.DataColumn StrictAligntColumn { get { return this.columnStrictAlignt; } }
            public global::System.Data.DataColumn MaxParamColumn { get { return this.columnMaxParam; } }
            public global::System.Data.DataColumn SysVarWNGCMDColumn { get { return this.columnSysVarWNGCMD; } }
            public global::System.Data.DataColumn SysVarWNGCMPTNMColumn { get { return this.columnSysVarWNGCMPTNM; } }
            public global::System.Data.DataColumn IsGaltabexColumn { get { return this.columnIsGaltabex; } }
            public global::System.Data.DataColumn FeaturesColumn { get { return this.columnFeatures; } }
            public global::System.Data.DataColumn IsEnhancedTargetColumn { get { return this.columnIsEnhancedTarget; } }
            public global::System.Data.DataColumn ImageColumn { get { return this.columnImage; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetRow this[int index] { get { return ((TargetRow)(this.Rows[index])); } }
            public void AddTargetRow(TargetRow row) { this.Rows.Add(row); }
            public TargetRow NewTargetRow() { return ((TargetRow)(this.NewRow())); }
            public void RemoveTargetRow(TargetRow row) { this.Rows.Remove(row); }
            public TargetRow FindByRefTarget(int RefTarget) { return ((TargetRow)(this.Rows.Find(new object[] { RefTarget }))); }
            public override global::System.Data.DataTable Clone() { TargetDataTable cln = ((TargetDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new TargetDataTable(); }
            internal void InitVars() {
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnName = base.Columns["Name"];
                this.columnTargetDescription = base.Columns["TargetDescription"];
                this.columnCodeType = base.Columns["CodeType"];
                this.columnModel = base.Columns["Model"];
                this.columnByteOrder = base.Columns["ByteOrder"];
                this.columnAlignNumber = base.Columns["AlignNumber"];
                this.columnMaxBlockSize = base.Columns["MaxBlockSize"];
                this.columnUINT16Size = base.Columns["UINT16Size"];
                this.columnUINT32Size = base.Columns["UINT32Size"];
                this.columnUCHARSize = base.Columns["UCHARSize"];
                this.columnPointerSize = base.Columns["PointerSize"];
                this.columnFirstVa = base.Columns["FirstVa"];
                this.columnQuantum = base.Columns["Quantum"];
                this.columnEolChar = base.Columns["EolChar"];
                this.columnOKReal = base.Columns["OKReal"];
                this.columnOKString = base.Columns["OKString"];
                this.columnSM = base.Columns["SM"];
                this.columnT1 = base.Columns["T1"];
                this.columnT2 = base.Columns["T2"];
                this.columnT3 = base.Columns["T3"];
                this.columnT4 = base.Columns["T4"];
                this.columnT5 = base.Columns["T5"];
                this.columnG1 = base.Columns["G1"];
                this.columnG2 = base.Columns["G2"];
                this.columnG3 = base.Columns["G3"];
                this.columnG4 = base.Columns["G4"];
                this.columnUserData = base.Columns["UserData"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnHelp = base.Columns["Help"];
                this.columnKeyword = base.Columns["Keyword"];
                this.columnSysVarCycleDate = base.Columns["SysVarCycleDate"];
                this.columnSysVarCycycTime = base.Columns["SysVarCycycTime"];
                this.columnSysVarCyCurrent = base.Columns["SysVarCyCurrent"];
                this.columnSysVarCyMaximum = base.Columns["SysVarCyMaximum"];
                this.columnSysVarCyOverFlow = base.Columns["SysVarCyOverFlow"];
                this.columnSysVarScanCnt = base.Columns["SysVarScanCnt"];
                this.columnSysVarCycleCnt = base.Columns["SysVarCycleCnt"];
                this.columnSysVarResMode = base.Columns["SysVarResMode"];
                this.columnSysVarCCExec = base.Columns["SysVarCCExec"];
                this.columnSysVarKVBPerr = base.Columns["SysVarKVBPerr"];
                this.columnSysVarKVBCErr = base.Columns["SysVarKVBCErr"];
                this.columnSysVarWNGNum = base.Columns["SysVarWNGNum"];
                this.columnSysVarWNGarg = base.Columns["SysVarWNGarg"];
                this.columnSysVarResName = base.Columns["SysVarResName"];
                this.columnStrictAlignt = base.Columns["StrictAlignt"];
                this.columnMaxParam = base.Columns["MaxParam"];
                this.columnSysVarWNGCMD = base.Columns["SysVarWNGCMD"];
                this.columnSysVarWNGCMPTNM = base.Columns["SysVarWNGCMPTNM"];
                this.columnIsGaltabex = base.Columns["IsGaltabex"];
                this.columnFeatures = base.Columns["Features"];
                this.columnIsEnhancedTarget = base.Columns["IsEnhancedTarget"];
                this.columnImage = base.Columns["Image"];
            }
            private void InitClass() {
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnTargetDescription = new global::System.Data.DataColumn("TargetDescription", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTargetDescription);
                this.columnCodeType = new global::System.Data.DataColumn("CodeType", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCodeType);
                this.columnModel = new global::System.Data.DataColumn("Model", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnModel);
                this.columnByteOrder = new global::System.Data.DataColumn("ByteOrder", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnByteOrder);
                this.columnAlignNumber = new global::System.Data.DataColumn("AlignNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlignNumber);
                this.columnMaxBlockSize = new global::System.Data.DataColumn("MaxBlockSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxBlockSize);
                this.columnUINT16Size = new global::System.Data.DataColumn("UINT16Size", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUINT16Size);
                this.columnUINT32Size = new global::System.Data.DataColumn("UINT32Size", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUINT32Size);
                this.columnUCHARSize = new global::System.Data.DataColumn("UCHARSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUCHARSize);
                this.columnPointerSize = new global::System.Data.DataColumn("PointerSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPointerSize);
                this.columnFirstVa = new global::System.Data.DataColumn("FirstVa", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFirstVa);
                this.columnQuantum = new global::System.Data.DataColumn("Quantum", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnQuantum);
                this.columnEolChar = new global::System.Data.DataColumn("EolChar", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEolChar);
                this.columnOKReal = new global::System.Data.DataColumn("OKReal", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOKReal);
                this.columnOKString = new global::System.Data.DataColumn("OKString", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOKString);
                this.columnSM = new global::System.Data.DataColumn("SM", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSM);
                this.columnT1 = new global::System.Data.DataColumn("T1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT1);
                this.columnT2 = new global::System.Data.DataColumn("T2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT2);
                this.columnT3 = new global::System.Data.DataColumn("T3", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT3);
                this.columnT4 = new global::System.Data.DataColumn("T4", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT4);
                this.columnT5 = new global::System.Data.DataColumn("T5", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnT5);
                this.columnG1 = new global::System.Data.DataColumn("G1", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnG1);
                this.columnG2 = new global::System.Data.DataColumn("G2", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnG2);
                this.columnG3 = new global::System.Data.DataColumn("G3", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnG3);
                this.columnG4 = new global::System.Data.DataColumn("G4", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnG4);
                this.columnUserData = new global::System.Data.DataColumn("UserData", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserData);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnHelp = new global::System.Data.DataColumn("Help", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHelp);
                this.columnKeyword = new global::System.Data.DataColumn("Keyword", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKeyword);
                this.columnSysVarCycleDate = new global::System.Data.DataColumn("SysVarCycleDate", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCycleDate);
                this.columnSysVarCycycTime = new global::System.Data.DataColumn("SysVarCycycTime", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCycycTime);
                this.columnSysVarCyCurrent = new global::System.Data.DataColumn("SysVarCyCurrent", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCyCurrent);
                this.columnSysVarCyMaximum = new global::System.Data.DataColumn("SysVarCyMaximum", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCyMaximum);
                this.columnSysVarCyOverFlow = new global::System.Data.DataColumn("SysVarCyOverFlow", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCyOverFlow);
                this.columnSysVarScanCnt = new global::System.Data.DataColumn("SysVarScanCnt", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarScanCnt);
                this.columnSysVarCycleCnt = new global::System.Data.DataColumn("SysVarCycleCnt", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCycleCnt);
                this.columnSysVarResMode = new global::System.Data.DataColumn("SysVarResMode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarResMode);
                this.columnSysVarCCExec = new global::System.Data.DataColumn("SysVarCCExec", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarCCExec);
                this.columnSysVarKVBPerr = new global::System.Data.DataColumn("SysVarKVBPerr", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarKVBPerr);
                this.columnSysVarKVBCErr = new global::System.Data.DataColumn("SysVarKVBCErr", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarKVBCErr);
                this.columnSysVarWNGNum = new global::System.Data.DataColumn("SysVarWNGNum", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarWNGNum);
                this.columnSysVarWNGarg = new global::System.Data.DataColumn("SysVarWNGarg", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarWNGarg);
                this.columnSysVarResName = new global::System.Data.DataColumn("SysVarResName", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarResName);
                this.columnStrictAlignt = new global::System.Data.DataColumn("StrictAlignt", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrictAlignt);
                this.columnMaxParam = new global::System.Data.DataColumn("MaxParam", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMaxParam);
                this.columnSysVarWNGCMD = new global::System.Data.DataColumn("SysVarWNGCMD", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarWNGCMD);
                this.columnSysVarWNGCMPTNM = new global::System.Data.DataColumn("SysVarWNGCMPTNM", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSysVarWNGCMPTNM);
                this.columnIsGaltabex = new global::System.Data.DataColumn("IsGaltabex", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsGaltabex);
                this.columnFeatures = new global::System.Data.DataColumn("Features", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFeatures);
                this.columnIsEnhancedTarget = new global::System.Data.DataColumn("IsEnhancedTarget", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsEnhancedTarget);
                this.columnImage = new global::System.Data.DataColumn("Image", typeof(byte[]), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnImage);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefTarget }, true));
                this.columnRefTarget.AutoIncrement = true;
                this.columnRefTarget.AutoIncrementSeed = -1;
                this.columnRefTarget.AutoIncrementStep = -1;
                this.columnRefTarget.AllowDBNull = false;
                this.columnRefTarget.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new TargetRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(TargetRow); }
        }
        public partial class TargetRow : global::System.Data.DataRow {
            private TargetDataTable tableTarget;
            internal TargetRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTarget = ((TargetDataTable)(this.Table)); }
            public int RefTarget { get { return ((int)(this[this.tableTarget.RefTargetColumn])); } set { this[this.tableTarget.RefTargetColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableTarget.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.NameColumn] = value; } }
            public string TargetDescription { get { try { return ((string)(this[this.tableTarget.TargetDescriptionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'TargetDescription\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.TargetDescriptionColumn] = value; } }
            public string CodeType { get { try { return ((string)(this[this.tableTarget.CodeTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CodeType\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.CodeTypeColumn] = value; } }
            public int Model { get { try { return ((int)(this[this.tableTarget.ModelColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Model\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.ModelColumn] = value; } }
            public int ByteOrder { get { try { return ((int)(this[this.tableTarget.ByteOrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ByteOrder\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.ByteOrderColumn] = value; } }
            public int AlignNumber { get { try { return ((int)(this[this.tableTarget.AlignNumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'AlignNumber\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.AlignNumberColumn] = value; } }
            public int MaxBlockSize { get { try { return ((int)(this[this.tableTarget.MaxBlockSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'MaxBlockSize\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.MaxBlockSizeColumn] = value; } }
            public int UINT16Size { get { try { return ((int)(this[this.tableTarget.UINT16SizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UINT16Size\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.UINT16SizeColumn] = value; } }
            public int UINT32Size { get { try { return ((int)(this[this.tableTarget.UINT32SizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UINT32Size\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.UINT32SizeColumn] = value; } }
            public int UCHARSize { get { try { return ((int)(this[this.tableTarget.UCHARSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UCHARSize\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.UCHARSizeColumn] = value; } }
            public int PointerSize { get { try { return ((int)(this[this.tableTarget.PointerSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'PointerSize\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.PointerSizeColumn] = value; } }
            public int FirstVa { get { try { return ((int)(this[this.tableTarget.FirstVaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FirstVa\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.FirstVaColumn] = value; } }
            public int Quantum { get { try { return ((int)(this[this.tableTarget.QuantumColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Quantum\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.QuantumColumn] = value; } }
            public string EolChar { get { try { return ((string)(this[this.tableTarget.EolCharColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EolChar\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.EolCharColumn] = value; } }
            public bool OKReal { get { try { return ((bool)(this[this.tableTarget.OKRealColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OKReal\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.OKRealColumn] = value; } }
            public bool OKString { get { try { return ((bool)(this[this.tableTarget.OKStringColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OKString\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.OKStringColumn] = value; } }
            public int SM { get { try { return ((int)(this[this.tableTarget.SMColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SM\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SMColumn] = value; } }
            public int T1 { get { try { return ((int)(this[this.tableTarget.T1Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'T1\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.T1Column] = value; } }
            public int T2 { get { try { return ((int)(this[this.tableTarget.T2Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'T2\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.T2Column] = value; } }
            public int T3 { get { try { return ((int)(this[this.tableTarget.T3Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'T3\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.T3Column] = value; } }
            public int T4 { get { try { return ((int)(this[this.tableTarget.T4Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'T4\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.T4Column] = value; } }
            public int T5 { get { try { return ((int)(this[this.tableTarget.T5Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'T5\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.T5Column] = value; } }
            public int G1 { get { try { return ((int)(this[this.tableTarget.G1Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'G1\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.G1Column] = value; } }
            public int G2 { get { try { return ((int)(this[this.tableTarget.G2Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'G2\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.G2Column] = value; } }
            public int G3 { get { try { return ((int)(this[this.tableTarget.G3Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'G3\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.G3Column] = value; } }
            public int G4 { get { try { return ((int)(this[this.tableTarget.G4Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'G4\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.G4Column] = value; } }
            public bool UserData { get { try { return ((bool)(this[this.tableTarget.UserDataColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UserData\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.UserDataColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableTarget.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SingleTextLineColumn] = value; } }
            public string Help { get { try { return ((string)(this[this.tableTarget.HelpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.HelpColumn] = value; } }
            public string Keyword { get { try { return ((string)(this[this.tableTarget.KeywordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.KeywordColumn] = value; } }
            public int SysVarCycleDate { get { try { return ((int)(this[this.tableTarget.SysVarCycleDateColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycleDate\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCycleDateColumn] = value; } }
            public int SysVarCycycTime { get { try { return ((int)(this[this.tableTarget.SysVarCycycTimeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycycTime\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCycycTimeColumn] = value; } }
            public int SysVarCyCurrent { get { try { return ((int)(this[this.tableTarget.SysVarCyCurrentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyCurrent\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCyCurrentColumn] = value; } }
            public int SysVarCyMaximum { get { try { return ((int)(this[this.tableTarget.SysVarCyMaximumColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyMaximum\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCyMaximumColumn] = value; } }
            public int SysVarCyOverFlow { get { try { return ((int)(this[this.tableTarget.SysVarCyOverFlowColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCyOverFlow\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCyOverFlowColumn] = value; } }
            public int SysVarScanCnt { get { try { return ((int)(this[this.tableTarget.SysVarScanCntColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarScanCnt\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarScanCntColumn] = value; } }
            public int SysVarCycleCnt { get { try { return ((int)(this[this.tableTarget.SysVarCycleCntColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCycleCnt\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCycleCntColumn] = value; } }
            public int SysVarResMode { get { try { return ((int)(this[this.tableTarget.SysVarResModeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarResMode\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarResModeColumn] = value; } }
            public int SysVarCCExec { get { try { return ((int)(this[this.tableTarget.SysVarCCExecColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarCCExec\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarCCExecColumn] = value; } }
            public int SysVarKVBPerr { get { try { return ((int)(this[this.tableTarget.SysVarKVBPerrColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarKVBPerr\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarKVBPerrColumn] = value; } }
            public int SysVarKVBCErr { get { try { return ((int)(this[this.tableTarget.SysVarKVBCErrColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarKVBCErr\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarKVBCErrColumn] = value; } }
            public int SysVarWNGNum { get { try { return ((int)(this[this.tableTarget.SysVarWNGNumColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGNum\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarWNGNumColumn] = value; } }
            public int SysVarWNGarg { get { try { return ((int)(this[this.tableTarget.SysVarWNGargColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGarg\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarWNGargColumn] = value; } }
            public int SysVarResName { get { try { return ((int)(this[this.tableTarget.SysVarResNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarResName\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarResNameColumn] = value; } }
            public bool StrictAlignt { get { try { return ((bool)(this[this.tableTarget.StrictAligntColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StrictAlignt\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.StrictAligntColumn] = value; } }
            public int MaxParam { get { try { return ((int)(this[this.tableTarget.MaxParamColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'MaxParam\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.MaxParamColumn] = value; } }
            public int SysVarWNGCMD { get { try { return ((int)(this[this.tableTarget.SysVarWNGCMDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGCMD\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarWNGCMDColumn] = value; } }
            public int SysVarWNGCMPTNM { get { try { return ((int)(this[this.tableTarget.SysVarWNGCMPTNMColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SysVarWNGCMPTNM\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.SysVarWNGCMPTNMColumn] = value; } }
            public bool IsGaltabex { get { try { return ((bool)(this[this.tableTarget.IsGaltabexColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsGaltabex\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.IsGaltabexColumn] = value; } }
            public string Features { get { try { return ((string)(this[this.tableTarget.FeaturesColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Features\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.FeaturesColumn] = value; } }
            public bool IsEnhancedTarget { get { try { return ((bool)(this[this.tableTarget.IsEnhancedTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsEnhancedTarget\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.IsEnhancedTargetColumn] = value; } }
            public byte[] Image { get { try { return ((byte[])(this[this.tableTarget.ImageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Image\' in table \'Target\' is DBNull.", e); } } set { this[this.tableTarget.ImageColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTarget.NameColumn); }
            public bool IsTargetDescriptionNull() { return this.IsNull(this.tableTarget.TargetDescriptionColumn); }
            public bool IsCodeTypeNull() { return this.IsNull(this.tableTarget.CodeTypeColumn); }
            public bool IsModelNull() { return this.IsNull(this.tableTarget.ModelColumn); }
            public bool IsByteOrderNull() { return this.IsNull(this.tableTarget.ByteOrderColumn); }
            public bool IsAlignNumberNull() { return this.IsNull(this.tableTarget.AlignNumberColumn); }
            public bool IsMaxBlockSizeNull() { return this.IsNull(this.tableTarget.MaxBlockSizeColumn); }
            public bool IsUINT16SizeNull() { return this.IsNull(this.tableTarget.UINT16SizeColumn); }
            public bool IsUINT32SizeNull() { return this.IsNull(this.tableTarget.UINT32SizeColumn); }
            public bool IsUCHARSizeNull() { return this.IsNull(this.tableTarget.UCHARSizeColumn); }
            public bool IsPointerSizeNull() { return this.IsNull(this.tableTarget.PointerSizeColumn); }
            public bool IsFirstVaNull() { return this.IsNull(this.tableTarget.FirstVaColumn); }
            public bool IsQuantumNull() { return this.IsNull(this.tableTarget.QuantumColumn); }
            public bool IsEolCharNull() { return this.IsNull(this.tableTarget.EolCharColumn); }
            public bool IsOKRealNull() { return this.IsNull(this.tableTarget.OKRealColumn); }
            public bool IsOKStringNull() { return this.IsNull(this.tableTarget.OKStringColumn); }
            public bool IsSMNull() { return this.IsNull(this.tableTarget.SMColumn); }
            public bool IsT1Null() { return this.IsNull(this.tableTarget.T1Column); }
            public bool IsT2Null() { return this.IsNull(this.tableTarget.T2Column); }
            public bool IsT3Null() { return this.IsNull(this.tableTarget.T3Column); }
            public bool IsT4Null() { return this.IsNull(this.tableTarget.T4Column); }
            public bool IsT5Null() { return this.IsNull(this.tableTarget.T5Column); }
            public bool IsG1Null() { return this.IsNull(this.tableTarget.G1Column); }
            public bool IsG2Null() { return this.IsNull(this.tableTarget.G2Column); }
            public bool IsG3Null() { return this.IsNull(this.tableTarget.G3Column); }
            public bool IsG4Null() { return this.IsNull(this.tableTarget.G4Column); }
            public bool IsUserDataNull() { return this.IsNull(this.tableTarget.UserDataColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableTarget.SingleTextLineColumn); }
            public bool IsHelpNull() { return this.IsNull(this.tableTarget.HelpColumn); }
            public bool IsKeywordNull() { return this.IsNull(this.tableTarget.KeywordColumn); }
            public bool IsSysVarCycleDateNull() { return this.IsNull(this.tableTarget.SysVarCycleDateColumn); }
            public bool IsSysVarCycycTimeNull() { return this.IsNull(this.tableTarget.SysVarCycycTimeColumn); }
            public bool IsSysVarCyCurrentNull() { return this.IsNull(this.tableTarget.SysVarCyCurrentColumn); }
            public bool IsSysVarCyMaximumNull() { return this.IsNull(this.tableTarget.SysVarCyMaximumColumn); }
            public bool IsSysVarCyOverFlowNull() { return this.IsNull(this.tableTarget.SysVarCyOverFlowColumn); }
            public bool IsSysVarScanCntNull() { return this.IsNull(this.tableTarget.SysVarScanCntColumn); }
            public bool IsSysVarCycleCntNull() { return this.IsNull(this.tableTarget.SysVarCycleCntColumn); }
            public bool IsSysVarResModeNull() { return this.IsNull(this.tableTarget.SysVarResModeColumn); }
            public bool IsSysVarCCExecNull() { return this.IsNull(this.tableTarget.SysVarCCExecColumn); }
            public bool IsSysVarKVBPerrNull() { return this.IsNull(this.tableTarget.SysVarKVBPerrColumn); }
            public bool IsSysVarKVBCErrNull() { return this.IsNull(this.tableTarget.SysVarKVBCErrColumn); }
            public bool IsSysVarWNGNumNull() { return this.IsNull(this.tableTarget.SysVarWNGNumColumn); }
            public bool IsSysVarWNGargNull() { return this.IsNull(this.tableTarget.SysVarWNGargColumn); }
            public bool IsSysVarResNameNull() { return this.IsNull(this.tableTarget.SysVarResNameColumn); }
            public bool IsStrictAligntNull() { return this.IsNull(this.tableTarget.StrictAligntColumn); }
            public bool IsMaxParamNull() { return this.IsNull(this.tableTarget.MaxParamColumn); }
            public bool IsSysVarWNGCMDNull() { return this.IsNull(this.tableTarget.SysVarWNGCMDColumn); }
            public bool IsSysVarWNGCMPTNMNull() { return this.IsNull(this.tableTarget.SysVarWNGCMPTNMColumn); }
            public bool IsIsGaltabexNull() { return this.IsNull(this.tableTarget.IsGaltabexColumn); }
            public bool IsFeaturesNull() { return this.IsNull(this.tableTarget.FeaturesColumn); }
            public bool IsIsEnhancedTargetNull() { return this.IsNull(this.tableTarget.IsEnhancedTargetColumn); }
            public bool IsImageNull() { return this.IsNull(this.tableTarget.ImageColumn); }
            public TargetPOUListRow[] GetTargetPOUListRows() { if ((this.Table.ChildRelations["Target_TargetPOUList_RefTarget"] == null)) { return new TargetPOUListRow[0]; } return ((TargetPOUListRow[])(base.GetChildRows(this.Table.ChildRelations["Target_TargetPOUList_RefTarget"]))); }
            public User_defined_system_variablesRow[] GetUser_defined_system_variablesRows() { if ((this.Table.ChildRelations["FK_Target_User defined system variables"] == null)) { return new User_defined_system_variablesRow[0]; } return ((User_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_User defined system variables"]))); }
            public InterruptRow[] GetInterruptRows() { if ((this.Table.ChildRelations["FK_Target_Interrupt"] == null)) { return new InterruptRow[0]; } return ((InterruptRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_Interrupt"]))); }
            public TargetCustomFieldsRow[] GetTargetCustomFieldsRows() { if ((this.Table.ChildRelations["FK_Target_TargetCustomFields"] == null)) { return new TargetCustomFieldsRow[0]; } return ((TargetCustomFieldsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetCustomFields"]))); }
            public TargetFeatureSupportRow[] GetTargetFeatureSupportRows() { if ((this.Table.ChildRelations["FK_Target_TargetFeatureSupport"] == null)) { return new TargetFeatureSupportRow[0]; } return ((TargetFeatureSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetFeatureSupport"]))); }
            public TargetLanguageSupportRow[] GetTargetLanguageSupportRows() { if ((this.Table.ChildRelations["FK_Target_TargetLanguageSupport"] == null)) { return new TargetLanguageSupportRow[0]; } return ((TargetLanguageSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetLanguageSupport"]))); }
            public TargetStdPOUSupportRow[] GetTargetStdPOUSupportRows() { if ((this.Table.ChildRelations["FK_Target_TargetStdPOUSupport"] == null)) { return new TargetStdPOUSupportRow[0]; } return ((TargetStdPOUSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetStdPOUSupport"]))); }
            public TargetDataTypeSupportRow[] GetTargetDataTypeSupportRows() { if ((this.Table.ChildRelations["FK_Target_TargetDataTypeSupport"] == null)) { return new TargetDataTypeSupportRow[0]; } return ((TargetDataTypeSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetDataTypeSupport"]))); }
            public ConfigurationsRow[] GetConfigurationsRows() { if ((this.Table.ChildRelations["Target_Configurations_RefTarget"] == null)) { return new ConfigurationsRow[0]; } return ((ConfigurationsRow[])(base.GetChildRows(this.Table.ChildRelations["Target_Configurations_RefTarget"]))); }
            public ResParaRow[] GetResParaRows() { if ((this.Table.ChildRelations["Target_ResPara_RefTarget"] == null)) { return new ResParaRow[0]; } return ((ResParaRow[])(base.GetChildRows(this.Table.ChildRelations["Target_ResPara_RefTarget"]))); }
            public NetworkListRow[] GetNetworkListRows() { if ((this.Table.ChildRelations["Target_NetworkList_RefTarget"] == null)) { return new NetworkListRow[0]; } return ((NetworkListRow[])(base.GetChildRows(this.Table.ChildRelations["Target_NetworkList_RefTarget"]))); }
            public Code_for_targetRow[] GetCode_for_targetRows() { if ((this.Table.ChildRelations["Target_CodeForTarget_RefTarget"] == null)) { return new Code_for_targetRow[0]; } return ((Code_for_targetRow[])(base.GetChildRows(this.Table.ChildRelations["Target_CodeForTarget_RefTarget"]))); }
            public _I_O_deviceRow[] _GetI_O_deviceRows() { if ((this.Table.ChildRelations["Target_I/ODevice_RefTarget"] == null)) { return new _I_O_deviceRow[0]; } return ((_I_O_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["Target_I/ODevice_RefTarget"]))); }
        }
        [global::System.Serializable()]
        public partial class NetworkDataTable : global::System.Data.TypedTableBase<NetworkRow> {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            private global::System.Data.DataColumn columnUsedForBinding;
            public NetworkDataTable() { this.TableName = "Network"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal NetworkDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            public global::System.Data.DataColumn UsedForBindingColumn { get { return this.columnUsedForBinding; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public NetworkRow this[int index] { get { return ((NetworkRow)(this.Rows[index])); } }
            public void AddNetworkRow(NetworkRow row) { this.Rows.Add(row); }
            public NetworkRow NewNetworkRow() { return ((NetworkRow)(this.NewRow())); }
            public void RemoveNetworkRow(NetworkRow row) { this.Rows.Remove(row); }
            public NetworkRow FindByRefNet(int RefNet) { return ((NetworkRow)(this.Rows.Find(new object[] { RefNet }))); }
            public override global::System.Data.DataTable Clone() { NetworkDataTable cln = ((NetworkDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new NetworkDataTable(); }
            internal void InitVars() {
                this.columnRefNet = base.Columns["RefNet"];
                this.columnName = base.Columns["Name"];
                this.columnLocalNet = base.Columns["LocalNet"];
                this.columnDistributedNet = base.Columns["DistributedNet"];
                this.columnUsedForBinding = base.Columns["UsedForBinding"];
            }
            private void InitClass() {
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnLocalNet = new global::System.Data.DataColumn("LocalNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocalNet);
                this.columnDistributedNet = new global::System.Data.DataColumn("DistributedNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDistributedNet);
                this.columnUsedForBinding = new global::System.Data.DataColumn("UsedForBinding", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUsedForBinding);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefNet }, true));
                this.columnRefNet.AutoIncrement = true;
                this.columnRefNet.AutoIncrementSeed = -1;
                this.columnRefNet.AutoIncrementStep = -1;
                this.columnRefNet.AllowDBNull = false;
                this.columnRefNet.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new NetworkRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(NetworkRow); }
        }
        public partial class NetworkRow : global::System.Data.DataRow {
            private NetworkDataTable tableNetwork;
            internal NetworkRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNetwork = ((NetworkDataTable)(this.Table)); }
            public int RefNet { get { return ((int)(this[this.tableNetwork.RefNetColumn])); } set { this[this.tableNetwork.RefNetColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableNetwork.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.NameColumn] = value; } }
            public bool LocalNet { get { try { return ((bool)(this[this.tableNetwork.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.LocalNetColumn] = value; } }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableNetwork.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.DistributedNetColumn] = value; } }
            public bool UsedForBinding { get { try { return ((bool)(this[this.tableNetwork.UsedForBindingColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UsedForBinding\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.UsedForBindingColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableNetwork.NameColumn); }
            public bool IsLocalNetNull() { return this.IsNull(this.tableNetwork.LocalNetColumn); }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableNetwork.DistributedNetColumn); }
            public bool IsUsedForBindingNull() { return this.IsNull(this.tableNetwork.UsedForBindingColumn); }
            public Net_ParametersRow[] GetNet_ParametersRows() { if ((this.Table.ChildRelations["Network_NetParameters_RefNet"] == null)) { return new Net_ParametersRow[0]; } return ((Net_ParametersRow[])(base.GetChildRows(this.Table.ChildRelations["Network_NetParameters_RefNet"]))); }
            public Binding_error_symbolsRow[] GetBinding_error_symbolsRows() { if ((this.Table.ChildRelations["Network_BindingErrorSymbols_RefNet"] == null)) { return new Binding_error_symbolsRow[0]; } return ((Binding_error_symbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Network_BindingErrorSymbols_RefNet"]))); }
            public ConnectParaRow[] GetConnectParaRows() { if ((this.Table.ChildRelations["Network_ConnectPara_RefNet"] == null)) { return new ConnectParaRow[0]; } return ((ConnectParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ConnectPara_RefNet"]))); }
            public VarNetParaRow[] GetVarNetParaRows() { if ((this.Table.ChildRelations["Network_VarNetPara_RefNet"] == null)) { return new VarNetParaRow[0]; } return ((VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_VarNetPara_RefNet"]))); }
            public DPM_NetworkRow[] GetDPM_NetworkRows() { if ((this.Table.ChildRelations["Network_DPMNetwork_RefNet"] == null)) { return new DPM_NetworkRow[0]; } return ((DPM_NetworkRow[])(base.GetChildRows(this.Table.ChildRelations["Network_DPMNetwork_RefNet"]))); }
            public Exchange_dataRow[] GetExchange_dataRows() { if ((this.Table.ChildRelations["Network_ExchangeData_RefNet"] == null)) { return new Exchange_dataRow[0]; } return ((Exchange_dataRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ExchangeData_RefNet"]))); }
            public ExportedBindingGroupsRow[] GetExportedBindingGroupsRows() { if ((this.Table.ChildRelations["Network_ExportedBindingGroups_RefNet"] == null)) { return new ExportedBindingGroupsRow[0]; } return ((ExportedBindingGroupsRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ExportedBindingGroups_RefNet"]))); }
            public ResNetParaRow[] GetResNetParaRows() { if ((this.Table.ChildRelations["Network_ResNetPara_RefNet"] == null)) { return new ResNetParaRow[0]; } return ((ResNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResNetPara_RefNet"]))); }
            public ResIXDNetRow[] GetResIXDNetRows() { if ((this.Table.ChildRelations["Network_ResIXDNet_RefNet"] == null)) { return new ResIXDNetRow[0]; } return ((ResIXDNetRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResIXDNet_RefNet"]))); }
            public NetworkListRow[] GetNetworkListRows() { if ((this.Table.ChildRelations["Network_NetworkList_RefNet"] == null)) { return new NetworkListRow[0]; } return ((NetworkListRow[])(base.GetChildRows(this.Table.ChildRelations["Network_NetworkList_RefNet"]))); }
            public Resource_linksRow[] GetResource_linksRows() { if ((this.Table.ChildRelations["Network_ResourceLinks_RefNet"] == null)) { return new Resource_linksRow[0]; } return ((Resource_linksRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResourceLinks_RefNet"]))); }
        }
        [global::System.Serializable()]
        public partial class ConnectParaDataTable : global::System.Data.TypedTableBase<ConnectParaRow> {
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefConnectPara;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            public ConnectParaDataTable() { this.TableName = "ConnectPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConnectParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefConnectParaColumn { get { return this.columnRefConnectPara; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConnectParaRow this[int index] { get { return ((ConnectParaRow)(this.Rows[index])); } }
            public void AddConnectParaRow(ConnectParaRow row) { this.Rows.Add(row); }
            public ConnectParaRow NewConnectParaRow() { return ((ConnectParaRow)(this.NewRow())); }
            public void RemoveConnectParaRow(ConnectParaRow row) { this.Rows.Remove(row); }
            public ConnectParaRow FindByRefConnectPara(int RefConnectPara) { return ((ConnectParaRow)(this.Rows.Find(new object[] { RefConnectPara }))); }
            public override global::System.Data.DataTable Clone() { ConnectParaDataTable cln = ((ConnectParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ConnectParaDataTable(); }
            internal void InitVars() {
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnLocalNet = base.Columns["LocalNet"];
                this.columnDistributedNet = base.Columns["DistributedNet"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefConnectPara = base.Columns["RefConnectPara"];
                this.columnName = base.Columns["Name"];
                this.columnNumber = base.Columns["Number"];
            }
            private void InitClass() {
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnLocalNet = new global::System.Data.DataColumn("LocalNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocalNet);
                this.columnDistributedNet = new global::System.Data.DataColumn("DistributedNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDistributedNet);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefConnectPara = new global::System.Data.DataColumn("RefConnectPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConnectPara);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefConnectPara }, true));
                this.columnRefConnectPara.AutoIncrement = true;
                this.columnRefConnectPara.AutoIncrementSeed = -1;
                this.columnRefConnectPara.AutoIncrementStep = -1;
                this.columnRefConnectPara.AllowDBNull = false;
                this.columnRefConnectPara.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ConnectParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ConnectParaRow); }
        }
        public partial class ConnectParaRow : global::System.Data.DataRow {
            private ConnectParaDataTable tableConnectPara;
            internal ConnectParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableConnectPara = ((ConnectParaDataTable)(this.Table)); }
            public int RefFormat { get { try { return ((int)(this[this.tableConnectPara.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableConnectPara.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableConnectPara.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableConnectPara.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.SingleTextLineColumn] = value; } }
            public bool LocalNet { get { try { return ((bool)(this[this.tableConnectPara.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.LocalNetColumn] = value; } }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableConnectPara.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.DistributedNetColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableConnectPara.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.RefNetColumn] = value; } }
            public int RefConnectPara { get { return ((int)(this[this.tableConnectPara.RefConnectParaColumn])); } set { this[this.tableConnectPara.RefConnectParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableConnectPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.NameColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableConnectPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.NumberColumn] = value; } }
            public bool IsRefFormatNull() { return this.IsNull(this.tableConnectPara.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableConnectPara.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableConnectPara.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableConnectPara.SingleTextLineColumn); }
            public bool IsLocalNetNull() { return this.IsNull(this.tableConnectPara.LocalNetColumn); }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableConnectPara.DistributedNetColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableConnectPara.RefNetColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableConnectPara.NameColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableConnectPara.NumberColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ConnectPara_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ConnectPara_RefNet"]); } }
            public Instance_of_ConnectParaRow[] GetInstance_of_ConnectParaRows() { if ((this.Table.ChildRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"] == null)) { return new Instance_of_ConnectParaRow[0]; } return ((Instance_of_ConnectParaRow[])(base.GetChildRows(this.Table.ChildRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"]))); }
            public Instance_of_ConnectPara_for_a_resourceRow[] GetInstance_of_ConnectPara_for_a_resourceRows() { if ((this.Table.ChildRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"] == null)) { return new Instance_of_ConnectPara_for_a_resourceRow[0]; } return ((Instance_of_ConnectPara_for_a_resourceRow[])(base.GetChildRows(this.Table.ChildRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"]))); }
        }
        [global::System.Serializable()]
        public partial class _I_O_deviceDataTable : global::System.Data.TypedTableBase<_I_O_deviceRow> {
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefDirection;
            private global::System.Data.DataColumn columnNbMinChannel;
            private global::System.Data.DataColumn columnNbMaxChannel;
            private global::System.Data.DataColumn columnIsSimple;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnDriverName;
            private global::System.Data.DataColumn columnPackageName;
            private global::System.Data.DataColumn columnHelp;
            public _I_O_deviceDataTable() { this.TableName = "I/O device"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _I_O_deviceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefDirectionColumn { get { return this.columnRefDirection; } }
            public global::System.Data.DataColumn NbMinChannelColumn { get { return this.columnNbMinChannel; } }
            public global::System.Data.DataColumn NbMaxChannelColumn { get { return this.columnNbMaxChannel; } }
            public global::System.Data.DataColumn IsSimpleColumn { get { return this.columnIsSimple; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn DriverNameColumn { get { return this.columnDriverName; } }
            public global::System.Data.DataColumn PackageNameColumn { get { return this.columnPackageName; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public _I_O_deviceRow this[int index] { get { return ((_I_O_deviceRow)(this.Rows[index])); } }
            public void Add_I_O_deviceRow(_I_O_deviceRow row) { this.Rows.Add(row); }
            public _I_O_deviceRow New_I_O_deviceRow() { return ((_I_O_deviceRow)(this.NewRow())); }
            public void Remove_I_O_deviceRow(_I_O_deviceRow row) { this.Rows.Remove(row); }
            public _I_O_deviceRow FindByRefDevice(int RefDevice) { return ((_I_O_deviceRow)(this.Rows.Find(new object[] { RefDevice }))); }
            public override global::System.Data.DataTable Clone() { _I_O_deviceDataTable cln = ((_I_O_deviceDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new _I_O_deviceDataTable(); }
            internal void InitVars() {
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnName = base.Columns["Name"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnRefDirection = base.Columns["RefDirection"];
                this.columnNbMinChannel = base.Columns["NbMinChannel"];
                this.columnNbMaxChannel = base.Columns["NbMaxChannel"];
                this.columnIsSimple = base.Columns["IsSimple"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnComment = base.Columns["Comment"];
                this.columnRefTarget = base.Columns["RefTarget"];
                this.columnDriverName = base.Columns["DriverName"];
                this.columnPackageName = base.Columns["PackageName"];
                this.columnHelp = base.Columns["Help"];
            }
            private void InitClass() {
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefDirection = new global::System.Data.DataColumn("RefDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDirection);
                this.columnNbMinChannel = new global::System.Data.DataColumn("NbMinChannel", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbMinChannel);
                this.columnNbMaxChannel = new global::System.Data.DataColumn("NbMaxChannel", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbMaxChannel);
                this.columnIsSimple = new global::System.Data.DataColumn("IsSimple", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsSimple);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnRefTarget = new global::System.Data.DataColumn("RefTarget", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefTarget);
                this.columnDriverName = new global::System.Data.DataColumn("DriverName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDriverName);
                this.columnPackageName = new global::System.Data.DataColumn("PackageName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPackageName);
                this.columnHelp = new global::System.Data.DataColumn("Help", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHelp);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefDevice }, true));
                this.columnRefDevice.AutoIncrement = true;
                this.columnRefDevice.AutoIncrementSeed = -1;
                this.columnRefDevice.AutoIncrementStep = -1;
                this.columnRefDevice.AllowDBNull = false;
                this.columnRefDevice.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new _I_O_deviceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(_I_O_deviceRow); }
        }
        public partial class _I_O_deviceRow : global::System.Data.DataRow {
            private _I_O_deviceDataTable _tableI_O_device;
            internal _I_O_deviceRow(global::System.Data.DataRowBuilder rb) : base(rb) { this._tableI_O_device = ((_I_O_deviceDataTable)(this.Table)); }
            public int RefDevice { get { return ((int)(this[this._tableI_O_device.RefDeviceColumn])); } set { this[this._tableI_O_device.RefDeviceColumn] = value; } }
            public string Name { get { try { return ((string)(this[this._tableI_O_device.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.NameColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this._tableI_O_device.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.RefDefTypeColumn] = value; } }
            public int RefDirection { get { try { return ((int)(this[this._tableI_O_device.RefDirectionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDirection\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.RefDirectionColumn] = value; } }
            public int NbMinChannel { get { try { return ((int)(this[this._tableI_O_device.NbMinChannelColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NbMinChannel\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.NbMinChannelColumn] = value; } }
            public int NbMaxChannel { get { try { return ((int)(this[this._tableI_O_device.NbMaxChannelColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NbMaxChannel\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.NbMaxChannelColumn] = value; } }
            public bool IsSimple { get { try { return ((bool)(this[this._tableI_O_device.IsSimpleColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSimple\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.IsSimpleColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this._tableI_O_device.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.SingleTextLineColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this._tableI_O_device.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.CommentColumn] = value; } }
            public int RefTarget { get { try { return ((int)(this[this._tableI_O_device.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.RefTargetColumn] = value; } }
            public string DriverName { get { try { return ((string)(this[this._tableI_O_device.DriverNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DriverName\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.DriverNameColumn] = value; } }
            public string PackageName { get { try { return ((string)(this[this._tableI_O_device.PackageNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'PackageName\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.PackageNameColumn] = value; } }
            public string Help { get { try { return ((string)(this[this._tableI_O_device.HelpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'I/O device\' is DBNull.", e); } } set { this[this._tableI_O_device.HelpColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this._tableI_O_device.NameColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this._tableI_O_device.RefDefTypeColumn); }
            public bool IsRefDirectionNull() { return this.IsNull(this._tableI_O_device.RefDirectionColumn); }
            public bool IsNbMinChannelNull() { return this.IsNull(this._tableI_O_device.NbMinChannelColumn); }
            public bool IsNbMaxChannelNull() { return this.IsNull(this._tableI_O_device.NbMaxChannelColumn); }
            public bool IsIsSimpleNull() { return this.IsNull(this._tableI_O_device.IsSimpleColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this._tableI_O_device.SingleTextLineColumn); }
            public bool IsCommentNull() { return this.IsNull(this._tableI_O_device.CommentColumn); }
            public bool IsRefTargetNull() { return this.IsNull(this._tableI_O_device.RefTargetColumn); }
            public bool IsDriverNameNull() { return this.IsNull(this._tableI_O_device.DriverNameColumn); }
            public bool IsPackageNameNull() { return this.IsNull(this._tableI_O_device.PackageNameColumn); }
            public bool IsHelpNull() { return this.IsNull(this._tableI_O_device.HelpColumn); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_I/ODevice_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_I/ODevice_RefTarget"]); } }
            public Instance_of_deviceRow[] GetInstance_of_deviceRows() { if ((this.Table.ChildRelations["I/ODevice_InstanceOfDevice_RefDevice"] == null)) { return new Instance_of_deviceRow[0]; } return ((Instance_of_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_InstanceOfDevice_RefDevice"]))); }
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() { if ((this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"]))); }
            public OEM_parameterRow[] GetOEM_parameterRows() { if ((this.Table.ChildRelations["I/ODevice_OEMParameter_RefDevice"] == null)) { return new OEM_parameterRow[0]; } return ((OEM_parameterRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_OEMParameter_RefDevice"]))); }
            public OEM_channel_parameterRow[] GetOEM_channel_parameterRows() { if ((this.Table.ChildRelations["I/O device_OEM channel parameter"] == null)) { return new OEM_channel_parameterRow[0]; } return ((OEM_channel_parameterRow[])(base.GetChildRows(this.Table.ChildRelations["I/O device_OEM channel parameter"]))); }
        }
        [global::System.Serializable()]
        public partial class VarNetParaDataTable : global::System.Data.TypedTableBase<VarNetParaRow> {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefVarNetPara;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            public VarNetParaDataTable() { this.TableName = "VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return this.columnRefVarNetPara; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public VarNetParaRow this[int index] { get { return ((VarNetParaRow)(this.Rows[index])); } }
            public void AddVarNetParaRow(VarNetParaRow row) { this.Rows.Add(row); }
            public VarNetParaRow NewVarNetParaRow() { return ((VarNetParaRow)(this.NewRow())); }
            public void RemoveVarNetParaRow(VarNetParaRow row) { this.Rows.Remove(row); }
            public VarNetParaRow FindByRefVarNetPara(int RefVarNetPara) { return ((VarNetParaRow)(this.Rows.Find(new object[] { RefVarNetPara }))); }
            public override global::System.Data.DataTable Clone() { VarNetParaDataTable cln = ((VarNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new VarNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefVarNetPara = base.Columns["RefVarNetPara"];
                this.columnName = base.Columns["Name"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnLocalNet = base.Columns["LocalNet"];
                this.columnDistributedNet = base.Columns["DistributedNet"];
            }
            private void InitClass() {
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefVarNetPara = new global::System.Data.DataColumn("RefVarNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarNetPara);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnLocalNet = new global::System.Data.DataColumn("LocalNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocalNet);
                this.columnDistributedNet = new global::System.Data.DataColumn("DistributedNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDistributedNet);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefVarNetPara }, true));
                this.columnRefVarNetPara.AutoIncrement = true;
                this.columnRefVarNetPara.AutoIncrementSeed = -1;
                this.columnRefVarNetPara.AutoIncrementStep = -1;
                this.columnRefVarNetPara.AllowDBNull = false;
                this.columnRefVarNetPara.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new VarNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(VarNetParaRow); }
        }
        public partial class VarNetParaRow : global::System.Data.DataRow {
            private VarNetParaDataTable tableVarNetPara;
            internal VarNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableVarNetPara = ((VarNetParaDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableVarNetPara.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefNetColumn] = value; } }
            public int RefVarNetPara { get { return ((int)(this[this.tableVarNetPara.RefVarNetParaColumn])); } set { this[this.tableVarNetPara.RefVarNetParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableVarNetPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.NameColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableVarNetPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.NumberColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableVarNetPara.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableVarNetPara.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableVarNetPara.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableVarNetPara.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.SingleTextLineColumn] = value; } }
            public bool LocalNet { get { try { return ((bool)(this[this.tableVarNetPara.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.LocalNetColumn] = value; } }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableVarNetPara.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.DistributedNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableVarNetPara.RefNetColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableVarNetPara.NameColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableVarNetPara.NumberColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableVarNetPara.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableVarNetPara.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableVarNetPara.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableVarNetPara.SingleTextLineColumn); }
            public bool IsLocalNetNull() { return this.IsNull(this.tableVarNetPara.LocalNetColumn); }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableVarNetPara.DistributedNetColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_VarNetPara_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_VarNetPara_RefNet"]); } }
            public Instance_of_VarNetParaRow[] GetInstance_of_VarNetParaRows() { if ((this.Table.ChildRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"] == null)) { return new Instance_of_VarNetParaRow[0]; } return ((Instance_of_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"]))); }
            public Instance_of_Exported_VarNetParaRow[] GetInstance_of_Exported_VarNetParaRows() { if ((this.Table.ChildRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"] == null)) { return new Instance_of_Exported_VarNetParaRow[0]; } return ((Instance_of_Exported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"]))); }
            public Instance_of_Imported_VarNetParaRow[] GetInstance_of_Imported_VarNetParaRows() { if ((this.Table.ChildRelations["FK_VarNetPara_Instance of Imported VarNetPara"] == null)) { return new Instance_of_Imported_VarNetParaRow[0]; } return ((Instance_of_Imported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["FK_VarNetPara_Instance of Imported VarNetPara"]))); }
        }
        [global::System.Serializable()]
        public partial class DPM_NetworkDataTable : global::System.Data.TypedTableBase<DPM_NetworkRow> {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnName;
            public DPM_NetworkDataTable() { this.TableName = "DPM Network"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DPM_NetworkDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public DPM_NetworkRow this[int index] { get { return ((DPM_NetworkRow)(this.Rows[index])); } }
            public void AddDPM_NetworkRow(DPM_NetworkRow row) { this.Rows.Add(row); }
            public DPM_NetworkRow NewDPM_NetworkRow() { return ((DPM_NetworkRow)(this.NewRow())); }
            public void RemoveDPM_NetworkRow(DPM_NetworkRow row) { this.Rows.Remove(row); }
            public DPM_NetworkRow FindByRefDPMNetwork(int RefDPMNetwork) { return ((DPM_NetworkRow)(this.Rows.Find(new object[] { RefDPMNetwork }))); }
            public override global::System.Data.DataTable Clone() { DPM_NetworkDataTable cln = ((DPM_NetworkDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new DPM_NetworkDataTable(); }
            internal void InitVars() {
                this.columnRefDPMNetwork = base.Columns["RefDPMNetwork"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnName = base.Columns["Name"];
            }
            private void InitClass() {
                this.columnRefDPMNetwork = new global::System.Data.DataColumn("RefDPMNetwork", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDPMNetwork);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefDPMNetwork }, true));
                this.columnRefDPMNetwork.AutoIncrement = true;
                this.columnRefDPMNetwork.AutoIncrementSeed = -1;
                this.columnRefDPMNetwork.AutoIncrementStep = -1;
                this.columnRefDPMNetwork.AllowDBNull = false;
                this.columnRefDPMNetwork.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new DPM_NetworkRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DPM_NetworkRow); }
        }
        public partial class DPM_NetworkRow : global::System.Data.DataRow {
            private DPM_NetworkDataTable tableDPM_Network;
            internal DPM_NetworkRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDPM_Network = ((DPM_NetworkDataTable)(this.Table)); }
            public int RefDPMNetwork { get { return ((int)(this[this.tableDPM_Network.RefDPMNetworkColumn])); } set { this[this.tableDPM_Network.RefDPMNetworkColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableDPM_Network.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'DPM Network\' is DBNull.", e); } } set { this[this.tableDPM_Network.RefNetColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableDPM_Network.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'DPM Network\' is DBNull.", e); } } set { this[this.tableDPM_Network.NameColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableDPM_Network.RefNetColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableDPM_Network.NameColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_DPMNetwork_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_DPMNetwork_RefNet"]); } }
            public Instance_of_Net_parametersRow[] GetInstance_of_Net_parametersRows() { if ((this.Table.ChildRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"] == null)) { return new Instance_of_Net_parametersRow[0]; } return ((Instance_of_Net_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"]))); }
            public ConnectionsRow[] GetConnectionsRows() { if ((this.Table.ChildRelations["DPMNetwork_Connections_RefDPMNetwork"] == null)) { return new ConnectionsRow[0]; } return ((ConnectionsRow[])(base.GetChildRows(this.Table.ChildRelations["DPMNetwork_Connections_RefDPMNetwork"]))); }
        }
        [global::System.Serializable()]
        public partial class Exchange_dataDataTable : global::System.Data.TypedTableBase<Exchange_dataRow> {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefResourceLink;
            public Exchange_dataDataTable() { this.TableName = "Exchange data"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Exchange_dataDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefResourceLinkColumn { get { return this.columnRefResourceLink; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Exchange_dataRow this[int index] { get { return ((Exchange_dataRow)(this.Rows[index])); } }
            public void AddExchange_dataRow(Exchange_dataRow row) { this.Rows.Add(row); }
            public Exchange_dataRow NewExchange_dataRow() { return ((Exchange_dataRow)(this.NewRow())); }
            public void RemoveExchange_dataRow(Exchange_dataRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Exchange_dataDataTable cln = ((Exchange_dataDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Exchange_dataDataTable(); }
            internal void InitVars() {
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefResourceLink = base.Columns["RefResourceLink"];
            }
            private void InitClass() {
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefResourceLink = new global::System.Data.DataColumn("RefResourceLink", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResourceLink);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Exchange_dataRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Exchange_dataRow); }
        }
        public partial class Exchange_dataRow : global::System.Data.DataRow {
            private Exchange_dataDataTable tableExchange_data;
            internal Exchange_dataRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableExchange_data = ((Exchange_dataDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableExchange_data.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Exchange data\' is DBNull.", e); } } set { this[this.tableExchange_data.RefNetColumn] = value; } }
            public int RefResourceLink { get { try { return ((int)(this[this.tableExchange_data.RefResourceLinkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResourceLink\' in table \'Exchange data\' is DBNull.", e); } } set { this[this.tableExchange_data.RefResourceLinkColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableExchange_data.RefNetColumn); }
            public bool IsRefResourceLinkNull() { return this.IsNull(this.tableExchange_data.RefResourceLinkColumn); }
            public Resource_linksRow Resource_linksRow { get { return ((Resource_linksRow)(this.GetParentRow(this.Table.ParentRelations["ResourceLinks_ExchangeData_RefResourceLink"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ResourceLinks_ExchangeData_RefResourceLink"]); } }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ExchangeData_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ExchangeData_RefNet"]); } }
        }
        [global::System.Serializable()]
        public partial class SymbolsDataTable : global::System.Data.TypedTableBase<SymbolsRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefSymbols;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefVarInstance;
            private global::System.Data.DataColumn columnRefResourcePOU;
            private global::System.Data.DataColumn columnRefScope;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnAlias;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnRefAttribute;
            private global::System.Data.DataColumn columnRefDirection;
            private global::System.Data.DataColumn columnRefGroup;
            private global::System.Data.DataColumn columnUserAddress;
            private global::System.Data.DataColumn columnWiring;
            private global::System.Data.DataColumn columnIsRetain;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnHasDimension;
            private global::System.Data.DataColumn columnInitialValue;
            private global::System.Data.DataColumn columnRefLibrary;
            private global::System.Data.DataColumn columnHook;
            private global::System.Data.DataColumn columnCRCInitValueDim;
            private global::System.Data.DataColumn columnCRCInitValueType;
            public SymbolsDataTable() { this.TableName = "Symbols"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SymbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefVarInstanceColumn { get { return this.columnRefVarInstance; } }
            public global::System.Data.DataColumn RefResourcePOUColumn { get { return this.columnRefResourcePOU; } }
            public global::System.Data.DataColumn RefScopeColumn { get { return this.columnRefScope; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn AliasColumn { get { return this.columnAlias; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn RefAttributeColumn { get { return this.columnRefAttribute; } }
            public global::System.Data.DataColumn RefDirectionColumn { get { return this.columnRefDirection; } }
            public global::System.Data.DataColumn RefGroupColumn { get { return this.columnRefGroup; } }
            public global::System.Data.DataColumn UserAddressColumn { get { return this.columnUserAddress; } }
            public global::System.Data.DataColumn WiringColumn { get { return this.columnWiring; } }
            public global::System.Data.DataColumn IsRetainColumn { get { return this.columnIsRetain; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn HasDimensionColumn { get { return this.columnHasDimension; } }
            public global::System.Data.DataColumn InitialValueColumn { get { return this.columnInitialValue; } }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            public global::System.Data.DataColumn HookColumn { get { return this.columnHook; } }
            public global::System.Data.DataColumn CRCInitValueDimColumn { get { return this.columnCRCInitValueDim; } }
            public global::System.Data.DataColumn CRCInitValueTypeColumn { get { return this.columnCRCInitValueType; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public SymbolsRow this[int index] { get { return ((SymbolsRow)(this.Rows[index])); } }
            public void AddSymbolsRow(SymbolsRow row) { this.Rows.Add(row); }
            public SymbolsRow NewSymbolsRow() { return ((SymbolsRow)(this.NewRow())); }
            public void RemoveSymbolsRow(SymbolsRow row) { this.Rows.Remove(row); }
            public SymbolsRow FindByRefSymbols(int RefSymbols) { return ((SymbolsRow)(this.Rows.Find(new object[] { RefSymbols }))); }
            public override global::System.Data.DataTable Clone() { SymbolsDataTable cln = ((SymbolsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new SymbolsDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnName = base.Columns["Name"];
                this.columnRefVarInstance = base.Columns["RefVarInstance"];
                this.columnRefResourcePOU = base.Columns["RefResourcePOU"];
                this.columnRefScope = base.Columns["RefScope"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnAlias = base.Columns["Alias"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnRefAttribute = base.Columns["RefAttribute"];
                this.columnRefDirection = base.Columns["RefDirection"];
                this.columnRefGroup = base.Columns["RefGroup"];
                this.columnUserAddress = base.Columns["UserAddress"];
                this.columnWiring = base.Columns["Wiring"];
                this.columnIsRetain = base.Columns["IsRetain"];
                this.columnOrder = base.Columns["Order"];
                this.columnHasDimension = base.Columns["HasDimension"];
                this.columnInitialValue = base.Columns["InitialValue"];
                this.columnRefLibrary = base.Columns["RefLibrary"];
                this.columnHook = base.Columns["Hook"];
                this.columnCRCInitValueDim = base.Columns["CRCInitValueDim"];
                this.columnCRCInitValueType = base.Columns["CRCInitValueType"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefVarInstance = new global::System.Data.DataColumn("RefVarInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarInstance);
                this.columnRefResourcePOU = new global::System.Data.DataColumn("RefResourcePOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResourcePOU);
                this.columnRefScope = new global::System.Data.DataColumn("RefScope", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefScope);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnAlias = new global::System.Data.DataColumn("Alias", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlias);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnRefAttribute = new global::System.Data.DataColumn("RefAttribute", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAttribute);
                this.columnRefDirection = new global::System.Data.DataColumn("RefDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDirection);
                this.columnRefGroup = new global::System.Data.DataColumn("RefGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefGroup);
                this.columnUserAddress = new global::System.Data.DataColumn("UserAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserAddress);
                this.columnWiring = new global::System.Data.DataColumn("Wiring", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWiring);
                this.columnIsRetain = new global::System.Data.DataColumn("IsRetain", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsRetain);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnHasDimension = new global::System.Data.DataColumn("HasDimension", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHasDimension);
                this.columnInitialValue = new global::System.Data.DataColumn("InitialValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitialValue);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.columnHook = new global::System.Data.DataColumn("Hook", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHook);
                this.columnCRCInitValueDim = new global::System.Data.DataColumn("CRCInitValueDim", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRCInitValueDim);
                this.columnCRCInitValueType = new global::System.Data.DataColumn("CRCInitValueType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRCInitValueType);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefSymbols }, true));
                this.columnRefSymbols.AutoIncrement = true;
                this.columnRefSymbols.AutoIncrementSeed = -1;
                this.columnRefSymbols.AutoIncrementStep = -1;
                this.columnRefSymbols.AllowDBNull = false;
                this.columnRefSymbols.Unique = true;
                this.columnName.MaxLength = 128;
                this.columnSingleTextLine.MaxLength = 255;
                this.columnAlias.MaxLength = 128;
                this.columnUserAddress.MaxLength = 255;
                this.columnWiring.MaxLength = 50;
                this.columnInitialValue.MaxLength = 536870910;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SymbolsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(SymbolsRow); }
        }
        public partial class SymbolsRow : global::System.Data.DataRow {
            private SymbolsDataTable tableSymbols;
            internal SymbolsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableSymbols = ((SymbolsDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableSymbols.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.s_GUIDColumn] = value; } }
            public int RefSymbols { get { return ((int)(this[this.tableSymbols.RefSymbolsColumn])); } set { this[this.tableSymbols.RefSymbolsColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableSymbols.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.NameColumn] = value; } }
            public int RefVarInstance { get { try { return ((int)(this[this.tableSymbols.RefVarInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefVarInstance\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefVarInstanceColumn] = value; } }
            public int RefResourcePOU { get { try { return ((int)(this[this.tableSymbols.RefResourcePOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResourcePOU\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefResourcePOUColumn] = value; } }
            public int RefScope { get { try { return ((int)(this[this.tableSymbols.RefScopeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefScope\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefScopeColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableSymbols.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.SingleTextLineColumn] = value; } }
            public string Alias { get { try { return ((string)(this[this.tableSymbols.AliasColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Alias\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.AliasColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableSymbols.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefDefTypeColumn] = value; } }
            public int StringSize { get { try { return ((int)(this[this.tableSymbols.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.StringSizeColumn] = value; } }
            public int RefAttribute { get { try { return ((int)(this[this.tableSymbols.RefAttributeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAttribute\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefAttributeColumn] = value; } }
            public int RefDirection { get { try { return ((int)(this[this.tableSymbols.RefDirectionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDirection\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefDirectionColumn] = value; } }
            public int RefGroup { get { try { return ((int)(this[this.tableSymbols.RefGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefGroup\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefGroupColumn] = value; } }
            public string UserAddress { get { try { return ((string)(this[this.tableSymbols.UserAddressColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UserAddress\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.UserAddressColumn] = value; } }
            public string Wiring { get { try { return ((string)(this[this.tableSymbols.WiringColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Wiring\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.WiringColumn] = value; } }
            public bool IsRetain { get { try { return ((bool)(this[this.tableSymbols.IsRetainColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsRetain\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.IsRetainColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableSymbols.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.OrderColumn] = value; } }
            public bool HasDimension { get { try { return ((bool)(this[this.tableSymbols.HasDimensionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'HasDimension\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.HasDimensionColumn] = value; } }
            public string InitialValue { get { try { return ((string)(this[this.tableSymbols.InitialValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitialValue\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.InitialValueColumn] = value; } }
            public int RefLibrary { get { try { return ((int)(this[this.tableSymbols.RefLibraryColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.RefLibraryColumn] = value; } }
            public int Hook { get { try { return ((int)(this[this.tableSymbols.HookColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Hook\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.HookColumn] = value; } }
            public int CRCInitValueDim { get { try { return ((int)(this[this.tableSymbols.CRCInitValueDimColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CRCInitValueDim\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.CRCInitValueDimColumn] = value; } }
            public int CRCInitValueType { get { try { return ((int)(this[this.tableSymbols.CRCInitValueTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CRCInitValueType\' in table \'Symbols\' is DBNull.", e); } } set { this[this.tableSymbols.CRCInitValueTypeColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableSymbols.s_GUIDColumn); }
            public bool IsNameNull() { return this.IsNull(this.tableSymbols.NameColumn); }
            public bool IsRefVarInstanceNull() { return this.IsNull(this.tableSymbols.RefVarInstanceColumn); }
            public bool IsRefResourcePOUNull() { return this.IsNull(this.tableSymbols.RefResourcePOUColumn); }
            public bool IsRefScopeNull() { return this.IsNull(this.tableSymbols.RefScopeColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableSymbols.SingleTextLineColumn); }
            public bool IsAliasNull() { return this.IsNull(this.tableSymbols.AliasColumn); }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableSymbols.RefDefTypeColumn); }
            public bool IsStringSizeNull() { return this.IsNull(this.tableSymbols.StringSizeColumn); }
            public bool IsRefAttributeNull() { return this.IsNull(this.tableSymbols.RefAttributeColumn); }
            public bool IsRefDirectionNull() { return this.IsNull(this.tableSymbols.RefDirectionColumn); }
            public bool IsRefGroupNull() { return this.IsNull(this.tableSymbols.RefGroupColumn); }
            public bool IsUserAddressNull() { return this.IsNull(this.tableSymbols.UserAddressColumn); }
            public bool IsWiringNull() { return this.IsNull(this.tableSymbols.WiringColumn); }
            public bool IsIsRetainNull() { return this.IsNull(this.tableSymbols.IsRetainColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableSymbols.OrderColumn); }
            public bool IsHasDimensionNull() { return this.IsNull(this.tableSymbols.HasDimensionColumn); }
            public bool IsInitialValueNull() { return this.IsNull(this.tableSymbols.InitialValueColumn); }
            public bool IsRefLibraryNull() { return this.IsNull(this.tableSymbols.RefLibraryColumn); }
            public bool IsHookNull() { return this.IsNull(this.tableSymbols.HookColumn); }
            public bool IsCRCInitValueDimNull() { return this.IsNull(this.tableSymbols.CRCInitValueDimColumn); }
            public bool IsCRCInitValueTypeNull() { return this.IsNull(this.tableSymbols.CRCInitValueTypeColumn); }
            public ImportedBindingVarsRow[] GetImportedBindingVarsRows() { if ((this.Table.ChildRelations["FK_Symbols_ImportedBindingVars"] == null)) { return new ImportedBindingVarsRow[0]; } return ((ImportedBindingVarsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Symbols_ImportedBindingVars"]))); }
            public ExportedBindingVarsRow[] GetExportedBindingVarsRows() { if ((this.Table.ChildRelations["FK_Symbols_ExportedBindingVars"] == null)) { return new ExportedBindingVarsRow[0]; } return ((ExportedBindingVarsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Symbols_ExportedBindingVars"]))); }
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() { if ((this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"]))); }
            public DimensionRow[] GetDimensionRows() { if ((this.Table.ChildRelations["Symbols_Dimension_RefSymbols"] == null)) { return new DimensionRow[0]; } return ((DimensionRow[])(base.GetChildRows(this.Table.ChildRelations["Symbols_Dimension_RefSymbols"]))); }
            public Variable_GroupsRow[] GetVariable_GroupsRows() { if ((this.Table.ChildRelations["FK_Symbols_Variable Groups"] == null)) { return new Variable_GroupsRow[0]; } return ((Variable_GroupsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Symbols_Variable Groups"]))); }
        }
        [global::System.Serializable()]
        public partial class ImportedBindingGroupsDataTable : global::System.Data.TypedTableBase<ImportedBindingGroupsRow> {
            private global::System.Data.DataColumn columnGroupId;
            private global::System.Data.DataColumn columnProjectRelPath;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnResourceNumber;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            public ImportedBindingGroupsDataTable() { this.TableName = "ImportedBindingGroups"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ImportedBindingGroupsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn GroupIdColumn { get { return this.columnGroupId; } }
            public global::System.Data.DataColumn ProjectRelPathColumn { get { return this.columnProjectRelPath; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn ResourceNumberColumn { get { return this.columnResourceNumber; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ImportedBindingGroupsRow this[int index] { get { return ((ImportedBindingGroupsRow)(this.Rows[index])); } }
            public void AddImportedBindingGroupsRow(ImportedBindingGroupsRow row) { this.Rows.Add(row); }
            public ImportedBindingGroupsRow NewImportedBindingGroupsRow() { return ((ImportedBindingGroupsRow)(this.NewRow())); }
            public void RemoveImportedBindingGroupsRow(ImportedBindingGroupsRow row) { this.Rows.Remove(row); }
            public ImportedBindingGroupsRow FindByRefImportedBindingGroup(int RefImportedBindingGroup) { return ((ImportedBindingGroupsRow)(this.Rows.Find(new object[] { RefImportedBindingGroup }))); }
            public override global::System.Data.DataTable Clone() { ImportedBindingGroupsDataTable cln = ((ImportedBindingGroupsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ImportedBindingGroupsDataTable(); }
            internal void InitVars() {
                this.columnGroupId = base.Columns["GroupId"];
                this.columnProjectRelPath = base.Columns["ProjectRelPath"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnResourceNumber = base.Columns["ResourceNumber"];
                this.columnRefImportedBindingGroup = base.Columns["RefImportedBindingGroup"];
            }
            private void InitClass() {
                this.columnGroupId = new global::System.Data.DataColumn("GroupId", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupId);
                this.columnProjectRelPath = new global::System.Data.DataColumn("ProjectRelPath", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnProjectRelPath);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnResourceNumber = new global::System.Data.DataColumn("ResourceNumber", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnResourceNumber);
                this.columnRefImportedBindingGroup = new global::System.Data.DataColumn("RefImportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingGroup);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefImportedBindingGroup }, true));
                this.columnRefImportedBindingGroup.AutoIncrement = true;
                this.columnRefImportedBindingGroup.AutoIncrementSeed = -1;
                this.columnRefImportedBindingGroup.AutoIncrementStep = -1;
                this.columnRefImportedBindingGroup.AllowDBNull = false;
                this.columnRefImportedBindingGroup.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ImportedBindingGroupsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ImportedBindingGroupsRow); }
        }
        public partial class ImportedBindingGroupsRow : global::System.Data.DataRow {
            private ImportedBindingGroupsDataTable tableImportedBindingGroups;
            internal ImportedBindingGroupsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableImportedBindingGroups = ((ImportedBindingGroupsDataTable)(this.Table)); }
            public int GroupId { get { try { return ((int)(this[this.tableImportedBindingGroups.GroupIdColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GroupId\' in table \'ImportedBindingGroups\' is DBNull.", e); } } set { this[this.tableImportedBindingGroups.GroupIdColumn] = value; } }
            public string ProjectRelPath { get { try { return ((string)(this[this.tableImportedBindingGroups.ProjectRelPathColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ProjectRelPath\' in table \'ImportedBindingGroups\' is DBNull.", e); } } set { this[this.tableImportedBindingGroups.ProjectRelPathColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableImportedBindingGroups.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'ImportedBindingGroups\' is DBNull.", e); } } set { this[this.tableImportedBindingGroups.RefResourceColumn] = value; } }
            public int ResourceNumber { get { try { return ((int)(this[this.tableImportedBindingGroups.ResourceNumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ResourceNumber\' in table \'ImportedBindingGroups\' is DBNull.", e); } } set { this[this.tableImportedBindingGroups.ResourceNumberColumn] = value; } }
            public int RefImportedBindingGroup { get { return ((int)(this[this.tableImportedBindingGroups.RefImportedBindingGroupColumn])); } set { this[this.tableImportedBindingGroups.RefImportedBindingGroupColumn] = value; } }
            public bool IsGroupIdNull() { return this.IsNull(this.tableImportedBindingGroups.GroupIdColumn); }
            public bool IsProjectRelPathNull() { return this.IsNull(this.tableImportedBindingGroups.ProjectRelPathColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableImportedBindingGroups.RefResourceColumn); }
            public bool IsResourceNumberNull() { return this.IsNull(this.tableImportedBindingGroups.ResourceNumberColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ImportedBindingGroups_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_ImportedBindingGroups_RefResource"]); } }
            public Binding_error_symbolsRow Binding_error_symbolsRow { get { return ((Binding_error_symbolsRow)(this.GetParentRow(this.Table.ParentRelations["Binding error symbols_ImportedBindingGroups"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Binding error symbols_ImportedBindingGroups"]); } }
            public ImportedBindingVarsRow[] GetImportedBindingVarsRows() { if ((this.Table.ChildRelations["ImportedBindingGroups_ImportedBindingVars"] == null)) { return new ImportedBindingVarsRow[0]; } return ((ImportedBindingVarsRow[])(base.GetChildRows(this.Table.ChildRelations["ImportedBindingGroups_ImportedBindingVars"]))); }
        }
        [global::System.Serializable()]
        public partial class ImportedBindingVarsDataTable : global::System.Data.TypedTableBase<ImportedBindingVarsRow> {
            private global::System.Data.DataColumn columnDefaultValue;
            private global::System.Data.DataColumn columnLastValue;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            private global::System.Data.DataColumn columnRefSymbolVarTo;
            private global::System.Data.DataColumn columnSymbolFrom;
            private global::System.Data.DataColumn columnRefImportedBindingVar;
            public ImportedBindingVarsDataTable() { this.TableName = "ImportedBindingVars"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ImportedBindingVarsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn DefaultValueColumn { get { return this.columnDefaultValue; } }
            public global::System.Data.DataColumn LastValueColumn { get { return this.columnLastValue; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            public global::System.Data.DataColumn RefSymbolVarToColumn { get { return this.columnRefSymbolVarTo; } }
            public global::System.Data.DataColumn SymbolFromColumn { get { return this.columnSymbolFrom; } }
            public global::System.Data.DataColumn RefImportedBindingVarColumn { get { return this.columnRefImportedBindingVar; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ImportedBindingVarsRow this[int index] { get { return ((ImportedBindingVarsRow)(this.Rows[index])); } }
            public void AddImportedBindingVarsRow(ImportedBindingVarsRow row) { this.Rows.Add(row); }
            public ImportedBindingVarsRow NewImportedBindingVarsRow() { return ((ImportedBindingVarsRow)(this.NewRow())); }
            public void RemoveImportedBindingVarsRow(ImportedBindingVarsRow row) { this.Rows.Remove(row); }
            public ImportedBindingVarsRow FindByRefImportedBindingVar(int RefImportedBindingVar) { return ((ImportedBindingVarsRow)(this.Rows.Find(new object[] { RefImportedBindingVar }))); }
            public override global::System.Data.DataTable Clone() { ImportedBindingVarsDataTable cln = ((ImportedBindingVarsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ImportedBindingVarsDataTable(); }
            internal void InitVars() {
                this.columnDefaultValue = base.Columns["DefaultValue"];
                this.columnLastValue = base.Columns["LastValue"];
                this.columnRefImportedBindingGroup = base.Columns["RefImportedBindingGroup"];
                this.columnRefSymbolVarTo = base.Columns["RefSymbolVarTo"];
                this.columnSymbolFrom = base.Columns["SymbolFrom"];
                this.columnRefImportedBindingVar = base.Columns["RefImportedBindingVar"];
            }
            private void InitClass() {
                this.columnDefaultValue = new global::System.Data.DataColumn("DefaultValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefaultValue);
                this.columnLastValue = new global::System.Data.DataColumn("LastValue", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLastValue);
                this.columnRefImportedBindingGroup = new global::System.Data.DataColumn("RefImportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingGroup);
                this.columnRefSymbolVarTo = new global::System.Data.DataColumn("RefSymbolVarTo", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbolVarTo);
                this.columnSymbolFrom = new global::System.Data.DataColumn("SymbolFrom", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSymbolFrom);
                this.columnRefImportedBindingVar = new global::System.Data.DataColumn("RefImportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingVar);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefImportedBindingVar }, true));
                this.columnRefImportedBindingVar.AutoIncrement = true;
                this.columnRefImportedBindingVar.AutoIncrementSeed = -1;
                this.columnRefImportedBindingVar.AutoIncrementStep = -1;
                this.columnRefImportedBindingVar.AllowDBNull = false;
                this.columnRefImportedBindingVar.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ImportedBindingVarsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ImportedBindingVarsRow); }
        }
        public partial class ImportedBindingVarsRow : global::System.Data.DataRow {
            private ImportedBindingVarsDataTable tableImportedBindingVars;
            internal ImportedBindingVarsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableImportedBindingVars = ((ImportedBindingVarsDataTable)(this.Table)); }
            public string DefaultValue { get { try { return ((string)(this[this.tableImportedBindingVars.DefaultValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DefaultValue\' in table \'ImportedBindingVars\' is DBNull.", e); } } set { this[this.tableImportedBindingVars.DefaultValueColumn] = value; } }
            public bool LastValue { get { try { return ((bool)(this[this.tableImportedBindingVars.LastValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LastValue\' in table \'ImportedBindingVars\' is DBNull.", e); } } set { this[this.tableImportedBindingVars.LastValueColumn] = value; } }
            public int RefImportedBindingGroup { get { try { return ((int)(this[this.tableImportedBindingVars.RefImportedBindingGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingGroup\' in table \'ImportedBindingVars\' is DBNull.", e); } } set { this[this.tableImportedBindingVars.RefImportedBindingGroupColumn] = value; } }
            public int RefSymbolVarTo { get { try { return ((int)(this[this.tableImportedBindingVars.RefSymbolVarToColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSymbolVarTo\' in table \'ImportedBindingVars\' is DBNull.", e); } } set { this[this.tableImportedBindingVars.RefSymbolVarToColumn] = value; } }
            public string SymbolFrom { get { try { return ((string)(this[this.tableImportedBindingVars.SymbolFromColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SymbolFrom\' in table \'ImportedBindingVars\' is DBNull.", e); } } set { this[this.tableImportedBindingVars.SymbolFromColumn] = value; } }
            public int RefImportedBindingVar { get { return ((int)(this[this.tableImportedBindingVars.RefImportedBindingVarColumn])); } set { this[this.tableImportedBindingVars.RefImportedBindingVarColumn] = value; } }
            public bool IsDefaultValueNull() { return this.IsNull(this.tableImportedBindingVars.DefaultValueColumn); }
            public bool IsLastValueNull() { return this.IsNull(this.tableImportedBindingVars.LastValueColumn); }
            public bool IsRefImportedBindingGroupNull() { return this.IsNull(this.tableImportedBindingVars.RefImportedBindingGroupColumn); }
            public bool IsRefSymbolVarToNull() { return this.IsNull(this.tableImportedBindingVars.RefSymbolVarToColumn); }
            public bool IsSymbolFromNull() { return this.IsNull(this.tableImportedBindingVars.SymbolFromColumn); }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["FK_Symbols_ImportedBindingVars"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Symbols_ImportedBindingVars"]); } }
            public ImportedBindingGroupsRow ImportedBindingGroupsRow { get { return ((ImportedBindingGroupsRow)(this.GetParentRow(this.Table.ParentRelations["ImportedBindingGroups_ImportedBindingVars"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ImportedBindingGroups_ImportedBindingVars"]); } }
            public Instance_of_Imported_VarNetParaRow[] GetInstance_of_Imported_VarNetParaRows() { if ((this.Table.ChildRelations["FK_ImportedBindingVars_Instance of Imported VarNetPara"] == null)) { return new Instance_of_Imported_VarNetParaRow[0]; } return ((Instance_of_Imported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["FK_ImportedBindingVars_Instance of Imported VarNetPara"]))); }
        }
        partial class Resource_propertiesDataTable {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnTest;
            private global::System.Data.DataColumn columnTrigCycles;
            private global::System.Data.DataColumn columnCyTiming;
            private global::System.Data.DataColumn columnDeErrors;
            private global::System.Data.DataColumn columnNbStErrors;
            private global::System.Data.DataColumn columnExecMode;
            private global::System.Data.DataColumn columnEmbedTable;
            private global::System.Data.DataColumn columnTypeEmbedTable;
            private global::System.Data.DataColumn columnEmbedSource;
            private global::System.Data.DataColumn columnSimulationCode;
            private global::System.Data.DataColumn columnSFCGain;
            private global::System.Data.DataColumn columnSFCOffset;
            private global::System.Data.DataColumn columnEmbeddedSFC;
            private global::System.Data.DataColumn columnReadableImage;
            private global::System.Data.DataColumn columnRealImage;
            private global::System.Data.DataColumn columnLocExp;
            private global::System.Data.DataColumn columnUnlab;
            private global::System.Data.DataColumn columnAriOpe;
            private global::System.Data.DataColumn columnBooOpe;
            private global::System.Data.DataColumn columnBooExp;
            private global::System.Data.DataColumn columnGloExp;
            private global::System.Data.DataColumn columnVarCpy;
            private global::System.Data.DataColumn columnUnCod;
            private global::System.Data.DataColumn columnMapFile;
            private global::System.Data.DataColumn columnDumpPOU;
            private global::System.Data.DataColumn columnDumpConfiguration;
            private global::System.Data.DataColumn columnDumpNetwork;
            private global::System.Data.DataColumn columnCompileIncrementally;
            private global::System.Data.DataColumn columnLinkIncrementally;
            private global::System.Data.DataColumn columnRefDefaultNetwork;
            private global::System.Data.DataColumn columnCheckArray;
            private global::System.Data.DataColumn columnArrStr;
            private global::System.Data.DataColumn columnOnLineMemory;
            private global::System.Data.DataColumn columnOnLineMemoryVariable;
            private global::System.Data.DataColumn columnMemRetain;
            private global::System.Data.DataColumn columnEnableCVT;
            private global::System.Data.DataColumn columnFBDBehaviorMode;
            private global::System.Data.DataColumn columnFunctionInternalStateEnable;
            private global::System.Data.DataColumn columnTypeEmbedSource;
            private global::System.Data.DataColumn columnCyUsTiming;
            private global::System.Data.DataColumn columnIsDisableAccessFBLocalVar;
            private global::System.Data.DataColumn columnOnlineBehavior;
            private global::System.Data.DataColumn columnOnlineMaxExtraPous;
            private global::System.Data.DataColumn columnOnlineMemorySfc;
            private global::System.Data.DataColumn columnReduceBooleanExpressionEvaluation;
            private global::System.Data.DataColumn columnEnhancedOnlineChangeVersion;
            private global::System.Data.DataColumn columnMemoryIOStructures;
            private global::System.Data.DataColumn columnIsIndirectBitAccessValidation;
            public Resource_propertiesDataTable() { this.TableName = "Resource properties"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Resource_propertiesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn TestColumn { get { return this.columnTest; } }
            public global::System.Data.DataColumn TrigCyclesColumn { get { return this.columnTrigCycles; } }
            public global::System.Data.DataColumn CyTimingColumn { get { return this.columnCyTiming; } }
            public global::System.Data.DataColumn DeErrorsColumn { get { return this.columnDeErrors; } }
            public global::System.Data.DataColumn NbStErrorsColumn { get { return this.columnNbStErrors; } }
            public global::System.Data.DataColumn ExecModeColumn { get { return this.columnExecMode; } }
            public global::System.Data.DataColumn EmbedTableColumn { get { return this.columnEmbedTable; } }
            public global::System.Data.DataColumn TypeEmbedTableColumn { get { return this.columnTypeEmbedTable; } }
            public global::System.Data.DataColumn EmbedSourceColumn { get { return this.columnEmbedSource; } }
            public global::System.Data.DataColumn SimulationCodeColumn { get { return this.columnSimulationCode; } }
            public global::System.Data.DataColumn SFCGainColumn { get { return this.columnSFCGain; } }
            public global::System.Data.DataColumn SFCOffsetColumn { get { return this.columnSFCOffset; } }
            public global::System.Data.DataColumn EmbeddedSFCColumn { get { return this.columnEmbeddedSFC; } }
            public global::System.Data.DataColumn ReadableImageColumn { get { return this.columnReadableImage; } }
            public global::System.Data.DataColumn RealImageColumn { get { return this.columnRealImage; } }
            public global::System.Data.DataColumn LocExpColumn { get { return this.columnLocExp; } }
            public global::System.Data.DataColumn UnlabColumn { get { return this.columnUnlab; } }
            public global::System.Data.DataColumn AriOpeColumn { get { return this.columnAriOpe; } }
            public global::System.Data.DataColumn BooOpeColumn { get { return this.columnBooOpe; } }
            public global::System.Data.DataColumn BooExpColumn { get { return this.columnBooExp; } }
            public global::System.Data.DataColumn GloExpColumn { get { return this.columnGloExp; } }
            public global::System.Data.DataColumn VarCpyColumn { get { return this.columnVarCpy; } }
            public global::System.Data.DataColumn UnCodColumn { get { return this.columnUnCod; } }
            public global::System.Data.DataColumn MapFileColumn { get { return this.columnMapFile; } }
            public global::System.Data.DataColumn DumpPOUColumn { get { return this.columnDumpPOU; } }
            public global::System.Data.DataColumn DumpConfigurationColumn { get { return this.columnDumpConfiguration; } }
            public global::System.Data.DataColumn DumpNetworkColumn { get { return this.columnDumpNetwork; } }
            public global::System.Data.DataColumn CompileIncrementallyColumn { get { return this.columnCompileIncrementally; } }
            public global::System.Data.DataColumn LinkIncrementallyColumn { get { return this.columnLinkIncrementally; } }
            public global::System.Data.DataColumn RefDefaultNetworkColumn { get { return this.columnRefDefaultNetwork; } }
            public global::System.Data.DataColumn CheckArrayColumn { get { return this.columnCheckArray; } }
            public global::System.Data.DataColumn ArrStrColumn { get { return this.columnArrStr; } }
            public global::System.Data.DataColumn OnLineMemoryColumn { get { return this.columnOnLineMemory; } }
            public global::System.Data.DataColumn OnLineMemoryVariableColumn { get { return this.columnOnLineMemoryVariable; } }
            public global::System.Data.DataColumn MemRetainColumn { get { return this.columnMemRetain; } }
            public global::System.Data.DataColumn EnableCVTColumn { get { return this.columnEnableCVT; } }
            public void RemoveResource_propertiesRow(Resource_propertiesRow row) { this.Rows.Remove(row); }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Resource_propertiesRowDeleting != null)) { this.Resource_propertiesRowDeleting(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action)); } }
        }
        public partial class Resource_propertiesRow : global::System.Data.DataRow {
            private Resource_propertiesDataTable tableResource_properties;
            internal Resource_propertiesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResource_properties = ((Resource_propertiesDataTable)(this.Table)); }
            public int RefResource { get { try { return ((int)(this[this.tableResource_properties.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.RefResourceColumn] = value; } }
            public bool Test { get { try { return ((bool)(this[this.tableResource_properties.TestColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Test\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.TestColumn] = value; } }
            public bool TrigCycles { get { try { return ((bool)(this[this.tableResource_properties.TrigCyclesColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'TrigCycles\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.TrigCyclesColumn] = value; } }
            public int CyTiming { get { try { return ((int)(this[this.tableResource_properties.CyTimingColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CyTiming\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.CyTimingColumn] = value; } }
            public bool DeErrors { get { try { return ((bool)(this[this.tableResource_properties.DeErrorsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DeErrors\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.DeErrorsColumn] = value; } }
            public int NbStErrors { get { try { return ((int)(this[this.tableResource_properties.NbStErrorsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'NbStErrors\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.NbStErrorsColumn] = value; } }
            public bool ExecMode { get { try { return ((bool)(this[this.tableResource_properties.ExecModeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ExecMode\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.ExecModeColumn] = value; } }
            public bool EmbedTable { get { try { return ((bool)(this[this.tableResource_properties.EmbedTableColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EmbedTable\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.EmbedTableColumn] = value; } }
            public int TypeEmbedTable { get { try { return ((int)(this[this.tableResource_properties.TypeEmbedTableColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'TypeEmbedTable\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.TypeEmbedTableColumn] = value; } }
            public bool EmbedSource { get { try { return ((bool)(this[this.tableResource_properties.EmbedSourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EmbedSource\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.EmbedSourceColumn] = value; } }
            public bool SimulationCode { get { try { return ((bool)(this[this.tableResource_properties.SimulationCodeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SimulationCode\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.SimulationCodeColumn] = value; } }
            public int SFCGain { get { try { return ((int)(this[this.tableResource_properties.SFCGainColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SFCGain\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.SFCGainColumn] = value; } }
            public int SFCOffset { get { try { return ((int)(this[this.tableResource_properties.SFCOffsetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SFCOffset\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.SFCOffsetColumn] = value; } }
            public bool EmbeddedSFC { get { try { return ((bool)(this[this.tableResource_properties.EmbeddedSFCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EmbeddedSFC\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.EmbeddedSFCColumn] = value; } }
            public bool ReadableImage { get { try { return ((bool)(this[this.tableResource_properties.ReadableImageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadableImage\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.ReadableImageColumn] = value; } }
            public bool RealImage { get { try { return ((bool)(this[this.tableResource_properties.RealImageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RealImage\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.RealImageColumn] = value; } }
            public bool LocExp { get { try { return ((bool)(this[this.tableResource_properties.LocExpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocExp\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.LocExpColumn] = value; } }
            public bool Unlab { get { try { return ((bool)(this[this.tableResource_properties.UnlabColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Unlab\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.UnlabColumn] = value; } }
            public bool AriOpe { get { try { return ((bool)(this[this.tableResource_properties.AriOpeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'AriOpe\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.AriOpeColumn] = value; } }
            public bool BooOpe { get { try { return ((bool)(this[this.tableResource_properties.BooOpeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'BooOpe\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.BooOpeColumn] = value; } }
            public bool BooExp { get { try { return ((bool)(this[this.tableResource_properties.BooExpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'BooExp\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.BooExpColumn] = value; } }
            public bool GloExp { get { try { return ((bool)(this[this.tableResource_properties.GloExpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GloExp\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.GloExpColumn] = value; } }
            public bool VarCpy { get { try { return ((bool)(this[this.tableResource_properties.VarCpyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VarCpy\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.VarCpyColumn] = value; } }
            public bool UnCod { get { try { return ((bool)(this[this.tableResource_properties.UnCodColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UnCod\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.UnCodColumn] = value; } }
            public bool MapFile { get { try { return ((bool)(this[this.tableResource_properties.MapFileColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'MapFile\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.MapFileColumn] = value; } }
            public bool DumpPOU { get { try { return ((bool)(this[this.tableResource_properties.DumpPOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DumpPOU\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.DumpPOUColumn] = value; } }
            public bool DumpConfiguration { get { try { return ((bool)(this[this.tableResource_properties.DumpConfigurationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DumpConfiguration\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.DumpConfigurationColumn] = value; } }
            public bool DumpNetwork { get { try { return ((bool)(this[this.tableResource_properties.DumpNetworkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DumpNetwork\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.DumpNetworkColumn] = value; } }
            public bool CompileIncrementally { get { try { return ((bool)(this[this.tableResource_properties.CompileIncrementallyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CompileIncrementally\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.CompileIncrementallyColumn] = value; } }
            public bool LinkIncrementally { get { try { return ((bool)(this[this.tableResource_properties.LinkIncrementallyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LinkIncrementally\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.LinkIncrementallyColumn] = value; } }
            public int RefDefaultNetwork { get { try { return ((int)(this[this.tableResource_properties.RefDefaultNetworkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefaultNetwork\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.RefDefaultNetworkColumn] = value; } }
            public bool CheckArray { get { try { return ((bool)(this[this.tableResource_properties.CheckArrayColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CheckArray\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.CheckArrayColumn] = value; } }
            public bool ArrStr { get { try { return ((bool)(this[this.tableResource_properties.ArrStrColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ArrStr\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.ArrStrColumn] = value; } }
            public int OnLineMemory { get { try { return ((int)(this[this.tableResource_properties.OnLineMemoryColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnLineMemory\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.OnLineMemoryColumn] = value; } }
            public int OnLineMemoryVariable { get { try { return ((int)(this[this.tableResource_properties.OnLineMemoryVariableColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnLineMemoryVariable\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.OnLineMemoryVariableColumn] = value; } }
            public string MemRetain { get { try { return ((string)(this[this.tableResource_properties.MemRetainColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'MemRetain\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.MemRetainColumn] = value; } }
            public bool EnableCVT { get { try { return ((bool)(this[this.tableResource_properties.EnableCVTColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EnableCVT\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.EnableCVTColumn] = value; } }
            public int FBDBehaviorMode { get { try { return ((int)(this[this.tableResource_properties.FBDBehaviorModeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FBDBehaviorMode\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.FBDBehaviorModeColumn] = value; } }
            public bool FunctionInternalStateEnable { get { try { return ((bool)(this[this.tableResource_properties.FunctionInternalStateEnableColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'FunctionInternalStateEnable\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.FunctionInternalStateEnableColumn] = value; } }
            public int TypeEmbedSource { get { try { return ((int)(this[this.tableResource_properties.TypeEmbedSourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'TypeEmbedSource\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.TypeEmbedSourceColumn] = value; } }
            public int CyUsTiming { get { try { return ((int)(this[this.tableResource_properties.CyUsTimingColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CyUsTiming\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.CyUsTimingColumn] = value; } }
            public bool IsDisableAccessFBLocalVar { get { try { return ((bool)(this[this.tableResource_properties.IsDisableAccessFBLocalVarColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsDisableAccessFBLocalVar\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.IsDisableAccessFBLocalVarColumn] = value; } }
            public int OnlineBehavior { get { try { return ((int)(this[this.tableResource_properties.OnlineBehaviorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.OnlineBehaviorColumn] = value; } }
            public int OnlineMaxExtraPous { get { try { return ((int)(this[this.tableResource_properties.OnlineMaxExtraPousColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineMaxExtraPous\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.OnlineMaxExtraPousColumn] = value; } }
            public int OnlineMemorySfc { get { try { return ((int)(this[this.tableResource_properties.OnlineMemorySfcColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineMemorySfc\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.OnlineMemorySfcColumn] = value; } }
            public bool ReduceBooleanExpressionEvaluation { get { try { return ((bool)(this[this.tableResource_properties.ReduceBooleanExpressionEvaluationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReduceBooleanExpressionEvaluation\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.ReduceBooleanExpressionEvaluationColumn] = value; } }
            public int EnhancedOnlineChangeVersion { get { try { return ((int)(this[this.tableResource_properties.EnhancedOnlineChangeVersionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'EnhancedOnlineChangeVersion\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.EnhancedOnlineChangeVersionColumn] = value; } }
            public int MemoryIOStructures { get { try { return ((int)(this[this.tableResource_properties.MemoryIOStructuresColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'MemoryIOStructures\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.MemoryIOStructuresColumn] = value; } }
            public bool IsIndirectBitAccessValidation { get { try { return ((bool)(this[this.tableResource_properties.IsIndirectBitAccessValidationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsIndirectBitAccessValidation\' in table \'Resource properties\' is DBNull.", e); } } set { this[this.tableResource_properties.IsIndirectBitAccessValidationColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableResource_properties.RefResourceColumn); }
            public bool IsTestNull() { return this.IsNull(this.tableResource_properties.TestColumn); }
            public bool IsTrigCyclesNull() { return this.IsNull(this.tableResource_properties.TrigCyclesColumn); }
            public bool IsCyTimingNull() { return this.IsNull(this.tableResource_properties.CyTimingColumn); }
            public bool IsDeErrorsNull() { return this.IsNull(this.tableResource_properties.DeErrorsColumn); }
            public bool IsNbStErrorsNull() { return this.IsNull(this.tableResource_properties.NbStErrorsColumn); }
            public bool IsExecModeNull() { return this.IsNull(this.tableResource_properties.ExecModeColumn); }
            public bool IsEmbedTableNull() { return this.IsNull(this.tableResource_properties.EmbedTableColumn); }
            public bool IsTypeEmbedTableNull() { return this.IsNull(this.tableResource_properties.TypeEmbedTableColumn); }
            public bool IsEmbedSourceNull() { return this.IsNull(this.tableResource_properties.EmbedSourceColumn); }
            public bool IsSimulationCodeNull() { return this.IsNull(this.tableResource_properties.SimulationCodeColumn); }
            public bool IsSFCGainNull() { return this.IsNull(this.tableResource_properties.SFCGainColumn); }
            public bool IsSFCOffsetNull() { return this.IsNull(this.tableResource_properties.SFCOffsetColumn); }
            public bool IsEmbeddedSFCNull() { return this.IsNull(this.tableResource_properties.EmbeddedSFCColumn); }
            public bool IsReadableImageNull() { return this.IsNull(this.tableResource_properties.ReadableImageColumn); }
            public bool IsRealImageNull() { return this.IsNull(this.tableResource_properties.RealImageColumn); }
            public bool IsLocExpNull() { return this.IsNull(this.tableResource_properties.LocExpColumn); }
            public bool IsUnlabNull() { return this.IsNull(this.tableResource_properties.UnlabColumn); }
            public bool IsAriOpeNull() { return this.IsNull(this.tableResource_properties.AriOpeColumn); }
            public bool IsBooOpeNull() { return this.IsNull(this.tableResource_properties.BooOpeColumn); }
            public bool IsBooExpNull() { return this.IsNull(this.tableResource_properties.BooExpColumn); }
            public bool IsGloExpNull() { return this.IsNull(this.tableResource_properties.GloExpColumn); }
            public bool IsVarCpyNull() { return this.IsNull(this.tableResource_properties.VarCpyColumn); }
            public bool IsUnCodNull() { return this.IsNull(this.tableResource_properties.UnCodColumn); }
            public bool IsMapFileNull() { return this.IsNull(this.tableResource_properties.MapFileColumn); }
            public bool IsDumpPOUNull() { return this.IsNull(this.tableResource_properties.DumpPOUColumn); }
            public bool IsDumpConfigurationNull() { return this.IsNull(this.tableResource_properties.DumpConfigurationColumn); }
            public bool IsDumpNetworkNull() { return this.IsNull(this.tableResource_properties.DumpNetworkColumn); }
            public bool IsCompileIncrementallyNull() { return this.IsNull(this.tableResource_properties.CompileIncrementallyColumn); }
            public bool IsLinkIncrementallyNull() { return this.IsNull(this.tableResource_properties.LinkIncrementallyColumn); }
            public bool IsRefDefaultNetworkNull() { return this.IsNull(this.tableResource_properties.RefDefaultNetworkColumn); }
            public bool IsCheckArrayNull() { return this.IsNull(this.tableResource_properties.CheckArrayColumn); }
            public bool IsArrStrNull() { return this.IsNull(this.tableResource_properties.ArrStrColumn); }
            public bool IsOnLineMemoryNull() { return this.IsNull(this.tableResource_properties.OnLineMemoryColumn); }
            public bool IsOnLineMemoryVariableNull() { return this.IsNull(this.tableResource_properties.OnLineMemoryVariableColumn); }
            public bool IsMemRetainNull() { return this.IsNull(this.tableResource_properties.MemRetainColumn); }
            public bool IsEnableCVTNull() { return this.IsNull(this.tableResource_properties.EnableCVTColumn); }
            public bool IsFBDBehaviorModeNull() { return this.IsNull(this.tableResource_properties.FBDBehaviorModeColumn); }
            public bool IsFunctionInternalStateEnableNull() { return this.IsNull(this.tableResource_properties.FunctionInternalStateEnableColumn); }
            public bool IsTypeEmbedSourceNull() { return this.IsNull(this.tableResource_properties.TypeEmbedSourceColumn); }
            public bool IsCyUsTimingNull() { return this.IsNull(this.tableResource_properties.CyUsTimingColumn); }
            public bool IsIsDisableAccessFBLocalVarNull() { return this.IsNull(this.tableResource_properties.IsDisableAccessFBLocalVarColumn); }
            public bool IsOnlineBehaviorNull() { return this.IsNull(this.tableResource_properties.OnlineBehaviorColumn); }
            public bool IsOnlineMaxExtraPousNull() { return this.IsNull(this.tableResource_properties.OnlineMaxExtraPousColumn); }
            public bool IsOnlineMemorySfcNull() { return this.IsNull(this.tableResource_properties.OnlineMemorySfcColumn); }
            public bool IsReduceBooleanExpressionEvaluationNull() { return this.IsNull(this.tableResource_properties.ReduceBooleanExpressionEvaluationColumn); }
            public bool IsEnhancedOnlineChangeVersionNull() { return this.IsNull(this.tableResource_properties.EnhancedOnlineChangeVersionColumn); }
            public bool IsMemoryIOStructuresNull() { return this.IsNull(this.tableResource_properties.MemoryIOStructuresColumn); }
            public bool IsIsIndirectBitAccessValidationNull() { return this.IsNull(this.tableResource_properties.IsIndirectBitAccessValidationColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ResourceProperties_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_ResourceProperties_RefResource"]); } }
        }
        public class Resource_propertiesRowChangeEvent : global::System.EventArgs {
            private Resource_propertiesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Resource_propertiesRowChangeEvent(Resource_propertiesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Resource_propertiesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Resource_propertiesRowChangeEventHandler(object sender, Resource_propertiesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class POUsDataTable : global::System.Data.TypedTableBase<POUsRow> {
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefPOUtype;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnRefLanguage;
            private global::System.Data.DataColumn columnRefLocalization;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnEncrypted;
            private global::System.Data.DataColumn columnGenerateDebugInfo;
            private global::System.Data.DataColumn columnPassword;
            private global::System.Data.DataColumn columnUseResPassword;
            private global::System.Data.DataColumn columnGenerateSymbMon;
            private global::System.Data.DataColumn columnCustomFBD;
            private global::System.Data.DataColumn columnIs1499;
            private global::System.Data.DataColumn columnVSCStatus;
            private global::System.Data.DataColumn columnGroupName;
            private global::System.Data.DataColumn columnOnlineBehavior;
            private global::System.Data.DataColumn columnReadOnly;
            private global::System.Data.DataColumn columnRefPOUGroup;
            private global::System.Data.DataColumn columnIsInterrupt;
            private global::System.Data.DataColumn columnRefOriginalPOU;
            public POUsDataTable() { this.TableName = "POUs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal POUsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefPOUtypeColumn { get { return this.columnRefPOUtype; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn RefLanguageColumn { get { return this.columnRefLanguage; } }
            public global::System.Data.DataColumn RefLocalizationColumn { get { return this.columnRefLocalization; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn EncryptedColumn { get { return this.columnEncrypted; } }
            public global::System.Data.DataColumn GenerateDebugInfoColumn { get { return this.columnGenerateDebugInfo; } }
            public global::System.Data.DataColumn PasswordColumn { get { return this.columnPassword; } }
            public global::System.Data.DataColumn UseResPasswordColumn { get { return this.columnUseResPassword; } }
            public global::System.Data.DataColumn GenerateSymbMonColumn { get { return this.columnGenerateSymbMon; } }
            public global::System.Data.DataColumn CustomFBDColumn { get { return this.columnCustomFBD; } }
            public global::System.Data.DataColumn Is1499Column { get { return this.columnIs1499; } }
            public global::System.Data.DataColumn VSCStatusColumn { get { return this.columnVSCStatus; } }
            public global::System.Data.DataColumn GroupNameColumn { get { return this.columnGroupName; } }
            public global::System.Data.DataColumn OnlineBehaviorColumn { get { return this.columnOnlineBehavior; } }
            public global::System.Data.DataColumn ReadOnlyColumn { get { return this.columnReadOnly; } }
            public global::System.Data.DataColumn RefPOUGroupColumn { get { return this.columnRefPOUGroup; } }
            public global::System.Data.DataColumn IsInterruptColumn { get { return this.columnIsInterrupt; } }
            public global::System.Data.DataColumn RefOriginalPOUColumn { get { return this.columnRefOriginalPOU; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public POUsRow this[int index] { get { return ((POUsRow)(this.Rows[index])); } }
            public void AddPOUsRow(POUsRow row) { this.Rows.Add(row); }
            public POUsRow NewPOUsRow() { return ((POUsRow)(this.NewRow())); }
            public void RemovePOUsRow(POUsRow row) { this.Rows.Remove(row); }
            public POUsRow FindByRefPOUs(int RefPOUs) { return ((POUsRow)(this.Rows.Find(new object[] { RefPOUs }))); }
            public override global::System.Data.DataTable Clone() { POUsDataTable cln = ((POUsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new POUsDataTable(); }
            internal void InitVars() {
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnName = base.Columns["Name"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefPOUtype = base.Columns["RefPOUtype"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnComment = base.Columns["Comment"];
                this.columnRefLanguage = base.Columns["RefLanguage"];
                this.columnRefLocalization = base.Columns["RefLocalization"];
                this.columnOrder = base.Columns["Order"];
                this.columnEncrypted = base.Columns["Encrypted"];
                this.columnGenerateDebugInfo = base.Columns["GenerateDebugInfo"];
                this.columnPassword = base.Columns["Password"];
                this.columnUseResPassword = base.Columns["UseResPassword"];
                this.columnGenerateSymbMon = base.Columns["GenerateSymbMon"];
                this.columnCustomFBD = base.Columns["CustomFBD"];
                this.columnIs1499 = base.Columns["Is1499"];
                this.columnVSCStatus = base.Columns["VSCStatus"];
                this.columnGroupName = base.Columns["GroupName"];
                this.columnOnlineBehavior = base.Columns["OnlineBehavior"];
                this.columnReadOnly = base.Columns["ReadOnly"];
                this.columnRefPOUGroup = base.Columns["RefPOUGroup"];
                this.columnIsInterrupt = base.Columns["IsInterrupt"];
                this.columnRefOriginalPOU = base.Columns["RefOriginalPOU"];
            }
            private void InitClass() {
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefPOUtype = new global::System.Data.DataColumn("RefPOUtype", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUtype);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnComment = new global::System.Data.DataColumn("Comment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComment);
                this.columnRefLanguage = new global::System.Data.DataColumn("RefLanguage", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLanguage);
                this.columnRefLocalization = new global::System.Data.DataColumn("RefLocalization", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLocalization);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnEncrypted = new global::System.Data.DataColumn("Encrypted", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEncrypted);
                this.columnGenerateDebugInfo = new global::System.Data.DataColumn("GenerateDebugInfo", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGenerateDebugInfo);
                this.columnPassword = new global::System.Data.DataColumn("Password", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPassword);
                this.columnUseResPassword = new global::System.Data.DataColumn("UseResPassword", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUseResPassword);
                this.columnGenerateSymbMon = new global::System.Data.DataColumn("GenerateSymbMon", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGenerateSymbMon);
                this.columnCustomFBD = new global::System.Data.DataColumn("CustomFBD", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCustomFBD);
                this.columnIs1499 = new global::System.Data.DataColumn("Is1499", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIs1499);
                this.columnVSCStatus = new global::System.Data.DataColumn("VSCStatus", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVSCStatus);
                this.columnGroupName = new global::System.Data.DataColumn("GroupName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupName);
                this.columnOnlineBehavior = new global::System.Data.DataColumn("OnlineBehavior", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineBehavior);
                this.columnReadOnly = new global::System.Data.DataColumn("ReadOnly", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReadOnly);
                this.columnRefPOUGroup = new global::System.Data.DataColumn("RefPOUGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUGroup);
                this.columnIsInterrupt = new global::System.Data.DataColumn("IsInterrupt", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsInterrupt);
                this.columnRefOriginalPOU = new global::System.Data.DataColumn("RefOriginalPOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefOriginalPOU);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefPOUs }, true));
                this.columnRefPOUs.AutoIncrement = true;
                this.columnRefPOUs.AutoIncrementSeed = -1;
                this.columnRefPOUs.AutoIncrementStep = -1;
                this.columnRefPOUs.AllowDBNull = false;
                this.columnRefPOUs.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new POUsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(POUsRow); }
        }
        public partial class POUsRow : global::System.Data.DataRow {
            private POUsDataTable tablePOUs;
            internal POUsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tablePOUs = ((POUsDataTable)(this.Table)); }
            public int RefPOUs { get { return ((int)(this[this.tablePOUs.RefPOUsColumn])); } set { this[this.tablePOUs.RefPOUsColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tablePOUs.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.NameColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tablePOUs.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefResourceColumn] = value; } }
            public int RefPOUtype { get { try { return ((int)(this[this.tablePOUs.RefPOUtypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPOUtype\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefPOUtypeColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tablePOUs.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.SingleTextLineColumn] = value; } }
            public string Comment { get { try { return ((string)(this[this.tablePOUs.CommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.CommentColumn] = value; } }
            public int RefLanguage { get { try { return ((int)(this[this.tablePOUs.RefLanguageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLanguage\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefLanguageColumn] = value; } }
            public int RefLocalization { get { try { return ((int)(this[this.tablePOUs.RefLocalizationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLocalization\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefLocalizationColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tablePOUs.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.OrderColumn] = value; } }
            public bool Encrypted { get { try { return ((bool)(this[this.tablePOUs.EncryptedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Encrypted\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.EncryptedColumn] = value; } }
            public bool GenerateDebugInfo { get { try { return ((bool)(this[this.tablePOUs.GenerateDebugInfoColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GenerateDebugInfo\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.GenerateDebugInfoColumn] = value; } }
            public string Password { get { try { return ((string)(this[this.tablePOUs.PasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.PasswordColumn] = value; } }
            public bool UseResPassword { get { try { return ((bool)(this[this.tablePOUs.UseResPasswordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UseResPassword\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.UseResPasswordColumn] = value; } }
            public bool GenerateSymbMon { get { try { return ((bool)(this[this.tablePOUs.GenerateSymbMonColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GenerateSymbMon\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.GenerateSymbMonColumn] = value; } }
            public int CustomFBD { get { try { return ((int)(this[this.tablePOUs.CustomFBDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CustomFBD\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.CustomFBDColumn] = value; } }
            public bool Is1499 { get { try { return ((bool)(this[this.tablePOUs.Is1499Column])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Is1499\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.Is1499Column] = value; } }
            public string VSCStatus { get { try { return ((string)(this[this.tablePOUs.VSCStatusColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.VSCStatusColumn] = value; } }
            public string GroupName { get { try { return ((string)(this[this.tablePOUs.GroupNameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GroupName\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.GroupNameColumn] = value; } }
            public int OnlineBehavior { get { try { return ((int)(this[this.tablePOUs.OnlineBehaviorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.OnlineBehaviorColumn] = value; } }
            public bool ReadOnly { get { try { return ((bool)(this[this.tablePOUs.ReadOnlyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.ReadOnlyColumn] = value; } }
            public int RefPOUGroup { get { try { return ((int)(this[this.tablePOUs.RefPOUGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefPOUGroup\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefPOUGroupColumn] = value; } }
            public bool IsInterrupt { get { try { return ((bool)(this[this.tablePOUs.IsInterruptColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsInterrupt\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.IsInterruptColumn] = value; } }
            public int RefOriginalPOU { get { try { return ((int)(this[this.tablePOUs.RefOriginalPOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefOriginalPOU\' in table \'POUs\' is DBNull.", e); } } set { this[this.tablePOUs.RefOriginalPOUColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tablePOUs.NameColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tablePOUs.RefResourceColumn); }
            public bool IsRefPOUtypeNull() { return this.IsNull(this.tablePOUs.RefPOUtypeColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tablePOUs.SingleTextLineColumn); }
            public bool IsCommentNull() { return this.IsNull(this.tablePOUs.CommentColumn); }
            public bool IsRefLanguageNull() { return this.IsNull(this.tablePOUs.RefLanguageColumn); }
            public bool IsRefLocalizationNull() { return this.IsNull(this.tablePOUs.RefLocalizationColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tablePOUs.OrderColumn); }
            public bool IsEncryptedNull() { return this.IsNull(this.tablePOUs.EncryptedColumn); }
            public bool IsGenerateDebugInfoNull() { return this.IsNull(this.tablePOUs.GenerateDebugInfoColumn); }
            public bool IsPasswordNull() { return this.IsNull(this.tablePOUs.PasswordColumn); }
            public bool IsUseResPasswordNull() { return this.IsNull(this.tablePOUs.UseResPasswordColumn); }
            public bool IsGenerateSymbMonNull() { return this.IsNull(this.tablePOUs.GenerateSymbMonColumn); }
            public bool IsCustomFBDNull() { return this.IsNull(this.tablePOUs.CustomFBDColumn); }
            public bool IsIs1499Null() { return this.IsNull(this.tablePOUs.Is1499Column); }
            public bool IsVSCStatusNull() { return this.IsNull(this.tablePOUs.VSCStatusColumn); }
            public bool IsGroupNameNull() { return this.IsNull(this.tablePOUs.GroupNameColumn); }
            public bool IsOnlineBehaviorNull() { return this.IsNull(this.tablePOUs.OnlineBehaviorColumn); }
            public bool IsReadOnlyNull() { return this.IsNull(this.tablePOUs.ReadOnlyColumn); }
            public bool IsRefPOUGroupNull() { return this.IsNull(this.tablePOUs.RefPOUGroupColumn); }
            public bool IsIsInterruptNull() { return this.IsNull(this.tablePOUs.IsInterruptColumn); }
            public bool IsRefOriginalPOUNull() { return this.IsNull(this.tablePOUs.RefOriginalPOUColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_POUs_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_POUs_RefResource"]); } }
            public ProgramsRow[] GetProgramsRows() { if ((this.Table.ChildRelations["POUs_Programs_RefPOUs"] == null)) { return new ProgramsRow[0]; } return ((ProgramsRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_Programs_RefPOUs"]))); }
            public FunctionsRow[] GetFunctionsRows() { if ((this.Table.ChildRelations["POUs_Functions_RefPOUs"] == null)) { return new FunctionsRow[0]; } return ((FunctionsRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_Functions_RefPOUs"]))); }
            public Function_blocksRow[] GetFunction_blocksRows() { if ((this.Table.ChildRelations["POUs_FunctionBlocks_RefPOUs"] == null)) { return new Function_blocksRow[0]; } return ((Function_blocksRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_FunctionBlocks_RefPOUs"]))); }
            public Instance_of_InterruptRow[] GetInstance_of_InterruptRows() { if ((this.Table.ChildRelations["FK_POUs_Instance of Interrupt"] == null)) { return new Instance_of_InterruptRow[0]; } return ((Instance_of_InterruptRow[])(base.GetChildRows(this.Table.ChildRelations["FK_POUs_Instance of Interrupt"]))); }
            public TargetStdPOUsRow[] GetTargetStdPOUsRows() { if ((this.Table.ChildRelations["POUs_TargetStdPOUs"] == null)) { return new TargetStdPOUsRow[0]; } return ((TargetStdPOUsRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_TargetStdPOUs"]))); }
            public Functions_and_FB_ParametersRow[] GetFunctions_and_FB_ParametersRows() { if ((this.Table.ChildRelations["POUs_FunctionsAndFBParameters_RefPOUs"] == null)) { return new Functions_and_FB_ParametersRow[0]; } return ((Functions_and_FB_ParametersRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_FunctionsAndFBParameters_RefPOUs"]))); }
            public TargetPOUListRow[] GetTargetPOUListRows() { if ((this.Table.ChildRelations["POUs_TargetPOUList_RefPOUs"] == null)) { return new TargetPOUListRow[0]; } return ((TargetPOUListRow[])(base.GetChildRows(this.Table.ChildRelations["POUs_TargetPOUList_RefPOUs"]))); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_Imported_VarNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_Imported_VarNetParaRow> {
            private global::System.Data.DataColumn columnRefImportedBindingVar;
            private global::System.Data.DataColumn columnRefVarNetPara;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_Imported_VarNetParaDataTable() { this.TableName = "Instance of Imported VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Imported_VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefImportedBindingVarColumn { get { return this.columnRefImportedBindingVar; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return this.columnRefVarNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Imported_VarNetParaRow this[int index] { get { return ((Instance_of_Imported_VarNetParaRow)(this.Rows[index])); } }
            public void AddInstance_of_Imported_VarNetParaRow(Instance_of_Imported_VarNetParaRow row) { this.Rows.Add(row); }
            public Instance_of_Imported_VarNetParaRow NewInstance_of_Imported_VarNetParaRow() { return ((Instance_of_Imported_VarNetParaRow)(this.NewRow())); }
            public void RemoveInstance_of_Imported_VarNetParaRow(Instance_of_Imported_VarNetParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_Imported_VarNetParaDataTable cln = ((Instance_of_Imported_VarNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_Imported_VarNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefImportedBindingVar = base.Columns["RefImportedBindingVar"];
                this.columnRefVarNetPara = base.Columns["RefVarNetPara"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefImportedBindingVar = new global::System.Data.DataColumn("RefImportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingVar);
                this.columnRefVarNetPara = new global::System.Data.DataColumn("RefVarNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_Imported_VarNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_Imported_VarNetParaRow); }
        }
        public partial class Instance_of_Imported_VarNetParaRow : global::System.Data.DataRow {
            private Instance_of_Imported_VarNetParaDataTable tableInstance_of_Imported_VarNetPara;
            internal Instance_of_Imported_VarNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Imported_VarNetPara = ((Instance_of_Imported_VarNetParaDataTable)(this.Table)); }
            public int RefImportedBindingVar { get { try { return ((int)(this[this.tableInstance_of_Imported_VarNetPara.RefImportedBindingVarColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingVar\' in table \'Instance of Imported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Imported_VarNetPara.RefImportedBindingVarColumn] = value; } }
            public int RefVarNetPara { get { try { return ((int)(this[this.tableInstance_of_Imported_VarNetPara.RefVarNetParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefVarNetPara\' in table \'Instance of Imported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Imported_VarNetPara.RefVarNetParaColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_Imported_VarNetPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Imported VarNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_Imported_VarNetPara.ValueColumn] = value; } }
            public bool IsRefImportedBindingVarNull() { return this.IsNull(this.tableInstance_of_Imported_VarNetPara.RefImportedBindingVarColumn); }
            public bool IsRefVarNetParaNull() { return this.IsNull(this.tableInstance_of_Imported_VarNetPara.RefVarNetParaColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_Imported_VarNetPara.ValueColumn); }
            public ImportedBindingVarsRow ImportedBindingVarsRow { get { return ((ImportedBindingVarsRow)(this.GetParentRow(this.Table.ParentRelations["FK_ImportedBindingVars_Instance of Imported VarNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_ImportedBindingVars_Instance of Imported VarNetPara"]); } }
            public VarNetParaRow VarNetParaRow { get { return ((VarNetParaRow)(this.GetParentRow(this.Table.ParentRelations["FK_VarNetPara_Instance of Imported VarNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_VarNetPara_Instance of Imported VarNetPara"]); } }
        }
        [global::System.Serializable()]
        public partial class ExportedBindingVarsDataTable : global::System.Data.TypedTableBase<ExportedBindingVarsRow> {
            private global::System.Data.DataColumn columnRefExportedBindingGroup;
            private global::System.Data.DataColumn columnRefSymbol;
            private global::System.Data.DataColumn columnRefExportedBindingVar;
            public ExportedBindingVarsDataTable() { this.TableName = "ExportedBindingVars"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExportedBindingVarsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return this.columnRefExportedBindingGroup; } }
            public global::System.Data.DataColumn RefSymbolColumn { get { return this.columnRefSymbol; } }
            public global::System.Data.DataColumn RefExportedBindingVarColumn { get { return this.columnRefExportedBindingVar; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ExportedBindingVarsRow this[int index] { get { return ((ExportedBindingVarsRow)(this.Rows[index])); } }
            public void AddExportedBindingVarsRow(ExportedBindingVarsRow row) { this.Rows.Add(row); }
            public ExportedBindingVarsRow NewExportedBindingVarsRow() { return ((ExportedBindingVarsRow)(this.NewRow())); }
            public void RemoveExportedBindingVarsRow(ExportedBindingVarsRow row) { this.Rows.Remove(row); }
            public ExportedBindingVarsRow FindByRefExportedBindingVar(int RefExportedBindingVar) { return ((ExportedBindingVarsRow)(this.Rows.Find(new object[] { RefExportedBindingVar }))); }
            public override global::System.Data.DataTable Clone() { ExportedBindingVarsDataTable cln = ((ExportedBindingVarsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ExportedBindingVarsDataTable(); }
            internal void InitVars() {
                this.columnRefExportedBindingGroup = base.Columns["RefExportedBindingGroup"];
                this.columnRefSymbol = base.Columns["RefSymbol"];
                this.columnRefExportedBindingVar = base.Columns["RefExportedBindingVar"];
            }
            private void InitClass() {
                this.columnRefExportedBindingGroup = new global::System.Data.DataColumn("RefExportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingGroup);
                this.columnRefSymbol = new global::System.Data.DataColumn("RefSymbol", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbol);
                this.columnRefExportedBindingVar = new global::System.Data.DataColumn("RefExportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingVar);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefExportedBindingVar }, true));
                this.columnRefExportedBindingVar.AutoIncrement = true;
                this.columnRefExportedBindingVar.AutoIncrementSeed = -1;
                this.columnRefExportedBindingVar.AutoIncrementStep = -1;
                this.columnRefExportedBindingVar.AllowDBNull = false;
                this.columnRefExportedBindingVar.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ExportedBindingVarsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ExportedBindingVarsRow); }
        }
        public partial class ExportedBindingVarsRow : global::System.Data.DataRow {
            private ExportedBindingVarsDataTable tableExportedBindingVars;
            internal ExportedBindingVarsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableExportedBindingVars = ((ExportedBindingVarsDataTable)(this.Table)); }
            public int RefExportedBindingGroup { get { try { return ((int)(this[this.tableExportedBindingVars.RefExportedBindingGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefExportedBindingGroup\' in table \'ExportedBindingVars\' is DBNull.", e); } } set { this[this.tableExportedBindingVars.RefExportedBindingGroupColumn] = value; } }
            public int RefSymbol { get { try { return ((int)(this[this.tableExportedBindingVars.RefSymbolColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSymbol\' in table \'ExportedBindingVars\' is DBNull.", e); } } set { this[this.tableExportedBindingVars.RefSymbolColumn] = value; } }
            public int RefExportedBindingVar { get { return ((int)(this[this.tableExportedBindingVars.RefExportedBindingVarColumn])); } set { this[this.tableExportedBindingVars.RefExportedBindingVarColumn] = value; } }
            public bool IsRefExportedBindingGroupNull() { return this.IsNull(this.tableExportedBindingVars.RefExportedBindingGroupColumn); }
            public bool IsRefSymbolNull() { return this.IsNull(this.tableExportedBindingVars.RefSymbolColumn); }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["FK_Symbols_ExportedBindingVars"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Symbols_ExportedBindingVars"]); } }
            public ExportedBindingGroupsRow ExportedBindingGroupsRow { get { return ((ExportedBindingGroupsRow)(this.GetParentRow(this.Table.ParentRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"]); } }
            public Instance_of_Exported_VarNetParaRow[] GetInstance_of_Exported_VarNetParaRows() { if ((this.Table.ChildRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"] == null)) { return new Instance_of_Exported_VarNetParaRow[0]; } return ((Instance_of_Exported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"]))); }
        }
        [global::System.Serializable()]
        public partial class ExportedBindingGroupsDataTable : global::System.Data.TypedTableBase<ExportedBindingGroupsRow> {
            private global::System.Data.DataColumn columnGroupComment;
            private global::System.Data.DataColumn columnGroupID;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefExportedBindingGroup;
            public ExportedBindingGroupsDataTable() { this.TableName = "ExportedBindingGroups"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExportedBindingGroupsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn GroupCommentColumn { get { return this.columnGroupComment; } }
            public global::System.Data.DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return this.columnRefExportedBindingGroup; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ExportedBindingGroupsRow this[int index] { get { return ((ExportedBindingGroupsRow)(this.Rows[index])); } }
            public void AddExportedBindingGroupsRow(ExportedBindingGroupsRow row) { this.Rows.Add(row); }
            public ExportedBindingGroupsRow NewExportedBindingGroupsRow() { return ((ExportedBindingGroupsRow)(this.NewRow())); }
            public void RemoveExportedBindingGroupsRow(ExportedBindingGroupsRow row) { this.Rows.Remove(row); }
            public ExportedBindingGroupsRow FindByRefExportedBindingGroup(int RefExportedBindingGroup) { return ((ExportedBindingGroupsRow)(this.Rows.Find(new object[] { RefExportedBindingGroup }))); }
            public override global::System.Data.DataTable Clone() { ExportedBindingGroupsDataTable cln = ((ExportedBindingGroupsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ExportedBindingGroupsDataTable(); }
            internal void InitVars() {
                this.columnGroupComment = base.Columns["GroupComment"];
                this.columnGroupID = base.Columns["GroupID"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefExportedBindingGroup = base.Columns["RefExportedBindingGroup"];
            }
            private void InitClass() {
                this.columnGroupComment = new global::System.Data.DataColumn("GroupComment", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupComment);
                this.columnGroupID = new global::System.Data.DataColumn("GroupID", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGroupID);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefExportedBindingGroup = new global::System.Data.DataColumn("RefExportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingGroup);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefExportedBindingGroup }, true));
                this.columnRefExportedBindingGroup.AutoIncrement = true;
                this.columnRefExportedBindingGroup.AutoIncrementSeed = -1;
                this.columnRefExportedBindingGroup.AutoIncrementStep = -1;
                this.columnRefExportedBindingGroup.AllowDBNull = false;
                this.columnRefExportedBindingGroup.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ExportedBindingGroupsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ExportedBindingGroupsRow); }
        }
        public partial class ExportedBindingGroupsRow : global::System.Data.DataRow {
            private ExportedBindingGroupsDataTable tableExportedBindingGroups;
            internal ExportedBindingGroupsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableExportedBindingGroups = ((ExportedBindingGroupsDataTable)(this.Table)); }
            public string GroupComment { get { try { return ((string)(this[this.tableExportedBindingGroups.GroupCommentColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GroupComment\' in table \'ExportedBindingGroups\' is DBNull.", e); } } set { this[this.tableExportedBindingGroups.GroupCommentColumn] = value; } }
            public int GroupID { get { try { return ((int)(this[this.tableExportedBindingGroups.GroupIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'GroupID\' in table \'ExportedBindingGroups\' is DBNull.", e); } } set { this[this.tableExportedBindingGroups.GroupIDColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableExportedBindingGroups.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ExportedBindingGroups\' is DBNull.", e); } } set { this[this.tableExportedBindingGroups.RefNetColumn] = value; } }
            public int RefResource { get { try { return ((int)(this[this.tableExportedBindingGroups.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'ExportedBindingGroups\' is DBNull.", e); } } set { this[this.tableExportedBindingGroups.RefResourceColumn] = value; } }
            public int RefExportedBindingGroup { get { return ((int)(this[this.tableExportedBindingGroups.RefExportedBindingGroupColumn])); } set { this[this.tableExportedBindingGroups.RefExportedBindingGroupColumn] = value; } }
            public bool IsGroupCommentNull() { return this.IsNull(this.tableExportedBindingGroups.GroupCommentColumn); }
            public bool IsGroupIDNull() { return this.IsNull(this.tableExportedBindingGroups.GroupIDColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableExportedBindingGroups.RefNetColumn); }
            public bool IsRefResourceNull() { return this.IsNull(this.tableExportedBindingGroups.RefResourceColumn); }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ExportedBindingGroups_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_ExportedBindingGroups_RefResource"]); } }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ExportedBindingGroups_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ExportedBindingGroups_RefNet"]); } }
            public ExportedBindingVarsRow[] GetExportedBindingVarsRows() { if ((this.Table.ChildRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"] == null)) { return new ExportedBindingVarsRow[0]; } return ((ExportedBindingVarsRow[])(base.GetChildRows(this.Table.ChildRelations["ExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup"]))); }
        }
        [global::System.Serializable()]
        public partial class ResNetParaDataTable : global::System.Data.TypedTableBase<ResNetParaRow> {
            private global::System.Data.DataColumn columnRefResNetPara;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            public ResNetParaDataTable() { this.TableName = "ResNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResNetParaColumn { get { return this.columnRefResNetPara; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResNetParaRow this[int index] { get { return ((ResNetParaRow)(this.Rows[index])); } }
            public void AddResNetParaRow(ResNetParaRow row) { this.Rows.Add(row); }
            public ResNetParaRow NewResNetParaRow() { return ((ResNetParaRow)(this.NewRow())); }
            public void RemoveResNetParaRow(ResNetParaRow row) { this.Rows.Remove(row); }
            public ResNetParaRow FindByRefResNetPara(int RefResNetPara) { return ((ResNetParaRow)(this.Rows.Find(new object[] { RefResNetPara }))); }
            public override global::System.Data.DataTable Clone() { ResNetParaDataTable cln = ((ResNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new ResNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefResNetPara = base.Columns["RefResNetPara"];
                this.columnName = base.Columns["Name"];
                this.columnRefNet = base.Columns["RefNet"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnLocalNet = base.Columns["LocalNet"];
                this.columnDistributedNet = base.Columns["DistributedNet"];
            }
            private void InitClass() {
                this.columnRefResNetPara = new global::System.Data.DataColumn("RefResNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResNetPara);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefNet = new global::System.Data.DataColumn("RefNet", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefNet);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnLocalNet = new global::System.Data.DataColumn("LocalNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocalNet);
                this.columnDistributedNet = new global::System.Data.DataColumn("DistributedNet", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDistributedNet);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefResNetPara }, true));
                this.columnRefResNetPara.AutoIncrement = true;
                this.columnRefResNetPara.AutoIncrementSeed = -1;
                this.columnRefResNetPara.AutoIncrementStep = -1;
                this.columnRefResNetPara.AllowDBNull = false;
                this.columnRefResNetPara.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ResNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ResNetParaRow); }
        }
        public partial class ResNetParaRow : global::System.Data.DataRow {
            private ResNetParaDataTable tableResNetPara;
            internal ResNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableResNetPara = ((ResNetParaDataTable)(this.Table)); }
            public int RefResNetPara { get { return ((int)(this[this.tableResNetPara.RefResNetParaColumn])); } set { this[this.tableResNetPara.RefResNetParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableResNetPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.NameColumn] = value; } }
            public int RefNet { get { try { return ((int)(this[this.tableResNetPara.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.RefNetColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableResNetPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.NumberColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableResNetPara.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableResNetPara.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableResNetPara.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableResNetPara.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.SingleTextLineColumn] = value; } }
            public bool LocalNet { get { try { return ((bool)(this[this.tableResNetPara.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.LocalNetColumn] = value; } }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableResNetPara.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'ResNetPara\' is DBNull.", e); } } set { this[this.tableResNetPara.DistributedNetColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableResNetPara.NameColumn); }
            public bool IsRefNetNull() { return this.IsNull(this.tableResNetPara.RefNetColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableResNetPara.NumberColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableResNetPara.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableResNetPara.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableResNetPara.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableResNetPara.SingleTextLineColumn); }
            public bool IsLocalNetNull() { return this.IsNull(this.tableResNetPara.LocalNetColumn); }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableResNetPara.DistributedNetColumn); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResNetPara_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ResNetPara_RefNet"]); } }
            public Instance_of_ResNetParaRow[] GetInstance_of_ResNetParaRows() { if ((this.Table.ChildRelations["FK_ResNetPara_Instance of ResNetPara"] == null)) { return new Instance_of_ResNetParaRow[0]; } return ((Instance_of_ResNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["FK_ResNetPara_Instance of ResNetPara"]))); }
        }
        [global::System.Serializable()]
        public partial class _I_O_SymbolsDataTable : global::System.Data.TypedTableBase<_I_O_SymbolsRow> {
            private global::System.Data.DataColumn columnRefSymbols;
            private global::System.Data.DataColumn columnGaina;
            private global::System.Data.DataColumn columnGainb;
            private global::System.Data.DataColumn columnOffset;
            private global::System.Data.DataColumn columnRefConvFunction;
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnGainaf;
            private global::System.Data.DataColumn columnGainbf;
            private global::System.Data.DataColumn columnOffsetf;
            private global::System.Data.DataColumn columnPhysicalOrder;
            private global::System.Data.DataColumn columnComplexWiring;
            private global::System.Data.DataColumn columnIsComplexMember;
            public _I_O_SymbolsDataTable() { this.TableName = "I/O Symbols"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _I_O_SymbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            public global::System.Data.DataColumn GainaColumn { get { return this.columnGaina; } }
            public global::System.Data.DataColumn GainbColumn { get { return this.columnGainb; } }
            public global::System.Data.DataColumn OffsetColumn { get { return this.columnOffset; } }
            public global::System.Data.DataColumn RefConvFunctionColumn { get { return this.columnRefConvFunction; } }
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn GainafColumn { get { return this.columnGainaf; } }
            public global::System.Data.DataColumn GainbfColumn { get { return this.columnGainbf; } }
            public global::System.Data.DataColumn OffsetfColumn { get { return this.columnOffsetf; } }
            public global::System.Data.DataColumn PhysicalOrderColumn { get { return this.columnPhysicalOrder; } }
            public global::System.Data.DataColumn ComplexWiringColumn { get { return this.columnComplexWiring; } }
            public global::System.Data.DataColumn IsComplexMemberColumn { get { return this.columnIsComplexMember; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public _I_O_SymbolsRow this[int index] { get { return ((_I_O_SymbolsRow)(this.Rows[index])); } }
            public void Add_I_O_SymbolsRow(_I_O_SymbolsRow row) { this.Rows.Add(row); }
            public _I_O_SymbolsRow New_I_O_SymbolsRow() { return ((_I_O_SymbolsRow)(this.NewRow())); }
            public void Remove_I_O_SymbolsRow(_I_O_SymbolsRow row) { this.Rows.Remove(row); }
            public _I_O_SymbolsRow FindByRefSymbols(int RefSymbols) { return ((_I_O_SymbolsRow)(this.Rows.Find(new object[] { RefSymbols }))); }
            public override global::System.Data.DataTable Clone() { _I_O_SymbolsDataTable cln = ((_I_O_SymbolsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new _I_O_SymbolsDataTable(); }
            internal void InitVars() {
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnGaina = base.Columns["Gaina"];
                this.columnGainb = base.Columns["Gainb"];
                this.columnOffset = base.Columns["Offset"];
                this.columnRefConvFunction = base.Columns["RefConvFunction"];
                this.columnRefInstance = base.Columns["RefInstance"];
                this.columnOrder = base.Columns["Order"];
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnGainaf = base.Columns["Gainaf"];
                this.columnGainbf = base.Columns["Gainbf"];
                this.columnOffsetf = base.Columns["Offsetf"];
                this.columnPhysicalOrder = base.Columns["PhysicalOrder"];
                this.columnComplexWiring = base.Columns["ComplexWiring"];
                this.columnIsComplexMember = base.Columns["IsComplexMember"];
            }
            private void InitClass() {
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnGaina = new global::System.Data.DataColumn("Gaina", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGaina);
                this.columnGainb = new global::System.Data.DataColumn("Gainb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainb);
                this.columnOffset = new global::System.Data.DataColumn("Offset", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOffset);
                this.columnRefConvFunction = new global::System.Data.DataColumn("RefConvFunction", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConvFunction);
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnGainaf = new global::System.Data.DataColumn("Gainaf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainaf);
                this.columnGainbf = new global::System.Data.DataColumn("Gainbf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainbf);
                this.columnOffsetf = new global::System.Data.DataColumn("Offsetf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOffsetf);
                this.columnPhysicalOrder = new global::System.Data.DataColumn("PhysicalOrder", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhysicalOrder);
                this.columnComplexWiring = new global::System.Data.DataColumn("ComplexWiring", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnComplexWiring);
                this.columnIsComplexMember = new global::System.Data.DataColumn("IsComplexMember", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsComplexMember);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefSymbols }, true));
                this.columnRefSymbols.AllowDBNull = false;
                this.columnRefSymbols.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new _I_O_SymbolsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(_I_O_SymbolsRow); }
        }
        public partial class _I_O_SymbolsRow : global::System.Data.DataRow {
            private _I_O_SymbolsDataTable _tableI_O_Symbols;
            internal _I_O_SymbolsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this._tableI_O_Symbols = ((_I_O_SymbolsDataTable)(this.Table)); }
            public int RefSymbols { get { return ((int)(this[this._tableI_O_Symbols.RefSymbolsColumn])); } set { this[this._tableI_O_Symbols.RefSymbolsColumn] = value; } }
            public int Gaina { get { try { return ((int)(this[this._tableI_O_Symbols.GainaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gaina\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainaColumn] = value; } }
            public int Gainb { get { try { return ((int)(this[this._tableI_O_Symbols.GainbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gainb\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainbColumn] = value; } }
            public int Offset { get { try { return ((int)(this[this._tableI_O_Symbols.OffsetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Offset\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.OffsetColumn] = value; } }
            public int RefConvFunction { get { try { return ((int)(this[this._tableI_O_Symbols.RefConvFunctionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConvFunction\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.RefConvFunctionColumn] = value; } }
            public int RefInstance { get { try { return ((int)(this[this._tableI_O_Symbols.RefInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefInstance\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.RefInstanceColumn] = value; } }
            public int Order { get { try { return ((int)(this[this._tableI_O_Symbols.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.OrderColumn] = value; } }
            public int RefDevice { get { try { return ((int)(this[this._tableI_O_Symbols.RefDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.RefDeviceColumn] = value; } }
            public float Gainaf { get { try { return ((float)(this[this._tableI_O_Symbols.GainafColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gainaf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainafColumn] = value; } }
            public float Gainbf { get { try { return ((float)(this[this._tableI_O_Symbols.GainbfColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gainbf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainbfColumn] = value; } }
            public float Offsetf { get { try { return ((float)(this[this._tableI_O_Symbols.OffsetfColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Offsetf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.OffsetfColumn] = value; } }
            public int PhysicalOrder { get { try { return ((int)(this[this._tableI_O_Symbols.PhysicalOrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'PhysicalOrder\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.PhysicalOrderColumn] = value; } }
            public string ComplexWiring { get { try { return ((string)(this[this._tableI_O_Symbols.ComplexWiringColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ComplexWiring\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.ComplexWiringColumn] = value; } }
            public bool IsComplexMember { get { try { return ((bool)(this[this._tableI_O_Symbols.IsComplexMemberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsComplexMember\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.IsComplexMemberColumn] = value; } }
            public bool IsGainaNull() { return this.IsNull(this._tableI_O_Symbols.GainaColumn); }
            public bool IsGainbNull() { return this.IsNull(this._tableI_O_Symbols.GainbColumn); }
            public bool IsOffsetNull() { return this.IsNull(this._tableI_O_Symbols.OffsetColumn); }
            public bool IsRefConvFunctionNull() { return this.IsNull(this._tableI_O_Symbols.RefConvFunctionColumn); }
            public bool IsRefInstanceNull() { return this.IsNull(this._tableI_O_Symbols.RefInstanceColumn); }
            public bool IsOrderNull() { return this.IsNull(this._tableI_O_Symbols.OrderColumn); }
            public bool IsRefDeviceNull() { return this.IsNull(this._tableI_O_Symbols.RefDeviceColumn); }
            public bool IsGainafNull() { return this.IsNull(this._tableI_O_Symbols.GainafColumn); }
            public bool IsGainbfNull() { return this.IsNull(this._tableI_O_Symbols.GainbfColumn); }
            public bool IsOffsetfNull() { return this.IsNull(this._tableI_O_Symbols.OffsetfColumn); }
            public bool IsPhysicalOrderNull() { return this.IsNull(this._tableI_O_Symbols.PhysicalOrderColumn); }
            public bool IsComplexWiringNull() { return this.IsNull(this._tableI_O_Symbols.ComplexWiringColumn); }
            public bool IsIsComplexMemberNull() { return this.IsNull(this._tableI_O_Symbols.IsComplexMemberColumn); }
            public _I_O_deviceRow _I_O_deviceRow { get { return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_I/OSymbols_RefDevice"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_I/OSymbols_RefDevice"]); } }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["Symbols_I/OSymbols_RefSymbols"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Symbols_I/OSymbols_RefSymbols"]); } }
            public Instance_of_deviceRow Instance_of_deviceRow { get { return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["Instance of device_I/O Symbols"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Instance of device_I/O Symbols"]); } }
        }
        [global::System.Serializable()]
        public partial class DimensionDataTable : global::System.Data.TypedTableBase<DimensionRow> {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefSymbols;
            private global::System.Data.DataColumn columnStart;
            private global::System.Data.DataColumn columnEnd;
            private global::System.Data.DataColumn columnOrder;
            public DimensionDataTable() { this.TableName = "Dimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DimensionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            public global::System.Data.DataColumn StartColumn { get { return this.columnStart; } }
            public global::System.Data.DataColumn EndColumn { get { return this.columnEnd; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public DimensionRow this[int index] { get { return ((DimensionRow)(this.Rows[index])); } }
            public void AddDimensionRow(DimensionRow row) { this.Rows.Add(row); }
            public DimensionRow NewDimensionRow() { return ((DimensionRow)(this.NewRow())); }
            public void RemoveDimensionRow(DimensionRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { DimensionDataTable cln = ((DimensionDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new DimensionDataTable(); }
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnStart = base.Columns["Start"];
                this.columnEnd = base.Columns["End"];
                this.columnOrder = base.Columns["Order"];
            }
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnStart = new global::System.Data.DataColumn("Start", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStart);
                this.columnEnd = new global::System.Data.DataColumn("End", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnd);
                this.columnOrder = new global::System.Data.DataColumn("Order", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columns_GUID.AllowDBNull = false;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new DimensionRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(DimensionRow); }
        }
        public partial class DimensionRow : global::System.Data.DataRow {
            private DimensionDataTable tableDimension;
            internal DimensionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableDimension = ((DimensionDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { return ((global::System.Guid)(this[this.tableDimension.s_GUIDColumn])); } set { this[this.tableDimension.s_GUIDColumn] = value; } }
            public int RefSymbols { get { try { return ((int)(this[this.tableDimension.RefSymbolsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSymbols\' in table \'Dimension\' is DBNull.", e); } } set { this[this.tableDimension.RefSymbolsColumn] = value; } }
            public int Start { get { try { return ((int)(this[this.tableDimension.StartColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Start\' in table \'Dimension\' is DBNull.", e); } } set { this[this.tableDimension.StartColumn] = value; } }
            public int End { get { try { return ((int)(this[this.tableDimension.EndColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'End\' in table \'Dimension\' is DBNull.", e); } } set { this[this.tableDimension.EndColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableDimension.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Dimension\' is DBNull.", e); } } set { this[this.tableDimension.OrderColumn] = value; } }
            public bool IsRefSymbolsNull() { return this.IsNull(this.tableDimension.RefSymbolsColumn); }
            public bool IsStartNull() { return this.IsNull(this.tableDimension.StartColumn); }
            public bool IsEndNull() { return this.IsNull(this.tableDimension.EndColumn); }
            public bool IsOrderNull() { return this.IsNull(this.tableDimension.OrderColumn); }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["Symbols_Dimension_RefSymbols"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Symbols_Dimension_RefSymbols"]); } }
        }
        [global::System.Serializable()]
        public partial class Instance_of_ResNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_ResNetParaRow> {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefResNetPara;
            private global::System.Data.DataColumn columnValue;
            private global::System.Data.DataColumn columnRefExportedBindingGroup;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            public Instance_of_ResNetParaDataTable() { this.TableName = "Instance of ResNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ResNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefResNetParaColumn { get { return this.columnRefResNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return this.columnRefExportedBindingGroup; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ResNetParaRow this[int index] { get { return ((Instance_of_ResNetParaRow)(this.Rows[index])); } }
            public void AddInstance_of_ResNetParaRow(Instance_of_ResNetParaRow row) { this.Rows.Add(row); }
            public Instance_of_ResNetParaRow NewInstance_of_ResNetParaRow() { return ((Instance_of_ResNetParaRow)(this.NewRow())); }
            public void RemoveInstance_of_ResNetParaRow(Instance_of_ResNetParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_ResNetParaDataTable cln = ((Instance_of_ResNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_ResNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefResNetPara = base.Columns["RefResNetPara"];
                this.columnValue = base.Columns["Value"];
                this.columnRefExportedBindingGroup = base.Columns["RefExportedBindingGroup"];
                this.columnRefImportedBindingGroup = base.Columns["RefImportedBindingGroup"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefResNetPara = new global::System.Data.DataColumn("RefResNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
                this.columnRefExportedBindingGroup = new global::System.Data.DataColumn("RefExportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingGroup);
                this.columnRefImportedBindingGroup = new global::System.Data.DataColumn("RefImportedBindingGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefImportedBindingGroup);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_ResNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_ResNetParaRow); }
        }
        public partial class Instance_of_ResNetParaRow : global::System.Data.DataRow {
            private Instance_of_ResNetParaDataTable tableInstance_of_ResNetPara;
            internal Instance_of_ResNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_ResNetPara = ((Instance_of_ResNetParaDataTable)(this.Table)); }
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_ResNetPara.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of ResNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResNetPara.RefResourceColumn] = value; } }
            public int RefResNetPara { get { try { return ((int)(this[this.tableInstance_of_ResNetPara.RefResNetParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResNetPara\' in table \'Instance of ResNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResNetPara.RefResNetParaColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_ResNetPara.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ResNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResNetPara.ValueColumn] = value; } }
            public int RefExportedBindingGroup { get { try { return ((int)(this[this.tableInstance_of_ResNetPara.RefExportedBindingGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefExportedBindingGroup\' in table \'Instance of ResNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResNetPara.RefExportedBindingGroupColumn] = value; } }
            public int RefImportedBindingGroup { get { try { return ((int)(this[this.tableInstance_of_ResNetPara.RefImportedBindingGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingGroup\' in table \'Instance of ResNetPara\' is DBNull.", e); } } set { this[this.tableInstance_of_ResNetPara.RefImportedBindingGroupColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefResourceColumn); }
            public bool IsRefResNetParaNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefResNetParaColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_ResNetPara.ValueColumn); }
            public bool IsRefExportedBindingGroupNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefExportedBindingGroupColumn); }
            public bool IsRefImportedBindingGroupNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefImportedBindingGroupColumn); }
            public ResNetParaRow ResNetParaRow { get { return ((ResNetParaRow)(this.GetParentRow(this.Table.ParentRelations["FK_ResNetPara_Instance of ResNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_ResNetPara_Instance of ResNetPara"]); } }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["FK_Resources_Instance of ResNetPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Resources_Instance of ResNetPara"]); } }
        }
        [global::System.Serializable()]
        public partial class Variable_GroupsDataTable : global::System.Data.TypedTableBase<Variable_GroupsRow> {
            private global::System.Data.DataColumn columnRefGroup;
            private global::System.Data.DataColumn columnRefSymbols;
            public Variable_GroupsDataTable() { this.TableName = "Variable Groups"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Variable_GroupsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefGroupColumn { get { return this.columnRefGroup; } }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Variable_GroupsRow this[int index] { get { return ((Variable_GroupsRow)(this.Rows[index])); } }
            public void AddVariable_GroupsRow(Variable_GroupsRow row) { this.Rows.Add(row); }
            public Variable_GroupsRow NewVariable_GroupsRow() { return ((Variable_GroupsRow)(this.NewRow())); }
            public void RemoveVariable_GroupsRow(Variable_GroupsRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Variable_GroupsDataTable cln = ((Variable_GroupsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Variable_GroupsDataTable(); }
            internal void InitVars() {
                this.columnRefGroup = base.Columns["RefGroup"];
                this.columnRefSymbols = base.Columns["RefSymbols"];
            }
            private void InitClass() {
                this.columnRefGroup = new global::System.Data.DataColumn("RefGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefGroup);
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Variable_GroupsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Variable_GroupsRow); }
        }
        public partial class Variable_GroupsRow : global::System.Data.DataRow {
            private Variable_GroupsDataTable tableVariable_Groups;
            internal Variable_GroupsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableVariable_Groups = ((Variable_GroupsDataTable)(this.Table)); }
            public int RefGroup { get { try { return ((int)(this[this.tableVariable_Groups.RefGroupColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefGroup\' in table \'Variable Groups\' is DBNull.", e); } } set { this[this.tableVariable_Groups.RefGroupColumn] = value; } }
            public int RefSymbols { get { try { return ((int)(this[this.tableVariable_Groups.RefSymbolsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSymbols\' in table \'Variable Groups\' is DBNull.", e); } } set { this[this.tableVariable_Groups.RefSymbolsColumn] = value; } }
            public bool IsRefGroupNull() { return this.IsNull(this.tableVariable_Groups.RefGroupColumn); }
            public bool IsRefSymbolsNull() { return this.IsNull(this.tableVariable_Groups.RefSymbolsColumn); }
            public GroupRow GroupRow { get { return ((GroupRow)(this.GetParentRow(this.Table.ParentRelations["FK_Group_Variable Groups"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Group_Variable Groups"]); } }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["FK_Symbols_Variable Groups"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Symbols_Variable Groups"]); } }
        }
        [global::System.Serializable()]
        public partial class OEM_channel_parameterDataTable : global::System.Data.TypedTableBase<OEM_channel_parameterRow> {
            private global::System.Data.DataColumn columnRefOemChanParameter;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            public OEM_channel_parameterDataTable() { this.TableName = "OEM channel parameter"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal OEM_channel_parameterDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefOemChanParameterColumn { get { return this.columnRefOemChanParameter; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public OEM_channel_parameterRow this[int index] { get { return ((OEM_channel_parameterRow)(this.Rows[index])); } }
            public void AddOEM_channel_parameterRow(OEM_channel_parameterRow row) { this.Rows.Add(row); }
            public OEM_channel_parameterRow NewOEM_channel_parameterRow() { return ((OEM_channel_parameterRow)(this.NewRow())); }
            public void RemoveOEM_channel_parameterRow(OEM_channel_parameterRow row) { this.Rows.Remove(row); }
            public OEM_channel_parameterRow FindByRefOemChanParameter(int RefOemChanParameter) { return ((OEM_channel_parameterRow)(this.Rows.Find(new object[] { RefOemChanParameter }))); }
            public override global::System.Data.DataTable Clone() { OEM_channel_parameterDataTable cln = ((OEM_channel_parameterDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new OEM_channel_parameterDataTable(); }
            internal void InitVars() {
                this.columnRefOemChanParameter = base.Columns["RefOemChanParameter"];
                this.columnName = base.Columns["Name"];
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnNumber = base.Columns["Number"];
                this.columnRefFormat = base.Columns["RefFormat"];
                this.columnDefault = base.Columns["Default"];
                this.columnRefAccess = base.Columns["RefAccess"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
            }
            private void InitClass() {
                this.columnRefOemChanParameter = new global::System.Data.DataColumn("RefOemChanParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefOemChanParameter);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnNumber = new global::System.Data.DataColumn("Number", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNumber);
                this.columnRefFormat = new global::System.Data.DataColumn("RefFormat", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFormat);
                this.columnDefault = new global::System.Data.DataColumn("Default", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDefault);
                this.columnRefAccess = new global::System.Data.DataColumn("RefAccess", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAccess);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] { this.columnRefOemChanParameter }, true));
                this.columnRefOemChanParameter.AutoIncrement = true;
                this.columnRefOemChanParameter.AutoIncrementSeed = -1;
                this.columnRefOemChanParameter.AutoIncrementStep = -1;
                this.columnRefOemChanParameter.AllowDBNull = false;
                this.columnRefOemChanParameter.Unique = true;
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new OEM_channel_parameterRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(OEM_channel_parameterRow); }
        }
        public partial class OEM_channel_parameterRow : global::System.Data.DataRow {
            private OEM_channel_parameterDataTable tableOEM_channel_parameter;
            internal OEM_channel_parameterRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableOEM_channel_parameter = ((OEM_channel_parameterDataTable)(this.Table)); }
            public int RefOemChanParameter { get { return ((int)(this[this.tableOEM_channel_parameter.RefOemChanParameterColumn])); } set { this[this.tableOEM_channel_parameter.RefOemChanParameterColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableOEM_channel_parameter.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.NameColumn] = value; } }
            public int RefDevice { get { try { return ((int)(this[this.tableOEM_channel_parameter.RefDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.RefDeviceColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableOEM_channel_parameter.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.NumberColumn] = value; } }
            public int RefFormat { get { try { return ((int)(this[this.tableOEM_channel_parameter.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.RefFormatColumn] = value; } }
            public string Default { get { try { return ((string)(this[this.tableOEM_channel_parameter.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.DefaultColumn] = value; } }
            public int RefAccess { get { try { return ((int)(this[this.tableOEM_channel_parameter.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.RefAccessColumn] = value; } }
            public string SingleTextLine { get { try { return ((string)(this[this.tableOEM_channel_parameter.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'OEM channel parameter\' is DBNull.", e); } } set { this[this.tableOEM_channel_parameter.SingleTextLineColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableOEM_channel_parameter.NameColumn); }
            public bool IsRefDeviceNull() { return this.IsNull(this.tableOEM_channel_parameter.RefDeviceColumn); }
            public bool IsNumberNull() { return this.IsNull(this.tableOEM_channel_parameter.NumberColumn); }
            public bool IsRefFormatNull() { return this.IsNull(this.tableOEM_channel_parameter.RefFormatColumn); }
            public bool IsDefaultNull() { return this.IsNull(this.tableOEM_channel_parameter.DefaultColumn); }
            public bool IsRefAccessNull() { return this.IsNull(this.tableOEM_channel_parameter.RefAccessColumn); }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableOEM_channel_parameter.SingleTextLineColumn); }
            public _I_O_deviceRow _I_O_deviceRow { get { return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/O device_OEM channel parameter"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["I/O device_OEM channel parameter"]); } }
            public Instance_of_Oem_channel_parametersRow[] GetInstance_of_Oem_channel_parametersRows() { if ((this.Table.ChildRelations["FK_OEM channel parameter_Instance of Oem channel parameters"] == null)) { return new Instance_of_Oem_channel_parametersRow[0]; } return ((Instance_of_Oem_channel_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["FK_OEM channel parameter_Instance of Oem channel parameters"]))); }
        }
        [global::System.Serializable()]
        public partial class Instance_of_Oem_channel_parametersDataTable : global::System.Data.TypedTableBase<Instance_of_Oem_channel_parametersRow> {
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnRefOemChanParameter;
            private global::System.Data.DataColumn columnValue;
            public Instance_of_Oem_channel_parametersDataTable() { this.TableName = "Instance of Oem channel parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Oem_channel_parametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn RefOemChanParameterColumn { get { return this.columnRefOemChanParameter; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Oem_channel_parametersRow this[int index] { get { return ((Instance_of_Oem_channel_parametersRow)(this.Rows[index])); } }
            public void AddInstance_of_Oem_channel_parametersRow(Instance_of_Oem_channel_parametersRow row) { this.Rows.Add(row); }
            public Instance_of_Oem_channel_parametersRow NewInstance_of_Oem_channel_parametersRow() { return ((Instance_of_Oem_channel_parametersRow)(this.NewRow())); }
            public void RemoveInstance_of_Oem_channel_parametersRow(Instance_of_Oem_channel_parametersRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_Oem_channel_parametersDataTable cln = ((Instance_of_Oem_channel_parametersDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_Oem_channel_parametersDataTable(); }
            internal void InitVars() {
                this.columnRefInstance = base.Columns["RefInstance"];
                this.columnRefOemChanParameter = base.Columns["RefOemChanParameter"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.columnRefOemChanParameter = new global::System.Data.DataColumn("RefOemChanParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefOemChanParameter);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_Oem_channel_parametersRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_Oem_channel_parametersRow); }
        }
        public partial class Instance_of_Oem_channel_parametersRow : global::System.Data.DataRow {
            private Instance_of_Oem_channel_parametersDataTable tableInstance_of_Oem_channel_parameters;
            internal Instance_of_Oem_channel_parametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableInstance_of_Oem_channel_parameters = ((Instance_of_Oem_channel_parametersDataTable)(this.Table)); }
            public int RefInstance { get { try { return ((int)(this[this.tableInstance_of_Oem_channel_parameters.RefInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefInstance\' in table \'Instance of Oem channel parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_channel_parameters.RefInstanceColumn] = value; } }
            public int RefOemChanParameter { get { try { return ((int)(this[this.tableInstance_of_Oem_channel_parameters.RefOemChanParameterColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefOemChanParameter\' in table \'Instance of Oem channel parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_channel_parameters.RefOemChanParameterColumn] = value; } }
            public string Value { get { try { return ((string)(this[this.tableInstance_of_Oem_channel_parameters.ValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Oem channel parameters\' is DBNull.", e); } } set { this[this.tableInstance_of_Oem_channel_parameters.ValueColumn] = value; } }
            public bool IsRefInstanceNull() { return this.IsNull(this.tableInstance_of_Oem_channel_parameters.RefInstanceColumn); }
            public bool IsRefOemChanParameterNull() { return this.IsNull(this.tableInstance_of_Oem_channel_parameters.RefOemChanParameterColumn); }
            public bool IsValueNull() { return this.IsNull(this.tableInstance_of_Oem_channel_parameters.ValueColumn); }
            public Instance_of_deviceRow Instance_of_deviceRow { get { return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["Instance of device_Instance of Oem channel parameters"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Instance of device_Instance of Oem channel parameters"]); } }
            public OEM_channel_parameterRow OEM_channel_parameterRow { get { return ((OEM_channel_parameterRow)(this.GetParentRow(this.Table.ParentRelations["FK_OEM channel parameter_Instance of Oem channel parameters"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_OEM channel parameter_Instance of Oem channel parameters"]); } }
        }
        [global::System.Serializable()]
        public partial class C_POU_polymorphic_inputsDataTable : global::System.Data.TypedTableBase<C_POU_polymorphic_inputsRow> {
            private global::System.Data.DataColumn columnRefParameter;
            public C_POU_polymorphic_inputsDataTable() { this.TableName = "C POU polymorphic inputs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal C_POU_polymorphic_inputsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            public global::System.Data.DataColumn RefParameterColumn { get { return this.columnRefParameter; } }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public C_POU_polymorphic_inputsRow this[int index] { get { return ((C_POU_polymorphic_inputsRow)(this.Rows[index])); } }
            public void AddC_POU_polymorphic_inputsRow(C_POU_polymorphic_inputsRow row) { this.Rows.Add(row); }
            public C_POU_polymorphic_inputsRow NewC_POU_polymorphic_inputsRow() { return ((C_POU_polymorphic_inputsRow)(this.NewRow())); }
            public void RemoveC_POU_polymorphic_inputsRow(C_POU_polymorphic_inputsRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { C_POU_polymorphic_inputsDataTable cln = ((C_POU_polymorphic_inputsDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new C_POU_polymorphic_inputsDataTable(); }
            internal void InitVars() {
                this.columnRefParameter = base.Columns["RefParameter"];
            }
            private void InitClass() {
                this.columnRefParameter = new global::System.Data.DataColumn("RefParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParameter);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new C_POU_polymorphic_inputsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(C_POU_polymorphic_inputsRow); }
        }
        public partial class C_POU_polymorphic_inputsRow : global::System.Data.DataRow {
            private C_POU_polymorphic_inputsDataTable tableC_POU_polymorphic_inputs;
            internal C_POU_polymorphic_inputsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableC_POU_polymorphic_inputs = ((C_POU_polymorphic_inputsDataTable)(this.Table)); }
            public int RefParameter { get { try { return ((int)(this[this.tableC_POU_polymorphic_inputs.RefParameterColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefParameter\' in table \'C POU polymorphic inputs\' is DBNull.", e); } } set { this[this.tableC_POU_polymorphic_inputs.RefParameterColumn] = value; } }
            public bool IsRefParameterNull() { return this.IsNull(this.tableC_POU_polymorphic_inputs.RefParameterColumn); }
            public Functions_and_FB_ParametersRow Functions_and_FB_ParametersRow { get { return ((Functions_and_FB_ParametersRow)(this.GetParentRow(this.Table.ParentRelations["FK_Functions and FB Parameters_C POU polymorphic inputs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Functions and FB Parameters_C POU polymorphic inputs"]); } }
        }
    }
}
#pragma warning restore 1591
