namespace ZalveLia.ObviFen {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class NetworkRow : global::System.Data.DataRow {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public VarNetParaRow[] GetVarNetParaRows() {
                if ((this.Table.ChildRelations["Network_VarNetPara_RefNet"] == null)) {
                    return new VarNetParaRow[0];
                }
                else {
                    return ((VarNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_VarNetPara_RefNet"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResNetParaRow[] GetResNetParaRows() {
                if ((this.Table.ChildRelations["Network_ResNetPara_RefNet"] == null)) {
                    return new ResNetParaRow[0];
                }
                else {
                    return ((ResNetParaRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResNetPara_RefNet"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Net_ParametersRow[] GetNet_ParametersRows() {
                if ((this.Table.ChildRelations["Network_NetParameters_RefNet"] == null)) {
                    return new Net_ParametersRow[0];
                }
                else {
                    return ((Net_ParametersRow[])(base.GetChildRows(this.Table.ChildRelations["Network_NetParameters_RefNet"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResIXDNetRow[] GetResIXDNetRows() {
                if ((this.Table.ChildRelations["Network_ResIXDNet_RefNet"] == null)) {
                    return new ResIXDNetRow[0];
                }
                else {
                    return ((ResIXDNetRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResIXDNet_RefNet"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkListRow[] GetNetworkListRows() {
                if ((this.Table.ChildRelations["Network_NetworkList_RefNet"] == null)) {
                    return new NetworkListRow[0];
                }
                else {
                    return ((NetworkListRow[])(base.GetChildRows(this.Table.ChildRelations["Network_NetworkList_RefNet"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Resource_linksRow[] GetResource_linksRows() {
                if ((this.Table.ChildRelations["Network_ResourceLinks_RefNet"] == null)) {
                    return new Resource_linksRow[0];
                }
                else {
                    return ((Resource_linksRow[])(base.GetChildRows(this.Table.ChildRelations["Network_ResourceLinks_RefNet"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResIXDNetRow : global::System.Data.DataRow {
            
            private ResIXDNetDataTable tableResIXDNet;
            
            internal void SetInitialValues() {
                this.RefNet = 1;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResIXDNetRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResIXDNet = ((ResIXDNetDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    return ((int)(this[this.tableResIXDNet.RefResourceColumn]));
                }
                set {
                    this[this.tableResIXDNet.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableResIXDNet.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ResIXDNet\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResIXDNet.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_ResIXDNet_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_ResIXDNet_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResIXDNet_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_ResIXDNet_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableResIXDNet.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableResIXDNet.RefNetColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResNetParaRow : global::System.Data.DataRow {
            private global::ZalveLia.ObviFen.DeviceManagement.Isa5ResourceNetworkParameter _wrapper;
            private ResNetParaDataTable tableResNetPara;

            private global::ZalveLia.ObviFen.DeviceManagement.Isa5ResourceNetworkParameter InitializeWrapper() {
                _wrapper = new global::ZalveLia.ObviFen.DeviceManagement.Isa5ResourceNetworkParameter ();
                _wrapper.SetRow(this);
                return _wrapper;
            }
                
            internal void ResetWrapper() {
                _wrapper = null;
            }
                
            internal global::ZalveLia.ObviFen.DeviceManagement.Isa5ResourceNetworkParameter GetWrapper(){
                return _wrapper ?? InitializeWrapper();
            }
        
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResNetParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResNetPara = ((ResNetParaDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResNetPara {
                get {
                    return ((int)(this[this.tableResNetPara.RefResNetParaColumn]));
                }
                set {
                    this[this.tableResNetPara.RefResNetParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableResNetPara.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableResNetPara.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableResNetPara.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefFormat {
                get {
                    try {
                        return ((int)(this[this.tableResNetPara.RefFormatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.RefFormatColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default {
                get {
                    try {
                        return ((string)(this[this.tableResNetPara.DefaultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.DefaultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefAccess {
                get {
                    try {
                        return ((int)(this[this.tableResNetPara.RefAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.RefAccessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableResNetPara.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LocalNet {
                get {
                    try {
                        return ((bool)(this[this.tableResNetPara.LocalNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LocalNet\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.LocalNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DistributedNet {
                get {
                    try {
                        return ((bool)(this[this.tableResNetPara.DistributedNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DistributedNet\' in table \'ResNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResNetPara.DistributedNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResNetPara_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_ResNetPara_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableResNetPara.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableResNetPara.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableResNetPara.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableResNetPara.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableResNetPara.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableResNetPara.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFormatNull() {
                return this.IsNull(this.tableResNetPara.RefFormatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFormatNull() {
                this[this.tableResNetPara.RefFormatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultNull() {
                return this.IsNull(this.tableResNetPara.DefaultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultNull() {
                this[this.tableResNetPara.DefaultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefAccessNull() {
                return this.IsNull(this.tableResNetPara.RefAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefAccessNull() {
                this[this.tableResNetPara.RefAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableResNetPara.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableResNetPara.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsLocalNetNull() {
                return this.IsNull(this.tableResNetPara.LocalNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetLocalNetNull() {
                this[this.tableResNetPara.LocalNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDistributedNetNull() {
                return this.IsNull(this.tableResNetPara.DistributedNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDistributedNetNull() {
                this[this.tableResNetPara.DistributedNetColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Resource_propertiesRow : global::System.Data.DataRow {
            
            private Resource_propertiesDataTable tableResource_properties;

            internal void SetInitialValues() {
                this.Test = true;
                this.TrigCycles = false;
                this.CyTiming = 0;
                this.DeErrors = true;
                this.NbStErrors = 16;
                this.ExecMode = true;
                this.EmbedTable = false;
                this.TypeEmbedTable = 2;
                this.EmbedSource = false;
                this.SimulationCode = true;
                this.SFCGain = 8;
                this.SFCOffset = 18;
                this.EmbeddedSFC = true;
                this.ReadableImage = false;
                this.RealImage = false;
                this.LocExp = false;
                this.Unlab = false;
                this.AriOpe = false;
                this.BooOpe = false;
                this.BooExp = false;
                this.GloExp = false;
                this.VarCpy = false;
                this.UnCod = false;
                this.MapFile = false;
                this.DumpPOU = false;
                this.DumpConfiguration = false;
                this.DumpNetwork = false;
                this.CompileIncrementally = true;
                this.LinkIncrementally = true;
                this.RefDefaultNetwork = 0;
                this.CheckArray = false;
                this.ArrStr = false;
                this.OnLineMemory = 32000;
                this.OnLineMemoryVariable = 2048;
                this.FBDBehaviorMode = 0;
                this.FunctionInternalStateEnable = true;
                this.OnlineBehavior = 3;
                this.IsDisableAccessFBLocalVar = false;
                this.OnlineMemorySfc = 4096;
                this.OnlineMaxExtraPous = 20;
                this.EnableCVT = true;
            }

            public int OnlineMaxExtraPous {
                get {
                    try {
                        return ((int)(this[this.OnlineMaxExtraPousColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnlineMaxExtraPous\' in table \'Resources properties\' is DBNull." +
                                "", e);
                    }
                }
                set {
                    this[this.OnlineMaxExtraPousColumnName] = value;
                }
            }
            
            public int OnlineMemorySfc {
                get {
                    try {
                        return ((int)(this[this.OnlineMemorySfcColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnlineMemorySfc\' in table \'Resources properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.OnlineMemorySfcColumnName] = value;
                }
            }
            
            public bool IsOnlineMaxExtraPousNull() {
                return this.IsNull(this.OnlineMaxExtraPousColumnName);
            }
            
            public bool IsOnlineMemorySfcNull() {
                return this.IsNull(this.OnlineMemorySfcColumnName);
            }
            
            public bool EnableCVT {
                get {
                    try {
                        return ((bool)(this[this.EnableCVTColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EnableCVT\' in table \'Resources properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.EnableCVTColumnName] = value;
                }
            }
            
            public bool IsEnableCVTNull() {
                return this.IsNull(this.EnableCVTColumnName);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Resource_propertiesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResource_properties = ((Resource_propertiesDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.RefResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Test {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.TestColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Test\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.TestColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool TrigCycles {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.TrigCyclesColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TrigCycles\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.TrigCyclesColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CyTiming {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.CyTimingColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CyTiming\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.CyTimingColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DeErrors {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.DeErrorsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DeErrors\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.DeErrorsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NbStErrors {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.NbStErrorsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NbStErrors\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.NbStErrorsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ExecMode {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.ExecModeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ExecMode\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.ExecModeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EmbedTable {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.EmbedTableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmbedTable\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.EmbedTableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TypeEmbedTable {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.TypeEmbedTableColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TypeEmbedTable\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.TypeEmbedTableColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EmbedSource {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.EmbedSourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmbedSource\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.EmbedSourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int TypeEmbedSource {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.TypeEmbedSourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'TypeEmbedSource\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.TypeEmbedSourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SimulationCode {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.SimulationCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SimulationCode\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.SimulationCodeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SFCGain {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.SFCGainColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SFCGain\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.SFCGainColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int SFCOffset {
                get {
                    try {
                        return ((int)(this[this.tableResource_properties.SFCOffsetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SFCOffset\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.SFCOffsetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool EmbeddedSFC {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.EmbeddedSFCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'EmbeddedSFC\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.EmbeddedSFCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool ReadableImage {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.ReadableImageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ReadableImage\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.ReadableImageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool RealImage {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.RealImageColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RealImage\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.RealImageColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool LocExp {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.LocExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'LocExp\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.LocExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Unlab {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.UnlabColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Unlab\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.UnlabColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool AriOpe {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.AriOpeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AriOpe\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.AriOpeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool BooOpe {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.BooOpeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BooOpe\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.BooOpeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool BooExp {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.BooExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'BooExp\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.BooExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool GloExp {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.GloExpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GloExp\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.GloExpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool VarCpy {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.VarCpyColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'VarCpy\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.VarCpyColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool UnCod {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.UnCodColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UnCod\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.UnCodColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool MapFile {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.MapFileColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'MapFile\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.MapFileColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DumpPOU {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.DumpPOUColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DumpPOU\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.DumpPOUColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DumpConfiguration {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.DumpConfigurationColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DumpConfiguration\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.DumpConfigurationColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool DumpNetwork {
                get {
                    try {
                        return ((bool)(this[this.tableResource_properties.DumpNetworkColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'DumpNetwork\' in table \'Resource properties\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_properties.DumpNetworkColumn] = value;
                }
            }
        }
    }
}
