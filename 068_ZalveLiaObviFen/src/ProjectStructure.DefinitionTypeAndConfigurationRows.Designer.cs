#pragma warning disable 1591

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        public partial class Definition_typeRow : global::System.Data.DataRow, IIsa5PersistIdProvider, IIsa5LibraryReferentRow, global::System.IDisposable {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int StringSize {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.StringSizeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StringSize\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.StringSizeColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTypeAccess {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.RefTypeAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTypeAccess\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.RefTypeAccessColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLibrary {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.RefLibraryColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefLibrary\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.RefLibraryColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int zOrderOfFieldToDisplay {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.zOrderOfFieldToDisplayColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'zOrderOfFieldToDisplay\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.zOrderOfFieldToDisplayColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int CRC {
                get {
                    try {
                        return ((int)(this[this.tableDefinition_type.CRCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'CRC\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.CRCColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string StrCRC {
                get {
                    try {
                        return ((string)(this[this.tableDefinition_type.StrCRCColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'StrCRC\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableDefinition_type.StrCRCColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Definition_typeRow Definition_typeRowParent {
                get {
                    return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_Definition type"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_Definition type"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool Iss_GUIDNull() {
                return this.IsNull(this.tableDefinition_type.s_GUIDColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Sets_GUIDNull() {
                this[this.tableDefinition_type.s_GUIDColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableDefinition_type.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableDefinition_type.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDataTypeNull() {
                return this.IsNull(this.tableDefinition_type.RefDataTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDataTypeNull() {
                this[this.tableDefinition_type.RefDataTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefType1Null() {
                return this.IsNull(this.tableDefinition_type.RefDefType1Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefType1Null() {
                this[this.tableDefinition_type.RefDefType1Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableDefinition_type.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableDefinition_type.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStringSizeNull() {
                return this.IsNull(this.tableDefinition_type.StringSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStringSizeNull() {
                this[this.tableDefinition_type.StringSizeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableDefinition_type.OrderColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableDefinition_type.OrderColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTypeAccessNull() {
                return this.IsNull(this.tableDefinition_type.RefTypeAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTypeAccessNull() {
                this[this.tableDefinition_type.RefTypeAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefLibraryNull() {
                return this.IsNull(this.tableDefinition_type.RefLibraryColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefLibraryNull() {
                this[this.tableDefinition_type.RefLibraryColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IszOrderOfFieldToDisplayNull() {
                return this.IsNull(this.tableDefinition_type.zOrderOfFieldToDisplayColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetzOrderOfFieldToDisplayNull() {
                this[this.tableDefinition_type.zOrderOfFieldToDisplayColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCRCNull() {
                return this.IsNull(this.tableDefinition_type.CRCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCRCNull() {
                this[this.tableDefinition_type.CRCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStrCRCNull() {
                return this.IsNull(this.tableDefinition_type.StrCRCColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStrCRCNull() {
                this[this.tableDefinition_type.StrCRCColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetDataTypeSupportRow[] GetTargetDataTypeSupportRows() {
                if ((this.Table.ChildRelations["FK_Defines_TargetDataTypeSupport"] == null)) {
                    return new TargetDataTypeSupportRow[0];
                }
                else {
                    return ((TargetDataTypeSupportRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Defines_TargetDataTypeSupport"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public InterruptRow[] GetInterruptRows() {
                if ((this.Table.ChildRelations["FK_Definition type_Interrupt"] == null)) {
                    return new InterruptRow[0];
                }
                else {
                    return ((InterruptRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Definition type_Interrupt"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Array_type_dimensionRow[] GetArray_type_dimensionRows() {
                if ((this.Table.ChildRelations["DefinitionType_ArrayTypeDimension_RefDefType"] == null)) {
                    return new Array_type_dimensionRow[0];
                }
                else {
                    return ((Array_type_dimensionRow[])(this.GetChildRows(this.Table.ChildRelations["DefinitionType_ArrayTypeDimension_RefDefType"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FieldsRow[] GetFieldsRowsByDefinition_type_Fields_RefDefType() {
                if ((this.Table.ChildRelations["Definition type_Fields_RefDefType"] == null)) {
                    return new FieldsRow[0];
                }
                else {
                    return ((FieldsRow[])(this.GetChildRows(this.Table.ChildRelations["Definition type_Fields_RefDefType"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Definition_typeRow[] GetDefinition_typeRows() {
                if ((this.Table.ChildRelations["FK_Definition type_Definition type"] == null)) {
                    return new Definition_typeRow[0];
                }
                else {
                    return ((Definition_typeRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Definition type_Definition type"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public FieldsRow[] GetFieldsRowsByDefinition_type_Fields_RefDefType1() {
                if ((this.Table.ChildRelations["Definition type_Fields_RefDefType1"] == null)) {
                    return new FieldsRow[0];
                }
                else {
                    return ((FieldsRow[])(this.GetChildRows(this.Table.ChildRelations["Definition type_Fields_RefDefType1"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public User_defined_system_variablesRow[] GetUser_defined_system_variablesRows() {
                if ((this.Table.ChildRelations["FK_Definition type_User defined system variables"] == null)) {
                    return new User_defined_system_variablesRow[0];
                }
                else {
                    return ((User_defined_system_variablesRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Definition type_User defined system variables"])));
                }
            }

            public bool IsStringType {
                get {
                    if (!Isa5ToAcfAssociations.ElementaryDataTypes.ContainsKey(Name)) {
                        return false;
                    }
                    else {
                        return Isa5ToAcfAssociations.ElementaryDataTypes[Name] == Acf.Control.AcfStandardDataType.String;
                    }
                }
            }

            public ZalveLia.Acf.AcfPersistId PersistId {
                get {
                    return (_persistId ?? InitializePersistdId());
                }
            }
            
            public void UpdatePersistId() {
                if (_persistId == null) {
                    return;
                }
                _persistId.RefId = RefDefType;
            }
            
            private Isa5RowPersistId InitializePersistdId() {
                return _persistId = new Control.Isa5DefinitionTypePersistId(RefDefType);
            }
            
            internal void SetInitialValues() {
                s_GUID = global::System.Guid.NewGuid();
                RefDefType1 = 1;
                Name = string.Empty;
                SingleTextLine = string.Empty;
                zOrderOfFieldToDisplay = 0;
                Order = 1;
                StringSize = 0;
                RefTypeAccess = 1;
                this.Attributes = 0;
            }
            
            internal bool IsWrapperInitialized() {
                return (_wrapper != null);
            }

            private global::ZalveLia.ObviFen.Control.Isa5DefinitionType InitializeWrapper() {
                if ((!this.Table.Columns.Contains(AttributesColumnName))) {
                    global::System.Data.DataColumn dc_Attributes = new System.Data.DataColumn(AttributesColumnName, typeof(int));
                    dc_Attributes.AllowDBNull = true;
                    dc_Attributes.DefaultValue = 0;
                    this.Table.Columns.Add(dc_Attributes);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5DefinitionType();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            private global::ZalveLia.ObviFen.Control.Isa5DefinitionType InitializeWrapper(global::ZalveLia.ObviFen.Control.Isa5DefinitionType wrapperOwner) {
                if ((!this.Table.Columns.Contains(AttributesColumnName))) {
                    global::System.Data.DataColumn dc_Attributes = new System.Data.DataColumn(AttributesColumnName, typeof(int));
                    dc_Attributes.AllowDBNull = true;
                    dc_Attributes.DefaultValue = 0;
                    this.Table.Columns.Add(dc_Attributes);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5StringElementDefinitionType(wrapperOwner);
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal global::ZalveLia.ObviFen.Control.Isa5DefinitionType GetWrapper() {
                return (_wrapper ?? InitializeWrapper());
            }

            internal global::ZalveLia.ObviFen.Control.Isa5DefinitionType GetWrapper(global::ZalveLia.ObviFen.Control.Isa5DefinitionType owner) {
                return (_wrapper ?? InitializeWrapper(owner));
            }

            internal ProjectStructure GetOwner() {
                return ((ProjectStructure)(Table.DataSet));
            }

            public int Attributes {
                get {
                    try {
                        return ((int)(this[AttributesColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Attributes\' in table \'Definition type\' is DBNull.", e);
                    }
                }
                set {
                    this[AttributesColumnName] = value;
                }
            }

            public bool IsAttributesNull() {
                return this.IsNull(AttributesColumnName);
            }

            public void Dispose() {
                if ((this._persistId != null)) {
                    _persistId.Dispose();
                }
                Isa5Element.DisposePart(_wrapper);
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ConfigurationsRow : global::System.Data.DataRow, IIsa5PersistIdProvider, global::System.IDisposable {
            
            private ConfigurationsDataTable tableConfigurations;

            private global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration _wrapper;
            
            private Isa5RowPersistId _persistId;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ConfigurationsRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableConfigurations = ((ConfigurationsDataTable)(this.Table));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefConfiguration {
                get {
                    return ((int)(this[this.tableConfigurations.RefConfigurationColumn]));
                }
                set {
                    this[this.tableConfigurations.RefConfigurationColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefProject {
                get {
                    try {
                        return ((int)(this[this.tableConfigurations.RefProjectColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefProject\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.RefProjectColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableConfigurations.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.NameColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableConfigurations.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.SingleTextLineColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Comment {
                get {
                    try {
                        return ((string)(this[this.tableConfigurations.CommentColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Comment\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.CommentColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this.tableConfigurations.RefTargetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.RefTargetColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Password {
                get {
                    try {
                        return ((string)(this[this.tableConfigurations.PasswordColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Password\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.PasswordColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string VSCStatus {
                get {
                    try {
                        return ((string)(this[this.tableConfigurations.VSCStatusColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'VSCStatus\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.VSCStatusColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsGaltabex {
                get {
                    try {
                        return ((bool)(this[this.tableConfigurations.IsGaltabexColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsGaltabex\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.IsGaltabexColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int OnlineBehavior {
                get {
                    try {
                        return ((int)(this[this.tableConfigurations.OnlineBehaviorColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'OnlineBehavior\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.OnlineBehaviorColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnhanced {
                get {
                    try {
                        return ((bool)(this[this.tableConfigurations.IsEnhancedColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsEnhanced\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.IsEnhancedColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsEnhancedTarget {
                get {
                    try {
                        return ((bool)(this[this.tableConfigurations.IsEnhancedTargetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'IsEnhancedTarget\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.IsEnhancedTargetColumn] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool SupportIEC61850 {
                get {
                    try {
                        return ((bool)(this[this.tableConfigurations.SupportIEC61850Column]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SupportIEC61850\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableConfigurations.SupportIEC61850Column] = value;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ProjectRow ProjectRow {
                get {
                    return ((ProjectRow)(this.GetParentRow(this.Table.ParentRelations["Project_Configurations_RefProject"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Project_Configurations_RefProject"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_Configurations_RefTarget"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Target_Configurations_RefTarget"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefProjectNull() {
                return this.IsNull(this.tableConfigurations.RefProjectColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefProjectNull() {
                this[this.tableConfigurations.RefProjectColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableConfigurations.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableConfigurations.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableConfigurations.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableConfigurations.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsCommentNull() {
                return this.IsNull(this.tableConfigurations.CommentColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetCommentNull() {
                this[this.tableConfigurations.CommentColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTargetNull() {
                return this.IsNull(this.tableConfigurations.RefTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTargetNull() {
                this[this.tableConfigurations.RefTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsPasswordNull() {
                return this.IsNull(this.tableConfigurations.PasswordColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetPasswordNull() {
                this[this.tableConfigurations.PasswordColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsVSCStatusNull() {
                return this.IsNull(this.tableConfigurations.VSCStatusColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetVSCStatusNull() {
                this[this.tableConfigurations.VSCStatusColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsGaltabexNull() {
                return this.IsNull(this.tableConfigurations.IsGaltabexColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsGaltabexNull() {
                this[this.tableConfigurations.IsGaltabexColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOnlineBehaviorNull() {
                return this.IsNull(this.tableConfigurations.OnlineBehaviorColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOnlineBehaviorNull() {
                this[this.tableConfigurations.OnlineBehaviorColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsEnhancedNull() {
                return this.IsNull(this.tableConfigurations.IsEnhancedColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsEnhancedNull() {
                this[this.tableConfigurations.IsEnhancedColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsIsEnhancedTargetNull() {
                return this.IsNull(this.tableConfigurations.IsEnhancedTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetIsEnhancedTargetNull() {
                this[this.tableConfigurations.IsEnhancedTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSupportIEC61850Null() {
                return this.IsNull(this.tableConfigurations.SupportIEC61850Column);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSupportIEC61850Null() {
                this[this.tableConfigurations.SupportIEC61850Column] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ConnectionsRow[] GetConnectionsRows() {
                if ((this.Table.ChildRelations["Configurations_Connections_RefConfiguration"] == null)) {
                    return new ConnectionsRow[0];
                }
                else {
                    return ((ConnectionsRow[])(this.GetChildRows(this.Table.ChildRelations["Configurations_Connections_RefConfiguration"])));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow[] GetResourcesRows() {
                if ((this.Table.ChildRelations["Configurations_Resources_RefConfiguration"] == null)) {
                    return new ResourcesRow[0];
                }
                else {
                    return ((ResourcesRow[])(this.GetChildRows(this.Table.ChildRelations["Configurations_Resources_RefConfiguration"])));
                }
            }
            
            public ZalveLia.Acf.AcfPersistId PersistId {
                get {
                    return (_persistId ?? InitializePersistdId());
                }
            }
            
            public void UpdatePersistId() {
                if (_persistId == null) {
                    return;
                }
                _persistId.RefId = RefConfiguration;
            }
            
            private Isa5RowPersistId InitializePersistdId() {
                return _persistId = new Control.Iec61131.Isa5ConfigurationPersistId(RefConfiguration);
            }
            
            internal void SetInitialValues() {
                RefTarget = 1;
                IsGaltabex = false;
                IsEnhancedTarget = true;
                OnlineBehavior = (int)global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration.Isa5OnlineBehavior.SetupOnly;
            }
            
            internal bool IsWrapperInitialized() {
                return (_wrapper != null);
            }
            
            private ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration InitializeWrapper() {
                if ((!this.Table.Columns.Contains(GUIDColumnName))) {
                    global::System.Data.DataColumn dc_GUID = new System.Data.DataColumn(
                        GUIDColumnName, typeof(global::System.Guid));
                    dc_GUID.AllowDBNull = true;
                    dc_GUID.DefaultValue = global::System.DBNull.Value;
                    this.Table.Columns.Add(dc_GUID);
                }
                if ((!this.Table.Columns.Contains(OrderColumnName))) {
                    global::System.Data.DataColumn dc_Order = new System.Data.DataColumn(OrderColumnName, typeof(int));
                    dc_Order.AllowDBNull = false;
                    dc_Order.DefaultValue = 0;
                    this.Table.Columns.Add(dc_Order);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal global::ZalveLia.ObviFen.Control.Iec61131.Isa5Configuration GetWrapper() {
                return (_wrapper ?? InitializeWrapper());
            }

            internal ProjectRow GetOwner() {
                return ProjectRow;
            }
            
            internal System.Collections.Generic.IEnumerable<ZalveLia.Acf.IAcfCollection> InitializeOuterCollections() {
                yield return GetOwner().GetWrapper().Configurations;
            }
            
            public System.Guid GUID {
                get {
                    try {
                        return ((global::System.Guid)(this[GUIDColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'GUID\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[GUIDColumnName] = value;
                }
            }
            
            public bool IsGUIDNull() {
                return this.IsNull(GUIDColumnName);
            }

            public int Order {
                get {
                    try {
                        return ((int)(this[OrderColumnName]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'Configurations\' is DBNull.", e);
                    }
                }
                set {
                    this[OrderColumnName] = value;
                }
            }
            
            public bool IsOrderNull() {
                bool result = false;
                if (this.Table.Columns.Contains(OrderColumnName)) {
                    result = this.IsNull(OrderColumnName);
                }
                return result;
            }
            
            public void Dispose() {
                if ((_persistId != null)) {
                    _persistId.Dispose();
                }
                Isa5Element.DisposePart(_wrapper);
            }
        }
    }
}

#pragma warning restore 1591
