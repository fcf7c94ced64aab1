namespace ZalveLia.ObviFen {
    using System;

    public partial class ProjectStructure : global::System.Data.DataSet {

        public partial class Instance_of_Exported_VarNetParaRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefVarNetPara {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefVarNetPara\' in table \'Instance of Exported VarNetPara\' is DBN" +
                                "ull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_Exported_VarNetPara.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Exported VarNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Exported_VarNetPara.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInstance {
                get {
                    return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn]));
                }
                set {
                    this[this.tableInstance_of_Exported_VarNetPara.RefInstanceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ExportedBindingVarsRow ExportedBindingVarsRow {
                get {
                    return ((ExportedBindingVarsRow)(this.GetParentRow(this.Table.ParentRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["ExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public VarNetParaRow VarNetParaRow {
                get {
                    return ((VarNetParaRow)(this.GetParentRow(this.Table.ParentRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["VarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_deviceRow Instance_of_deviceRow {
                get {
                    return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["InstanceOfDevice_InstanceOfExportedVarNetPara_RefInstance"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefExportedBindingVarNull() {
                return this.IsNull(this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefExportedBindingVarNull() {
                this[this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefVarNetParaNull() {
                return this.IsNull(this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefVarNetParaNull() {
                this[this.tableInstance_of_Exported_VarNetPara.RefVarNetParaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_Exported_VarNetPara.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_Exported_VarNetPara.ValueColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class OEM_parameterRow : global::System.Data.DataRow {
            
            private ZalveLia.ObviFen.Control.Isa5OemParameter _wrapper;
            
            private OEM_parameterDataTable tableOEM_parameter;

            internal void SetInitialValues() {

            }

            private ZalveLia.ObviFen.Control.Isa5OemParameter InitializeWrapper()
            {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5OemParameter();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper()
            {
                _wrapper = null;
            }

            internal ZalveLia.ObviFen.Control.Isa5OemParameter GetWrapper()
            {
                return _wrapper ?? InitializeWrapper();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal OEM_parameterRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableOEM_parameter = ((OEM_parameterDataTable)(this.Table));
            }

			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefOemParameter {
                get {
                    return ((int)(this[this.tableOEM_parameter.RefOemParameterColumn]));
                }
                set {
                    this[this.tableOEM_parameter.RefOemParameterColumn] = value;
                }
            }			
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableOEM_parameter.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDevice {
                get {
                    try {
                        return ((int)(this[this.tableOEM_parameter.RefDeviceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDevice\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.RefDeviceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableOEM_parameter.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefFormat {
                get {
                    try {
                        return ((int)(this[this.tableOEM_parameter.RefFormatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.RefFormatColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default {
                get {
                    try {
                        return ((string)(this[this.tableOEM_parameter.DefaultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.DefaultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefAccess {
                get {
                    try {
                        return ((int)(this[this.tableOEM_parameter.RefAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.RefAccessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableOEM_parameter.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'OEM parameter\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableOEM_parameter.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_deviceRow _I_O_deviceRow {
                get {
                    return ((_I_O_deviceRow)(this.GetParentRow(this.Table.ParentRelations["I/ODevice_OEMParameter_RefDevice"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["I/ODevice_OEMParameter_RefDevice"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableOEM_parameter.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableOEM_parameter.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDeviceNull() {
                return this.IsNull(this.tableOEM_parameter.RefDeviceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDeviceNull() {
                this[this.tableOEM_parameter.RefDeviceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableOEM_parameter.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableOEM_parameter.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFormatNull() {
                return this.IsNull(this.tableOEM_parameter.RefFormatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFormatNull() {
                this[this.tableOEM_parameter.RefFormatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultNull() {
                return this.IsNull(this.tableOEM_parameter.DefaultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultNull() {
                this[this.tableOEM_parameter.DefaultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefAccessNull() {
                return this.IsNull(this.tableOEM_parameter.RefAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefAccessNull() {
                this[this.tableOEM_parameter.RefAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableOEM_parameter.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableOEM_parameter.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_Oem_parametersRow[] GetInstance_of_Oem_parametersRows() {
                if ((this.Table.ChildRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"] == null)) {
                    return new Instance_of_Oem_parametersRow[0];
                }
                else {
                    return ((Instance_of_Oem_parametersRow[])(this.GetChildRows(this.Table.ChildRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProjectRow : global::System.Data.DataRow {
            
            private ProjectDataTable tableProject;
            
            internal ZalveLia.ObviFen.Control.Iec61131.Isa5Library GetWrapper()
            {		
				return ((ProjectStructure)Table.DataSet).GetWrapper();
			}
			
			public string CamId {        
                get {
                    try {
                    	return ((string)(this[CamIdColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CamId\' in table \'Project\' is DBNull.", e);
                    }
                }
            }     
	        
	        public bool IsCamIdNull() {
                return this.IsNull(CamIdColumnName);
            }
			
			public global::System.Guid Guid {
                get {
                    try {
                        return ((global::System.Guid)(this[GUIDColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GUID\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[GUIDColumnName] = value;
                }
            }
	        
	        public bool IsGuidNull() {
                return this.IsNull(GUIDColumnName);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProjectRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableProject = ((ProjectDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefProject {
                get {
                    return ((int)(this[this.tableProject.RefProjectColumn]));
                }
                set {
                    this[this.tableProject.RefProjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableProject.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableProject.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this.tableProject.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int VersionNb {
                get {
                    try {
                        return ((int)(this[this.tableProject.VersionNbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'VersionNb\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.VersionNbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Status {
                get {
                    try {
                        return ((int)(this[this.tableProject.StatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Status\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.StatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string DBVersion {
                get {
                    try {
                        return ((string)(this[this.tableProject.DBVersionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DBVersion\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.DBVersionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableProject.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ReadOnly {
                get {
                    try {
                        return ((bool)(this[this.tableProject.ReadOnlyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ReadOnly\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.ReadOnlyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LegacyBindings {
                get {
                    try {
                        return ((bool)(this[this.tableProject.LegacyBindingsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LegacyBindings\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.LegacyBindingsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VSCStatus {
                get {
                    try {
                        return ((string)(this[this.tableProject.VSCStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.VSCStatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int OnlineBehavior {
                get {
                    try {
                        return ((int)(this[this.tableProject.OnlineBehaviorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Project\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableProject.OnlineBehaviorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableProject.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableProject.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableProject.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableProject.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this.tableProject.CommentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this.tableProject.CommentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVersionNbNull() {
                return this.IsNull(this.tableProject.VersionNbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVersionNbNull() {
                this[this.tableProject.VersionNbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStatusNull() {
                return this.IsNull(this.tableProject.StatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStatusNull() {
                this[this.tableProject.StatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDBVersionNull() {
                return this.IsNull(this.tableProject.DBVersionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDBVersionNull() {
                this[this.tableProject.DBVersionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordNull() {
                return this.IsNull(this.tableProject.PasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordNull() {
                this[this.tableProject.PasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsReadOnlyNull() {
                return this.IsNull(this.tableProject.ReadOnlyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetReadOnlyNull() {
                this[this.tableProject.ReadOnlyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLegacyBindingsNull() {
                return this.IsNull(this.tableProject.LegacyBindingsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLegacyBindingsNull() {
                this[this.tableProject.LegacyBindingsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVSCStatusNull() {
                return this.IsNull(this.tableProject.VSCStatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVSCStatusNull() {
                this[this.tableProject.VSCStatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOnlineBehaviorNull() {
                return this.IsNull(this.tableProject.OnlineBehaviorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOnlineBehaviorNull() {
                this[this.tableProject.OnlineBehaviorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConfigurationsRow[] GetConfigurationsRows() {
                if ((this.Table.ChildRelations["Project_Configurations_RefProject"] == null)) {
                    return new ConfigurationsRow[0];
                }
                else {
                    return ((ConfigurationsRow[])(this.GetChildRows(this.Table.ChildRelations["Project_Configurations_RefProject"])));
                }
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Binding_error_symbolsRow : global::System.Data.DataRow {
      
            private ZalveLia.ObviFen.Control.Isa5BindingVariableError _wrapper;
            
            private Binding_error_symbolsDataTable tableBinding_error_symbols;

            internal ZalveLia.ObviFen.Control.Isa5BindingVariableError GetWrapper()
            {
                return _wrapper ?? InitializeWrapper();
            }

            private ZalveLia.ObviFen.Control.Isa5BindingVariableError InitializeWrapper()
            {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5BindingVariableError();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Binding_error_symbolsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableBinding_error_symbols = ((Binding_error_symbolsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSymbols {
                get {
                    return ((int)(this[this.tableBinding_error_symbols.RefSymbolsColumn]));
                }
                set {
                    this[this.tableBinding_error_symbols.RefSymbolsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableBinding_error_symbols.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Binding error symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBinding_error_symbols.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableBinding_error_symbols.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Binding error symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBinding_error_symbols.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefProdResource {
                get {
                    try {
                        return ((int)(this[this.tableBinding_error_symbols.RefProdResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefProdResource\' in table \'Binding error symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableBinding_error_symbols.RefProdResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefImportedBindingGroup {
                get {
                    try {
                        return ((int)(this[this.tableBinding_error_symbols.RefImportedBindingGroupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefImportedBindingGroup\' in table \'Binding error symbols\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableBinding_error_symbols.RefImportedBindingGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_BindingErrorSymbols_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_BindingErrorSymbols_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_BindingErrorSymbols_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_BindingErrorSymbols_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableBinding_error_symbols.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableBinding_error_symbols.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableBinding_error_symbols.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableBinding_error_symbols.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefProdResourceNull() {
                return this.IsNull(this.tableBinding_error_symbols.RefProdResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefProdResourceNull() {
                this[this.tableBinding_error_symbols.RefProdResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefImportedBindingGroupNull() {
                return this.IsNull(this.tableBinding_error_symbols.RefImportedBindingGroupColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefImportedBindingGroupNull() {
                this[this.tableBinding_error_symbols.RefImportedBindingGroupColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.Serializable()]
        public partial class Binding_error_symbolsDataTable : global::System.Data.TypedTableBase<Binding_error_symbolsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            private global::System.Data.DataColumn columnRefSymbols;
            
            private global::System.Data.DataColumn columnRefResource;
            
            private global::System.Data.DataColumn columnRefNet;
            
            private global::System.Data.DataColumn columnRefProdResource;
            
            private global::System.Data.DataColumn columnRefImportedBindingGroup;

            private Binding_error_symbolsRowChangeEventHandler Binding_error_symbolsRowChanging;
            
            private Binding_error_symbolsRowChangeEventHandler Binding_error_symbolsRowChanged;
            
            private Binding_error_symbolsRowChangeEventHandler Binding_error_symbolsRowDeleting;
            
            private Binding_error_symbolsRowChangeEventHandler Binding_error_symbolsRowDeleted;				
		
			[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
			public global::System.Data.DataColumn RefSymbolsColumn {
				get {
					return this.columnRefSymbols;
				}
			}

			public Binding_error_symbolsRow FindByRefResourceRefGroup(int RefResource, int RefGroup) {
				foreach (Binding_error_symbolsRow row in this.Rows)
				{
					if (row.RowState != System.Data.DataRowState.Deleted && !row.IsRefResourceNull() && row.RefResource == RefResource
						&& (row.IsRefImportedBindingGroupNull() || row.RefImportedBindingGroup == RefGroup))
					{
						return row;
					}
				}
				return null;
			}

			public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
			{
				get
				{
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, RefSymbolsColumn);
				}
			}
        }
    }
}

#pragma warning restore 1591
