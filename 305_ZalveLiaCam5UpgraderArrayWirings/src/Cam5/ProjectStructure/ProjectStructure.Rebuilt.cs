// Rebuilt parts of the typed DataSet ProjectStructure of this schema version (05.50.07). The .xsd that the
// TypedDataSetGenerator read is not in the tree, and the generated code came in pieces (ProjectStructure*.cs) that hold
// the set's fields, InitClass with its keys and relations, InitVars, ReadXmlSerializable and part of the Resource
// properties table. A table whose columns are those of the same table in the ObviFen model's ProjectStructure (068, the
// earlier version) is that model's table; the rows that the upgrade names are that model's rows too. I/O Symbols adds
// the complex wiring columns, Instance of ResNetPara its binding groups, and the tables this version adds have the
// columns their relations name (the OEM channel parameters and imported binding parameters those of their OEM
// parameter and exported binding counterparts). Lengths and defaults that only the schema knew are left at the
// DataColumn defaults.
#pragma warning disable 1591
namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    using Model = global::ZalveLia.ObviFen.ProjectStructure;

    public partial class ProjectStructure {
        public SymbolsDataTable Symbols { get { return this.tableSymbols; } }
        public _I_O_SymbolsDataTable _I_O_Symbols { get { return this._tableI_O_Symbols; } }
        public Instance_of_deviceDataTable Instance_of_device { get { return this.tableInstance_of_device; } }
        public Definition_typeDataTable Definition_type { get { return this.tableDefinition_type; } }
        public Array_type_dimensionDataTable Array_type_dimension { get { return this.tableArray_type_dimension; } }
        public DimensionDataTable Dimension { get { return this.tableDimension; } }
        private void SchemaChanged(object sender, global::System.ComponentModel.CollectionChangeEventArgs e) { if ((e.Action == global::System.ComponentModel.CollectionChangeAction.Remove)) { this.InitVars(); } }
        public partial class DefinesDataTable : Model.DefinesDataTable { public DefinesDataTable() { } internal DefinesDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class HistoryDataTable : Model.HistoryDataTable { public HistoryDataTable() { } internal HistoryDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Reserved_wordsDataTable : Model.Reserved_wordsDataTable { public Reserved_wordsDataTable() { } internal Reserved_wordsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class LibrariesDataTable : Model.LibrariesDataTable { public LibrariesDataTable() { } internal LibrariesDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class FieldsDataTable : Model.FieldsDataTable { public FieldsDataTable() { } internal FieldsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class NetworkListDataTable : Model.NetworkListDataTable { public NetworkListDataTable() { } internal NetworkListDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Net_ParametersDataTable : Model.Net_ParametersDataTable { public Net_ParametersDataTable() { } internal Net_ParametersDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class OEM_parameterDataTable : Model.OEM_parameterDataTable { public OEM_parameterDataTable() { } internal OEM_parameterDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Array_type_dimensionDataTable : Model.Array_type_dimensionDataTable { public Array_type_dimensionDataTable() { } internal Array_type_dimensionDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ComplexInstanceListDataTable : Model.ComplexInstanceListDataTable { public ComplexInstanceListDataTable() { } internal ComplexInstanceListDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class BoardListDataTable : Model.BoardListDataTable { public BoardListDataTable() { } internal BoardListDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ResParaDataTable : Model.ResParaDataTable { public ResParaDataTable() { } internal ResParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetPOUListDataTable : Model.TargetPOUListDataTable { public TargetPOUListDataTable() { } internal TargetPOUListDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ProgramsDataTable : Model.ProgramsDataTable { public ProgramsDataTable() { } internal ProgramsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class FunctionsDataTable : Model.FunctionsDataTable { public FunctionsDataTable() { } internal FunctionsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Function_blocksDataTable : Model.Function_blocksDataTable { public Function_blocksDataTable() { } internal Function_blocksDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Functions_and_FB_ParametersDataTable : Model.Functions_and_FB_ParametersDataTable { public Functions_and_FB_ParametersDataTable() { } internal Functions_and_FB_ParametersDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class FFB_parameters_dimensionDataTable : Model.FFB_parameters_dimensionDataTable { public FFB_parameters_dimensionDataTable() { } internal FFB_parameters_dimensionDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Binding_error_symbolsDataTable : Model.Binding_error_symbolsDataTable { public Binding_error_symbolsDataTable() { } internal Binding_error_symbolsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Resource_linksDataTable : Model.Resource_linksDataTable { public Resource_linksDataTable() { } internal Resource_linksDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ResIXDNetDataTable : Model.ResIXDNetDataTable { public ResIXDNetDataTable() { } internal ResIXDNetDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_Net_parametersDataTable : Model.Instance_of_Net_parametersDataTable { public Instance_of_Net_parametersDataTable() { } internal Instance_of_Net_parametersDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_ResParaDataTable : Model.Instance_of_ResParaDataTable { public Instance_of_ResParaDataTable() { } internal Instance_of_ResParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_VarNetParaDataTable : Model.Instance_of_VarNetParaDataTable { public Instance_of_VarNetParaDataTable() { } internal Instance_of_VarNetParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ConnectionsDataTable : Model.ConnectionsDataTable { public ConnectionsDataTable() { } internal ConnectionsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_ConnectParaDataTable : Model.Instance_of_ConnectParaDataTable { public Instance_of_ConnectParaDataTable() { } internal Instance_of_ConnectParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_ConnectPara_for_a_resourceDataTable : Model.Instance_of_ConnectPara_for_a_resourceDataTable { public Instance_of_ConnectPara_for_a_resourceDataTable() { } internal Instance_of_ConnectPara_for_a_resourceDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_Oem_parametersDataTable : Model.Instance_of_Oem_parametersDataTable { public Instance_of_Oem_parametersDataTable() { } internal Instance_of_Oem_parametersDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_Exported_VarNetParaDataTable : Model.Instance_of_Exported_VarNetParaDataTable { public Instance_of_Exported_VarNetParaDataTable() { } internal Instance_of_Exported_VarNetParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Code_for_resourceDataTable : Model.Code_for_resourceDataTable { public Code_for_resourceDataTable() { } internal Code_for_resourceDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Code_for_targetDataTable : Model.Code_for_targetDataTable { public Code_for_targetDataTable() { } internal Code_for_targetDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class GroupDataTable : Model.GroupDataTable { public GroupDataTable() { } internal GroupDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class User_defined_system_variablesDataTable : Model.User_defined_system_variablesDataTable { public User_defined_system_variablesDataTable() { } internal User_defined_system_variablesDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class InterruptDataTable : Model.InterruptDataTable { public InterruptDataTable() { } internal InterruptDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_InterruptDataTable : Model.Instance_of_InterruptDataTable { public Instance_of_InterruptDataTable() { } internal Instance_of_InterruptDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Instance_of_user_defined_system_variablesDataTable : Model.Instance_of_user_defined_system_variablesDataTable { public Instance_of_user_defined_system_variablesDataTable() { } internal Instance_of_user_defined_system_variablesDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetFeatureDefinitionDataTable : Model.TargetFeatureDefinitionDataTable { public TargetFeatureDefinitionDataTable() { } internal TargetFeatureDefinitionDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetCustomFieldsDataTable : Model.TargetCustomFieldsDataTable { public TargetCustomFieldsDataTable() { } internal TargetCustomFieldsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetLanguageDefinitionDataTable : Model.TargetLanguageDefinitionDataTable { public TargetLanguageDefinitionDataTable() { } internal TargetLanguageDefinitionDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetStdPOUsDataTable : Model.TargetStdPOUsDataTable { public TargetStdPOUsDataTable() { } internal TargetStdPOUsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetFeatureSupportDataTable : Model.TargetFeatureSupportDataTable { public TargetFeatureSupportDataTable() { } internal TargetFeatureSupportDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetLanguageSupportDataTable : Model.TargetLanguageSupportDataTable { public TargetLanguageSupportDataTable() { } internal TargetLanguageSupportDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetStdPOUSupportDataTable : Model.TargetStdPOUSupportDataTable { public TargetStdPOUSupportDataTable() { } internal TargetStdPOUSupportDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetDataTypeSupportDataTable : Model.TargetDataTypeSupportDataTable { public TargetDataTypeSupportDataTable() { } internal TargetDataTypeSupportDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ConfigurationsDataTable : Model.ConfigurationsDataTable { public ConfigurationsDataTable() { } internal ConfigurationsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ProjectDataTable : Model.ProjectDataTable { public ProjectDataTable() { } internal ProjectDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class TargetDataTable : Model.TargetDataTable { public TargetDataTable() { } internal TargetDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class NetworkDataTable : Model.NetworkDataTable { public NetworkDataTable() { } internal NetworkDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ConnectParaDataTable : Model.ConnectParaDataTable { public ConnectParaDataTable() { } internal ConnectParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class _I_O_deviceDataTable : Model._I_O_deviceDataTable { public _I_O_deviceDataTable() { } internal _I_O_deviceDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class VarNetParaDataTable : Model.VarNetParaDataTable { public VarNetParaDataTable() { } internal VarNetParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class DPM_NetworkDataTable : Model.DPM_NetworkDataTable { public DPM_NetworkDataTable() { } internal DPM_NetworkDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class Exchange_dataDataTable : Model.Exchange_dataDataTable { public Exchange_dataDataTable() { } internal Exchange_dataDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ImportedBindingGroupsDataTable : Model.ImportedBindingGroupsDataTable { public ImportedBindingGroupsDataTable() { } internal ImportedBindingGroupsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ImportedBindingVarsDataTable : Model.ImportedBindingVarsDataTable { public ImportedBindingVarsDataTable() { } internal ImportedBindingVarsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class POUsDataTable : Model.POUsDataTable { public POUsDataTable() { } internal POUsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ExportedBindingVarsDataTable : Model.ExportedBindingVarsDataTable { public ExportedBindingVarsDataTable() { } internal ExportedBindingVarsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ExportedBindingGroupsDataTable : Model.ExportedBindingGroupsDataTable { public ExportedBindingGroupsDataTable() { } internal ExportedBindingGroupsDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class ResNetParaDataTable : Model.ResNetParaDataTable { public ResNetParaDataTable() { } internal ResNetParaDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class DimensionDataTable : Model.DimensionDataTable { public DimensionDataTable() { } internal DimensionDataTable(global::System.Data.DataTable table) : base(table) { } }
        public partial class SymbolsDataTable : Model.SymbolsDataTable {
            public SymbolsDataTable() { }
            internal SymbolsDataTable(global::System.Data.DataTable table) : base(table) { }
            public new SymbolsRow NewSymbolsRow() { return ((SymbolsRow)(this.NewRow())); }
            public new SymbolsRow FindByRefSymbols(int RefSymbols) { return ((SymbolsRow)(base.FindByRefSymbols(RefSymbols))); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new SymbolsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(SymbolsRow); }
        }
        public partial class SymbolsRow : Model.SymbolsRow {
            internal SymbolsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class Definition_typeDataTable : Model.Definition_typeDataTable {
            public Definition_typeDataTable() { }
            internal Definition_typeDataTable(global::System.Data.DataTable table) : base(table) { }
            public new Definition_typeRow FindByRefDefType(int RefDefType) { return ((Definition_typeRow)(base.FindByRefDefType(RefDefType))); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Definition_typeRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Definition_typeRow); }
        }
        public partial class Definition_typeRow : Model.Definition_typeRow {
            internal Definition_typeRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class Instance_of_deviceDataTable : Model.Instance_of_deviceDataTable {
            public Instance_of_deviceDataTable() { }
            internal Instance_of_deviceDataTable(global::System.Data.DataTable table) : base(table) { }
            public new Instance_of_deviceRow FindByRefInstance(int RefInstance) { return ((Instance_of_deviceRow)(base.FindByRefInstance(RefInstance))); }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new Instance_of_deviceRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(Instance_of_deviceRow); }
        }
        public partial class Instance_of_deviceRow : Model.Instance_of_deviceRow {
            internal Instance_of_deviceRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() { if ((this.Table.ChildRelations["Instance of device_I/O Symbols"] == null)) { return new _I_O_SymbolsRow[0]; } return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Instance of device_I/O Symbols"]))); }
        }
        public partial class ResourcesDataTable : Model.ResourcesDataTable {
            public ResourcesDataTable() { }
            internal ResourcesDataTable(global::System.Data.DataTable table) : base(table) { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new ResourcesRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(ResourcesRow); }
        }
        public partial class ResourcesRow : Model.ResourcesRow {
            internal ResourcesRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public partial class Instance_of_ResNetParaDataTable : Model.Instance_of_ResNetParaDataTable {
            public Instance_of_ResNetParaDataTable() { base.Columns.Add("RefExportedBindingGroup", typeof(int)); base.Columns.Add("RefImportedBindingGroup", typeof(int)); }
            internal Instance_of_ResNetParaDataTable(global::System.Data.DataTable table) : base(table) { }
            public global::System.Data.DataColumn RefExportedBindingGroupColumn { get { return base.Columns["RefExportedBindingGroup"]; } }
            public global::System.Data.DataColumn RefImportedBindingGroupColumn { get { return base.Columns["RefImportedBindingGroup"]; } }
        }
        public partial class _I_O_SymbolsDataTable : global::System.Data.TypedTableBase<_I_O_SymbolsRow> {
            public _I_O_SymbolsDataTable() {
                this.TableName = "I/O Symbols";
                this.Merge(new Model._I_O_SymbolsDataTable());
                base.Columns.Add("ComplexWiring", typeof(string));
                base.Columns.Add("IsComplexMember", typeof(bool));
            }
            internal _I_O_SymbolsDataTable(global::System.Data.DataTable table) { this.TableName = table.TableName; }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return base.Columns["RefSymbols"]; } }
            public global::System.Data.DataColumn RefInstanceColumn { get { return base.Columns["RefInstance"]; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return base.Columns["RefDevice"]; } }
            public void Add_I_O_SymbolsRow(_I_O_SymbolsRow row) { this.Rows.Add(row); }
            public _I_O_SymbolsRow New_I_O_SymbolsRow() { return ((_I_O_SymbolsRow)(this.NewRow())); }
            internal void InitVars() { }
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) { return new _I_O_SymbolsRow(builder); }
            protected override global::System.Type GetRowType() { return typeof(_I_O_SymbolsRow); }
        }
        public partial class _I_O_SymbolsRow : global::System.Data.DataRow {
            internal _I_O_SymbolsRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
            public int RefSymbols { get { return ((int)(this["RefSymbols"])); } set { this["RefSymbols"] = value; } }
            public int RefInstance { get { return ((int)(this["RefInstance"])); } set { this["RefInstance"] = value; } }
            public int RefDevice { get { return ((int)(this["RefDevice"])); } set { this["RefDevice"] = value; } }
            public int Order { get { return ((int)(this["Order"])); } set { this["Order"] = value; } }
            public string ComplexWiring { get { return ((string)(this["ComplexWiring"])); } set { this["ComplexWiring"] = value; } }
            public bool IsComplexMember { get { return ((bool)(this["IsComplexMember"])); } set { this["IsComplexMember"] = value; } }
            public bool IsComplexWiringNull() { return this.IsNull("ComplexWiring"); }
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
            internal Resource_propertiesDataTable(global::System.Data.DataTable table) { this.TableName = table.TableName; }
            public global::System.Data.DataColumn RefResourceColumn { get { return this.columnRefResource; } }
        }
        public partial class Resource_propertiesRow : global::System.Data.DataRow {
            internal Resource_propertiesRow(global::System.Data.DataRowBuilder rb) : base(rb) { }
        }
        public class Resource_propertiesRowChangeEvent : global::System.EventArgs {
            private Resource_propertiesRow eventRow;
            private global::System.Data.DataRowAction eventAction;
            public Resource_propertiesRowChangeEvent(Resource_propertiesRow row, global::System.Data.DataRowAction action) { this.eventRow = row; this.eventAction = action; }
            public Resource_propertiesRow Row { get { return this.eventRow; } }
            public global::System.Data.DataRowAction Action { get { return this.eventAction; } }
        }
        public delegate void Resource_propertiesRowChangeEventHandler(object sender, Resource_propertiesRowChangeEvent e);
        public partial class Instance_of_Imported_VarNetParaDataTable : global::System.Data.DataTable {
            public Instance_of_Imported_VarNetParaDataTable() : base("Instance of Imported VarNetPara") { base.Columns.Add("RefImportedBindingVar", typeof(int)); base.Columns.Add("RefVarNetPara", typeof(int)); base.Columns.Add("Value", typeof(string)); }
            internal Instance_of_Imported_VarNetParaDataTable(global::System.Data.DataTable table) : base(table.TableName) { }
            public global::System.Data.DataColumn RefImportedBindingVarColumn { get { return base.Columns["RefImportedBindingVar"]; } }
            public global::System.Data.DataColumn RefVarNetParaColumn { get { return base.Columns["RefVarNetPara"]; } }
            internal void InitVars() { }
        }
        public partial class Variable_GroupsDataTable : global::System.Data.DataTable {
            public Variable_GroupsDataTable() : base("Variable Groups") { base.Columns.Add("RefGroup", typeof(int)); base.Columns.Add("RefSymbols", typeof(int)); }
            internal Variable_GroupsDataTable(global::System.Data.DataTable table) : base(table.TableName) { }
            public global::System.Data.DataColumn RefGroupColumn { get { return base.Columns["RefGroup"]; } }
            public global::System.Data.DataColumn RefSymbolsColumn { get { return base.Columns["RefSymbols"]; } }
            internal void InitVars() { }
        }
        public partial class OEM_channel_parameterDataTable : global::System.Data.DataTable {
            public OEM_channel_parameterDataTable() : base("OEM channel parameter") {
                this.Merge(new Model.OEM_parameterDataTable());
                base.Columns["RefOemParameter"].ColumnName = "RefOemChanParameter";
            }
            internal OEM_channel_parameterDataTable(global::System.Data.DataTable table) : base(table.TableName) { }
            public global::System.Data.DataColumn RefOemChanParameterColumn { get { return base.Columns["RefOemChanParameter"]; } }
            public global::System.Data.DataColumn RefDeviceColumn { get { return base.Columns["RefDevice"]; } }
            internal void InitVars() { }
        }
        public partial class Instance_of_Oem_channel_parametersDataTable : global::System.Data.DataTable {
            public Instance_of_Oem_channel_parametersDataTable() : base("Instance of Oem channel parameters") { base.Columns.Add("RefInstance", typeof(int)); base.Columns.Add("RefOemChanParameter", typeof(int)); base.Columns.Add("Value", typeof(string)); }
            internal Instance_of_Oem_channel_parametersDataTable(global::System.Data.DataTable table) : base(table.TableName) { }
            public global::System.Data.DataColumn RefInstanceColumn { get { return base.Columns["RefInstance"]; } }
            public global::System.Data.DataColumn RefOemChanParameterColumn { get { return base.Columns["RefOemChanParameter"]; } }
            internal void InitVars() { }
        }
        public partial class C_POU_polymorphic_inputsDataTable : global::System.Data.DataTable {
            public C_POU_polymorphic_inputsDataTable() : base("C POU polymorphic inputs") { base.Columns.Add("RefParameter", typeof(int)); }
            internal C_POU_polymorphic_inputsDataTable(global::System.Data.DataTable table) : base(table.TableName) { }
            public global::System.Data.DataColumn RefParameterColumn { get { return base.Columns["RefParameter"]; } }
            internal void InitVars() { }
        }
    }
}
