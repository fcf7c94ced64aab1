/*
 * Defines two typed tables of the ProjectStructure data set. The first holds an auto-numbered
 * RefExportedBindingVar key beside RefSymbol and a group reference. The second holds string
 * values, each under its own auto-numbered RefInstance key and linked to such a key and to a
 * VarNetPara row. Each table creates its columns in InitClass and re-binds its column fields by
 * name in InitVars after cloning or deserialization, so the typed accessors match the table's
 * columns. Rows.Add runs the OnRowChanging and OnRowChanged overrides, which pass the base
 * notifications on to typed handlers. The second table also reports a primary key and two foreign
 * keys to the Acf data import interface, reading the sibling tables from its owning
 * ProjectStructure.
 */
#pragma warning disable 1591

namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        public partial class ExportedBindingVarsDataTable : global::System.Data.TypedTableBase<ExportedBindingVarsRow>, global::ZalveLia.Acf.DataImport.IAcfDataConstraintSource {

            #region Representation of ExportedBindingVarsRowChanged event

            /// <summary>
            ///Occurs when the <see cref="Event_ExportedBindingVarsRowChanging"/> event of any row of this table has been changed.
            ///</summary>
            public event ExportedBindingVarsRowChangeEventHandler ExportedBindingVarsRowChanged {
                // Adds the handler to the art delegate, which OnRowChanged invokes after the base
                // RowChanged notification has run.
                add {
                    this.art += value;
                }
                // Removing a handler that was never added leaves art unchanged, as with any
                // delegate subtraction.
                remove {
                    this.art -= value;
                }
            }
            #endregion

            #region Representation of ExportedBindingVarsRowDeleting event

            /// <summary>
            ///Occurs when any row of this table is marked for deletion.
            ///</summary>
            public event ExportedBindingVarsRowChangeEventHandler ExportedBindingVarsRowDeleting {
                // Handlers collect in aru, which OnRowDeleting invokes once the base deleting
                // notification has run, while the row is still in the table.
                add {
                    this.aru += value;
                }
                remove {
                    this.aru -= value;
                }
            }
            #endregion

            #region Representation of ExportedBindingVarsRowDeleted event

            /// <summary>
            ///Occurs when a row of this table has been marked for deletion and deletion has completed.
            ///</summary>
            public event ExportedBindingVarsRowChangeEventHandler ExportedBindingVarsRowDeleted {
                // Handlers collect in arv, which OnRowDeleted invokes after the base deleted
                // notification.
                add {
                    this.arv += value;
                }
                remove {
                    this.arv -= value;
                }
            }
            #endregion
            /// <summary>
            /// Looks the three columns up by name in the existing Columns collection instead of
            /// creating them, so after Clone the fields point at the copy's columns. A name absent
            /// from the collection yields null, and that field then stays null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                // The column name comes from a constant, so this lookup and the column built in
                // InitClass share one name.
                this.columnRefExportedBindingGroup = base.Columns[InstanceOfResNetParaRefExportedBindingGroupColumnName];
                this.columnRefSymbol = base.Columns["RefSymbol"];
                this.columnRefExportedBindingVar = base.Columns["RefExportedBindingVar"];
            }
            /// <summary>
            /// Creates the three int columns in order RefExportedBindingGroup, RefSymbol,
            /// RefExportedBindingVar; this order fixes their positions 0, 1 and 2 in every
            /// ItemArray and in indexer access by number.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnRefExportedBindingGroup = new global::System.Data.DataColumn(InstanceOfResNetParaRefExportedBindingGroupColumnName, typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingGroup);
                this.columnRefSymbol = new global::System.Data.DataColumn("RefSymbol", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefSymbol);
                this.columnRefExportedBindingVar = new global::System.Data.DataColumn("RefExportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingVar);
                // Passing true makes RefExportedBindingVar the table's primary key, which
                // Rows.Find in FindByRefExportedBindingVar depends on; adding a second row with an
                // existing key throws a ConstraintException.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnRefExportedBindingVar}, true));
                // With seed -1 and step -1, rows created in this table get keys -1, -2, -3 and so
                // on in creation order.
                this.columnRefExportedBindingVar.AutoIncrement = true;
                this.columnRefExportedBindingVar.AutoIncrementSeed = -1;
                this.columnRefExportedBindingVar.AutoIncrementStep = -1;
                // The key may never be DBNull; the auto-number fills it on NewRow, so callers need
                // not set it.
                this.columnRefExportedBindingVar.AllowDBNull = false;
                this.columnRefExportedBindingVar.Unique = true;
            }
            
            /// <summary>
            ///Adds a <see cref="ExportedBindingVarsRow"/> row to the DataTable.
            ///</summary>
            ///<remarks>
            ///None.
            ///</remarks>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddExportedBindingVarsRow(ExportedBindingVarsRow row) {
                // Rows.Add throws if the row already belongs to a table or if its key repeats one
                // already present, and it raises the changing and changed notifications with
                // action Add.
                this.Rows.Add(row);
            }
            
            /// <summary>
            ///Adds a new <see cref="ExportedBindingVarsRow"/> row to the DataTable.
            ///</summary>
            ///<param name="parentExportedBindingGroupsRowByExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup">Represents the "Exported Binding Groups_Exported Binding Vars_Ref Exported Binding Group" relation loaded column</param>
            ///<param name="RefSymbol">Represents the <see cref="RefSymbolColumn"/> column.</param>
            ///<returns>Returns the new row instance.</returns>
            ///<remarks>
            ///None.
            ///</remarks>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ExportedBindingVarsRow AddExportedBindingVarsRow(ExportedBindingGroupsRow parentExportedBindingGroupsRowByExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup, int RefSymbol) {
                // NewRow already assigns the next auto-increment key, for example -1 for the first
                // row in an empty table.
                ExportedBindingVarsRow rowExportedBindingVarsRow = ((ExportedBindingVarsRow)(this.NewRow()));
                // A null entry in ItemArray leaves that column's current value, so position 2
                // keeps the auto-number from NewRow and position 0 stays DBNull unless a parent is
                // given.
                object[] columnValuesArray = new object[] {
                        null,
                        RefSymbol,
                        null};
                // Without a parent row the group reference stays DBNull.
                if ((parentExportedBindingGroupsRowByExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup != null)) {
                    // Copies the value at column position 4 of the parent group row into
                    // RefExportedBindingGroup.
                    columnValuesArray[0] = parentExportedBindingGroupsRowByExportedBindingGroups_ExportedBindingVars_RefExportedBindingGroup[4];
                }
                rowExportedBindingVarsRow.ItemArray = columnValuesArray;
                // The row enters the table only here, after all values are set, so handlers see
                // the final values.
                this.Rows.Add(rowExportedBindingVarsRow);
                return rowExportedBindingVarsRow;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ExportedBindingVarsRow FindByRefExportedBindingVar(int RefExportedBindingVar) {
                // Searches by the primary key set in InitClass and returns null when no row has
                // that key, for example FindByRefExportedBindingVar(-5) in a table holding keys -1
                // to -3.
                return ((ExportedBindingVarsRow)(this.Rows.Find(new object[] {
                            RefExportedBindingVar})));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                // base.Clone builds the copy through CreateInstance and copies the schema but no
                // rows; InitVars then re-binds the column fields of the copy.
                ExportedBindingVarsDataTable cln = ((ExportedBindingVarsDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                // Gives DataTable a typed instance to fill when it clones or copies this table.
                return new ExportedBindingVarsDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public ExportedBindingVarsRow NewExportedBindingVarsRow() {
                return ((ExportedBindingVarsRow)(this.NewRow()));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // Makes NewRow and every row the table creates an ExportedBindingVarsRow, which
                // the casts in this class rely on.
                return new ExportedBindingVarsRow(builder);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                // Tells the typed table base which row type this table holds.
                return typeof(ExportedBindingVarsRow);
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                // The base call raises the untyped RowChanged event first; typed handlers in art
                // run afterwards, and only when at least one is attached.
                base.OnRowChanged(e);
                if ((this.art != null)) {
                    this.art(this, new ExportedBindingVarsRowChangeEvent(((ExportedBindingVarsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowChanging(e);
                // Forwards the changing notification to the handlers held in ars, casting the row
                // to the typed row; because this runs before the change is applied, a handler that
                // throws cancels it.
                if ((this.ars != null)) {
                    this.ars(this, new ExportedBindingVarsRowChangeEvent(((ExportedBindingVarsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleted(e);
                // Runs after the base deleted notification; the row passed on is in the Deleted
                // state, so reading its current values throws a DeletedRowInaccessibleException.
                if ((this.arv != null)) {
                    this.arv(this, new ExportedBindingVarsRowChangeEvent(((ExportedBindingVarsRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                base.OnRowDeleting(e);
                // Runs while the row can still be read, so handlers in aru can inspect its values
                // before deletion completes.
                if ((this.aru != null)) {
                    this.aru(this, new ExportedBindingVarsRowChangeEvent(((ExportedBindingVarsRow)(e.Row)), e.Action));
                }
            }
            
            /// <summary>
            ///Removes a <see cref="ExportedBindingVarsRow"/> row from the DataTable.
            ///</summary>
            ///<param name="row">The <see cref="ExportedBindingVarsRow"/> representing the row to be removed.</param>
            ///<remarks>
            ///None.
            ///</remarks>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void RemoveExportedBindingVarsRow(ExportedBindingVarsRow row) {
                // Rows.Remove deletes the row and accepts the change at once, so no Deleted row
                // state is kept for a later update.
                this.Rows.Remove(row);
            }
            
            /// <summary>
            /// Builds the XML schema type for this table and registers the ProjectStructure schema
            /// in xs, unless xs already holds a byte-identical copy of it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public static global::System.Xml.Schema.XmlSchemaComplexType GetTypedTableSchema(global::System.Xml.Schema.XmlSchemaSet xs) {
                global::System.Xml.Schema.XmlSchemaComplexType type = new global::System.Xml.Schema.XmlSchemaComplexType();
                global::System.Xml.Schema.XmlSchemaSequence sequence = new global::System.Xml.Schema.XmlSchemaSequence();
                // A new ProjectStructure instance supplies the namespace and the serializable
                // schema used below.
                ProjectStructure ds = new ProjectStructure();
                // The first wildcard accepts zero to unbounded elements from the XML Schema
                // namespace, validated laxly, so an inline schema may appear.
                global::System.Xml.Schema.XmlSchemaAny any1 = new global::System.Xml.Schema.XmlSchemaAny();
                any1.Namespace = "http://www.w3.org/2001/XMLSchema";
                any1.MinOccurs = new decimal(0);
                any1.MaxOccurs = decimal.MaxValue;
                any1.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any1);
                // The second wildcard requires at least one element in the diffgram namespace,
                // which carries the row data.
                global::System.Xml.Schema.XmlSchemaAny any2 = new global::System.Xml.Schema.XmlSchemaAny();
                any2.Namespace = "urn:schemas-microsoft-com:xml-diffgram-v1";
                any2.MinOccurs = new decimal(1);
                any2.ProcessContents = global::System.Xml.Schema.XmlSchemaContentProcessing.Lax;
                sequence.Items.Add(any2);
                // The fixed namespace and tableTypeName attributes let a reader match this type to
                // the data set and the table class.
                global::System.Xml.Schema.XmlSchemaAttribute attribute1 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute1.Name = "namespace";
                attribute1.FixedValue = ds.Namespace;
                type.Attributes.Add(attribute1);
                global::System.Xml.Schema.XmlSchemaAttribute attribute2 = new global::System.Xml.Schema.XmlSchemaAttribute();
                attribute2.Name = "tableTypeName";
                attribute2.FixedValue = "ExportedBindingVarsDataTable";
                type.Attributes.Add(attribute2);
                type.Particle = sequence;;
                global::System.Xml.Schema.XmlSchema dsSchema = ds.GetSchemaSerializable();
                // Comparison only starts when xs already holds some schema in the same target
                // namespace; otherwise the schema is added directly.
                if (xs.Contains(dsSchema.TargetNamespace)) {
                    global::System.IO.MemoryStream s1 = new global::System.IO.MemoryStream();
                    global::System.IO.MemoryStream s2 = new global::System.IO.MemoryStream();
                    try {
                        global::System.Xml.Schema.XmlSchema schema = null;
                        // Serializes the data set schema once into s1, the reference for
                        // comparison against each candidate.
                        dsSchema.Write(s1);
                        for (global::System.Collections.IEnumerator schemas = xs.Schemas(dsSchema.TargetNamespace).GetEnumerator(); schemas.MoveNext(); ) {
                            schema = ((global::System.Xml.Schema.XmlSchema)(schemas.Current));
                            // Truncates s2 so each candidate schema is written into an empty
                            // stream.
                            s2.SetLength(0);
                            schema.Write(s2);
                            // A difference in length rules out a match before any byte is read.
                            if ((s1.Length == s2.Length)) {
                                s1.Position = 0;
                                s2.Position = 0;
                                // Reads both streams in step and stops at the first unequal byte
                                // or when s1 reaches its end.
                                for (; ((s1.Position != s1.Length) 
                                            && (s1.ReadByte() == s2.ReadByte())); ) {
                                    ;
                                }
                                // Reaching the end of s1 counts as a match, and the type is
                                // returned without adding a second copy to xs.
                                if ((s1.Position == s1.Length)) {
                                    return type;
                                }
                            }
                        }
                    }
                    finally {
                        // The finally block closes both streams on every path, including the early
                        // return.
                        if ((s1 != null)) {
                            s1.Close();
                        }
                        if ((s2 != null)) {
                            s2.Close();
                        }
                    }
                }
                // When no candidate matched, the data set schema is added to xs.
                xs.Add(dsSchema);
                return type;
            }
        }
        
        /// <summary>
        ///Represents the strongly named DataTable class.
        ///</summary>
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        [global::System.Xml.Serialization.XmlSchemaProviderAttribute("GetTypedTableSchema")]
        [global::System.Serializable()]
        public partial class Instance_of_Exported_VarNetParaDataTable : global::System.Data.TypedTableBase<Instance_of_Exported_VarNetParaRow>, global::ZalveLia.Acf.DataImport.IAcfDataConstraintSource {

            /// <summary>
            /// Column fields are created by InitClass or found by name in InitVars, and the four
            /// public column properties below return them.
            /// </summary>
            private global::System.Data.DataColumn columnRefExportedBindingVar;
            
            private global::System.Data.DataColumn columnRefVarNetPara;
            
            private global::System.Data.DataColumn columnValue;
            
            private global::System.Data.DataColumn columnRefInstance;

            #region Custom Class Members for Acf Data Import
            /// <summary>
            /// Builds a new constraint object on every read, naming RefInstance as the key column;
            /// the true flag is passed as given.
            /// </summary>
            public global::ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint PrimaryKeyConstraint
            {
                get
                {
                    return new global::ZalveLia.Acf.DataImport.AcfDataPrimaryKeyConstraint(this, true, new global::System.Data.DataColumn[] {this.RefInstanceColumn});
                }
            }

            /// <summary>
            /// Casts DataSet to ProjectStructure on every read, so the table must belong to a
            /// ProjectStructure; if it belongs to no data set, the cast yields null and reading the
            /// sibling table throws.
            /// </summary>
            public global::ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] ForeignKeyConstraints
            {
                get
                {
                    // The first entry links RefExportedBindingVar to ExportedBindingVars through
                    // the cascade helper, while the second links RefVarNetPara to VarNetPara
                    // through the plain helper.
                    return new global::ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint[] {
                        ProjectStructure.CreateForeignKeyCascade(this, ((ProjectStructure) this.DataSet).ExportedBindingVars, global::ZalveLia.Acf.DataImport.AcfDataForeignKeyConstraint.Unconditional, new global::System.Data.DataColumn[] {this.RefExportedBindingVarColumn}),
                        ProjectStructure.CreateForeignKey(this, ((ProjectStructure) this.DataSet).VarNetPara, new global::System.Data.DataColumn[] {this.RefVarNetParaColumn})
                    };
                }
            }

            public global::ZalveLia.Acf.DataImport.AcfDataRelevantKeyConstraint RelevantKeyConstraint
            {
                get
                {
                    // Returns the shared ProjectStructure.NoRelevantKeyConstraint value instead of
                    // building one for this table.
                    return ProjectStructure.NoRelevantKeyConstraint;
                }
            }
            #endregion
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Instance_of_Exported_VarNetParaDataTable() {
                // TableName is set before InitClass, and column creation sits between BeginInit
                // and EndInit.
                this.TableName = "Instance of Exported VarNetPara";
                BeginInit();
                InitClass();
                EndInit();
            }
            
            /// <summary>
            /// Copies table-level settings from an untyped table but creates no columns, so the
            /// column fields stay null until InitVars binds them.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal Instance_of_Exported_VarNetParaDataTable(global::System.Data.DataTable table) {
                this.TableName = table.TableName;
                // CaseSensitive, Locale and Namespace are copied only when they differ from the
                // data set's, so matching values stay inherited rather than fixed on this table;
                // table.DataSet must be non-null here.
                if ((table.CaseSensitive != table.DataSet.CaseSensitive)) {
                    this.CaseSensitive = table.CaseSensitive;
                }
                if ((table.Locale.ToString() != table.DataSet.Locale.ToString())) {
                    this.Locale = table.Locale;
                }
                if ((table.Namespace != table.DataSet.Namespace)) {
                    this.Namespace = table.Namespace;
                }
                // Prefix and MinimumCapacity are copied whatever their values.
                this.Prefix = table.Prefix;
                this.MinimumCapacity = table.MinimumCapacity;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected Instance_of_Exported_VarNetParaDataTable(global::System.Runtime.Serialization.SerializationInfo info, global::System.Runtime.Serialization.StreamingContext context) : 
                    base(info, context) {
                // The base constructor restores columns from the serialized data, and InitVars
                // then binds the typed fields to them.
                this.InitVars();
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefExportedBindingVarColumn {
                get {
                    return this.columnRefExportedBindingVar;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefVarNetParaColumn {
                get {
                    return this.columnRefVarNetPara;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn ValueColumn {
                get {
                    return this.columnValue;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public global::System.Data.DataColumn RefInstanceColumn {
                get {
                    return this.columnRefInstance;
                }
            }
            
            /// <summary>
            /// Hidden from property browsers; it returns the same number as Rows.Count.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            [global::System.ComponentModel.Browsable(false)]
            public int Count {
                get {
                    return this.Rows.Count;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Instance_of_Exported_VarNetParaRow this[int index] {
                get {
                    return ((Instance_of_Exported_VarNetParaRow)(this.Rows[index]));
                }
            }
            #region Representation of Instance_of_Exported_VarNetParaRowChanging event

            /// <summary>
            ///Occurs when the <see cref="Event_Instance_of_Exported_VarNetParaRowChanging"/> event of any row of this table is about to be changed.
            ///</summary>
            public event Instance_of_Exported_VarNetParaRowChangeEventHandler Instance_of_Exported_VarNetParaRowChanging;
            #endregion

            #region Representation of Instance_of_Exported_VarNetParaRowChanged event

            /// <summary>
            ///Occurs when the <see cref="Event_Instance_of_Exported_VarNetParaRowChanging"/> event of any row of this table has been changed.
            ///</summary>
            public event Instance_of_Exported_VarNetParaRowChangeEventHandler Instance_of_Exported_VarNetParaRowChanged;
            #endregion

            #region Representation of Instance_of_Exported_VarNetParaRowDeleting event

            /// <summary>
            ///Occurs when any row of this table is marked for deletion.
            ///</summary>
            public event Instance_of_Exported_VarNetParaRowChangeEventHandler Instance_of_Exported_VarNetParaRowDeleting;
            #endregion

            #region Representation of Instance_of_Exported_VarNetParaRowDeleted event

            /// <summary>
            ///Occurs when a row of this table has been marked for deletion and deletion has completed.
            ///</summary>
            public event Instance_of_Exported_VarNetParaRowChangeEventHandler Instance_of_Exported_VarNetParaRowDeleted;
            #endregion
            
            /// <summary>
            ///Adds a <see cref="Instance_of_Exported_VarNetParaRow"/> row to the DataTable.
            ///</summary>
            ///<remarks>
            ///None.
            ///</remarks>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public void AddInstance_of_Exported_VarNetParaRow(Instance_of_Exported_VarNetParaRow row) {
                // Rows.Add throws if the row already belongs to a table, repeats an existing
                // RefInstance, or holds a Value longer than 255 characters.
                this.Rows.Add(row);
            }
            
            /// <summary>
            ///Adds a new <see cref="Instance_of_Exported_VarNetParaRow"/> row to the DataTable.
            ///</summary>
            ///<param name="parentExportedBindingVarsRowByExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar">Represents the "Exported Binding Vars_Exported_ Var Net Para_Ref Exported Binding Var" relation loaded column</param>
            ///<param name="parentVarNetParaRowByVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara">Represents the "Var Net Para_Exported_ Var Net Para_Ref Var Net Para" relation loaded column</param>
            ///<param name="Value">Represents the <see cref="ValueColumn"/> column.</param>
            ///<returns>Returns the new row instance.</returns>
            ///<remarks>
            ///None.
            ///</remarks>
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Instance_of_Exported_VarNetParaRow AddInstance_of_Exported_VarNetParaRow(ExportedBindingVarsRow parentExportedBindingVarsRowByExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar, VarNetParaRow parentVarNetParaRowByVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara, string Value) {
                // NewRow gives the row the next RefInstance key, for example -2 when one row has
                // already been created.
                Instance_of_Exported_VarNetParaRow instance_of_Exported_VarNetParaRowBuilder = ((Instance_of_Exported_VarNetParaRow)(this.NewRow()));
                // Positions follow InitClass: 0 RefExportedBindingVar, 1 RefVarNetPara, 2 Value, 3
                // RefInstance; the null at 3 keeps the auto-number from NewRow.
                object[] columnValuesArray = new object[] {
                        null,
                        null,
                        Value,
                        null};
                if ((parentExportedBindingVarsRowByExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar != null)) {
                    // Position 2 of an ExportedBindingVarsRow is its RefExportedBindingVar key, so
                    // a parent with key -3 gives this row RefExportedBindingVar -3.
                    columnValuesArray[0] = parentExportedBindingVarsRowByExportedBindingVars_InstanceOfExportedVarNetPara_RefExportedBindingVar[2];
                }
                if ((parentVarNetParaRowByVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara != null)) {
                    // Copies the value at position 0 of the VarNetPara parent; without that parent
                    // the column stays DBNull.
                    columnValuesArray[1] = parentVarNetParaRowByVarNetPara_InstanceOfExportedVarNetPara_RefVarNetPara[0];
                }
                instance_of_Exported_VarNetParaRowBuilder.ItemArray = columnValuesArray;
                // Adding checks the unique key and Value length, then raises the typed changing
                // and changed events.
                this.Rows.Add(instance_of_Exported_VarNetParaRowBuilder);
                return instance_of_Exported_VarNetParaRowBuilder;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Instance_of_Exported_VarNetParaRow FindByRefInstance(int RefInstance) {
                // Looks up by the RefInstance primary key and returns null when no row matches.
                return ((Instance_of_Exported_VarNetParaRow)(this.Rows.Find(new object[] {
                            RefInstance})));
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            public override global::System.Data.DataTable Clone() {
                // The copy has the same columns and no rows; InitVars points its fields at those
                // columns.
                Instance_of_Exported_VarNetParaDataTable cln = ((Instance_of_Exported_VarNetParaDataTable)(base.Clone()));
                cln.InitVars();
                return cln;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataTable CreateInstance() {
                return new Instance_of_Exported_VarNetParaDataTable();
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            internal void InitVars() {
                // Binds by name; a column missing from Columns leaves its field null.
                this.columnRefExportedBindingVar = base.Columns["RefExportedBindingVar"];
                this.columnRefVarNetPara = base.Columns["RefVarNetPara"];
                this.columnValue = base.Columns["Value"];
                this.columnRefInstance = base.Columns["RefInstance"];
            }

            [global::System.Diagnostics.DebuggerNonUserCode()]
            private void InitClass() {
                this.columnRefExportedBindingVar = new global::System.Data.DataColumn("RefExportedBindingVar", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefExportedBindingVar);
                this.columnRefVarNetPara = new global::System.Data.DataColumn("RefVarNetPara", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefVarNetPara);
                this.columnValue = new global::System.Data.DataColumn("Value", typeof(string), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnValue);
                this.columnRefInstance = new global::System.Data.DataColumn("RefInstance", typeof(int), null, global::System.Data.MappingType.Element);
                base.Columns.Add(this.columnRefInstance);
                // Passing true makes RefInstance the primary key, which FindByRefInstance depends
                // on.
                this.Constraints.Add(new global::System.Data.UniqueConstraint("Constraint1", new global::System.Data.DataColumn[] {
                                this.columnRefInstance}, true));
                // A Value longer than 255 characters throws an ArgumentException when it is set.
                this.columnValue.MaxLength = 255;
                // Keys count down from -1 by -1, so the third row created gets -3; the key cannot
                // be DBNull and must be unique.
                this.columnRefInstance.AutoIncrement = true;
                this.columnRefInstance.AutoIncrementSeed = -1;
                this.columnRefInstance.AutoIncrementStep = -1;
                this.columnRefInstance.AllowDBNull = false;
                this.columnRefInstance.Unique = true;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            public Instance_of_Exported_VarNetParaRow NewInstance_of_Exported_VarNetParaRow() {
                return ((Instance_of_Exported_VarNetParaRow)(this.NewRow()));
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Data.DataRow NewRowFromBuilder(global::System.Data.DataRowBuilder builder) {
                // Every row this table creates is an Instance_of_Exported_VarNetParaRow, which the
                // casts in the event overrides rely on.
                return new Instance_of_Exported_VarNetParaRow(builder);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override global::System.Type GetRowType() {
                return typeof(Instance_of_Exported_VarNetParaRow);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanged(global::System.Data.DataRowChangeEventArgs e) {
                // Typed handlers run after the untyped RowChanged event, and only when one is
                // attached.
                base.OnRowChanged(e);
                if ((this.Instance_of_Exported_VarNetParaRowChanged != null)) {
                    this.Instance_of_Exported_VarNetParaRowChanged(this, new Instance_of_Exported_VarNetParaRowChangeEvent(((Instance_of_Exported_VarNetParaRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowChanging(global::System.Data.DataRowChangeEventArgs e) {
                // Runs before the change is applied; a typed handler that throws stops the change.
                base.OnRowChanging(e);
                if ((this.Instance_of_Exported_VarNetParaRowChanging != null)) {
                    this.Instance_of_Exported_VarNetParaRowChanging(this, new Instance_of_Exported_VarNetParaRowChangeEvent(((Instance_of_Exported_VarNetParaRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleted(global::System.Data.DataRowChangeEventArgs e) {
                // The row is already in the Deleted state here, so handlers cannot read its
                // current values.
                base.OnRowDeleted(e);
                if ((this.Instance_of_Exported_VarNetParaRowDeleted != null)) {
                    this.Instance_of_Exported_VarNetParaRowDeleted(this, new Instance_of_Exported_VarNetParaRowChangeEvent(((Instance_of_Exported_VarNetParaRow)(e.Row)), e.Action));
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCode()]
            protected override void OnRowDeleting(global::System.Data.DataRowChangeEventArgs e) {
                // Handlers run before deletion completes and can still read the row's values.
                base.OnRowDeleting(e);
                if ((this.Instance_of_Exported_VarNetParaRowDeleting != null)) {
                    this.Instance_of_Exported_VarNetParaRowDeleting(this, new Instance_of_Exported_VarNetParaRowChangeEvent(((Instance_of_Exported_VarNetParaRow)(e.Row)), e.Action));
                }
            }
        }
    }
}

#pragma warning restore 1591
