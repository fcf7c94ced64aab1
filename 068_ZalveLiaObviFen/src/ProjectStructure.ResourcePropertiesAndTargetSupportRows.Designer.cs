namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        public partial class Resource_propertiesRow : global::System.Data.DataRow {
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool CompileIncrementally {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.CompileIncrementallyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CompileIncrementally\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.CompileIncrementallyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool LinkIncrementally {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.LinkIncrementallyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LinkIncrementally\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.LinkIncrementallyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefDefaultNetwork {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.RefDefaultNetworkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefaultNetwork\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.RefDefaultNetworkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool CheckArray {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.CheckArrayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CheckArray\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.CheckArrayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool ArrStr {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.ArrStrColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ArrStr\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.ArrStrColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int OnLineMemory {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.OnLineMemoryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnLineMemory\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.OnLineMemoryColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int OnLineMemoryVariable {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.OnLineMemoryVariableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnLineMemoryVariable\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.OnLineMemoryVariableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string MemRetain {
                get {
                    try {
                        return ((string)(this[this.tableResource_properties.MemRetainColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MemRetain\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.MemRetainColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool FunctionInternalStateEnable {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.FunctionInternalStateEnableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FunctionInternalStateEnable\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.FunctionInternalStateEnableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int FBDBehaviorMode {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.FBDBehaviorModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FBDBehaviorMode\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.FBDBehaviorModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int OnlineBehavior {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.OnlineBehaviorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.OnlineBehaviorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int CyUsTiming {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.CyUsTimingColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CyUsTiming\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.CyUsTimingColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDisableAccessFBLocalVar {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.IsDisableAccessFBLocalVarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsDisableAccessFBLocalVar\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.IsDisableAccessFBLocalVarColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ResourceProperties_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_ResourceProperties_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableResource_properties.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetRefResourceNull() {
                this[this.tableResource_properties.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTestNull() {
                return this.IsNull(this.tableResource_properties.TestColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetTestNull() {
                this[this.tableResource_properties.TestColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTrigCyclesNull() {
                return this.IsNull(this.tableResource_properties.TrigCyclesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetTrigCyclesNull() {
                this[this.tableResource_properties.TrigCyclesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCyTimingNull() {
                return this.IsNull(this.tableResource_properties.CyTimingColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetCyTimingNull() {
                this[this.tableResource_properties.CyTimingColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDeErrorsNull() {
                return this.IsNull(this.tableResource_properties.DeErrorsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetDeErrorsNull() {
                this[this.tableResource_properties.DeErrorsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsNbStErrorsNull() {
                return this.IsNull(this.tableResource_properties.NbStErrorsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetNbStErrorsNull() {
                this[this.tableResource_properties.NbStErrorsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsExecModeNull() {
                return this.IsNull(this.tableResource_properties.ExecModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetExecModeNull() {
                this[this.tableResource_properties.ExecModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsEmbedTableNull() {
                return this.IsNull(this.tableResource_properties.EmbedTableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetEmbedTableNull() {
                this[this.tableResource_properties.EmbedTableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTypeEmbedTableNull() {
                return this.IsNull(this.tableResource_properties.TypeEmbedTableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetTypeEmbedTableNull() {
                this[this.tableResource_properties.TypeEmbedTableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsEmbedSourceNull() {
                return this.IsNull(this.tableResource_properties.EmbedSourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetEmbedSourceNull() {
                this[this.tableResource_properties.EmbedSourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsTypeEmbedSourceNull() {
                return this.IsNull(this.tableResource_properties.TypeEmbedSourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetTypeEmbedSourceNull() {
                this[this.tableResource_properties.TypeEmbedSourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSimulationCodeNull() {
                return this.IsNull(this.tableResource_properties.SimulationCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetSimulationCodeNull() {
                this[this.tableResource_properties.SimulationCodeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSFCGainNull() {
                return this.IsNull(this.tableResource_properties.SFCGainColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetSFCGainNull() {
                this[this.tableResource_properties.SFCGainColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSFCOffsetNull() {
                return this.IsNull(this.tableResource_properties.SFCOffsetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetSFCOffsetNull() {
                this[this.tableResource_properties.SFCOffsetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsEmbeddedSFCNull() {
                return this.IsNull(this.tableResource_properties.EmbeddedSFCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetEmbeddedSFCNull() {
                this[this.tableResource_properties.EmbeddedSFCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsReadableImageNull() {
                return this.IsNull(this.tableResource_properties.ReadableImageColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetReadableImageNull() {
                this[this.tableResource_properties.ReadableImageColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRealImageNull() {
                return this.IsNull(this.tableResource_properties.RealImageColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetRealImageNull() {
                this[this.tableResource_properties.RealImageColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsLocExpNull() {
                return this.IsNull(this.tableResource_properties.LocExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetLocExpNull() {
                this[this.tableResource_properties.LocExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsUnlabNull() {
                return this.IsNull(this.tableResource_properties.UnlabColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetUnlabNull() {
                this[this.tableResource_properties.UnlabColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsAriOpeNull() {
                return this.IsNull(this.tableResource_properties.AriOpeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetAriOpeNull() {
                this[this.tableResource_properties.AriOpeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsBooOpeNull() {
                return this.IsNull(this.tableResource_properties.BooOpeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetBooOpeNull() {
                this[this.tableResource_properties.BooOpeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsBooExpNull() {
                return this.IsNull(this.tableResource_properties.BooExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetBooExpNull() {
                this[this.tableResource_properties.BooExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsGloExpNull() {
                return this.IsNull(this.tableResource_properties.GloExpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetGloExpNull() {
                this[this.tableResource_properties.GloExpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsVarCpyNull() {
                return this.IsNull(this.tableResource_properties.VarCpyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetVarCpyNull() {
                this[this.tableResource_properties.VarCpyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsUnCodNull() {
                return this.IsNull(this.tableResource_properties.UnCodColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetUnCodNull() {
                this[this.tableResource_properties.UnCodColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsMapFileNull() {
                return this.IsNull(this.tableResource_properties.MapFileColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetMapFileNull() {
                this[this.tableResource_properties.MapFileColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDumpPOUNull() {
                return this.IsNull(this.tableResource_properties.DumpPOUColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetDumpPOUNull() {
                this[this.tableResource_properties.DumpPOUColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDumpConfigurationNull() {
                return this.IsNull(this.tableResource_properties.DumpConfigurationColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetDumpConfigurationNull() {
                this[this.tableResource_properties.DumpConfigurationColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsDumpNetworkNull() {
                return this.IsNull(this.tableResource_properties.DumpNetworkColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetDumpNetworkNull() {
                this[this.tableResource_properties.DumpNetworkColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCompileIncrementallyNull() {
                return this.IsNull(this.tableResource_properties.CompileIncrementallyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetCompileIncrementallyNull() {
                this[this.tableResource_properties.CompileIncrementallyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsLinkIncrementallyNull() {
                return this.IsNull(this.tableResource_properties.LinkIncrementallyColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetLinkIncrementallyNull() {
                this[this.tableResource_properties.LinkIncrementallyColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRefDefaultNetworkNull() {
                return this.IsNull(this.tableResource_properties.RefDefaultNetworkColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetRefDefaultNetworkNull() {
                this[this.tableResource_properties.RefDefaultNetworkColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCheckArrayNull() {
                return this.IsNull(this.tableResource_properties.CheckArrayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetCheckArrayNull() {
                this[this.tableResource_properties.CheckArrayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsArrStrNull() {
                return this.IsNull(this.tableResource_properties.ArrStrColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetArrStrNull() {
                this[this.tableResource_properties.ArrStrColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsOnLineMemoryNull() {
                return this.IsNull(this.tableResource_properties.OnLineMemoryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetOnLineMemoryNull() {
                this[this.tableResource_properties.OnLineMemoryColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsOnLineMemoryVariableNull() {
                return this.IsNull(this.tableResource_properties.OnLineMemoryVariableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetOnLineMemoryVariableNull() {
                this[this.tableResource_properties.OnLineMemoryVariableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsMemRetainNull() {
                return this.IsNull(this.tableResource_properties.MemRetainColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetMemRetainNull() {
                this[this.tableResource_properties.MemRetainColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFunctionInternalStateEnableNull() {
                return this.IsNull(this.tableResource_properties.FunctionInternalStateEnableColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetFunctionInternalStateEnableNull() {
                this[this.tableResource_properties.FunctionInternalStateEnableColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFBDBehaviorModeNull() {
                return this.IsNull(this.tableResource_properties.FBDBehaviorModeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetFBDBehaviorModeNull() {
                this[this.tableResource_properties.FBDBehaviorModeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsOnlineBehaviorNull() {
                return this.IsNull(this.tableResource_properties.OnlineBehaviorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetOnlineBehaviorNull() {
                this[this.tableResource_properties.OnlineBehaviorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsCyUsTimingNull() {
                return this.IsNull(this.tableResource_properties.CyUsTimingColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetCyUsTimingNull() {
                this[this.tableResource_properties.CyUsTimingColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsIsDisableAccessFBLocalVarNull() {
                return this.IsNull(this.tableResource_properties.IsDisableAccessFBLocalVarColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetIsDisableAccessFBLocalVarNull() {
                this[this.tableResource_properties.IsDisableAccessFBLocalVarColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TargetCustomFieldsRow : global::System.Data.DataRow {
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetCustomField _wrapper;
            
            private TargetCustomFieldsDataTable tableTargetCustomFields;
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetCustomField InitializeWrapper()
            {
                this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5TargetCustomField();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }
            
            internal void ResetWrapper()
            {
                this._wrapper = null;
            }
            
            internal ZalveLia.ObviFen.DeviceManagement.Isa5TargetCustomField GetWrapper()
            {
                if ((this._wrapper == null))
                {
                    return this.InitializeWrapper();
                }
                else
                {
                    return this._wrapper;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal TargetCustomFieldsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTargetCustomFields = ((TargetCustomFieldsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string FieldName {
                get {
                    try {
                        return ((string)(this[this.tableTargetCustomFields.FieldNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FieldName\' in table \'TargetCustomFields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTargetCustomFields.FieldNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this.tableTargetCustomFields.RefTargetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'TargetCustomFields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTargetCustomFields.RefTargetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefTargetCustomField {
                get {
                    return ((int)(this[this.tableTargetCustomFields.RefTargetCustomFieldColumn]));
                }
                set {
                    this[this.tableTargetCustomFields.RefTargetCustomFieldColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableTargetCustomFields.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'TargetCustomFields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableTargetCustomFields.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetCustomFields"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetCustomFields"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsFieldNameNull() {
                return this.IsNull(this.tableTargetCustomFields.FieldNameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetFieldNameNull() {
                this[this.tableTargetCustomFields.FieldNameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsRefTargetNull() {
                return this.IsNull(this.tableTargetCustomFields.RefTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetRefTargetNull() {
                this[this.tableTargetCustomFields.RefTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsValueNull() {
                return this.IsNull(this.tableTargetCustomFields.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void SetValueNull() {
                this[this.tableTargetCustomFields.ValueColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TargetFeatureSupportRow : global::System.Data.DataRow {
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetFeature _wrapper;
            
            private TargetFeatureSupportDataTable tableTargetFeatureSupport;
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetFeature InitializeWrapper()
            {
                this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5TargetFeature();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }
            
            internal void ResetWrapper()
            {
                this._wrapper = null;
            }
            
            internal ZalveLia.ObviFen.DeviceManagement.Isa5TargetFeature GetWrapper()
            {
                if ((this._wrapper == null))
                {
                    return this.InitializeWrapper();
                }
                else
                {
                    return this._wrapper;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal TargetFeatureSupportRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTargetFeatureSupport = ((TargetFeatureSupportDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSupported {
                get {
                    return ((bool)(this[this.tableTargetFeatureSupport.IsSupportedColumn]));
                }
                set {
                    this[this.tableTargetFeatureSupport.IsSupportedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefTarget {
                get {
                    return ((int)(this[this.tableTargetFeatureSupport.RefTargetColumn]));
                }
                set {
                    this[this.tableTargetFeatureSupport.RefTargetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefTargetFeatureDefinition {
                get {
                    return ((int)(this[this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn]));
                }
                set {
                    this[this.tableTargetFeatureSupport.RefTargetFeatureDefinitionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_TargetFeatureSupport"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Target_TargetFeatureSupport"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public TargetFeatureDefinitionRow TargetFeatureDefinitionRow {
                get {
                    return ((TargetFeatureDefinitionRow)(this.GetParentRow(this.Table.ParentRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_TargetFeatureDefinition_TargetFeatureSupport"]);
                }
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class TargetLanguageSupportRow : global::System.Data.DataRow {
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetLanguage _wrapper;
            
            private TargetLanguageSupportDataTable tableTargetLanguageSupport;
            
            private ZalveLia.ObviFen.DeviceManagement.Isa5TargetLanguage InitializeWrapper()
            {
                this._wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5TargetLanguage();
                this._wrapper.SetRow(this);
                return this._wrapper;
            }
            
            internal void ResetWrapper()
            {
                this._wrapper = null;
            }
            
            internal ZalveLia.ObviFen.DeviceManagement.Isa5TargetLanguage GetWrapper()
            {
                if ((this._wrapper == null))
                {
                    return this.InitializeWrapper();
                }
                else
                {
                    return this._wrapper;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal TargetLanguageSupportRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableTargetLanguageSupport = ((TargetLanguageSupportDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public bool IsSupported {
                get {
                    return ((bool)(this[this.tableTargetLanguageSupport.IsSupportedColumn]));
                }
                set {
                    this[this.tableTargetLanguageSupport.IsSupportedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public int RefTarget {
                get {
                    return ((int)(this[this.tableTargetLanguageSupport.RefTargetColumn]));
                }
                set {
                    this[this.tableTargetLanguageSupport.RefTargetColumn] = value;
                }
            }
        }
    }
}

#pragma warning restore 1591
