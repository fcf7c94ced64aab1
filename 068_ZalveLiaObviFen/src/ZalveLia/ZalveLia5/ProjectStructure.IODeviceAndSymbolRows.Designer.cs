using System;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;
using ZalveLia.ObviFen.Control.Iec61131;
using ZalveLia.ObviFen.DeviceManagement;

namespace ZalveLia.ObviFen {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class Instance_of_deviceRow : global::System.Data.DataRow, ZalveLia.ObviFen.IIsa5PersistIdProvider, IDisposable {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAliasNull() {
                this[this.tableInstance_of_device.AliasColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this.tableInstance_of_device.CommentColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this.tableInstance_of_device.CommentColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableInstance_of_device.OrderColumn);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableInstance_of_device.OrderColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_Exported_VarNetParaRow[] GetInstance_of_Exported_VarNetParaRows() {
                if ((this.Table.ChildRelations["InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance"] == null)) {
                    return new Instance_of_Exported_VarNetParaRow[0];
                }
                else {
                    return ((Instance_of_Exported_VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance"])));
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_Oem_parametersRow[] GetInstance_of_Oem_parametersRows() {
                if ((this.Table.ChildRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"] == null)) {
                    return new Instance_of_Oem_parametersRow[0];
                }
                else {
                    return ((Instance_of_Oem_parametersRow[])(base.GetChildRows(this.Table.ChildRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_Net_parametersRow : global::System.Data.DataRow {
            private Isa5NetworkNetParameter _wrapper;

            private Isa5NetworkNetParameter InitializeWrapper() {
                _wrapper = new Isa5NetworkNetParameter();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal Isa5NetworkNetParameter GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            private Instance_of_Net_parametersDataTable tableInstance_of_Net_parameters;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_Net_parametersRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_Net_parameters = ((Instance_of_Net_parametersDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDPMNetwork {
                get {
                    return ((int)(this[this.tableInstance_of_Net_parameters.RefDPMNetworkColumn]));
                }
                set {
                    this[this.tableInstance_of_Net_parameters.RefDPMNetworkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNetParameters {
                get {
                    return ((int)(this[this.tableInstance_of_Net_parameters.RefNetParametersColumn]));
                }
                set {
                    this[this.tableInstance_of_Net_parameters.RefNetParametersColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_Net_parameters.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Net parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Net_parameters.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DPM_NetworkRow DPM_NetworkRow {
                get {
                    return ((DPM_NetworkRow)(this.GetParentRow(this.Table.ParentRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["DPMNetwork_InstanceOfNetParameters_RefDPMNetwork"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Net_ParametersRow Net_ParametersRow {
                get {
                    return ((Net_ParametersRow)(this.GetParentRow(this.Table.ParentRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["NetParameters_InstanceOfNetParameters_RefNetParameters"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_Net_parameters.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_Net_parameters.ValueColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_ResNetParaRow : global::System.Data.DataRow {
            private Isa5ResourceNetworkParameterValue _wrapper;

            private Isa5ResourceNetworkParameterValue InitializeWrapper() {
                if ((this.Table.Columns.Contains(InstanceOfResNetParaRefExportedBindingGroupColumnName) == false)) {
                    global::System.Data.DataColumn column = new global::System.Data.DataColumn(InstanceOfResNetParaRefExportedBindingGroupColumnName, typeof(int));
                    column.AllowDBNull = false;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add(column);
                }

                if ((this.Table.Columns.Contains(InstanceOfResNetParaRefImportedBindingGroupColumnName) == false)) {
                    global::System.Data.DataColumn column = new global::System.Data.DataColumn(InstanceOfResNetParaRefImportedBindingGroupColumnName, typeof(int));
                    column.AllowDBNull = false;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add(column);
                }
                
                _wrapper = new Isa5ResourceNetworkParameterValue();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal Isa5ResourceNetworkParameterValue GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            private Instance_of_ResNetParaDataTable tableInstance_of_ResNetPara;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_ResNetParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_ResNetPara = ((Instance_of_ResNetParaDataTable)(this.Table));
            }
            
            

            
            public int RefExportedBindingGroup {
                get {
                    return (int)(this[InstanceOfResNetParaRefExportedBindingGroupColumnName]);
                }
                set {
                    this[InstanceOfResNetParaRefExportedBindingGroupColumnName] = value;
                }
            }

            public int RefImportedBindingGroup {
                get {
                    return (int)(this[InstanceOfResNetParaRefImportedBindingGroupColumnName]);
                }
                set {
                    this[InstanceOfResNetParaRefImportedBindingGroupColumnName] = value;
                }
            }

            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    return ((int)(this[this.tableInstance_of_ResNetPara.RefResourceColumn]));
                }
                set {
                    this[this.tableInstance_of_ResNetPara.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResNetPara {
                get {
                    return ((int)(this[this.tableInstance_of_ResNetPara.RefResNetParaColumn]));
                }
                set {
                    this[this.tableInstance_of_ResNetPara.RefResNetParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_ResNetPara.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ResNetPara.ValueColumn] = value;
                }
            }
          

          
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_ResNetPara.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_ResNetPara.ValueColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class _I_O_deviceRow : global::System.Data.DataRow, ZalveLia.ObviFen.IIsa5PersistIdProvider, IDisposable {
            private Isa5IODevice _wrapper;
            private Isa5RowPersistId _persistId;

            public AcfPersistId PersistId {
                get {
                    return _persistId ?? InitializePersistdId();
                }
            }

            public void UpdatePersistId() {
                if (_persistId == null) { return; }
                _persistId.RefId = RefDevice;
            }

            private Isa5RowPersistId InitializePersistdId() {
                return _persistId = new Isa5IODevicePersistId(RefDevice);
            }

            internal void SetInitialValues() {
            }

            private Isa5IODevice InitializeWrapper() {
                if ((this.Table.Columns.Contains(IODeviceIsHiddenColumnName) == false)) {
                    global::System.Data.DataColumn column = new global::System.Data.DataColumn(IODeviceIsHiddenColumnName, typeof(bool));
                    column.AllowDBNull = false;
                    column.DefaultValue = false;
                    this.Table.Columns.Add(column);
                }

                if ((this.Table.Columns.Contains(IODeviceIsComplexOptionColumnName) == false)) {
                    global::System.Data.DataColumn column = new global::System.Data.DataColumn(IODeviceIsComplexOptionColumnName, typeof(int));
                    column.AllowDBNull = true;
                    this.Table.Columns.Add(column);
                }

                _wrapper = new Isa5IODevice(this);
                return _wrapper;
            }

            public bool IsHidden {
                get {
                    return (bool)this[IODeviceIsHiddenColumnName];
                }
            }

            public int ComplexOption {
                get {
                    if (this[IODeviceIsComplexOptionColumnName] == System.DBNull.Value) {
                        return 0;
                    }

                    return (int)(this[IODeviceIsComplexOptionColumnName]);
                }
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal Isa5IODevice GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            #region IDisposable

            public void Dispose() {
                if (_persistId != null) {
                    _persistId.Dispose();
                }

                Isa5Element.DisposePart(_wrapper);
            }

            #endregion

            private _I_O_deviceDataTable _tableI_O_device;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _I_O_deviceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this._tableI_O_device = ((_I_O_deviceDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDevice {
                get {
                    return ((int)(this[this._tableI_O_device.RefDeviceColumn]));
                }
                set {
                    this[this._tableI_O_device.RefDeviceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this._tableI_O_device.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDirection {
                get {
                    try {
                        return ((int)(this[this._tableI_O_device.RefDirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDirection\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.RefDirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NbMinChannel {
                get {
                    try {
                        return ((int)(this[this._tableI_O_device.NbMinChannelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NbMinChannel\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.NbMinChannelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NbMaxChannel {
                get {
                    try {
                        return ((int)(this[this._tableI_O_device.NbMaxChannelColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NbMaxChannel\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.NbMaxChannelColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSimple {
                get {
                    try {
                        return ((bool)(this[this._tableI_O_device.IsSimpleColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsSimple\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.IsSimpleColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this._tableI_O_device.RefTargetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.RefTargetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DriverName {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.DriverNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DriverName\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.DriverNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string PackageName {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.PackageNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'PackageName\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.PackageNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Help {
                get {
                    try {
                        return ((string)(this[this._tableI_O_device.HelpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'I/O device\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_device.HelpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_I/ODevice_RefTarget"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Target_I/ODevice_RefTarget"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this._tableI_O_device.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this._tableI_O_device.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this._tableI_O_device.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this._tableI_O_device.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDirectionNull() {
                return this.IsNull(this._tableI_O_device.RefDirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDirectionNull() {
                this[this._tableI_O_device.RefDirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNbMinChannelNull() {
                return this.IsNull(this._tableI_O_device.NbMinChannelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNbMinChannelNull() {
                this[this._tableI_O_device.NbMinChannelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNbMaxChannelNull() {
                return this.IsNull(this._tableI_O_device.NbMaxChannelColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNbMaxChannelNull() {
                this[this._tableI_O_device.NbMaxChannelColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsSimpleNull() {
                return this.IsNull(this._tableI_O_device.IsSimpleColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsSimpleNull() {
                this[this._tableI_O_device.IsSimpleColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this._tableI_O_device.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this._tableI_O_device.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this._tableI_O_device.CommentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this._tableI_O_device.CommentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTargetNull() {
                return this.IsNull(this._tableI_O_device.RefTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTargetNull() {
                this[this._tableI_O_device.RefTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDriverNameNull() {
                return this.IsNull(this._tableI_O_device.DriverNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDriverNameNull() {
                this[this._tableI_O_device.DriverNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPackageNameNull() {
                return this.IsNull(this._tableI_O_device.PackageNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPackageNameNull() {
                this[this._tableI_O_device.PackageNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHelpNull() {
                return this.IsNull(this._tableI_O_device.HelpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHelpNull() {
                this[this._tableI_O_device.HelpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_deviceRow[] GetInstance_of_deviceRows() {
                if ((this.Table.ChildRelations["I/ODevice_InstanceOfDevice_RefDevice"] == null)) {
                    return new Instance_of_deviceRow[0];
                }
                else {
                    return ((Instance_of_deviceRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_InstanceOfDevice_RefDevice"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() {
                if ((this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"] == null)) {
                    return new _I_O_SymbolsRow[0];
                }
                else {
                    return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_I/OSymbols_RefDevice"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public OEM_parameterRow[] GetOEM_parameterRows() {
                if ((this.Table.ChildRelations["I/ODevice_OEMParameter_RefDevice"] == null)) {
                    return new OEM_parameterRow[0];
                }
                else {
                    return ((OEM_parameterRow[])(base.GetChildRows(this.Table.ChildRelations["I/ODevice_OEMParameter_RefDevice"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class _I_O_SymbolsRow : global::System.Data.DataRow {
            private Isa5DirectVariable _wrapper;

            internal void SetInitialValues() {
                Gaina = 1;
                Gainb = 1;
                Gainaf = 1;
                Gainbf = 1;
                Offset = 0;
                RefConvFunction = 0;
                Order = 0;
                PhysicalOrder = 0;
            }

            private Isa5DirectVariable InitializeWrapper() {
                if ((this.Table.Columns.Contains("IsComplexMember") == false)) {
                    global::System.Data.DataColumn isComplexMemberColumn = new System.Data.DataColumn("IsComplexMember", typeof(bool));
                    isComplexMemberColumn.AllowDBNull = false;
                    isComplexMemberColumn.DefaultValue = false;
                    this.Table.Columns.Add(isComplexMemberColumn);
                }

                if ((this.Table.Columns.Contains(IOSymbolsComplexWiringColumnName) == false)) {
                    global::System.Data.DataColumn complexWiringColumn = new System.Data.DataColumn(IOSymbolsComplexWiringColumnName, typeof(string));
                    complexWiringColumn.AllowDBNull = true;
                    complexWiringColumn.DefaultValue = "";
                    this.Table.Columns.Add(complexWiringColumn);
                }

                _wrapper = new Isa5DirectVariable(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal Isa5DirectVariable GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            internal Instance_of_deviceRow GetOwner() {
                var dataset = (ProjectStructure)Table.DataSet;
                return dataset.Instance_of_device.FindByRefInstance(RefInstance);
            }

            #region ComplexVariables

            public bool IsComplexMember {
                get {
                    return (bool)this["IsComplexMember"];
                }
                set {
                    this["IsComplexMember"] = value;
                }
            }

            public string ComplexWiring {
                get {
                    if (IsNull(IOSymbolsComplexWiringColumnName)) { return ""; }

                    return (string)this[IOSymbolsComplexWiringColumnName];
                }

                set {
                    if (value.Trim() == "") {
                        this[IOSymbolsComplexWiringColumnName] = System.DBNull.Value;
                    }
                    else {
                        this[IOSymbolsComplexWiringColumnName] = value;
                    }
                }
            }

            public bool IsComplexWiringNull() {
                return IsNull(IOSymbolsComplexWiringColumnName);
            }
            #endregion

            private _I_O_SymbolsDataTable _tableI_O_Symbols;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _I_O_SymbolsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this._tableI_O_Symbols = ((_I_O_SymbolsDataTable)(this.Table));
            }

          
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSymbols {
                get {
                    return ((int)(this[this._tableI_O_Symbols.RefSymbolsColumn]));
                }
                set {
                    this[this._tableI_O_Symbols.RefSymbolsColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Gaina {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.GainaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Gaina\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.GainaColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Gainb {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.GainbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Gainb\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.GainbColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Offset {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.OffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Offset\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.OffsetColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefConvFunction {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.RefConvFunctionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefConvFunction\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.RefConvFunctionColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInstance {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.RefInstanceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefInstance\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.RefInstanceColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.OrderColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDevice {
                get {
                    try {
                        return ((int)(this[this._tableI_O_Symbols.RefDeviceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'I/O Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this._tableI_O_Symbols.RefDeviceColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
