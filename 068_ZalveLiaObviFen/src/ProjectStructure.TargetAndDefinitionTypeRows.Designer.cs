namespace ZalveLia.ObviFen {
    using System;
    using System.Data;
    using System.Linq;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        public partial class TargetRow : global::System.Data.DataRow, IIsa5PersistIdProvider, global::System.IDisposable {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPointerSizeNull() {
                base[this.tableTarget.PointerSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFirstVaNull() {
                return this.IsNull(this.tableTarget.FirstVaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFirstVaNull() {
                this[this.tableTarget.FirstVaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsQuantumNull() {
                return this.IsNull(this.tableTarget.QuantumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetQuantumNull() {
                this[this.tableTarget.QuantumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEolCharNull() {
                return this.IsNull(this.tableTarget.EolCharColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetEolCharNull() {
                this[this.tableTarget.EolCharColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOKRealNull() {
                return this.IsNull(this.tableTarget.OKRealColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOKRealNull() {
                this[this.tableTarget.OKRealColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOKStringNull() {
                return this.IsNull(this.tableTarget.OKStringColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOKStringNull() {
                this[this.tableTarget.OKStringColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSMNull() {
                return this.IsNull(this.tableTarget.SMColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSMNull() {
                this[this.tableTarget.SMColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsT1Null() {
                return this.IsNull(this.tableTarget.T1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetT1Null() {
                this[this.tableTarget.T1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsT2Null() {
                return this.IsNull(this.tableTarget.T2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetT2Null() {
                this[this.tableTarget.T2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsT3Null() {
                return this.IsNull(this.tableTarget.T3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetT3Null() {
                this[this.tableTarget.T3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsT4Null() {
                return this.IsNull(this.tableTarget.T4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetT4Null() {
                this[this.tableTarget.T4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsT5Null() {
                return this.IsNull(this.tableTarget.T5Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetT5Null() {
                this[this.tableTarget.T5Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsG1Null() {
                return this.IsNull(this.tableTarget.G1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetG1Null() {
                this[this.tableTarget.G1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsG2Null() {
                return this.IsNull(this.tableTarget.G2Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetG2Null() {
                this[this.tableTarget.G2Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsG3Null() {
                return this.IsNull(this.tableTarget.G3Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetG3Null() {
                this[this.tableTarget.G3Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsG4Null() {
                return this.IsNull(this.tableTarget.G4Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetG4Null() {
                this[this.tableTarget.G4Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserDataNull() {
                return this.IsNull(this.tableTarget.UserDataColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserDataNull() {
                this[this.tableTarget.UserDataColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableTarget.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableTarget.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHelpNull() {
                return this.IsNull(this.tableTarget.HelpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHelpNull() {
                this[this.tableTarget.HelpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKeywordNull() {
                return this.IsNull(this.tableTarget.KeywordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKeywordNull() {
                this[this.tableTarget.KeywordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCycleDateNull() {
                return this.IsNull(this.tableTarget.SysVarCycleDateColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCycleDateNull() {
                this[this.tableTarget.SysVarCycleDateColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCycycTimeNull() {
                return this.IsNull(this.tableTarget.SysVarCycycTimeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCycycTimeNull() {
                this[this.tableTarget.SysVarCycycTimeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCyCurrentNull() {
                return this.IsNull(this.tableTarget.SysVarCyCurrentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCyCurrentNull() {
                this[this.tableTarget.SysVarCyCurrentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCyMaximumNull() {
                return this.IsNull(this.tableTarget.SysVarCyMaximumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCyMaximumNull() {
                this[this.tableTarget.SysVarCyMaximumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCyOverFlowNull() {
                return this.IsNull(this.tableTarget.SysVarCyOverFlowColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCyOverFlowNull() {
                this[this.tableTarget.SysVarCyOverFlowColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarScanCntNull() {
                return this.IsNull(this.tableTarget.SysVarScanCntColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarScanCntNull() {
                this[this.tableTarget.SysVarScanCntColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCycleCntNull() {
                return this.IsNull(this.tableTarget.SysVarCycleCntColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCycleCntNull() {
                this[this.tableTarget.SysVarCycleCntColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarResModeNull() {
                return this.IsNull(this.tableTarget.SysVarResModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarResModeNull() {
                this[this.tableTarget.SysVarResModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarCCExecNull() {
                return this.IsNull(this.tableTarget.SysVarCCExecColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarCCExecNull() {
                this[this.tableTarget.SysVarCCExecColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarKVBPerrNull() {
                return this.IsNull(this.tableTarget.SysVarKVBPerrColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarKVBPerrNull() {
                this[this.tableTarget.SysVarKVBPerrColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarKVBCErrNull() {
                return this.IsNull(this.tableTarget.SysVarKVBCErrColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarKVBCErrNull() {
                this[this.tableTarget.SysVarKVBCErrColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarWNGNumNull() {
                return this.IsNull(this.tableTarget.SysVarWNGNumColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarWNGNumNull() {
                this[this.tableTarget.SysVarWNGNumColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarWNGargNull() {
                return this.IsNull(this.tableTarget.SysVarWNGargColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarWNGargNull() {
                this[this.tableTarget.SysVarWNGargColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarResNameNull() {
                return this.IsNull(this.tableTarget.SysVarResNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarResNameNull() {
                this[this.tableTarget.SysVarResNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrictAligntNull() {
                return this.IsNull(this.tableTarget.StrictAligntColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrictAligntNull() {
                this[this.tableTarget.StrictAligntColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsMaxParamNull() {
                return this.IsNull(this.tableTarget.MaxParamColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetMaxParamNull() {
                this[this.tableTarget.MaxParamColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarWNGCMDNull() {
                return this.IsNull(this.tableTarget.SysVarWNGCMDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarWNGCMDNull() {
                this[this.tableTarget.SysVarWNGCMDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSysVarWNGCMPTNMNull() {
                return this.IsNull(this.tableTarget.SysVarWNGCMPTNMColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSysVarWNGCMPTNMNull() {
                this[this.tableTarget.SysVarWNGCMPTNMColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFeaturesNull() {
                return this.IsNull(this.tableTarget.FeaturesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFeaturesNull() {
                this[this.tableTarget.FeaturesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsEnhancedTargetNull() {
                return this.IsNull(this.tableTarget.IsEnhancedTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsEnhancedTargetNull() {
                this[this.tableTarget.IsEnhancedTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsImageNull() {
                return this.IsNull(this.tableTarget.ImageColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetImageNull() {
                this[this.tableTarget.ImageColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetDataTypeSupportRow[] GetTargetDataTypeSupportRows() {
                if ((this.Table.ChildRelations["FK_Target_TargetDataTypeSupport"] == null)) {
                    return new TargetDataTypeSupportRow[0];
                }
                else {
                    return ((TargetDataTypeSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetDataTypeSupport"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetStdPOUSupportRow[] GetTargetStdPOUSupportRows() {
                if ((this.Table.ChildRelations["FK_Target_TargetStdPOUSupport"] == null)) {
                    return new TargetStdPOUSupportRow[0];
                }
                else {
                    return ((TargetStdPOUSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetStdPOUSupport"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetLanguageSupportRow[] GetTargetLanguageSupportRows() {
                if ((this.Table.ChildRelations["FK_Target_TargetLanguageSupport"] == null)) {
                    return new TargetLanguageSupportRow[0];
                }
                else {
                    return ((TargetLanguageSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetLanguageSupport"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetFeatureSupportRow[] GetTargetFeatureSupportRows() {
                if ((this.Table.ChildRelations["FK_Target_TargetFeatureSupport"] == null)) {
                    return new TargetFeatureSupportRow[0];
                }
                else {
                    return ((TargetFeatureSupportRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetFeatureSupport"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetCustomFieldsRow[] GetTargetCustomFieldsRows() {
                if ((this.Table.ChildRelations["FK_Target_TargetCustomFields"] == null)) {
                    return new TargetCustomFieldsRow[0];
                }
                else {
                    return ((TargetCustomFieldsRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_TargetCustomFields"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InterruptRow[] GetInterruptRows() {
                if ((this.Table.ChildRelations["FK_Target_Interrupt"] == null)) {
                    return new InterruptRow[0];
                }
                else {
                    return ((InterruptRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_Interrupt"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public User_defined_system_variablesRow[] GetUser_defined_system_variablesRows() {
                if ((this.Table.ChildRelations["FK_Target_User defined system variables"] == null)) {
                    return new User_defined_system_variablesRow[0];
                }
                else {
                    return ((User_defined_system_variablesRow[])(base.GetChildRows(this.Table.ChildRelations["FK_Target_User defined system variables"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetPOUListRow[] GetTargetPOUListRows() {
                if ((this.Table.ChildRelations["Target_TargetPOUList_RefTarget"] == null)) {
                    return new TargetPOUListRow[0];
                }
                else {
                    return ((TargetPOUListRow[])(base.GetChildRows(this.Table.ChildRelations["Target_TargetPOUList_RefTarget"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConfigurationsRow[] GetConfigurationsRows() {
                if ((this.Table.ChildRelations["Target_Configurations_RefTarget"] == null)) {
                    return new ConfigurationsRow[0];
                }
                else {
                    return ((ConfigurationsRow[])(base.GetChildRows(this.Table.ChildRelations["Target_Configurations_RefTarget"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkListRow[] GetNetworkListRows() {
                if ((this.Table.ChildRelations["Target_NetworkList_RefTarget"] == null)) {
                    return new NetworkListRow[0];
                }
                else {
                    return ((NetworkListRow[])(base.GetChildRows(this.Table.ChildRelations["Target_NetworkList_RefTarget"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_deviceRow[] _GetI_O_deviceRows() {
                if ((this.Table.ChildRelations["Target_I/ODevice_RefTarget"] == null)) {
                    return new _I_O_deviceRow[0];
                }
                else {
                    return ((_I_O_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["Target_I/ODevice_RefTarget"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResParaRow[] GetResParaRows() {
                if ((this.Table.ChildRelations["Target_ResPara_RefTarget"] == null)) {
                    return new ResParaRow[0];
                }
                else {
                    return ((ResParaRow[])(base.GetChildRows(this.Table.ChildRelations["Target_ResPara_RefTarget"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Code_for_targetRow[] GetCode_for_targetRows() {
                if ((this.Table.ChildRelations["Target_CodeForTarget_RefTarget"] == null)) {
                    return new Code_for_targetRow[0];
                }
                else {
                    return ((Code_for_targetRow[])(base.GetChildRows(this.Table.ChildRelations["Target_CodeForTarget_RefTarget"])));
                }
            }
            
            private Isa5RowPersistId InitializePersistdId() {
                return _persistId = new ZalveLia.ObviFen.DeviceManagement.Isa5TargetPersistId(this.RefTarget);
            }
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5Target InitializeWrapper() {
                if (!this.Table.Columns.Contains(MaxPouSizeColumnName)) {
                    var column = new global::System.Data.DataColumn(MaxPouSizeColumnName, typeof(int));
                    column.AllowDBNull = false;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add(column);
                }
                _wrapper = new global::ZalveLia.ObviFen.DeviceManagement.Isa5Target();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal ZalveLia.ObviFen.DeviceManagement.Isa5Target GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }
            
            internal global::System.Collections.Generic.IEnumerable<POUsRow> GetPous() {
                var projectStructure = (ProjectStructure) Table.DataSet;

                var targetPous = projectStructure.TargetPOUList.Where(row => row.RowState != global::System.Data.DataRowState.Deleted );


                var pous = (from pouRow in projectStructure.POUs.Where(pouRow => pouRow.RowState != global::System.Data.DataRowState.Deleted)
                        join targetPouRow in targetPous on pouRow.RefPOUs equals targetPouRow.RefPOU
                        select new {pouRow, targetPouRow})

                    .Where(pair => pair.targetPouRow.TargetRow == this)
                    .Select(pair => pair.pouRow);


                var functions = projectStructure.Functions.Where(functionRow => functionRow.RowState != global::System.Data.DataRowState.Deleted );
                var functionBlocks = projectStructure.Function_blocks.Where(functionBlockRow => functionBlockRow.RowState != global::System.Data.DataRowState.Deleted );

                var functionPous =
                    pous.Join(functions, pouRow => pouRow.RefPOUs,
                        functionRow => functionRow.RefPOUs,
                        (pouRow, functionRow) => pouRow);

                var functionBlockPous =
                    pous.Join(functionBlocks, pouRow => pouRow.RefPOUs,
                        functionBlockRow => functionBlockRow.RefPOUs,
                        (pouRow, functionBlockRow) => pouRow);
                return functionPous.Concat(functionBlockPous);
            }

            /// <summary>
            /// Indica la dimensió més gran d'un programa en aquest target
            /// </summary>
            /// <value>Dimensió més gran d'un programa</value>
            public int MaxPouSize {
                get {
                    return (int) base[MaxPouSizeColumnName];
                }
                set {
                    base[MaxPouSizeColumnName] = value;
                }
            }

            public ZalveLia.Acf.AcfPersistId PersistId {
                get {
                    return _persistId ?? InitializePersistdId();
                }
            }

            public void UpdatePersistId() {
                if ( Object.ReferenceEquals(_persistId, null)) return;
                _persistId.RefId = RefTarget;
            }

            public void Dispose() {
                if ( !Object.ReferenceEquals( _persistId, null )) {
                    _persistId.Dispose();
                }
                Isa5Element.DisposePart(_wrapper);
            }
            
            public void SetInitialValues() {
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Definition_typeRow : global::System.Data.DataRow, IIsa5PersistIdProvider , IIsa5LibraryReferentRow, global::System.IDisposable {
            
            private Definition_typeDataTable tableDefinition_type;
            private global::ZalveLia.ObviFen.Control.Isa5DefinitionType _wrapper;
            private Isa5RowPersistId _persistId;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid s_GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableDefinition_type.s_GUIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.s_GUIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    return ((int)(this[this.tableDefinition_type.RefDefTypeColumn]));
                }
                set {
                    this[this.tableDefinition_type.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableDefinition_type.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDataType {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.RefDataTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDataType\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.RefDataTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType1 {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.RefDefType1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType1\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.RefDefType1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableDefinition_type.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Definition_typeRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableDefinition_type = ((Definition_typeDataTable)(this.Table));
            }
        }
    }
}
