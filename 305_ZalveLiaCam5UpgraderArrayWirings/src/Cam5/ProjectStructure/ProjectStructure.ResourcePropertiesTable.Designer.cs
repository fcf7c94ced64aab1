namespace ZalveLia.Cam5.Upgrader.ArrayWirings.Cam5.ProjectStructure {
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {

        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        public partial class Resource_propertiesDataTable : global::System.Data.TypedTableBase<Resource_propertiesRow> {
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn FBDBehaviorModeColumn {
                get {
                    return this.columnFBDBehaviorMode;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn FunctionInternalStateEnableColumn {
                get {
                    return this.columnFunctionInternalStateEnable;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn TypeEmbedSourceColumn {
                get {
                    return this.columnTypeEmbedSource;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn CyUsTimingColumn {
                get {
                    return this.columnCyUsTiming;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn IsDisableAccessFBLocalVarColumn {
                get {
                    return this.columnIsDisableAccessFBLocalVar;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn OnlineBehaviorColumn {
                get {
                    return this.columnOnlineBehavior;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn OnlineMaxExtraPousColumn {
                get {
                    return this.columnOnlineMaxExtraPous;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn OnlineMemorySfcColumn {
                get {
                    return this.columnOnlineMemorySfc;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn ReduceBooleanExpressionEvaluationColumn {
                get {
                    return this.columnReduceBooleanExpressionEvaluation;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn EnhancedOnlineChangeVersionColumn {
                get {
                    return this.columnEnhancedOnlineChangeVersion;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn MemoryIOStructuresColumn {
                get {
                    return this.columnMemoryIOStructures;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public global::System.Data.DataColumn IsIndirectBitAccessValidationColumn {
                get {
                    return this.columnIsIndirectBitAccessValidation;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Resource_propertiesRow this[int index] {
                get {
                    return ((Resource_propertiesRow)(this.Rows[index]));
                }
            }

            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowChanging;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowChanged;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowDeleting;
            
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public event Resource_propertiesRowChangeEventHandler Resource_propertiesRowDeleted;

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public void AddResource_propertiesRow(Resource_propertiesRow row) {
                this.Rows.Add(row);
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Resource_propertiesRow AddResource_propertiesRow(ResourcesRow parentResourcesRowByResources_ResourceProperties_RefResource, bool Test, bool TrigCycles, int CyTiming, bool DeErrors, int NbStErrors, bool ExecMode, bool EmbedTable, int TypeEmbedTable, bool EmbedSource, bool SimulationCode, int SFCGain, int SFCOffset, bool EmbeddedSFC, bool ReadableImage, bool RealImage, bool LocExp, bool Unlab, bool AriOpe, bool BooOpe, bool BooExp, bool GloExp, bool VarCpy, bool UnCod, bool MapFile, bool DumpPOU, bool DumpConfiguration, bool DumpNetwork, bool CompileIncrementally, bool LinkIncrementally, int RefDefaultNetwork, bool CheckArray, bool ArrStr, int OnLineMemory, int OnLineMemoryVariable, string MemRetain, bool EnableCVT, int FBDBehaviorMode, bool FunctionInternalStateEnable, int TypeEmbedSource, int CyUsTiming, bool IsDisableAccessFBLocalVar, int OnlineBehavior, int OnlineMaxExtraPous, int OnlineMemorySfc, bool ReduceBooleanExpressionEvaluation, int EnhancedOnlineChangeVersion, int MemoryIOStructures, bool IsIndirectBitAccessValidation) {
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
						EnableCVT,
						FBDBehaviorMode,
						FunctionInternalStateEnable,
						TypeEmbedSource,
						CyUsTiming,
						IsDisableAccessFBLocalVar,
						OnlineBehavior,
						OnlineMaxExtraPous,
						OnlineMemorySfc,
						ReduceBooleanExpressionEvaluation,
						EnhancedOnlineChangeVersion,
						MemoryIOStructures,
						IsIndirectBitAccessValidation};
                if ((parentResourcesRowByResources_ResourceProperties_RefResource != null)) {
                    columnValuesArray[0] = parentResourcesRowByResources_ResourceProperties_RefResource[0];
                }
                rowResource_propertiesRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowResource_propertiesRow);
                return rowResource_propertiesRow;
            }

            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public override global::System.Data.DataTable Clone() {
                Resource_propertiesDataTable cln = ((Resource_propertiesDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Resource_propertiesDataTable();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            internal void InitVars() {
                this.columnRefResource = base.Columns["RefResource"];
                this.columnTest = base.Columns["Test"];
                this.columnTrigCycles = base.Columns["TrigCycles"];
                this.columnCyTiming = base.Columns["CyTiming"];
                this.columnDeErrors = base.Columns["DeErrors"];
                this.columnNbStErrors = base.Columns["NbStErrors"];
                this.columnExecMode = base.Columns["ExecMode"];
                this.columnEmbedTable = base.Columns["EmbedTable"];
                this.columnTypeEmbedTable = base.Columns["TypeEmbedTable"];
                this.columnEmbedSource = base.Columns["EmbedSource"];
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
                this.columnEnableCVT = base.Columns["EnableCVT"];
                this.columnFBDBehaviorMode = base.Columns["FBDBehaviorMode"];
                this.columnFunctionInternalStateEnable = base.Columns["FunctionInternalStateEnable"];
                this.columnTypeEmbedSource = base.Columns["TypeEmbedSource"];
                this.columnCyUsTiming = base.Columns["CyUsTiming"];
                this.columnIsDisableAccessFBLocalVar = base.Columns["IsDisableAccessFBLocalVar"];
                this.columnOnlineBehavior = base.Columns["OnlineBehavior"];
                this.columnOnlineMaxExtraPous = base.Columns["OnlineMaxExtraPous"];
                this.columnOnlineMemorySfc = base.Columns["OnlineMemorySfc"];
                this.columnReduceBooleanExpressionEvaluation = base.Columns["ReduceBooleanExpressionEvaluation"];
                this.columnEnhancedOnlineChangeVersion = base.Columns["EnhancedOnlineChangeVersion"];
                this.columnMemoryIOStructures = base.Columns["MemoryIOStructures"];
                this.columnIsIndirectBitAccessValidation = base.Columns["IsIndirectBitAccessValidation"];
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            private void InitClass() {
                this.columnRefResource = new global::System.Data.DataColumn("RefResource", typeof(int), null, global::System.Data.MappingType.Element);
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
                this.columnEnableCVT = new global::System.Data.DataColumn("EnableCVT", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnableCVT);
                this.columnFBDBehaviorMode = new global::System.Data.DataColumn("FBDBehaviorMode", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFBDBehaviorMode);
                this.columnFunctionInternalStateEnable = new global::System.Data.DataColumn("FunctionInternalStateEnable", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnFunctionInternalStateEnable);
                this.columnTypeEmbedSource = new global::System.Data.DataColumn("TypeEmbedSource", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnTypeEmbedSource);
                this.columnCyUsTiming = new global::System.Data.DataColumn("CyUsTiming", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCyUsTiming);
                this.columnIsDisableAccessFBLocalVar = new global::System.Data.DataColumn("IsDisableAccessFBLocalVar", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsDisableAccessFBLocalVar);
                this.columnOnlineBehavior = new global::System.Data.DataColumn("OnlineBehavior", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineBehavior);
                this.columnOnlineMaxExtraPous = new global::System.Data.DataColumn("OnlineMaxExtraPous", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineMaxExtraPous);
                this.columnOnlineMemorySfc = new global::System.Data.DataColumn("OnlineMemorySfc", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOnlineMemorySfc);
                this.columnReduceBooleanExpressionEvaluation = new global::System.Data.DataColumn("ReduceBooleanExpressionEvaluation", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnReduceBooleanExpressionEvaluation);
                this.columnEnhancedOnlineChangeVersion = new global::System.Data.DataColumn("EnhancedOnlineChangeVersion", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnEnhancedOnlineChangeVersion);
                this.columnMemoryIOStructures = new global::System.Data.DataColumn("MemoryIOStructures", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnMemoryIOStructures);
                this.columnIsIndirectBitAccessValidation = new global::System.Data.DataColumn("IsIndirectBitAccessValidation", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIsIndirectBitAccessValidation);
                this.columnMemRetain.MaxLength = 128;
                this.columnReduceBooleanExpressionEvaluation.DefaultValue = ((object)(false));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            public Resource_propertiesRow NewResource_propertiesRow() {
                return ((Resource_propertiesRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Resource_propertiesRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override global::System.Type GetRowType() {
                return typeof(Resource_propertiesRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Resource_propertiesRowChanged != null)) {
                    this.Resource_propertiesRowChanged(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.Resource_propertiesRowChanging != null)) {
                    this.Resource_propertiesRowChanging(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "4.0.0.0")]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.Resource_propertiesRowDeleted != null)) {
                    this.Resource_propertiesRowDeleted(this, new Resource_propertiesRowChangeEvent(((Resource_propertiesRow)(e.Row)), e.Action));
                }
            }
        }
    }
}
#pragma warning restore 1591
