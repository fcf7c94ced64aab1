using System.Data;
using ZalveLia.Acf;
using ZalveLia.ObviFen.Control;

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        public partial class Function_blocksRow : global::System.Data.DataRow {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFatherNull() {
                this[this.tableFunction_blocks.RefFatherColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSFCFactorNull() {
                return this.IsNull(this.tableFunction_blocks.SFCFactorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSFCFactorNull() {
                this[this.tableFunction_blocks.SFCFactorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSymbMonExtraBytesNull() {
                return this.IsNull(this.tableFunction_blocks.SymbMonExtraBytesColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSymbMonExtraBytesNull() {
                this[this.tableFunction_blocks.SymbMonExtraBytesColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCRCNull() {
                return this.IsNull(this.tableFunction_blocks.CRCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCRCNull() {
                this[this.tableFunction_blocks.CRCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrCRCNull() {
                return this.IsNull(this.tableFunction_blocks.StrCRCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrCRCNull() {
                this[this.tableFunction_blocks.StrCRCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Function_blocksRow[] GetFunction_blocksRows() {
                if ((this.Table.ChildRelations["Function blocks_Function blocks_RefFather"] == null)) {
                    return new Function_blocksRow[0];
                }
                else {
                    return ((Function_blocksRow[])(base.GetChildRows(this.Table.ChildRelations["Function blocks_Function blocks_RefFather"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class FunctionsRow : global::System.Data.DataRow {
            
            private ZalveLia.ObviFen.Control.Isa5Conversion _wrapper;
            
            private FunctionsDataTable tableFunctions;
            
            internal void SetInitialValues() {
                this.s_GUID = new System.Guid(System.Guid.NewGuid().ToString());
                this.IdentifierNb = 0;
                this.ConvDirection = 0;
                this.RefDefType = 3;
            }
            private Isa5Conversion InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5Conversion();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal Isa5Conversion GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FunctionsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFunctions = ((FunctionsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid s_GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableFunctions.s_GUIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.s_GUIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPOUs {
                get {
                    try {
                        return ((int)(this[this.tableFunctions.RefPOUsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefPOUs\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.RefPOUsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableFunctions.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int IdentifierNb {
                get {
                    try {
                        return ((int)(this[this.tableFunctions.IdentifierNbColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IdentifierNb\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.IdentifierNbColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Help {
                get {
                    try {
                        return ((string)(this[this.tableFunctions.HelpColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Help\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.HelpColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Keyword {
                get {
                    try {
                        return ((string)(this[this.tableFunctions.KeywordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Keyword\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.KeywordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int ConvDirection {
                get {
                    try {
                        return ((int)(this[this.tableFunctions.ConvDirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ConvDirection\' in table \'Functions\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions.ConvDirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public POUsRow POUsRow {
                get {
                    return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_Functions_RefPOUs"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["POUs_Functions_RefPOUs"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iss_GUIDNull() {
                return this.IsNull(this.tableFunctions.s_GUIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sets_GUIDNull() {
                this[this.tableFunctions.s_GUIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefPOUsNull() {
                return this.IsNull(this.tableFunctions.RefPOUsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefPOUsNull() {
                this[this.tableFunctions.RefPOUsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableFunctions.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableFunctions.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIdentifierNbNull() {
                return this.IsNull(this.tableFunctions.IdentifierNbColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIdentifierNbNull() {
                this[this.tableFunctions.IdentifierNbColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsHelpNull() {
                return this.IsNull(this.tableFunctions.HelpColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetHelpNull() {
                this[this.tableFunctions.HelpColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsKeywordNull() {
                return this.IsNull(this.tableFunctions.KeywordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetKeywordNull() {
                this[this.tableFunctions.KeywordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsConvDirectionNull() {
                return this.IsNull(this.tableFunctions.ConvDirectionColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetConvDirectionNull() {
                this[this.tableFunctions.ConvDirectionColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ProgramsRow : global::System.Data.DataRow {
            
            private ProgramsDataTable tablePrograms;
            
            internal void SetInitialValues() {
                this.Order = 0;
                this.RefFather = 0;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ProgramsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tablePrograms = ((ProgramsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPOUs {
                get {
                    try {
                        return ((int)(this[this.tablePrograms.RefPOUsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefPOUs\' in table \'Programs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePrograms.RefPOUsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tablePrograms.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Programs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePrograms.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefFather {
                get {
                    try {
                        return ((int)(this[this.tablePrograms.RefFatherColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefFather\' in table \'Programs\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tablePrograms.RefFatherColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public POUsRow POUsRow {
                get {
                    return ((POUsRow)(this.GetParentRow(this.Table.ParentRelations["POUs_Programs_RefPOUs"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["POUs_Programs_RefPOUs"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProgramsRow ProgramsRowParent {
                get {
                    return ((ProgramsRow)(this.GetParentRow(this.Table.ParentRelations["Programs_Programs_RefFather"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Programs_Programs_RefFather"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefPOUsNull() {
                return this.IsNull(this.tablePrograms.RefPOUsColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefPOUsNull() {
                this[this.tablePrograms.RefPOUsColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tablePrograms.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tablePrograms.OrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFatherNull() {
                return this.IsNull(this.tablePrograms.RefFatherColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFatherNull() {
                this[this.tablePrograms.RefFatherColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProgramsRow[] GetProgramsRows() {
                if ((this.Table.ChildRelations["Programs_Programs_RefFather"] == null)) {
                    return new ProgramsRow[0];
                }
                else {
                    return ((ProgramsRow[])(base.GetChildRows(this.Table.ChildRelations["Programs_Programs_RefFather"])));
                }
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class FieldsRow : global::System.Data.DataRow, IIsa5LibraryReferentRow {
            
            private ZalveLia.ObviFen.Control.Isa5StructureField _wrapper;
            
            private FieldsDataTable tableFields;
            
            internal void SetInitialValues() {
                this.RefDefType = 1;
                this.RefDefType1 = 1;
                this.RefLibrary = 0;
                this.s_GUID = new System.Guid(System.Guid.NewGuid().ToString());
                this.StringSize = 0;
                this.Order = 0;
                this.StringSize = 0;
                this.Attributes = 0;
            }
            private Isa5StructureField InitializeWrapper() {
                if (!this.Table.Columns.Contains(AttributesColumnName)) {
                    DataColumn column = new DataColumn(AttributesColumnName, typeof(int));
                    column.AllowDBNull = true; 
                    column.DefaultValue = 0;
                    this.Table.Columns.Add(column);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5StructureField();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal Isa5StructureField GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            public int Attributes
            {
                get
                {
                    try
                    {
                        return (int)this[AttributesColumnName];
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Attributes\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set
                {
                    this[AttributesColumnName] = value;
                }
            }
            
            public bool IsAttributesNull()
            {
                return IsNull(AttributesColumnName);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal FieldsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFields = ((FieldsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public System.Guid s_GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[this.tableFields.s_GUIDColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'s_GUID\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.s_GUIDColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefField {
                get {
                    return ((int)(this[this.tableFields.RefFieldColumn]));
                }
                set {
                    this[this.tableFields.RefFieldColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableFields.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableFields.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType1 {
                get {
                    try {
                        return ((int)(this[this.tableFields.RefDefType1Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType1\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.RefDefType1Column] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StringSize {
                get {
                    try {
                        return ((int)(this[this.tableFields.StringSizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.StringSizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableFields.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableFields.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLibrary {
                get {
                    try {
                        return ((int)(this[this.tableFields.RefLibraryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Fields\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFields.RefLibraryColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Definition_typeRow Definition_typeRowByDefinition_type_Fields_RefDefType {
                get {
                    return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["Definition type_Fields_RefDefType"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Definition type_Fields_RefDefType"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Definition_typeRow Definition_typeRowByDefinition_type_Fields_RefDefType1 {
                get {
                    return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["Definition type_Fields_RefDefType1"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Definition type_Fields_RefDefType1"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iss_GUIDNull() {
                return this.IsNull(this.tableFields.s_GUIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sets_GUIDNull() {
                this[this.tableFields.s_GUIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableFields.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableFields.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableFields.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableFields.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefType1Null() {
                return this.IsNull(this.tableFields.RefDefType1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefType1Null() {
                this[this.tableFields.RefDefType1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStringSizeNull() {
                return this.IsNull(this.tableFields.StringSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStringSizeNull() {
                this[this.tableFields.StringSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableFields.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableFields.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableFields.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableFields.OrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefLibraryNull() {
                return this.IsNull(this.tableFields.RefLibraryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefLibraryNull() {
                this[this.tableFields.RefLibraryColumn] = global::System.Convert.DBNull;
            }
        }
        
        /// <summary>
        ///Represents strongly named DataRow class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Functions_and_FB_ParametersRow : global::System.Data.DataRow, IIsa5PersistIdProvider, IIsa5LibraryReferentRow, global::System.IDisposable {
            private ZalveLia.ObviFen.Control.Isa5Parameter _wrapper;

            private Isa5RowPersistId _persistId;

            private Functions_and_FB_ParametersDataTable tableFunctions_and_FB_Parameters;

            public AcfPersistId PersistId
            {
                get { return _persistId ?? InitializePersistdId(); }
            }

            public void UpdatePersistId()
            {
                if (_persistId == null) return;
                _persistId.RefId = RefParameter;
            }

            private Isa5RowPersistId InitializePersistdId()
            {
                return _persistId = new Isa5ParameterPersistId(RefParameter);
            }

            internal void SetInitialValues()
            {
                this.RefDefType = 1;
                this.RefParDirection = 4;
                this.RefParamInstance = 1;
                this.StringSize = 0;
                this.Order = 0;
                this.Extend = 0;
                this.NbMaxExtend = 0;
                this.Attributes = 0;
            }
            private Isa5Parameter InitializeWrapper()
            {
                if (!this.Table.Columns.Contains(AttributesColumnName))
                {
                    DataColumn column = new DataColumn(AttributesColumnName, typeof(int));
                    column.AllowDBNull = true;
                    column.DefaultValue = 0;
                    this.Table.Columns.Add(column);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5Parameter();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            private void ResetWrapper() {
                _wrapper = null;
            }
            
            internal Isa5Parameter GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            internal POUsRow GetOwner()
            {
                return POUsRow;
            }

            public int Attributes
            {
                get
                {
                    try
                    {
                        return (int)this[AttributesColumnName];
                    }
                    catch (global::System.InvalidCastException e)
                    {
                        throw new global::System.Data.StrongTypingException("The value for column \'Attributes\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set
                {
                    this[AttributesColumnName] = value;
                }
            }
            
            public bool IsAttributesNull()
            {
                return IsNull(AttributesColumnName);
            }

            public void Dispose()
            {
                if (_persistId != null)
                    _persistId.Dispose();

                Isa5Element.DisposePart(_wrapper);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Functions_and_FB_ParametersRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableFunctions_and_FB_Parameters = ((Functions_and_FB_ParametersDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefParameter {
                get {
                    return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParameterColumn]));
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefParameterColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPOUs {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.RefPOUsColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefPOUs\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefPOUsColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableFunctions_and_FB_Parameters.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefDefType {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.RefDefTypeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefDefType\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefDefTypeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefParDirection {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.RefParDirectionColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefParDirection\' in table \'Functions and FB Parameters\' is DBNull" +
                                ".", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.RefParDirectionColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string ShortName {
                get {
                    try {
                        return ((string)(this[this.tableFunctions_and_FB_Parameters.ShortNameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'ShortName\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.ShortNameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Extend {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.ExtendColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Extend\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.ExtendColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int NbMaxExtend {
                get {
                    try {
                        return ((int)(this[this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'NbMaxExtend\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.NbMaxExtendColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableFunctions_and_FB_Parameters.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Functions and FB Parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableFunctions_and_FB_Parameters.SingleTextLineColumn] = value;
                }
            }
        }
    }
}
