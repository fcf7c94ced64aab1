namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class _I_O_SymbolsDataTable : global::System.Data.TypedTableBase<_I_O_SymbolsRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            /// <summary>
            ///Represents the method that handles the <see cref="_I_O_SymbolsRowChanged"/> event.
            ///</summary>
            public event _I_O_SymbolsRowChangeEventHandler _I_O_SymbolsRowChanged {
                add {
                    _I_O_SymbolsRowChangeEventHandler a = this.apn;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apn, c, b);
                    }
                    while ((object)a != (object)b);
                }
                remove {
                    _I_O_SymbolsRowChangeEventHandler a = this.apn;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apn, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }
            
            /// <summary>
            ///Represents the method that handles the <see cref="_I_O_SymbolsRowDeleting"/> event.
            ///</summary>
            public event _I_O_SymbolsRowChangeEventHandler _I_O_SymbolsRowDeleting {
                add {
                    _I_O_SymbolsRowChangeEventHandler a = this.apo;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apo, c, b);
                    }
                    while ((object)a != (object)b);
                }
                remove {
                    _I_O_SymbolsRowChangeEventHandler a = this.apo;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apo, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }
            
            /// <summary>
            ///Represents the method that handles the <see cref="_I_O_SymbolsRowDeleted"/> event.
            ///</summary>
            public event _I_O_SymbolsRowChangeEventHandler _I_O_SymbolsRowDeleted {
                add {
                    _I_O_SymbolsRowChangeEventHandler a = this.apq;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apq, c, b);
                    }
                    while ((object)a != (object)b);
                }
                remove {
                    _I_O_SymbolsRowChangeEventHandler a = this.apq;
                    _I_O_SymbolsRowChangeEventHandler b;
                    do {
                        b = a;
                        _I_O_SymbolsRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure._I_O_SymbolsRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.apq, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Add_I_O_SymbolsRow(_I_O_SymbolsRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow Add_I_O_SymbolsRow(SymbolsRow _parentSymbolsRowBySymbols_I_OSymbols_RefSymbols, int Gaina, int Gainb, int Offset, int RefConvFunction, int RefInstance, int Order, _I_O_deviceRow _parent_I_O_deviceRowByI_ODevice_I_OSymbols_RefDevice, float Gainaf, float Gainbf, float Offsetf, int PhysicalOrder) {
                _I_O_SymbolsRow rowI_O_SymbolsRow = ((_I_O_SymbolsRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {null,
                        Gaina,
                        Gainb,
                        Offset,
                        RefConvFunction,
                        RefInstance,
                        Order,
                        null,
                        Gainaf,
                        Gainbf,
                        Offsetf,
                        PhysicalOrder};
                if ((_parentSymbolsRowBySymbols_I_OSymbols_RefSymbols != null)) {
                    columnValuesArray[0] = _parentSymbolsRowBySymbols_I_OSymbols_RefSymbols[1];
                }
                if ((_parent_I_O_deviceRowByI_ODevice_I_OSymbols_RefDevice != null)) {
                    columnValuesArray[7] = _parent_I_O_deviceRowByI_ODevice_I_OSymbols_RefDevice[0];
                }
                rowI_O_SymbolsRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowI_O_SymbolsRow);
                return rowI_O_SymbolsRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow FindByRefSymbols(int RefSymbols) {
                return ((_I_O_SymbolsRow)(this.Rows.Find(new object[] {
                            RefSymbols})));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                _I_O_SymbolsDataTable cln = ((_I_O_SymbolsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new _I_O_SymbolsDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnGaina = base.Columns["Gaina"];
                this.columnGainb = base.Columns["Gainb"];
                this.columnOffset = base.Columns["Offset"];
                this.columnRefConvFunction = base.Columns["RefConvFunction"];
                this.columnRefInstance = base.Columns["RefInstance"];
                this.columnOrder = base.Columns[OrderColumnName];
                this.columnRefDevice = base.Columns["RefDevice"];
                this.columnGainaf = base.Columns["Gainaf"];
                this.columnGainbf = base.Columns["Gainbf"];
                this.columnOffsetf = base.Columns["Offsetf"];
                this.columnPhysicalOrder = base.Columns["PhysicalOrder"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnGaina = new global::System.Data.DataColumn("Gaina", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGaina);
                this.columnGainb = new global::System.Data.DataColumn("Gainb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainb);
                this.columnOffset = new global::System.Data.DataColumn("Offset", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOffset);
                this.columnRefConvFunction = new global::System.Data.DataColumn("RefConvFunction", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefConvFunction);
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                this.columnOrder = new global::System.Data.DataColumn(OrderColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefDevice = new global::System.Data.DataColumn("RefDevice", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDevice);
                this.columnGainaf = new global::System.Data.DataColumn("Gainaf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainaf);
                this.columnGainbf = new global::System.Data.DataColumn("Gainbf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGainbf);
                this.columnOffsetf = new global::System.Data.DataColumn("Offsetf", typeof(float), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOffsetf);
                this.columnPhysicalOrder = new global::System.Data.DataColumn("PhysicalOrder", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnPhysicalOrder);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnRefSymbols}, true));
                this.columnRefSymbols.AllowDBNull = false;
                this.columnRefSymbols.Unique = true;
                this.ExtendedProperties.Add("Generator_TableVarName", "_tableI_O_Symbols");
                this.ExtendedProperties.Add("Generator_UserTableName", "I/O Symbols");
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public _I_O_SymbolsRow New_I_O_SymbolsRow() {
                return ((_I_O_SymbolsRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new _I_O_SymbolsRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(_I_O_SymbolsRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.apn != null)) {
                    this.apn(this, new _I_O_SymbolsRowChangeEvent(((_I_O_SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.apm != null)) {
                    this.apm(this, new _I_O_SymbolsRowChangeEvent(((_I_O_SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.apq != null)) {
                    this.apq(this, new _I_O_SymbolsRowChangeEvent(((_I_O_SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.apo != null)) {
                    this.apo(this, new _I_O_SymbolsRowChangeEvent(((_I_O_SymbolsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void Remove_I_O_SymbolsRow(_I_O_SymbolsRow row) {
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
                attribute2.FixedValue = "_I_O_SymbolsDataTable";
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
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class DimensionDataTable : global::System.Data.TypedTableBase<DimensionRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            private global::System.Data.DataColumn columns_GUID;
            
            private global::System.Data.DataColumn columnRefSymbols;
            
            private global::System.Data.DataColumn columnStart;
            
            private global::System.Data.DataColumn columnEnd;
            
            private global::System.Data.DataColumn columnOrder;
            
            private DimensionRowChangeEventHandler DimensionRowChangingEvent;
            
            private DimensionRowChangeEventHandler DimensionRowChangedEvent;
            
            private DimensionRowChangeEventHandler DimensionRowDeletingEvent;
            
            private DimensionRowChangeEventHandler DimensionRowDeletedEvent;

            /// <summary>
            ///Represents the parent constraint for the <see cref="ZalveLia.Acf.DataImport.IAcfDataConstraintSource.PrimaryKeyConstraint"/> property.
            ///</summary>
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                get
                {
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint
                    (
                        this, false,
                        new global::System.Data.DataColumn[] { s_GUIDColumn }
                    );
                }
            }

            /// <summary>
            ///Represents the child constraints for the <see cref="ZalveLia.Acf.DataImport.IAcfDataConstraintSource.ForeignKeyConstraints"/> property.
            ///</summary>
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints
            {
                get
                {
                    return new[]
                    {
                        CreateForeignKeyCascade
                        (
                            this, ((ProjectStructure)this.DataSet).Symbols,
                            ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional,
                            new global::System.Data.DataColumn[] { RefSymbolsColumn }
                        ),
                    };
                }
            }

            /// <summary>
            ///Represents the parent key constraint for the <see cref="ZalveLia.Acf.DataImport.IAcfDataConstraintSource.RelevantKeyConstraint"/> property.
            ///</summary>
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint
            {
                get
                {
                    return NoRelevantKeyConstraint;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DimensionDataTable() {
                this.TableName = "Dimension";
                this.BeginInit();
                this.InitClass();
                this.EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal DimensionDataTable(global::System.Data.DataTable table) {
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
            protected DimensionDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn s_GUIDColumn {
                get {
                    return this.columns_GUID;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefSymbolsColumn {
                get {
                    return this.columnRefSymbols;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn StartColumn {
                get {
                    return this.columnStart;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn EndColumn {
                get {
                    return this.columnEnd;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OrderColumn {
                get {
                    return this.columnOrder;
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
            public DimensionRow this[int index] {
                get {
                    return ((DimensionRow)(this.Rows[index]));
                }
            }
            
            public event DimensionRowChangeEventHandler DimensionRowChanging {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                add {
                    DimensionRowChangeEventHandler a = this.DimensionRowChangingEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowChangingEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                remove {
                    DimensionRowChangeEventHandler a = this.DimensionRowChangingEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowChangingEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }
            
            /// <summary>
            ///Represents the method that handles the <see cref="DimensionRowChanged"/> event.
            ///</summary>
            public event DimensionRowChangeEventHandler DimensionRowChanged {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                add {
                    DimensionRowChangeEventHandler a = this.DimensionRowChangedEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowChangedEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                remove {
                    DimensionRowChangeEventHandler a = this.DimensionRowChangedEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowChangedEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }
            
            /// <summary>
            ///Represents the method that handles the <see cref="DimensionRowDeleting"/> event.
            ///</summary>
            public event DimensionRowChangeEventHandler DimensionRowDeleting {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                add {
                    DimensionRowChangeEventHandler a = this.DimensionRowDeletingEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowDeletingEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                remove {
                    DimensionRowChangeEventHandler a = this.DimensionRowDeletingEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowDeletingEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }
            
            /// <summary>
            ///Represents the method that handles the <see cref="DimensionRowDeleted"/> event.
            ///</summary>
            public event DimensionRowChangeEventHandler DimensionRowDeleted {
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                add {
                    DimensionRowChangeEventHandler a = this.DimensionRowDeletedEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Combine(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowDeletedEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
                [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
                remove {
                    DimensionRowChangeEventHandler a = this.DimensionRowDeletedEvent;
                    DimensionRowChangeEventHandler b;
                    do {
                        b = a;
                        DimensionRowChangeEventHandler c = ((global::ZalveLia.ObviFen.ProjectStructure.DimensionRowChangeEventHandler)(global::System.Delegate.Remove(b, value)));
                        a = global::System.Threading.Interlocked.CompareExchange(ref this.DimensionRowDeletedEvent, c, b);
                    }
                    while ((object)a != (object)b);
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddDimensionRow(DimensionRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DimensionRow AddDimensionRow(System.Guid s_GUID, SymbolsRow parentSymbolsRowBySymbols_Dimension_RefSymbols, int Start, int End, int Order) {
                DimensionRow rowDimensionRow = ((DimensionRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        s_GUID,
                        null,
                        Start,
                        End,
                        Order};
                if ((parentSymbolsRowBySymbols_Dimension_RefSymbols != null)) {
                    columnValuesArray[1] = parentSymbolsRowBySymbols_Dimension_RefSymbols[1];
                }
                rowDimensionRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowDimensionRow);
                return rowDimensionRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                DimensionDataTable cln = ((DimensionDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new DimensionDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefSymbols = base.Columns["RefSymbols"];
                this.columnStart = base.Columns["Start"];
                this.columnEnd = base.Columns["End"];
                this.columnOrder = base.Columns[OrderColumnName];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefSymbols = new global::System.Data.DataColumn("RefSymbols", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbols);
                this.columnStart = new global::System.Data.DataColumn("Start", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStart);
                this.columnEnd = new global::System.Data.DataColumn("End", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnd);
                this.columnOrder = new global::System.Data.DataColumn(OrderColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columns_GUID.AllowDBNull = false;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public DimensionRow NewDimensionRow() {
                return ((DimensionRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new DimensionRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(DimensionRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.DimensionRowChangedEvent != null)) {
                    this.DimensionRowChangedEvent(this, new DimensionRowChangeEvent(((DimensionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.DimensionRowChangingEvent != null)) {
                    this.DimensionRowChangingEvent(this, new DimensionRowChangeEvent(((DimensionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.DimensionRowDeletedEvent != null)) {
                    this.DimensionRowDeletedEvent(this, new DimensionRowChangeEvent(((DimensionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.DimensionRowDeletingEvent != null)) {
                    this.DimensionRowDeletingEvent(this, new DimensionRowChangeEvent(((DimensionRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveDimensionRow(DimensionRow row) {
                this.Rows.Remove(row);
            }
        }
    }
}
