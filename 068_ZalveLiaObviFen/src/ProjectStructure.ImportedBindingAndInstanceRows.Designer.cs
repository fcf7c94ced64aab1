namespace ZalveLia.ObviFen {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class ExportedBindingVarsRow : global::System.Data.DataRow {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefExportedBindingGroupNull() {
                return this.IsNull(this.tableExportedBindingVars.RefExportedBindingGroupColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefExportedBindingGroupNull() {
                this[this.tableExportedBindingVars.RefExportedBindingGroupColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefSymbolNull() {
                return this.IsNull(this.tableExportedBindingVars.RefSymbolColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefSymbolNull() {
                this[this.tableExportedBindingVars.RefSymbolColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_Exported_VarNetParaRow[] GetInstance_of_Exported_VarNetParaRows() {
                if ((this.Table.ChildRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"] == null)) {
                    return new Instance_of_Exported_VarNetParaRow[0];
                }
                else {
                    return ((Instance_of_Exported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ImportedBindingGroupsRow : global::System.Data.DataRow {
            private ZalveLia.ObviFen.Control.Isa5ImportedBindingGroup _wrapper;
            private ImportedBindingGroupsDataTable tableImportedBindingGroups;

            internal ZalveLia.ObviFen.Control.Isa5ImportedBindingGroup GetWrapper () {
                if ((this._wrapper != null))
                    return this._wrapper;
                return this.InitializeWrapper();
            } // GetWrapper

            private ZalveLia.ObviFen.Control.Isa5ImportedBindingGroup InitializeWrapper () {
                if ((this.Table.Columns.Contains (ImportedBindingGroupsRow.RefsDPMNetworkColumnName) == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn (ImportedBindingGroupsRow.RefsDPMNetworkColumnName, typeof(string));
                    column.AllowDBNull = true;
                    column.DefaultValue = "";
                    this.Table.Columns.Add (column);
                } // if
                if ((this.Table.Columns.Contains (ImportedBindingGroupsRow.RefNetColumnName) == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn (ImportedBindingGroupsRow.RefNetColumnName, typeof(int));
                    column.AllowDBNull = true;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add (column);
                } // if
                this._wrapper = new ZalveLia.ObviFen.Control.Isa5ImportedBindingGroup ();
                this._wrapper.SetRow (this);
                return this._wrapper;
            } // InitializeWrapper


            public void SetInitialValues () {
            } // SetInitialValues


            public string RefsDPMNetwork 
            {
                get 
                {
                    if ((this.IsNull (ImportedBindingGroupsRow.RefsDPMNetworkColumnName)))
                        return "";
                    return ((string)(
                            this [ImportedBindingGroupsRow.RefsDPMNetworkColumnName]));
                } // get
                set 
                {
                    if (value.Trim() == "") {
                        this [ImportedBindingGroupsRow.RefsDPMNetworkColumnName] = System.DBNull.Value;
                        return;
                    } // if
                    this [ImportedBindingGroupsRow.RefsDPMNetworkColumnName] = value;
                } // set
            } // RefsDPMNetwork

            public bool IsRefsDPMNetworkNull () {
                return this.IsNull (ImportedBindingGroupsRow.RefsDPMNetworkColumnName);
            } // IsRefsDPMNetworkNull

            public int RefNet
            {
                get 
                { 
                    if (this.IsNull(ImportedBindingGroupsRow.RefNetColumnName))
                        return 0;
                    return ((int)(this[ImportedBindingGroupsRow.RefNetColumnName]));
                }
                set
                {
                    this[ImportedBindingGroupsRow.RefNetColumnName] = value;
                } // set
            } // RefNet
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ImportedBindingGroupsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableImportedBindingGroups = ((ImportedBindingGroupsDataTable)(this.Table));
            } // ctor
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int GroupId {
                get {
                    try {
                        return ((int)(this[this.tableImportedBindingGroups.GroupIdColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GroupId\' in table \'ImportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingGroups.GroupIdColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ProjectRelPath {
                get {
                    try {
                        return ((string)(this[this.tableImportedBindingGroups.ProjectRelPathColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ProjectRelPath\' in table \'ImportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingGroups.ProjectRelPathColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableImportedBindingGroups.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'ImportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingGroups.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ResourceNumber {
                get {
                    try {
                        return ((int)(this[this.tableImportedBindingGroups.ResourceNumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ResourceNumber\' in table \'ImportedBindingGroups\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingGroups.ResourceNumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefImportedBindingGroup {
                get {
                    return ((int)(this[this.tableImportedBindingGroups.RefImportedBindingGroupColumn]));
                }
                set {
                    this[this.tableImportedBindingGroups.RefImportedBindingGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ImportedBindingGroups_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_ImportedBindingGroups_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGroupIdNull() {
                return this.IsNull(this.tableImportedBindingGroups.GroupIdColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetGroupIdNull() {
                this[this.tableImportedBindingGroups.GroupIdColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsProjectRelPathNull() {
                return this.IsNull(this.tableImportedBindingGroups.ProjectRelPathColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetProjectRelPathNull() {
                this[this.tableImportedBindingGroups.ProjectRelPathColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableImportedBindingGroups.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableImportedBindingGroups.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsResourceNumberNull() {
                return this.IsNull(this.tableImportedBindingGroups.ResourceNumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetResourceNumberNull() {
                this[this.tableImportedBindingGroups.ResourceNumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ImportedBindingVarsRow[] GetImportedBindingVarsRows() {
                if ((this.Table.ChildRelations["ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup"] == null)) {
                    return new ImportedBindingVarsRow[0];
                }
                else {
                    return ((ImportedBindingVarsRow[])(base.GetChildRows(this.Table.ChildRelations["ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ImportedBindingVarsRow : global::System.Data.DataRow {
            private ZalveLia.ObviFen.Control.Isa5ImportedBindingVariable _wrapper;
            private ImportedBindingVarsDataTable tableImportedBindingVars;

            internal ZalveLia.ObviFen.Control.Isa5ImportedBindingVariable GetWrapper () {
                if ((this._wrapper != null))
                    return this._wrapper;
                return this.InitializeWrapper();
            } // GetWrapper

            private ZalveLia.ObviFen.Control.Isa5ImportedBindingVariable InitializeWrapper () {
                if ((this.Table.Columns.Contains (ImportedBindingVarsRow.Is1499ColumnName) == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn (ImportedBindingVarsRow.Is1499ColumnName, typeof(bool));
                    column.AllowDBNull = false;
                    column.DefaultValue = false;
                    this.Table.Columns.Add (column);
                } // if
                if ((this.Table.Columns.Contains ("IsComplexMember") == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn ("IsComplexMember", typeof(bool));
                    column.DefaultValue = false;
                    this.Table.Columns.Add (column);
                } // if
                if ((this.Table.Columns.Contains ("ComplexMemberName") == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn ("ComplexMemberName", typeof(string));
			        column.AllowDBNull = true;
			        column.DefaultValue = "";
                    this.Table.Columns.Add(column);
                } // if
                this._wrapper = new ZalveLia.ObviFen.Control.Isa5ImportedBindingVariable ();
                this._wrapper.SetRow (this);
                return this._wrapper;
            } // InitializeWrapper

            public bool Is1499
            {
                get
                {
                    return (bool)(this[ImportedBindingVarsRow.Is1499ColumnName]);
                } // get
                set
                {
                    this[ImportedBindingVarsRow.Is1499ColumnName] = value;
                } // set
            } // Is1499

            public bool IsComplexMember 
            {
                get 
                {
                    try 
                    {
                        return (bool)(this ["IsComplexMember"]);
                    } // try
                    catch (global::System.InvalidCastException e) 
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsComplexMember\' in table \'ImportedBindingVars\' is DBNull.", e);
                    } // catch
                } // get
                set 
                {
                    this ["IsComplexMember"] = value;
                } // set
            } // IsComplexMember
            
            public string ComplexMemberName {
                get {
                    if (this.IsNull("ComplexMemberName"))
                        return "";
                    return ((string)(
                            this["ComplexMemberName"]));
                } // get
                set {
                    if (value.Trim() == "") {
                        this["ComplexMemberName"] = System.DBNull.Value;
                        return;
                    } // if
                    this["ComplexMemberName"] = value;
                } // set
            }            
            public bool ComplexMemberNameNull() {
                return this.IsNull("ComplexMemberName");
            } // ComplexMemberNameNull
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ImportedBindingVarsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableImportedBindingVars = ((ImportedBindingVarsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DefaultValue {
                get {
                    try {
                        return ((string)(this[this.tableImportedBindingVars.DefaultValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DefaultValue\' in table \'ImportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingVars.DefaultValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LastValue {
                get {
                    try {
                        return ((bool)(this[this.tableImportedBindingVars.LastValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LastValue\' in table \'ImportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingVars.LastValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefImportedBindingGroup {
                get {
                    try {
                        return ((int)(this[this.tableImportedBindingVars.RefImportedBindingGroupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingGroup\' in table \'ImportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingVars.RefImportedBindingGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSymbolVarTo {
                get {
                    try {
                        return ((int)(this[this.tableImportedBindingVars.RefSymbolVarToColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefSymbolVarTo\' in table \'ImportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingVars.RefSymbolVarToColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SymbolFrom {
                get {
                    try {
                        return ((string)(this[this.tableImportedBindingVars.SymbolFromColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SymbolFrom\' in table \'ImportedBindingVars\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableImportedBindingVars.SymbolFromColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefImportedBindingVar {
                get {
                    return ((int)(this[this.tableImportedBindingVars.RefImportedBindingVarColumn]));
                }
                set {
                    this[this.tableImportedBindingVars.RefImportedBindingVarColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ImportedBindingGroupsRow ImportedBindingGroupsRow {
                get {
                    return ((ImportedBindingGroupsRow)(this.GetParentRow(this.Table.ParentRelations["ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ImportedBindingGroups_ImportedBindingVars_RefImportedBindingGroup"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultValueNull() {
                return this.IsNull(this.tableImportedBindingVars.DefaultValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultValueNull() {
                this[this.tableImportedBindingVars.DefaultValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLastValueNull() {
                return this.IsNull(this.tableImportedBindingVars.LastValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLastValueNull() {
                this[this.tableImportedBindingVars.LastValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefImportedBindingGroupNull() {
                return this.IsNull(this.tableImportedBindingVars.RefImportedBindingGroupColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefImportedBindingGroupNull() {
                this[this.tableImportedBindingVars.RefImportedBindingGroupColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefSymbolVarToNull() {
                return this.IsNull(this.tableImportedBindingVars.RefSymbolVarToColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefSymbolVarToNull() {
                this[this.tableImportedBindingVars.RefSymbolVarToColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSymbolFromNull() {
                return this.IsNull(this.tableImportedBindingVars.SymbolFromColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSymbolFromNull() {
                this[this.tableImportedBindingVars.SymbolFromColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_ConnectParaRow : global::System.Data.DataRow {
            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionConnectParameter _wrapper;
            private Instance_of_ConnectParaDataTable tableInstance_of_ConnectPara;

            private ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionConnectParameter InitializeWrapper () {
                if ((this.Table.Columns.Contains (Instance_of_ConnectParaRow.OrderColumnName) == false)) {
                    System.Data.DataColumn column = new System.Data.DataColumn (Instance_of_ConnectParaRow.OrderColumnName, typeof(int));
                    column.AllowDBNull = false;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add (column);
                } // if
                this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionConnectParameter ();
                this._wrapper.SetRow (this);
                return this._wrapper;
            } // InitializeWrapper


            internal void ResetWrapper () {
                this._wrapper = null;
            } // ResetWrapper


            internal ZalveLia.ObviFen.DeviceManagement.Isa5ConnectionConnectParameter GetWrapper () {
                if ((this._wrapper != null))
                    return this._wrapper;
                return this.InitializeWrapper();
            } // GetWrapper

            public int Order 
            {
                get 
                {
                    return (int)(this [Instance_of_ConnectParaRow.OrderColumnName]);
                } // get
                set 
                {
                    this [Instance_of_ConnectParaRow.OrderColumnName] = value;
                } // set
            } // Order
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_ConnectParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_ConnectPara = ((Instance_of_ConnectParaDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefConnection {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_ConnectPara.RefConnectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefConnection\' in table \'Instance of ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ConnectPara.RefConnectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefConnectPara {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_ConnectPara.RefConnectParaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefConnectPara\' in table \'Instance of ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ConnectPara.RefConnectParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_ConnectPara.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ConnectPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ConnectPara.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConnectionsRow ConnectionsRow {
                get {
                    return ((ConnectionsRow)(this.GetParentRow(this.Table.ParentRelations["Connections_InstanceOfConnectPara_RefConnection"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Connections_InstanceOfConnectPara_RefConnection"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConnectParaRow ConnectParaRow {
                get {
                    return ((ConnectParaRow)(this.GetParentRow(this.Table.ParentRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ConnectPara_InstanceOfConnectPara_RefConnectPara"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefConnectionNull() {
                return this.IsNull(this.tableInstance_of_ConnectPara.RefConnectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefConnectionNull() {
                this[this.tableInstance_of_ConnectPara.RefConnectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefConnectParaNull() {
                return this.IsNull(this.tableInstance_of_ConnectPara.RefConnectParaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefConnectParaNull() {
                this[this.tableInstance_of_ConnectPara.RefConnectParaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_ConnectPara.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_ConnectPara.ValueColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_deviceRow : global::System.Data.DataRow, IIsa5PersistIdProvider, System.IDisposable {
            private ZalveLia.ObviFen.Control.Isa5ResourceIODevice _wrapper;
            private Isa5RowPersistId _persistId;
            private Instance_of_deviceDataTable tableInstance_of_device;

            public ZalveLia.Acf.AcfPersistId PersistId {
                get {
                    if ((this._persistId != null))
                        return this._persistId;
                    return this.InitializePersistdId();
                } // get
            } // PersistId
            
            public void UpdatePersistId () {
                if ((this._persistId == null))
                    return;
                this._persistId.RefId = this.RefInstance;
            } // UpdatePersistId

            private Isa5RowPersistId InitializePersistdId () {
                return this._persistId = new ZalveLia.ObviFen.Control.Iec61131.Isa5ResourceIODevicePersistId (this.RefInstance);
            } // InitializePersistdId

            internal void SetInitialValues () {
                this.RefDevice = 0;
            } // SetInitialValues

            private ZalveLia.ObviFen.Control.Isa5ResourceIODevice InitializeWrapper () {
                this._wrapper = new ZalveLia.ObviFen.Control.Isa5ResourceIODevice ();
                this._wrapper.SetRow (this);
                return this._wrapper;
            } // InitializeWrapper

            internal void ResetWrapper () {
                this._wrapper = null;
            } // ResetWrapper

            internal ZalveLia.ObviFen.Control.Isa5ResourceIODevice GetWrapper () {
                if ((this._wrapper != null))
                    return this._wrapper;
                return this.InitializeWrapper();
            } // GetWrapper

            public void Dispose () {
                if ((this._persistId != null))
                    this._persistId.Dispose ();
                ZalveLia.ObviFen.Isa5Element.DisposePart (this._wrapper);
            } // Dispose

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_deviceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_device = ((Instance_of_deviceDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInstance {
                get {
                    return ((int)(this[this.tableInstance_of_device.RefInstanceColumn]));
                }
                set {
                    this[this.tableInstance_of_device.RefInstanceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDevice {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_device.RefDeviceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.RefDeviceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_device.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Index {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_device.IndexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Index\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.IndexColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NbOfChannels {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_device.NbOfChannelsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NbOfChannels\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.NbOfChannelsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Virtual {
                get {
                    try {
                        return ((bool)(this[this.tableInstance_of_device.VirtualColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Virtual\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.VirtualColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Alias {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_device.AliasColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Alias\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.AliasColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_device.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_device.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Instance of device\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_device.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_deviceRow _I_O_deviceRow {
                get {
                    return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_InstanceOfDevice_RefDevice"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_InstanceOfDevice_RefDevice"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_InstanceOfDevice_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_InstanceOfDevice_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDeviceNull() {
                return this.IsNull(this.tableInstance_of_device.RefDeviceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDeviceNull() {
                this[this.tableInstance_of_device.RefDeviceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableInstance_of_device.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableInstance_of_device.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIndexNull() {
                return this.IsNull(this.tableInstance_of_device.IndexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIndexNull() {
                this[this.tableInstance_of_device.IndexColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNbOfChannelsNull() {
                return this.IsNull(this.tableInstance_of_device.NbOfChannelsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNbOfChannelsNull() {
                this[this.tableInstance_of_device.NbOfChannelsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVirtualNull() {
                return this.IsNull(this.tableInstance_of_device.VirtualColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVirtualNull() {
                this[this.tableInstance_of_device.VirtualColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAliasNull() {
                return this.IsNull(this.tableInstance_of_device.AliasColumn);
            }
        }
    }
}
#pragma warning restore 1591
