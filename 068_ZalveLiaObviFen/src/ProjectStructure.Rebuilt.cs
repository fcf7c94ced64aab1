// Rebuilt parts of the typed DataSet ProjectStructure. The .xsd that the TypedDataSetGenerator read is not in
// the tree, and the generated Designer code came in pieces (ProjectStructure*.cs) that lack these members. They are
// written in the generator's usual form from what the pieces hold: the table names of InitVars, the keys and
// relations of InitClass, the columns and types that the rows and the callers read. Column lengths and defaults
// that only the schema knew are left at the DataColumn defaults.
#pragma warning disable 1591
// The upgrader of the next schema version (305) builds its tables and rows on these.
[assembly: global::System.Runtime.CompilerServices.InternalsVisibleTo("ZalveLiaCam5UpgraderArrayWirings")]
namespace ZalveLia.ObviFen {
    public partial class ProjectStructure {
        public DefinesDataTable Defines { get { return this.tableDefines; } }
        public HistoryDataTable History { get { return this.tableHistory; } }
        public Reserved_wordsDataTable Reserved_words { get { return this.tableReserved_words; } }
        public LibrariesDataTable Libraries { get { return this.tableLibraries; } }
        public TargetDataTable Target { get { return this.tableTarget; } }
        public Definition_typeDataTable Definition_type { get { return this.tableDefinition_type; } }
        public FieldsDataTable Fields { get { return this.tableFields; } }
        public NetworkDataTable Network { get { return this.tableNetwork; } }
        public NetworkListDataTable NetworkList { get { return this.tableNetworkList; } }
        public Net_ParametersDataTable Net_Parameters { get { return this.tableNet_Parameters; } }
        public ResNetParaDataTable ResNetPara { get { return this.tableResNetPara; } }
        public VarNetParaDataTable VarNetPara { get { return this.tableVarNetPara; } }
        public _I_O_deviceDataTable _I_O_device { get { return this._tableI_O_device; } }
        public OEM_parameterDataTable OEM_parameter { get { return this.tableOEM_parameter; } }
        public Array_type_dimensionDataTable Array_type_dimension { get { return this.tableArray_type_dimension; } }
        public ComplexInstanceListDataTable ComplexInstanceList { get { return this.tableComplexInstanceList; } }
        public BoardListDataTable BoardList { get { return this.tableBoardList; } }
        public ResParaDataTable ResPara { get { return this.tableResPara; } }
        public ProjectDataTable Project { get { return this.tableProject; } }
        public ConfigurationsDataTable Configurations { get { return this.tableConfigurations; } }
        public ResourcesDataTable Resources { get { return this.tableResources; } }
        public Resource_propertiesDataTable Resource_properties { get { return this.tableResource_properties; } }
        public POUsDataTable POUs { get { return this.tablePOUs; } }
        public TargetPOUListDataTable TargetPOUList { get { return this.tableTargetPOUList; } }
        public ProgramsDataTable Programs { get { return this.tablePrograms; } }
        public FunctionsDataTable Functions { get { return this.tableFunctions; } }
        public Function_blocksDataTable Function_blocks { get { return this.tableFunction_blocks; } }
        public Functions_and_FB_ParametersDataTable Functions_and_FB_Parameters { get { return this.tableFunctions_and_FB_Parameters; } }
        public FFB_parameters_dimensionDataTable FFB_parameters_dimension { get { return this.tableFFB_parameters_dimension; } }
        public SymbolsDataTable Symbols { get { return this.tableSymbols; } }
        public _I_O_SymbolsDataTable _I_O_Symbols { get { return this._tableI_O_Symbols; } }
        public Binding_error_symbolsDataTable Binding_error_symbols { get { return this.tableBinding_error_symbols; } }
        public DimensionDataTable Dimension { get { return this.tableDimension; } }
        public Resource_linksDataTable Resource_links { get { return this.tableResource_links; } }
        public ResIXDNetDataTable ResIXDNet { get { return this.tableResIXDNet; } }
        public DPM_NetworkDataTable DPM_Network { get { return this.tableDPM_Network; } }
        public Instance_of_Net_parametersDataTable Instance_of_Net_parameters { get { return this.tableInstance_of_Net_parameters; } }
        public Instance_of_ResParaDataTable Instance_of_ResPara { get { return this.tableInstance_of_ResPara; } }
        public Instance_of_ResNetParaDataTable Instance_of_ResNetPara { get { return this.tableInstance_of_ResNetPara; } }
        public Instance_of_VarNetParaDataTable Instance_of_VarNetPara { get { return this.tableInstance_of_VarNetPara; } }
        public ConnectParaDataTable ConnectPara { get { return this.tableConnectPara; } }
        public ConnectionsDataTable Connections { get { return this.tableConnections; } }
        public Instance_of_ConnectParaDataTable Instance_of_ConnectPara { get { return this.tableInstance_of_ConnectPara; } }
        // Reads the set back from a binary stream (the data box of an old binary project): the binary remoting
        // format brings its typed tables, the XML one its schema, read as ReadXmlSerializable reads an XML document.
        protected ProjectStructure(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context, false) {
            if (this.IsBinarySerialized(info, context)) {
                this.InitVars(false);
            }
            else {
                this.ReadXmlSerializable(new global::System.Xml.XmlTextReader(new global::System.IO.StringReader((string)info.GetValue("XmlSchema", typeof(string)))));
                this.GetSerializationData(info, context);
            }
            global::System.ComponentModel.CollectionChangeEventHandler schemaChangedHandler = new global::System.ComponentModel.CollectionChangeEventHandler(this.SchemaChanged);
            base.Tables.CollectionChanged += schemaChangedHandler;
            base.Relations.CollectionChanged += schemaChangedHandler;
        }
        public partial class DefinesDataTable {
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.DefinesRowChanged != null)) { this.DefinesRowChanged(this, new DefinesRowChangeEvent(((DefinesRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.DefinesRowChanging != null)) { this.DefinesRowChanging(this, new DefinesRowChangeEvent(((DefinesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.DefinesRowDeleted != null)) { this.DefinesRowDeleted(this, new DefinesRowChangeEvent(((DefinesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.DefinesRowDeleting != null)) { this.DefinesRowDeleting(this, new DefinesRowChangeEvent(((DefinesRow)(e.Row)), e.Action)); } }
        }
        public partial class DefinesRow {
        }
        public class DefinesRowChangeEvent : global::System.EventArgs {
            private DefinesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public DefinesRowChangeEvent(DefinesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public DefinesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void DefinesRowChangeEventHandler(object sender, DefinesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class HistoryDataTable : global::System.Data.TypedTableBase<HistoryRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            public HistoryDataTable() { this.TableName = "History"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal HistoryDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected HistoryDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public HistoryRow this[int index] { get { return ((HistoryRow)(this.Rows[index])); } }
            public event HistoryRowChangeEventHandler HistoryRowChanging;
            public event HistoryRowChangeEventHandler HistoryRowChanged;
            public event HistoryRowChangeEventHandler HistoryRowDeleting;
            public event HistoryRowChangeEventHandler HistoryRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.HistoryRowChanged != null)) { this.HistoryRowChanged(this, new HistoryRowChangeEvent(((HistoryRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.HistoryRowChanging != null)) { this.HistoryRowChanging(this, new HistoryRowChangeEvent(((HistoryRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.HistoryRowDeleted != null)) { this.HistoryRowDeleted(this, new HistoryRowChangeEvent(((HistoryRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.HistoryRowDeleting != null)) { this.HistoryRowDeleting(this, new HistoryRowChangeEvent(((HistoryRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class HistoryRow : global::System.Data.DataRow {
            private HistoryDataTable tableHistory;
            internal HistoryRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableHistory = ((HistoryDataTable)(this.Table)); }
        }
        public class HistoryRowChangeEvent : global::System.EventArgs {
            private HistoryRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public HistoryRowChangeEvent(HistoryRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public HistoryRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void HistoryRowChangeEventHandler(object sender, HistoryRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Reserved_wordsDataTable : global::System.Data.TypedTableBase<Reserved_wordsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefReservedwords;
            private global::System.Data.DataColumn columnName;
            public global::System.Data.DataColumn RefReservedwordsColumn { get { return this.columnRefReservedwords; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public Reserved_wordsDataTable() { this.TableName = "Reserved words"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Reserved_wordsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Reserved_wordsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Reserved_wordsRow this[int index] { get { return ((Reserved_wordsRow)(this.Rows[index])); } }
            public event Reserved_wordsRowChangeEventHandler Reserved_wordsRowChanging;
            public event Reserved_wordsRowChangeEventHandler Reserved_wordsRowChanged;
            public event Reserved_wordsRowChangeEventHandler Reserved_wordsRowDeleting;
            public event Reserved_wordsRowChangeEventHandler Reserved_wordsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Reserved_wordsRowChanged != null)) { this.Reserved_wordsRowChanged(this, new Reserved_wordsRowChangeEvent(((Reserved_wordsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Reserved_wordsRowChanging != null)) { this.Reserved_wordsRowChanging(this, new Reserved_wordsRowChangeEvent(((Reserved_wordsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Reserved_wordsRowDeleted != null)) { this.Reserved_wordsRowDeleted(this, new Reserved_wordsRowChangeEvent(((Reserved_wordsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Reserved_wordsRowDeleting != null)) { this.Reserved_wordsRowDeleting(this, new Reserved_wordsRowChangeEvent(((Reserved_wordsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefReservedwordsColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Reserved_wordsRow {
        }
        public class Reserved_wordsRowChangeEvent : global::System.EventArgs {
            private Reserved_wordsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Reserved_wordsRowChangeEvent(Reserved_wordsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Reserved_wordsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Reserved_wordsRowChangeEventHandler(object sender, Reserved_wordsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class LibrariesDataTable : global::System.Data.TypedTableBase<LibrariesRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefLibrary;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnFullPath;
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn FullPathColumn { get { return this.columnFullPath; } }
            public LibrariesDataTable() { this.TableName = "Libraries"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal LibrariesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected LibrariesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public LibrariesRow this[int index] { get { return ((LibrariesRow)(this.Rows[index])); } }
            public event LibrariesRowChangeEventHandler LibrariesRowChanging;
            public event LibrariesRowChangeEventHandler LibrariesRowChanged;
            public event LibrariesRowChangeEventHandler LibrariesRowDeleting;
            public event LibrariesRowChangeEventHandler LibrariesRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.LibrariesRowChanged != null)) { this.LibrariesRowChanged(this, new LibrariesRowChangeEvent(((LibrariesRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.LibrariesRowChanging != null)) { this.LibrariesRowChanging(this, new LibrariesRowChangeEvent(((LibrariesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.LibrariesRowDeleted != null)) { this.LibrariesRowDeleted(this, new LibrariesRowChangeEvent(((LibrariesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.LibrariesRowDeleting != null)) { this.LibrariesRowDeleting(this, new LibrariesRowChangeEvent(((LibrariesRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefLibraryColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class LibrariesRow {
        }
        public class LibrariesRowChangeEvent : global::System.EventArgs {
            private LibrariesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public LibrariesRowChangeEvent(LibrariesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public LibrariesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void LibrariesRowChangeEventHandler(object sender, LibrariesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetDataTable : global::System.Data.TypedTableBase<TargetRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public TargetDataTable() { this.TableName = "Target"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetRow this[int index] { get { return ((TargetRow)(this.Rows[index])); } }
            public event TargetRowChangeEventHandler TargetRowChanging;
            public event TargetRowChangeEventHandler TargetRowChanged;
            public event TargetRowChangeEventHandler TargetRowDeleting;
            public event TargetRowChangeEventHandler TargetRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetRowChanged != null)) { this.TargetRowChanged(this, new TargetRowChangeEvent(((TargetRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetRowChanging != null)) { this.TargetRowChanging(this, new TargetRowChangeEvent(((TargetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetRowDeleted != null)) { this.TargetRowDeleted(this, new TargetRowChangeEvent(((TargetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetRowDeleting != null)) { this.TargetRowDeleting(this, new TargetRowChangeEvent(((TargetRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefTargetColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetRow {
            public bool IsIsGaltabexNull() { return this.IsNull(this.tableTarget.IsGaltabexColumn); }
            public void SetIsGaltabexNull() { this[this.tableTarget.IsGaltabexColumn] = global::System.Convert.DBNull; }
            public _I_O_deviceRow[] Get_I_O_deviceRows() { if ((this.Table.ChildRelations["Target_I/ODevice_RefTarget"] == null)) { return new _I_O_deviceRow[0]; } return ((_I_O_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["Target_I/ODevice_RefTarget"]))); }
        }
        public class TargetRowChangeEvent : global::System.EventArgs {
            private TargetRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetRowChangeEvent(TargetRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetRowChangeEventHandler(object sender, TargetRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Definition_typeDataTable : global::System.Data.TypedTableBase<Definition_typeRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public Definition_typeDataTable() { this.TableName = "Definition type"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Definition_typeDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Definition_typeDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Definition_typeRow this[int index] { get { return ((Definition_typeRow)(this.Rows[index])); } }
            public event Definition_typeRowChangeEventHandler Definition_typeRowChanging;
            public event Definition_typeRowChangeEventHandler Definition_typeRowChanged;
            public event Definition_typeRowChangeEventHandler Definition_typeRowDeleting;
            public event Definition_typeRowChangeEventHandler Definition_typeRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Definition_typeRowChanged != null)) { this.Definition_typeRowChanged(this, new Definition_typeRowChangeEvent(((Definition_typeRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Definition_typeRowChanging != null)) { this.Definition_typeRowChanging(this, new Definition_typeRowChangeEvent(((Definition_typeRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Definition_typeRowDeleted != null)) { this.Definition_typeRowDeleted(this, new Definition_typeRowChangeEvent(((Definition_typeRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Definition_typeRowDeleting != null)) { this.Definition_typeRowDeleting(this, new Definition_typeRowChangeEvent(((Definition_typeRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefDefTypeColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Definition_typeRow {
        }
        public class Definition_typeRowChangeEvent : global::System.EventArgs {
            private Definition_typeRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Definition_typeRowChangeEvent(Definition_typeRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Definition_typeRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Definition_typeRowChangeEventHandler(object sender, Definition_typeRowChangeEvent e);
        [global::System.Serializable()]
        public partial class FieldsDataTable : global::System.Data.TypedTableBase<FieldsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefField;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDefType1;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefLibrary;
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefFieldColumn { get { return this.columnRefField; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDefType1Column { get { return this.columnRefDefType1; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefLibraryColumn { get { return this.columnRefLibrary; } }
            public FieldsDataTable() { this.TableName = "Fields"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FieldsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected FieldsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FieldsRow this[int index] { get { return ((FieldsRow)(this.Rows[index])); } }
            public event FieldsRowChangeEventHandler FieldsRowChanging;
            public event FieldsRowChangeEventHandler FieldsRowChanged;
            public event FieldsRowChangeEventHandler FieldsRowDeleting;
            public event FieldsRowChangeEventHandler FieldsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.FieldsRowChanged != null)) { this.FieldsRowChanged(this, new FieldsRowChangeEvent(((FieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.FieldsRowChanging != null)) { this.FieldsRowChanging(this, new FieldsRowChangeEvent(((FieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.FieldsRowDeleted != null)) { this.FieldsRowDeleted(this, new FieldsRowChangeEvent(((FieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.FieldsRowDeleting != null)) { this.FieldsRowDeleting(this, new FieldsRowChangeEvent(((FieldsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefFieldColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefTypeColumn),
                CreateForeignKey(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefType1Column),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class FieldsRow {
        }
        public class FieldsRowChangeEvent : global::System.EventArgs {
            private FieldsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public FieldsRowChangeEvent(FieldsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public FieldsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void FieldsRowChangeEventHandler(object sender, FieldsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class NetworkDataTable : global::System.Data.TypedTableBase<NetworkRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            private global::System.Data.DataColumn columnUsedForBinding;
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            public global::System.Data.DataColumn UsedForBindingColumn { get { return this.columnUsedForBinding; } }
            public global::System.Data.DataColumn BindingServiceColumn { get { return this.Columns["BindingService"]; } }
            public global::System.Data.DataColumn AllowWorkbenchCommunicationsColumn { get { return this.Columns["AllowWorkbenchCommunications"]; } }
            public NetworkDataTable() { this.TableName = "Network"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal NetworkDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected NetworkDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public NetworkRow this[int index] { get { return ((NetworkRow)(this.Rows[index])); } }
            public event NetworkRowChangeEventHandler NetworkRowChanging;
            public event NetworkRowChangeEventHandler NetworkRowChanged;
            public event NetworkRowChangeEventHandler NetworkRowDeleting;
            public event NetworkRowChangeEventHandler NetworkRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.NetworkRowChanged != null)) { this.NetworkRowChanged(this, new NetworkRowChangeEvent(((NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.NetworkRowChanging != null)) { this.NetworkRowChanging(this, new NetworkRowChangeEvent(((NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.NetworkRowDeleted != null)) { this.NetworkRowDeleted(this, new NetworkRowChangeEvent(((NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.NetworkRowDeleting != null)) { this.NetworkRowDeleting(this, new NetworkRowChangeEvent(((NetworkRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefNetColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class NetworkRow {
            private NetworkDataTable tableNetwork;
            internal NetworkRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNetwork = ((NetworkDataTable)(this.Table)); }
            public int RefNet { get { return ((int)(this[this.tableNetwork.RefNetColumn])); } set { this[this.tableNetwork.RefNetColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableNetwork.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableNetwork.NameColumn); }
            public void SetNameNull() { this[this.tableNetwork.NameColumn] = global::System.Convert.DBNull; }
            public bool LocalNet { get { try { return ((bool)(this[this.tableNetwork.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.LocalNetColumn] = value; } }
            public bool IsLocalNetNull() { return this.IsNull(this.tableNetwork.LocalNetColumn); }
            public void SetLocalNetNull() { this[this.tableNetwork.LocalNetColumn] = global::System.Convert.DBNull; }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableNetwork.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.DistributedNetColumn] = value; } }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableNetwork.DistributedNetColumn); }
            public void SetDistributedNetNull() { this[this.tableNetwork.DistributedNetColumn] = global::System.Convert.DBNull; }
            public bool UsedForBinding { get { try { return ((bool)(this[this.tableNetwork.UsedForBindingColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'UsedForBinding\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.UsedForBindingColumn] = value; } }
            public bool IsUsedForBindingNull() { return this.IsNull(this.tableNetwork.UsedForBindingColumn); }
            public void SetUsedForBindingNull() { this[this.tableNetwork.UsedForBindingColumn] = global::System.Convert.DBNull; }
            public bool BindingService { get { try { return ((bool)(this[this.tableNetwork.BindingServiceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'BindingService\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.BindingServiceColumn] = value; } }
            public bool IsBindingServiceNull() { return this.IsNull(this.tableNetwork.BindingServiceColumn); }
            public void SetBindingServiceNull() { this[this.tableNetwork.BindingServiceColumn] = global::System.Convert.DBNull; }
            public bool AllowWorkbenchCommunications { get { try { return ((bool)(this[this.tableNetwork.AllowWorkbenchCommunicationsColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'AllowWorkbenchCommunications\' in table \'Network\' is DBNull.", e); } } set { this[this.tableNetwork.AllowWorkbenchCommunicationsColumn] = value; } }
            public bool IsAllowWorkbenchCommunicationsNull() { return this.IsNull(this.tableNetwork.AllowWorkbenchCommunicationsColumn); }
            public void SetAllowWorkbenchCommunicationsNull() { this[this.tableNetwork.AllowWorkbenchCommunicationsColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.DeviceManagement.Isa5NetworkInfo _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5NetworkInfo InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5NetworkInfo(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5NetworkInfo GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            public Binding_error_symbolsRow[] GetBinding_error_symbolsRows() { if ((this.Table.ChildRelations["Network_BindingErrorSymbols_RefNet"] == null)) { return new Binding_error_symbolsRow[0]; } return ((Binding_error_symbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Network_BindingErrorSymbols_RefNet"]))); }
            public DPM_NetworkRow[] GetDPM_NetworkRows() { if ((this.Table.ChildRelations["Network_DPMNetwork_RefNet"] == null)) { return new DPM_NetworkRow[0]; } return ((DPM_NetworkRow[])(base.GetChildRows(this.Table.ChildRelations["Network_DPMNetwork_RefNet"]))); }
            public ConnectParaRow[] GetConnectParaRows() { if ((this.Table.ChildRelations["Network_ConnectPara_RefNet"] == null)) { return new ConnectParaRow[0]; } return ((ConnectParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ConnectPara_RefNet"]))); }
            public Exchange_dataRow[] GetExchange_dataRows() { if ((this.Table.ChildRelations["Network_ExchangeData_RefNet"] == null)) { return new Exchange_dataRow[0]; } return ((Exchange_dataRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ExchangeData_RefNet"]))); }
            public ExportedBindingGroupsRow[] GetExportedBindingGroupsRows() { if ((this.Table.ChildRelations["Network_ExportedBindingGroups_RefNet"] == null)) { return new ExportedBindingGroupsRow[0]; } return ((ExportedBindingGroupsRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ExportedBindingGroups_RefNet"]))); }
        }
        public class NetworkRowChangeEvent : global::System.EventArgs {
            private NetworkRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public NetworkRowChangeEvent(NetworkRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public NetworkRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void NetworkRowChangeEventHandler(object sender, NetworkRowChangeEvent e);
        [global::System.Serializable()]
        public partial class NetworkListDataTable : global::System.Data.TypedTableBase<NetworkListRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefNet;
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public NetworkListDataTable() { this.TableName = "NetworkList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal NetworkListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected NetworkListDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public NetworkListRow this[int index] { get { return ((NetworkListRow)(this.Rows[index])); } }
            public event NetworkListRowChangeEventHandler NetworkListRowChanging;
            public event NetworkListRowChangeEventHandler NetworkListRowChanged;
            public event NetworkListRowChangeEventHandler NetworkListRowDeleting;
            public event NetworkListRowChangeEventHandler NetworkListRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.NetworkListRowChanged != null)) { this.NetworkListRowChanged(this, new NetworkListRowChangeEvent(((NetworkListRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.NetworkListRowChanging != null)) { this.NetworkListRowChanging(this, new NetworkListRowChangeEvent(((NetworkListRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.NetworkListRowDeleted != null)) { this.NetworkListRowDeleted(this, new NetworkListRowChangeEvent(((NetworkListRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.NetworkListRowDeleting != null)) { this.NetworkListRowDeleting(this, new NetworkListRowChangeEvent(((NetworkListRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefNetColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class NetworkListRow : global::System.Data.DataRow {
            private NetworkListDataTable tableNetworkList;
            internal NetworkListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNetworkList = ((NetworkListDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableNetworkList.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'NetworkList\' is DBNull.", e); } } set { this[this.tableNetworkList.RefTargetColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableNetworkList.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableNetworkList.RefTargetColumn] = global::System.Convert.DBNull; }
            public int RefNet { get { try { return ((int)(this[this.tableNetworkList.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'NetworkList\' is DBNull.", e); } } set { this[this.tableNetworkList.RefNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableNetworkList.RefNetColumn); }
            public void SetRefNetNull() { this[this.tableNetworkList.RefNetColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionInfo _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionInfo InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionInfo(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionInfo GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_NetworkList_RefTarget"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Target_NetworkList_RefTarget"]); } }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_NetworkList_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_NetworkList_RefNet"]); } }
        }
        public class NetworkListRowChangeEvent : global::System.EventArgs {
            private NetworkListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public NetworkListRowChangeEvent(NetworkListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public NetworkListRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void NetworkListRowChangeEventHandler(object sender, NetworkListRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Net_ParametersDataTable : global::System.Data.TypedTableBase<Net_ParametersRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefNetParameters;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnLocalNet;
            private global::System.Data.DataColumn columnDistributedNet;
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefNetParametersColumn { get { return this.columnRefNetParameters; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn LocalNetColumn { get { return this.columnLocalNet; } }
            public global::System.Data.DataColumn DistributedNetColumn { get { return this.columnDistributedNet; } }
            public Net_ParametersDataTable() { this.TableName = "Net Parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Net_ParametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Net_ParametersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Net_ParametersRow this[int index] { get { return ((Net_ParametersRow)(this.Rows[index])); } }
            public event Net_ParametersRowChangeEventHandler Net_ParametersRowChanging;
            public event Net_ParametersRowChangeEventHandler Net_ParametersRowChanged;
            public event Net_ParametersRowChangeEventHandler Net_ParametersRowDeleting;
            public event Net_ParametersRowChangeEventHandler Net_ParametersRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Net_ParametersRowChanged != null)) { this.Net_ParametersRowChanged(this, new Net_ParametersRowChangeEvent(((Net_ParametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Net_ParametersRowChanging != null)) { this.Net_ParametersRowChanging(this, new Net_ParametersRowChangeEvent(((Net_ParametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Net_ParametersRowDeleted != null)) { this.Net_ParametersRowDeleted(this, new Net_ParametersRowChangeEvent(((Net_ParametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Net_ParametersRowDeleting != null)) { this.Net_ParametersRowDeleting(this, new Net_ParametersRowChangeEvent(((Net_ParametersRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefNetParametersColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Net_ParametersRow : global::System.Data.DataRow {
            private Net_ParametersDataTable tableNet_Parameters;
            internal Net_ParametersRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableNet_Parameters = ((Net_ParametersDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableNet_Parameters.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableNet_Parameters.RefNetColumn); }
            public void SetRefNetNull() { this[this.tableNet_Parameters.RefNetColumn] = global::System.Convert.DBNull; }
            public int RefNetParameters { get { return ((int)(this[this.tableNet_Parameters.RefNetParametersColumn])); } set { this[this.tableNet_Parameters.RefNetParametersColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableNet_Parameters.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableNet_Parameters.NameColumn); }
            public void SetNameNull() { this[this.tableNet_Parameters.NameColumn] = global::System.Convert.DBNull; }
            public int RefFormat { get { try { return ((int)(this[this.tableNet_Parameters.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefFormatColumn] = value; } }
            public bool IsRefFormatNull() { return this.IsNull(this.tableNet_Parameters.RefFormatColumn); }
            public void SetRefFormatNull() { this[this.tableNet_Parameters.RefFormatColumn] = global::System.Convert.DBNull; }
            public string Default { get { try { return ((string)(this[this.tableNet_Parameters.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.DefaultColumn] = value; } }
            public bool IsDefaultNull() { return this.IsNull(this.tableNet_Parameters.DefaultColumn); }
            public void SetDefaultNull() { this[this.tableNet_Parameters.DefaultColumn] = global::System.Convert.DBNull; }
            public int RefAccess { get { try { return ((int)(this[this.tableNet_Parameters.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.RefAccessColumn] = value; } }
            public bool IsRefAccessNull() { return this.IsNull(this.tableNet_Parameters.RefAccessColumn); }
            public void SetRefAccessNull() { this[this.tableNet_Parameters.RefAccessColumn] = global::System.Convert.DBNull; }
            public string SingleTextLine { get { try { return ((string)(this[this.tableNet_Parameters.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.SingleTextLineColumn] = value; } }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableNet_Parameters.SingleTextLineColumn); }
            public void SetSingleTextLineNull() { this[this.tableNet_Parameters.SingleTextLineColumn] = global::System.Convert.DBNull; }
            public bool LocalNet { get { try { return ((bool)(this[this.tableNet_Parameters.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.LocalNetColumn] = value; } }
            public bool IsLocalNetNull() { return this.IsNull(this.tableNet_Parameters.LocalNetColumn); }
            public void SetLocalNetNull() { this[this.tableNet_Parameters.LocalNetColumn] = global::System.Convert.DBNull; }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableNet_Parameters.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'Net Parameters\' is DBNull.", e); } } set { this[this.tableNet_Parameters.DistributedNetColumn] = value; } }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableNet_Parameters.DistributedNetColumn); }
            public void SetDistributedNetNull() { this[this.tableNet_Parameters.DistributedNetColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.DeviceManagement.Isa5NetworkParameter _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5NetworkParameter InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5NetworkParameter(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5NetworkParameter GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_NetParameters_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_NetParameters_RefNet"]); } }
            public Instance_of_Net_parametersRow[] GetInstance_of_Net_parametersRows() { if ((this.Table.ChildRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"] == null)) { return new Instance_of_Net_parametersRow[0]; } return ((Instance_of_Net_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"]))); }
        }
        public class Net_ParametersRowChangeEvent : global::System.EventArgs {
            private Net_ParametersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Net_ParametersRowChangeEvent(Net_ParametersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Net_ParametersRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Net_ParametersRowChangeEventHandler(object sender, Net_ParametersRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ResNetParaDataTable : global::System.Data.TypedTableBase<ResNetParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public ResNetParaDataTable() { this.TableName = "ResNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ResNetParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResNetParaRow this[int index] { get { return ((ResNetParaRow)(this.Rows[index])); } }
            public event ResNetParaRowChangeEventHandler ResNetParaRowChanging;
            public event ResNetParaRowChangeEventHandler ResNetParaRowChanged;
            public event ResNetParaRowChangeEventHandler ResNetParaRowDeleting;
            public event ResNetParaRowChangeEventHandler ResNetParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ResNetParaRowChanged != null)) { this.ResNetParaRowChanged(this, new ResNetParaRowChangeEvent(((ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ResNetParaRowChanging != null)) { this.ResNetParaRowChanging(this, new ResNetParaRowChangeEvent(((ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ResNetParaRowDeleted != null)) { this.ResNetParaRowDeleted(this, new ResNetParaRowChangeEvent(((ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ResNetParaRowDeleting != null)) { this.ResNetParaRowDeleting(this, new ResNetParaRowChangeEvent(((ResNetParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefResNetParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ResNetParaRow {
        }
        public class ResNetParaRowChangeEvent : global::System.EventArgs {
            private ResNetParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ResNetParaRowChangeEvent(ResNetParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ResNetParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ResNetParaRowChangeEventHandler(object sender, ResNetParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class VarNetParaDataTable : global::System.Data.TypedTableBase<VarNetParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public VarNetParaDataTable() { this.TableName = "VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected VarNetParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public VarNetParaRow this[int index] { get { return ((VarNetParaRow)(this.Rows[index])); } }
            public event VarNetParaRowChangeEventHandler VarNetParaRowChanging;
            public event VarNetParaRowChangeEventHandler VarNetParaRowChanged;
            public event VarNetParaRowChangeEventHandler VarNetParaRowDeleting;
            public event VarNetParaRowChangeEventHandler VarNetParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.VarNetParaRowChanged != null)) { this.VarNetParaRowChanged(this, new VarNetParaRowChangeEvent(((VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.VarNetParaRowChanging != null)) { this.VarNetParaRowChanging(this, new VarNetParaRowChangeEvent(((VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.VarNetParaRowDeleted != null)) { this.VarNetParaRowDeleted(this, new VarNetParaRowChangeEvent(((VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.VarNetParaRowDeleting != null)) { this.VarNetParaRowDeleting(this, new VarNetParaRowChangeEvent(((VarNetParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefVarNetParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class VarNetParaRow : global::System.Data.DataRow {
            private VarNetParaDataTable tableVarNetPara;
            internal VarNetParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableVarNetPara = ((VarNetParaDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableVarNetPara.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableVarNetPara.RefNetColumn); }
            public void SetRefNetNull() { this[this.tableVarNetPara.RefNetColumn] = global::System.Convert.DBNull; }
            public int RefVarNetPara { get { return ((int)(this[this.tableVarNetPara.RefVarNetParaColumn])); } set { this[this.tableVarNetPara.RefVarNetParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableVarNetPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableVarNetPara.NameColumn); }
            public void SetNameNull() { this[this.tableVarNetPara.NameColumn] = global::System.Convert.DBNull; }
            public int Number { get { try { return ((int)(this[this.tableVarNetPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.NumberColumn] = value; } }
            public bool IsNumberNull() { return this.IsNull(this.tableVarNetPara.NumberColumn); }
            public void SetNumberNull() { this[this.tableVarNetPara.NumberColumn] = global::System.Convert.DBNull; }
            public int RefFormat { get { try { return ((int)(this[this.tableVarNetPara.RefFormatColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefFormatColumn] = value; } }
            public bool IsRefFormatNull() { return this.IsNull(this.tableVarNetPara.RefFormatColumn); }
            public void SetRefFormatNull() { this[this.tableVarNetPara.RefFormatColumn] = global::System.Convert.DBNull; }
            public string Default { get { try { return ((string)(this[this.tableVarNetPara.DefaultColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.DefaultColumn] = value; } }
            public bool IsDefaultNull() { return this.IsNull(this.tableVarNetPara.DefaultColumn); }
            public void SetDefaultNull() { this[this.tableVarNetPara.DefaultColumn] = global::System.Convert.DBNull; }
            public int RefAccess { get { try { return ((int)(this[this.tableVarNetPara.RefAccessColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.RefAccessColumn] = value; } }
            public bool IsRefAccessNull() { return this.IsNull(this.tableVarNetPara.RefAccessColumn); }
            public void SetRefAccessNull() { this[this.tableVarNetPara.RefAccessColumn] = global::System.Convert.DBNull; }
            public string SingleTextLine { get { try { return ((string)(this[this.tableVarNetPara.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.SingleTextLineColumn] = value; } }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableVarNetPara.SingleTextLineColumn); }
            public void SetSingleTextLineNull() { this[this.tableVarNetPara.SingleTextLineColumn] = global::System.Convert.DBNull; }
            public bool LocalNet { get { try { return ((bool)(this[this.tableVarNetPara.LocalNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.LocalNetColumn] = value; } }
            public bool IsLocalNetNull() { return this.IsNull(this.tableVarNetPara.LocalNetColumn); }
            public void SetLocalNetNull() { this[this.tableVarNetPara.LocalNetColumn] = global::System.Convert.DBNull; }
            public bool DistributedNet { get { try { return ((bool)(this[this.tableVarNetPara.DistributedNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'VarNetPara\' is DBNull.", e); } } set { this[this.tableVarNetPara.DistributedNetColumn] = value; } }
            public bool IsDistributedNetNull() { return this.IsNull(this.tableVarNetPara.DistributedNetColumn); }
            public void SetDistributedNetNull() { this[this.tableVarNetPara.DistributedNetColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.Control.Isa5VarNetPara _wrapper;
            private ZalveLia.ObviFen.Control.Isa5VarNetPara InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.Control.Isa5VarNetPara(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.Control.Isa5VarNetPara GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_VarNetPara_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_VarNetPara_RefNet"]); } }
            public Instance_of_VarNetParaRow[] GetInstance_of_VarNetParaRows() { if ((this.Table.ChildRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"] == null)) { return new Instance_of_VarNetParaRow[0]; } return ((Instance_of_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"]))); }
            public Instance_of_Exported_VarNetParaRow[] GetInstance_of_Exported_VarNetParaRows() { if ((this.Table.ChildRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"] == null)) { return new Instance_of_Exported_VarNetParaRow[0]; } return ((Instance_of_Exported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"]))); }
        }
        public class VarNetParaRowChangeEvent : global::System.EventArgs {
            private VarNetParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public VarNetParaRowChangeEvent(VarNetParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public VarNetParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void VarNetParaRowChangeEventHandler(object sender, VarNetParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class _I_O_deviceDataTable : global::System.Data.TypedTableBase<_I_O_deviceRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public _I_O_deviceDataTable() { this.TableName = "I/O device"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal _I_O_deviceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected _I_O_deviceDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public _I_O_deviceRow this[int index] { get { return ((_I_O_deviceRow)(this.Rows[index])); } }
            public event _I_O_deviceRowChangeEventHandler _I_O_deviceRowChanging;
            public event _I_O_deviceRowChangeEventHandler _I_O_deviceRowChanged;
            public event _I_O_deviceRowChangeEventHandler _I_O_deviceRowDeleting;
            public event _I_O_deviceRowChangeEventHandler _I_O_deviceRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this._I_O_deviceRowChanged != null)) { this._I_O_deviceRowChanged(this, new _I_O_deviceRowChangeEvent(((_I_O_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this._I_O_deviceRowChanging != null)) { this._I_O_deviceRowChanging(this, new _I_O_deviceRowChangeEvent(((_I_O_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this._I_O_deviceRowDeleted != null)) { this._I_O_deviceRowDeleted(this, new _I_O_deviceRowChangeEvent(((_I_O_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this._I_O_deviceRowDeleting != null)) { this._I_O_deviceRowDeleting(this, new _I_O_deviceRowChangeEvent(((_I_O_deviceRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefDeviceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class _I_O_deviceRow {
            public _I_O_SymbolsRow[] Get_I_O_SymbolsRows() { if ((this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"]))); }
        }
        public class _I_O_deviceRowChangeEvent : global::System.EventArgs {
            private _I_O_deviceRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public _I_O_deviceRowChangeEvent(_I_O_deviceRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public _I_O_deviceRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void _I_O_deviceRowChangeEventHandler(object sender, _I_O_deviceRowChangeEvent e);
        [global::System.Serializable()]
        public partial class OEM_parameterDataTable : global::System.Data.TypedTableBase<OEM_parameterRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefOemParameter;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefFormat;
            private global::System.Data.DataColumn columnDefault;
            private global::System.Data.DataColumn columnRefAccess;
            private global::System.Data.DataColumn columnSingleTextLine;
            public global::System.Data.DataColumn RefOemParameterColumn { get { return this.columnRefOemParameter; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefFormatColumn { get { return this.columnRefFormat; } }
            public global::System.Data.DataColumn DefaultColumn { get { return this.columnDefault; } }
            public global::System.Data.DataColumn RefAccessColumn { get { return this.columnRefAccess; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public OEM_parameterDataTable() { this.TableName = "OEM parameter"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal OEM_parameterDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected OEM_parameterDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public OEM_parameterRow this[int index] { get { return ((OEM_parameterRow)(this.Rows[index])); } }
            public event OEM_parameterRowChangeEventHandler OEM_parameterRowChanging;
            public event OEM_parameterRowChangeEventHandler OEM_parameterRowChanged;
            public event OEM_parameterRowChangeEventHandler OEM_parameterRowDeleting;
            public event OEM_parameterRowChangeEventHandler OEM_parameterRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.OEM_parameterRowChanged != null)) { this.OEM_parameterRowChanged(this, new OEM_parameterRowChangeEvent(((OEM_parameterRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.OEM_parameterRowChanging != null)) { this.OEM_parameterRowChanging(this, new OEM_parameterRowChangeEvent(((OEM_parameterRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.OEM_parameterRowDeleted != null)) { this.OEM_parameterRowDeleted(this, new OEM_parameterRowChangeEvent(((OEM_parameterRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.OEM_parameterRowDeleting != null)) { this.OEM_parameterRowDeleting(this, new OEM_parameterRowChangeEvent(((OEM_parameterRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefOemParameterColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds._I_O_device, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDeviceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class OEM_parameterRow {
        }
        public class OEM_parameterRowChangeEvent : global::System.EventArgs {
            private OEM_parameterRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public OEM_parameterRowChangeEvent(OEM_parameterRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public OEM_parameterRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void OEM_parameterRowChangeEventHandler(object sender, OEM_parameterRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Array_type_dimensionDataTable : global::System.Data.TypedTableBase<Array_type_dimensionRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefField;
            private global::System.Data.DataColumn columnStart;
            private global::System.Data.DataColumn columnEnd;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefFieldColumn { get { return this.columnRefField; } }
            public global::System.Data.DataColumn StartColumn { get { return this.columnStart; } }
            public global::System.Data.DataColumn EndColumn { get { return this.columnEnd; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public Array_type_dimensionDataTable() { this.TableName = "Array type dimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Array_type_dimensionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Array_type_dimensionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Array_type_dimensionRow this[int index] { get { return ((Array_type_dimensionRow)(this.Rows[index])); } }
            public event Array_type_dimensionRowChangeEventHandler Array_type_dimensionRowChanging;
            public event Array_type_dimensionRowChangeEventHandler Array_type_dimensionRowChanged;
            public event Array_type_dimensionRowChangeEventHandler Array_type_dimensionRowDeleting;
            public event Array_type_dimensionRowChangeEventHandler Array_type_dimensionRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Array_type_dimensionRowChanged != null)) { this.Array_type_dimensionRowChanged(this, new Array_type_dimensionRowChangeEvent(((Array_type_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Array_type_dimensionRowChanging != null)) { this.Array_type_dimensionRowChanging(this, new Array_type_dimensionRowChangeEvent(((Array_type_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Array_type_dimensionRowDeleted != null)) { this.Array_type_dimensionRowDeleted(this, new Array_type_dimensionRowChangeEvent(((Array_type_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Array_type_dimensionRowDeleting != null)) { this.Array_type_dimensionRowDeleting(this, new Array_type_dimensionRowChangeEvent(((Array_type_dimensionRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefDefTypeColumn, this.RefFieldColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefTypeColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Array_type_dimensionRow {
        }
        public class Array_type_dimensionRowChangeEvent : global::System.EventArgs {
            private Array_type_dimensionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Array_type_dimensionRowChangeEvent(Array_type_dimensionRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Array_type_dimensionRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Array_type_dimensionRowChangeEventHandler(object sender, Array_type_dimensionRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ComplexInstanceListDataTable : global::System.Data.TypedTableBase<ComplexInstanceListRow> {
            private global::System.Data.DataColumn columnRefCpxInstance;
            private global::System.Data.DataColumn columnRefSpleInstance;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn RefCpxInstanceColumn { get { return this.columnRefCpxInstance; } }
            public global::System.Data.DataColumn RefSpleInstanceColumn { get { return this.columnRefSpleInstance; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public ComplexInstanceListDataTable() { this.TableName = "ComplexInstanceList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ComplexInstanceListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ComplexInstanceListDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ComplexInstanceListRow this[int index] { get { return ((ComplexInstanceListRow)(this.Rows[index])); } }
            public event ComplexInstanceListRowChangeEventHandler ComplexInstanceListRowChanging { add { this.ane += value; } remove { this.ane -= value; } }
            private ComplexInstanceListRowChangeEventHandler ane;
            public event ComplexInstanceListRowChangeEventHandler ComplexInstanceListRowChanged { add { this.anf += value; } remove { this.anf -= value; } }
            private ComplexInstanceListRowChangeEventHandler anf;
            public event ComplexInstanceListRowChangeEventHandler ComplexInstanceListRowDeleting { add { this.ang += value; } remove { this.ang -= value; } }
            private ComplexInstanceListRowChangeEventHandler ang;
            private ComplexInstanceListRowChangeEventHandler anh;
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefCpxInstanceColumn, this.RefSpleInstanceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ComplexInstanceListRow {
        }
        public class ComplexInstanceListRowChangeEvent : global::System.EventArgs {
            private ComplexInstanceListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ComplexInstanceListRowChangeEvent(ComplexInstanceListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ComplexInstanceListRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ComplexInstanceListRowChangeEventHandler(object sender, ComplexInstanceListRowChangeEvent e);
        public partial class BoardListDataTable {
        }
        public partial class BoardListRow : global::System.Data.DataRow {
            private BoardListDataTable tableBoardList;
            internal BoardListRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableBoardList = ((BoardListDataTable)(this.Table)); }
            public int RefCpxDevice { get { try { return ((int)(this[this.tableBoardList.RefCpxDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefCpxDevice\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.RefCpxDeviceColumn] = value; } }
            public bool IsRefCpxDeviceNull() { return this.IsNull(this.tableBoardList.RefCpxDeviceColumn); }
            public void SetRefCpxDeviceNull() { this[this.tableBoardList.RefCpxDeviceColumn] = global::System.Convert.DBNull; }
            public int RefSpeDevice { get { try { return ((int)(this[this.tableBoardList.RefSpeDeviceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefSpeDevice\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.RefSpeDeviceColumn] = value; } }
            public bool IsRefSpeDeviceNull() { return this.IsNull(this.tableBoardList.RefSpeDeviceColumn); }
            public void SetRefSpeDeviceNull() { this[this.tableBoardList.RefSpeDeviceColumn] = global::System.Convert.DBNull; }
            public int Order { get { try { return ((int)(this[this.tableBoardList.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'BoardList\' is DBNull.", e); } } set { this[this.tableBoardList.OrderColumn] = value; } }
            public bool IsOrderNull() { return this.IsNull(this.tableBoardList.OrderColumn); }
            public void SetOrderNull() { this[this.tableBoardList.OrderColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.Control.Isa5IoDeviceReference _wrapper;
            private ZalveLia.ObviFen.Control.Isa5IoDeviceReference InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.Control.Isa5IoDeviceReference(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.Control.Isa5IoDeviceReference GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
        }
        public class BoardListRowChangeEvent : global::System.EventArgs {
            private BoardListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public BoardListRowChangeEvent(BoardListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public BoardListRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void BoardListRowChangeEventHandler(object sender, BoardListRowChangeEvent e);
        public partial class ResParaDataTable {
            public event ResParaRowChangeEventHandler ResParaRowChanging;
            public event ResParaRowChangeEventHandler ResParaRowChanged;
            public event ResParaRowChangeEventHandler ResParaRowDeleting;
            public event ResParaRowChangeEventHandler ResParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ResParaRowChanged != null)) { this.ResParaRowChanged(this, new ResParaRowChangeEvent(((ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ResParaRowChanging != null)) { this.ResParaRowChanging(this, new ResParaRowChangeEvent(((ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ResParaRowDeleted != null)) { this.ResParaRowDeleted(this, new ResParaRowChangeEvent(((ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ResParaRowDeleting != null)) { this.ResParaRowDeleting(this, new ResParaRowChangeEvent(((ResParaRow)(e.Row)), e.Action)); } }
        }
        public partial class ResParaRow {
        }
        public class ResParaRowChangeEvent : global::System.EventArgs {
            private ResParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ResParaRowChangeEvent(ResParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ResParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ResParaRowChangeEventHandler(object sender, ResParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ProjectDataTable : global::System.Data.TypedTableBase<ProjectRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public ProjectDataTable() { this.TableName = "Project"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ProjectDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ProjectDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ProjectRow this[int index] { get { return ((ProjectRow)(this.Rows[index])); } }
            public event ProjectRowChangeEventHandler ProjectRowChanging;
            public event ProjectRowChangeEventHandler ProjectRowChanged;
            public event ProjectRowChangeEventHandler ProjectRowDeleting;
            public event ProjectRowChangeEventHandler ProjectRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ProjectRowChanged != null)) { this.ProjectRowChanged(this, new ProjectRowChangeEvent(((ProjectRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ProjectRowChanging != null)) { this.ProjectRowChanging(this, new ProjectRowChangeEvent(((ProjectRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ProjectRowDeleted != null)) { this.ProjectRowDeleted(this, new ProjectRowChangeEvent(((ProjectRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ProjectRowDeleting != null)) { this.ProjectRowDeleting(this, new ProjectRowChangeEvent(((ProjectRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefProjectColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ProjectRow {
        }
        public class ProjectRowChangeEvent : global::System.EventArgs {
            private ProjectRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ProjectRowChangeEvent(ProjectRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ProjectRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ProjectRowChangeEventHandler(object sender, ProjectRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ConfigurationsDataTable : global::System.Data.TypedTableBase<ConfigurationsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public ConfigurationsDataTable() { this.TableName = "Configurations"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConfigurationsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ConfigurationsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConfigurationsRow this[int index] { get { return ((ConfigurationsRow)(this.Rows[index])); } }
            public event ConfigurationsRowChangeEventHandler ConfigurationsRowChanging;
            public event ConfigurationsRowChangeEventHandler ConfigurationsRowChanged;
            public event ConfigurationsRowChangeEventHandler ConfigurationsRowDeleting;
            public event ConfigurationsRowChangeEventHandler ConfigurationsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ConfigurationsRowChanged != null)) { this.ConfigurationsRowChanged(this, new ConfigurationsRowChangeEvent(((ConfigurationsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ConfigurationsRowChanging != null)) { this.ConfigurationsRowChanging(this, new ConfigurationsRowChangeEvent(((ConfigurationsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ConfigurationsRowDeleted != null)) { this.ConfigurationsRowDeleted(this, new ConfigurationsRowChangeEvent(((ConfigurationsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ConfigurationsRowDeleting != null)) { this.ConfigurationsRowDeleting(this, new ConfigurationsRowChangeEvent(((ConfigurationsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefConfigurationColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Project, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefProjectColumn),
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ConfigurationsRow {
        }
        public class ConfigurationsRowChangeEvent : global::System.EventArgs {
            private ConfigurationsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ConfigurationsRowChangeEvent(ConfigurationsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ConfigurationsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ConfigurationsRowChangeEventHandler(object sender, ConfigurationsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ResourcesDataTable : global::System.Data.TypedTableBase<ResourcesRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public ResourcesDataTable() { this.TableName = "Resources"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResourcesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ResourcesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResourcesRow this[int index] { get { return ((ResourcesRow)(this.Rows[index])); } }
            public event ResourcesRowChangeEventHandler ResourcesRowChanging;
            public event ResourcesRowChangeEventHandler ResourcesRowChanged;
            public event ResourcesRowChangeEventHandler ResourcesRowDeleting;
            public event ResourcesRowChangeEventHandler ResourcesRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ResourcesRowChanged != null)) { this.ResourcesRowChanged(this, new ResourcesRowChangeEvent(((ResourcesRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ResourcesRowChanging != null)) { this.ResourcesRowChanging(this, new ResourcesRowChangeEvent(((ResourcesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ResourcesRowDeleted != null)) { this.ResourcesRowDeleted(this, new ResourcesRowChangeEvent(((ResourcesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ResourcesRowDeleting != null)) { this.ResourcesRowDeleting(this, new ResourcesRowChangeEvent(((ResourcesRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefResourceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Configurations, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefConfigurationColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ResourcesRow {
            private string GUIDColumnName { get { return ProjectStructure.GUIDColumnName; } }
        }
        public class ResourcesRowChangeEvent : global::System.EventArgs {
            private ResourcesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ResourcesRowChangeEvent(ResourcesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ResourcesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ResourcesRowChangeEventHandler(object sender, ResourcesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Resource_propertiesDataTable {
            private global::System.Data.DataColumn columnTest;
            private global::System.Data.DataColumn columnTrigCycles;
            private global::System.Data.DataColumn columnCyTiming;
            private global::System.Data.DataColumn columnDeErrors;
            private global::System.Data.DataColumn columnNbStErrors;
            private global::System.Data.DataColumn columnExecMode;
            private global::System.Data.DataColumn columnEmbedTable;
            private global::System.Data.DataColumn columnTypeEmbedTable;
            private global::System.Data.DataColumn columnEmbedSource;
            private global::System.Data.DataColumn columnTypeEmbedSource;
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
            private global::System.Data.DataColumn columnFunctionInternalStateEnable;
            private global::System.Data.DataColumn columnFBDBehaviorMode;
            private global::System.Data.DataColumn columnOnlineBehavior;
            private global::System.Data.DataColumn columnCyUsTiming;
            private global::System.Data.DataColumn columnIsDisableAccessFBLocalVar;
            private global::System.Data.DataColumn columnRefResource;
            public global::System.Data.DataColumn TestColumn { get { return this.columnTest; } }
            public global::System.Data.DataColumn TrigCyclesColumn { get { return this.columnTrigCycles; } }
            public global::System.Data.DataColumn CyTimingColumn { get { return this.columnCyTiming; } }
            public global::System.Data.DataColumn DeErrorsColumn { get { return this.columnDeErrors; } }
            public global::System.Data.DataColumn NbStErrorsColumn { get { return this.columnNbStErrors; } }
            public global::System.Data.DataColumn ExecModeColumn { get { return this.columnExecMode; } }
            public global::System.Data.DataColumn EmbedTableColumn { get { return this.columnEmbedTable; } }
            public global::System.Data.DataColumn TypeEmbedTableColumn { get { return this.columnTypeEmbedTable; } }
            public global::System.Data.DataColumn EmbedSourceColumn { get { return this.columnEmbedSource; } }
            public global::System.Data.DataColumn TypeEmbedSourceColumn { get { return this.columnTypeEmbedSource; } }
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
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public Resource_propertiesDataTable() { this.TableName = "Resource properties"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Resource_propertiesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Resource_propertiesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefDefaultNetworkColumn, this.RefResourceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            internal const string RefResourceColumnName = ProjectStructure.RefResourceColumnName;
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Resource_propertiesRow {
            private string EnableCVTColumnName { get { return ProjectStructure.EnableCVTColumnName; } }
            private string OnlineMaxExtraPousColumnName { get { return ProjectStructure.OnlineMaxExtraPousColumnName; } }
            private string OnlineMemorySfcColumnName { get { return ProjectStructure.OnlineMemorySfcColumnName; } }
        }
        public class Resource_propertiesRowChangeEvent : global::System.EventArgs {
            private Resource_propertiesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Resource_propertiesRowChangeEvent(Resource_propertiesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Resource_propertiesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Resource_propertiesRowChangeEventHandler(object sender, Resource_propertiesRowChangeEvent e);
        public partial class POUsDataTable {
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
            public POUsDataTable() { this.TableName = "POUs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal POUsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected POUsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public POUsRow this[int index] { get { return ((POUsRow)(this.Rows[index])); } }
            public event POUsRowChangeEventHandler POUsRowChanging;
            public event POUsRowChangeEventHandler POUsRowChanged;
            public event POUsRowChangeEventHandler POUsRowDeleting;
            public event POUsRowChangeEventHandler POUsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.POUsRowChanged != null)) { this.POUsRowChanged(this, new POUsRowChangeEvent(((POUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.POUsRowChanging != null)) { this.POUsRowChanging(this, new POUsRowChangeEvent(((POUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.POUsRowDeleted != null)) { this.POUsRowDeleted(this, new POUsRowChangeEvent(((POUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.POUsRowDeleting != null)) { this.POUsRowDeleting(this, new POUsRowChangeEvent(((POUsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class POUsRow {
            private string GUIDColumnName { get { return ProjectStructure.GUIDColumnName; } }
            internal string GetPouPathName() { global::System.IO.FileSystemInfo path = this.GetWrapper().GetFileSystemPath(ZalveLia.Acf.Core.Authoring.AcfFileSystemBindingKind.Active); return path == null ? string.Empty : path.FullName; }
        }
        public class POUsRowChangeEvent : global::System.EventArgs {
            private POUsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public POUsRowChangeEvent(POUsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public POUsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void POUsRowChangeEventHandler(object sender, POUsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetPOUListDataTable : global::System.Data.TypedTableBase<TargetPOUListRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefPOU;
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefPOUColumn { get { return this.columnRefPOU; } }
            public TargetPOUListDataTable() { this.TableName = "TargetPOUList"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetPOUListDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetPOUListDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetPOUListRow this[int index] { get { return ((TargetPOUListRow)(this.Rows[index])); } }
            public event TargetPOUListRowChangeEventHandler TargetPOUListRowChanging;
            public event TargetPOUListRowChangeEventHandler TargetPOUListRowChanged;
            public event TargetPOUListRowChangeEventHandler TargetPOUListRowDeleting;
            public event TargetPOUListRowChangeEventHandler TargetPOUListRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetPOUListRowChanged != null)) { this.TargetPOUListRowChanged(this, new TargetPOUListRowChangeEvent(((TargetPOUListRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetPOUListRowChanging != null)) { this.TargetPOUListRowChanging(this, new TargetPOUListRowChangeEvent(((TargetPOUListRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetPOUListRowDeleted != null)) { this.TargetPOUListRowDeleted(this, new TargetPOUListRowChangeEvent(((TargetPOUListRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetPOUListRowDeleting != null)) { this.TargetPOUListRowDeleting(this, new TargetPOUListRowChangeEvent(((TargetPOUListRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefPOUColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefPOUColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetPOUListRow {
        }
        public class TargetPOUListRowChangeEvent : global::System.EventArgs {
            private TargetPOUListRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetPOUListRowChangeEvent(TargetPOUListRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetPOUListRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetPOUListRowChangeEventHandler(object sender, TargetPOUListRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ProgramsDataTable : global::System.Data.TypedTableBase<ProgramsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnOrder;
            private global::System.Data.DataColumn columnRefFather;
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public global::System.Data.DataColumn RefFatherColumn { get { return this.columnRefFather; } }
            public ProgramsDataTable() { this.TableName = "Programs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ProgramsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ProgramsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ProgramsRow this[int index] { get { return ((ProgramsRow)(this.Rows[index])); } }
            public event ProgramsRowChangeEventHandler ProgramsRowChanging;
            public event ProgramsRowChangeEventHandler ProgramsRowChanged;
            public event ProgramsRowChangeEventHandler ProgramsRowDeleting;
            public event ProgramsRowChangeEventHandler ProgramsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ProgramsRowChanged != null)) { this.ProgramsRowChanged(this, new ProgramsRowChangeEvent(((ProgramsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ProgramsRowChanging != null)) { this.ProgramsRowChanging(this, new ProgramsRowChangeEvent(((ProgramsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ProgramsRowDeleted != null)) { this.ProgramsRowDeleted(this, new ProgramsRowChangeEvent(((ProgramsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ProgramsRowDeleting != null)) { this.ProgramsRowDeleting(this, new ProgramsRowChangeEvent(((ProgramsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefPOUsColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefPOUsColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ProgramsRow {
        }
        public class ProgramsRowChangeEvent : global::System.EventArgs {
            private ProgramsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ProgramsRowChangeEvent(ProgramsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ProgramsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ProgramsRowChangeEventHandler(object sender, ProgramsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class FunctionsDataTable : global::System.Data.TypedTableBase<FunctionsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnIdentifierNb;
            private global::System.Data.DataColumn columnHelp;
            private global::System.Data.DataColumn columnKeyword;
            private global::System.Data.DataColumn columnConvDirection;
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn IdentifierNbColumn { get { return this.columnIdentifierNb; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            public global::System.Data.DataColumn KeywordColumn { get { return this.columnKeyword; } }
            public global::System.Data.DataColumn ConvDirectionColumn { get { return this.columnConvDirection; } }
            public FunctionsDataTable() { this.TableName = "Functions"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FunctionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected FunctionsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FunctionsRow this[int index] { get { return ((FunctionsRow)(this.Rows[index])); } }
            public event FunctionsRowChangeEventHandler FunctionsRowChanging;
            public event FunctionsRowChangeEventHandler FunctionsRowChanged;
            public event FunctionsRowChangeEventHandler FunctionsRowDeleting;
            public event FunctionsRowChangeEventHandler FunctionsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.FunctionsRowChanged != null)) { this.FunctionsRowChanged(this, new FunctionsRowChangeEvent(((FunctionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.FunctionsRowChanging != null)) { this.FunctionsRowChanging(this, new FunctionsRowChangeEvent(((FunctionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.FunctionsRowDeleted != null)) { this.FunctionsRowDeleted(this, new FunctionsRowChangeEvent(((FunctionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.FunctionsRowDeleting != null)) { this.FunctionsRowDeleting(this, new FunctionsRowChangeEvent(((FunctionsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefPOUsColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefPOUsColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class FunctionsRow {
        }
        public class FunctionsRowChangeEvent : global::System.EventArgs {
            private FunctionsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public FunctionsRowChangeEvent(FunctionsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public FunctionsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void FunctionsRowChangeEventHandler(object sender, FunctionsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Function_blocksDataTable {
            private global::System.Data.DataColumn columns_GUID;
            private global::System.Data.DataColumn columnRefPOUs;
            private global::System.Data.DataColumn columnIdentifierNb;
            private global::System.Data.DataColumn columnHelp;
            private global::System.Data.DataColumn columnKeyword;
            private global::System.Data.DataColumn columnInitInstance;
            private global::System.Data.DataColumn columnRefFather;
            private global::System.Data.DataColumn columnSFCFactor;
            private global::System.Data.DataColumn columnSymbMonExtraBytes;
            private global::System.Data.DataColumn columnCRC;
            private global::System.Data.DataColumn columnStrCRC;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefPOUsColumn { get { return this.columnRefPOUs; } }
            public global::System.Data.DataColumn IdentifierNbColumn { get { return this.columnIdentifierNb; } }
            public global::System.Data.DataColumn HelpColumn { get { return this.columnHelp; } }
            public global::System.Data.DataColumn KeywordColumn { get { return this.columnKeyword; } }
            public global::System.Data.DataColumn InitInstanceColumn { get { return this.columnInitInstance; } }
            public global::System.Data.DataColumn RefFatherColumn { get { return this.columnRefFather; } }
            public global::System.Data.DataColumn SFCFactorColumn { get { return this.columnSFCFactor; } }
            public global::System.Data.DataColumn SymbMonExtraBytesColumn { get { return this.columnSymbMonExtraBytes; } }
            public global::System.Data.DataColumn CRCColumn { get { return this.columnCRC; } }
            public global::System.Data.DataColumn StrCRCColumn { get { return this.columnStrCRC; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public Function_blocksDataTable() { this.TableName = "Function blocks"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Function_blocksDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Function_blocksDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Function_blocksRow this[int index] { get { return ((Function_blocksRow)(this.Rows[index])); } }
            public event Function_blocksRowChangeEventHandler Function_blocksRowChanging { add { this.aow += value; } remove { this.aow -= value; } }
            private Function_blocksRowChangeEventHandler aow;
            public event Function_blocksRowChangeEventHandler Function_blocksRowChanged { add { this.aox += value; } remove { this.aox -= value; } }
            private Function_blocksRowChangeEventHandler aox;
            public event Function_blocksRowChangeEventHandler Function_blocksRowDeleting { add { this.aoy += value; } remove { this.aoy -= value; } }
            private Function_blocksRowChangeEventHandler aoy;
            public event Function_blocksRowChangeEventHandler Function_blocksRowDeleted { add { this.aoz += value; } remove { this.aoz -= value; } }
            private Function_blocksRowChangeEventHandler aoz;
            public void AddFunction_blocksRow(Function_blocksRow row) { this.Rows.Add(row); }
            public Function_blocksRow FindByRefPOUs(int RefPOUs) { return ((Function_blocksRow)(this.Rows.Find(new object[] { RefPOUs }))); }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefPOUsColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefPOUsColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Function_blocksRow {
            private Function_blocksDataTable tableFunction_blocks;
            internal Function_blocksRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableFunction_blocks = ((Function_blocksDataTable)(this.Table)); }
            public global::System.Guid s_GUID { get { try { return ((global::System.Guid)(this[this.tableFunction_blocks.s_GUIDColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.s_GUIDColumn] = value; } }
            public bool Iss_GUIDNull() { return this.IsNull(this.tableFunction_blocks.s_GUIDColumn); }
            public void Sets_GUIDNull() { this[this.tableFunction_blocks.s_GUIDColumn] = global::System.Convert.DBNull; }
            public int RefPOUs { get { return ((int)(this[this.tableFunction_blocks.RefPOUsColumn])); } set { this[this.tableFunction_blocks.RefPOUsColumn] = value; } }
            public bool IsRefPOUsNull() { return this.IsNull(this.tableFunction_blocks.RefPOUsColumn); }
            public void SetRefPOUsNull() { this[this.tableFunction_blocks.RefPOUsColumn] = global::System.Convert.DBNull; }
            public int IdentifierNb { get { try { return ((int)(this[this.tableFunction_blocks.IdentifierNbColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IdentifierNb\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.IdentifierNbColumn] = value; } }
            public bool IsIdentifierNbNull() { return this.IsNull(this.tableFunction_blocks.IdentifierNbColumn); }
            public void SetIdentifierNbNull() { this[this.tableFunction_blocks.IdentifierNbColumn] = global::System.Convert.DBNull; }
            public string Help { get { try { return ((string)(this[this.tableFunction_blocks.HelpColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.HelpColumn] = value; } }
            public bool IsHelpNull() { return this.IsNull(this.tableFunction_blocks.HelpColumn); }
            public void SetHelpNull() { this[this.tableFunction_blocks.HelpColumn] = global::System.Convert.DBNull; }
            public string Keyword { get { try { return ((string)(this[this.tableFunction_blocks.KeywordColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.KeywordColumn] = value; } }
            public bool IsKeywordNull() { return this.IsNull(this.tableFunction_blocks.KeywordColumn); }
            public void SetKeywordNull() { this[this.tableFunction_blocks.KeywordColumn] = global::System.Convert.DBNull; }
            public bool InitInstance { get { try { return ((bool)(this[this.tableFunction_blocks.InitInstanceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitInstance\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.InitInstanceColumn] = value; } }
            public bool IsInitInstanceNull() { return this.IsNull(this.tableFunction_blocks.InitInstanceColumn); }
            public void SetInitInstanceNull() { this[this.tableFunction_blocks.InitInstanceColumn] = global::System.Convert.DBNull; }
            public int RefFather { get { try { return ((int)(this[this.tableFunction_blocks.RefFatherColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefFather\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.RefFatherColumn] = value; } }
            public bool IsRefFatherNull() { return this.IsNull(this.tableFunction_blocks.RefFatherColumn); }
            public int SFCFactor { get { try { return ((int)(this[this.tableFunction_blocks.SFCFactorColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SFCFactor\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.SFCFactorColumn] = value; } }
            public int SymbMonExtraBytes { get { try { return ((int)(this[this.tableFunction_blocks.SymbMonExtraBytesColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SymbMonExtraBytes\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.SymbMonExtraBytesColumn] = value; } }
            public int CRC { get { try { return ((int)(this[this.tableFunction_blocks.CRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'CRC\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.CRCColumn] = value; } }
            public string StrCRC { get { try { return ((string)(this[this.tableFunction_blocks.StrCRCColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StrCRC\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.StrCRCColumn] = value; } }
            public int Order { get { try { return ((int)(this[this.tableFunction_blocks.OrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Function blocks\' is DBNull.", e); } } set { this[this.tableFunction_blocks.OrderColumn] = value; } }
            public bool IsOrderNull() { return this.IsNull(this.tableFunction_blocks.OrderColumn); }
            public void SetOrderNull() { this[this.tableFunction_blocks.OrderColumn] = global::System.Convert.DBNull; }
            internal void SetInitialValues() { }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_FunctionBlocks_RefPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_FunctionBlocks_RefPOUs"]); } }
            public Function_blocksRow Function_blocksRowParent { get { return ((Function_blocksRow)(this.GetParentRow(this.Table.ParentRelations["Function blocks_Function blocks_RefFather"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Function blocks_Function blocks_RefFather"]); } }
        }
        public class Function_blocksRowChangeEvent : global::System.EventArgs {
            private Function_blocksRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Function_blocksRowChangeEvent(Function_blocksRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Function_blocksRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Function_blocksRowChangeEventHandler(object sender, Function_blocksRowChangeEvent e);
        public partial class Functions_and_FB_ParametersDataTable {
            public void RemoveFunctions_and_FB_ParametersRow(Functions_and_FB_ParametersRow row) { this.Rows.Remove(row); }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Functions_and_FB_ParametersRowChanging != null)) { this.Functions_and_FB_ParametersRowChanging(this, new Functions_and_FB_ParametersRowChangeEvent(((Functions_and_FB_ParametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Functions_and_FB_ParametersRowDeleted != null)) { this.Functions_and_FB_ParametersRowDeleted(this, new Functions_and_FB_ParametersRowChangeEvent(((Functions_and_FB_ParametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Functions_and_FB_ParametersRowDeleting != null)) { this.Functions_and_FB_ParametersRowDeleting(this, new Functions_and_FB_ParametersRowChangeEvent(((Functions_and_FB_ParametersRow)(e.Row)), e.Action)); } }
        }
        public partial class Functions_and_FB_ParametersRow {
        }
        public class Functions_and_FB_ParametersRowChangeEvent : global::System.EventArgs {
            private Functions_and_FB_ParametersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Functions_and_FB_ParametersRowChangeEvent(Functions_and_FB_ParametersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Functions_and_FB_ParametersRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Functions_and_FB_ParametersRowChangeEventHandler(object sender, Functions_and_FB_ParametersRowChangeEvent e);
        [global::System.Serializable()]
        public partial class FFB_parameters_dimensionDataTable : global::System.Data.TypedTableBase<FFB_parameters_dimensionRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefParameter;
            private global::System.Data.DataColumn columnStart;
            private global::System.Data.DataColumn columnEnd;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn RefParameterColumn { get { return this.columnRefParameter; } }
            public global::System.Data.DataColumn StartColumn { get { return this.columnStart; } }
            public global::System.Data.DataColumn EndColumn { get { return this.columnEnd; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public FFB_parameters_dimensionDataTable() { this.TableName = "FFB parameters dimension"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal FFB_parameters_dimensionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected FFB_parameters_dimensionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public FFB_parameters_dimensionRow this[int index] { get { return ((FFB_parameters_dimensionRow)(this.Rows[index])); } }
            public event FFB_parameters_dimensionRowChangeEventHandler FFB_parameters_dimensionRowChanging;
            public event FFB_parameters_dimensionRowChangeEventHandler FFB_parameters_dimensionRowChanged;
            public event FFB_parameters_dimensionRowChangeEventHandler FFB_parameters_dimensionRowDeleting;
            public event FFB_parameters_dimensionRowChangeEventHandler FFB_parameters_dimensionRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.FFB_parameters_dimensionRowChanged != null)) { this.FFB_parameters_dimensionRowChanged(this, new FFB_parameters_dimensionRowChangeEvent(((FFB_parameters_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.FFB_parameters_dimensionRowChanging != null)) { this.FFB_parameters_dimensionRowChanging(this, new FFB_parameters_dimensionRowChangeEvent(((FFB_parameters_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.FFB_parameters_dimensionRowDeleted != null)) { this.FFB_parameters_dimensionRowDeleted(this, new FFB_parameters_dimensionRowChangeEvent(((FFB_parameters_dimensionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.FFB_parameters_dimensionRowDeleting != null)) { this.FFB_parameters_dimensionRowDeleting(this, new FFB_parameters_dimensionRowChangeEvent(((FFB_parameters_dimensionRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefParameterColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Functions_and_FB_Parameters, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefParameterColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class FFB_parameters_dimensionRow {
        }
        public class FFB_parameters_dimensionRowChangeEvent : global::System.EventArgs {
            private FFB_parameters_dimensionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public FFB_parameters_dimensionRowChangeEvent(FFB_parameters_dimensionRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public FFB_parameters_dimensionRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void FFB_parameters_dimensionRowChangeEventHandler(object sender, FFB_parameters_dimensionRowChangeEvent e);
        [global::System.Serializable()]
        public partial class SymbolsDataTable {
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
            private global::System.Data.DataColumn columnHasDimension;
            private global::System.Data.DataColumn columnInitialValue;
            private global::System.Data.DataColumn columnRefLibrary;
            private global::System.Data.DataColumn columnHook;
            private global::System.Data.DataColumn columnCRCInitValueDim;
            private global::System.Data.DataColumn columnCRCInitValueType;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn s_GUIDColumn { get { return this.columns_GUID; } }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return this.columnRefSymbols; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefVarInstanceColumn { get { return this.columnRefVarInstance; } }
            public global::System.Data.DataColumn RefResourcePOUColumn { get { return this.columnRefResourcePOU; } }
            public global::System.Data.DataColumn RefScopeColumn { get { return this.columnRefScope; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public SymbolsDataTable() { this.TableName = "Symbols"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal SymbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected SymbolsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            private SymbolsRowChangeEventHandler api;
            private SymbolsRowChangeEventHandler apj;
            private SymbolsRowChangeEventHandler apk;
            private SymbolsRowChangeEventHandler apl;
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefSymbolsColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class SymbolsRow {
            public _I_O_SymbolsRow[] Get_I_O_SymbolsRows() { if ((this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"]))); }
        }
        public class SymbolsRowChangeEvent : global::System.EventArgs {
            private SymbolsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public SymbolsRowChangeEvent(SymbolsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public SymbolsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void SymbolsRowChangeEventHandler(object sender, SymbolsRowChangeEvent e);
        public partial class _I_O_SymbolsDataTable {
        }
        public partial class _I_O_SymbolsRow {
            public bool IsRefSymbolsNull() { return this.IsNull(this._tableI_O_Symbols.RefSymbolsColumn); }
            public void SetRefSymbolsNull() { this[this._tableI_O_Symbols.RefSymbolsColumn] = global::System.Convert.DBNull; }
            public bool IsGainaNull() { return this.IsNull(this._tableI_O_Symbols.GainaColumn); }
            public void SetGainaNull() { this[this._tableI_O_Symbols.GainaColumn] = global::System.Convert.DBNull; }
            public bool IsGainbNull() { return this.IsNull(this._tableI_O_Symbols.GainbColumn); }
            public void SetGainbNull() { this[this._tableI_O_Symbols.GainbColumn] = global::System.Convert.DBNull; }
            public bool IsOffsetNull() { return this.IsNull(this._tableI_O_Symbols.OffsetColumn); }
            public void SetOffsetNull() { this[this._tableI_O_Symbols.OffsetColumn] = global::System.Convert.DBNull; }
            public bool IsRefConvFunctionNull() { return this.IsNull(this._tableI_O_Symbols.RefConvFunctionColumn); }
            public void SetRefConvFunctionNull() { this[this._tableI_O_Symbols.RefConvFunctionColumn] = global::System.Convert.DBNull; }
            public bool IsRefInstanceNull() { return this.IsNull(this._tableI_O_Symbols.RefInstanceColumn); }
            public void SetRefInstanceNull() { this[this._tableI_O_Symbols.RefInstanceColumn] = global::System.Convert.DBNull; }
            public bool IsRefDeviceNull() { return this.IsNull(this._tableI_O_Symbols.RefDeviceColumn); }
            public void SetRefDeviceNull() { this[this._tableI_O_Symbols.RefDeviceColumn] = global::System.Convert.DBNull; }
            public float Gainaf { get { try { return ((float)(this[this._tableI_O_Symbols.GainafColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gainaf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainafColumn] = value; } }
            public bool IsGainafNull() { return this.IsNull(this._tableI_O_Symbols.GainafColumn); }
            public void SetGainafNull() { this[this._tableI_O_Symbols.GainafColumn] = global::System.Convert.DBNull; }
            public float Gainbf { get { try { return ((float)(this[this._tableI_O_Symbols.GainbfColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Gainbf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.GainbfColumn] = value; } }
            public bool IsGainbfNull() { return this.IsNull(this._tableI_O_Symbols.GainbfColumn); }
            public void SetGainbfNull() { this[this._tableI_O_Symbols.GainbfColumn] = global::System.Convert.DBNull; }
            public float Offsetf { get { try { return ((float)(this[this._tableI_O_Symbols.OffsetfColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Offsetf\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.OffsetfColumn] = value; } }
            public bool IsOffsetfNull() { return this.IsNull(this._tableI_O_Symbols.OffsetfColumn); }
            public void SetOffsetfNull() { this[this._tableI_O_Symbols.OffsetfColumn] = global::System.Convert.DBNull; }
            public int PhysicalOrder { get { try { return ((int)(this[this._tableI_O_Symbols.PhysicalOrderColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'PhysicalOrder\' in table \'I/O Symbols\' is DBNull.", e); } } set { this[this._tableI_O_Symbols.PhysicalOrderColumn] = value; } }
            public bool IsPhysicalOrderNull() { return this.IsNull(this._tableI_O_Symbols.PhysicalOrderColumn); }
            public void SetPhysicalOrderNull() { this[this._tableI_O_Symbols.PhysicalOrderColumn] = global::System.Convert.DBNull; }
            public bool IsOrderNull() { return this.IsNull(this._tableI_O_Symbols.OrderColumn); }
            public void SetOrderNull() { this[this._tableI_O_Symbols.OrderColumn] = global::System.Convert.DBNull; }
            public SymbolsRow SymbolsRow { get { return ((SymbolsRow)(this.GetParentRow(this.Table.ParentRelations["Symbols_I/OSymbols_RefSymbols"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Symbols_I/OSymbols_RefSymbols"]); } }
            public _I_O_deviceRow _I_O_deviceRow { get { return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_I/OSymbols_RefDevice"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_I/OSymbols_RefDevice"]); } }
        }
        public class _I_O_SymbolsRowChangeEvent : global::System.EventArgs {
            private _I_O_SymbolsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public _I_O_SymbolsRowChangeEvent(_I_O_SymbolsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public _I_O_SymbolsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void _I_O_SymbolsRowChangeEventHandler(object sender, _I_O_SymbolsRowChangeEvent e);
        public partial class Binding_error_symbolsDataTable {
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefProdResourceColumn { get { return this.columnRefProdResource; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            public Binding_error_symbolsDataTable() { this.TableName = "Binding error symbols"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Binding_error_symbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Binding_error_symbolsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Binding_error_symbolsRow this[int index] { get { return ((Binding_error_symbolsRow)(this.Rows[index])); } }
            public void AddBinding_error_symbolsRow(Binding_error_symbolsRow row) { this.Rows.Add(row); }
            public Binding_error_symbolsRow NewBinding_error_symbolsRow() { return ((Binding_error_symbolsRow)(this.NewRow())); }
            public void RemoveBinding_error_symbolsRow(Binding_error_symbolsRow row) { this.Rows.Remove(row); }
            public Binding_error_symbolsRow AddBinding_error_symbolsRow(int RefSymbols, ResourcesRow parentResourcesRow, NetworkRow parentNetworkRow, int RefProdResource, int RefImportedBindingGroup) {
                Binding_error_symbolsRow row = this.NewBinding_error_symbolsRow();
                row.RefSymbols = RefSymbols; row.RefProdResource = RefProdResource; row.RefImportedBindingGroup = RefImportedBindingGroup;
                if ((parentResourcesRow != null)) { row.RefResource = parentResourcesRow.RefResource; }
                if ((parentNetworkRow != null)) { row.RefNet = parentNetworkRow.RefNet; }
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Binding_error_symbolsRowChanged != null)) { this.Binding_error_symbolsRowChanged(this, new Binding_error_symbolsRowChangeEvent(((Binding_error_symbolsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Binding_error_symbolsRowChanging != null)) { this.Binding_error_symbolsRowChanging(this, new Binding_error_symbolsRowChangeEvent(((Binding_error_symbolsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Binding_error_symbolsRowDeleted != null)) { this.Binding_error_symbolsRowDeleted(this, new Binding_error_symbolsRowChangeEvent(((Binding_error_symbolsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Binding_error_symbolsRowDeleting != null)) { this.Binding_error_symbolsRowDeleting(this, new Binding_error_symbolsRowChangeEvent(((Binding_error_symbolsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Binding_error_symbolsRow {
            public bool IsRefSymbolsNull() { return this.IsNull(this.tableBinding_error_symbols.RefSymbolsColumn); }
            public void SetRefSymbolsNull() { this[this.tableBinding_error_symbols.RefSymbolsColumn] = global::System.Convert.DBNull; }
            internal void SetInitialValues() { }
        }
        public class Binding_error_symbolsRowChangeEvent : global::System.EventArgs {
            private Binding_error_symbolsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Binding_error_symbolsRowChangeEvent(Binding_error_symbolsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Binding_error_symbolsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Binding_error_symbolsRowChangeEventHandler(object sender, Binding_error_symbolsRowChangeEvent e);
        public partial class DimensionDataTable {
        }
        public partial class DimensionRow {
            public bool Iss_GUIDNull() { return this.IsNull(this.tableDimension.s_GUIDColumn); }
            public void Sets_GUIDNull() { this[this.tableDimension.s_GUIDColumn] = global::System.Convert.DBNull; }
        }
        public class DimensionRowChangeEvent : global::System.EventArgs {
            private DimensionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public DimensionRowChangeEvent(DimensionRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public DimensionRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void DimensionRowChangeEventHandler(object sender, DimensionRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Resource_linksDataTable : global::System.Data.TypedTableBase<Resource_linksRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefResourceLink;
            private global::System.Data.DataColumn columnRefStartResource;
            private global::System.Data.DataColumn columnRefDesResource;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnFirstConfig;
            public global::System.Data.DataColumn RefResourceLinkColumn { get { return this.columnRefResourceLink; } }
            public global::System.Data.DataColumn RefStartResourceColumn { get { return this.columnRefStartResource; } }
            public global::System.Data.DataColumn RefDesResourceColumn { get { return this.columnRefDesResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn FirstConfigColumn { get { return this.columnFirstConfig; } }
            public Resource_linksDataTable() { this.TableName = "Resource links"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Resource_linksDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Resource_linksDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Resource_linksRow this[int index] { get { return ((Resource_linksRow)(this.Rows[index])); } }
            public event Resource_linksRowChangeEventHandler Resource_linksRowChanging;
            public event Resource_linksRowChangeEventHandler Resource_linksRowChanged;
            public event Resource_linksRowChangeEventHandler Resource_linksRowDeleting;
            public event Resource_linksRowChangeEventHandler Resource_linksRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Resource_linksRowChanged != null)) { this.Resource_linksRowChanged(this, new Resource_linksRowChangeEvent(((Resource_linksRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Resource_linksRowChanging != null)) { this.Resource_linksRowChanging(this, new Resource_linksRowChangeEvent(((Resource_linksRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Resource_linksRowDeleted != null)) { this.Resource_linksRowDeleted(this, new Resource_linksRowChangeEvent(((Resource_linksRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Resource_linksRowDeleting != null)) { this.Resource_linksRowDeleting(this, new Resource_linksRowChangeEvent(((Resource_linksRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefResourceLinkColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Resource_linksRow {
        }
        public class Resource_linksRowChangeEvent : global::System.EventArgs {
            private Resource_linksRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Resource_linksRowChangeEvent(Resource_linksRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Resource_linksRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Resource_linksRowChangeEventHandler(object sender, Resource_linksRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ResIXDNetDataTable : global::System.Data.TypedTableBase<ResIXDNetRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefNet;
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public ResIXDNetDataTable() { this.TableName = "ResIXDNet"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ResIXDNetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ResIXDNetDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ResIXDNetRow this[int index] { get { return ((ResIXDNetRow)(this.Rows[index])); } }
            public event ResIXDNetRowChangeEventHandler ResIXDNetRowChanging;
            public event ResIXDNetRowChangeEventHandler ResIXDNetRowChanged;
            public event ResIXDNetRowChangeEventHandler ResIXDNetRowDeleting;
            public event ResIXDNetRowChangeEventHandler ResIXDNetRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ResIXDNetRowChanged != null)) { this.ResIXDNetRowChanged(this, new ResIXDNetRowChangeEvent(((ResIXDNetRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ResIXDNetRowChanging != null)) { this.ResIXDNetRowChanging(this, new ResIXDNetRowChangeEvent(((ResIXDNetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ResIXDNetRowDeleted != null)) { this.ResIXDNetRowDeleted(this, new ResIXDNetRowChangeEvent(((ResIXDNetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ResIXDNetRowDeleting != null)) { this.ResIXDNetRowDeleting(this, new ResIXDNetRowChangeEvent(((ResIXDNetRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefResourceColumn, this.RefNetColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
                CreateForeignKey(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ResIXDNetRow {
            public bool IsRefResourceNull() { return this.IsNull(this.tableResIXDNet.RefResourceColumn); }
            public void SetRefResourceNull() { this[this.tableResIXDNet.RefResourceColumn] = global::System.Convert.DBNull; }
        }
        public class ResIXDNetRowChangeEvent : global::System.EventArgs {
            private ResIXDNetRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ResIXDNetRowChangeEvent(ResIXDNetRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ResIXDNetRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ResIXDNetRowChangeEventHandler(object sender, ResIXDNetRowChangeEvent e);
        [global::System.Serializable()]
        public partial class DPM_NetworkDataTable : global::System.Data.TypedTableBase<DPM_NetworkRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnName;
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public DPM_NetworkDataTable() { this.TableName = "DPM Network"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal DPM_NetworkDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected DPM_NetworkDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public DPM_NetworkRow this[int index] { get { return ((DPM_NetworkRow)(this.Rows[index])); } }
            public event DPM_NetworkRowChangeEventHandler DPM_NetworkRowChanging;
            public event DPM_NetworkRowChangeEventHandler DPM_NetworkRowChanged;
            public event DPM_NetworkRowChangeEventHandler DPM_NetworkRowDeleting;
            public event DPM_NetworkRowChangeEventHandler DPM_NetworkRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.DPM_NetworkRowChanged != null)) { this.DPM_NetworkRowChanged(this, new DPM_NetworkRowChangeEvent(((DPM_NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.DPM_NetworkRowChanging != null)) { this.DPM_NetworkRowChanging(this, new DPM_NetworkRowChangeEvent(((DPM_NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.DPM_NetworkRowDeleted != null)) { this.DPM_NetworkRowDeleted(this, new DPM_NetworkRowChangeEvent(((DPM_NetworkRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.DPM_NetworkRowDeleting != null)) { this.DPM_NetworkRowDeleting(this, new DPM_NetworkRowChangeEvent(((DPM_NetworkRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefDPMNetworkColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class DPM_NetworkRow {
        }
        public class DPM_NetworkRowChangeEvent : global::System.EventArgs {
            private DPM_NetworkRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public DPM_NetworkRowChangeEvent(DPM_NetworkRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public DPM_NetworkRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void DPM_NetworkRowChangeEventHandler(object sender, DPM_NetworkRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_Net_parametersDataTable : global::System.Data.TypedTableBase<Instance_of_Net_parametersRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefNetParameters;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefNetParametersColumn { get { return this.columnRefNetParameters; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_Net_parametersDataTable() { this.TableName = "Instance of Net parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Net_parametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_Net_parametersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Net_parametersRow this[int index] { get { return ((Instance_of_Net_parametersRow)(this.Rows[index])); } }
            public event Instance_of_Net_parametersRowChangeEventHandler Instance_of_Net_parametersRowChanging;
            public event Instance_of_Net_parametersRowChangeEventHandler Instance_of_Net_parametersRowChanged;
            public event Instance_of_Net_parametersRowChangeEventHandler Instance_of_Net_parametersRowDeleting;
            public event Instance_of_Net_parametersRowChangeEventHandler Instance_of_Net_parametersRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_Net_parametersRowChanged != null)) { this.Instance_of_Net_parametersRowChanged(this, new Instance_of_Net_parametersRowChangeEvent(((Instance_of_Net_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_Net_parametersRowChanging != null)) { this.Instance_of_Net_parametersRowChanging(this, new Instance_of_Net_parametersRowChangeEvent(((Instance_of_Net_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_Net_parametersRowDeleted != null)) { this.Instance_of_Net_parametersRowDeleted(this, new Instance_of_Net_parametersRowChangeEvent(((Instance_of_Net_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_Net_parametersRowDeleting != null)) { this.Instance_of_Net_parametersRowDeleting(this, new Instance_of_Net_parametersRowChangeEvent(((Instance_of_Net_parametersRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefDPMNetworkColumn, this.RefNetParametersColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.DPM_Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDPMNetworkColumn),
                CreateForeignKeyCascade(this, ds.Net_Parameters, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetParametersColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_Net_parametersRow {
            public bool IsRefDPMNetworkNull() { return this.IsNull(this.tableInstance_of_Net_parameters.RefDPMNetworkColumn); }
            public void SetRefDPMNetworkNull() { this[this.tableInstance_of_Net_parameters.RefDPMNetworkColumn] = global::System.Convert.DBNull; }
            public bool IsRefNetParametersNull() { return this.IsNull(this.tableInstance_of_Net_parameters.RefNetParametersColumn); }
            public void SetRefNetParametersNull() { this[this.tableInstance_of_Net_parameters.RefNetParametersColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_Net_parametersRowChangeEvent : global::System.EventArgs {
            private Instance_of_Net_parametersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_Net_parametersRowChangeEvent(Instance_of_Net_parametersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_Net_parametersRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_Net_parametersRowChangeEventHandler(object sender, Instance_of_Net_parametersRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_ResParaDataTable : global::System.Data.TypedTableBase<Instance_of_ResParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefPara;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefParaColumn { get { return this.columnRefPara; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_ResParaDataTable() { this.TableName = "Instance of ResPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ResParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_ResParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ResParaRow this[int index] { get { return ((Instance_of_ResParaRow)(this.Rows[index])); } }
            public event Instance_of_ResParaRowChangeEventHandler Instance_of_ResParaRowChanging;
            public event Instance_of_ResParaRowChangeEventHandler Instance_of_ResParaRowChanged;
            public event Instance_of_ResParaRowChangeEventHandler Instance_of_ResParaRowDeleting;
            public event Instance_of_ResParaRowChangeEventHandler Instance_of_ResParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_ResParaRowChanged != null)) { this.Instance_of_ResParaRowChanged(this, new Instance_of_ResParaRowChangeEvent(((Instance_of_ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_ResParaRowChanging != null)) { this.Instance_of_ResParaRowChanging(this, new Instance_of_ResParaRowChangeEvent(((Instance_of_ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_ResParaRowDeleted != null)) { this.Instance_of_ResParaRowDeleted(this, new Instance_of_ResParaRowChangeEvent(((Instance_of_ResParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_ResParaRowDeleting != null)) { this.Instance_of_ResParaRowDeleting(this, new Instance_of_ResParaRowChangeEvent(((Instance_of_ResParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefParaColumn, this.RefResourceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_ResParaRow {
        }
        public class Instance_of_ResParaRowChangeEvent : global::System.EventArgs {
            private Instance_of_ResParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_ResParaRowChangeEvent(Instance_of_ResParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_ResParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_ResParaRowChangeEventHandler(object sender, Instance_of_ResParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_ResNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_ResNetParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefResNetPara;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefResNetParaColumn { get { return this.columnRefResNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_ResNetParaDataTable() { this.TableName = "Instance of ResNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ResNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_ResNetParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ResNetParaRow this[int index] { get { return ((Instance_of_ResNetParaRow)(this.Rows[index])); } }
            public event Instance_of_ResNetParaRowChangeEventHandler Instance_of_ResNetParaRowChanging;
            public event Instance_of_ResNetParaRowChangeEventHandler Instance_of_ResNetParaRowChanged;
            public event Instance_of_ResNetParaRowChangeEventHandler Instance_of_ResNetParaRowDeleting;
            public event Instance_of_ResNetParaRowChangeEventHandler Instance_of_ResNetParaRowDeleted;
            public void AddInstance_of_ResNetParaRow(Instance_of_ResNetParaRow row) { this.Rows.Add(row); }
            public Instance_of_ResNetParaRow NewInstance_of_ResNetParaRow() { return ((Instance_of_ResNetParaRow)(this.NewRow())); }
            public void RemoveInstance_of_ResNetParaRow(Instance_of_ResNetParaRow row) { this.Rows.Remove(row); }
            public override global::System.Data.DataTable Clone() { Instance_of_ResNetParaDataTable cln = ((Instance_of_ResNetParaDataTable)(base.Clone())); cln.InitVars(); return cln; }
            protected override global::System.Data.DataTable CreateInstance() { return new Instance_of_ResNetParaDataTable(); }
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnRefResNetPara = base.Columns["RefResNetPara"];
                this.columnValue = base.Columns["Value"];
            }
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnRefResNetPara = new global::System.Data.DataColumn("RefResNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
            }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_ResNetParaRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_ResNetParaRow); }
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_ResNetParaRowChanged != null)) { this.Instance_of_ResNetParaRowChanged(this, new Instance_of_ResNetParaRowChangeEvent(((Instance_of_ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_ResNetParaRowChanging != null)) { this.Instance_of_ResNetParaRowChanging(this, new Instance_of_ResNetParaRowChangeEvent(((Instance_of_ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_ResNetParaRowDeleted != null)) { this.Instance_of_ResNetParaRowDeleted(this, new Instance_of_ResNetParaRowChangeEvent(((Instance_of_ResNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_ResNetParaRowDeleting != null)) { this.Instance_of_ResNetParaRowDeleting(this, new Instance_of_ResNetParaRowChangeEvent(((Instance_of_ResNetParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefResourceColumn, this.RefResNetParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_ResNetParaRow {
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefResourceColumn); }
            public void SetRefResourceNull() { this[this.tableInstance_of_ResNetPara.RefResourceColumn] = global::System.Convert.DBNull; }
            public bool IsRefResNetParaNull() { return this.IsNull(this.tableInstance_of_ResNetPara.RefResNetParaColumn); }
            public void SetRefResNetParaNull() { this[this.tableInstance_of_ResNetPara.RefResNetParaColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_ResNetParaRowChangeEvent : global::System.EventArgs {
            private Instance_of_ResNetParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_ResNetParaRowChangeEvent(Instance_of_ResNetParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_ResNetParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_ResNetParaRowChangeEventHandler(object sender, Instance_of_ResNetParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_VarNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_VarNetParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefDataLink;
            private global::System.Data.DataColumn columnRefVarNetPara;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefDataLinkColumn { get { return this.columnRefDataLink; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return this.columnRefVarNetPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_VarNetParaDataTable() { this.TableName = "Instance of VarNetPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_VarNetParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_VarNetParaRow this[int index] { get { return ((Instance_of_VarNetParaRow)(this.Rows[index])); } }
            public event Instance_of_VarNetParaRowChangeEventHandler Instance_of_VarNetParaRowChanging;
            public event Instance_of_VarNetParaRowChangeEventHandler Instance_of_VarNetParaRowChanged;
            public event Instance_of_VarNetParaRowChangeEventHandler Instance_of_VarNetParaRowDeleting;
            public event Instance_of_VarNetParaRowChangeEventHandler Instance_of_VarNetParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_VarNetParaRowChanged != null)) { this.Instance_of_VarNetParaRowChanged(this, new Instance_of_VarNetParaRowChangeEvent(((Instance_of_VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_VarNetParaRowChanging != null)) { this.Instance_of_VarNetParaRowChanging(this, new Instance_of_VarNetParaRowChangeEvent(((Instance_of_VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_VarNetParaRowDeleted != null)) { this.Instance_of_VarNetParaRowDeleted(this, new Instance_of_VarNetParaRowChangeEvent(((Instance_of_VarNetParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_VarNetParaRowDeleting != null)) { this.Instance_of_VarNetParaRowDeleting(this, new Instance_of_VarNetParaRowChangeEvent(((Instance_of_VarNetParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefDataLinkColumn, this.RefVarNetParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.VarNetPara, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefVarNetParaColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_VarNetParaRow {
            public bool IsRefDataLinkNull() { return this.IsNull(this.tableInstance_of_VarNetPara.RefDataLinkColumn); }
            public void SetRefDataLinkNull() { this[this.tableInstance_of_VarNetPara.RefDataLinkColumn] = global::System.Convert.DBNull; }
            public bool IsRefVarNetParaNull() { return this.IsNull(this.tableInstance_of_VarNetPara.RefVarNetParaColumn); }
            public void SetRefVarNetParaNull() { this[this.tableInstance_of_VarNetPara.RefVarNetParaColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_VarNetParaRowChangeEvent : global::System.EventArgs {
            private Instance_of_VarNetParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_VarNetParaRowChangeEvent(Instance_of_VarNetParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_VarNetParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_VarNetParaRowChangeEventHandler(object sender, Instance_of_VarNetParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ConnectParaDataTable : global::System.Data.TypedTableBase<ConnectParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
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
            public ConnectParaDataTable() { this.TableName = "ConnectPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConnectParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ConnectParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConnectParaRow this[int index] { get { return ((ConnectParaRow)(this.Rows[index])); } }
            public event ConnectParaRowChangeEventHandler ConnectParaRowChanging;
            public event ConnectParaRowChangeEventHandler ConnectParaRowChanged;
            public event ConnectParaRowChangeEventHandler ConnectParaRowDeleting;
            public event ConnectParaRowChangeEventHandler ConnectParaRowDeleted;
            public void AddConnectParaRow(ConnectParaRow row) { this.Rows.Add(row); }
            public ConnectParaRow NewConnectParaRow() { return ((ConnectParaRow)(this.NewRow())); }
            public void RemoveConnectParaRow(ConnectParaRow row) { this.Rows.Remove(row); }
            public ConnectParaRow FindByRefConnectPara(int RefConnectPara) { return ((ConnectParaRow)(this.Rows.Find(new object[] { RefConnectPara }))); }
            public ConnectParaRow AddConnectParaRow(string Name, NetworkRow parentNetworkRowByNetwork_ConnectPara_RefNet, int Number, int RefFormat, string Default, int RefAccess, string SingleTextLine, bool LocalNet, bool DistributedNet) {
                ConnectParaRow row = this.NewConnectParaRow(); row.Name = Name; if ((parentNetworkRowByNetwork_ConnectPara_RefNet != null)) { row.RefNet = parentNetworkRowByNetwork_ConnectPara_RefNet.RefNet; }
                row.Number = Number; row.RefFormat = RefFormat; row.Default = Default; row.RefAccess = RefAccess; row.SingleTextLine = SingleTextLine; row.LocalNet = LocalNet; row.DistributedNet = DistributedNet;
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ConnectParaRowChanged != null)) { this.ConnectParaRowChanged(this, new ConnectParaRowChangeEvent(((ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ConnectParaRowChanging != null)) { this.ConnectParaRowChanging(this, new ConnectParaRowChangeEvent(((ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ConnectParaRowDeleted != null)) { this.ConnectParaRowDeleted(this, new ConnectParaRowChangeEvent(((ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ConnectParaRowDeleting != null)) { this.ConnectParaRowDeleting(this, new ConnectParaRowChangeEvent(((ConnectParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefConnectParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ConnectParaRow {
            private ConnectParaDataTable tableConnectPara;
            internal ConnectParaRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableConnectPara = ((ConnectParaDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableConnectPara.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.RefNetColumn] = value; } }
            public int RefConnectPara { get { return ((int)(this[this.tableConnectPara.RefConnectParaColumn])); } set { this[this.tableConnectPara.RefConnectParaColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableConnectPara.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.NameColumn] = value; } }
            public int Number { get { try { return ((int)(this[this.tableConnectPara.NumberColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ConnectPara\' is DBNull.", e); } } set { this[this.tableConnectPara.NumberColumn] = value; } }
            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionParameter _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionParameter InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionParameter(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionParameter GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
        }
        public class ConnectParaRowChangeEvent : global::System.EventArgs {
            private ConnectParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ConnectParaRowChangeEvent(ConnectParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ConnectParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ConnectParaRowChangeEventHandler(object sender, ConnectParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ConnectionsDataTable : global::System.Data.TypedTableBase<ConnectionsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefDPMNetwork;
            private global::System.Data.DataColumn columnRefConfiguration;
            private global::System.Data.DataColumn columnRefConnection;
            public global::System.Data.DataColumn RefDPMNetworkColumn { get { return this.columnRefDPMNetwork; } }
            public global::System.Data.DataColumn RefConfigurationColumn { get { return this.columnRefConfiguration; } }
            public global::System.Data.DataColumn RefConnectionColumn { get { return this.columnRefConnection; } }
            public ConnectionsDataTable() { this.TableName = "Connections"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ConnectionsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ConnectionsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ConnectionsRow this[int index] { get { return ((ConnectionsRow)(this.Rows[index])); } }
            public event ConnectionsRowChangeEventHandler ConnectionsRowChanging;
            public event ConnectionsRowChangeEventHandler ConnectionsRowChanged;
            public event ConnectionsRowChangeEventHandler ConnectionsRowDeleting;
            public event ConnectionsRowChangeEventHandler ConnectionsRowDeleted;
            public void AddConnectionsRow(ConnectionsRow row) { this.Rows.Add(row); }
            public ConnectionsRow NewConnectionsRow() { return ((ConnectionsRow)(this.NewRow())); }
            public void RemoveConnectionsRow(ConnectionsRow row) { this.Rows.Remove(row); }
            public ConnectionsRow FindByRefConnection(int RefConnection) { return ((ConnectionsRow)(this.Rows.Find(new object[] { RefConnection }))); }
            public ConnectionsRow AddConnectionsRow(DPM_NetworkRow parentDPM_NetworkRowByDPMNetwork_Connections_RefDPMNetwork, ConfigurationsRow parentConfigurationsRowByConfigurations_Connections_RefConfiguration) {
                ConnectionsRow row = this.NewConnectionsRow();
                if ((parentDPM_NetworkRowByDPMNetwork_Connections_RefDPMNetwork != null)) { row.RefDPMNetwork = parentDPM_NetworkRowByDPMNetwork_Connections_RefDPMNetwork.RefDPMNetwork; }
                if ((parentConfigurationsRowByConfigurations_Connections_RefConfiguration != null)) { row.RefConfiguration = parentConfigurationsRowByConfigurations_Connections_RefConfiguration.RefConfiguration; }
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ConnectionsRowChanged != null)) { this.ConnectionsRowChanged(this, new ConnectionsRowChangeEvent(((ConnectionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ConnectionsRowChanging != null)) { this.ConnectionsRowChanging(this, new ConnectionsRowChangeEvent(((ConnectionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ConnectionsRowDeleted != null)) { this.ConnectionsRowDeleted(this, new ConnectionsRowChangeEvent(((ConnectionsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ConnectionsRowDeleting != null)) { this.ConnectionsRowDeleting(this, new ConnectionsRowChangeEvent(((ConnectionsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefConnectionColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.DPM_Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDPMNetworkColumn),
                CreateForeignKeyCascade(this, ds.Configurations, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefConfigurationColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ConnectionsRow : global::System.Data.DataRow {
            private ConnectionsDataTable tableConnections;
            internal ConnectionsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableConnections = ((ConnectionsDataTable)(this.Table)); }
            public int RefDPMNetwork { get { try { return ((int)(this[this.tableConnections.RefDPMNetworkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDPMNetwork\' in table \'Connections\' is DBNull.", e); } } set { this[this.tableConnections.RefDPMNetworkColumn] = value; } }
            public bool IsRefDPMNetworkNull() { return this.IsNull(this.tableConnections.RefDPMNetworkColumn); }
            public void SetRefDPMNetworkNull() { this[this.tableConnections.RefDPMNetworkColumn] = global::System.Convert.DBNull; }
            public int RefConfiguration { get { try { return ((int)(this[this.tableConnections.RefConfigurationColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConfiguration\' in table \'Connections\' is DBNull.", e); } } set { this[this.tableConnections.RefConfigurationColumn] = value; } }
            public bool IsRefConfigurationNull() { return this.IsNull(this.tableConnections.RefConfigurationColumn); }
            public void SetRefConfigurationNull() { this[this.tableConnections.RefConfigurationColumn] = global::System.Convert.DBNull; }
            public int RefConnection { get { return ((int)(this[this.tableConnections.RefConnectionColumn])); } set { this[this.tableConnections.RefConnectionColumn] = value; } }
            private ZalveLia.ObviFen.DeviceManagement.Isa5Connection _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5Connection InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5Connection(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5Connection GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            internal ZalveLia.Acf.AcfElementStatus UpdateStatus(ref ZalveLia.Acf.AcfElementStatus status) { return ZalveLia.ObviFen.Isa5RowWrapper.UpdateStatus(this, ref status); }
            internal ProjectRow GetOwner() { return global::System.Linq.Enumerable.First(((ProjectStructure)this.Table.DataSet).Project, row => row.RowState != global::System.Data.DataRowState.Deleted); }
            public DPM_NetworkRow DPM_NetworkRow { get { return ((DPM_NetworkRow)(this.GetParentRow(this.Table.ParentRelations["DPMNetwork_Connections_RefDPMNetwork"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["DPMNetwork_Connections_RefDPMNetwork"]); } }
            public ConfigurationsRow ConfigurationsRow { get { return ((ConfigurationsRow)(this.GetParentRow(this.Table.ParentRelations["Configurations_Connections_RefConfiguration"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Configurations_Connections_RefConfiguration"]); } }
            public Instance_of_ConnectParaRow[] GetInstance_of_ConnectParaRows() { if ((this.Table.ChildRelations["Connections_InstanceOfConnectPara_RefConnection"] == null)) { return new Instance_of_ConnectParaRow[0]; } return ((Instance_of_ConnectParaRow[])(base.GetChildRows(this.Table.ChildRelations["Connections_InstanceOfConnectPara_RefConnection"]))); }
        }
        public class ConnectionsRowChangeEvent : global::System.EventArgs {
            private ConnectionsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ConnectionsRowChangeEvent(ConnectionsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ConnectionsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ConnectionsRowChangeEventHandler(object sender, ConnectionsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_ConnectParaDataTable : global::System.Data.TypedTableBase<Instance_of_ConnectParaRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefConnection;
            private global::System.Data.DataColumn columnRefConnectPara;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefConnectionColumn { get { return this.columnRefConnection; } }
            public global::System.Data.DataColumn RefConnectParaColumn { get { return this.columnRefConnectPara; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_ConnectParaDataTable() { this.TableName = "Instance of ConnectPara"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ConnectParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_ConnectParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ConnectParaRow this[int index] { get { return ((Instance_of_ConnectParaRow)(this.Rows[index])); } }
            public event Instance_of_ConnectParaRowChangeEventHandler Instance_of_ConnectParaRowChanging;
            public event Instance_of_ConnectParaRowChangeEventHandler Instance_of_ConnectParaRowChanged;
            public event Instance_of_ConnectParaRowChangeEventHandler Instance_of_ConnectParaRowDeleting;
            public event Instance_of_ConnectParaRowChangeEventHandler Instance_of_ConnectParaRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_ConnectParaRowChanged != null)) { this.Instance_of_ConnectParaRowChanged(this, new Instance_of_ConnectParaRowChangeEvent(((Instance_of_ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_ConnectParaRowChanging != null)) { this.Instance_of_ConnectParaRowChanging(this, new Instance_of_ConnectParaRowChangeEvent(((Instance_of_ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_ConnectParaRowDeleted != null)) { this.Instance_of_ConnectParaRowDeleted(this, new Instance_of_ConnectParaRowChangeEvent(((Instance_of_ConnectParaRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_ConnectParaRowDeleting != null)) { this.Instance_of_ConnectParaRowDeleting(this, new Instance_of_ConnectParaRowChangeEvent(((Instance_of_ConnectParaRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefConnectionColumn, this.RefConnectParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Connections, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefConnectionColumn),
                CreateForeignKeyCascade(this, ds.ConnectPara, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefConnectParaColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_ConnectParaRow {
            internal const string OrderColumnName = ProjectStructure.OrderColumnName;
        }
        public class Instance_of_ConnectParaRowChangeEvent : global::System.EventArgs {
            private Instance_of_ConnectParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_ConnectParaRowChangeEvent(Instance_of_ConnectParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_ConnectParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_ConnectParaRowChangeEventHandler(object sender, Instance_of_ConnectParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_ConnectPara_for_a_resourceDataTable : global::System.Data.TypedTableBase<Instance_of_ConnectPara_for_a_resourceRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefConnectPara;
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefConnectParaColumn { get { return this.columnRefConnectPara; } }
            public Instance_of_ConnectPara_for_a_resourceDataTable() { this.TableName = "Instance of ConnectPara for a resource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_ConnectPara_for_a_resourceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_ConnectPara_for_a_resourceDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_ConnectPara_for_a_resourceRow this[int index] { get { return ((Instance_of_ConnectPara_for_a_resourceRow)(this.Rows[index])); } }
            public event Instance_of_ConnectPara_for_a_resourceRowChangeEventHandler Instance_of_ConnectPara_for_a_resourceRowChanging;
            public event Instance_of_ConnectPara_for_a_resourceRowChangeEventHandler Instance_of_ConnectPara_for_a_resourceRowChanged;
            public event Instance_of_ConnectPara_for_a_resourceRowChangeEventHandler Instance_of_ConnectPara_for_a_resourceRowDeleting;
            public event Instance_of_ConnectPara_for_a_resourceRowChangeEventHandler Instance_of_ConnectPara_for_a_resourceRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_ConnectPara_for_a_resourceRowChanged != null)) { this.Instance_of_ConnectPara_for_a_resourceRowChanged(this, new Instance_of_ConnectPara_for_a_resourceRowChangeEvent(((Instance_of_ConnectPara_for_a_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_ConnectPara_for_a_resourceRowChanging != null)) { this.Instance_of_ConnectPara_for_a_resourceRowChanging(this, new Instance_of_ConnectPara_for_a_resourceRowChangeEvent(((Instance_of_ConnectPara_for_a_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_ConnectPara_for_a_resourceRowDeleted != null)) { this.Instance_of_ConnectPara_for_a_resourceRowDeleted(this, new Instance_of_ConnectPara_for_a_resourceRowChangeEvent(((Instance_of_ConnectPara_for_a_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_ConnectPara_for_a_resourceRowDeleting != null)) { this.Instance_of_ConnectPara_for_a_resourceRowDeleting(this, new Instance_of_ConnectPara_for_a_resourceRowChangeEvent(((Instance_of_ConnectPara_for_a_resourceRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefResourceColumn, this.RefConnectParaColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
                CreateForeignKeyCascade(this, ds.ConnectPara, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefConnectParaColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_ConnectPara_for_a_resourceRow {
            public int RefResource { get { try { return ((int)(this[this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of ConnectPara for a resource\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn] = value; } }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn); }
            public void SetRefResourceNull() { this[this.tableInstance_of_ConnectPara_for_a_resource.RefResourceColumn] = global::System.Convert.DBNull; }
            public int RefConnectPara { get { try { return ((int)(this[this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefConnectPara\' in table \'Instance of ConnectPara for a resource\' is DBNull.", e); } } set { this[this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn] = value; } }
            public bool IsRefConnectParaNull() { return this.IsNull(this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn); }
            public void SetRefConnectParaNull() { this[this.tableInstance_of_ConnectPara_for_a_resource.RefConnectParaColumn] = global::System.Convert.DBNull; }
            public ResourcesRow ResourcesRow { get { return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_InstanceOfConnectParaForAResource_RefResource"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Resources_InstanceOfConnectParaForAResource_RefResource"]); } }
            public ConnectParaRow ConnectParaRow { get { return ((ConnectParaRow)(this.GetParentRow(this.Table.ParentRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ConnectPara_InstanceOfConnectParaForAResource_RefConnectPara"]); } }
        }
        public class Instance_of_ConnectPara_for_a_resourceRowChangeEvent : global::System.EventArgs {
            private Instance_of_ConnectPara_for_a_resourceRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_ConnectPara_for_a_resourceRowChangeEvent(Instance_of_ConnectPara_for_a_resourceRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_ConnectPara_for_a_resourceRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_ConnectPara_for_a_resourceRowChangeEventHandler(object sender, Instance_of_ConnectPara_for_a_resourceRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_deviceDataTable : global::System.Data.TypedTableBase<Instance_of_deviceRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnRefDevice;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnIndex;
            private global::System.Data.DataColumn columnNbOfChannels;
            private global::System.Data.DataColumn columnVirtual;
            private global::System.Data.DataColumn columnAlias;
            private global::System.Data.DataColumn columnComment;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return this.columnRefDevice; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn IndexColumn { get { return this.columnIndex; } }
            public global::System.Data.DataColumn NbOfChannelsColumn { get { return this.columnNbOfChannels; } }
            public global::System.Data.DataColumn VirtualColumn { get { return this.columnVirtual; } }
            public global::System.Data.DataColumn AliasColumn { get { return this.columnAlias; } }
            public global::System.Data.DataColumn CommentColumn { get { return this.columnComment; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public Instance_of_deviceDataTable() { this.TableName = "Instance of device"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_deviceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_deviceDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_deviceRow this[int index] { get { return ((Instance_of_deviceRow)(this.Rows[index])); } }
            public event Instance_of_deviceRowChangeEventHandler Instance_of_deviceRowChanging;
            public event Instance_of_deviceRowChangeEventHandler Instance_of_deviceRowChanged;
            public event Instance_of_deviceRowChangeEventHandler Instance_of_deviceRowDeleting;
            public event Instance_of_deviceRowChangeEventHandler Instance_of_deviceRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_deviceRowChanged != null)) { this.Instance_of_deviceRowChanged(this, new Instance_of_deviceRowChangeEvent(((Instance_of_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_deviceRowChanging != null)) { this.Instance_of_deviceRowChanging(this, new Instance_of_deviceRowChangeEvent(((Instance_of_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_deviceRowDeleted != null)) { this.Instance_of_deviceRowDeleted(this, new Instance_of_deviceRowChangeEvent(((Instance_of_deviceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_deviceRowDeleting != null)) { this.Instance_of_deviceRowDeleting(this, new Instance_of_deviceRowChangeEvent(((Instance_of_deviceRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefInstanceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds._I_O_device, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDeviceColumn),
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_deviceRow {
        }
        public class Instance_of_deviceRowChangeEvent : global::System.EventArgs {
            private Instance_of_deviceRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_deviceRowChangeEvent(Instance_of_deviceRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_deviceRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_deviceRowChangeEventHandler(object sender, Instance_of_deviceRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_Oem_parametersDataTable : global::System.Data.TypedTableBase<Instance_of_Oem_parametersRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefInstance;
            private global::System.Data.DataColumn columnRefOemParameter;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn RefInstanceColumn { get { return this.columnRefInstance; } }
            public global::System.Data.DataColumn RefOemParameterColumn { get { return this.columnRefOemParameter; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public Instance_of_Oem_parametersDataTable() { this.TableName = "Instance of Oem parameters"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_Oem_parametersDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_Oem_parametersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_Oem_parametersRow this[int index] { get { return ((Instance_of_Oem_parametersRow)(this.Rows[index])); } }
            public event Instance_of_Oem_parametersRowChangeEventHandler Instance_of_Oem_parametersRowChanging;
            public event Instance_of_Oem_parametersRowChangeEventHandler Instance_of_Oem_parametersRowChanged;
            public event Instance_of_Oem_parametersRowChangeEventHandler Instance_of_Oem_parametersRowDeleting;
            public event Instance_of_Oem_parametersRowChangeEventHandler Instance_of_Oem_parametersRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_Oem_parametersRowChanged != null)) { this.Instance_of_Oem_parametersRowChanged(this, new Instance_of_Oem_parametersRowChangeEvent(((Instance_of_Oem_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_Oem_parametersRowChanging != null)) { this.Instance_of_Oem_parametersRowChanging(this, new Instance_of_Oem_parametersRowChangeEvent(((Instance_of_Oem_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_Oem_parametersRowDeleted != null)) { this.Instance_of_Oem_parametersRowDeleted(this, new Instance_of_Oem_parametersRowChangeEvent(((Instance_of_Oem_parametersRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_Oem_parametersRowDeleting != null)) { this.Instance_of_Oem_parametersRowDeleting(this, new Instance_of_Oem_parametersRowChangeEvent(((Instance_of_Oem_parametersRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefInstanceColumn, this.RefOemParameterColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Instance_of_device, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefInstanceColumn),
                CreateForeignKeyCascade(this, ds.OEM_parameter, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefOemParameterColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_Oem_parametersRow {
            public bool IsRefInstanceNull() { return this.IsNull(this.tableInstance_of_Oem_parameters.RefInstanceColumn); }
            public void SetRefInstanceNull() { this[this.tableInstance_of_Oem_parameters.RefInstanceColumn] = global::System.Convert.DBNull; }
            public bool IsRefOemParameterNull() { return this.IsNull(this.tableInstance_of_Oem_parameters.RefOemParameterColumn); }
            public void SetRefOemParameterNull() { this[this.tableInstance_of_Oem_parameters.RefOemParameterColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_Oem_parametersRowChangeEvent : global::System.EventArgs {
            private Instance_of_Oem_parametersRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_Oem_parametersRowChangeEvent(Instance_of_Oem_parametersRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_Oem_parametersRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_Oem_parametersRowChangeEventHandler(object sender, Instance_of_Oem_parametersRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Exchange_dataDataTable : global::System.Data.TypedTableBase<Exchange_dataRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefResourceLink;
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefResourceLinkColumn { get { return this.columnRefResourceLink; } }
            public Exchange_dataDataTable() { this.TableName = "Exchange data"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Exchange_dataDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Exchange_dataDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Exchange_dataRow this[int index] { get { return ((Exchange_dataRow)(this.Rows[index])); } }
            public event Exchange_dataRowChangeEventHandler Exchange_dataRowChanging;
            public event Exchange_dataRowChangeEventHandler Exchange_dataRowChanged;
            public event Exchange_dataRowChangeEventHandler Exchange_dataRowDeleting;
            public event Exchange_dataRowChangeEventHandler Exchange_dataRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Exchange_dataRowChanged != null)) { this.Exchange_dataRowChanged(this, new Exchange_dataRowChangeEvent(((Exchange_dataRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Exchange_dataRowChanging != null)) { this.Exchange_dataRowChanging(this, new Exchange_dataRowChangeEvent(((Exchange_dataRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Exchange_dataRowDeleted != null)) { this.Exchange_dataRowDeleted(this, new Exchange_dataRowChangeEvent(((Exchange_dataRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Exchange_dataRowDeleting != null)) { this.Exchange_dataRowDeleting(this, new Exchange_dataRowChangeEvent(((Exchange_dataRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefNetColumn, this.RefResourceLinkColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
                CreateForeignKeyCascade(this, ds.Resource_links, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceLinkColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Exchange_dataRow : global::System.Data.DataRow {
            private Exchange_dataDataTable tableExchange_data;
            internal Exchange_dataRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableExchange_data = ((Exchange_dataDataTable)(this.Table)); }
            public int RefNet { get { try { return ((int)(this[this.tableExchange_data.RefNetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Exchange data\' is DBNull.", e); } } set { this[this.tableExchange_data.RefNetColumn] = value; } }
            public bool IsRefNetNull() { return this.IsNull(this.tableExchange_data.RefNetColumn); }
            public void SetRefNetNull() { this[this.tableExchange_data.RefNetColumn] = global::System.Convert.DBNull; }
            public int RefResourceLink { get { try { return ((int)(this[this.tableExchange_data.RefResourceLinkColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefResourceLink\' in table \'Exchange data\' is DBNull.", e); } } set { this[this.tableExchange_data.RefResourceLinkColumn] = value; } }
            public bool IsRefResourceLinkNull() { return this.IsNull(this.tableExchange_data.RefResourceLinkColumn); }
            public void SetRefResourceLinkNull() { this[this.tableExchange_data.RefResourceLinkColumn] = global::System.Convert.DBNull; }
            public NetworkRow NetworkRow { get { return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ExchangeData_RefNet"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["Network_ExchangeData_RefNet"]); } }
            public Resource_linksRow Resource_linksRow { get { return ((Resource_linksRow)(this.GetParentRow(this.Table.ParentRelations["ResourceLinks_ExchangeData_RefResourceLink"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["ResourceLinks_ExchangeData_RefResourceLink"]); } }
        }
        public class Exchange_dataRowChangeEvent : global::System.EventArgs {
            private Exchange_dataRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Exchange_dataRowChangeEvent(Exchange_dataRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Exchange_dataRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Exchange_dataRowChangeEventHandler(object sender, Exchange_dataRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ExportedBindingGroupsDataTable : global::System.Data.TypedTableBase<ExportedBindingGroupsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnGroupComment;
            private global::System.Data.DataColumn columnGroupID;
            private global::System.Data.DataColumn columnRefNet;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefExportedBindingGroup;
            public global::System.Data.DataColumn GroupCommentColumn { get { return this.columnGroupComment; } }
            public global::System.Data.DataColumn GroupIDColumn { get { return this.columnGroupID; } }
            public global::System.Data.DataColumn RefNetColumn { get { return this.columnRefNet; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return this.columnRefExportedBindingGroup; } }
            public ExportedBindingGroupsDataTable() { this.TableName = "ExportedBindingGroups"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExportedBindingGroupsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ExportedBindingGroupsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ExportedBindingGroupsRow this[int index] { get { return ((ExportedBindingGroupsRow)(this.Rows[index])); } }
            public event ExportedBindingGroupsRowChangeEventHandler ExportedBindingGroupsRowChanging;
            public event ExportedBindingGroupsRowChangeEventHandler ExportedBindingGroupsRowChanged;
            public event ExportedBindingGroupsRowChangeEventHandler ExportedBindingGroupsRowDeleting;
            public event ExportedBindingGroupsRowChangeEventHandler ExportedBindingGroupsRowDeleted;
            public void AddExportedBindingGroupsRow(ExportedBindingGroupsRow row) { this.Rows.Add(row); }
            public ExportedBindingGroupsRow NewExportedBindingGroupsRow() { return ((ExportedBindingGroupsRow)(this.NewRow())); }
            public void RemoveExportedBindingGroupsRow(ExportedBindingGroupsRow row) { this.Rows.Remove(row); }
            public ExportedBindingGroupsRow FindByRefExportedBindingGroup(int RefExportedBindingGroup) { return ((ExportedBindingGroupsRow)(this.Rows.Find(new object[] { RefExportedBindingGroup }))); }
            public ExportedBindingGroupsRow AddExportedBindingGroupsRow(string GroupComment, int GroupID, NetworkRow parentNetworkRow, ResourcesRow parentResourcesRow) {
                ExportedBindingGroupsRow row = this.NewExportedBindingGroupsRow();
                row.GroupComment = GroupComment; row.GroupID = GroupID;
                if ((parentNetworkRow != null)) { row.RefNet = parentNetworkRow.RefNet; }
                if ((parentResourcesRow != null)) { row.RefResource = parentResourcesRow.RefResource; }
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ExportedBindingGroupsRowChanged != null)) { this.ExportedBindingGroupsRowChanged(this, new ExportedBindingGroupsRowChangeEvent(((ExportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ExportedBindingGroupsRowChanging != null)) { this.ExportedBindingGroupsRowChanging(this, new ExportedBindingGroupsRowChangeEvent(((ExportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ExportedBindingGroupsRowDeleted != null)) { this.ExportedBindingGroupsRowDeleted(this, new ExportedBindingGroupsRowChangeEvent(((ExportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ExportedBindingGroupsRowDeleting != null)) { this.ExportedBindingGroupsRowDeleting(this, new ExportedBindingGroupsRowChangeEvent(((ExportedBindingGroupsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefExportedBindingGroupColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Network, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefNetColumn),
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ExportedBindingGroupsRow {
        }
        public class ExportedBindingGroupsRowChangeEvent : global::System.EventArgs {
            private ExportedBindingGroupsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ExportedBindingGroupsRowChangeEvent(ExportedBindingGroupsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ExportedBindingGroupsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ExportedBindingGroupsRowChangeEventHandler(object sender, ExportedBindingGroupsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ExportedBindingVarsDataTable {
            private global::System.Data.DataColumn columnRefSymbol;
            private global::System.Data.DataColumn columnRefExportedBindingVar;
            private global::System.Data.DataColumn columnRefExportedBindingGroup;
            public global::System.Data.DataColumn RefSymbolColumn { get { return this.columnRefSymbol; } }
            public global::System.Data.DataColumn RefExportedBindingVarColumn { get { return this.columnRefExportedBindingVar; } }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return this.columnRefExportedBindingGroup; } }
            public ExportedBindingVarsDataTable() { this.TableName = "ExportedBindingVars"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ExportedBindingVarsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ExportedBindingVarsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ExportedBindingVarsRow this[int index] { get { return ((ExportedBindingVarsRow)(this.Rows[index])); } }
            public event ExportedBindingVarsRowChangeEventHandler ExportedBindingVarsRowChanging { add { this.ars += value; } remove { this.ars -= value; } }
            private ExportedBindingVarsRowChangeEventHandler ars;
            private ExportedBindingVarsRowChangeEventHandler art;
            private ExportedBindingVarsRowChangeEventHandler aru;
            private ExportedBindingVarsRowChangeEventHandler arv;
            public ExportedBindingVarsRow AddExportedBindingVarsRow(bool IsComplexMember, ExportedBindingGroupsRow parentExportedBindingGroupsRow, SymbolsRow parentSymbolsRow, bool Is1499, string ComplexMemberName) {
                ExportedBindingVarsRow row = this.NewExportedBindingVarsRow();
                if ((parentExportedBindingGroupsRow != null)) { row.RefExportedBindingGroup = parentExportedBindingGroupsRow.RefExportedBindingGroup; }
                if ((parentSymbolsRow != null)) { row.RefSymbol = parentSymbolsRow.RefSymbols; }
                // The complex-member and IEC 61499 columns are the ones AddCustomColumns adds to the table.
                if (this.Columns.Contains(ExportedBindingVarsIsComplexMemberColumnName)) { row[ExportedBindingVarsIsComplexMemberColumnName] = IsComplexMember; }
                if (this.Columns.Contains(Is1499ColumnName)) { row[Is1499ColumnName] = Is1499; }
                if (this.Columns.Contains(ExportedBindingVarsComplexMemberNameColumnName)) { row[ExportedBindingVarsComplexMemberNameColumnName] = ComplexMemberName; }
                this.Rows.Add(row); return row; }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefExportedBindingVarColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.ExportedBindingGroups, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefExportedBindingGroupColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ExportedBindingVarsRow {
        }
        public class ExportedBindingVarsRowChangeEvent : global::System.EventArgs {
            private ExportedBindingVarsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ExportedBindingVarsRowChangeEvent(ExportedBindingVarsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ExportedBindingVarsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ExportedBindingVarsRowChangeEventHandler(object sender, ExportedBindingVarsRowChangeEvent e);
        public partial class Instance_of_Exported_VarNetParaDataTable {
            public void RemoveInstance_of_Exported_VarNetParaRow(Instance_of_Exported_VarNetParaRow row) { this.Rows.Remove(row); }
        }
        public partial class Instance_of_Exported_VarNetParaRow {
            public bool IsRefInstanceNull() { return this.IsNull(this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn); }
            public void SetRefInstanceNull() { this[this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_Exported_VarNetParaRowChangeEvent : global::System.EventArgs {
            private Instance_of_Exported_VarNetParaRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_Exported_VarNetParaRowChangeEvent(Instance_of_Exported_VarNetParaRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_Exported_VarNetParaRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_Exported_VarNetParaRowChangeEventHandler(object sender, Instance_of_Exported_VarNetParaRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ImportedBindingGroupsDataTable : global::System.Data.TypedTableBase<ImportedBindingGroupsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnGroupId;
            private global::System.Data.DataColumn columnProjectRelPath;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnResourceNumber;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            public global::System.Data.DataColumn GroupIdColumn { get { return this.columnGroupId; } }
            public global::System.Data.DataColumn ProjectRelPathColumn { get { return this.columnProjectRelPath; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn ResourceNumberColumn { get { return this.columnResourceNumber; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            public ImportedBindingGroupsDataTable() { this.TableName = "ImportedBindingGroups"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ImportedBindingGroupsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ImportedBindingGroupsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ImportedBindingGroupsRow this[int index] { get { return ((ImportedBindingGroupsRow)(this.Rows[index])); } }
            public event ImportedBindingGroupsRowChangeEventHandler ImportedBindingGroupsRowChanging;
            public event ImportedBindingGroupsRowChangeEventHandler ImportedBindingGroupsRowChanged;
            public event ImportedBindingGroupsRowChangeEventHandler ImportedBindingGroupsRowDeleting;
            public event ImportedBindingGroupsRowChangeEventHandler ImportedBindingGroupsRowDeleted;
            public void AddImportedBindingGroupsRow(ImportedBindingGroupsRow row) { this.Rows.Add(row); }
            public ImportedBindingGroupsRow NewImportedBindingGroupsRow() { return ((ImportedBindingGroupsRow)(this.NewRow())); }
            public void RemoveImportedBindingGroupsRow(ImportedBindingGroupsRow row) { this.Rows.Remove(row); }
            public ImportedBindingGroupsRow FindByRefImportedBindingGroup(int RefImportedBindingGroup) { return ((ImportedBindingGroupsRow)(this.Rows.Find(new object[] { RefImportedBindingGroup }))); }
            public ImportedBindingGroupsRow AddImportedBindingGroupsRow(int GroupId, string ProjectRelPath, ResourcesRow parentResourcesRow, int ResourceNumber) {
                ImportedBindingGroupsRow row = this.NewImportedBindingGroupsRow();
                row.GroupId = GroupId; row.ProjectRelPath = ProjectRelPath; row.ResourceNumber = ResourceNumber;
                if ((parentResourcesRow != null)) { row.RefResource = parentResourcesRow.RefResource; }
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ImportedBindingGroupsRowChanged != null)) { this.ImportedBindingGroupsRowChanged(this, new ImportedBindingGroupsRowChangeEvent(((ImportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ImportedBindingGroupsRowChanging != null)) { this.ImportedBindingGroupsRowChanging(this, new ImportedBindingGroupsRowChangeEvent(((ImportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ImportedBindingGroupsRowDeleted != null)) { this.ImportedBindingGroupsRowDeleted(this, new ImportedBindingGroupsRowChangeEvent(((ImportedBindingGroupsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ImportedBindingGroupsRowDeleting != null)) { this.ImportedBindingGroupsRowDeleting(this, new ImportedBindingGroupsRowChangeEvent(((ImportedBindingGroupsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefImportedBindingGroupColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ImportedBindingGroupsRow {
            internal const string RefNetColumnName = ProjectStructure.RefNetColumnName;
            internal const string RefsDPMNetworkColumnName = ProjectStructure.RefsDPMNetworkColumnName;
        }
        public class ImportedBindingGroupsRowChangeEvent : global::System.EventArgs {
            private ImportedBindingGroupsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ImportedBindingGroupsRowChangeEvent(ImportedBindingGroupsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ImportedBindingGroupsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ImportedBindingGroupsRowChangeEventHandler(object sender, ImportedBindingGroupsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class ImportedBindingVarsDataTable : global::System.Data.TypedTableBase<ImportedBindingVarsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnDefaultValue;
            private global::System.Data.DataColumn columnLastValue;
            private global::System.Data.DataColumn columnRefImportedBindingGroup;
            private global::System.Data.DataColumn columnRefSymbolVarTo;
            private global::System.Data.DataColumn columnSymbolFrom;
            private global::System.Data.DataColumn columnRefImportedBindingVar;
            public global::System.Data.DataColumn DefaultValueColumn { get { return this.columnDefaultValue; } }
            public global::System.Data.DataColumn LastValueColumn { get { return this.columnLastValue; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return this.columnRefImportedBindingGroup; } }
            public global::System.Data.DataColumn RefSymbolVarToColumn { get { return this.columnRefSymbolVarTo; } }
            public global::System.Data.DataColumn SymbolFromColumn { get { return this.columnSymbolFrom; } }
            public global::System.Data.DataColumn RefImportedBindingVarColumn { get { return this.columnRefImportedBindingVar; } }
            public ImportedBindingVarsDataTable() { this.TableName = "ImportedBindingVars"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal ImportedBindingVarsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected ImportedBindingVarsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public ImportedBindingVarsRow this[int index] { get { return ((ImportedBindingVarsRow)(this.Rows[index])); } }
            public event ImportedBindingVarsRowChangeEventHandler ImportedBindingVarsRowChanging;
            public event ImportedBindingVarsRowChangeEventHandler ImportedBindingVarsRowChanged;
            public event ImportedBindingVarsRowChangeEventHandler ImportedBindingVarsRowDeleting;
            public event ImportedBindingVarsRowChangeEventHandler ImportedBindingVarsRowDeleted;
            public void AddImportedBindingVarsRow(ImportedBindingVarsRow row) { this.Rows.Add(row); }
            public ImportedBindingVarsRow NewImportedBindingVarsRow() { return ((ImportedBindingVarsRow)(this.NewRow())); }
            public void RemoveImportedBindingVarsRow(ImportedBindingVarsRow row) { this.Rows.Remove(row); }
            public ImportedBindingVarsRow FindByRefImportedBindingVar(int RefImportedBindingVar) { return ((ImportedBindingVarsRow)(this.Rows.Find(new object[] { RefImportedBindingVar }))); }
            public ImportedBindingVarsRow AddImportedBindingVarsRow(string DefaultValue, bool LastValue, ImportedBindingGroupsRow parentImportedBindingGroupsRow, int RefSymbolVarTo, string SymbolFrom) {
                ImportedBindingVarsRow row = this.NewImportedBindingVarsRow();
                row.DefaultValue = DefaultValue; row.LastValue = LastValue; row.RefSymbolVarTo = RefSymbolVarTo; row.SymbolFrom = SymbolFrom;
                if ((parentImportedBindingGroupsRow != null)) { row.RefImportedBindingGroup = parentImportedBindingGroupsRow.RefImportedBindingGroup; }
                this.Rows.Add(row); return row; }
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.ImportedBindingVarsRowChanged != null)) { this.ImportedBindingVarsRowChanged(this, new ImportedBindingVarsRowChangeEvent(((ImportedBindingVarsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.ImportedBindingVarsRowChanging != null)) { this.ImportedBindingVarsRowChanging(this, new ImportedBindingVarsRowChangeEvent(((ImportedBindingVarsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.ImportedBindingVarsRowDeleted != null)) { this.ImportedBindingVarsRowDeleted(this, new ImportedBindingVarsRowChangeEvent(((ImportedBindingVarsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.ImportedBindingVarsRowDeleting != null)) { this.ImportedBindingVarsRowDeleting(this, new ImportedBindingVarsRowChangeEvent(((ImportedBindingVarsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefImportedBindingVarColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.ImportedBindingGroups, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefImportedBindingGroupColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class ImportedBindingVarsRow {
            internal void SetInitialValues() { }
            internal const string Is1499ColumnName = ProjectStructure.Is1499ColumnName;
        }
        public class ImportedBindingVarsRowChangeEvent : global::System.EventArgs {
            private ImportedBindingVarsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public ImportedBindingVarsRowChangeEvent(ImportedBindingVarsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public ImportedBindingVarsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void ImportedBindingVarsRowChangeEventHandler(object sender, ImportedBindingVarsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Code_for_resourceDataTable : global::System.Data.TypedTableBase<Code_for_resourceRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnRefTypeCode;
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn RefTypeCodeColumn { get { return this.columnRefTypeCode; } }
            public Code_for_resourceDataTable() { this.TableName = "Code for resource"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Code_for_resourceDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Code_for_resourceDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Code_for_resourceRow this[int index] { get { return ((Code_for_resourceRow)(this.Rows[index])); } }
            public event Code_for_resourceRowChangeEventHandler Code_for_resourceRowChanging;
            public event Code_for_resourceRowChangeEventHandler Code_for_resourceRowChanged;
            public event Code_for_resourceRowChangeEventHandler Code_for_resourceRowDeleting;
            public event Code_for_resourceRowChangeEventHandler Code_for_resourceRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Code_for_resourceRowChanged != null)) { this.Code_for_resourceRowChanged(this, new Code_for_resourceRowChangeEvent(((Code_for_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Code_for_resourceRowChanging != null)) { this.Code_for_resourceRowChanging(this, new Code_for_resourceRowChangeEvent(((Code_for_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Code_for_resourceRowDeleted != null)) { this.Code_for_resourceRowDeleted(this, new Code_for_resourceRowChangeEvent(((Code_for_resourceRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Code_for_resourceRowDeleting != null)) { this.Code_for_resourceRowDeleting(this, new Code_for_resourceRowChangeEvent(((Code_for_resourceRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefResourceColumn, this.RefTypeCodeColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Code_for_resourceRow {
        }
        public class Code_for_resourceRowChangeEvent : global::System.EventArgs {
            private Code_for_resourceRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Code_for_resourceRowChangeEvent(Code_for_resourceRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Code_for_resourceRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Code_for_resourceRowChangeEventHandler(object sender, Code_for_resourceRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Code_for_targetDataTable : global::System.Data.TypedTableBase<Code_for_targetRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTypeCode;
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTypeCodeColumn { get { return this.columnRefTypeCode; } }
            public Code_for_targetDataTable() { this.TableName = "Code for target"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Code_for_targetDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Code_for_targetDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Code_for_targetRow this[int index] { get { return ((Code_for_targetRow)(this.Rows[index])); } }
            public event Code_for_targetRowChangeEventHandler Code_for_targetRowChanging;
            public event Code_for_targetRowChangeEventHandler Code_for_targetRowChanged;
            public event Code_for_targetRowChangeEventHandler Code_for_targetRowDeleting;
            public event Code_for_targetRowChangeEventHandler Code_for_targetRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Code_for_targetRowChanged != null)) { this.Code_for_targetRowChanged(this, new Code_for_targetRowChangeEvent(((Code_for_targetRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Code_for_targetRowChanging != null)) { this.Code_for_targetRowChanging(this, new Code_for_targetRowChangeEvent(((Code_for_targetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Code_for_targetRowDeleted != null)) { this.Code_for_targetRowDeleted(this, new Code_for_targetRowChangeEvent(((Code_for_targetRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Code_for_targetRowDeleting != null)) { this.Code_for_targetRowDeleting(this, new Code_for_targetRowChangeEvent(((Code_for_targetRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefTypeCodeColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Code_for_targetRow {
        }
        public class Code_for_targetRowChangeEvent : global::System.EventArgs {
            private Code_for_targetRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Code_for_targetRowChangeEvent(Code_for_targetRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Code_for_targetRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Code_for_targetRowChangeEventHandler(object sender, Code_for_targetRowChangeEvent e);
        [global::System.Serializable()]
        public partial class GroupDataTable : global::System.Data.TypedTableBase<GroupRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefGroup;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnOrder;
            public global::System.Data.DataColumn RefGroupColumn { get { return this.columnRefGroup; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn OrderColumn { get { return this.columnOrder; } }
            public GroupDataTable() { this.TableName = "Group"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal GroupDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected GroupDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public GroupRow this[int index] { get { return ((GroupRow)(this.Rows[index])); } }
            public event GroupRowChangeEventHandler GroupRowChanging;
            public event GroupRowChangeEventHandler GroupRowChanged;
            public event GroupRowChangeEventHandler GroupRowDeleting;
            public event GroupRowChangeEventHandler GroupRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.GroupRowChanged != null)) { this.GroupRowChanged(this, new GroupRowChangeEvent(((GroupRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.GroupRowChanging != null)) { this.GroupRowChanging(this, new GroupRowChangeEvent(((GroupRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.GroupRowDeleted != null)) { this.GroupRowDeleted(this, new GroupRowChangeEvent(((GroupRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.GroupRowDeleting != null)) { this.GroupRowDeleting(this, new GroupRowChangeEvent(((GroupRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefGroupColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class GroupRow {
        }
        public class GroupRowChangeEvent : global::System.EventArgs {
            private GroupRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public GroupRowChangeEvent(GroupRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public GroupRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void GroupRowChangeEventHandler(object sender, GroupRowChangeEvent e);
        [global::System.Serializable()]
        public partial class User_defined_system_variablesDataTable : global::System.Data.TypedTableBase<User_defined_system_variablesRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefVariable;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnStringSize;
            private global::System.Data.DataColumn columnVA;
            private global::System.Data.DataColumn columnReadOnly;
            private global::System.Data.DataColumn columnInitValue;
            private global::System.Data.DataColumn columnSingleTextLine;
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefVariableColumn { get { return this.columnRefVariable; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public global::System.Data.DataColumn VAColumn { get { return this.columnVA; } }
            public global::System.Data.DataColumn ReadOnlyColumn { get { return this.columnReadOnly; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public User_defined_system_variablesDataTable() { this.TableName = "User defined system variables"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal User_defined_system_variablesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected User_defined_system_variablesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public User_defined_system_variablesRow this[int index] { get { return ((User_defined_system_variablesRow)(this.Rows[index])); } }
            public event User_defined_system_variablesRowChangeEventHandler User_defined_system_variablesRowChanging;
            public event User_defined_system_variablesRowChangeEventHandler User_defined_system_variablesRowChanged;
            public event User_defined_system_variablesRowChangeEventHandler User_defined_system_variablesRowDeleting;
            public event User_defined_system_variablesRowChangeEventHandler User_defined_system_variablesRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.User_defined_system_variablesRowChanged != null)) { this.User_defined_system_variablesRowChanged(this, new User_defined_system_variablesRowChangeEvent(((User_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.User_defined_system_variablesRowChanging != null)) { this.User_defined_system_variablesRowChanging(this, new User_defined_system_variablesRowChangeEvent(((User_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.User_defined_system_variablesRowDeleted != null)) { this.User_defined_system_variablesRowDeleted(this, new User_defined_system_variablesRowChangeEvent(((User_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.User_defined_system_variablesRowDeleting != null)) { this.User_defined_system_variablesRowDeleting(this, new User_defined_system_variablesRowChangeEvent(((User_defined_system_variablesRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefVariableColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefTypeColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class User_defined_system_variablesRow : global::System.Data.DataRow {
            private User_defined_system_variablesDataTable tableUser_defined_system_variables;
            internal User_defined_system_variablesRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableUser_defined_system_variables = ((User_defined_system_variablesDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableUser_defined_system_variables.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.RefTargetColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableUser_defined_system_variables.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableUser_defined_system_variables.RefTargetColumn] = global::System.Convert.DBNull; }
            public int RefVariable { get { return ((int)(this[this.tableUser_defined_system_variables.RefVariableColumn])); } set { this[this.tableUser_defined_system_variables.RefVariableColumn] = value; } }
            public int RefDefType { get { try { return ((int)(this[this.tableUser_defined_system_variables.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.RefDefTypeColumn] = value; } }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableUser_defined_system_variables.RefDefTypeColumn); }
            public void SetRefDefTypeNull() { this[this.tableUser_defined_system_variables.RefDefTypeColumn] = global::System.Convert.DBNull; }
            public string Name { get { try { return ((string)(this[this.tableUser_defined_system_variables.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableUser_defined_system_variables.NameColumn); }
            public void SetNameNull() { this[this.tableUser_defined_system_variables.NameColumn] = global::System.Convert.DBNull; }
            public int StringSize { get { try { return ((int)(this[this.tableUser_defined_system_variables.StringSizeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.StringSizeColumn] = value; } }
            public bool IsStringSizeNull() { return this.IsNull(this.tableUser_defined_system_variables.StringSizeColumn); }
            public void SetStringSizeNull() { this[this.tableUser_defined_system_variables.StringSizeColumn] = global::System.Convert.DBNull; }
            public int VA { get { try { return ((int)(this[this.tableUser_defined_system_variables.VAColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'VA\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.VAColumn] = value; } }
            public bool IsVANull() { return this.IsNull(this.tableUser_defined_system_variables.VAColumn); }
            public void SetVANull() { this[this.tableUser_defined_system_variables.VAColumn] = global::System.Convert.DBNull; }
            public bool ReadOnly { get { try { return ((bool)(this[this.tableUser_defined_system_variables.ReadOnlyColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.ReadOnlyColumn] = value; } }
            public bool IsReadOnlyNull() { return this.IsNull(this.tableUser_defined_system_variables.ReadOnlyColumn); }
            public void SetReadOnlyNull() { this[this.tableUser_defined_system_variables.ReadOnlyColumn] = global::System.Convert.DBNull; }
            public string InitValue { get { try { return ((string)(this[this.tableUser_defined_system_variables.InitValueColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'InitValue\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.InitValueColumn] = value; } }
            public bool IsInitValueNull() { return this.IsNull(this.tableUser_defined_system_variables.InitValueColumn); }
            public void SetInitValueNull() { this[this.tableUser_defined_system_variables.InitValueColumn] = global::System.Convert.DBNull; }
            public string SingleTextLine { get { try { return ((string)(this[this.tableUser_defined_system_variables.SingleTextLineColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'User defined system variables\' is DBNull.", e); } } set { this[this.tableUser_defined_system_variables.SingleTextLineColumn] = value; } }
            public bool IsSingleTextLineNull() { return this.IsNull(this.tableUser_defined_system_variables.SingleTextLineColumn); }
            public void SetSingleTextLineNull() { this[this.tableUser_defined_system_variables.SingleTextLineColumn] = global::System.Convert.DBNull; }
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable _wrapper;
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable InitializeWrapper() { this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable(); this._wrapper.SetRow(this); return this._wrapper; }
            internal void ResetWrapper() { this._wrapper = null; }
            internal ZalveLia.ObviFen.DeviceManagement.Isa5TargetUserSystemVariable GetWrapper() { return this._wrapper ?? this.InitializeWrapper(); }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_User defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_User defined system variables"]); } }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_User defined system variables"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_User defined system variables"]); } }
            public Instance_of_user_defined_system_variablesRow[] GetInstance_of_user_defined_system_variablesRows() { if ((this.Table.ChildRelations["FK_User defined system variables_Instance of user defined system variables"] == null)) { return new Instance_of_user_defined_system_variablesRow[0]; } return ((Instance_of_user_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_User defined system variables_Instance of user defined system variables"]))); }
        }
        public class User_defined_system_variablesRowChangeEvent : global::System.EventArgs {
            private User_defined_system_variablesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public User_defined_system_variablesRowChangeEvent(User_defined_system_variablesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public User_defined_system_variablesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void User_defined_system_variablesRowChangeEventHandler(object sender, User_defined_system_variablesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class InterruptDataTable : global::System.Data.TypedTableBase<InterruptRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefInterrupt;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnNumber;
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnSingleTextLine;
            private global::System.Data.DataColumn columnStringSize;
            public global::System.Data.DataColumn RefInterruptColumn { get { return this.columnRefInterrupt; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn NumberColumn { get { return this.columnNumber; } }
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn SingleTextLineColumn { get { return this.columnSingleTextLine; } }
            public global::System.Data.DataColumn StringSizeColumn { get { return this.columnStringSize; } }
            public InterruptDataTable() { this.TableName = "Interrupt"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal InterruptDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected InterruptDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public InterruptRow this[int index] { get { return ((InterruptRow)(this.Rows[index])); } }
            public event InterruptRowChangeEventHandler InterruptRowChanging;
            public event InterruptRowChangeEventHandler InterruptRowChanged;
            public event InterruptRowChangeEventHandler InterruptRowDeleting;
            public event InterruptRowChangeEventHandler InterruptRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.InterruptRowChanged != null)) { this.InterruptRowChanged(this, new InterruptRowChangeEvent(((InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.InterruptRowChanging != null)) { this.InterruptRowChanging(this, new InterruptRowChangeEvent(((InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.InterruptRowDeleted != null)) { this.InterruptRowDeleted(this, new InterruptRowChangeEvent(((InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.InterruptRowDeleting != null)) { this.InterruptRowDeleting(this, new InterruptRowChangeEvent(((InterruptRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefInterruptColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKeyCascade(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefTypeColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class InterruptRow {
        }
        public class InterruptRowChangeEvent : global::System.EventArgs {
            private InterruptRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public InterruptRowChangeEvent(InterruptRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public InterruptRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void InterruptRowChangeEventHandler(object sender, InterruptRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_InterruptDataTable : global::System.Data.TypedTableBase<Instance_of_InterruptRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefProg;
            private global::System.Data.DataColumn columnRefInterrupt;
            private global::System.Data.DataColumn columnInitValue;
            public global::System.Data.DataColumn RefProgColumn { get { return this.columnRefProg; } }
            public global::System.Data.DataColumn RefInterruptColumn { get { return this.columnRefInterrupt; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            public Instance_of_InterruptDataTable() { this.TableName = "Instance of Interrupt"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_InterruptDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_InterruptDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_InterruptRow this[int index] { get { return ((Instance_of_InterruptRow)(this.Rows[index])); } }
            public event Instance_of_InterruptRowChangeEventHandler Instance_of_InterruptRowChanging;
            public event Instance_of_InterruptRowChangeEventHandler Instance_of_InterruptRowChanged;
            public event Instance_of_InterruptRowChangeEventHandler Instance_of_InterruptRowDeleting;
            public event Instance_of_InterruptRowChangeEventHandler Instance_of_InterruptRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_InterruptRowChanged != null)) { this.Instance_of_InterruptRowChanged(this, new Instance_of_InterruptRowChangeEvent(((Instance_of_InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_InterruptRowChanging != null)) { this.Instance_of_InterruptRowChanging(this, new Instance_of_InterruptRowChangeEvent(((Instance_of_InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_InterruptRowDeleted != null)) { this.Instance_of_InterruptRowDeleted(this, new Instance_of_InterruptRowChangeEvent(((Instance_of_InterruptRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_InterruptRowDeleting != null)) { this.Instance_of_InterruptRowDeleting(this, new Instance_of_InterruptRowChangeEvent(((Instance_of_InterruptRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefProgColumn, this.RefInterruptColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Interrupt, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefInterruptColumn),
                CreateForeignKeyCascade(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefProgColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_InterruptRow {
            public bool IsRefProgNull() { return this.IsNull(this.tableInstance_of_Interrupt.RefProgColumn); }
            public void SetRefProgNull() { this[this.tableInstance_of_Interrupt.RefProgColumn] = global::System.Convert.DBNull; }
            internal ZalveLia.Acf.AcfElementStatus UpdateStatus(ref ZalveLia.Acf.AcfElementStatus status) { return ZalveLia.ObviFen.Isa5RowWrapper.UpdateStatus(this, ref status); }
        }
        public class Instance_of_InterruptRowChangeEvent : global::System.EventArgs {
            private Instance_of_InterruptRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_InterruptRowChangeEvent(Instance_of_InterruptRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_InterruptRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_InterruptRowChangeEventHandler(object sender, Instance_of_InterruptRowChangeEvent e);
        [global::System.Serializable()]
        public partial class Instance_of_user_defined_system_variablesDataTable : global::System.Data.TypedTableBase<Instance_of_user_defined_system_variablesRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefVariable;
            private global::System.Data.DataColumn columnRefResource;
            private global::System.Data.DataColumn columnInitValue;
            public global::System.Data.DataColumn RefVariableColumn { get { return this.columnRefVariable; } }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
            public global::System.Data.DataColumn InitValueColumn { get { return this.columnInitValue; } }
            public Instance_of_user_defined_system_variablesDataTable() { this.TableName = "Instance of user defined system variables"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal Instance_of_user_defined_system_variablesDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected Instance_of_user_defined_system_variablesDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public Instance_of_user_defined_system_variablesRow this[int index] { get { return ((Instance_of_user_defined_system_variablesRow)(this.Rows[index])); } }
            public event Instance_of_user_defined_system_variablesRowChangeEventHandler Instance_of_user_defined_system_variablesRowChanging;
            public event Instance_of_user_defined_system_variablesRowChangeEventHandler Instance_of_user_defined_system_variablesRowChanged;
            public event Instance_of_user_defined_system_variablesRowChangeEventHandler Instance_of_user_defined_system_variablesRowDeleting;
            public event Instance_of_user_defined_system_variablesRowChangeEventHandler Instance_of_user_defined_system_variablesRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.Instance_of_user_defined_system_variablesRowChanged != null)) { this.Instance_of_user_defined_system_variablesRowChanged(this, new Instance_of_user_defined_system_variablesRowChangeEvent(((Instance_of_user_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.Instance_of_user_defined_system_variablesRowChanging != null)) { this.Instance_of_user_defined_system_variablesRowChanging(this, new Instance_of_user_defined_system_variablesRowChangeEvent(((Instance_of_user_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.Instance_of_user_defined_system_variablesRowDeleted != null)) { this.Instance_of_user_defined_system_variablesRowDeleted(this, new Instance_of_user_defined_system_variablesRowChangeEvent(((Instance_of_user_defined_system_variablesRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.Instance_of_user_defined_system_variablesRowDeleting != null)) { this.Instance_of_user_defined_system_variablesRowDeleting(this, new Instance_of_user_defined_system_variablesRowChangeEvent(((Instance_of_user_defined_system_variablesRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefVariableColumn, this.RefResourceColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.User_defined_system_variables, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefVariableColumn),
                CreateForeignKeyCascade(this, ds.Resources, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefResourceColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class Instance_of_user_defined_system_variablesRow {
            public bool IsRefVariableNull() { return this.IsNull(this.tableInstance_of_user_defined_system_variables.RefVariableColumn); }
            public void SetRefVariableNull() { this[this.tableInstance_of_user_defined_system_variables.RefVariableColumn] = global::System.Convert.DBNull; }
            public bool IsRefResourceNull() { return this.IsNull(this.tableInstance_of_user_defined_system_variables.RefResourceColumn); }
            public void SetRefResourceNull() { this[this.tableInstance_of_user_defined_system_variables.RefResourceColumn] = global::System.Convert.DBNull; }
        }
        public class Instance_of_user_defined_system_variablesRowChangeEvent : global::System.EventArgs {
            private Instance_of_user_defined_system_variablesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Instance_of_user_defined_system_variablesRowChangeEvent(Instance_of_user_defined_system_variablesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Instance_of_user_defined_system_variablesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Instance_of_user_defined_system_variablesRowChangeEventHandler(object sender, Instance_of_user_defined_system_variablesRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetFeatureDefinitionDataTable : global::System.Data.TypedTableBase<TargetFeatureDefinitionRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTargetFeatureDefinition;
            private global::System.Data.DataColumn columnName;
            public global::System.Data.DataColumn RefTargetFeatureDefinitionColumn { get { return this.columnRefTargetFeatureDefinition; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public TargetFeatureDefinitionDataTable() { this.TableName = "TargetFeatureDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetFeatureDefinitionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetFeatureDefinitionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetFeatureDefinitionRow this[int index] { get { return ((TargetFeatureDefinitionRow)(this.Rows[index])); } }
            public event TargetFeatureDefinitionRowChangeEventHandler TargetFeatureDefinitionRowChanging;
            public event TargetFeatureDefinitionRowChangeEventHandler TargetFeatureDefinitionRowChanged;
            public event TargetFeatureDefinitionRowChangeEventHandler TargetFeatureDefinitionRowDeleting;
            public event TargetFeatureDefinitionRowChangeEventHandler TargetFeatureDefinitionRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetFeatureDefinitionRowChanged != null)) { this.TargetFeatureDefinitionRowChanged(this, new TargetFeatureDefinitionRowChangeEvent(((TargetFeatureDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetFeatureDefinitionRowChanging != null)) { this.TargetFeatureDefinitionRowChanging(this, new TargetFeatureDefinitionRowChangeEvent(((TargetFeatureDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetFeatureDefinitionRowDeleted != null)) { this.TargetFeatureDefinitionRowDeleted(this, new TargetFeatureDefinitionRowChangeEvent(((TargetFeatureDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetFeatureDefinitionRowDeleting != null)) { this.TargetFeatureDefinitionRowDeleting(this, new TargetFeatureDefinitionRowChangeEvent(((TargetFeatureDefinitionRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefTargetFeatureDefinitionColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetFeatureDefinitionRow : global::System.Data.DataRow {
            private TargetFeatureDefinitionDataTable tableTargetFeatureDefinition;
            internal TargetFeatureDefinitionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetFeatureDefinition = ((TargetFeatureDefinitionDataTable)(this.Table)); }
            public int RefTargetFeatureDefinition { get { return ((int)(this[this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn])); } set { this[this.tableTargetFeatureDefinition.RefTargetFeatureDefinitionColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableTargetFeatureDefinition.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetFeatureDefinition\' is DBNull.", e); } } set { this[this.tableTargetFeatureDefinition.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetFeatureDefinition.NameColumn); }
            public void SetNameNull() { this[this.tableTargetFeatureDefinition.NameColumn] = global::System.Convert.DBNull; }
            public TargetFeatureSupportRow[] GetTargetFeatureSupportRows() { if ((this.Table.ChildRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"] == null)) { return new TargetFeatureSupportRow[0]; } return ((TargetFeatureSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"]))); }
        }
        public class TargetFeatureDefinitionRowChangeEvent : global::System.EventArgs {
            private TargetFeatureDefinitionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetFeatureDefinitionRowChangeEvent(TargetFeatureDefinitionRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetFeatureDefinitionRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetFeatureDefinitionRowChangeEventHandler(object sender, TargetFeatureDefinitionRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetCustomFieldsDataTable : global::System.Data.TypedTableBase<TargetCustomFieldsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnFieldName;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetCustomField;
            private global::System.Data.DataColumn columnValue;
            public global::System.Data.DataColumn FieldNameColumn { get { return this.columnFieldName; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetCustomFieldColumn { get { return this.columnRefTargetCustomField; } }
            public global::System.Data.DataColumn ValueColumn { get { return this.columnValue; } }
            public TargetCustomFieldsDataTable() { this.TableName = "TargetCustomFields"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetCustomFieldsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetCustomFieldsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetCustomFieldsRow this[int index] { get { return ((TargetCustomFieldsRow)(this.Rows[index])); } }
            public event TargetCustomFieldsRowChangeEventHandler TargetCustomFieldsRowChanging;
            public event TargetCustomFieldsRowChangeEventHandler TargetCustomFieldsRowChanged;
            public event TargetCustomFieldsRowChangeEventHandler TargetCustomFieldsRowDeleting;
            public event TargetCustomFieldsRowChangeEventHandler TargetCustomFieldsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetCustomFieldsRowChanged != null)) { this.TargetCustomFieldsRowChanged(this, new TargetCustomFieldsRowChangeEvent(((TargetCustomFieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetCustomFieldsRowChanging != null)) { this.TargetCustomFieldsRowChanging(this, new TargetCustomFieldsRowChangeEvent(((TargetCustomFieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetCustomFieldsRowDeleted != null)) { this.TargetCustomFieldsRowDeleted(this, new TargetCustomFieldsRowChangeEvent(((TargetCustomFieldsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetCustomFieldsRowDeleting != null)) { this.TargetCustomFieldsRowDeleting(this, new TargetCustomFieldsRowChangeEvent(((TargetCustomFieldsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefTargetCustomFieldColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetCustomFieldsRow {
        }
        public class TargetCustomFieldsRowChangeEvent : global::System.EventArgs {
            private TargetCustomFieldsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetCustomFieldsRowChangeEvent(TargetCustomFieldsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetCustomFieldsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetCustomFieldsRowChangeEventHandler(object sender, TargetCustomFieldsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetLanguageDefinitionDataTable : global::System.Data.TypedTableBase<TargetLanguageDefinitionRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTargetLanguageDefinition;
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefLanguage;
            public global::System.Data.DataColumn RefTargetLanguageDefinitionColumn { get { return this.columnRefTargetLanguageDefinition; } }
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefLanguageColumn { get { return this.columnRefLanguage; } }
            public TargetLanguageDefinitionDataTable() { this.TableName = "TargetLanguageDefinition"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetLanguageDefinitionDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetLanguageDefinitionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetLanguageDefinitionRow this[int index] { get { return ((TargetLanguageDefinitionRow)(this.Rows[index])); } }
            public event TargetLanguageDefinitionRowChangeEventHandler TargetLanguageDefinitionRowChanging;
            public event TargetLanguageDefinitionRowChangeEventHandler TargetLanguageDefinitionRowChanged;
            public event TargetLanguageDefinitionRowChangeEventHandler TargetLanguageDefinitionRowDeleting;
            public event TargetLanguageDefinitionRowChangeEventHandler TargetLanguageDefinitionRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetLanguageDefinitionRowChanged != null)) { this.TargetLanguageDefinitionRowChanged(this, new TargetLanguageDefinitionRowChangeEvent(((TargetLanguageDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetLanguageDefinitionRowChanging != null)) { this.TargetLanguageDefinitionRowChanging(this, new TargetLanguageDefinitionRowChangeEvent(((TargetLanguageDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetLanguageDefinitionRowDeleted != null)) { this.TargetLanguageDefinitionRowDeleted(this, new TargetLanguageDefinitionRowChangeEvent(((TargetLanguageDefinitionRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetLanguageDefinitionRowDeleting != null)) { this.TargetLanguageDefinitionRowDeleting(this, new TargetLanguageDefinitionRowChangeEvent(((TargetLanguageDefinitionRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefTargetLanguageDefinitionColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { return NoForeignKeyConstraint; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetLanguageDefinitionRow : global::System.Data.DataRow {
            private TargetLanguageDefinitionDataTable tableTargetLanguageDefinition;
            internal TargetLanguageDefinitionRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetLanguageDefinition = ((TargetLanguageDefinitionDataTable)(this.Table)); }
            public int RefTargetLanguageDefinition { get { return ((int)(this[this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn])); } set { this[this.tableTargetLanguageDefinition.RefTargetLanguageDefinitionColumn] = value; } }
            public string Name { get { try { return ((string)(this[this.tableTargetLanguageDefinition.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetLanguageDefinition\' is DBNull.", e); } } set { this[this.tableTargetLanguageDefinition.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetLanguageDefinition.NameColumn); }
            public void SetNameNull() { this[this.tableTargetLanguageDefinition.NameColumn] = global::System.Convert.DBNull; }
            public int RefLanguage { get { try { return ((int)(this[this.tableTargetLanguageDefinition.RefLanguageColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefLanguage\' in table \'TargetLanguageDefinition\' is DBNull.", e); } } set { this[this.tableTargetLanguageDefinition.RefLanguageColumn] = value; } }
            public bool IsRefLanguageNull() { return this.IsNull(this.tableTargetLanguageDefinition.RefLanguageColumn); }
            public void SetRefLanguageNull() { this[this.tableTargetLanguageDefinition.RefLanguageColumn] = global::System.Convert.DBNull; }
            public TargetLanguageSupportRow[] GetTargetLanguageSupportRows() { if ((this.Table.ChildRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"] == null)) { return new TargetLanguageSupportRow[0]; } return ((TargetLanguageSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]))); }
        }
        public class TargetLanguageDefinitionRowChangeEvent : global::System.EventArgs {
            private TargetLanguageDefinitionRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetLanguageDefinitionRowChangeEvent(TargetLanguageDefinitionRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetLanguageDefinitionRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetLanguageDefinitionRowChangeEventHandler(object sender, TargetLanguageDefinitionRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetStdPOUsDataTable : global::System.Data.TypedTableBase<TargetStdPOUsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnName;
            private global::System.Data.DataColumn columnRefTargetStdPOU;
            public global::System.Data.DataColumn NameColumn { get { return this.columnName; } }
            public global::System.Data.DataColumn RefTargetStdPOUColumn { get { return this.columnRefTargetStdPOU; } }
            public TargetStdPOUsDataTable() { this.TableName = "TargetStdPOUs"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetStdPOUsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetStdPOUsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetStdPOUsRow this[int index] { get { return ((TargetStdPOUsRow)(this.Rows[index])); } }
            public event TargetStdPOUsRowChangeEventHandler TargetStdPOUsRowChanging;
            public event TargetStdPOUsRowChangeEventHandler TargetStdPOUsRowChanged;
            public event TargetStdPOUsRowChangeEventHandler TargetStdPOUsRowDeleting;
            public event TargetStdPOUsRowChangeEventHandler TargetStdPOUsRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetStdPOUsRowChanged != null)) { this.TargetStdPOUsRowChanged(this, new TargetStdPOUsRowChangeEvent(((TargetStdPOUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetStdPOUsRowChanging != null)) { this.TargetStdPOUsRowChanging(this, new TargetStdPOUsRowChangeEvent(((TargetStdPOUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetStdPOUsRowDeleted != null)) { this.TargetStdPOUsRowDeleted(this, new TargetStdPOUsRowChangeEvent(((TargetStdPOUsRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetStdPOUsRowDeleting != null)) { this.TargetStdPOUsRowDeleting(this, new TargetStdPOUsRowChangeEvent(((TargetStdPOUsRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefTargetStdPOUColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKey(this, ds.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.NameColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetStdPOUsRow : global::System.Data.DataRow {
            private TargetStdPOUsDataTable tableTargetStdPOUs;
            internal TargetStdPOUsRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetStdPOUs = ((TargetStdPOUsDataTable)(this.Table)); }
            public string Name { get { try { return ((string)(this[this.tableTargetStdPOUs.NameColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'TargetStdPOUs\' is DBNull.", e); } } set { this[this.tableTargetStdPOUs.NameColumn] = value; } }
            public bool IsNameNull() { return this.IsNull(this.tableTargetStdPOUs.NameColumn); }
            public void SetNameNull() { this[this.tableTargetStdPOUs.NameColumn] = global::System.Convert.DBNull; }
            public int RefTargetStdPOU { get { return ((int)(this[this.tableTargetStdPOUs.RefTargetStdPOUColumn])); } set { this[this.tableTargetStdPOUs.RefTargetStdPOUColumn] = value; } }
            public POUsRow POUsRow { get { return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_TargetStdPOUs"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["POUs_TargetStdPOUs"]); } }
            public TargetStdPOUSupportRow[] GetTargetStdPOUSupportRows() { if ((this.Table.ChildRelations["FK_TargetStdPOUs_TargetStdPOUSupport"] == null)) { return new TargetStdPOUSupportRow[0]; } return ((TargetStdPOUSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]))); }
        }
        public class TargetStdPOUsRowChangeEvent : global::System.EventArgs {
            private TargetStdPOUsRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetStdPOUsRowChangeEvent(TargetStdPOUsRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetStdPOUsRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetStdPOUsRowChangeEventHandler(object sender, TargetStdPOUsRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetFeatureSupportDataTable : global::System.Data.TypedTableBase<TargetFeatureSupportRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnIsSupported;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetFeatureDefinition;
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetFeatureDefinitionColumn { get { return this.columnRefTargetFeatureDefinition; } }
            public TargetFeatureSupportDataTable() { this.TableName = "TargetFeatureSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetFeatureSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetFeatureSupportDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetFeatureSupportRow this[int index] { get { return ((TargetFeatureSupportRow)(this.Rows[index])); } }
            public event TargetFeatureSupportRowChangeEventHandler TargetFeatureSupportRowChanging;
            public event TargetFeatureSupportRowChangeEventHandler TargetFeatureSupportRowChanged;
            public event TargetFeatureSupportRowChangeEventHandler TargetFeatureSupportRowDeleting;
            public event TargetFeatureSupportRowChangeEventHandler TargetFeatureSupportRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetFeatureSupportRowChanged != null)) { this.TargetFeatureSupportRowChanged(this, new TargetFeatureSupportRowChangeEvent(((TargetFeatureSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetFeatureSupportRowChanging != null)) { this.TargetFeatureSupportRowChanging(this, new TargetFeatureSupportRowChangeEvent(((TargetFeatureSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetFeatureSupportRowDeleted != null)) { this.TargetFeatureSupportRowDeleted(this, new TargetFeatureSupportRowChangeEvent(((TargetFeatureSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetFeatureSupportRowDeleting != null)) { this.TargetFeatureSupportRowDeleting(this, new TargetFeatureSupportRowChangeEvent(((TargetFeatureSupportRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefTargetFeatureDefinitionColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.TargetFeatureDefinition, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetFeatureDefinitionColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetFeatureSupportRow {
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetFeatureSupport.IsSupportedColumn); }
            public void SetIsSupportedNull() { this[this.tableTargetFeatureSupport.IsSupportedColumn] = global::System.Convert.DBNull; }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetFeatureSupport.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableTargetFeatureSupport.RefTargetColumn] = global::System.Convert.DBNull; }
            public bool IsRefTargetFeatureDefinitionNull() { return this.IsNull(this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn); }
            public void SetRefTargetFeatureDefinitionNull() { this[this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn] = global::System.Convert.DBNull; }
        }
        public class TargetFeatureSupportRowChangeEvent : global::System.EventArgs {
            private TargetFeatureSupportRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetFeatureSupportRowChangeEvent(TargetFeatureSupportRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetFeatureSupportRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetFeatureSupportRowChangeEventHandler(object sender, TargetFeatureSupportRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetLanguageSupportDataTable : global::System.Data.TypedTableBase<TargetLanguageSupportRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnIsSupported;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetLanguageDefinition;
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetLanguageDefinitionColumn { get { return this.columnRefTargetLanguageDefinition; } }
            public TargetLanguageSupportDataTable() { this.TableName = "TargetLanguageSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetLanguageSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetLanguageSupportDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetLanguageSupportRow this[int index] { get { return ((TargetLanguageSupportRow)(this.Rows[index])); } }
            public event TargetLanguageSupportRowChangeEventHandler TargetLanguageSupportRowChanging;
            public event TargetLanguageSupportRowChangeEventHandler TargetLanguageSupportRowChanged;
            public event TargetLanguageSupportRowChangeEventHandler TargetLanguageSupportRowDeleting;
            public event TargetLanguageSupportRowChangeEventHandler TargetLanguageSupportRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetLanguageSupportRowChanged != null)) { this.TargetLanguageSupportRowChanged(this, new TargetLanguageSupportRowChangeEvent(((TargetLanguageSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetLanguageSupportRowChanging != null)) { this.TargetLanguageSupportRowChanging(this, new TargetLanguageSupportRowChangeEvent(((TargetLanguageSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetLanguageSupportRowDeleted != null)) { this.TargetLanguageSupportRowDeleted(this, new TargetLanguageSupportRowChangeEvent(((TargetLanguageSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetLanguageSupportRowDeleting != null)) { this.TargetLanguageSupportRowDeleting(this, new TargetLanguageSupportRowChangeEvent(((TargetLanguageSupportRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefTargetLanguageDefinitionColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.TargetLanguageDefinition, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetLanguageDefinitionColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetLanguageSupportRow {
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetLanguageSupport.IsSupportedColumn); }
            public void SetIsSupportedNull() { this[this.tableTargetLanguageSupport.IsSupportedColumn] = global::System.Convert.DBNull; }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetLanguageSupport.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableTargetLanguageSupport.RefTargetColumn] = global::System.Convert.DBNull; }
            public int RefTargetLanguageDefinition { get { try { return ((int)(this[this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTargetLanguageDefinition\' in table \'TargetLanguageSupport\' is DBNull.", e); } } set { this[this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn] = value; } }
            public bool IsRefTargetLanguageDefinitionNull() { return this.IsNull(this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn); }
            public void SetRefTargetLanguageDefinitionNull() { this[this.tableTargetLanguageSupport.RefTargetLanguageDefinitionColumn] = global::System.Convert.DBNull; }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetLanguageSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetLanguageSupport"]); } }
            public TargetLanguageDefinitionRow TargetLanguageDefinitionRow { get { return ((TargetLanguageDefinitionRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_TargetLanguageDefinition_TargetLanguageSupport"]); } }
        }
        public class TargetLanguageSupportRowChangeEvent : global::System.EventArgs {
            private TargetLanguageSupportRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetLanguageSupportRowChangeEvent(TargetLanguageSupportRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetLanguageSupportRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetLanguageSupportRowChangeEventHandler(object sender, TargetLanguageSupportRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetStdPOUSupportDataTable : global::System.Data.TypedTableBase<TargetStdPOUSupportRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnRefTargetStdPOU;
            private global::System.Data.DataColumn columnIsSupported;
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn RefTargetStdPOUColumn { get { return this.columnRefTargetStdPOU; } }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public TargetStdPOUSupportDataTable() { this.TableName = "TargetStdPOUSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetStdPOUSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetStdPOUSupportDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetStdPOUSupportRow this[int index] { get { return ((TargetStdPOUSupportRow)(this.Rows[index])); } }
            public event TargetStdPOUSupportRowChangeEventHandler TargetStdPOUSupportRowChanging;
            public event TargetStdPOUSupportRowChangeEventHandler TargetStdPOUSupportRowChanged;
            public event TargetStdPOUSupportRowChangeEventHandler TargetStdPOUSupportRowDeleting;
            public event TargetStdPOUSupportRowChangeEventHandler TargetStdPOUSupportRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetStdPOUSupportRowChanged != null)) { this.TargetStdPOUSupportRowChanged(this, new TargetStdPOUSupportRowChangeEvent(((TargetStdPOUSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetStdPOUSupportRowChanging != null)) { this.TargetStdPOUSupportRowChanging(this, new TargetStdPOUSupportRowChangeEvent(((TargetStdPOUSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetStdPOUSupportRowDeleted != null)) { this.TargetStdPOUSupportRowDeleted(this, new TargetStdPOUSupportRowChangeEvent(((TargetStdPOUSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetStdPOUSupportRowDeleting != null)) { this.TargetStdPOUSupportRowDeleting(this, new TargetStdPOUSupportRowChangeEvent(((TargetStdPOUSupportRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefTargetColumn, this.RefTargetStdPOUColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
                CreateForeignKey(this, ds.TargetStdPOUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetStdPOUColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetStdPOUSupportRow : global::System.Data.DataRow {
            private TargetStdPOUSupportDataTable tableTargetStdPOUSupport;
            internal TargetStdPOUSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetStdPOUSupport = ((TargetStdPOUSupportDataTable)(this.Table)); }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetStdPOUSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.RefTargetColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetStdPOUSupport.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableTargetStdPOUSupport.RefTargetColumn] = global::System.Convert.DBNull; }
            public int RefTargetStdPOU { get { try { return ((int)(this[this.tableTargetStdPOUSupport.RefTargetStdPOUColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTargetStdPOU\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.RefTargetStdPOUColumn] = value; } }
            public bool IsRefTargetStdPOUNull() { return this.IsNull(this.tableTargetStdPOUSupport.RefTargetStdPOUColumn); }
            public void SetRefTargetStdPOUNull() { this[this.tableTargetStdPOUSupport.RefTargetStdPOUColumn] = global::System.Convert.DBNull; }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetStdPOUSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetStdPOUSupport\' is DBNull.", e); } } set { this[this.tableTargetStdPOUSupport.IsSupportedColumn] = value; } }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetStdPOUSupport.IsSupportedColumn); }
            public void SetIsSupportedNull() { this[this.tableTargetStdPOUSupport.IsSupportedColumn] = global::System.Convert.DBNull; }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetStdPOUSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetStdPOUSupport"]); } }
            public TargetStdPOUsRow TargetStdPOUsRow { get { return ((TargetStdPOUsRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_TargetStdPOUs_TargetStdPOUSupport"]); } }
        }
        public class TargetStdPOUSupportRowChangeEvent : global::System.EventArgs {
            private TargetStdPOUSupportRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetStdPOUSupportRowChangeEvent(TargetStdPOUSupportRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetStdPOUSupportRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetStdPOUSupportRowChangeEventHandler(object sender, TargetStdPOUSupportRowChangeEvent e);
        [global::System.Serializable()]
        public partial class TargetDataTypeSupportDataTable : global::System.Data.TypedTableBase<TargetDataTypeSupportRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            private global::System.Data.DataColumn columnRefDefType;
            private global::System.Data.DataColumn columnRefTarget;
            private global::System.Data.DataColumn columnIsSupported;
            public global::System.Data.DataColumn RefDefTypeColumn { get { return this.columnRefDefType; } }
            public global::System.Data.DataColumn RefTargetColumn { get { return this.columnRefTarget; } }
            public global::System.Data.DataColumn IsSupportedColumn { get { return this.columnIsSupported; } }
            public TargetDataTypeSupportDataTable() { this.TableName = "TargetDataTypeSupport"; this.BeginInit(); this.InitClass(); this.EndInit(); }
            internal TargetDataTypeSupportDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) { this.CaseSensitive = table.CaseSensitive; }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) { this.Locale = table.Locale; }
                if ((table.Namespace != table.DataSet.Namespace)) { this.Namespace = table.Namespace; }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            protected TargetDataTypeSupportDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : base(info, context) { this.InitVars(); }
            [global::System.ComponentModel.Browsable(false)]
            public int Count { get { return this.Rows.Count; } }
            public TargetDataTypeSupportRow this[int index] { get { return ((TargetDataTypeSupportRow)(this.Rows[index])); } }
            public event TargetDataTypeSupportRowChangeEventHandler TargetDataTypeSupportRowChanging;
            public event TargetDataTypeSupportRowChangeEventHandler TargetDataTypeSupportRowChanged;
            public event TargetDataTypeSupportRowChangeEventHandler TargetDataTypeSupportRowDeleting;
            public event TargetDataTypeSupportRowChangeEventHandler TargetDataTypeSupportRowDeleted;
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
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanged(e); if ((this.TargetDataTypeSupportRowChanged != null)) { this.TargetDataTypeSupportRowChanged(this, new TargetDataTypeSupportRowChangeEvent(((TargetDataTypeSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) { base.OnRowChanging(e); if ((this.TargetDataTypeSupportRowChanging != null)) { this.TargetDataTypeSupportRowChanging(this, new TargetDataTypeSupportRowChangeEvent(((TargetDataTypeSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleted(e); if ((this.TargetDataTypeSupportRowDeleted != null)) { this.TargetDataTypeSupportRowDeleted(this, new TargetDataTypeSupportRowChangeEvent(((TargetDataTypeSupportRow)(e.Row)), e.Action)); } }
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) { base.OnRowDeleting(e); if ((this.TargetDataTypeSupportRowDeleting != null)) { this.TargetDataTypeSupportRowDeleting(this, new TargetDataTypeSupportRowChangeEvent(((TargetDataTypeSupportRow)(e.Row)), e.Action)); } }
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint { get { return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, this.RefDefTypeColumn, this.RefTargetColumn); } }
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints { get { ProjectStructure ds = ((ProjectStructure)(this.DataSet)); return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                CreateForeignKeyCascade(this, ds.Definition_type, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefDefTypeColumn),
                CreateForeignKeyCascade(this, ds.Target, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefTargetColumn),
            }; } }
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint { get { return NoRelevantKeyConstraint; } }
        }
        public partial class TargetDataTypeSupportRow : global::System.Data.DataRow {
            private TargetDataTypeSupportDataTable tableTargetDataTypeSupport;
            internal TargetDataTypeSupportRow(global::System.Data.DataRowBuilder rb) : base(rb) { this.tableTargetDataTypeSupport = ((TargetDataTypeSupportDataTable)(this.Table)); }
            public int RefDefType { get { try { return ((int)(this[this.tableTargetDataTypeSupport.RefDefTypeColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.RefDefTypeColumn] = value; } }
            public bool IsRefDefTypeNull() { return this.IsNull(this.tableTargetDataTypeSupport.RefDefTypeColumn); }
            public void SetRefDefTypeNull() { this[this.tableTargetDataTypeSupport.RefDefTypeColumn] = global::System.Convert.DBNull; }
            public int RefTarget { get { try { return ((int)(this[this.tableTargetDataTypeSupport.RefTargetColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.RefTargetColumn] = value; } }
            public bool IsRefTargetNull() { return this.IsNull(this.tableTargetDataTypeSupport.RefTargetColumn); }
            public void SetRefTargetNull() { this[this.tableTargetDataTypeSupport.RefTargetColumn] = global::System.Convert.DBNull; }
            public bool IsSupported { get { try { return ((bool)(this[this.tableTargetDataTypeSupport.IsSupportedColumn])); } catch (global::System.InvalidCastException e) { throw new global::System.Data.StrongTypingException("The value for column \'IsSupported\' in table \'TargetDataTypeSupport\' is DBNull.", e); } } set { this[this.tableTargetDataTypeSupport.IsSupportedColumn] = value; } }
            public bool IsIsSupportedNull() { return this.IsNull(this.tableTargetDataTypeSupport.IsSupportedColumn); }
            public void SetIsSupportedNull() { this[this.tableTargetDataTypeSupport.IsSupportedColumn] = global::System.Convert.DBNull; }
            public Definition_typeRow Definition_typeRow { get { return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Defines_TargetDataTypeSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Defines_TargetDataTypeSupport"]); } }
            public TargetRow TargetRow { get { return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetDataTypeSupport"]))); } set { this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetDataTypeSupport"]); } }
        }
        public class TargetDataTypeSupportRowChangeEvent : global::System.EventArgs {
            private TargetDataTypeSupportRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public TargetDataTypeSupportRowChangeEvent(TargetDataTypeSupportRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public TargetDataTypeSupportRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void TargetDataTypeSupportRowChangeEventHandler(object sender, TargetDataTypeSupportRowChangeEvent e);
    }
}
#pragma warning restore 1591
