/*
 * Defines the typed row classes of the ProjectStructure data set for interrupts, library
 * references, resource parameters and their values, resource code types, complex instance lists,
 * OEM parameter values and exported variable parameters. Typed properties read and write columns
 * through the owning table's column objects, with IsXNull and SetXNull pairs that test for or
 * store DBNull. Related rows are reached through relations looked up by name in the table's parent
 * or child relation collections on every access. The row classes other than the interrupt row
 * build one wrapper object for themselves on first request, cache it in a private field, and drop
 * it again when ResetWrapper is called. The library row also adds an integer order column to its
 * table when its wrapper is first built, and finds its owning project as the first project row
 * that is not deleted.
 */
namespace ZalveLia.ObviFen {
    
    
    /// <summary>
    ///Represents a strongly typed in-memory cache of data.
    ///</summary>
    public partial class ProjectStructure : global::System.Data.DataSet {
        public partial class InterruptRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Resolves the parent target through the relation named FK_Target_Interrupt, looked up
            /// by name each time; the getter returns null when no target row has a key matching
            /// this row, and the setter copies the given target's key values into this row's
            /// foreign-key columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["FK_Target_Interrupt"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Target_Interrupt"]);
                }
            }
            
            /// <summary>
            /// The relation name contains a space and must match the name the relation was
            /// registered under exactly; as with TargetRow, the getter returns null when no
            /// definition type row matches this row's key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Definition_typeRow Definition_typeRow {
                get {
                    return ((Definition_typeRow)(this.GetParentRow(this.Table.ParentRelations["FK_Definition type_Interrupt"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["FK_Definition type_Interrupt"]);
                }
            }
            
            /// <summary>
            /// The Is and Set pairs that follow each cover one column of the interrupt table: the
            /// Is method asks the DataRow whether the stored value is DBNull, and the Set method
            /// writes Convert.DBNull, which is how a DataRow marks a missing value, rather than a
            /// CLR null.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableInterrupt.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableInterrupt.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableInterrupt.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableInterrupt.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefDefTypeNull() {
                return this.IsNull(this.tableInterrupt.RefDefTypeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefDefTypeNull() {
                this[this.tableInterrupt.RefDefTypeColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTargetNull() {
                return this.IsNull(this.tableInterrupt.RefTargetColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTargetNull() {
                this[this.tableInterrupt.RefTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableInterrupt.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableInterrupt.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsStringSizeNull() {
                return this.IsNull(this.tableInterrupt.StringSizeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetStringSizeNull() {
                this[this.tableInterrupt.StringSizeColumn] = global::System.Convert.DBNull;
            }
            
            /// <summary>
            /// Returns the instance rows linked as children through the relation named
            /// FK_Interrupt_Instance of Interrupt. When the table has no child relation of that
            /// name the indexer yields null, and an empty array is returned instead of calling
            /// GetChildRows, so callers can iterate the result without a null check. The array cast
            /// works because GetChildRows builds its array from the child table's row type.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_InterruptRow[] GetInstance_of_InterruptRows() {
                if ((this.Table.ChildRelations["FK_Interrupt_Instance of Interrupt"] == null)) {
                    return new Instance_of_InterruptRow[0];
                }
                else {
                    return ((Instance_of_InterruptRow[])(this.GetChildRows(this.Table.ChildRelations["FK_Interrupt_Instance of Interrupt"])));
                }
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class LibrariesRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached wrapper for this row: null until GetWrapper first runs, and set back to null
            /// by ResetWrapper so that the following GetWrapper call builds a fresh one.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5LibraryReference _wrapper;

            /// <summary>
            /// Typed reference to the owning table, cast once in the constructor so the accessors
            /// below can reach its column objects without casting again.
            /// </summary>
            private LibrariesDataTable tableLibraries;
            
            /// <summary>
            /// Writes the default library file name into Name. It is internal and is not called
            /// from this row itself; until it or another write fills Name, the Name getter throws
            /// StrongTypingException whenever the column holds DBNull.
            /// </summary>
            internal void SetInitialValues() {
                this.Name = "PRJLIBRARY.MDB";
            }
            
            /// <summary>
            /// Ensures the table has the integer order column before the wrapper is created, then
            /// builds the wrapper, binds it to this row with SetRow, caches it and returns it. The
            /// column is added to the whole table, not just this row, with AllowDBNull false and
            /// DefaultValue 0; setting the default before Add is what lets a non-null column join a
            /// table that already holds rows, and those rows all read 0. For example, a table
            /// holding three library rows gains the column once and all three report Order 0 until
            /// changed.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5LibraryReference InitializeWrapper() {
                // The Contains test makes the column addition happen at most once per table:
                // wrappers built later for other rows, or rebuilt after ResetWrapper, skip this
                // branch.
                if ((this.Table.Columns.Contains(OrderColumnName) == false)) 
                {
                    System.Data.DataColumn orderColumn = new System.Data.DataColumn(OrderColumnName, typeof(int));
                    orderColumn.AllowDBNull = false;
                    orderColumn.DefaultValue = 0;
                    this.Table.Columns.Add(orderColumn);
                }
                _wrapper = new ZalveLia.ObviFen.Control.Isa5LibraryReference();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            /// <summary>
            /// Only the cached wrapper is discarded; the order column added by InitializeWrapper
            /// stays on the table and keeps its values.
            /// </summary>
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            /// <summary>
            /// Returns the cached wrapper, or builds it on first use, so two calls with no
            /// ResetWrapper between them return the same object. On the first call for any row of
            /// the table this is also the step that adds the order column.
            /// </summary>
            internal ZalveLia.ObviFen.Control.Isa5LibraryReference GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            /// <summary>
            /// Finds the owning project as the first row of the data set's Project table whose
            /// state is not Deleted; deleted rows are skipped because a deleted row's current
            /// values can no longer be read. No relation is used, so every library row in the data
            /// set gets the same project. With Project rows in the states Deleted then Unchanged,
            /// the second row is returned. Enumerable.First throws InvalidOperationException when
            /// no such row exists, for example when the Project table is empty or its only row is
            /// deleted. The cast requires this row's table to belong to a ProjectStructure.
            /// </summary>
            internal ProjectRow GetOwner() {
                ProjectStructure ds = (ProjectStructure)Table.DataSet;
                ProjectRow owner = global::System.Linq.Enumerable.First(ds.Project, row => row.RowState != System.Data.DataRowState.Deleted);
                return owner;
            }
            /// <summary>
            /// Reads and writes the column added by InitializeWrapper, by column name rather than
            /// through a typed column object. The DataRow indexer by name throws ArgumentException
            /// while no column of that name exists, so GetWrapper must have run for some row of
            /// this table first. When the column was added by InitializeWrapper it rejects DBNull,
            /// so the int cast in the getter meets a stored integer.
            /// </summary>
            public int Order
            {
                get { return (int)this[OrderColumnName]; }
                set { this[OrderColumnName] = value; }
            }
            /// <summary>
            /// Uses the same lookup by name, so it also throws while the order column is missing;
            /// once InitializeWrapper has added the column, DBNull cannot be stored in it and this
            /// returns false.
            /// </summary>
            public bool IsOrderNull()
            {
                return IsNull(OrderColumnName);
            }
            /// <summary>
            /// Rows are built by the DataTable through a DataRowBuilder; the constructor keeps the
            /// table cast to its typed class for the column accessors below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal LibrariesRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableLibraries = ((LibrariesDataTable)(this.Table));
            }
            
            /// <summary>
            /// This getter has no StrongTypingException wrapper: if the column holds DBNull, the
            /// int cast throws InvalidCastException directly, and this row offers no
            /// IsRefLibraryNull test.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefLibrary {
                get {
                    return ((int)(this[this.tableLibraries.RefLibraryColumn]));
                }
                set {
                    this[this.tableLibraries.RefLibraryColumn] = value;
                }
            }
            
            /// <summary>
            /// When the column holds DBNull, the failed cast is rethrown as StrongTypingException
            /// with the cast error as its inner exception; call IsNameNull first when the value may
            /// be missing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableLibraries.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'Libraries\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLibraries.NameColumn] = value;
                }
            }
            
            /// <summary>
            /// No default for FullPath is written by SetInitialValues, so on a row that has only
            /// had its initial values applied, IsFullPathNull should be checked before this getter
            /// is read.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string FullPath {
                get {
                    try {
                        return ((string)(this[this.tableLibraries.FullPathColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'FullPath\' in table \'Libraries\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableLibraries.FullPathColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableLibraries.NameColumn);
            }
            
            /// <summary>
            /// Stores DBNull, not an empty string; from then on the Name getter throws until a
            /// value is written again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableLibraries.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsFullPathNull() {
                return this.IsNull(this.tableLibraries.FullPathColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetFullPathNull() {
                this[this.tableLibraries.FullPathColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ResParaRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Parameter wrapper for this row, created on the first GetWrapper call and reused
            /// until ResetWrapper clears it.
            /// </summary>
            private ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameter _wrapper;

            /// <summary>
            /// Typed table reference set in the constructor and used by every column accessor of
            /// this row.
            /// </summary>
            private ResParaDataTable tableResPara;
            
            /// <summary>
            /// Unlike the library row, no schema change happens here: the wrapper is only
            /// constructed, bound to this row, cached and returned.
            /// </summary>
            private ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameter InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameter();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            /// <summary>
            /// The null-coalescing operator means InitializeWrapper runs only while the cache is
            /// empty, either on the first call or after a ResetWrapper.
            /// </summary>
            internal ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameter GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ResParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableResPara = ((ResParaDataTable)(this.Table));
            }
            
            /// <summary>
            /// This getter is unguarded, and this row has no IsRefParaNull method: if the column
            /// holds DBNull, the int cast throws InvalidCastException instead of
            /// StrongTypingException.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPara {
                get {
                    return ((int)(this[this.tableResPara.RefParaColumn]));
                }
                set {
                    this[this.tableResPara.RefParaColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Name {
                get {
                    try {
                        return ((string)(this[this.tableResPara.NameColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Name\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.NameColumn] = value;
                }
            }
            
            /// <summary>
            /// Integer key stored on this row; a DBNull value makes the getter throw
            /// StrongTypingException, so callers test IsRefTargetNull first. The TargetRow property
            /// below finds the matching row through a relation instead of reading this raw value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTarget {
                get {
                    try {
                        return ((int)(this[this.tableResPara.RefTargetColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTarget\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.RefTargetColumn] = value;
                }
            }
            
            /// <summary>
            /// The number, format and access columns below follow the same rule: a stored DBNull
            /// turns the failed int cast into StrongTypingException, and each has its own Is and
            /// Set null pair further down.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Number {
                get {
                    try {
                        return ((int)(this[this.tableResPara.NumberColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Number\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.NumberColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefFormat {
                get {
                    try {
                        return ((int)(this[this.tableResPara.RefFormatColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefFormat\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.RefFormatColumn] = value;
                }
            }
            
            /// <summary>
            /// Held as a string column; reading it while DBNull throws StrongTypingException, which
            /// IsDefaultNull lets callers avoid.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Default {
                get {
                    try {
                        return ((string)(this[this.tableResPara.DefaultColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Default\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.DefaultColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefAccess {
                get {
                    try {
                        return ((int)(this[this.tableResPara.RefAccessColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefAccess\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.RefAccessColumn] = value;
                }
            }
            
            /// <summary>
            /// Same guarded string pattern as Default; SetSingleTextLineNull below is the way to
            /// clear it back to DBNull.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string SingleTextLine {
                get {
                    try {
                        return ((string)(this[this.tableResPara.SingleTextLineColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'SingleTextLine\' in table \'ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableResPara.SingleTextLineColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent target reached through the relation named Target_ResPara_RefTarget, looked up
            /// by name on each access; the getter returns null when no target row has a matching
            /// key, and the setter copies the target's key into this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public TargetRow TargetRow {
                get {
                    return ((TargetRow)(this.GetParentRow(this.Table.ParentRelations["Target_ResPara_RefTarget"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Target_ResPara_RefTarget"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNameNull() {
                return this.IsNull(this.tableResPara.NameColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNameNull() {
                this[this.tableResPara.NameColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTargetNull() {
                return this.IsNull(this.tableResPara.RefTargetColumn);
            }
            
            /// <summary>
            /// Writes Convert.DBNull into the key column; after that the RefTarget getter throws
            /// StrongTypingException until a new key is stored.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTargetNull() {
                this[this.tableResPara.RefTargetColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsNumberNull() {
                return this.IsNull(this.tableResPara.NumberColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetNumberNull() {
                this[this.tableResPara.NumberColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefFormatNull() {
                return this.IsNull(this.tableResPara.RefFormatColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefFormatNull() {
                this[this.tableResPara.RefFormatColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsDefaultNull() {
                return this.IsNull(this.tableResPara.DefaultColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetDefaultNull() {
                this[this.tableResPara.DefaultColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefAccessNull() {
                return this.IsNull(this.tableResPara.RefAccessColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefAccessNull() {
                this[this.tableResPara.RefAccessColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsSingleTextLineNull() {
                return this.IsNull(this.tableResPara.SingleTextLineColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetSingleTextLineNull() {
                this[this.tableResPara.SingleTextLineColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_ResParaRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached value wrapper for this row; GetWrapper fills it on demand and ResetWrapper
            /// empties it.
            /// </summary>
            private ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameterValue _wrapper;

            private Instance_of_ResParaDataTable tableInstance_of_ResPara;
            
            /// <summary>
            /// Builds the value wrapper, hands it this row through SetRow, and stores it so later
            /// GetWrapper calls reuse it.
            /// </summary>
            private ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameterValue InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameterValue();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal ZalveLia.ObviFen.DeviceManagement.Isa5ResourceTargetParameterValue GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            
            /// <summary>
            /// Keeps the owning table cast to its typed class so the accessors below can use its
            /// column objects.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_ResParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_ResPara = ((Instance_of_ResParaDataTable)(this.Table));
            }
            
            /// <summary>
            /// Unlike RefPara on the parameter row, this getter is guarded: a DBNull value surfaces
            /// as StrongTypingException, and IsRefParaNull below tests for it beforehand.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefPara {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_ResPara.RefParaColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefPara\' in table \'Instance of ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ResPara.RefParaColumn] = value;
                }
            }
            
            /// <summary>
            /// Integer key guarded the same way; IsRefResourceNull and SetRefResourceNull below
            /// test and clear it.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_ResPara.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Instance of ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ResPara.RefResourceColumn] = value;
                }
            }
            
            /// <summary>
            /// The value is kept as a string column; a missing value throws StrongTypingException
            /// on read, so IsValueNull should be checked first.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_ResPara.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of ResPara\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_ResPara.ValueColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefParaNull() {
                return this.IsNull(this.tableInstance_of_ResPara.RefParaColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefParaNull() {
                this[this.tableInstance_of_ResPara.RefParaColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableInstance_of_ResPara.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableInstance_of_ResPara.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_ResPara.ValueColumn);
            }
            
            /// <summary>
            /// Stores Convert.DBNull; after this, the Value getter throws until a string is written
            /// back.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                this[this.tableInstance_of_ResPara.ValueColumn] = global::System.Convert.DBNull;
            }
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Code_for_resourceRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Code type wrapper cached for this row; null until first requested or after
            /// ResetWrapper.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5ResourceCodeType _wrapper;

            private Code_for_resourceDataTable tableCode_for_resource;
            
            /// <summary>
            /// Creates the wrapper, binds it to this row with SetRow, and caches it before
            /// returning it.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5ResourceCodeType InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5ResourceCodeType();
                _wrapper.SetRow(this);
                return _wrapper;
            }
            
            internal void ResetWrapper() {
                _wrapper = null;
            }
            
            internal ZalveLia.ObviFen.Control.Isa5ResourceCodeType GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }

            
            /// <summary>
            /// Caches the typed table reference that every column accessor of this row depends on.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Code_for_resourceRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableCode_for_resource = ((Code_for_resourceDataTable)(this.Table));
            }
            
            /// <summary>
            /// Guarded integer key: DBNull becomes StrongTypingException, so IsRefResourceNull
            /// should be called first when the link may be missing.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefResource {
                get {
                    try {
                        return ((int)(this[this.tableCode_for_resource.RefResourceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefResource\' in table \'Code for resource\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCode_for_resource.RefResourceColumn] = value;
                }
            }
            
            /// <summary>
            /// Same guarded pattern as RefResource, paired with IsRefTypeCodeNull and
            /// SetRefTypeCodeNull below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefTypeCode {
                get {
                    try {
                        return ((int)(this[this.tableCode_for_resource.RefTypeCodeColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefTypeCode\' in table \'Code for resource\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableCode_for_resource.RefTypeCodeColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent resource row through the relation named
            /// Resources_CodeForResource_RefResource, looked up by name each time; the getter
            /// returns null when no resource row has a matching key, and the setter copies the
            /// resource's key values into this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public ResourcesRow ResourcesRow {
                get {
                    return ((ResourcesRow)(this.GetParentRow(this.Table.ParentRelations["Resources_CodeForResource_RefResource"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["Resources_CodeForResource_RefResource"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefResourceNull() {
                return this.IsNull(this.tableCode_for_resource.RefResourceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefResourceNull() {
                this[this.tableCode_for_resource.RefResourceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefTypeCodeNull() {
                return this.IsNull(this.tableCode_for_resource.RefTypeCodeColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefTypeCodeNull() {
                this[this.tableCode_for_resource.RefTypeCodeColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class ComplexInstanceListRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Instance reference wrapper for this row, built lazily by GetWrapper and discarded by
            /// ResetWrapper.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5IoDeviceInstanceReference _wrapper;

            private ComplexInstanceListDataTable tableComplexInstanceList;

            /// <summary>
            /// Puts 0 into Order through the typed setter so a new row starts with a non-null
            /// position; until then the Order getter throws StrongTypingException if the column
            /// holds DBNull.
            /// </summary>
            internal void SetInitialValues() {
                this.Order = 0;
            }

            /// <summary>
            /// Here the row is passed to the wrapper's constructor instead of through SetRow, so
            /// the wrapper is bound to the row from the moment it exists.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5IoDeviceInstanceReference InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5IoDeviceInstanceReference(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal ZalveLia.ObviFen.Control.Isa5IoDeviceInstanceReference GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }


            /// <summary>
            /// Keeps the typed table so the three column accessors below can reach their columns
            /// directly.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal ComplexInstanceListRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableComplexInstanceList = ((ComplexInstanceListDataTable)(this.Table));
            }
            
            /// <summary>
            /// Both instance keys on this row are guarded int columns: reading either while it
            /// holds DBNull throws StrongTypingException, and each has its own Is and Set null pair
            /// below.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefCpxInstance {
                get {
                    try {
                        return ((int)(this[this.tableComplexInstanceList.RefCpxInstanceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefCpxInstance\' in table \'ComplexInstanceList\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableComplexInstanceList.RefCpxInstanceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefSpleInstance {
                get {
                    try {
                        return ((int)(this[this.tableComplexInstanceList.RefSpleInstanceColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefSpleInstance\' in table \'ComplexInstanceList\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableComplexInstanceList.RefSpleInstanceColumn] = value;
                }
            }
            
            /// <summary>
            /// Unlike the order on the library row, this one goes through the table's typed column
            /// and may hold DBNull, in which case the getter throws StrongTypingException;
            /// SetOrderNull stores exactly that value.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int Order {
                get {
                    try {
                        return ((int)(this[this.tableComplexInstanceList.OrderColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Order\' in table \'ComplexInstanceList\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableComplexInstanceList.OrderColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefCpxInstanceNull() {
                return this.IsNull(this.tableComplexInstanceList.RefCpxInstanceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefCpxInstanceNull() {
                this[this.tableComplexInstanceList.RefCpxInstanceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsRefSpleInstanceNull() {
                return this.IsNull(this.tableComplexInstanceList.RefSpleInstanceColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetRefSpleInstanceNull() {
                this[this.tableComplexInstanceList.RefSpleInstanceColumn] = global::System.Convert.DBNull;
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsOrderNull() {
                return this.IsNull(this.tableComplexInstanceList.OrderColumn);
            }
            
            /// <summary>
            /// Clears Order to DBNull; the row then needs SetInitialValues or a new Order value
            /// before Order can be read again.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetOrderNull() {
                this[this.tableComplexInstanceList.OrderColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_Oem_parametersRow : global::System.Data.DataRow {
            
            /// <summary>
            /// OEM parameter value wrapper for this row, created on the first GetWrapper call and
            /// reused until ResetWrapper.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5OemParameterValue _wrapper;

            private Instance_of_Oem_parametersDataTable tableInstance_of_Oem_parameters;

            internal void SetInitialValues()
            {
            }

            /// <summary>
            /// Constructs the wrapper, binds it to this row with SetRow, and keeps it in _wrapper
            /// for later calls.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5OemParameterValue InitializeWrapper()
            {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5OemParameterValue();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper()
            {
                _wrapper = null;
            }

            internal ZalveLia.ObviFen.Control.Isa5OemParameterValue GetWrapper()
            {
                return _wrapper ?? InitializeWrapper();
            }


            /// <summary>
            /// Caches the typed table used by the key, value and relation accessors that follow.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_Oem_parametersRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_Oem_parameters = ((Instance_of_Oem_parametersDataTable)(this.Table));
            }
            
            /// <summary>
            /// Neither key getter on this row is guarded: a DBNull value makes the int cast throw
            /// InvalidCastException, and the row provides no Is or Set null methods for these two
            /// columns.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefInstance {
                get {
                    return ((int)(this[this.tableInstance_of_Oem_parameters.RefInstanceColumn]));
                }
                set {
                    this[this.tableInstance_of_Oem_parameters.RefInstanceColumn] = value;
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefOemParameter {
                get {
                    return ((int)(this[this.tableInstance_of_Oem_parameters.RefOemParameterColumn]));
                }
                set {
                    this[this.tableInstance_of_Oem_parameters.RefOemParameterColumn] = value;
                }
            }
            
            /// <summary>
            /// The only guarded column here: a missing value throws StrongTypingException, which
            /// IsValueNull below lets callers avoid.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public string Value {
                get {
                    try {
                        return ((string)(this[this.tableInstance_of_Oem_parameters.ValueColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'Value\' in table \'Instance of Oem parameters\' is DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Oem_parameters.ValueColumn] = value;
                }
            }
            
            /// <summary>
            /// Parent device instance through the relation named
            /// InstanceOfDevice_InstanceOfOemParameters_RefInstance; together with OEM_parameterRow
            /// below, this row joins one device instance to one OEM parameter. Either getter
            /// returns null when its parent has no row with a matching key.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public Instance_of_deviceRow Instance_of_deviceRow {
                get {
                    return ((Instance_of_deviceRow)(this.GetParentRow(this.Table.ParentRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["InstanceOfDevice_InstanceOfOemParameters_RefInstance"]);
                }
            }
            
            /// <summary>
            /// Parent OEM parameter through the relation named
            /// OEMParameter_InstanceOfOemParameters_RefOemParameter, looked up by name each time;
            /// the setter copies the parameter's key values into this row.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public OEM_parameterRow OEM_parameterRow {
                get {
                    return ((OEM_parameterRow)(this.GetParentRow(this.Table.ParentRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"])));
                }
                set {
                    this.SetParentRow(value, this.Table.ParentRelations["OEMParameter_InstanceOfOemParameters_RefOemParameter"]);
                }
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public bool IsValueNull() {
                return this.IsNull(this.tableInstance_of_Oem_parameters.ValueColumn);
            }
            
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public void SetValueNull() {
                // Writes Convert.DBNull into the value column; the Value getter then throws
                // StrongTypingException until a string is stored again.
                this[this.tableInstance_of_Oem_parameters.ValueColumn] = global::System.Convert.DBNull;
            }
        }

        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Data.Design.TypedDataSetGenerator", "2.0.0.0")]
        public partial class Instance_of_Exported_VarNetParaRow : global::System.Data.DataRow {
            
            /// <summary>
            /// Cached wrapper for the exported variable row, filled by GetWrapper and cleared by
            /// ResetWrapper.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5InstanceExportedVarNetPara _wrapper;

            private Instance_of_Exported_VarNetParaDataTable tableInstance_of_Exported_VarNetPara;

            internal void SetInitialValues() {
            }

            /// <summary>
            /// Creates the wrapper, binds it to this row with SetRow, and caches it so repeated
            /// GetWrapper calls share it.
            /// </summary>
            private ZalveLia.ObviFen.Control.Isa5InstanceExportedVarNetPara InitializeWrapper() {
                _wrapper = new ZalveLia.ObviFen.Control.Isa5InstanceExportedVarNetPara();
                _wrapper.SetRow(this);
                return _wrapper;
            }

            internal void ResetWrapper() {
                _wrapper = null;
            }

            internal ZalveLia.ObviFen.Control.Isa5InstanceExportedVarNetPara GetWrapper() {
                return _wrapper ?? InitializeWrapper();
            }


            /// <summary>
            /// Keeps the typed table so the accessor below can use its column object.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            internal Instance_of_Exported_VarNetParaRow(global::System.Data.DataRowBuilder rb) : 
                    base(rb) {
                this.tableInstance_of_Exported_VarNetPara = ((Instance_of_Exported_VarNetParaDataTable)(this.Table));
            }
            
            /// <summary>
            /// A DBNull value makes this getter throw StrongTypingException. No typed Is or Set
            /// null pair is shown for this column, so a missing value can be tested only through
            /// DataRow.IsNull on the column.
            /// </summary>
            [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
            public int RefExportedBindingVar {
                get {
                    try {
                        return ((int)(this[this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn]));
                    }
                    catch (global::System.InvalidCastException e) {
                        throw new global::System.Data.StrongTypingException("The value for column \'RefExportedBindingVar\' in table \'Instance of Exported VarNetPara\' is" +
                                " DBNull.", e);
                    }
                }
                set {
                    this[this.tableInstance_of_Exported_VarNetPara.RefExportedBindingVarColumn] = value;
                }
            }
        }
    }
}
#pragma warning restore 1591
