namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class Resource_propertiesDataTable : global::System.Data.TypedTableBase<Resource_propertiesRow>, global::ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn DumpNetworkColumn {
                get {
                    return this.columnDumpNetwork;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CompileIncrementallyColumn {
                get {
                    return this.columnCompileIncrementally;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn LinkIncrementallyColumn {
                get {
                    return this.columnLinkIncrementally;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn RefDefaultNetworkColumn {
                get {
                    return this.columnRefDefaultNetwork;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CheckArrayColumn {
                get {
                    return this.columnCheckArray;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn ArrStrColumn {
                get {
                    return this.columnArrStr;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OnLineMemoryColumn {
                get {
                    return this.columnOnLineMemory;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OnLineMemoryVariableColumn {
                get {
                    return this.columnOnLineMemoryVariable;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn MemRetainColumn {
                get {
                    return this.columnMemRetain;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FunctionInternalStateEnableColumn {
                get {
                    return this.columnFunctionInternalStateEnable;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn FBDBehaviorModeColumn {
                get {
                    return this.columnFBDBehaviorMode;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn OnlineBehaviorColumn {
                get {
                    return this.columnOnlineBehavior;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn CyUsTimingColumn {
                get {
                    return this.columnCyUsTiming;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public global::System.Data.DataColumn IsDisableAccessFBLocalVarColumn
            {
                get
                {
                    return this.columnIsDisableAccessFBLocalVar;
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
            public Resource_propertiesRow this[int index] {
                get {
                    return ((Resource_propertiesRow)(this.Rows[index]));
                }
            }
            
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowChanging;
            
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowChanged;
            
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowDeleting;
            
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowDeleted;
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void AddResource_propertiesRow(Resource_propertiesRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Resource_propertiesRow AddResource_propertiesRow(ResourcesRow parentResourcesRowByResources_ResourceProperties_RefResource, bool Test, bool TrigCycles, int CyTiming, bool DeErrors, int NbStErrors, bool ExecMode, bool EmbedTable, int TypeEmbedTable, bool EmbedSource, int TypeEmbedSource, bool SimulationCode, int SFCGain, int SFCOffset, bool EmbeddedSFC, bool ReadableImage, bool RealImage, bool LocExp, bool Unlab, bool AriOpe, bool BooOpe, bool BooExp, bool GloExp, bool VarCpy, bool UnCod, bool MapFile, bool DumpPOU, bool DumpConfiguration, bool DumpNetwork, bool CompileIncrementally, bool LinkIncrementally, int RefDefaultNetwork, bool CheckArray, bool ArrStr, int OnLineMemory, int OnLineMemoryVariable, string MemRetain, bool FunctionInternalStateEnable, int FBDBehaviorMode, int OnlineBehavior, int CyUsTiming, bool IsDisableAccessFBLocalVar) {
                Resource_propertiesRow rowResource_propertiesRow = ((Resource_propertiesRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        Test,
                        TrigCycles,
                        CyTiming,
                        DeErrors,
                        NbStErrors,
                        ExecMode,
                        EmbedTable,
                        TypeEmbedTable,
                        EmbedSource,
                        TypeEmbedSource,
                        SimulationCode,
                        SFCGain,
                        SFCOffset,
                        EmbeddedSFC,
                        ReadableImage,
                        RealImage,
                        LocExp,
                        Unlab,
                        AriOpe,
                        BooOpe,
                        BooExp,
                        GloExp,
                        VarCpy,
                        UnCod,
                        MapFile,
                        DumpPOU,
                        DumpConfiguration,
                        DumpNetwork,
                        CompileIncrementally,
                        LinkIncrementally,
                        RefDefaultNetwork,
                        CheckArray,
                        ArrStr,
                        OnLineMemory,
                        OnLineMemoryVariable,
                        MemRetain,
                        FunctionInternalStateEnable,
                        FBDBehaviorMode,
                        OnlineBehavior,
                        CyUsTiming,
                        IsDisableAccessFBLocalVar};
                if ((parentResourcesRowByResources_ResourceProperties_RefResource != null)) {
                    columnValuesArray[0] = parentResourcesRowByResources_ResourceProperties_RefResource[0];
                }
                rowResource_propertiesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowResource_propertiesRow);
                return rowResource_propertiesRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public override global::System.Data.DataTable Clone() {
                Resource_propertiesDataTable cln = ((Resource_propertiesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Resource_propertiesDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal void InitVars() {
                this.columnRefResource = base.Columns[ProjectStructure.Resource_propertiesDataTable.RefResourceColumnName];
                this.columnTest = base.Columns["Test"];
                this.columnTrigCycles = base.Columns["TrigCycles"];
                this.columnCyTiming = base.Columns["CyTiming"];
                this.columnDeErrors = base.Columns["DeErrors"];
                this.columnNbStErrors = base.Columns["NbStErrors"];
                this.columnExecMode = base.Columns["ExecMode"];
                this.columnEmbedTable = base.Columns["EmbedTable"];
                this.columnTypeEmbedTable = base.Columns["TypeEmbedTable"];
                this.columnEmbedSource = base.Columns["EmbedSource"];
                this.columnTypeEmbedSource = base.Columns["TypeEmbedSource"];
                this.columnSimulationCode = base.Columns["SimulationCode"];
                this.columnSFCGain = base.Columns["SFCGain"];
                this.columnSFCOffset = base.Columns["SFCOffset"];
                this.columnEmbeddedSFC = base.Columns["EmbeddedSFC"];
                this.columnReadableImage = base.Columns["ReadableImage"];
                this.columnRealImage = base.Columns["RealImage"];
                this.columnLocExp = base.Columns["LocExp"];
                this.columnUnlab = base.Columns["Unlab"];
                this.columnAriOpe = base.Columns["AriOpe"];
                this.columnBooOpe = base.Columns["BooOpe"];
                this.columnBooExp = base.Columns["BooExp"];
                this.columnGloExp = base.Columns["GloExp"];
                this.columnVarCpy = base.Columns["VarCpy"];
                this.columnUnCod = base.Columns["UnCod"];
                this.columnMapFile = base.Columns["MapFile"];
                this.columnDumpPOU = base.Columns["DumpPOU"];
                this.columnDumpConfiguration = base.Columns["DumpConfiguration"];
                this.columnDumpNetwork = base.Columns["DumpNetwork"];
                this.columnCompileIncrementally = base.Columns["CompileIncrementally"];
                this.columnLinkIncrementally = base.Columns["LinkIncrementally"];
                this.columnRefDefaultNetwork = base.Columns["RefDefaultNetwork"];
                this.columnCheckArray = base.Columns["CheckArray"];
                this.columnArrStr = base.Columns["ArrStr"];
                this.columnOnLineMemory = base.Columns["OnLineMemory"];
                this.columnOnLineMemoryVariable = base.Columns["OnLineMemoryVariable"];
                this.columnMemRetain = base.Columns["MemRetain"];
                this.columnFunctionInternalStateEnable = base.Columns["FunctionInternalStateEnable"];
                this.columnFBDBehaviorMode = base.Columns["FBDBehaviorMode"];
                this.columnOnlineBehavior = base.Columns["OnlineBehavior"];
                this.columnCyUsTiming = base.Columns["CyUsTiming"];
                this.columnIsDisableAccessFBLocalVar = base.Columns["IsDisableAccessFBLocalVar"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn(ProjectStructure.Resource_propertiesDataTable.RefResourceColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefResource);
                this.columnTest = new global::System.Data.DataColumn("Test", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTest);
                this.columnTrigCycles = new global::System.Data.DataColumn("TrigCycles", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTrigCycles);
                this.columnCyTiming = new global::System.Data.DataColumn("CyTiming", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCyTiming);
                this.columnDeErrors = new global::System.Data.DataColumn("DeErrors", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDeErrors);
                this.columnNbStErrors = new global::System.Data.DataColumn("NbStErrors", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbStErrors);
                this.columnExecMode = new global::System.Data.DataColumn("ExecMode", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExecMode);
                this.columnEmbedTable = new global::System.Data.DataColumn("EmbedTable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmbedTable);
                this.columnTypeEmbedTable = new global::System.Data.DataColumn("TypeEmbedTable", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTypeEmbedTable);
                this.columnEmbedSource = new global::System.Data.DataColumn("EmbedSource", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmbedSource);
                this.columnTypeEmbedSource = new global::System.Data.DataColumn("TypeEmbedSource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTypeEmbedSource);
                this.columnSimulationCode = new global::System.Data.DataColumn("SimulationCode", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSimulationCode);
                this.columnSFCGain = new global::System.Data.DataColumn("SFCGain", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSFCGain);
                this.columnSFCOffset = new global::System.Data.DataColumn("SFCOffset", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSFCOffset);
                this.columnEmbeddedSFC = new global::System.Data.DataColumn("EmbeddedSFC", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEmbeddedSFC);
                this.columnReadableImage = new global::System.Data.DataColumn("ReadableImage", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReadableImage);
                this.columnRealImage = new global::System.Data.DataColumn("RealImage", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRealImage);
                this.columnLocExp = new global::System.Data.DataColumn("LocExp", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLocExp);
                this.columnUnlab = new global::System.Data.DataColumn("Unlab", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnlab);
                this.columnAriOpe = new global::System.Data.DataColumn("AriOpe", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnAriOpe);
                this.columnBooOpe = new global::System.Data.DataColumn("BooOpe", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBooOpe);
                this.columnBooExp = new global::System.Data.DataColumn("BooExp", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnBooExp);
                this.columnGloExp = new global::System.Data.DataColumn("GloExp", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnGloExp);
                this.columnVarCpy = new global::System.Data.DataColumn("VarCpy", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnVarCpy);
                this.columnUnCod = new global::System.Data.DataColumn("UnCod", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnUnCod);
                this.columnMapFile = new global::System.Data.DataColumn("MapFile", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMapFile);
                this.columnDumpPOU = new global::System.Data.DataColumn("DumpPOU", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDumpPOU);
                this.columnDumpConfiguration = new global::System.Data.DataColumn("DumpConfiguration", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDumpConfiguration);
                this.columnDumpNetwork = new global::System.Data.DataColumn("DumpNetwork", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnDumpNetwork);
                this.columnCompileIncrementally = new global::System.Data.DataColumn("CompileIncrementally", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCompileIncrementally);
                this.columnLinkIncrementally = new global::System.Data.DataColumn("LinkIncrementally", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnLinkIncrementally);
                this.columnRefDefaultNetwork = new global::System.Data.DataColumn("RefDefaultNetwork", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefaultNetwork);
                this.columnCheckArray = new global::System.Data.DataColumn("CheckArray", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCheckArray);
                this.columnArrStr = new global::System.Data.DataColumn("ArrStr", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnArrStr);
                this.columnOnLineMemory = new global::System.Data.DataColumn("OnLineMemory", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnLineMemory);
                this.columnOnLineMemoryVariable = new global::System.Data.DataColumn("OnLineMemoryVariable", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnLineMemoryVariable);
                this.columnMemRetain = new global::System.Data.DataColumn("MemRetain", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMemRetain);
                this.columnFunctionInternalStateEnable = new global::System.Data.DataColumn("FunctionInternalStateEnable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFunctionInternalStateEnable);
                this.columnFBDBehaviorMode = new global::System.Data.DataColumn("FBDBehaviorMode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFBDBehaviorMode);
                this.columnOnlineBehavior = new global::System.Data.DataColumn("OnlineBehavior", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineBehavior);
                this.columnCyUsTiming = new global::System.Data.DataColumn("CyUsTiming", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCyUsTiming);
                this.columnIsDisableAccessFBLocalVar = new global::System.Data.DataColumn("IsDisableAccessFBLocalVar", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsDisableAccessFBLocalVar);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Resource propertiesKey1", new global::System.Data.DataColumn[] {
                                this.columnRefResource}, false));
                this.columnRefResource.Unique = true;
                this.columnTypeEmbedSource.Caption = "TypeEmbedTable";
                this.columnMemRetain.MaxLength = 128;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Resource_propertiesRow NewResource_propertiesRow() {
                return ((Resource_propertiesRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Resource_propertiesRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override global::System.Type GetRowType() {
                return typeof(Resource_propertiesRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Resource_propertiesRowChanged != null)) {
                    this.Resource_propertiesRowChanged(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Resource_propertiesRowChanging != null)) {
                    this.Resource_propertiesRowChanging(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Resource_propertiesRowDeleted != null)) {
                    this.Resource_propertiesRowDeleted(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.Resource_propertiesRowDeleting != null)) {
                    this.Resource_propertiesRowDeleting(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void RemoveResource_propertiesRow(Resource_propertiesRow row) {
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
                attribute2.FixedValue = "Resource_propertiesDataTable";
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
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class POUsDataTable : global::System.Data.TypedTableBase<POUsRow>, global::ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            private global::System.Data.DataColumn columnRefPOUs;
            
            private global::System.Data.DataColumn columnName;
            
            private global::System.Data.DataColumn columnRefResource;
            
            private global::System.Data.DataColumn columnRefPOUtype;
            
            private global::System.Data.DataColumn columnSingleTextLine;
            
            private global::System.Data.DataColumn columnComment;
            
            private global::System.Data.DataColumn columnRefLanguage;
            
            private global::System.Data.DataColumn columnRefLocalization;
            
            private global::System.Data.DataColumn columnOrder;
            
            private global::System.Data.DataColumn columnEncrypted;
            
            private global::System.Data.DataColumn columnGenerateDebugInfo;
            
            private global::System.Data.DataColumn columnPassword;
            
            private global::System.Data.DataColumn columnUseResPassword;
            
            private global::System.Data.DataColumn columnGenerateSymbMon;
            
            private global::System.Data.DataColumn columnCustomFBD;
            
            private global::System.Data.DataColumn columnIs1499;
            
            private global::System.Data.DataColumn columnVSCStatus;
            
            private global::System.Data.DataColumn columnGroupName;
            
            private global::System.Data.DataColumn columnOnlineBehavior;
            
            private global::System.Data.DataColumn columnReadOnly;
            
            private global::System.Data.DataColumn columnRefPOUGroup;
            
            private global::System.Data.DataColumn columnIsInterrupt;
            
            private global::System.Data.DataColumn columnRefOriginalPOU;

            private void Transformation(object[] rowValues)
            {
                // Process Name column
                int idxName = this.Columns.IndexOf(NameColumn);
                rowValues[idxName] = ProjectStructure.MakeUniqueName(rowValues, idxName);
            }

            public global::ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                get
                {
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, new global::System.Data.DataColumn[] { this.RefPOUsColumn });
                }
            }

        }
    }
}

#pragma warning restore 1591
