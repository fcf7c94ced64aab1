namespace ZalveLia.ObviFen {
    using System;
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.Serializable()]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Functions_and_FB_ParametersDataTable : global::System.Data.TypedTableBase<Functions_and_FB_ParametersRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {
            
            private global::System.Data.DataColumn columnRefParameter;
            
            private global::System.Data.DataColumn columnRefPOUs;
            
            private global::System.Data.DataColumn columnName;
            
            private global::System.Data.DataColumn columnOrder;
            
            private global::System.Data.DataColumn columnRefDefType;
            
            private global::System.Data.DataColumn columnRefParDirection;
            
            private global::System.Data.DataColumn columnShortName;
            
            private global::System.Data.DataColumn columnExtend;
            
            private global::System.Data.DataColumn columnNbMaxExtend;
            
            private global::System.Data.DataColumn columnSingleTextLine;
            
            private global::System.Data.DataColumn columnStringSize;
            
            private global::System.Data.DataColumn columnRefParamInstance;
            
            private global::System.Data.DataColumn columnInitValue;
            
            private global::System.Data.DataColumn columnRefLibrary;

            #region >> Constructor.

            /// <summary>
            /// Create a new <see cref="Functions_and_FB_ParametersDataTable" />.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Functions_and_FB_ParametersDataTable() {
                TableName = "Functions and FB Parameters";
                BeginInit();
                InitClass();
                EndInit();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal Functions_and_FB_ParametersDataTable(global::System.Data.DataTable table) {
                TableName = table.TableName;
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    Namespace = table.Namespace;
                }
                Prefix = table.Prefix;
                MinimumCapacity = table.MinimumCapacity;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected Functions_and_FB_ParametersDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                this.InitVars();
            }
            #endregion

            #region >> Columns.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefParameterColumn {
                get {
                    return columnRefParameter;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefPOUsColumn {
                get {
                    return columnRefPOUs;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn NameColumn {
                get {
                    return columnName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn OrderColumn {
                get {
                    return columnOrder;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefDefTypeColumn {
                get {
                    return columnRefDefType;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefParDirectionColumn {
                get {
                    return columnRefParDirection;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ShortNameColumn {
                get {
                    return columnShortName;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ExtendColumn {
                get {
                    return columnExtend;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn NbMaxExtendColumn {
                get {
                    return columnNbMaxExtend;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn SingleTextLineColumn {
                get {
                    return columnSingleTextLine;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn StringSizeColumn {
                get {
                    return columnStringSize;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefParamInstanceColumn {
                get {
                    return columnRefParamInstance;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn InitValueColumn {
                get {
                    return columnInitValue;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefLibraryColumn {
                get {
                    return columnRefLibrary;
                }
            }
            #endregion

            #region >> Accessor.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Functions_and_FB_ParametersRow this[int index] {
                get {
                    return ((Functions_and_FB_ParametersRow)(this.Rows[index]));
                }
            }
            #endregion

            #region >> Event handlers.

            public event Functions_and_FB_ParametersRowChangeEventHandler Functions_and_FB_ParametersRowChanging;
            
            public event Functions_and_FB_ParametersRowChangeEventHandler Functions_and_FB_ParametersRowChanged;
            
            public event Functions_and_FB_ParametersRowChangeEventHandler Functions_and_FB_ParametersRowDeleting;

            public event Functions_and_FB_ParametersRowChangeEventHandler Functions_and_FB_ParametersRowDeleted;
            #endregion

            #region >> Finders.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddFunctions_and_FB_ParametersRow(Functions_and_FB_ParametersRow row) {
                this.Rows.Add(row);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Functions_and_FB_ParametersRow AddFunctions_and_FB_ParametersRow(POUsRow parentPOUsRowByPOUs_FunctionsAndFBParameters_RefPOUs, string Name, int Order, int RefDefType, int RefParDirection, string ShortName, int Extend, int NbMaxExtend, string SingleTextLine, int StringSize, int RefParamInstance, string InitValue, int RefLibrary) {
                Functions_and_FB_ParametersRow rowFunctions_and_FB_ParametersRow = ((Functions_and_FB_ParametersRow)(this.NewRow()));
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        Name,
                        Order,
                        RefDefType,
                        RefParDirection,
                        ShortName,
                        Extend,
                        NbMaxExtend,
                        SingleTextLine,
                        StringSize,
                        RefParamInstance,
                        InitValue,
                        RefLibrary};
                if ((parentPOUsRowByPOUs_FunctionsAndFBParameters_RefPOUs != null)) {
                    columnValuesArray[1] = parentPOUsRowByPOUs_FunctionsAndFBParameters_RefPOUs[0];
                }
                rowFunctions_and_FB_ParametersRow.ItemArray = columnValuesArray;
                this.Rows.Add(rowFunctions_and_FB_ParametersRow);
                return rowFunctions_and_FB_ParametersRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Functions_and_FB_ParametersRow FindByRefParameter(int RefParameter) {
                return ((Functions_and_FB_ParametersRow)(this.Rows.Find(new object[] {
                            RefParameter})));
            }
            #endregion

            #region >> Clone.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                Functions_and_FB_ParametersDataTable cln = ((Functions_and_FB_ParametersDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            #endregion

            #region >> CreateInstance.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Functions_and_FB_ParametersDataTable();
            }
            #endregion

            #region >> InitVar.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                columnRefParameter = base.Columns["RefParameter"];
                columnRefPOUs = base.Columns["RefPOUs"];
                columnName = base.Columns["Name"];
                columnOrder = base.Columns[OrderColumnName];
                columnRefDefType = base.Columns["RefDefType"];
                columnRefParDirection = base.Columns["RefParDirection"];
                columnShortName = base.Columns["ShortName"];
                columnExtend = base.Columns["Extend"];
                columnNbMaxExtend = base.Columns["NbMaxExtend"];
                columnSingleTextLine = base.Columns["SingleTextLine"];
                columnStringSize = base.Columns["StringSize"];
                columnRefParamInstance = base.Columns["RefParamInstance"];
                columnInitValue = base.Columns["InitValue"];
                columnRefLibrary = base.Columns["RefLibrary"];
            }
            #endregion

            #region >> InitClass.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnRefParameter = new global::System.Data.DataColumn("RefParameter", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParameter);
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnName = new global::System.Data.DataColumn("Name", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnName);
                this.columnOrder = new global::System.Data.DataColumn(OrderColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefDefType = new global::System.Data.DataColumn("RefDefType", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefDefType);
                this.columnRefParDirection = new global::System.Data.DataColumn("RefParDirection", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParDirection);
                this.columnShortName = new global::System.Data.DataColumn("ShortName", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnShortName);
                this.columnExtend = new global::System.Data.DataColumn("Extend", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnExtend);
                this.columnNbMaxExtend = new global::System.Data.DataColumn("NbMaxExtend", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnNbMaxExtend);
                this.columnSingleTextLine = new global::System.Data.DataColumn("SingleTextLine", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSingleTextLine);
                this.columnStringSize = new global::System.Data.DataColumn("StringSize", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStringSize);
                this.columnRefParamInstance = new global::System.Data.DataColumn("RefParamInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefParamInstance);
                this.columnInitValue = new global::System.Data.DataColumn("InitValue", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitValue);
                this.columnRefLibrary = new global::System.Data.DataColumn("RefLibrary", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefLibrary);
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnRefParameter}, true));

                #region >> Tuning.

                this.columnRefParameter.AutoIncrement = true;
                this.columnRefParameter.AutoIncrementSeed = -1;
                this.columnRefParameter.AutoIncrementStep = -1;
                this.columnRefParameter.AllowDBNull = false;
                this.columnRefParameter.Unique = true;
                this.columnName.MaxLength = 128;
                this.columnShortName.MaxLength = 128;
                this.columnSingleTextLine.MaxLength = 255;
                this.columnInitValue.MaxLength = 536870910;
                #endregion // Tuning.
            }
            #endregion

            #region >> Factory.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Functions_and_FB_ParametersRow NewFunctions_and_FB_ParametersRow() {
                return ((Functions_and_FB_ParametersRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Functions_and_FB_ParametersRow(builder);
            }
            #endregion

            #region >> UseRow.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(Functions_and_FB_ParametersRow);
            }
            #endregion

            #region >> OnRowChanged.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.Functions_and_FB_ParametersRowChanged != null)) {
                    this.Functions_and_FB_ParametersRowChanged(this, new Functions_and_FB_ParametersRowChangeEvent(((Functions_and_FB_ParametersRow)(e.Row)), e.Action));
                }
            }
            #endregion

            #region >> Constraints.

            /// <summary>
            /// Gets the primary key constraints for <see cref="Functions_and_FB_ParametersRow" />.
            /// </summary>
            public ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint {
                get {
                    return new ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, this.RefParameterColumn);
                }
            }

            /// <summary>
            /// Gets the foreign key constraints for <see cref="Functions_and_FB_ParametersRow" />.
            /// </summary>
            public ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints {
                get {
                    ProjectStructure dataSet = (ProjectStructure)this.DataSet;
                    return new ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[]
                        {
                            ProjectStructure.CreateForeignKeyInherited(this, dataSet.POUs, ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, this.RefPOUsColumn),
                            ProjectStructure.CreateForeignKey(this, dataSet.POUs, this.IsRefPOUs, this.RefDefTypeColumn),
                            ProjectStructure.CreateForeignKey(this, dataSet.Definition_type, this.IsRefDefinitionType, this.RefDefTypeColumn),
                            ProjectStructure.CreateForeignKey(this, dataSet.Libraries, this.RefLibraryColumn),
                        };
                }
            }

            private bool IsRefPOUs(object[] rowValues)
            {
                if (this.IsRefLibrary(rowValues))
                    return false;
                int column = this.Columns.IndexOf(this.RefParamInstanceColumn); 
                var parType = (Isa5VariableTypeModifier)rowValues[column];
                return parType == Isa5VariableTypeModifier.POUInstance;
            }

            private bool IsRefDefinitionType(object[] rowValues)
            {
                if (this.IsRefLibrary(rowValues))
                    return false;
                int column = this.Columns.IndexOf(this.RefParamInstanceColumn);
                var parType = (Isa5VariableTypeModifier)rowValues[column];
                return parType == Isa5VariableTypeModifier.Variable;
            }

            private bool IsRefLibrary(object[] rowValues)
            {
                int column = this.Columns.IndexOf(this.RefLibraryColumn);
                var isLibraryDefined = rowValues[column] != System.DBNull.Value && (int) rowValues[column] != 0;
                return isLibraryDefined;
            }

            /// <summary>
            /// Gets the relevant key constraint for <see cref="Functions_and_FB_ParametersRow" />.
            /// </summary>
            public ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint {
                get {
                    return new ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint(this, this.Transformation, this.RefPOUsColumn, this.NameColumn);
                }
            }
            private void Transformation(object[] rowValues)
            {
                var column = this.Columns.IndexOf(this.NameColumn);
                rowValues[column] = ProjectStructure.MakeUniqueName(rowValues, column);
            }
            #endregion
        }


        public partial class Function_blocksDataTable : global::System.Data.TypedTableBase<Function_blocksRow>, ZalveLia.Acf.DataImport.IAcfDataConstraintSource {

            #region >> Clone.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                Function_blocksDataTable cln = ((Function_blocksDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            #endregion

            #region >> CreateInstance.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Function_blocksDataTable();
            }
            #endregion

            #region >> InitVar.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                this.columns_GUID = base.Columns["s_GUID"];
                this.columnRefPOUs = base.Columns["RefPOUs"];
                this.columnIdentifierNb = base.Columns["IdentifierNb"];
                this.columnHelp = base.Columns["Help"];
                this.columnKeyword = base.Columns["Keyword"];
                this.columnInitInstance = base.Columns["InitInstance"];
                this.columnOrder = base.Columns[OrderColumnName];
                this.columnRefFather = base.Columns["RefFather"];
                this.columnSFCFactor = base.Columns["SFCFactor"];
                this.columnSymbMonExtraBytes = base.Columns["SymbMonExtraBytes"];
                this.columnCRC = base.Columns["CRC"];
                this.columnStrCRC = base.Columns["StrCRC"];
            }
            #endregion

            #region >> InitClass.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columns_GUID = new global::System.Data.DataColumn("s_GUID", typeof(global::System.Guid), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columns_GUID);
                this.columnRefPOUs = new global::System.Data.DataColumn("RefPOUs", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefPOUs);
                this.columnIdentifierNb = new global::System.Data.DataColumn("IdentifierNb", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnIdentifierNb);
                this.columnHelp = new global::System.Data.DataColumn("Help", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnHelp);
                this.columnKeyword = new global::System.Data.DataColumn("Keyword", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnKeyword);
                this.columnInitInstance = new global::System.Data.DataColumn("InitInstance", typeof(bool), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnInitInstance);
                this.columnOrder = new global::System.Data.DataColumn(OrderColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnOrder);
                this.columnRefFather = new global::System.Data.DataColumn("RefFather", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefFather);
                this.columnSFCFactor = new global::System.Data.DataColumn("SFCFactor", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSFCFactor);
                this.columnSymbMonExtraBytes = new global::System.Data.DataColumn("SymbMonExtraBytes", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnSymbMonExtraBytes);
                this.columnCRC = new global::System.Data.DataColumn("CRC", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnCRC);
                this.columnStrCRC = new global::System.Data.DataColumn("StrCRC", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnStrCRC);

                #region >> Tuning.

                this.columnHelp.MaxLength = 255;
                this.columnKeyword.MaxLength = 128;
                this.columnStrCRC.MaxLength = 536870910;
                #endregion // Tuning.
            }
            #endregion

            #region >> Factory.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Function_blocksRow NewFunction_blocksRow() {
                return ((Function_blocksRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                return new Function_blocksRow(builder);
            }
            #endregion

            #region >> UseRow.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(Function_blocksRow);
            }
            #endregion

            #region >> OnRowChanged.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanged(e);
                if ((this.aox != null)) {
                    this.aox(this, new Function_blocksRowChangeEvent(((Function_blocksRow)(e.Row)), e.Action));
                }
            }
            #endregion

            #region >> OnRowChanging.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                if ((this.aow != null)) {
                    this.aow(this, new Function_blocksRowChangeEvent(((Function_blocksRow)(e.Row)), e.Action));
                }
            }
            #endregion

            #region >> OnRowDeleted.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                if ((this.aoz != null)) {
                    this.aoz(this, new Function_blocksRowChangeEvent(((Function_blocksRow)(e.Row)), e.Action));
                }
            }
            #endregion

            #region >> OnRowDeleting.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                if ((this.aoy != null)) {
                    this.aoy(this, new Function_blocksRowChangeEvent(((Function_blocksRow)(e.Row)), e.Action));
                }
            }
            #endregion

            #region >> Remove.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveFunction_blocksRow(Function_blocksRow row) {
                this.Rows.Remove(row);
            }
            #endregion

            #region >> Schema.

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType tableType = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                ProjectStructure dataSet = new ProjectStructure();

                global::System.Xml.Schema.XmlSchemaAny schemaAny = new global::System.Xml.Schema.XmlSchemaAny();
                schemaAny.Namespace = "http://www.w3.org/2001/XMLSchema";
                schemaAny.MinOccurs = 0m;
                schemaAny.MaxOccurs = decimal.MaxValue;
                schemaAny.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(schemaAny);

                global::System.Xml.Schema.XmlSchemaAny diffgramAny = new global::System.Xml.Schema.XmlSchemaAny();
                diffgramAny.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                diffgramAny.MinOccurs = 1m;
                diffgramAny.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(diffgramAny);

                global::System.Xml.Schema.XmlSchemaAttribute namespaceAttribute = new global::System.Xml.Schema.XmlSchemaAttribute();
                namespaceAttribute.Name = "namespace";
                namespaceAttribute.FixedValue = dataSet.Namespace;
                tableType.Attributes.Add(namespaceAttribute);

                global::System.Xml.Schema.XmlSchemaAttribute typeNameAttribute = new global::System.Xml.Schema.XmlSchemaAttribute();
                typeNameAttribute.Name = "tableTypeName";
                typeNameAttribute.FixedValue = "Function_blocksDataTable";
                tableType.Attributes.Add(typeNameAttribute);

                tableType.Particle = sequence;

                global::System.Xml.Schema.XmlSchema dataSetSchema = dataSet.GetSchemaSerializable();
                if (xs.Contains(dataSetSchema.TargetNamespace)) {
                    using (global::System.IO.MemoryStream ownStream = new global::System.IO.MemoryStream())
                    using (global::System.IO.MemoryStream otherStream = new global::System.IO.MemoryStream()) {
                        dataSetSchema.Write(ownStream);
                        foreach (global::System.Xml.Schema.XmlSchema existing in xs.Schemas(dataSetSchema.TargetNamespace)) {
                            otherStream.SetLength(0);
                            existing.Write(otherStream);
                            if (ownStream.Length != otherStream.Length) {
                                continue;
                            }
                            ownStream.Position = 0;
                            otherStream.Position = 0;
                            while (ownStream.Position != ownStream.Length && ownStream.ReadByte() == otherStream.ReadByte()) {
                            }
                            if (ownStream.Position == ownStream.Length) {
                                return tableType;
                            }
                        }
                    }
                }
                xs.Add(dataSetSchema);
                return tableType;
            }
            #endregion
        }
    }
}
