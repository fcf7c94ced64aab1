#pragma warning disable 1591

using System.Linq;

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class SymbolsRow : global::System.Data.DataRow, IIsa5PersistIdProvider, IIsa5LibraryReferentRow, global::System.IDisposable {

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefScope {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefScopeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefScope\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefScopeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableSymbols.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Alias {
                get {
                    try {
                        return ((string)(this[this.tableSymbols.AliasColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Alias\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.AliasColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StringSize {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.StringSizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.StringSizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefAttribute {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefAttributeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefAttribute\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefAttributeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDirection {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefDirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDirection\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefDirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefGroup {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefGroupColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefGroup\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefGroupColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string UserAddress {
                get {
                    try {
                        return ((string)(this[this.tableSymbols.UserAddressColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'UserAddress\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.UserAddressColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Wiring {
                get {
                    try {
                        return ((string)(this[this.tableSymbols.WiringColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Wiring\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.WiringColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRetain {
                get {
                    try {
                        return ((bool)(this[this.tableSymbols.IsRetainColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsRetain\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.IsRetainColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool HasDimension {
                get {
                    try {
                        return ((bool)(this[this.tableSymbols.HasDimensionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'HasDimension\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.HasDimensionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string InitialValue {
                get {
                    try {
                        return ((string)(this[this.tableSymbols.InitialValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'InitialValue\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.InitialValueColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLibrary {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.RefLibraryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.RefLibraryColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Hook {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.HookColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Hook\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.HookColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CRCInitValueDim {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.CRCInitValueDimColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CRCInitValueDim\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.CRCInitValueDimColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CRCInitValueType {
                get {
                    try {
                        return ((int)(this[this.tableSymbols.CRCInitValueTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CRCInitValueType\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableSymbols.CRCInitValueTypeColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iss_GUIDNull() {
                return this.IsNull(this.tableSymbols.s_GUIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sets_GUIDNull() {
                this[this.tableSymbols.s_GUIDColumn] = global::System.Convert.DBNull;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableSymbols.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableSymbols.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefVarInstanceNull() {
                return this.IsNull(this.tableSymbols.RefVarInstanceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefVarInstanceNull() {
                this[this.tableSymbols.RefVarInstanceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourcePOUNull() {
                return this.IsNull(this.tableSymbols.RefResourcePOUColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourcePOUNull() {
                this[this.tableSymbols.RefResourcePOUColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefScopeNull() {
                return this.IsNull(this.tableSymbols.RefScopeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefScopeNull() {
                this[this.tableSymbols.RefScopeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableSymbols.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableSymbols.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsAliasNull() {
                return this.IsNull(this.tableSymbols.AliasColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetAliasNull() {
                this[this.tableSymbols.AliasColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableSymbols.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableSymbols.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStringSizeNull() {
                return this.IsNull(this.tableSymbols.StringSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStringSizeNull() {
                this[this.tableSymbols.StringSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefAttributeNull() {
                return this.IsNull(this.tableSymbols.RefAttributeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefAttributeNull() {
                this[this.tableSymbols.RefAttributeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDirectionNull() {
                return this.IsNull(this.tableSymbols.RefDirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDirectionNull() {
                this[this.tableSymbols.RefDirectionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefGroupNull() {
                return this.IsNull(this.tableSymbols.RefGroupColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefGroupNull() {
                this[this.tableSymbols.RefGroupColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsUserAddressNull() {
                return this.IsNull(this.tableSymbols.UserAddressColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetUserAddressNull() {
                this[this.tableSymbols.UserAddressColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsWiringNull() {
                return this.IsNull(this.tableSymbols.WiringColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetWiringNull() {
                this[this.tableSymbols.WiringColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsRetainNull() {
                return this.IsNull(this.tableSymbols.IsRetainColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsRetainNull() {
                this[this.tableSymbols.IsRetainColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableSymbols.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableSymbols.OrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHasDimensionNull() {
                return this.IsNull(this.tableSymbols.HasDimensionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHasDimensionNull() {
                this[this.tableSymbols.HasDimensionColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsInitialValueNull() {
                return this.IsNull(this.tableSymbols.InitialValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetInitialValueNull() {
                this[this.tableSymbols.InitialValueColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefLibraryNull() {
                return this.IsNull(this.tableSymbols.RefLibraryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefLibraryNull() {
                this[this.tableSymbols.RefLibraryColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHookNull() {
                return this.IsNull(this.tableSymbols.HookColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHookNull() {
                this[this.tableSymbols.HookColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCRCInitValueDimNull() {
                return this.IsNull(this.tableSymbols.CRCInitValueDimColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCRCInitValueDimNull() {
                this[this.tableSymbols.CRCInitValueDimColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCRCInitValueTypeNull() {
                return this.IsNull(this.tableSymbols.CRCInitValueTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCRCInitValueTypeNull() {
                this[this.tableSymbols.CRCInitValueTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DimensionRow[] GetDimensionRows() {
                if ((this.Table.ChildRelations["Symbols_Dimension_RefSymbols"] == null)) {
                    return new DimensionRow[0];
                }
                else {
                    return ((DimensionRow[])(base.GetChildRows(this.Table.ChildRelations["Symbols_Dimension_RefSymbols"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow[] _GetI_O_SymbolsRows() {
                if ((this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"] == null)) {
                    return new _I_O_SymbolsRow[0];
                }
                else {
                    return ((_I_O_SymbolsRow[])(base.GetChildRows(this.Table.ChildRelations["Symbols_I/OSymbols_RefSymbols"])));
                }
            }

            public ZalveLia.Acf.AcfPersistId PersistId {
                get { 
                    return _persistId ?? InitializePersistdId();
                }
            }

            public void UpdatePersistId() {
                if (_persistId == null) {return;}
                _persistId.RefId = RefSymbols;
            }
            Isa5RowPersistId InitializePersistdId(){
                return
                _persistId = new ZalveLia.ObviFen.Control.Isa5SymbolPersistId(RefSymbols);
            }

            internal void SetInitialValues() {
                this.RefScope = 1;
                this.RefAttribute = 3;
                this.RefDefType = 1;
                this.RefDirection = 3;
                this.RefVarInstance = 1;
                this.RefGroup = 0;
                this.s_GUID = System.Guid.NewGuid();
                this.IsRetain = false;
                this.HasDimension = false;
                this.StringSize = 0;
                this.Order = 0;
                this.Attributes = 0;
            }
            internal bool IsWrapperInitialized() { return _wrapper != null; }

            private
            ZalveLia.ObviFen.Control.Isa5Symbol InitializeWrapper() {
                System.Data.DataColumnCollection cols = Table.Columns;
                if (!cols.Contains(AttributesColumnName)) {
                    System.Data.DataColumn rfcol = 
                        new System.Data.DataColumn(AttributesColumnName, typeof(int));
                    rfcol.AllowDBNull = true;
                    rfcol.DefaultValue = 0;
                    cols.Add(rfcol);
                }

                if (!cols.Contains(RefResourceColumnName)) {
                    System.Data.DataColumn rfcol = 
                        new System.Data.DataColumn(RefResourceColumnName, typeof(int));
                    rfcol.AllowDBNull = true;
                    rfcol.DefaultValue = System.DBNull.Value;
                    cols.Add(rfcol);
                }

                if (!cols.Contains(SymbolsAllowOPCWriteAccessColumnName)) {
                    System.Data.DataColumn rfcol = 
                        new System.Data.DataColumn(SymbolsAllowOPCWriteAccessColumnName, typeof(string));
                    rfcol.AllowDBNull = true;
                    cols.Add(rfcol);
                }

                if (!cols.Contains(RetainFlagsColumnName)) {
                    System.Data.DataColumn rfcol = 
                        new System.Data.DataColumn(RetainFlagsColumnName, typeof(string));
                    rfcol.AllowDBNull = true;
                    rfcol.DefaultValue = System.DBNull.Value;
                    cols.Add(rfcol);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5Symbol();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            private void 
            ResetWrapper() { _wrapper = null; }

            internal 
            ZalveLia.ObviFen.Control.Isa5Symbol GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }



            internal System.Data.DataRow GetOwner (){
                ProjectStructure parentDataSet = (ProjectStructure) Table.DataSet;
                if(RefScope == 1) {
                    var resources = parentDataSet.Resources;
                    var owner = resources.First(
                        resource => resource.RowState != System.Data.DataRowState.Deleted  
                        && resource.RefResource == RefResourcePOU);
                    return owner;
                } 
                
                if(RefScope == 2) {  // POU
                    var poUs = parentDataSet.POUs;
                    var owner = poUs.First(
                        pou => pou.RowState != System.Data.DataRowState.Deleted  
                        && pou.RefPOUs == RefResourcePOU);
                    return owner;
                } 
                            
                throw new System.NotSupportedException();
            }

            public void Dispose() {
                if (_persistId != null) _persistId.Dispose();
                Isa5Element.DisposePart(_wrapper);
            }

            public int RefResource {
                get {
                    try {
                        return ((int)(this[RefResourceColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[RefResourceColumnName] = value;
                }
            }

            public bool IsRefResourceNull() {
                return this.IsNull(RefResourceColumnName);
            }

            public string AllowOPCWriteAccess {
                get {
                    try {
                        return ((string)(this[SymbolsAllowOPCWriteAccessColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'AllowOPCWriteAccess\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[SymbolsAllowOPCWriteAccessColumnName] = value;
                }
            }

            public bool IsAllowOPCWriteAccessNull() {
                return this.IsNull(SymbolsAllowOPCWriteAccessColumnName);
            }

            public void SetAllowOPCWriteAccessNull() {
                this[SymbolsAllowOPCWriteAccessColumnName] = global::System.Convert.DBNull;
            }

            public int Attributes {
                get {
                    try {
                        return ((int)(this[AttributesColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Attributes\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[AttributesColumnName] = value;
                }
            }

            public bool IsAttributesNull() {
                return this.IsNull(AttributesColumnName);
            }

            public string RetainFlags {
                get {
                    try {
                        return ((string)(this[RetainFlagsColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RetainFlags\' in table \'Symbols\' is DBNull.", e);
                    }
                }
                set {
                    this[RetainFlagsColumnName] = value;
                }
            }

            public bool IsRetainFlagsNull() {
                return this.IsNull(RetainFlagsColumnName);
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Resource_linksRow : global::System.Data.DataRow {
            
            private Resource_linksDataTable tableResource_links;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Resource_linksRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResource_links = ((Resource_linksDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResourceLink {
                get {
                    return ((int)(this[this.tableResource_links.RefResourceLinkColumn]));
                }
                set {
                    this[this.tableResource_links.RefResourceLinkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefStartResource {
                get {
                    try {
                        return ((int)(this[this.tableResource_links.RefStartResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefStartResource\' in table \'Resource links\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_links.RefStartResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDesResource {
                get {
                    try {
                        return ((int)(this[this.tableResource_links.RefDesResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDesResource\' in table \'Resource links\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_links.RefDesResourceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefNet {
                get {
                    try {
                        return ((int)(this[this.tableResource_links.RefNetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefNet\' in table \'Resource links\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_links.RefNetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FirstConfig {
                get {
                    try {
                        return ((string)(this[this.tableResource_links.FirstConfigColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FirstConfig\' in table \'Resource links\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResource_links.FirstConfigColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public NetworkRow NetworkRow {
                get {
                    return ((NetworkRow)(this.GetParentRow(this.Table.ParentRelations["Network_ResourceLinks_RefNet"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Network_ResourceLinks_RefNet"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefStartResourceNull() {
                return this.IsNull(this.tableResource_links.RefStartResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefStartResourceNull() {
                this[this.tableResource_links.RefStartResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDesResourceNull() {
                return this.IsNull(this.tableResource_links.RefDesResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDesResourceNull() {
                this[this.tableResource_links.RefDesResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefNetNull() {
                return this.IsNull(this.tableResource_links.RefNetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefNetNull() {
                this[this.tableResource_links.RefNetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFirstConfigNull() {
                return this.IsNull(this.tableResource_links.FirstConfigColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFirstConfigNull() {
                this[this.tableResource_links.FirstConfigColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Exchange_dataRow[] GetExchange_dataRows() {
                if ((this.Table.ChildRelations["ResourceLinks_ExchangeData_RefResourceLink"] == null)) {
                    return new Exchange_dataRow[0];
                }
                else {
                    return ((Exchange_dataRow[])(base.GetChildRows(this.Table.ChildRelations["ResourceLinks_ExchangeData_RefResourceLink"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_VarNetParaRow : global::System.Data.DataRow {
            
            private Instance_of_VarNetParaDataTable tableInstance_of_VarNetPara;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_VarNetParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_VarNetPara = ((Instance_of_VarNetParaDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDataLink {
                get {
                    return ((int)(this[this.tableInstance_of_VarNetPara.RefDataLinkColumn]));
                }
                set {
                    this[this.tableInstance_of_VarNetPara.RefDataLinkColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefVarNetPara {
                get {
                    return ((int)(this[this.tableInstance_of_VarNetPara.RefVarNetParaColumn]));
                }
                set {
                    this[this.tableInstance_of_VarNetPara.RefVarNetParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_VarNetPara.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of VarNetPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_VarNetPara.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public VarNetParaRow VarNetParaRow {
                get {
                    return ((VarNetParaRow)(this.GetParentRow(this.Table.ParentRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["VarNetPara_InstanceOfVarNetPara_RefVarNetPara"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_VarNetPara.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_VarNetPara.ValueColumn] = global::System.Convert.DBNull;
            }
        }

        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_ConnectPara_for_a_resourceRow : global::System.Data.DataRow {
            
            private Instance_of_ConnectPara_for_a_resourceDataTable tableInstance_of_ConnectPara_for_a_resource;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_ConnectPara_for_a_resourceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_ConnectPara_for_a_resource = ((Instance_of_ConnectPara_for_a_resourceDataTable)(this.Table));
            }
        }
    }
}

#pragma warning restore 1591
