namespace ZalveLia.ObviFen {
    using System;
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        public partial class SymbolsDataTable : global::System.Data.TypedTableBase<SymbolsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn AliasColumn {
                get {
                    return this.columnAlias;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefDefTypeColumn {
                get {
                    return this.columnRefDefType;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StringSizeColumn {
                get {
                    return this.columnStringSize;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefAttributeColumn {
                get {
                    return this.columnRefAttribute;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefDirectionColumn {
                get {
                    return this.columnRefDirection;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefGroupColumn {
                get {
                    return this.columnRefGroup;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn UserAddressColumn {
                get {
                    return this.columnUserAddress;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn WiringColumn {
                get {
                    return this.columnWiring;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IsRetainColumn {
                get {
                    return this.columnIsRetain;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OrderColumn {
                get {
                    return this.columnOrder;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HasDimensionColumn {
                get {
                    return this.columnHasDimension;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn InitialValueColumn {
                get {
                    return this.columnInitialValue;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefLibraryColumn {
                get {
                    return this.columnRefLibrary;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn HookColumn {
                get {
                    return this.columnHook;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CRCInitValueDimColumn {
                get {
                    return this.columnCRCInitValueDim;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CRCInitValueTypeColumn {
                get {
                    return this.columnCRCInitValueType;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SymbolsRow this[int index] {
                get {
                    return ((SymbolsRow)(this.Rows[index]));
                }
            }
            
            public event SymbolsRowChangeEventHandler SymbolsRowChanging {
                add {
                    this.api += value;
                }
                remove {
                    this.api -= value;
                }
            }
            
            public event SymbolsRowChangeEventHandler SymbolsRowChanged {
                add {
                    this.apj += value;
                }
                remove {
                    this.apj -= value;
                }
            }
            
            public event SymbolsRowChangeEventHandler SymbolsRowDeleting {
                add {
                    this.apk += value;
                }
                remove {
                    this.apk -= value;
                }
            }
            
            public event SymbolsRowChangeEventHandler SymbolsRowDeleted {
                add {
                    this.apl += value;
                }
                remove {
                    this.apl -= value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddSymbolsRow(SymbolsRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SymbolsRow AddSymbolsRow(System.Guid s_GUID, string Name, int RefVarInstance, int RefResourcePOU, int RefScope, string SingleTextLine, string Alias, int RefDefType, int StringSize, int RefAttribute, int RefDirection, int RefGroup, string UserAddress, string Wiring, bool IsRetain, int Order, bool HasDimension, string InitialValue, int RefLibrary, int Hook, int CRCInitValueDim, int CRCInitValueType) {
                SymbolsRow rowSymbolsRow = ((SymbolsRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        s_GUID,
                        null,
                        Name,
                        RefVarInstance,
                        RefResourcePOU,
                        RefScope,
                        SingleTextLine,
                        Alias,
                        RefDefType,
                        StringSize,
                        RefAttribute,
                        RefDirection,
                        RefGroup,
                        UserAddress,
                        Wiring,
                        IsRetain,
                        Order,
                        HasDimension,
                        InitialValue,
                        RefLibrary,
                        Hook,
                        CRCInitValueDim,
                        CRCInitValueType};
                rowSymbolsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowSymbolsRow);
                return rowSymbolsRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SymbolsRow FindByRefSymbols(int RefSymbols) {
                return ((SymbolsRow)(this.Rows.Find(new object[] {
                            RefSymbols})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                SymbolsDataTable cln = ((SymbolsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new SymbolsDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnName = base.Columns["Name"];
                this.columnRefVarInstance = base.Columns["RefVarInstance"];
                this.columnRefResourcePOU = base.Columns["RefResourcePOU"];
                this.columnRefScope = base.Columns["RefScope"];
                this.columnSingleTextLine = base.Columns["SingleTextLine"];
                this.columnAlias = base.Columns["Alias"];
                this.columnRefDefType = base.Columns["RefDefType"];
                this.columnStringSize = base.Columns["StringSize"];
                this.columnRefAttribute = base.Columns["RefAttribute"];
                this.columnRefDirection = base.Columns["RefDirection"];
                this.columnRefGroup = base.Columns["RefGroup"];
                this.columnUserAddress = base.Columns["UserAddress"];
                this.columnWiring = base.Columns["Wiring"];
                this.columnIsRetain = base.Columns["IsRetain"];
                this.columnOrder = base.Columns[OrderColumnName];
                this.columnHasDimension = base.Columns["HasDimension"];
                this.columnInitialValue = base.Columns["InitialValue"];
                this.columnRefLibrary = base.Columns["RefLibrary"];
                this.columnHook = base.Columns["Hook"];
                this.columnCRCInitValueDim = base.Columns["CRCInitValueDim"];
                this.columnCRCInitValueType = base.Columns["CRCInitValueType"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnRefVarInstance = new global::System.Data.DataColumn("RefVarInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarInstance);
                this.columnRefResourcePOU = new global::System.Data.DataColumn("RefResourcePOU", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResourcePOU);
                this.columnRefScope = new global::System.Data.DataColumn("RefScope", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefScope);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnAlias = new global::System.Data.DataColumn("Alias", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAlias);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnRefAttribute = new global::System.Data.DataColumn("RefAttribute", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefAttribute);
                this.columnRefDirection = new global::System.Data.DataColumn("RefDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDirection);
                this.columnRefGroup = new global::System.Data.DataColumn("RefGroup", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefGroup);
                this.columnUserAddress = new global::System.Data.DataColumn("UserAddress", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUserAddress);
                this.columnWiring = new global::System.Data.DataColumn("Wiring", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnWiring);
                this.columnIsRetain = new global::System.Data.DataColumn("IsRetain", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsRetain);
                this.columnOrder = new global::System.Data.DataColumn(OrderColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnHasDimension = new global::System.Data.DataColumn("HasDimension", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHasDimension);
                this.columnInitialValue = new global::System.Data.DataColumn("InitialValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitialValue);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.columnHook = new global::System.Data.DataColumn("Hook", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHook);
                this.columnCRCInitValueDim = new global::System.Data.DataColumn("CRCInitValueDim", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRCInitValueDim);
                this.columnCRCInitValueType = new global::System.Data.DataColumn("CRCInitValueType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRCInitValueType);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnRefSymbols}, true));
                this.columnRefSymbols.AutoIncrement = true;
                this.columnRefSymbols.AutoIncrementSeed = -1;
                this.columnRefSymbols.AutoIncrementStep = -1;
                this.columnRefSymbols.AllowDBNull = false;
                this.columnRefSymbols.Unique = true;
                this.columnName.MaxLength = 128;
                this.columnSingleTextLine.MaxLength = 255;
                this.columnAlias.MaxLength = 128;
                this.columnUserAddress.MaxLength = 255;
                this.columnWiring.MaxLength = 50;
                this.columnInitialValue.MaxLength = 536870910;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public SymbolsRow NewSymbolsRow() {
                return ((SymbolsRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new SymbolsRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(SymbolsRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.apj != null)) {
                    this.apj(this, new SymbolsRowChangeEvent(((SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.api != null)) {
                    this.api(this, new SymbolsRowChangeEvent(((SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.apl != null)) {
                    this.apl(this, new SymbolsRowChangeEvent(((SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.apk != null)) {
                    this.apk(this, new SymbolsRowChangeEvent(((SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveSymbolsRow(SymbolsRow row) {
                this.Rows.Remove(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ProjectStructure ds = new ProjectStructure();
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "SymbolsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            s2.SetLength(0);
                            schema.Write(s2);
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                xs.Add(dsSchema);
                return type;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class _I_O_SymbolsDataTable : global::System.Data.TypedTableBase<_I_O_SymbolsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            private global::System.Data.DataColumn columnRefSymbols;
            
            private global::System.Data.DataColumn columnGaina;
            
            private global::System.Data.DataColumn columnGainb;
            
            private global::System.Data.DataColumn columnOffset;
            
            private global::System.Data.DataColumn columnRefConvFunction;
            
            private global::System.Data.DataColumn columnRefInstance;
            
            private global::System.Data.DataColumn columnOrder;
            
            private global::System.Data.DataColumn columnRefDevice;
            
            private global::System.Data.DataColumn columnGainaf;
            
            private global::System.Data.DataColumn columnGainbf;
            
            private global::System.Data.DataColumn columnOffsetf;
            
            private global::System.Data.DataColumn columnPhysicalOrder;
            
            private _I_O_SymbolsRowChangeEventHandler apm;
            
            private _I_O_SymbolsRowChangeEventHandler apn;
            
            private _I_O_SymbolsRowChangeEventHandler apo;
            
            private _I_O_SymbolsRowChangeEventHandler apq;
            
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint {
                get {
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, false, RefDeviceColumn, RefSymbolsColumn, RefInstanceColumn, OrderColumn);
                }
            }
            
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints {
                get {
                    return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                            ProjectStructure.CreateForeignKeyCascade(this, ((ProjectStructure)(DataSet)).Symbols, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, RefSymbolsColumn),
                            ProjectStructure.CreateForeignKey(this, ((ProjectStructure)(DataSet))._I_O_device, RefDeviceColumn),
                            ProjectStructure.CreateForeignKey(this, ((ProjectStructure)(DataSet)).Instance_of_device, RefInstanceColumn),
                            ProjectStructure.CreateForeignKey(this, ((ProjectStructure)(DataSet)).Functions, RefConvFunctionColumn)};
                }
            }
            
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint {
                get {
                    return ProjectStructure.NoRelevantKeyConstraint;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsDataTable() {
                this.TableName = "I/O Symbols";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal _I_O_SymbolsDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected _I_O_SymbolsDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefSymbolsColumn {
                get {
                    return this.columnRefSymbols;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GainaColumn {
                get {
                    return this.columnGaina;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GainbColumn {
                get {
                    return this.columnGainb;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OffsetColumn {
                get {
                    return this.columnOffset;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefConvFunctionColumn {
                get {
                    return this.columnRefConvFunction;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefInstanceColumn {
                get {
                    return this.columnRefInstance;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OrderColumn {
                get {
                    return this.columnOrder;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefDeviceColumn {
                get {
                    return this.columnRefDevice;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GainafColumn {
                get {
                    return this.columnGainaf;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn GainbfColumn {
                get {
                    return this.columnGainbf;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OffsetfColumn {
                get {
                    return this.columnOffsetf;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn PhysicalOrderColumn {
                get {
                    return this.columnPhysicalOrder;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow this[int index] {
                get {
                    return ((_I_O_SymbolsRow)(this.Rows[index]));
                }
            }
            
            public event _I_O_SymbolsRowChangeEventHandler _I_O_SymbolsRowChanging {
                add {
                    this.apm += value;
                }
                remove {
                    this.apm -= value;
                }
            }
        }
    }
}
